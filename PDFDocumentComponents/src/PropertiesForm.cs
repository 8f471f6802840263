/*
 * Dockable tool-window panel built on the docking library's DockContent. It has no child controls.
 * It only sets a fixed border, font scaling and a 116 by 493 client size, and disposes its
 * designer component container.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using WeifenLuo.WinFormsUI.Docking;

namespace PDFDocumentComponents
{
    //The fixed properties panel
    public class PropertiesForm : DockContent
    {
        private System.ComponentModel.IContainer components = null;

        public PropertiesForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose, not on the finalizer path.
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
            this.SuspendLayout();
            // 
            // PropertiesPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(116, 493);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "PropertiesPanel";
            this.Text = "PropertiesPanel";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
