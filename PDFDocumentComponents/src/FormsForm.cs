using System.ComponentModel;
using WeifenLuo.WinFormsUI.Docking;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Docking window for the forms library; the main window adds the Forms component to it.
    /// </summary>
    public class FormsForm : DockContent
    {
        private IContainer components = null;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public FormsForm()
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

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FormsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(200, 525);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormsForm";
            this.Text = "Forms";
            this.ResumeLayout(false);
        }
    }
}
