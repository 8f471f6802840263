/*
 * Lets the user choose a gamma value for an AForge GammaCorrection filter and see it in a preview.
 * The track bar holds gamma times 1000 (0 to 5000, so gamma 0 to 5). Moving it writes the text
 * box, and a text change parses into the filter and refreshes the preview. ApplyFilter runs the
 * filter on the preview image, while the OK, Apply and Cancel buttons only raise events for the
 * host to act on.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using AForge.Imaging.Filters;


namespace PDFDocumentComponents
{
	public class GammaPanel : System.Windows.Forms.UserControl, IFilterPanel
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private FilterPreview filterPreview;		
		private EventHandler e_ImageChanged;
		private EventHandler e_CancelImageChanged;
		private EventHandler e_ApplyImageChanged;
		/// <summary>
		/// The same filter object is given to filterPreview, so gamma edits here show up in the
		/// preview.
		/// </summary>
		private AForge.Imaging.Filters.GammaCorrection m_gammaAppliedofOperation;
		private Label label1;
		private TextBox gammaBox;
		private TrackBar gammaTrackBar;
		private GroupBox groupBox1;
		private Button cancelButton;
		private Button applyButton;
		private Button okButton;
		private Button resetButton;

		public GammaPanel()
		{
			//
			// Required for Windows Form Designer support
			//
			m_gammaAppliedofOperation = new AForge.Imaging.Filters.GammaCorrection();

			InitializeComponent();

			// Needs the controls made by InitializeComponent; gamma is set to 1.0 before the
			// preview receives the filter.
			ResetValues();
			filterPreview.Filter = m_gammaAppliedofOperation;
		}
		public event EventHandler ImageChanged
		{
			add {e_ImageChanged += value;}
			remove {e_ImageChanged -= value;}
		}
		public event EventHandler CancelImageChanged
		{
			add {e_CancelImageChanged += value;}
			remove {e_CancelImageChanged -= value;}
		}
		public event EventHandler ApplyImageChanged
		{
			add {e_ApplyImageChanged += value;}
			remove {e_ApplyImageChanged -= value;}
		}
		public Bitmap Image
		{
			set
			{
				filterPreview.Image = value;
			}
		}

		public Bitmap ApplyFilter()
		{
            // If Apply throws ArgumentException, an error box is shown and the unfiltered preview
            // image is returned instead.
            try
            {
                Bitmap filteredImage = m_gammaAppliedofOperation.Apply(filterPreview.Image);
                return filteredImage;
            }
            catch (ArgumentException)
            {
                MessageBox.Show( PDFDocumentComponents.Properties.Resource.FILTER_ERROR,
                                 PDFDocumentComponents.Properties.Resource.ERROR,
                                 MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return filterPreview.Image;
		}

		private void ResetValues()
		{
			m_gammaAppliedofOperation.Gamma = 1.0;
			// The slider scale is 1000 steps per gamma unit: gamma 1.0 gives 1000, and 2.5 gives
			// 2500.
			gammaTrackBar.Value = (int)(m_gammaAppliedofOperation.Gamma * 1000.0);
			gammaBox.Text = m_gammaAppliedofOperation.Gamma.ToString();
		}

		private void gammaTrackBar_ValueChanged(object sender, EventArgs e)
		{
			// Converts back: value 1500 writes "1.5", which gammaBox_TextChanged then parses into
			// the filter.
			gammaBox.Text = (gammaTrackBar.Value / 1000.0).ToString();
		}
	
		private void gammaBox_TextChanged(object sender, EventArgs e)
		{
			// Both this Parse and the ToString calls that fill the box use the current culture, so
			// the text round-trips.
			m_gammaAppliedofOperation.Gamma = double.Parse (gammaBox.Text);
			filterPreview.RefreshFilter();
		}
		
		private void applyButton_Click(object sender, EventArgs e)
		{
			// The three button handlers only notify listeners; with no subscriber, a click does
			// nothing.
			if (e_ApplyImageChanged != null)
			{
				e_ApplyImageChanged.Invoke (this, new EventArgs());
			}
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			if (e_CancelImageChanged != null)
			{
				e_CancelImageChanged.Invoke (this, new EventArgs());
			}
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			if (e_ImageChanged != null)
			{
				e_ImageChanged.Invoke (this, new EventArgs());
			}
		}
		private void resetButton_Click(object sender, EventArgs e)
		{
			ResetValues();
		}

		#region Component Designer generated code
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.gammaBox = new System.Windows.Forms.TextBox();
			this.gammaTrackBar = new System.Windows.Forms.TrackBar();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.filterPreview = new PDFDocumentComponents.FilterPreview();
			this.cancelButton = new System.Windows.Forms.Button();
			this.applyButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.resetButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.gammaTrackBar)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(41, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(49, 17);
			this.label1.TabIndex = 17;
			this.label1.Text = PDFDocumentComponents.Properties.Resource.GAMMA;
			// 
			// gammaBox
			// 
			this.gammaBox.Enabled = false;
			this.gammaBox.Location = new System.Drawing.Point(96, 13);
			this.gammaBox.Name = "gammaBox";
			this.gammaBox.ShortcutsEnabled = false;
			this.gammaBox.Size = new System.Drawing.Size(70, 20);
			this.gammaBox.TabIndex = 16;
			this.gammaBox.TextChanged += new EventHandler(this.gammaBox_TextChanged);
			// 
			// gammaTrackBar
			// 
			this.gammaTrackBar.Location = new System.Drawing.Point(3, 55);
			this.gammaTrackBar.Maximum = 5000;
			this.gammaTrackBar.Minimum = 0;
			this.gammaTrackBar.Name = "gammaTrackBar";
			this.gammaTrackBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.gammaTrackBar.Size = new System.Drawing.Size(175, 45);
			this.gammaTrackBar.TabIndex = 15;
			this.gammaTrackBar.TickFrequency = 100;
			this.gammaTrackBar.Value = 1000;
			this.gammaTrackBar.ValueChanged += new EventHandler(this.gammaTrackBar_ValueChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.filterPreview);
			this.groupBox1.Location = new System.Drawing.Point(19, 178);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(147, 364);
			this.groupBox1.TabIndex = 14;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = PDFDocumentComponents.Properties.Resource.PREVIEW;
			// 
			// filterPreview
			// 
			this.filterPreview.Image = null;
			this.filterPreview.Location = new System.Drawing.Point(6, 19);
			this.filterPreview.Name = "filterPreview";
			this.filterPreview.Size = new System.Drawing.Size(135, 339);
			this.filterPreview.TabIndex = 0;
			this.filterPreview.Text = "filterPreview1";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.FlatStyle = FlatStyle.Flat;
			this.cancelButton.Location = new System.Drawing.Point(103, 566);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(63, 23);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = PDFDocumentComponents.Properties.Resource.CANCEL;
			this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
			// 
			// applyButton
			// 
			this.applyButton.DialogResult = DialogResult.OK;
			this.applyButton.FlatStyle = FlatStyle.Flat;
			this.applyButton.Location = new System.Drawing.Point(19, 120);
			this.applyButton.Name = "applyButton";
			this.applyButton.Size = new System.Drawing.Size(63, 23);
			this.applyButton.TabIndex = 3;
			this.applyButton.Text = PDFDocumentComponents.Properties.Resource.APPLY;
			this.applyButton.Click += new EventHandler(this.applyButton_Click);
			// 
			// okButton
			// 
			this.okButton.DialogResult = DialogResult.Cancel;
			this.okButton.FlatStyle = FlatStyle.Flat;
			this.okButton.Location = new System.Drawing.Point(19, 566);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(63, 23);
			this.okButton.TabIndex = 0;
			this.okButton.Text = PDFDocumentComponents.Properties.Resource.OK;
			this.okButton.Click += new EventHandler(this.okButton_Click);
			// 
			// resetButton
			// 
			this.resetButton.DialogResult = DialogResult.OK;
			this.resetButton.FlatStyle = FlatStyle.Flat;
			this.resetButton.Location = new System.Drawing.Point(103, 120);
			this.resetButton.Name = "resetButton";
			this.resetButton.Size = new System.Drawing.Size(63, 23);
			this.resetButton.TabIndex = 1;
			this.resetButton.Text = PDFDocumentComponents.Properties.Resource.RESET;
			this.resetButton.Click += new EventHandler(this.resetButton_Click);
			// 
			// GammaPanel
			// 
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.resetButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.applyButton);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.gammaTrackBar);
			this.Controls.Add(this.gammaBox);
			this.Controls.Add(this.label1);
			this.Name = "GammaPanel";
			this.Size = new System.Drawing.Size(181, 666);
			((System.ComponentModel.ISupportInitialize)(this.gammaTrackBar)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
