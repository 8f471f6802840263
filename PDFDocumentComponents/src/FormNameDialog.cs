/*
 * The two properties read and write the text boxes directly, so the values go in before ShowDialog
 * and come back out after it. The constructor builds the controls, puts the resource texts over
 * the designer texts and disables OK. From then on the TextChanged handler alone decides whether
 * OK is enabled.
 */
using System.ComponentModel;
using System.Windows.Forms;
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Save-as-form dialog: the title of the form and the name of its file in the forms folder
    /// (without folder and extension). OK stays disabled while the file name is empty.
    /// </summary>
    public class FormNameDialog : Form
    {
        #region Properties
        public string FormName
        {
            get
            {
                return formNameTextBox.Text;
            }
            set
            {
                formNameTextBox.Text = value;
            }
        }

        public string FileName
        {
            get
            {
                return fileNameTextBox.Text;
            }
            set
            {
                fileNameTextBox.Text = value;
            }
        }
        #endregion

        #region Constructors

        public FormNameDialog()
        {
            InitializeComponent();
            initializeResourceStrings();
            // A caller that sets FileName afterwards raises TextChanged, so a name set in advance
            // enables OK again.
            okButton.Enabled = false;
        }

        #endregion

        #region  EventHandlers

        private void fileNameTextBox_TextChanged(object sender, System.EventArgs e)
        {
            // Trimming keeps OK disabled for a name of spaces only, such as "  ", whose trimmed
            // length is 0.
            okButton.Enabled = fileNameTextBox.Text.Trim().Length != 0;
        }

        #endregion

        #region Initialization
        private void initializeResourceStrings()
        {
            // Must run after InitializeComponent, which sets the designer texts that these
            // replace.
            Text = Resource.SAVEASFORM_MENU;
            formNameLabel.Text = Resource.TITLE;
            fileNameLabel.Text = Resource.NAME;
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

        /// <summary>
        /// OK and Cancel carry the DialogResult values OK and Cancel and are also the AcceptButton
        /// and CancelButton, so Enter and Esc close the dialog with those results.
        /// </summary>
        private void InitializeComponent()
        {
            this.formNameLabel = new System.Windows.Forms.Label();
            this.formNameTextBox = new System.Windows.Forms.TextBox();
            this.fileNameLabel = new System.Windows.Forms.Label();
            this.fileNameTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // formNameLabel
            // 
            this.formNameLabel.AutoSize = true;
            this.formNameLabel.Location = new System.Drawing.Point(9, 15);
            this.formNameLabel.Name = "formNameLabel";
            this.formNameLabel.Size = new System.Drawing.Size(30, 13);
            this.formNameLabel.TabIndex = 0;
            this.formNameLabel.Text = "Title:";
            // 
            // formNameTextBox
            // 
            this.formNameTextBox.Location = new System.Drawing.Point(12, 31);
            this.formNameTextBox.Name = "formNameTextBox";
            this.formNameTextBox.Size = new System.Drawing.Size(260, 20);
            this.formNameTextBox.TabIndex = 1;
            // 
            // fileNameLabel
            // 
            this.fileNameLabel.AutoSize = true;
            this.fileNameLabel.Location = new System.Drawing.Point(9, 61);
            this.fileNameLabel.Name = "fileNameLabel";
            this.fileNameLabel.Size = new System.Drawing.Size(35, 13);
            this.fileNameLabel.TabIndex = 2;
            this.fileNameLabel.Text = "Name";
            // 
            // fileNameTextBox
            // 
            this.fileNameTextBox.Location = new System.Drawing.Point(12, 77);
            this.fileNameTextBox.Name = "fileNameTextBox";
            this.fileNameTextBox.Size = new System.Drawing.Size(260, 20);
            this.fileNameTextBox.TabIndex = 3;
            this.fileNameTextBox.TextChanged += new System.EventHandler(this.fileNameTextBox_TextChanged);
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(116, 112);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 4;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(197, 112);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // FormNameDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(284, 147);
            this.Controls.Add(this.formNameLabel);
            this.Controls.Add(this.formNameTextBox);
            this.Controls.Add(this.fileNameLabel);
            this.Controls.Add(this.fileNameTextBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormNameDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Save as Form";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Members

        private IContainer components = null;
        private Label formNameLabel;
        private TextBox formNameTextBox;
        private Label fileNameLabel;
        private TextBox fileNameTextBox;
        private Button okButton;
        private Button cancelButton;

        #endregion
    }
}
