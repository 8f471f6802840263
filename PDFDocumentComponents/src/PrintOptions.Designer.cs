namespace PDFDocumentComponents
{
    partial class PrintOptions
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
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
            this.groupBoxPrintUsing = new System.Windows.Forms.GroupBox();
            this.radioButtonBlankPaper = new System.Windows.Forms.RadioButton();
            this.radioButtonPreprintedForm = new System.Windows.Forms.RadioButton();
            this.buttonOk = new System.Windows.Forms.Button();
            this.checkBoxPrintAsImage = new System.Windows.Forms.CheckBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxOutputOffset = new System.Windows.Forms.GroupBox();
            this.comboBoxUnits = new System.Windows.Forms.ComboBox();
            this.labelUnits = new System.Windows.Forms.Label();
            this.labelUnits2 = new System.Windows.Forms.Label();
            this.labelUnits1 = new System.Windows.Forms.Label();
            this.labelErrorTop = new System.Windows.Forms.Label();
            this.labelErrorLeft = new System.Windows.Forms.Label();
            this.textBoxTop = new System.Windows.Forms.TextBox();
            this.textBoxLeft = new System.Windows.Forms.TextBox();
            this.labelTop = new System.Windows.Forms.Label();
            this.labelLeft = new System.Windows.Forms.Label();
            this.groupBoxPrintUsing.SuspendLayout();
            this.groupBoxOutputOffset.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxPrintUsing
            // 
            this.groupBoxPrintUsing.Controls.Add(this.radioButtonBlankPaper);
            this.groupBoxPrintUsing.Controls.Add(this.radioButtonPreprintedForm);
            this.groupBoxPrintUsing.Location = new System.Drawing.Point(13, 13);
            this.groupBoxPrintUsing.Name = "groupBoxPrintUsing";
            this.groupBoxPrintUsing.Size = new System.Drawing.Size(224, 80);
            this.groupBoxPrintUsing.TabIndex = 0;
            this.groupBoxPrintUsing.TabStop = false;
            this.groupBoxPrintUsing.Text = "Print using";
            // 
            // radioButtonBlankPaper
            // 
            this.radioButtonBlankPaper.AutoSize = true;
            this.radioButtonBlankPaper.Location = new System.Drawing.Point(12, 46);
            this.radioButtonBlankPaper.Name = "radioButtonBlankPaper";
            this.radioButtonBlankPaper.Size = new System.Drawing.Size(90, 17);
            this.radioButtonBlankPaper.TabIndex = 1;
            this.radioButtonBlankPaper.TabStop = true;
            this.radioButtonBlankPaper.Text = "a blank paper";
            this.radioButtonBlankPaper.UseVisualStyleBackColor = true;
            // 
            // radioButtonPreprintedForm
            // 
            this.radioButtonPreprintedForm.AutoSize = true;
            this.radioButtonPreprintedForm.Location = new System.Drawing.Point(12, 22);
            this.radioButtonPreprintedForm.Name = "radioButtonPreprintedForm";
            this.radioButtonPreprintedForm.Size = new System.Drawing.Size(104, 17);
            this.radioButtonPreprintedForm.TabIndex = 0;
            this.radioButtonPreprintedForm.TabStop = true;
            this.radioButtonPreprintedForm.Text = "a preprinted form";
            this.radioButtonPreprintedForm.UseVisualStyleBackColor = true;
            this.radioButtonPreprintedForm.CheckedChanged += new System.EventHandler(this.radioButtonPreprintedForm_CheckedChanged);
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(45, 234);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // checkBoxPrintAsImage
            // 
            this.checkBoxPrintAsImage.AutoSize = true;
            this.checkBoxPrintAsImage.Location = new System.Drawing.Point(17, 102);
            this.checkBoxPrintAsImage.Name = "checkBoxPrintAsImage";
            this.checkBoxPrintAsImage.Size = new System.Drawing.Size(92, 17);
            this.checkBoxPrintAsImage.TabIndex = 2;
            this.checkBoxPrintAsImage.Text = "Print as image";
            this.checkBoxPrintAsImage.UseVisualStyleBackColor = true;
            this.checkBoxPrintAsImage.Visible = false;
            this.checkBoxPrintAsImage.CheckedChanged += new System.EventHandler(this.checkBoxPrintAsImage_CheckedChanged);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(131, 234);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // groupBoxOutputOffset
            // 
            this.groupBoxOutputOffset.Controls.Add(this.comboBoxUnits);
            this.groupBoxOutputOffset.Controls.Add(this.labelUnits);
            this.groupBoxOutputOffset.Controls.Add(this.labelUnits2);
            this.groupBoxOutputOffset.Controls.Add(this.labelUnits1);
            this.groupBoxOutputOffset.Controls.Add(this.labelErrorTop);
            this.groupBoxOutputOffset.Controls.Add(this.labelErrorLeft);
            this.groupBoxOutputOffset.Controls.Add(this.textBoxTop);
            this.groupBoxOutputOffset.Controls.Add(this.textBoxLeft);
            this.groupBoxOutputOffset.Controls.Add(this.labelTop);
            this.groupBoxOutputOffset.Controls.Add(this.labelLeft);
            this.groupBoxOutputOffset.Location = new System.Drawing.Point(13, 99);
            this.groupBoxOutputOffset.Name = "groupBoxOutputOffset";
            this.groupBoxOutputOffset.Size = new System.Drawing.Size(224, 119);
            this.groupBoxOutputOffset.TabIndex = 4;
            this.groupBoxOutputOffset.TabStop = false;
            this.groupBoxOutputOffset.Text = "Output offset";
            // 
            // comboBoxUnits
            // 
            this.comboBoxUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUnits.FormattingEnabled = true;
            this.comboBoxUnits.Location = new System.Drawing.Point(77, 82);
            this.comboBoxUnits.Name = "comboBoxUnits";
            this.comboBoxUnits.Size = new System.Drawing.Size(120, 21);
            this.comboBoxUnits.TabIndex = 33;
            this.comboBoxUnits.SelectionChangeCommitted += new System.EventHandler(this.comboBoxUnits_SelectionChangeCommitted);
            // 
            // labelUnits
            // 
            this.labelUnits.AutoSize = true;
            this.labelUnits.Location = new System.Drawing.Point(12, 87);
            this.labelUnits.Name = "labelUnits";
            this.labelUnits.Size = new System.Drawing.Size(31, 13);
            this.labelUnits.TabIndex = 32;
            this.labelUnits.Text = "Units";
            // 
            // labelUnits2
            // 
            this.labelUnits2.AutoSize = true;
            this.labelUnits2.Location = new System.Drawing.Point(135, 59);
            this.labelUnits2.Name = "labelUnits2";
            this.labelUnits2.Size = new System.Drawing.Size(19, 13);
            this.labelUnits2.TabIndex = 31;
            this.labelUnits2.Text = "In.";
            // 
            // labelUnits1
            // 
            this.labelUnits1.AutoSize = true;
            this.labelUnits1.Location = new System.Drawing.Point(135, 31);
            this.labelUnits1.Name = "labelUnits1";
            this.labelUnits1.Size = new System.Drawing.Size(19, 13);
            this.labelUnits1.TabIndex = 30;
            this.labelUnits1.Text = "In.";
            // 
            // labelErrorTop
            // 
            this.labelErrorTop.AutoSize = true;
            this.labelErrorTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelErrorTop.ForeColor = System.Drawing.Color.Red;
            this.labelErrorTop.Location = new System.Drawing.Point(165, 59);
            this.labelErrorTop.Name = "labelErrorTop";
            this.labelErrorTop.Size = new System.Drawing.Size(38, 13);
            this.labelErrorTop.TabIndex = 29;
            this.labelErrorTop.Text = "Error!";
            this.labelErrorTop.Visible = false;
            // 
            // labelErrorLeft
            // 
            this.labelErrorLeft.AutoSize = true;
            this.labelErrorLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelErrorLeft.ForeColor = System.Drawing.Color.Red;
            this.labelErrorLeft.Location = new System.Drawing.Point(165, 31);
            this.labelErrorLeft.Name = "labelErrorLeft";
            this.labelErrorLeft.Size = new System.Drawing.Size(38, 13);
            this.labelErrorLeft.TabIndex = 28;
            this.labelErrorLeft.Text = "Error!";
            this.labelErrorLeft.Visible = false;
            // 
            // textBoxTop
            // 
            this.textBoxTop.Location = new System.Drawing.Point(77, 54);
            this.textBoxTop.Name = "textBoxTop";
            this.textBoxTop.Size = new System.Drawing.Size(54, 20);
            this.textBoxTop.TabIndex = 3;
            this.textBoxTop.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxTop_KeyUp);
            // 
            // textBoxLeft
            // 
            this.textBoxLeft.Location = new System.Drawing.Point(77, 26);
            this.textBoxLeft.Name = "textBoxLeft";
            this.textBoxLeft.Size = new System.Drawing.Size(54, 20);
            this.textBoxLeft.TabIndex = 2;
            this.textBoxLeft.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxLeft_KeyUp);
            // 
            // labelTop
            // 
            this.labelTop.AutoSize = true;
            this.labelTop.Location = new System.Drawing.Point(12, 59);
            this.labelTop.Name = "labelTop";
            this.labelTop.Size = new System.Drawing.Size(26, 13);
            this.labelTop.TabIndex = 1;
            this.labelTop.Text = "Top";
            // 
            // labelLeft
            // 
            this.labelLeft.AutoSize = true;
            this.labelLeft.Location = new System.Drawing.Point(12, 31);
            this.labelLeft.Name = "labelLeft";
            this.labelLeft.Size = new System.Drawing.Size(25, 13);
            this.labelLeft.TabIndex = 0;
            this.labelLeft.Text = "Left";
            // 
            // PrintOptions
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(250, 271);
            this.Controls.Add(this.groupBoxOutputOffset);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.checkBoxPrintAsImage);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.groupBoxPrintUsing);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "PrintOptions";
            this.Text = "Print Options";
            this.Load += new System.EventHandler(this.PrintOptions_Load);
            this.groupBoxPrintUsing.ResumeLayout(false);
            this.groupBoxPrintUsing.PerformLayout();
            this.groupBoxOutputOffset.ResumeLayout(false);
            this.groupBoxOutputOffset.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxPrintUsing;
        private System.Windows.Forms.RadioButton radioButtonBlankPaper;
        private System.Windows.Forms.RadioButton radioButtonPreprintedForm;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.CheckBox checkBoxPrintAsImage;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.GroupBox groupBoxOutputOffset;
        private System.Windows.Forms.TextBox textBoxTop;
        private System.Windows.Forms.TextBox textBoxLeft;
        private System.Windows.Forms.Label labelTop;
        private System.Windows.Forms.Label labelLeft;
        private System.Windows.Forms.Label labelErrorTop;
        private System.Windows.Forms.Label labelErrorLeft;
        private System.Windows.Forms.Label labelUnits2;
        private System.Windows.Forms.Label labelUnits1;
        private System.Windows.Forms.ComboBox comboBoxUnits;
        private System.Windows.Forms.Label labelUnits;
    }
}
