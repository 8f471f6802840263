namespace PDFDocumentComponents
{
    partial class CropPanel
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.RadioButton thridsRuleRadioButton;
        private System.Windows.Forms.RadioButton noRuleRadioButton;
        private System.Windows.Forms.RadioButton diagonalRuleRadioButton;
        private System.Windows.Forms.RadioButton goldenSectionRadioButton;
        private System.Windows.Forms.Button applyButton;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.applyButton = new System.Windows.Forms.Button();
            this.diagonalRuleRadioButton = new System.Windows.Forms.RadioButton();
            this.goldenSectionRadioButton = new System.Windows.Forms.RadioButton();
            this.thridsRuleRadioButton = new System.Windows.Forms.RadioButton();
            this.noRuleRadioButton = new System.Windows.Forms.RadioButton();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.applyButton);
            this.groupBox1.Controls.Add(this.diagonalRuleRadioButton);
            this.groupBox1.Controls.Add(this.goldenSectionRadioButton);
            this.groupBox1.Controls.Add(this.thridsRuleRadioButton);
            this.groupBox1.Controls.Add(this.noRuleRadioButton);
            this.groupBox1.Location = new System.Drawing.Point(13, 14);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(164, 270);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Crop rules";
            // 
            // applyButton
            // 
            this.applyButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.applyButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.applyButton.Location = new System.Drawing.Point(36, 215);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(93, 23);
            this.applyButton.TabIndex = 14;
            this.applyButton.Text = "Apply";
            this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
            // 
            // diagonalRuleRadioButton
            // 
            this.diagonalRuleRadioButton.AutoSize = true;
            this.diagonalRuleRadioButton.Location = new System.Drawing.Point(21, 150);
            this.diagonalRuleRadioButton.Name = "diagonalRuleRadioButton";
            this.diagonalRuleRadioButton.Size = new System.Drawing.Size(92, 17);
            this.diagonalRuleRadioButton.TabIndex = 13;
            this.diagonalRuleRadioButton.Text = "Diagonal Rule";
            this.diagonalRuleRadioButton.UseVisualStyleBackColor = true;
            this.diagonalRuleRadioButton.CheckedChanged += new System.EventHandler(this.showDiagonalRule);
            // 
            // goldenSectionRadioButton
            // 
            this.goldenSectionRadioButton.AutoSize = true;
            this.goldenSectionRadioButton.Location = new System.Drawing.Point(21, 110);
            this.goldenSectionRadioButton.Name = "goldenSectionRadioButton";
            this.goldenSectionRadioButton.Size = new System.Drawing.Size(123, 17);
            this.goldenSectionRadioButton.TabIndex = 12;
            this.goldenSectionRadioButton.Text = "Golden Section Rule";
            this.goldenSectionRadioButton.UseVisualStyleBackColor = true;
            this.goldenSectionRadioButton.CheckedChanged += new System.EventHandler(this.showGoldenSectionRule);
            // 
            // thridsRuleRadioButton
            // 
            this.thridsRuleRadioButton.AutoSize = true;
            this.thridsRuleRadioButton.Location = new System.Drawing.Point(21, 72);
            this.thridsRuleRadioButton.Name = "thridsRuleRadioButton";
            this.thridsRuleRadioButton.Size = new System.Drawing.Size(93, 17);
            this.thridsRuleRadioButton.TabIndex = 11;
            this.thridsRuleRadioButton.Text = "Rule Of Thrids";
            this.thridsRuleRadioButton.UseVisualStyleBackColor = true;
            this.thridsRuleRadioButton.CheckedChanged += new System.EventHandler(this.showThidsRule);
            // 
            // noRuleRadioButton
            // 
            this.noRuleRadioButton.AutoSize = true;
            this.noRuleRadioButton.Checked = true;
            this.noRuleRadioButton.Location = new System.Drawing.Point(21, 38);
            this.noRuleRadioButton.Name = "noRuleRadioButton";
            this.noRuleRadioButton.Size = new System.Drawing.Size(64, 17);
            this.noRuleRadioButton.TabIndex = 10;
            this.noRuleRadioButton.TabStop = true;
            this.noRuleRadioButton.Text = "No Rule";
            this.noRuleRadioButton.UseVisualStyleBackColor = true;
            this.noRuleRadioButton.CheckedChanged += new System.EventHandler(this.showRule);
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.okButton.Location = new System.Drawing.Point(22, 326);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(63, 23);
            this.okButton.TabIndex = 12;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cancelButton.Location = new System.Drawing.Point(106, 326);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(63, 23);
            this.cancelButton.TabIndex = 13;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // CropPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.groupBox1);
            this.Name = "CropPanel";
            this.Size = new System.Drawing.Size(190, 630);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
