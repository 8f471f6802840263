using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
    /// <summary>
    /// About box: the edition's picture beside the product, version, copyright, company and
    /// description read from the start's IAboutProgram.
    /// </summary>
    public class AboutDialog : Form
    {
        #region Properties
        /// <summary>
        /// Fills the texts of the box from the assembly attributes of the start.
        /// </summary>
        public IAboutProgram AboutProgram
        {
            set
            {
                if (value == null)
                {
                    return;
                }
                // Trailing periods of the menu text are trimmed so that a menu entry ending in an
                // ellipsis reads as a plain caption word before the title.
                Text = Resource.ABOUT_MENU.TrimEnd('.') + " " + value.AssemblyTitle;
                productLabel.Text = value.AssemblyProduct;
                versionLabel.Text = value.AssemblyVersion;
                copyrightLabel.Text = value.AssemblyCopyright;
                companyLabel.Text = value.AssemblyCompany;
                descriptionTextBox.Text = value.AssemblyDescription;
            }
        }
        #endregion

        #region Constructors

        public AboutDialog(Bitmap image)
        {
            InitializeComponent();
            logoPictureBox.Image = image;
            // Replaces the designer's fixed "OK" with the text from the resources.
            okButton.Text = Resource.OK;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and this guard skips
            // it.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.logoPictureBox = new System.Windows.Forms.PictureBox();
            this.productLabel = new System.Windows.Forms.Label();
            this.versionLabel = new System.Windows.Forms.Label();
            this.copyrightLabel = new System.Windows.Forms.Label();
            this.companyLabel = new System.Windows.Forms.Label();
            this.descriptionTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // logoPictureBox
            // 
            this.logoPictureBox.Location = new System.Drawing.Point(12, 12);
            this.logoPictureBox.Name = "logoPictureBox";
            this.logoPictureBox.Size = new System.Drawing.Size(131, 230);
            this.logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.logoPictureBox.TabIndex = 0;
            this.logoPictureBox.TabStop = false;
            // 
            // productLabel
            // 
            this.productLabel.Location = new System.Drawing.Point(155, 12);
            this.productLabel.Name = "productLabel";
            this.productLabel.Size = new System.Drawing.Size(260, 17);
            this.productLabel.TabIndex = 1;
            // 
            // versionLabel
            // 
            this.versionLabel.Location = new System.Drawing.Point(155, 38);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new System.Drawing.Size(260, 17);
            this.versionLabel.TabIndex = 2;
            // 
            // copyrightLabel
            // 
            this.copyrightLabel.Location = new System.Drawing.Point(155, 64);
            this.copyrightLabel.Name = "copyrightLabel";
            this.copyrightLabel.Size = new System.Drawing.Size(260, 17);
            this.copyrightLabel.TabIndex = 3;
            // 
            // companyLabel
            // 
            this.companyLabel.Location = new System.Drawing.Point(155, 90);
            this.companyLabel.Name = "companyLabel";
            this.companyLabel.Size = new System.Drawing.Size(260, 17);
            this.companyLabel.TabIndex = 4;
            // 
            // descriptionTextBox
            // 
            this.descriptionTextBox.Location = new System.Drawing.Point(158, 116);
            this.descriptionTextBox.Multiline = true;
            this.descriptionTextBox.Name = "descriptionTextBox";
            this.descriptionTextBox.ReadOnly = true;
            this.descriptionTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.descriptionTextBox.Size = new System.Drawing.Size(257, 126);
            this.descriptionTextBox.TabIndex = 5;
            this.descriptionTextBox.TabStop = false;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(340, 253);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 6;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // AboutDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.okButton;
            this.ClientSize = new System.Drawing.Size(427, 288);
            this.Controls.Add(this.logoPictureBox);
            this.Controls.Add(this.productLabel);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.copyrightLabel);
            this.Controls.Add(this.companyLabel);
            this.Controls.Add(this.descriptionTextBox);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About";
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Members

        private IContainer components = null;
        private PictureBox logoPictureBox;
        private Label productLabel;
        private Label versionLabel;
        private Label copyrightLabel;
        private Label companyLabel;
        private TextBox descriptionTextBox;
        private Button okButton;

        #endregion
    }
}
