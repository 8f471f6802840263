using System;
using System.ComponentModel;
using WeifenLuo.WinFormsUI.Docking;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Docking window of one document in the dockable main window; it hosts the document view and
    /// is known to the window by its GUID.
    /// </summary>
    public class DocumentForm : DockContent
    {
        private IContainer components = null;
        private Guid m_guid = Guid.NewGuid();
        private DocumentViewType m_documentViewType = DocumentViewType.FlowLayout;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DocumentForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Key of this window and of its document presenter in the main window.
        /// </summary>
        public Guid GUID
        {
            get { return m_guid; }
        }

        /// <summary>
        /// The kind of document view this window shows; a new window starts with the flow layout.
        /// </summary>
        public DocumentViewType DocumentViewType
        {
            get { return m_documentViewType; }
            set { m_documentViewType = value; }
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
            // DocumentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 500);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Name = "DocumentForm";
            this.Text = "New";
            this.ResumeLayout(false);
        }
    }
}
