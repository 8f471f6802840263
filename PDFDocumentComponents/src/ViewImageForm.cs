/*
 * Dockable "Images" panel with a toolbar strip on top and the shared ThumbnailView filling the
 * lower pane. The Load handler creates the BackgroundWorker, configures the ThumbnailView
 * singleton and passes this form to it as the IMyWorker. When the worker runs with an array of
 * file paths, it makes a thumbnail for each one. When the worker ends, the form raises
 * OnLoadComplete.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace PDFDocumentComponents
{
	public class ViewImageForm : DockContent, IMyWorker
	{
		public ViewImageForm()
		{
		    m_toolbar = new MyToolStrip();

            InitializeComponent();

		    m_toolbar.SuspendLayout();
			m_toolbar.ResumeLayout(false);
			m_toolbar.PerformLayout();
		}

        /// <summary>
        /// ThumbnailView is one shared instance, so each setting here overwrites earlier
        /// configuration. Adding it to Panel2 removes it from any container that held it before.
        /// </summary>
        private void ViewImageForm_Load(object sender, EventArgs e)
        {
            m_worker = new BackgroundWorker();
            m_worker.WorkerSupportsCancellation = true;
            m_worker.DoWork += new DoWorkEventHandler(m_worker_DoWork);
            m_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_worker_RunWorkerCompleted);
            
            ThumbnailView.Instanse().InitializeWorker(this);
            ThumbnailView.Instanse().CanLoad = true;
            ThumbnailView.Instanse().Dock = DockStyle.Fill;
            ThumbnailView.Instanse().PathName = null;
            ThumbnailView.Instanse().Location = new System.Drawing.Point(0, 0);
            ThumbnailView.Instanse().MultiSelect = false;
            ThumbnailView.Instanse().Name = "fileView";
            ThumbnailView.Instanse().Size = new System.Drawing.Size(606, 151);
            ThumbnailView.Instanse().TabIndex = 3;
            ThumbnailView.Instanse().ThumbBorderColor = System.Drawing.Color.Wheat;
            ThumbnailView.Instanse().ThumbNailSize = 95;
            ThumbnailView.Instanse().UseCompatibleStateImageBehavior = false;

            m_splitContainer.Panel2.Controls.Add(ThumbnailView.Instanse());
        }

        /// <summary>
        /// Raised after the worker ends, whether it finished, was cancelled or threw.
        /// </summary>
        void m_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (OnLoadComplete != null)
            {
                OnLoadComplete(this, new EventArgs());
            }
        }

        /// <summary>
        /// e.Argument must be a string array or the cast throws. Cancellation is checked only once,
        /// before the first file.
        /// </summary>
        private void m_worker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (m_worker.CancellationPending)
                return;

            string[] theNames = (string[])e.Argument;

            foreach (String file in theNames)
            {
                ThumbnailView.Instanse().SetThumbnail(ThumbnailView.Instanse().GetThumbNail(file));
            }
        }

        /// <summary>
        /// Wired to the split container's Resize, not the form's, so the top pane stays at the
        /// 25-pixel toolbar height.
        /// </summary>
        private void ViewImageForm_Resize(object sender, EventArgs e)
        {
            m_splitContainer.SplitterDistance = 25;
        }

        #region Public events
        public event EventHandler OnLoadComplete;
        #endregion

        #region Public properties
        /// <summary>
        /// m_worker is created only in the Load handler, so reading this before the form loads hits
        /// a null worker.
        /// </summary>
        public bool IsLoading
        {
            get
            {
                return m_worker.IsBusy;
            }
        }

        public BackgroundWorker MyWorker
        {
            get
            {
                return m_worker;
            }
            // Replacing the worker does not move the DoWork and RunWorkerCompleted handlers, which
            // stay on the worker made in Load.
            set
            {
                m_worker = value;
            }
        }
        #endregion

        #region Protected methods
        protected override void Dispose(bool disposing)
        {
            // Release unmanaged resources. If disposing is false, 
            // only the following code is executed.

            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewImageForm));
            this.m_splitContainer = new System.Windows.Forms.SplitContainer();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripSplitButton();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_splitContainer
            // 
            this.m_splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_splitContainer.IsSplitterFixed = true;
            this.m_splitContainer.Location = new System.Drawing.Point(0, 0);
            this.m_splitContainer.Name = "splitContainer";
            this.m_splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_splitContainer.Panel1.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.m_splitContainer.Panel1.Controls.Add(this.toolStrip1);
            this.m_splitContainer.Panel2.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.m_splitContainer.Size = new System.Drawing.Size(641, 217);
            this.m_splitContainer.SplitterDistance = 25;
            this.m_splitContainer.SplitterWidth = 1;
            this.m_splitContainer.TabIndex = 0;
            this.m_splitContainer.Resize += new System.EventHandler(this.ViewImageForm_Resize);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripSplitButton1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(641, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton1.Text = "toolStripButton1";
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton2.Text = "toolStripButton2";
            // 
            // toolStripSplitButton1
            // 
            this.toolStripSplitButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSplitButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSplitButton1.Image")));
            this.toolStripSplitButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButton1.Name = "toolStripSplitButton1";
            this.toolStripSplitButton1.Size = new System.Drawing.Size(32, 22);
            this.toolStripSplitButton1.Text = "toolStripSplitButton1";
            // 
            // ViewImageForm
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(641, 217);
            this.Controls.Add(this.m_splitContainer);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Name = "ViewImageForm";
            this.Text = "Images";
            this.Load += new System.EventHandler(this.ViewImageForm_Load);
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel1.PerformLayout();
            this.m_splitContainer.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #region Private fields
        private BackgroundWorker m_worker;
        private MyToolStrip m_toolbar;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer m_splitContainer;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButton1;
        #endregion
    }
}
