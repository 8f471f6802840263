/*
 * Defines an empty dockable tool window titled Pages, with a fixed tool-window border and no
 * controls or behavior of its own.
 */
using WeifenLuo.WinFormsUI.Docking;
using System.Windows.Forms;
using System.ComponentModel;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Docking window for showing pages.
    /// </summary>
    public class PagesForm : DockContent
    {
        private IContainer components = null;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public PagesForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a narrow 116 x 525 client area in 8.25 point Microsoft Sans Serif.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PagesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(116, 525);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "PagesForm";
            this.Text = "Pages";
            this.ResumeLayout(false);
        }
    }
}
