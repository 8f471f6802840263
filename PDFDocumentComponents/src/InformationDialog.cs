using System;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Dialog for showing infomation in text lable or checkboxe title.
	/// </summary>
	public partial class InformationDialog : Form
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public InformationDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Title of Text Lable
		/// </summary>
		public string InformationText
		{
			set {
				m_infoTextLabel.Text = value;
			}
		}

		/// <summary>
		/// Information about showing Information dialog until next program start.
		/// </summary>
		public bool Checked
		{
			// Read after the dialog closes; true if the user ticked the box.
			get { return m_dontShowCheckBox.Checked; }
		}

		/// <summary>
		/// Create dialog.
		/// </summary>
		private void InformationDialog_Load(object sender, EventArgs e)
		{
			// Captions come from resources at load, overriding the designer text; the label keeps
			// whatever InformationText set.
			this.Text = PDFDocumentComponents.Properties.Resource.INFORMATIONDIALOG;
			m_dontShowCheckBox.Text = PDFDocumentComponents.Properties.Resource.DONTSHOW;
		}
	}
}
