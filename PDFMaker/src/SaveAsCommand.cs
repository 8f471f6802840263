/*
 * Save As command: Execute always asks for a file name through the save dialog, even when the
 * document already has one, using the logic in SaveCommandBase.
 */
using System;
using PDFDocumentComponents;

namespace PDFMaker
{
    internal class SaveAsCommand : SaveCommandBase
    {
        public SaveAsCommand()
        {
            checkEnableState();
        }

        #region Public properties
        public GraphicsDocument Document
        {
            get { return m_document; }
            // Moves the PageCountChanged subscription from the old document to the new one, so the
            // enabled state follows only the current document.
            set
            {
                if (!(null == m_document))
                {
                    m_document.PageCountChanged -= new EventHandler(m_document_PageCountChanged);
                }
                m_document = value;
                if (!(null == m_document))
                {
                    m_document.PageCountChanged += new EventHandler(m_document_PageCountChanged);
                }
                checkEnableState();
            }
        }
        #endregion

        #region Public methods
        public override void Execute(bool addToHistory)
        {
            saveAsChoice();
        }
        #endregion
    }
}
