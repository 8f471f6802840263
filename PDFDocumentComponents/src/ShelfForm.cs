/*
 * Defines the dockable tool window titled Shelf, a fixed-border panel 116 by 493 pixels whose font
 * and auto-scaling are set in InitializeComponents.
 */
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace PDFDocumentComponents
{
    public class ShelfForm : DockContent
    {
        System.ComponentModel.IContainer components;

        public ShelfForm()
        {
            InitializeComponents();
        }

        /// <summary>
        /// Disposes the component container, when present, before base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        void InitializeComponents()
        {
            SuspendLayout();
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(116, 493);
            Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Name = "ShelfPanel";
            Text = "Shelf";
            ResumeLayout(performLayout: false);
        }
    }
}
