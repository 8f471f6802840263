using System;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Closes a document, or the database tab: before a document is closed its changes may be
    /// saved, and the user can cancel the closing.
    /// </summary>
    public class CloseCommand : Command
    {
        private MainAppPresenter m_appPresenter;
        private bool m_closeDatabaseTab;
        private bool m_cancel;
        /// <summary>
        /// The save command is owned by this command and always gets the same presenters as this
        /// one.
        /// </summary>
        private SaveCommandBase m_saveCommand = new SaveCommandBase(SaveCommandType.Save);

        public CloseCommand()
        {
        }

        public MainAppPresenter AppPresenter
        {
            set
            {
                // The handler moves from the old presenter to the new one, so only one presenter
                // refreshes the enabled state.
                if (m_appPresenter == value)
                {
                    return;
                }
                if (null != m_appPresenter)
                {
                    m_appPresenter.OnDocumentChanged -= new EventHandler(m_appPresenter_OnDocumentChanged);
                }
                m_appPresenter = value;
                if (null != m_appPresenter)
                {
                    m_appPresenter.OnDocumentChanged += new EventHandler(m_appPresenter_OnDocumentChanged);
                }
                m_saveCommand.AppPresenter = m_appPresenter;
                checkEnableState();
            }
        }

        /// <summary>
        /// True makes this command close the database tab instead of a document.
        /// </summary>
        public bool CloseDatabaseTab
        {
            set { m_closeDatabaseTab = value; }
        }

        /// <summary>
        /// True after the user cancelled the last closing; callers then stop closing the
        /// application.
        /// </summary>
        public bool Cancel
        {
            get { return m_cancel; }
        }

        /// <summary>
        /// A document is new and empty when it has no file, no history and no background picture
        /// on any page; such a document can be replaced by the next one opened without asking.
        /// </summary>
        public static bool IsNewEmptyCurrentDocument(DocumentPresenter docPresenter)
        {
            GraphicsDocument document = docPresenter.Document;
            if (!String.IsNullOrEmpty(document.FileName) || !docPresenter.CommandsHistory.IsEmpty())
            {
                return false;
            }
            // A document made from an image has a background but no history.
            for (int i = 0; i < document.PageCount; i++)
            {
                if (null != document.GetPage(i).Background)
                {
                    return false;
                }
            }
            return true;
        }

        public override void Execute(bool addToHistory)
        {
            // Cleared on every run, so Cancel reflects only the latest closing.
            m_cancel = false;
            if (!canContinue())
            {
                return;
            }
            if (m_closeDatabaseTab)
            {
                m_appPresenter.CloseDatabaseTab();
                return;
            }

            // The window closes its selected document, so this command's document is selected
            // first.
            if (m_appPresenter.SelectedDocumentPresenter != m_docPresenter)
            {
                int index = m_appPresenter.DocumentPresentersList.IndexOf(m_docPresenter);
                if (index < 0)
                {
                    return;
                }
                m_appPresenter.SetSelectedDocument(index);
            }

            m_saveCommand.DocumentPresenter = m_docPresenter;
            m_saveCommand.CheckEnabledStateForCommand();
            if (isSavingPossible())
            {
                saveDocument();
            }
            else
            {
                deleteDocumentTempCopy();
            }

            if (!m_cancel)
            {
                m_appPresenter.CloseDocument();
            }
        }

        protected override void checkEnableState()
        {
            Enabled = (null != m_appPresenter) &&
                (m_closeDatabaseTab || (null != m_docPresenter));
        }

        #region Save operations

        /// <summary>
        /// Prompting is skipped when there is no document, saving is disabled, or the document is
        /// saved and either has no history or already has a file name.
        /// </summary>
        private bool isSavingPossible()
        {
            GraphicsDocument document = m_docPresenter.Document;
            if (null == document || !m_saveCommand.Enabled)
            {
                return false;
            }
            if (m_docPresenter.CommandsHistory.IsLastSavingState())
            {
                if (m_docPresenter.CommandsHistory.IsEmpty() || !String.IsNullOrEmpty(document.FileName))
                {
                    return false;
                }
            }
            return true;
        }

        private void saveDocument()
        {
            GraphicsDocument document = m_docPresenter.Document;
            string path;
            string file;

            // The prompt names the real file if there is one, otherwise the temporary file.
            XmlUtilities.GetPathAndFileName(String.IsNullOrEmpty(document.FileName) ? document.TempFileName : document.FileName,
                out path, out file);
            string message = Properties.Resource.SAVEDOC + ' ' + file + '?';

            switch (MessageBox.Show(message, Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                case DialogResult.Yes:
                    m_saveCommand.Execute();
                    // A document still unsaved after Save means Save As was cancelled, and the
                    // closing is cancelled with it.
                    if (!m_docPresenter.CommandsHistory.IsLastSavingState())
                    {
                        m_cancel = true;
                    }
                    break;

                // Choosing not to save discards the temporary copy.
                case DialogResult.No:
                    deleteDocumentTempCopy();
                    break;

                case DialogResult.Cancel:
                    m_cancel = true;
                    break;
            }
        }

        private void deleteDocumentTempCopy()
        {
            GraphicsDocument document = m_docPresenter.Document;
            if (null == document || String.IsNullOrEmpty(document.TempFileName))
            {
                return;
            }
            // Failure to delete the temporary copy is only logged, so closing goes on.
            try
            {
                System.IO.File.Delete(document.TempFileName);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
            }
        }

        #endregion

        private void m_appPresenter_OnDocumentChanged(object sender, EventArgs e)
        {
            checkEnableState();
        }
    }
}
