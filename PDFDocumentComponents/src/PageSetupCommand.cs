using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms;
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Command related to the page setup.
    /// </summary>
    public class PageSetupCommand : Command
    {
        ///<summary>
        ///Instance of the command - singleton.
        ///</summary>
        private static PageSetupCommand m_command;

        ///<summary>
        /// Page properties before invocation of PageSetupForm.
        ///</summary>
        protected List<PageProperties> m_oldPagePropertiesList;

        ///<summary>
        /// Page properties after invocation of PageSetupForm.
        ///</summary>
        protected List<PageProperties> m_newPagePropertiesList;
        /// <summary>
        /// Default constructor.
        /// </summary>
        public PageSetupCommand()
        {
        }

        #region Public functions

        /// <summary>
        /// Gets the PageSetupCommand instance.
        /// </summary>
        /// <returns>
        /// The instance of the PageSetupCommand.
        /// </returns>
        public static PageSetupCommand Instance()
        {
            // Created on the first call and reused afterwards.
            if (m_command == null)
            {
                m_command = new PageSetupCommand();
            }

            return m_command;
        }

        /// <summary>
        /// Create clone of this command.
        /// </summary>
        /// <returns> exact clone of this command</returns>
        public PageSetupCommand Clone()
        {
            // The clone gets its own List objects, but AddRange copies references, so both lists
            // still point at the same PageProperties entries.
            PageSetupCommand command = new PageSetupCommand();
            command.m_docPresenter = m_docPresenter;
            command.m_oldPagePropertiesList = new List<PageProperties>();
            command.m_oldPagePropertiesList.AddRange(m_oldPagePropertiesList);
            command.m_newPagePropertiesList = new List<PageProperties>();
            command.m_newPagePropertiesList.AddRange(m_newPagePropertiesList);
            return command;
        }

        /// <summary>
        /// Method performs executing the command.
        /// </summary>
        /// <param name="addToHistory">if set to <c>true</c> [add to history].</param>
        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
                return;

            GraphicsDocument document = m_docPresenter.Document;
            if (addToHistory)
            {
                try
                {
                    m_oldPagePropertiesList = document.PagePropertiesList;
                    m_newPagePropertiesList = document.PagePropertiesList;
                    // The form writes PaperKind, PaperSize and Landscape straight into the entries
                    // of the list it is given.
                    PageSetupForm form = new PageSetupForm();
                    form.PagePropertiesList = m_newPagePropertiesList;
                    // The entries are assigned back and the pages reprocessed only on OK. The
                    // history check below runs whatever the dialog result.
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        document.PagePropertiesList = m_newPagePropertiesList;
                        m_docPresenter.ProcessPages();
                    }

                    // Add to history                  
                    if (dimensionsChanged())
                        addToHistoryCommand();
                }
                catch (Exception e)
                {
                    // Any exception from reading printer paper sizes or showing the form is
                    // reported as a printer driver error and logged. Nothing is added to history.
                    MessageBox.Show(Resource.PRINTERDRIVERERROR, Resource.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Log.WriteException(e);
                }
            }
            else
            {
                // This is the redo path from history: it reapplies the stored list without showing
                // the form.
                document.PagePropertiesList = m_newPagePropertiesList;
                m_docPresenter.ProcessPages();
            }
        }

        /// <summary>
        /// Method performs unexecuting the command.
        /// </summary>
        public override void UnExecute()
        {
            // Undo puts back the list captured before the form was shown, then reprocesses the
            // pages.
            GraphicsDocument document = m_docPresenter.Document;
            document.PagePropertiesList = m_oldPagePropertiesList;
            m_docPresenter.ProcessPages();
        }

        /// <summary>
        /// Check whether command is reversible.
        /// </summary>
        /// <returns><c>true</c> if the command is reversible; <c>false</c> otherwise.</returns>
        public override bool Reversible()
        {
            return true;
        }
        #endregion

        #region Protected functions

        /// <summary>
        /// Method checks weather this command should be enabled, and sets enabled state.
        /// </summary>
        protected override void checkEnableState()
        {
            // The command needs at least one page, because the form's Load selects page index 0.
            Enabled = (m_docPresenter != null && m_docPresenter.Document != null && m_docPresenter.Document.PageCount != 0) ? true : false;
        }
        #endregion

        #region Private functions

        /// <summary>
        /// Method adds the command to history.
        /// </summary>
        private void addToHistoryCommand()
        {
            CommandsHistory commandsHistory = m_docPresenter.CommandsHistory;
            if (commandsHistory == null)
                return;

            // The history gets a clone because this instance is the shared one from Instance(),
            // and its two lists are reassigned on every Execute; a stored reference to it would
            // change with later edits.
            PageSetupCommand pageSetupCommand = Clone();    // obavezno kloniranje, inace clone metoda ne radi ispravno od drugog puta
            pageSetupCommand.IsInHistory = true;
            commandsHistory.AddCommand(pageSetupCommand);
        }

        /// <summary>
        /// True when any page differs in orientation, paper kind, or paper width or height. Sizes
        /// are compared in hundredths of an inch, so 850 x 1100 against 1100 x 850 counts as a
        /// change. Entries are compared by index, so the old list must have at least as many
        /// entries as the new one.
        /// </summary>
        private bool dimensionsChanged()
        {
            
           for (int i = 0; i < m_newPagePropertiesList.Count; i++)
           {
               if (m_newPagePropertiesList[i].Landscape != 
                   m_oldPagePropertiesList[i].Landscape)
                   return true;

               if (m_newPagePropertiesList[i].PaperKind !=
                   m_oldPagePropertiesList[i].PaperKind)
                   return true;

               if (m_newPagePropertiesList[i].PaperSize.Height != 
                   m_oldPagePropertiesList[i].PaperSize.Height)
                   return true;

               if (m_newPagePropertiesList[i].PaperSize.Width != 
                   m_oldPagePropertiesList[i].PaperSize.Width)
                   return true;
           }
           return false;
        }

        #endregion
    }
}
