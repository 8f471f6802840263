/*
 * A dockable tool window with no content of its own: the constructor runs the designer setup,
 * which fixes its size and font, gives it a tool-window border and hides its close button, and
 * Dispose also releases the component container.
 */
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using System.ComponentModel;

namespace PDFDocumentComponents
{
    public class DatabaseViewForm : DockContent
    {
        #region private fields
        private System.ComponentModel.IContainer components;
        #endregion

        #region constructor
        public DatabaseViewForm()
            : base()
        {
            InitializeComponent();
        }
        #endregion

        #region overriden methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region private methods
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DatabaseViewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.CloseButton = false;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.CloseButtonVisible = false;
            this.Name = "DatabaseViewForm";
            this.Text = "DatabaseViewForm";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
