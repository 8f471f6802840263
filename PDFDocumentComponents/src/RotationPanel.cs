/*
 * Builds an AForge rotation filter from the angle in the text box and the chosen interpolation,
 * and applies it to the bitmap set through Image. Moving the track bar writes the angle and marks
 * the filter stale. Apply and OK rebuild the filter only when it is stale, then raise
 * ApplyImageChanged or ImageChanged. Cancel only raises CancelImageChanged. ApplyFilter reads the
 * keep-size box when it is called, not when the filter is built.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using AForge.Imaging.Filters;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Summary description for RotationPanel.
	/// </summary>
	public partial class RotationPanel : UserControl, IFilterPanel
	{
		private EventHandler imageChanged;
		private EventHandler cancelImageChanged;
		private EventHandler applyImageChanged;
		private BaseRotateFilter rotateFilter;
		private Bitmap image;
		/// <summary>
		/// False after every track bar move and true once ApplyImageRotation has built a filter for
		/// the current angle, so repeated Apply or OK clicks reuse the same filter.
		/// </summary>
		private bool isRotation = false;

		public RotationPanel()
		{
			rotateFilter = null;
			InitializeComponent();
		}

		public Bitmap Image
		{
			set
			{
				image = value;
			}
		}

		public event EventHandler ImageChanged
		{
			add 
			{
				imageChanged += value;
			}
			remove
			{
				imageChanged -= value;
			}
		}

		public event EventHandler CancelImageChanged
		{
			add
			{
				cancelImageChanged += value;
			}
			remove
			{
				cancelImageChanged -= value;
			}
		}

		public event EventHandler ApplyImageChanged
		{
			add
			{
				applyImageChanged += value;
			}
			remove
			{
				applyImageChanged -= value;
			}
		}

		private bool IsRotation
		{
			get
			{
				return isRotation;
			}
			set
			{
				isRotation = value;
			}
		}

		private void applyButton_Click(object sender, EventArgs e)
		{
			if (!IsRotation)
			{
				ApplyImageRotation();
			}
			if (applyImageChanged != null)
			{
				applyImageChanged(this, new EventArgs());
			}
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			if (cancelImageChanged != null)
			{
				cancelImageChanged(this, new EventArgs());
			}
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			if (!IsRotation)
			{
				ApplyImageRotation();
			}
			if (imageChanged != null)
			{
				imageChanged(this, new EventArgs());
			}
		}

		private void ApplyImageRotation()
		{
			double angle = double.Parse(angleBox.Text);
			// A selected index outside 0 to 2, such as -1 when no list item is chosen, leaves the
			// previous filter in place.
			switch (comboBox.SelectedIndex)
			{
				case 0:
					rotateFilter = new RotateNearestNeighbor(angle);
					break;
				case 1:
					rotateFilter = new RotateBilinear(angle);
					break;
				case 2:
					rotateFilter = new RotateBicubic(angle);
					break;
			}
			this.IsRotation = true;
		}

		private void rotationTrackBar_ValueChanged(object sender, EventArgs e)
		{
			// The bar runs from -1800 to 1800 in tenths of a degree, so a value of 455 shows as
			// 45.5 and the full range is -180 to 180 degrees; the text box is disabled, so only
			// the bar sets it.
			angleBox.Text = (rotationTrackBar.Value/10.0).ToString();
			this.IsRotation = false;
		}

		#region IFilter Members

		public Bitmap ApplyFilter()
		{
			try
			{
				rotateFilter.KeepSize = keepSizeCheck.Checked;
				return rotateFilter.Apply(image);
			}
			catch (System.ArgumentException)
			{
				MessageBox.Show(Properties.Resource.FILTER_ERROR, Properties.Resource.ERROR,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
            // Reached only after an ArgumentException, so the caller gets the unrotated bitmap
            // back.
            return image;
		}

		#endregion
	}
}
