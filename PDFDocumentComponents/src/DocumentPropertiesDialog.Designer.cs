namespace PDFDocumentComponents
{
    partial class DocumentPropertiesDialog
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.propertiesTabControl = new System.Windows.Forms.TabControl();
            this.descriptionTabPage = new System.Windows.Forms.TabPage();
            this.keywordsLabel = new System.Windows.Forms.Label();
            this.subjectLabel = new System.Windows.Forms.Label();
            this.titleLabel = new System.Windows.Forms.Label();
            this.authorLabel = new System.Windows.Forms.Label();
            this.subjectTextBox = new System.Windows.Forms.TextBox();
            this.titleTextBox = new System.Windows.Forms.TextBox();
            this.keywordsTextBox = new System.Windows.Forms.TextBox();
            this.authorTextBox = new System.Windows.Forms.TextBox();
            this.securityTabPage = new System.Windows.Forms.TabPage();
            this.confirmUserPasswordLabel = new System.Windows.Forms.Label();
            this.allowPrintDocumentLabel = new System.Windows.Forms.Label();
            this.comboBoxPrintDocument = new System.Windows.Forms.ComboBox();
            this.allowCopyContentLabel = new System.Windows.Forms.Label();
            this.comboBoxCopyContent = new System.Windows.Forms.ComboBox();
            this.allowChangeDocumentLabel = new System.Windows.Forms.Label();
            this.comboBoxAllowChangeDocument = new System.Windows.Forms.ComboBox();
            this.encryptionLevelLabel = new System.Windows.Forms.Label();
            this.comboBoxEncryptionLevel = new System.Windows.Forms.ComboBox();
            this.confirmOwnerPasswordLabel = new System.Windows.Forms.Label();
            this.confirmOwnerPasswordTextBox = new System.Windows.Forms.TextBox();
            this.ownerPasswordTextBox = new System.Windows.Forms.TextBox();
            this.confirmUserPasswordTextBox = new System.Windows.Forms.TextBox();
            this.userPasswordTextBox = new System.Windows.Forms.TextBox();
            this.ownerPasswordLabel = new System.Windows.Forms.Label();
            this.userPasswordLabel = new System.Windows.Forms.Label();
            this.viewerPreferencesTabPage = new System.Windows.Forms.TabPage();
            this.checkBoxHideViewerUI = new System.Windows.Forms.CheckBox();
            this.checkBoxHideViewerToolBar = new System.Windows.Forms.CheckBox();
            this.checkBoxHideViewerMenuBar = new System.Windows.Forms.CheckBox();
            this.checkBoxFitWindow = new System.Windows.Forms.CheckBox();
            this.checkBoxCenterWindow = new System.Windows.Forms.CheckBox();
            this.labelPageMode = new System.Windows.Forms.Label();
            this.labelPageLayout = new System.Windows.Forms.Label();
            this.comboBoxPageMode = new System.Windows.Forms.ComboBox();
            this.comboBoxPageLayout = new System.Windows.Forms.ComboBox();
            this.propertiesTabControl.SuspendLayout();
            this.descriptionTabPage.SuspendLayout();
            this.securityTabPage.SuspendLayout();
            this.viewerPreferencesTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(280, 295);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(361, 295);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(73, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // propertiesTabControl
            // 
            this.propertiesTabControl.Controls.Add(this.descriptionTabPage);
            this.propertiesTabControl.Controls.Add(this.securityTabPage);
            this.propertiesTabControl.Controls.Add(this.viewerPreferencesTabPage);
            this.propertiesTabControl.Location = new System.Drawing.Point(0, -1);
            this.propertiesTabControl.Name = "propertiesTabControl";
            this.propertiesTabControl.SelectedIndex = 0;
            this.propertiesTabControl.Size = new System.Drawing.Size(444, 290);
            this.propertiesTabControl.TabIndex = 2;
            // 
            // descriptionTabPage
            // 
            this.descriptionTabPage.Controls.Add(this.keywordsLabel);
            this.descriptionTabPage.Controls.Add(this.subjectLabel);
            this.descriptionTabPage.Controls.Add(this.titleLabel);
            this.descriptionTabPage.Controls.Add(this.authorLabel);
            this.descriptionTabPage.Controls.Add(this.subjectTextBox);
            this.descriptionTabPage.Controls.Add(this.titleTextBox);
            this.descriptionTabPage.Controls.Add(this.keywordsTextBox);
            this.descriptionTabPage.Controls.Add(this.authorTextBox);
            this.descriptionTabPage.Location = new System.Drawing.Point(4, 22);
            this.descriptionTabPage.Name = "descriptionTabPage";
            this.descriptionTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.descriptionTabPage.Size = new System.Drawing.Size(436, 264);
            this.descriptionTabPage.TabIndex = 1;
            this.descriptionTabPage.Text = "Description";
            // 
            // keywordsLabel
            // 
            this.keywordsLabel.AutoSize = true;
            this.keywordsLabel.Location = new System.Drawing.Point(6, 164);
            this.keywordsLabel.Name = "keywordsLabel";
            this.keywordsLabel.Size = new System.Drawing.Size(56, 13);
            this.keywordsLabel.TabIndex = 13;
            this.keywordsLabel.Text = "Keywords:";
            // 
            // subjectLabel
            // 
            this.subjectLabel.AutoSize = true;
            this.subjectLabel.Location = new System.Drawing.Point(6, 114);
            this.subjectLabel.Name = "subjectLabel";
            this.subjectLabel.Size = new System.Drawing.Size(46, 13);
            this.subjectLabel.TabIndex = 12;
            this.subjectLabel.Text = "Subject:";
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.Location = new System.Drawing.Point(6, 14);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(30, 13);
            this.titleLabel.TabIndex = 11;
            this.titleLabel.Text = "Title:";
            // 
            // authorLabel
            // 
            this.authorLabel.AutoSize = true;
            this.authorLabel.Location = new System.Drawing.Point(6, 64);
            this.authorLabel.Name = "authorLabel";
            this.authorLabel.Size = new System.Drawing.Size(41, 13);
            this.authorLabel.TabIndex = 10;
            this.authorLabel.Text = "Author:";
            // 
            // subjectTextBox
            // 
            this.subjectTextBox.Location = new System.Drawing.Point(6, 130);
            this.subjectTextBox.Name = "subjectTextBox";
            this.subjectTextBox.Size = new System.Drawing.Size(424, 20);
            this.subjectTextBox.TabIndex = 8;
            // 
            // titleTextBox
            // 
            this.titleTextBox.Location = new System.Drawing.Point(6, 30);
            this.titleTextBox.Name = "titleTextBox";
            this.titleTextBox.Size = new System.Drawing.Size(424, 20);
            this.titleTextBox.TabIndex = 6;
            // 
            // keywordsTextBox
            // 
            this.keywordsTextBox.AcceptsReturn = true;
            this.keywordsTextBox.Location = new System.Drawing.Point(6, 180);
            this.keywordsTextBox.Multiline = true;
            this.keywordsTextBox.Name = "keywordsTextBox";
            this.keywordsTextBox.Size = new System.Drawing.Size(424, 78);
            this.keywordsTextBox.TabIndex = 9;
            // 
            // authorTextBox
            // 
            this.authorTextBox.Location = new System.Drawing.Point(6, 80);
            this.authorTextBox.Name = "authorTextBox";
            this.authorTextBox.Size = new System.Drawing.Size(424, 20);
            this.authorTextBox.TabIndex = 7;
            // 
            // securityTabPage
            // 
            this.securityTabPage.Controls.Add(this.confirmUserPasswordLabel);
            this.securityTabPage.Controls.Add(this.allowPrintDocumentLabel);
            this.securityTabPage.Controls.Add(this.comboBoxPrintDocument);
            this.securityTabPage.Controls.Add(this.allowCopyContentLabel);
            this.securityTabPage.Controls.Add(this.comboBoxCopyContent);
            this.securityTabPage.Controls.Add(this.allowChangeDocumentLabel);
            this.securityTabPage.Controls.Add(this.comboBoxAllowChangeDocument);
            this.securityTabPage.Controls.Add(this.encryptionLevelLabel);
            this.securityTabPage.Controls.Add(this.comboBoxEncryptionLevel);
            this.securityTabPage.Controls.Add(this.confirmOwnerPasswordLabel);
            this.securityTabPage.Controls.Add(this.confirmOwnerPasswordTextBox);
            this.securityTabPage.Controls.Add(this.ownerPasswordTextBox);
            this.securityTabPage.Controls.Add(this.confirmUserPasswordTextBox);
            this.securityTabPage.Controls.Add(this.userPasswordTextBox);
            this.securityTabPage.Controls.Add(this.ownerPasswordLabel);
            this.securityTabPage.Controls.Add(this.userPasswordLabel);
            this.securityTabPage.Location = new System.Drawing.Point(4, 22);
            this.securityTabPage.Name = "securityTabPage";
            this.securityTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.securityTabPage.Size = new System.Drawing.Size(436, 264);
            this.securityTabPage.TabIndex = 3;
            this.securityTabPage.Text = "Security";
            // 
            // confirmUserPasswordLabel
            // 
            this.confirmUserPasswordLabel.AutoSize = true;
            this.confirmUserPasswordLabel.Location = new System.Drawing.Point(219, 14);
            this.confirmUserPasswordLabel.Name = "confirmUserPasswordLabel";
            this.confirmUserPasswordLabel.Size = new System.Drawing.Size(116, 13);
            this.confirmUserPasswordLabel.TabIndex = 42;
            this.confirmUserPasswordLabel.Text = "Confirm user password:";
            // 
            // allowPrintDocumentLabel
            // 
            this.allowPrintDocumentLabel.AutoSize = true;
            this.allowPrintDocumentLabel.Location = new System.Drawing.Point(6, 214);
            this.allowPrintDocumentLabel.Name = "allowPrintDocumentLabel";
            this.allowPrintDocumentLabel.Size = new System.Drawing.Size(45, 13);
            this.allowPrintDocumentLabel.TabIndex = 41;
            this.allowPrintDocumentLabel.Text = "Printing:";
            // 
            // comboBoxPrintDocument
            // 
            this.comboBoxPrintDocument.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPrintDocument.Enabled = false;
            this.comboBoxPrintDocument.FormattingEnabled = true;
            this.comboBoxPrintDocument.Location = new System.Drawing.Point(6, 230);
            this.comboBoxPrintDocument.Name = "comboBoxPrintDocument";
            this.comboBoxPrintDocument.Size = new System.Drawing.Size(207, 21);
            this.comboBoxPrintDocument.TabIndex = 40;
            // 
            // allowCopyContentLabel
            // 
            this.allowCopyContentLabel.AutoSize = true;
            this.allowCopyContentLabel.Location = new System.Drawing.Point(6, 164);
            this.allowCopyContentLabel.Name = "allowCopyContentLabel";
            this.allowCopyContentLabel.Size = new System.Drawing.Size(87, 13);
            this.allowCopyContentLabel.TabIndex = 39;
            this.allowCopyContentLabel.Text = "Content copying:";
            // 
            // comboBoxCopyContent
            // 
            this.comboBoxCopyContent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCopyContent.Enabled = false;
            this.comboBoxCopyContent.FormattingEnabled = true;
            this.comboBoxCopyContent.Location = new System.Drawing.Point(6, 180);
            this.comboBoxCopyContent.Name = "comboBoxCopyContent";
            this.comboBoxCopyContent.Size = new System.Drawing.Size(207, 21);
            this.comboBoxCopyContent.TabIndex = 38;
            // 
            // allowChangeDocumentLabel
            // 
            this.allowChangeDocumentLabel.AutoSize = true;
            this.allowChangeDocumentLabel.Location = new System.Drawing.Point(6, 114);
            this.allowChangeDocumentLabel.Name = "allowChangeDocumentLabel";
            this.allowChangeDocumentLabel.Size = new System.Drawing.Size(123, 13);
            this.allowChangeDocumentLabel.TabIndex = 37;
            this.allowChangeDocumentLabel.Text = "Changing the document:";
            // 
            // comboBoxAllowChangeDocument
            // 
            this.comboBoxAllowChangeDocument.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAllowChangeDocument.Enabled = false;
            this.comboBoxAllowChangeDocument.FormattingEnabled = true;
            this.comboBoxAllowChangeDocument.Location = new System.Drawing.Point(6, 130);
            this.comboBoxAllowChangeDocument.Name = "comboBoxAllowChangeDocument";
            this.comboBoxAllowChangeDocument.Size = new System.Drawing.Size(207, 21);
            this.comboBoxAllowChangeDocument.TabIndex = 36;
            // 
            // encryptionLevelLabel
            // 
            this.encryptionLevelLabel.AutoSize = true;
            this.encryptionLevelLabel.Location = new System.Drawing.Point(219, 114);
            this.encryptionLevelLabel.Name = "encryptionLevelLabel";
            this.encryptionLevelLabel.Size = new System.Drawing.Size(85, 13);
            this.encryptionLevelLabel.TabIndex = 35;
            this.encryptionLevelLabel.Text = "Encryption level:";
            // 
            // comboBoxEncryptionLevel
            // 
            this.comboBoxEncryptionLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEncryptionLevel.Enabled = false;
            this.comboBoxEncryptionLevel.FormattingEnabled = true;
            this.comboBoxEncryptionLevel.Location = new System.Drawing.Point(219, 130);
            this.comboBoxEncryptionLevel.Name = "comboBoxEncryptionLevel";
            this.comboBoxEncryptionLevel.Size = new System.Drawing.Size(127, 21);
            this.comboBoxEncryptionLevel.TabIndex = 34;
            // 
            // confirmOwnerPasswordLabel
            // 
            this.confirmOwnerPasswordLabel.AutoSize = true;
            this.confirmOwnerPasswordLabel.Location = new System.Drawing.Point(219, 64);
            this.confirmOwnerPasswordLabel.Name = "confirmOwnerPasswordLabel";
            this.confirmOwnerPasswordLabel.Size = new System.Drawing.Size(125, 13);
            this.confirmOwnerPasswordLabel.TabIndex = 33;
            this.confirmOwnerPasswordLabel.Text = "Confirm owner password:";
            // 
            // confirmOwnerPasswordTextBox
            // 
            this.confirmOwnerPasswordTextBox.Location = new System.Drawing.Point(219, 80);
            this.confirmOwnerPasswordTextBox.Name = "confirmOwnerPasswordTextBox";
            this.confirmOwnerPasswordTextBox.Size = new System.Drawing.Size(211, 20);
            this.confirmOwnerPasswordTextBox.TabIndex = 32;
            this.confirmOwnerPasswordTextBox.UseSystemPasswordChar = true;
            this.confirmOwnerPasswordTextBox.TextChanged += new System.EventHandler(this.OnPasswordTextChanged);
            // 
            // ownerPasswordTextBox
            // 
            this.ownerPasswordTextBox.Location = new System.Drawing.Point(6, 80);
            this.ownerPasswordTextBox.Name = "ownerPasswordTextBox";
            this.ownerPasswordTextBox.Size = new System.Drawing.Size(207, 20);
            this.ownerPasswordTextBox.TabIndex = 30;
            this.ownerPasswordTextBox.UseSystemPasswordChar = true;
            this.ownerPasswordTextBox.TextChanged += new System.EventHandler(this.OnPasswordTextChanged);
            // 
            // confirmUserPasswordTextBox
            // 
            this.confirmUserPasswordTextBox.Location = new System.Drawing.Point(219, 30);
            this.confirmUserPasswordTextBox.Name = "confirmUserPasswordTextBox";
            this.confirmUserPasswordTextBox.Size = new System.Drawing.Size(211, 20);
            this.confirmUserPasswordTextBox.TabIndex = 28;
            this.confirmUserPasswordTextBox.UseSystemPasswordChar = true;
            this.confirmUserPasswordTextBox.TextChanged += new System.EventHandler(this.OnPasswordTextChanged);
            // 
            // userPasswordTextBox
            // 
            this.userPasswordTextBox.Location = new System.Drawing.Point(6, 30);
            this.userPasswordTextBox.Name = "userPasswordTextBox";
            this.userPasswordTextBox.Size = new System.Drawing.Size(207, 20);
            this.userPasswordTextBox.TabIndex = 26;
            this.userPasswordTextBox.UseSystemPasswordChar = true;
            this.userPasswordTextBox.TextChanged += new System.EventHandler(this.OnPasswordTextChanged);
            // 
            // ownerPasswordLabel
            // 
            this.ownerPasswordLabel.AutoSize = true;
            this.ownerPasswordLabel.Location = new System.Drawing.Point(6, 64);
            this.ownerPasswordLabel.Name = "ownerPasswordLabel";
            this.ownerPasswordLabel.Size = new System.Drawing.Size(89, 13);
            this.ownerPasswordLabel.TabIndex = 31;
            this.ownerPasswordLabel.Text = "Owner password:";
            // 
            // userPasswordLabel
            // 
            this.userPasswordLabel.AutoSize = true;
            this.userPasswordLabel.Location = new System.Drawing.Point(6, 14);
            this.userPasswordLabel.Name = "userPasswordLabel";
            this.userPasswordLabel.Size = new System.Drawing.Size(80, 13);
            this.userPasswordLabel.TabIndex = 27;
            this.userPasswordLabel.Text = "User password:";
            // 
            // viewerPreferencesTabPage
            // 
            this.viewerPreferencesTabPage.Controls.Add(this.checkBoxHideViewerUI);
            this.viewerPreferencesTabPage.Controls.Add(this.checkBoxHideViewerToolBar);
            this.viewerPreferencesTabPage.Controls.Add(this.checkBoxHideViewerMenuBar);
            this.viewerPreferencesTabPage.Controls.Add(this.checkBoxFitWindow);
            this.viewerPreferencesTabPage.Controls.Add(this.checkBoxCenterWindow);
            this.viewerPreferencesTabPage.Controls.Add(this.labelPageMode);
            this.viewerPreferencesTabPage.Controls.Add(this.labelPageLayout);
            this.viewerPreferencesTabPage.Controls.Add(this.comboBoxPageMode);
            this.viewerPreferencesTabPage.Controls.Add(this.comboBoxPageLayout);
            this.viewerPreferencesTabPage.Location = new System.Drawing.Point(4, 22);
            this.viewerPreferencesTabPage.Name = "viewerPreferencesTabPage";
            this.viewerPreferencesTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.viewerPreferencesTabPage.Size = new System.Drawing.Size(436, 264);
            this.viewerPreferencesTabPage.TabIndex = 4;
            this.viewerPreferencesTabPage.Text = "Viewer Preferences";
            this.viewerPreferencesTabPage.UseVisualStyleBackColor = true;
            // 
            // checkBoxHideViewerUI
            // 
            this.checkBoxHideViewerUI.AutoSize = true;
            this.checkBoxHideViewerUI.Location = new System.Drawing.Point(6, 190);
            this.checkBoxHideViewerUI.Name = "checkBoxHideViewerUI";
            this.checkBoxHideViewerUI.Size = new System.Drawing.Size(286, 17);
            this.checkBoxHideViewerUI.TabIndex = 45;
            this.checkBoxHideViewerUI.Text = "Hide user interface elements in the documents window ";
            this.checkBoxHideViewerUI.UseVisualStyleBackColor = true;
            // 
            // checkBoxHideViewerToolBar
            // 
            this.checkBoxHideViewerToolBar.AutoSize = true;
            this.checkBoxHideViewerToolBar.Location = new System.Drawing.Point(6, 160);
            this.checkBoxHideViewerToolBar.Name = "checkBoxHideViewerToolBar";
            this.checkBoxHideViewerToolBar.Size = new System.Drawing.Size(344, 17);
            this.checkBoxHideViewerToolBar.TabIndex = 44;
            this.checkBoxHideViewerToolBar.Text = "Hide the viewer applications tool bars when the document is active ";
            this.checkBoxHideViewerToolBar.UseVisualStyleBackColor = true;
            // 
            // checkBoxHideViewerMenuBar
            // 
            this.checkBoxHideViewerMenuBar.AutoSize = true;
            this.checkBoxHideViewerMenuBar.Location = new System.Drawing.Point(6, 130);
            this.checkBoxHideViewerMenuBar.Name = "checkBoxHideViewerMenuBar";
            this.checkBoxHideViewerMenuBar.Size = new System.Drawing.Size(348, 17);
            this.checkBoxHideViewerMenuBar.TabIndex = 43;
            this.checkBoxHideViewerMenuBar.Text = "Hide the viewer applications menu bar when the document is active ";
            this.checkBoxHideViewerMenuBar.UseVisualStyleBackColor = true;
            // 
            // checkBoxFitWindow
            // 
            this.checkBoxFitWindow.AutoSize = true;
            this.checkBoxFitWindow.Location = new System.Drawing.Point(6, 100);
            this.checkBoxFitWindow.Name = "checkBoxFitWindow";
            this.checkBoxFitWindow.Size = new System.Drawing.Size(358, 17);
            this.checkBoxFitWindow.TabIndex = 42;
            this.checkBoxFitWindow.Text = "Resize the documents window to fit the size of the first displayed page ";
            this.checkBoxFitWindow.UseVisualStyleBackColor = true;
            // 
            // checkBoxCenterWindow
            // 
            this.checkBoxCenterWindow.AutoSize = true;
            this.checkBoxCenterWindow.Location = new System.Drawing.Point(6, 70);
            this.checkBoxCenterWindow.Name = "checkBoxCenterWindow";
            this.checkBoxCenterWindow.Size = new System.Drawing.Size(302, 17);
            this.checkBoxCenterWindow.TabIndex = 41;
            this.checkBoxCenterWindow.Text = "Position the documents window in the center of the screen";
            this.checkBoxCenterWindow.UseVisualStyleBackColor = true;
            // 
            // labelPageMode
            // 
            this.labelPageMode.AutoSize = true;
            this.labelPageMode.Location = new System.Drawing.Point(219, 14);
            this.labelPageMode.Name = "labelPageMode";
            this.labelPageMode.Size = new System.Drawing.Size(64, 13);
            this.labelPageMode.TabIndex = 40;
            this.labelPageMode.Text = "Page mode:";
            // 
            // labelPageLayout
            // 
            this.labelPageLayout.AutoSize = true;
            this.labelPageLayout.Location = new System.Drawing.Point(6, 14);
            this.labelPageLayout.Name = "labelPageLayout";
            this.labelPageLayout.Size = new System.Drawing.Size(66, 13);
            this.labelPageLayout.TabIndex = 39;
            this.labelPageLayout.Text = "Page layout:";
            // 
            // comboBoxPageMode
            // 
            this.comboBoxPageMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPageMode.FormattingEnabled = true;
            this.comboBoxPageMode.Location = new System.Drawing.Point(219, 30);
            this.comboBoxPageMode.Name = "comboBoxPageMode";
            this.comboBoxPageMode.Size = new System.Drawing.Size(207, 21);
            this.comboBoxPageMode.TabIndex = 38;
            // 
            // comboBoxPageLayout
            // 
            this.comboBoxPageLayout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPageLayout.FormattingEnabled = true;
            this.comboBoxPageLayout.Location = new System.Drawing.Point(6, 30);
            this.comboBoxPageLayout.Name = "comboBoxPageLayout";
            this.comboBoxPageLayout.Size = new System.Drawing.Size(207, 21);
            this.comboBoxPageLayout.TabIndex = 37;
            // 
            // DocumentPropertiesDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(446, 337);
            this.Controls.Add(this.propertiesTabControl);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "DocumentPropertiesDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.OnLoad);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.propertiesTabControl.ResumeLayout(false);
            this.descriptionTabPage.ResumeLayout(false);
            this.descriptionTabPage.PerformLayout();
            this.securityTabPage.ResumeLayout(false);
            this.securityTabPage.PerformLayout();
            this.viewerPreferencesTabPage.ResumeLayout(false);
            this.viewerPreferencesTabPage.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.TabPage descriptionTabPage;
        private System.Windows.Forms.Label keywordsLabel;
        private System.Windows.Forms.Label subjectLabel;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Label authorLabel;
        private System.Windows.Forms.TextBox subjectTextBox;
        private System.Windows.Forms.TextBox titleTextBox;
        private System.Windows.Forms.TextBox keywordsTextBox;
        private System.Windows.Forms.TextBox authorTextBox;
        private System.Windows.Forms.TabPage securityTabPage;
        private System.Windows.Forms.Label confirmUserPasswordLabel;
        private System.Windows.Forms.Label allowPrintDocumentLabel;
        private System.Windows.Forms.ComboBox comboBoxPrintDocument;
        private System.Windows.Forms.Label allowCopyContentLabel;
        private System.Windows.Forms.ComboBox comboBoxCopyContent;
        private System.Windows.Forms.Label allowChangeDocumentLabel;
        private System.Windows.Forms.ComboBox comboBoxAllowChangeDocument;
        private System.Windows.Forms.Label encryptionLevelLabel;
        private System.Windows.Forms.ComboBox comboBoxEncryptionLevel;
        private System.Windows.Forms.Label confirmOwnerPasswordLabel;
        private System.Windows.Forms.TextBox confirmOwnerPasswordTextBox;
        private System.Windows.Forms.TextBox ownerPasswordTextBox;
        private System.Windows.Forms.TextBox confirmUserPasswordTextBox;
        private System.Windows.Forms.TextBox userPasswordTextBox;
        private System.Windows.Forms.Label ownerPasswordLabel;
        private System.Windows.Forms.Label userPasswordLabel;
        private System.Windows.Forms.TabControl propertiesTabControl;
        private System.Windows.Forms.TabPage viewerPreferencesTabPage;
        private System.Windows.Forms.CheckBox checkBoxHideViewerUI;
        private System.Windows.Forms.CheckBox checkBoxHideViewerToolBar;
        private System.Windows.Forms.CheckBox checkBoxHideViewerMenuBar;
        private System.Windows.Forms.CheckBox checkBoxFitWindow;
        private System.Windows.Forms.CheckBox checkBoxCenterWindow;
        private System.Windows.Forms.Label labelPageMode;
        private System.Windows.Forms.Label labelPageLayout;
        private System.Windows.Forms.ComboBox comboBoxPageMode;
        private System.Windows.Forms.ComboBox comboBoxPageLayout;
    }
}
