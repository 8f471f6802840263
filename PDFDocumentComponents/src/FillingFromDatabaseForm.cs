/*
 * Dockable tool window whose whole client area is one FillingFromDatabasePanel, created in
 * InitializeComponent and exposed through FillingFromDatabasePanel.
 */
using System.Windows.Forms;
using System.Drawing;
using WeifenLuo.WinFormsUI.Docking;

namespace PDFDocumentComponents
{
	public class FillingFromDatabaseForm : DockContent
	{
		private System.ComponentModel.IContainer components;
		private FillingFromDatabasePanel m_fillingFromDatabasePanel;

		public FillingFromDatabaseForm()
		{
			InitializeComponent();
		}

		public FillingFromDatabasePanel FillingFromDatabasePanel
		{
			get
			{					
				return m_fillingFromDatabasePanel;
			}
			set
			{
				m_fillingFromDatabasePanel = value;
			}
		}

		protected override void Dispose(bool disposing)
		{
			// The designer container is disposed when present; child controls go with
			// base.Dispose.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.m_fillingFromDatabasePanel = new PDFDocumentComponents.FillingFromDatabasePanel();
			this.SuspendLayout();
			// 
			// fillingFromDatabasePanel
			// 
			this.m_fillingFromDatabasePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_fillingFromDatabasePanel.IsCollapsed = false;
			this.m_fillingFromDatabasePanel.Location = new System.Drawing.Point(0, 0);
			this.m_fillingFromDatabasePanel.Name = "fillingFromDatabasePanel";
			this.m_fillingFromDatabasePanel.Size = new System.Drawing.Size(581, 29);
			this.m_fillingFromDatabasePanel.TabIndex = 1;
			// 
			// FillingFromDatabaseForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(581, 29);
			this.Controls.Add(this.m_fillingFromDatabasePanel);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FillingFromDatabaseForm";
			this.Text = "FillingFromDatabaseForm";
			this.ResumeLayout(false);

		}
	}
}
