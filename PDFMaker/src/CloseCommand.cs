/*
 * Closes the form's current document after first offering to save unsaved changes. Setting Form
 * moves the document-changed subscription to the new form, hands the same form to an internal
 * SaveCommand, and recomputes Enabled. Execute runs tryToSaveDocument, which either asks the user
 * through saveDocument or deletes the temporary copy, and may set m_cancel. CloseDocument is
 * called only when m_cancel is still false afterwards. Cancel exposes that flag so callers can see
 * whether the close was abandoned.
 */
using System;
using System.Windows.Forms;
using PDFDocumentComponents;

namespace PDFMaker
{
    /// <summary>
    /// Class defines close the document or application command:
    /// before closing document data will be save if any exists
    /// </summary>
    class CloseCommand : Command
    {
        protected MainForm m_form;
        /// <summary>
        /// Set by tryToSaveDocument and saveDocument during Execute; when true, the document is
        /// left open.
        /// </summary>
        protected bool m_cancel;
        /// <summary>
        /// Created once and reused; its form is kept equal to m_form by the Form setter, and its
        /// document is assigned in isSavingPossible just before it may be executed.
        /// </summary>
        protected SaveCommand m_saveCommand = new SaveCommand(); // service
        public CloseCommand()
        {
            checkEnableState();
        }

        public MainForm Form
        {
            set
            {
                // Reassigning the same form returns early, so the handler is never added twice to
                // one form.
                if (m_form == value) return;

                // The handler is detached from the previous form before the new one is attached,
                // so changes on a form no longer in use stop re-evaluating this command.
                if (null != m_form)
                {
                    m_form.OnDocumentChanged -=
                        new System.EventHandler(m_form_OnDocumentChanged);
                }

                m_form = value;

                if (null != m_form)
                {
                    m_form.OnDocumentChanged +=
                        new System.EventHandler(m_form_OnDocumentChanged);
                }

                m_saveCommand.Form = m_form;

                checkEnableState();
            }
        }
        /// <summary>
        /// True after an Execute in which the user pressed Cancel, or pressed Yes but the save did
        /// not complete.
        /// </summary>
        public bool Cancel
        {
            get { return m_cancel; }
        }

        // Command interface implementation
        public override void Execute(bool addToHistory)
        {
            tryToSaveDocument();

            // In the cancelled case nothing happens and the document stays open.
            if (m_cancel) 
            { 
            }
            else m_form.CloseDocument(true);
        }
        public override void UnExecute()
        {
        }
        public override bool Reversible()
        {
            return false;
        }
        /// <summary>
        /// Enabled depends only on whether a form is attached, not on whether it holds a document.
        /// </summary>
        protected override void checkEnableState()
        {
            if (null == m_form)
            {
                Enabled = false;
            }
            else Enabled = true;
        }

        #region SAVE_OPERATIONS

        protected void tryToSaveDocument()
        {
            // Cleared first so a cancellation from an earlier Execute does not block this close.
            m_cancel = false;
            if (!isSavingPossible())
            {
                deleteDocumentTempCopy(); // optional
            }
            else saveDocument();
        }
        /// <summary>
        /// Returns false when there is no view or document, when the save command is disabled, or
        /// when the history state is saved and either the history is empty or the document already
        /// has a file name. Example: saved state, non-empty history and a null FileName gives true,
        /// so the user is still asked.
        /// </summary>
        private bool isSavingPossible()
        {
            if (null == m_form.DocumentView) return false;
            if (null == m_form.DocumentView.Document) return false;

            GraphicsDocument document = m_form.DocumentView.Document;

            // Assigned here, before Enabled is read and before saveDocument may execute the save
            // command.
            m_saveCommand.Document = document;
            if (null == m_saveCommand) return false;
            if (!m_saveCommand.Enabled) return false;

            if (document.IsHistoryStateSaved())
            {
                if (document.IsHistoryEmpty() || !String.IsNullOrEmpty(document.FileName)) return false;
            }
            return true;
        }
        private void saveDocument()
        {
            GraphicsDocument document = m_form.DocumentView.Document;
            if (null == document) throw new ArgumentNullException("document");

            string file;
            string path;

            string str = Application.ProductName;
            string mess = PDFMaker.Properties.Resource.SAVEDOC;
            MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel;
            MessageBoxIcon icon = MessageBoxIcon.Question;

            // The prompt names the real file when there is one; otherwise it uses the temporary
            // file's name.
            if (document.FileName != null)
            {
                XmlUtilities.GetPathAndFileName(document.FileName, out path, out file);
            }
            else
            {
                XmlUtilities.GetPathAndFileName(document.TempFileName, out path, out file);
            }
            // A char plus a string concatenates, so for file "report.xml" the message becomes the
            // resource text followed by " report.xml?".
            mess += ' ' + file + '?';

            DialogResult result = MessageBox.Show(mess, str, buttons, icon);
            switch (result)
            {
                case DialogResult.Yes:
                    m_saveCommand.Execute();

                    // If the history is still not saved after the save command runs, the save did
                    // not happen, so the close is cancelled.
                    if (!document.IsHistoryStateSaved())
                    { // case Save As Cancel was pressed
                        m_cancel = true;
                    }
                    break;

                case DialogResult.No:
                    // Answering No discards the changes: the temporary copy is deleted and the
                    // close continues.
                    deleteDocumentTempCopy();
                    break;

                case DialogResult.Cancel:
                    m_cancel = true;
                    break;
            }
        }
        /// <summary>
        /// Any failure while deleting the temporary file is logged and swallowed, so the close
        /// still goes ahead.
        /// </summary>
        private void deleteDocumentTempCopy()
        {
            GraphicsDocument document = m_form.DocumentView.Document;
            if (null == document) return;
            if (!String.IsNullOrEmpty(document.TempFileName))
            {
                try
                {
                    System.IO.File.Delete(document.TempFileName);
                }
                catch (Exception ex)
                {
                    Log.WriteException(ex);
                }
            }
        }
        #endregion

        // events
        private void m_form_OnDocumentChanged(object sender, EventArgs e)
        {
            checkEnableState();
        }
    }
}
