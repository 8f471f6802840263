namespace PDFDocumentComponents
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Dialog form for selecting a document format to send by e-mail
    /// </summary>
    public class SendMail : Form
    {
        /// <summary>
        /// FileType to send e-mail
        /// </summary>
        private FileType fileType;

        /// <summary>
        /// Application Presenter
        /// </summary>
        private MainAppPresenter appPresenter;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.ComboBox comboBoxSelectType;

        /// <summary>
        /// Initializes a new instance of the <see cref="SendMail" /> class
        /// </summary>
        /// <param name="appPresenter">The application presenter</param>
        public SendMail(MainAppPresenter appPresenter)
        {
            this.appPresenter = appPresenter;
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets FileType of the selected item in the combobox
        /// </summary>
        public FileType FileType
        {
            get { return this.fileType; }
        }

        /// <summary>
        /// Loads form data
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">The event data.</param>
        private void onLoad(object sender, EventArgs e)
        {
            this.LocalizeComponents();
            this.LoadFileTypes();
        }

        /// <summary>
        /// Set FileType
        /// </summary>
        private void LoadFileTypes()
        {
            // Selects the first entry, the native format, so FileType always has a value even if
            // the user changes nothing.
            this.comboBoxSelectType.SelectedIndex = 0;
        }

        /// <summary>
        /// Localizes components and contols
        /// </summary>
        private void LocalizeComponents()
        {
            // Also fills the combo box, so it must run before LoadFileTypes sets the selected
            // index.
            this.Text = PDFDocumentComponents.Properties.Resource.SENDBYMAILCAPTION;
            this.okButton.Text = PDFDocumentComponents.Properties.Resource.OK;
            this.cancelButton.Text = PDFDocumentComponents.Properties.Resource.CANCEL;
            this.labelTitle.Text = PDFDocumentComponents.Properties.Resource.SENDBYMAILLABEL;

            // Add filetypes to combobox respective to application used
            if (this.appPresenter.Project == ProjectType.FormPilotHome || this.appPresenter.Project == ProjectType.FormPilotPro)
            {
                this.comboBoxSelectType.Items.Add("FDC");
                this.comboBoxSelectType.Items.Add("PDF");
            }
            else if (this.appPresenter.Project == ProjectType.FillerPilot || this.appPresenter.Project == ProjectType.FormPilotOffice)
            {
                this.comboBoxSelectType.Items.Add("CFP");
                this.comboBoxSelectType.Items.Add("PDF");
            }
            else
            {
                // Other products list "PDT", but onClosed maps index 0 for them to FileType.XML.
                this.comboBoxSelectType.Items.Add("PDT");
                this.comboBoxSelectType.Items.Add("PDF");
            }
        }

        /// <summary>
        /// Set FileType
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">The event data.</param>
        private void onClosed(object sender, FormClosingEventArgs e)
        {
            // Runs on any close, Cancel too, so the caller must check the dialog result before
            // using FileType.
            switch (this.comboBoxSelectType.SelectedIndex)
            {
                case 0:
                    // FDC for Home and Pro, CFP for Office and FillerPilot, XML for rest
                    if (this.appPresenter.Project == ProjectType.FormPilotHome || this.appPresenter.Project == ProjectType.FormPilotPro)
                    {
                        this.fileType = FileType.FDC;
                    }
                    else if (this.appPresenter.Project == ProjectType.FillerPilot || this.appPresenter.Project == ProjectType.FormPilotOffice)
                    {
                        this.fileType = FileType.CFP;
                    }
                    else
                    {
                        this.fileType = FileType.XML;
                    }
                    
                    break;
                case 1:
                    // All of them have PDF
                    this.fileType = FileType.PDF;
                    break;
                default: 
                    break;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, False</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the queries editor.
        /// </summary>
        private void InitializeComponent()
        {
            // Instantiate components
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.labelTitle = new System.Windows.Forms.Label();
            this.comboBoxSelectType = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();

            // Ok Button
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(59, 68);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;

            // Cancel Button
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(141, 68);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;

            // Label Title
            this.labelTitle.AutoSize = true;
            this.labelTitle.Location = new System.Drawing.Point(13, 13);
            this.labelTitle.Name = "label";
            this.labelTitle.Size = new System.Drawing.Size(228, 13);
            this.labelTitle.TabIndex = 2;
            this.labelTitle.Text = "Select a document format to be sent by E-mail";

            // comboBoxSelectType
            this.comboBoxSelectType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSelectType.FormattingEnabled = true;
            this.comboBoxSelectType.Location = new System.Drawing.Point(16, 30);
            this.comboBoxSelectType.Name = "comboBoxSelectType";
            this.comboBoxSelectType.Size = new System.Drawing.Size(243, 21);
            this.comboBoxSelectType.TabIndex = 3;

            // SendMailDialog
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(271, 106);
            this.Controls.Add(this.comboBoxSelectType);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "SendMail";
            this.Text = "Send by E-Mail";
            this.Load += new System.EventHandler(this.onLoad);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.onClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
