/*
 * Undoable command that edits the open document's PDF properties through a dialog. An interactive
 * run records the current properties and shows the dialog. On OK with changed values it applies
 * them and stores a clone of itself in the document's command history. The clone carries both the
 * old and the new properties. UnExecute restores the old ones, and Execute without history
 * reapplies the new ones.
 */
using System;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Show document properties command.
    /// </summary>
    public class ShowDocumentPropertiesCommand : Command
    {
        static ShowDocumentPropertiesCommand m_instance;
        PDFPropertiesStruct oldprops;
        PDFPropertiesStruct newprops;


        public ShowDocumentPropertiesCommand() { }

        /// <summary>
        /// Get instance.
        /// </summary>
        public static ShowDocumentPropertiesCommand Instance()
        {
            if (m_instance == null)
            {
                m_instance = new ShowDocumentPropertiesCommand();
            }
            return m_instance;
        }

        /// <summary>
        /// Copies the presenter and both property values so the history entry does not depend on
        /// later runs of the shared instance.
        /// </summary>
        public ShowDocumentPropertiesCommand Clone()
        {
            ShowDocumentPropertiesCommand newC = new ShowDocumentPropertiesCommand();

            newC.m_docPresenter = m_docPresenter;
            newC.oldprops = this.oldprops;
            newC.newprops = this.newprops;

            return newC;
        }

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }

            // True means an interactive run; false is a replay from history that applies the
            // stored newprops without a dialog.
            if (addToHistory)
            {
                oldprops = m_docPresenter.Document.PDFProperties;

                DocumentPropertiesDialog dlgPDFProp = new DocumentPropertiesDialog();
                dlgPDFProp.PDFProperties = m_docPresenter.Document.PDFProperties;
                dlgPDFProp.Version = m_docPresenter.MainAppPresenter.Properties.Version;

                if (DialogResult.OK == dlgPDFProp.ShowDialog())
                {
                    newprops = dlgPDFProp.PDFProperties;
                    // Cancel or an unchanged result leaves the document alone and adds nothing to
                    // history.
                    if (!newprops.Equals(oldprops))
                    {
                        m_docPresenter.Document.PDFProperties = newprops;
                        tryToAddCommandToHistory();
                    }
                }
            }
            else
            {
                m_docPresenter.Document.PDFProperties = newprops;
            }
        }

        public override void UnExecute()
        {
            m_docPresenter.Document.PDFProperties = oldprops;
            return;
        }

        public override bool Reversible()
        {
            return true;
        }

        protected override void checkEnableState()
        {
            // Enabled only when a document presenter and its document both exist.
            Enabled = !(m_docPresenter == null || (m_docPresenter != null && m_docPresenter.Document == null));
        }

        private void tryToAddCommandToHistory()
        {
            CommandsHistory cm = m_docPresenter.CommandsHistory;
            // Without a history the change stays applied but cannot be undone.
            if (cm != null)
                cm.AddCommand(Clone());
        }

    }
}
