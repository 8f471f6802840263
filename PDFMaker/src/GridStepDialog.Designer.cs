namespace PDFMaker
{
    partial class GridStepDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.horizontalTrackBar = new System.Windows.Forms.TrackBar();
            this.gridStepPixLabel = new System.Windows.Forms.Label();
            this.horizontalTextBox = new System.Windows.Forms.TextBox();
            this.verticalTrackBar = new System.Windows.Forms.TrackBar();
            this.verticalLabel = new System.Windows.Forms.Label();
            this.horizontalLabel = new System.Windows.Forms.Label();
            this.verticalTextBox = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.horizontalTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.verticalTrackBar)).BeginInit();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(195, 239);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(195, 268);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(73, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // horizontalTrackBar
            // 
            this.horizontalTrackBar.LargeChange = 1;
            this.horizontalTrackBar.Location = new System.Drawing.Point(66, 107);
            this.horizontalTrackBar.Name = "horizontalTrackBar";
            this.horizontalTrackBar.Size = new System.Drawing.Size(202, 45);
            this.horizontalTrackBar.TabIndex = 2;
            this.horizontalTrackBar.Scroll += new System.EventHandler(this.horizontalTrackBar_Scroll);
            // 
            // gridStepPixLabel
            // 
            this.gridStepPixLabel.AutoSize = true;
            this.gridStepPixLabel.Location = new System.Drawing.Point(81, 9);
            this.gridStepPixLabel.Name = "gridStepPixLabel";
            this.gridStepPixLabel.Size = new System.Drawing.Size(110, 13);
            this.gridStepPixLabel.TabIndex = 4;
            this.gridStepPixLabel.Text = "Line Width (in pixels) :";
            // 
            // horizontalTextBox
            // 
            this.horizontalTextBox.Location = new System.Drawing.Point(230, 81);
            this.horizontalTextBox.Name = "horizontalTextBox";
            this.horizontalTextBox.Size = new System.Drawing.Size(38, 20);
            this.horizontalTextBox.TabIndex = 5;
            this.horizontalTextBox.TextChanged += new System.EventHandler(this.horizontalTextBox_TextChanged);
            // 
            // verticalTrackBar
            // 
            this.verticalTrackBar.Location = new System.Drawing.Point(15, 62);
            this.verticalTrackBar.Name = "verticalTrackBar";
            this.verticalTrackBar.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.verticalTrackBar.Size = new System.Drawing.Size(45, 229);
            this.verticalTrackBar.TabIndex = 6;
            this.verticalTrackBar.Scroll += new System.EventHandler(this.verticalTrackBar_Scroll);
            // 
            // verticalLabel
            // 
            this.verticalLabel.AutoSize = true;
            this.verticalLabel.Location = new System.Drawing.Point(12, 46);
            this.verticalLabel.Name = "verticalLabel";
            this.verticalLabel.Size = new System.Drawing.Size(41, 13);
            this.verticalLabel.TabIndex = 7;
            this.verticalLabel.Text = "vertical";
            // 
            // horizontalLabel
            // 
            this.horizontalLabel.AutoSize = true;
            this.horizontalLabel.Location = new System.Drawing.Point(111, 84);
            this.horizontalLabel.Name = "horizontalLabel";
            this.horizontalLabel.Size = new System.Drawing.Size(52, 13);
            this.horizontalLabel.TabIndex = 8;
            this.horizontalLabel.Text = "horizontal";
            // 
            // verticalTextBox
            // 
            this.verticalTextBox.Location = new System.Drawing.Point(55, 256);
            this.verticalTextBox.Name = "verticalTextBox";
            this.verticalTextBox.Size = new System.Drawing.Size(38, 20);
            this.verticalTextBox.TabIndex = 9;
            this.verticalTextBox.TextChanged += new System.EventHandler(this.verticalTextBox_TextChanged);
            // 
            // GridStepDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(281, 309);
            this.Controls.Add(this.verticalTextBox);
            this.Controls.Add(this.horizontalLabel);
            this.Controls.Add(this.verticalLabel);
            this.Controls.Add(this.verticalTrackBar);
            this.Controls.Add(this.horizontalTextBox);
            this.Controls.Add(this.gridStepPixLabel);
            this.Controls.Add(this.horizontalTrackBar);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "GridStepDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Line Width";
            this.Load += new System.EventHandler(this.LineWidthDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.horizontalTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.verticalTrackBar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.TrackBar horizontalTrackBar;
        private System.Windows.Forms.TrackBar verticalTrackBar;
        private System.Windows.Forms.TextBox horizontalTextBox;
        private System.Windows.Forms.TextBox verticalTextBox;
        private System.Windows.Forms.Label gridStepPixLabel;
        private System.Windows.Forms.Label verticalLabel;
        private System.Windows.Forms.Label horizontalLabel;
    }
}
