namespace PDFDocumentComponents
{
	partial class DatabaseUpdateForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Label labelLanguage;
		private System.Windows.Forms.ComboBox comboBoxLanguage;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Label labelLoadingProgress;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonLoad;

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
			this.labelLanguage = new System.Windows.Forms.Label();
			this.comboBoxLanguage = new System.Windows.Forms.ComboBox();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.labelLoadingProgress = new System.Windows.Forms.Label();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonLoad = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelLanguage
			// 
			this.labelLanguage.AutoSize = true;
			this.labelLanguage.Location = new System.Drawing.Point(13, 19);
			this.labelLanguage.Name = "labelLanguage";
			this.labelLanguage.Size = new System.Drawing.Size(55, 13);
			this.labelLanguage.TabIndex = 0;
			this.labelLanguage.Text = "Language";
			// 
			// comboBoxLanguage
			// 
			this.comboBoxLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxLanguage.FormattingEnabled = true;
			this.comboBoxLanguage.Location = new System.Drawing.Point(91, 13);
			this.comboBoxLanguage.Name = "comboBoxLanguage";
			this.comboBoxLanguage.Size = new System.Drawing.Size(233, 21);
			this.comboBoxLanguage.TabIndex = 1;
			this.comboBoxLanguage.SelectionChangeCommitted += new System.EventHandler(this.comboBoxLanguage_SelectionChangeCommitted);
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(16, 84);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(389, 23);
			this.progressBar.TabIndex = 2;
			// 
			// labelLoadingProgress
			// 
			this.labelLoadingProgress.AutoSize = true;
			this.labelLoadingProgress.Location = new System.Drawing.Point(13, 62);
			this.labelLoadingProgress.Name = "labelLoadingProgress";
			this.labelLoadingProgress.Size = new System.Drawing.Size(89, 13);
			this.labelLoadingProgress.TabIndex = 3;
			this.labelLoadingProgress.Text = "Loading Progress";
			// 
			// buttonOk
			// 
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Enabled = false;
			this.buttonOk.Location = new System.Drawing.Point(173, 126);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(75, 23);
			this.buttonOk.TabIndex = 5;
			this.buttonOk.Text = "OK";
			this.buttonOk.UseVisualStyleBackColor = true;
			// 
			// buttonLoad
			// 
			this.buttonLoad.Location = new System.Drawing.Point(82, 126);
			this.buttonLoad.Name = "buttonLoad";
			this.buttonLoad.Size = new System.Drawing.Size(75, 23);
			this.buttonLoad.TabIndex = 6;
			this.buttonLoad.Text = "Load";
			this.buttonLoad.UseVisualStyleBackColor = true;
			this.buttonLoad.Visible = false;
			this.buttonLoad.Click += new System.EventHandler(this.buttonLoad_Click);
			// 
			// DatabaseUpdateForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(421, 166);
			this.Controls.Add(this.buttonLoad);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.labelLoadingProgress);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.comboBoxLanguage);
			this.Controls.Add(this.labelLanguage);
			this.Name = "DatabaseUpdateForm";
			this.Text = "DatabaseUpdateForm";
			this.Load += new System.EventHandler(this.DatabaseUpdateForm_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DatabaseUpdateForm_FormClosed);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
