/*
 * Save command that also autosaves. A static WinForms timer shared by every SaveCommand ticks
 * every 180000 ms (three minutes), and each tick writes a document with unsaved history to its
 * temp file. The Document setter moves both the tick handler and the page-count handler to the new
 * document.
 */
using System;
using System.Windows.Forms;
using PDFDocumentComponents;

namespace PDFMaker
{
    internal class SaveCommand : SaveCommandBase
    {
        #region Private data members
        /// <summary>
        /// Static, so all instances share one timer; each constructor call starts it again.
        /// </summary>
        private static System.Windows.Forms.Timer m_timer; 
        #endregion

        #region Constructors and destructor

        public SaveCommand()
        {
            InitializeTimer();
            checkEnableState();
        }
        #endregion

        #region Public properties

        public GraphicsDocument Document
        {
            get { return m_document; }
            set
            {
                // The Tick handler is attached only while a document is set, so with no document
                // the ticks run nothing here.
                if (!(null == m_document))
                {
                    m_timer.Tick -= new EventHandler(m_timer_Tick);
                    m_document.PageCountChanged -= new EventHandler(m_document_PageCountChanged);
                }
                m_document = value;
                if (!(null == m_document))
                {
                    m_document.PageCountChanged += new EventHandler(m_document_PageCountChanged);
                    m_timer.Tick += new EventHandler(m_timer_Tick);
                }

                checkEnableState();
            }
        }

        #endregion

        #region Public methods

        public override void Execute(bool addToHistory)
        {
            saveChoice();

        }

        protected bool autoSave()
        {
            if (null == m_document)
                return false;

            // An already saved history state counts as success; a save in progress makes autosave
            // back off and return false.
            if (m_document.IsHistoryStateSaved())
                return true;
            if (m_document.Saving)
                return false;
            else
            {
                // Stopping during the write and starting afterwards restarts the three-minute
                // count from the end of this save. With no temp name nothing is written, but true
                // is still returned.
                m_timer.Stop();
                if (!string.IsNullOrEmpty(m_document.TempFileName))
                {
                    saveFile(m_document.TempFileName);
                }
                m_timer.Start();
                return true;
            }
        }

        #endregion

        #region Private methods

        private void InitializeTimer()
        {
            if (null == m_timer)
            {
                m_timer = new System.Windows.Forms.Timer();
                m_timer.Interval = 180000;
            }
            m_timer.Start();
        }

        private void m_timer_Tick(object sender, EventArgs e)
        {
            autoSave();
        }
        #endregion
    }
}
