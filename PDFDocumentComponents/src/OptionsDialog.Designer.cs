namespace PDFDocumentComponents
{
    public partial class OptionsDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.TabControl optionsTabControl;
        private System.Windows.Forms.TabPage generalTabPage;
        private System.Windows.Forms.TabPage pdfTabPage;
        private System.Windows.Forms.CheckBox explanatoryDocCheckBox;
        private System.Windows.Forms.Button directoryButton;
        private System.Windows.Forms.TextBox directoryTextBox;
        private System.Windows.Forms.Label directoryLabel;
        private System.Windows.Forms.CheckBox isURLCheckBox;
        private System.Windows.Forms.CheckBox autolaunchCheckBox;
        private System.Windows.Forms.Label pdfVersionLabel;
        private System.Windows.Forms.ComboBox pdfVersionComboBox;
        private System.Windows.Forms.Label compressionLabel;
        private System.Windows.Forms.ComboBox compressionComboBox;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label labelFontsEmbeddingType;
        private System.Windows.Forms.ComboBox comboBoxFontsEmbeddingType;
        private System.Windows.Forms.ComboBox langComboBox;
        private System.Windows.Forms.Label langLabel;
        private System.Windows.Forms.ComboBox comboBoxUnits;
        private System.Windows.Forms.Label labelUnits;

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

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.optionsTabControl = new System.Windows.Forms.TabControl();
            this.generalTabPage = new System.Windows.Forms.TabPage();
            this.comboBoxUnits = new System.Windows.Forms.ComboBox();
            this.labelUnits = new System.Windows.Forms.Label();
            this.langLabel = new System.Windows.Forms.Label();
            this.langComboBox = new System.Windows.Forms.ComboBox();
            this.directoryLabel = new System.Windows.Forms.Label();
            this.directoryButton = new System.Windows.Forms.Button();
            this.directoryTextBox = new System.Windows.Forms.TextBox();
            this.explanatoryDocCheckBox = new System.Windows.Forms.CheckBox();
            this.pdfTabPage = new System.Windows.Forms.TabPage();
            this.labelFontsEmbeddingType = new System.Windows.Forms.Label();
            this.comboBoxFontsEmbeddingType = new System.Windows.Forms.ComboBox();
            this.pdfVersionLabel = new System.Windows.Forms.Label();
            this.pdfVersionComboBox = new System.Windows.Forms.ComboBox();
            this.compressionLabel = new System.Windows.Forms.Label();
            this.compressionComboBox = new System.Windows.Forms.ComboBox();
            this.isURLCheckBox = new System.Windows.Forms.CheckBox();
            this.autolaunchCheckBox = new System.Windows.Forms.CheckBox();
            this.optionsTabControl.SuspendLayout();
            this.generalTabPage.SuspendLayout();
            this.pdfTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(170, 295);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(261, 295);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(73, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // optionsTabControl
            // 
            this.optionsTabControl.Controls.Add(this.generalTabPage);
            this.optionsTabControl.Controls.Add(this.pdfTabPage);
            this.optionsTabControl.Location = new System.Drawing.Point(1, -1);
            this.optionsTabControl.Name = "optionsTabControl";
            this.optionsTabControl.SelectedIndex = 0;
            this.optionsTabControl.Size = new System.Drawing.Size(361, 290);
            this.optionsTabControl.TabIndex = 2;
            // 
            // generalTabPage
            // 
            this.generalTabPage.Controls.Add(this.comboBoxUnits);
            this.generalTabPage.Controls.Add(this.labelUnits);
            this.generalTabPage.Controls.Add(this.langLabel);
            this.generalTabPage.Controls.Add(this.langComboBox);
            this.generalTabPage.Controls.Add(this.directoryLabel);
            this.generalTabPage.Controls.Add(this.directoryButton);
            this.generalTabPage.Controls.Add(this.directoryTextBox);
            this.generalTabPage.Controls.Add(this.explanatoryDocCheckBox);
            this.generalTabPage.Location = new System.Drawing.Point(4, 22);
            this.generalTabPage.Name = "generalTabPage";
            this.generalTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.generalTabPage.Size = new System.Drawing.Size(353, 264);
            this.generalTabPage.TabIndex = 0;
            this.generalTabPage.Text = "General";
            // 
            // comboBoxUnits
            // 
            this.comboBoxUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUnits.FormattingEnabled = true;
            this.comboBoxUnits.Location = new System.Drawing.Point(207, 202);
            this.comboBoxUnits.Name = "comboBoxUnits";
            this.comboBoxUnits.Size = new System.Drawing.Size(121, 21);
            this.comboBoxUnits.TabIndex = 11;
            this.comboBoxUnits.SelectionChangeCommitted += new System.EventHandler(this.ComboBoxUnits_SelectionChangeCommitted);
            // 
            // labelUnits
            // 
            this.labelUnits.AutoSize = true;
            this.labelUnits.Location = new System.Drawing.Point(204, 174);
            this.labelUnits.Name = "labelUnits";
            this.labelUnits.Size = new System.Drawing.Size(31, 13);
            this.labelUnits.TabIndex = 10;
            this.labelUnits.Text = "Units";
            // 
            // langLabel
            // 
            this.langLabel.AutoSize = true;
            this.langLabel.Location = new System.Drawing.Point(12, 175);
            this.langLabel.Name = "langLabel";
            this.langLabel.Size = new System.Drawing.Size(31, 13);
            this.langLabel.TabIndex = 9;
            this.langLabel.Text = "Lang";
            // 
            // langComboBox
            // 
            this.langComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.langComboBox.FormattingEnabled = true;
            this.langComboBox.Location = new System.Drawing.Point(15, 202);
            this.langComboBox.Name = "langComboBox";
            this.langComboBox.Size = new System.Drawing.Size(162, 21);
            this.langComboBox.TabIndex = 8;
            this.langComboBox.SelectedIndexChanged += new System.EventHandler(this.LangComboBox_SelectedIndexChanged);
            // 
            // directoryLabel
            // 
            this.directoryLabel.AutoSize = true;
            this.directoryLabel.Location = new System.Drawing.Point(12, 112);
            this.directoryLabel.Name = "directoryLabel";
            this.directoryLabel.Size = new System.Drawing.Size(92, 13);
            this.directoryLabel.TabIndex = 4;
            this.directoryLabel.Text = "Working Directory";
            // 
            // directoryButton
            // 
            this.directoryButton.Location = new System.Drawing.Point(300, 138);
            this.directoryButton.Name = "directoryButton";
            this.directoryButton.Size = new System.Drawing.Size(40, 20);
            this.directoryButton.TabIndex = 3;
            this.directoryButton.Text = "...";
            this.directoryButton.UseVisualStyleBackColor = true;
            this.directoryButton.Click += new System.EventHandler(this.DirectoryButton_Click);
            // 
            // directoryTextBox
            // 
            this.directoryTextBox.Location = new System.Drawing.Point(15, 138);
            this.directoryTextBox.Name = "directoryTextBox";
            this.directoryTextBox.ReadOnly = true;
            this.directoryTextBox.Size = new System.Drawing.Size(279, 20);
            this.directoryTextBox.TabIndex = 2;
            // 
            // explanatoryDocCheckBox
            // 
            this.explanatoryDocCheckBox.AutoSize = true;
            this.explanatoryDocCheckBox.Location = new System.Drawing.Point(15, 36);
            this.explanatoryDocCheckBox.Name = "isExpDocumentCheckBox";
            this.explanatoryDocCheckBox.Size = new System.Drawing.Size(211, 17);
            this.explanatoryDocCheckBox.TabIndex = 0;
            this.explanatoryDocCheckBox.Text = "Create explanatory document at startup";
            this.explanatoryDocCheckBox.UseVisualStyleBackColor = true;
            // 
            // pdfTabPage
            // 
            this.pdfTabPage.Controls.Add(this.labelFontsEmbeddingType);
            this.pdfTabPage.Controls.Add(this.comboBoxFontsEmbeddingType);
            this.pdfTabPage.Controls.Add(this.pdfVersionLabel);
            this.pdfTabPage.Controls.Add(this.pdfVersionComboBox);
            this.pdfTabPage.Controls.Add(this.compressionLabel);
            this.pdfTabPage.Controls.Add(this.compressionComboBox);
            this.pdfTabPage.Controls.Add(this.isURLCheckBox);
            this.pdfTabPage.Controls.Add(this.autolaunchCheckBox);
            this.pdfTabPage.Location = new System.Drawing.Point(4, 22);
            this.pdfTabPage.Name = "pdfTabPage";
            this.pdfTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.pdfTabPage.Size = new System.Drawing.Size(353, 264);
            this.pdfTabPage.TabIndex = 1;
            this.pdfTabPage.Text = "PDF";
            // 
            // labelFontsEmbeddingType
            // 
            this.labelFontsEmbeddingType.AutoSize = true;
            this.labelFontsEmbeddingType.Location = new System.Drawing.Point(15, 153);
            this.labelFontsEmbeddingType.Name = "labelFontsEmbeddingType";
            this.labelFontsEmbeddingType.Size = new System.Drawing.Size(111, 13);
            this.labelFontsEmbeddingType.TabIndex = 7;
            this.labelFontsEmbeddingType.Text = "Fonts embedding type";
            // 
            // comboBoxFontsEmbeddingType
            // 
            this.comboBoxFontsEmbeddingType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFontsEmbeddingType.FormattingEnabled = true;
            this.comboBoxFontsEmbeddingType.Location = new System.Drawing.Point(15, 168);
            this.comboBoxFontsEmbeddingType.Name = "comboBoxFontsEmbeddingType";
            this.comboBoxFontsEmbeddingType.Size = new System.Drawing.Size(144, 21);
            this.comboBoxFontsEmbeddingType.TabIndex = 6;
            // 
            // pdfVersionLabel
            // 
            this.pdfVersionLabel.AutoSize = true;
            this.pdfVersionLabel.Location = new System.Drawing.Point(196, 101);
            this.pdfVersionLabel.Name = "pdfVersionLabel";
            this.pdfVersionLabel.Size = new System.Drawing.Size(69, 13);
            this.pdfVersionLabel.TabIndex = 5;
            this.pdfVersionLabel.Text = "PDF Version:";
            // 
            // pdfVersionComboBox
            // 
            this.pdfVersionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.pdfVersionComboBox.FormattingEnabled = true;
            this.pdfVersionComboBox.Items.AddRange(new object[] {
            "Acrobat 4.x",
            "Acrobat 5.x"});
            this.pdfVersionComboBox.Location = new System.Drawing.Point(196, 116);
            this.pdfVersionComboBox.Name = "pdfVersionComboBox";
            this.pdfVersionComboBox.Size = new System.Drawing.Size(144, 21);
            this.pdfVersionComboBox.TabIndex = 4;
            // 
            // compressionLabel
            // 
            this.compressionLabel.AutoSize = true;
            this.compressionLabel.Location = new System.Drawing.Point(15, 101);
            this.compressionLabel.Name = "compressionLabel";
            this.compressionLabel.Size = new System.Drawing.Size(70, 13);
            this.compressionLabel.TabIndex = 3;
            this.compressionLabel.Text = "Compression:";
            // 
            // compressionComboBox
            // 
            this.compressionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.compressionComboBox.Items.AddRange(new object[] {
            "None",
            "Flate (zip)"});
            this.compressionComboBox.Location = new System.Drawing.Point(15, 116);
            this.compressionComboBox.Name = "compressionComboBox";
            this.compressionComboBox.Size = new System.Drawing.Size(144, 21);
            this.compressionComboBox.TabIndex = 2;
            // 
            // isURLCheckBox
            // 
            this.isURLCheckBox.AutoSize = true;
            this.isURLCheckBox.Location = new System.Drawing.Point(15, 70);
            this.isURLCheckBox.Name = "isURLCheckBox";
            this.isURLCheckBox.Size = new System.Drawing.Size(144, 17);
            this.isURLCheckBox.TabIndex = 1;
            this.isURLCheckBox.Text = "URL automatic detection";
            this.isURLCheckBox.UseVisualStyleBackColor = true;
            // 
            // autolaunchCheckBox
            // 
            this.autolaunchCheckBox.AutoSize = true;
            this.autolaunchCheckBox.Location = new System.Drawing.Point(15, 36);
            this.autolaunchCheckBox.Name = "isAutolauchCheckBox";
            this.autolaunchCheckBox.Size = new System.Drawing.Size(173, 17);
            this.autolaunchCheckBox.TabIndex = 0;
            this.autolaunchCheckBox.Text = "Autolaunch PDF Viewer (if any)";
            this.autolaunchCheckBox.UseVisualStyleBackColor = true;
            // 
            // OptionsDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(363, 339);
            this.Controls.Add(this.optionsTabControl);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "OptionsDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.OptionsDialogLoad);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OptionsDialog_FormClosing);
            this.optionsTabControl.ResumeLayout(false);
            this.generalTabPage.ResumeLayout(false);
            this.generalTabPage.PerformLayout();
            this.pdfTabPage.ResumeLayout(false);
            this.pdfTabPage.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
