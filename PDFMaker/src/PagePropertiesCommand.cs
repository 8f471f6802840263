/*
 * Changes a document's paper size and orientation through PageSetupDialog and supports undo
 * through the document's command history. An Execute(true) call captures the current values, shows
 * the dialog and applies what the user accepted. If anything changed, it pushes a Clone into
 * CommandsHistory. That clone replays with Execute(false) and reverts with UnExecute; each
 * reapplies the stored values and calls ProcessPages. Enabled only when a document with at least
 * one page is assigned.
 */
using System;
using System.Drawing.Printing;
using PDFDocumentComponents;
using System.Windows.Forms;

namespace PDFMaker
{
    /// <summary>
    /// Class defines page properties command.
    /// Command can be executed by menu of application
    /// </summary>
    class PagePropertiesCommand : PDFDocumentComponents.Command
    {
        protected GraphicsDocument m_document;
        protected PaperSize m_oldPaperSize;
        protected PaperSize m_newPaperSize;
        protected bool m_oldLandscape;
        protected bool m_newLandscape;

        public PagePropertiesCommand()
            : base()
        {
            checkEnableState();
        }

        /// <summary>
        /// The history receives this copy, so this instance can run the dialog again without
        /// overwriting a recorded entry's old and new values.
        /// </summary>
        public PagePropertiesCommand Clone()
        {
            PagePropertiesCommand command = new PagePropertiesCommand();
            command.m_document = m_document;
            command.m_oldPaperSize = m_oldPaperSize;
            command.m_newPaperSize = m_newPaperSize;
            command.m_oldLandscape = m_oldLandscape;
            command.m_newLandscape = m_newLandscape;

            return command;
        }

        public GraphicsDocument Document
        {
            get { return m_document; }
            set { m_document = value; checkEnableState(); }
        }

        /// <summary>
        ///  Command interface implementation
        /// </summary>
        /// <param name="addToHistory"></param>
        public override void Execute(bool addToHistory)
        {
            if (addToHistory)
            {
                // New values start equal to the old ones, so a cancelled dialog leaves them equal
                // and no history entry is added.
                m_newPaperSize = m_oldPaperSize = m_document.PageSettings.PaperSize;
                m_newLandscape = m_oldLandscape = m_document.PageSettings.Landscape;

                PageSetupDialog pageDlg = new PageSetupDialog();
                pageDlg.AllowMargins = false;
                pageDlg.ShowNetwork = false;
                // The dialog works on the document's own PageSettings object, and the accepted
                // values are read back from it below.
                pageDlg.PageSettings = m_document.PageSettings;

                if (pageDlg.ShowDialog() == DialogResult.OK)
                {
                    m_newPaperSize = pageDlg.PageSettings.PaperSize;
                    m_newLandscape = pageDlg.PageSettings.Landscape;

                    m_document.SetPaperSize(m_newPaperSize);
                    m_document.Landscape = m_newLandscape;
                    // Pages are re-laid out after the size and orientation change.
                    m_document.ProcessPages();
                }

                // A history entry is added only when the size or orientation differs from the
                // values captured before the dialog opened.
                if (m_newPaperSize != m_oldPaperSize ||
                    m_newLandscape != m_oldLandscape)
                    tryToAddCommandToHistory();
            }
            else
            {
                // Replay path used by the history: it reapplies the stored new values without
                // showing the dialog.
                m_document.SetPaperSize(m_newPaperSize);
                m_document.Landscape = m_newLandscape;
                m_document.ProcessPages();
            }
        }
        public override void UnExecute()
        {
            // Restores the values captured before the dialog and re-lays out the pages.
            m_document.SetPaperSize(m_oldPaperSize);
            m_document.Landscape = m_oldLandscape;
            m_document.ProcessPages();
        }
        public override bool Reversible()
        {
            return true;
        }
        /// <summary>
        /// Example: a document with PageCount 0 leaves the command disabled, as does having no
        /// document.
        /// </summary>
        protected override void checkEnableState()
        {
            bool enabled = true;
            if (null == Document)
            {
                enabled = false;
            }
            else
            {
                if (0 == m_document.PageCount)
                {
                    enabled = false;
                }
            }
            Enabled = enabled;
        }

        /// <summary>
        /// The cloned entry is flagged as being in the history; a document without a history
        /// records nothing.
        /// </summary>
        private void tryToAddCommandToHistory()
        {
            CommandsHistory history = m_document.CommandsHistory;
            if (null != history)
            {
                Command command = Clone();
                command.IsInHistory = true;
                history.AddCommand(command);
            }
        }

        ////////////////////////////////
        // events handling
        private void m_form_OnDocumentChanged(object sender, EventArgs e)
        {
            checkEnableState();
        }
    }
}
