/*
 * Shows a list of strings in a fixed dialog and reports which one was chosen. The caller fills it
 * through ContentArray, shows it modally, and reads Index after an OK result. OK, Enter, or a
 * double click on a selected entry close it with OK; Cancel or Esc close it with Cancel.
 */
using System.ComponentModel;
using System.Windows.Forms;
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Lets the user pick one of several stored contents of a field. Set ContentArray before
    /// showing it; after OK, Index is the chosen entry (-1 when none is chosen).
    /// </summary>
    public class ChooseContentDialog : Form
    {
        #region Properties
        public string[] ContentArray
        {
            set
            {
                // Setting the array again replaces the whole list, so a null array leaves the list
                // empty.
                contentListBox.Items.Clear();
                if (value != null)
                {
                    contentListBox.Items.AddRange(value);
                }
                // The first entry is preselected, so pressing OK at once chooses entry 0; only an
                // empty list leaves Index at -1.
                if (contentListBox.Items.Count != 0)
                {
                    contentListBox.SelectedIndex = 0;
                }
            }
        }

        public int Index
        {
            get
            {
                return contentListBox.SelectedIndex;
            }
        }
        #endregion

        #region Constructors

        public ChooseContentDialog()
        {
            InitializeComponent();
            // This runs after the designer code, so the localized captions replace the fixed texts
            // set there.
            initializeResourceStrings();
        }

        #endregion

        #region  EventHandlers

        /// <summary>
        /// A double click on an entry chooses it.
        /// </summary>
        private void contentListBox_DoubleClick(object sender, System.EventArgs e)
        {
            if (contentListBox.SelectedIndex != -1)
            {
                DialogResult = DialogResult.OK;
            }
        }

        #endregion

        #region Initialization
        private void initializeResourceStrings()
        {
            Text = Resource.CONTENT;
            okButton.Text = Resource.OK;
            cancelButton.Text = Resource.CANCEL;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.contentListBox = new System.Windows.Forms.ListBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // contentListBox
            // 
            this.contentListBox.FormattingEnabled = true;
            this.contentListBox.HorizontalScrollbar = true;
            this.contentListBox.Location = new System.Drawing.Point(12, 12);
            this.contentListBox.Name = "contentListBox";
            this.contentListBox.Size = new System.Drawing.Size(260, 134);
            this.contentListBox.TabIndex = 0;
            this.contentListBox.DoubleClick += new System.EventHandler(this.contentListBox_DoubleClick);
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(116, 157);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(197, 157);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // ChooseContentDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(284, 192);
            this.Controls.Add(this.contentListBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChooseContentDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Content";
            this.ResumeLayout(false);
        }

        #region Members

        private IContainer components = null;
        private ListBox contentListBox;
        private Button okButton;
        private Button cancelButton;

        #endregion
    }
}
