namespace PDFDocumentComponents
{
	partial class InformationDialog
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
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_dontShowCheckBox = new System.Windows.Forms.CheckBox();
			this.m_okButton = new System.Windows.Forms.Button();
			this.m_infoTextLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_dontShowCheckBox
			// 
			this.m_dontShowCheckBox.AutoSize = true;
			this.m_dontShowCheckBox.Location = new System.Drawing.Point(12, 76);
			this.m_dontShowCheckBox.Name = "dontShowCheckBox";
			this.m_dontShowCheckBox.Size = new System.Drawing.Size(86, 17);
			this.m_dontShowCheckBox.TabIndex = 0;
			this.m_dontShowCheckBox.Text = "Do not show";
			this.m_dontShowCheckBox.UseVisualStyleBackColor = true;
			// 
			// m_okButton
			// 
			this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_okButton.Location = new System.Drawing.Point(104, 100);
			this.m_okButton.Name = "okButton";
			this.m_okButton.Size = new System.Drawing.Size(75, 24);
			this.m_okButton.TabIndex = 1;
			this.m_okButton.Text = "OK";
			this.m_okButton.UseVisualStyleBackColor = true;
			// 
			// m_infoTextLabel
			// 
			this.m_infoTextLabel.Location = new System.Drawing.Point(11, 15);
			this.m_infoTextLabel.Name = "infoTextLabel";
			this.m_infoTextLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.m_infoTextLabel.Size = new System.Drawing.Size(258, 49);
			this.m_infoTextLabel.TabIndex = 2;
			this.m_infoTextLabel.Text = "Information text";
			this.m_infoTextLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// InformationDialog
			// 
			this.AcceptButton = this.m_okButton;
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size(279, 136);
			this.Controls.Add(this.m_infoTextLabel);
			this.Controls.Add(this.m_okButton);
			this.Controls.Add(this.m_dontShowCheckBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "InformationDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Information";
			this.Load += new System.EventHandler(this.InformationDialog_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.CheckBox m_dontShowCheckBox;
		private System.Windows.Forms.Button m_okButton;
		private System.Windows.Forms.Label m_infoTextLabel;
	}
}
