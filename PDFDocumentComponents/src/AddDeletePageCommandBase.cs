namespace PDFDocumentComponents
{
    /// <summary>
    /// Adds a page at the end of the document or deletes a page of it, as one undoable step.
    /// The page views are built again afterwards through DocumentPresenter.ProcessPages.
    /// </summary>
    public class AddDeletePageCommandBase : Command
    {
        #region Private Members

        private AddDeletePageCommandType m_type;
        private GraphicsPage m_page;
        /// <summary>
        /// Index the page had (delete) or was given (add) in the document.
        /// </summary>
        private int m_index = -1;

        #endregion

        #region Constructors

        public AddDeletePageCommandBase(AddDeletePageCommandType type)
        {
            m_type = type;
        }

        /// <summary>
        /// The history gets its own copy, so a later Page on this instance does not change the
        /// recorded step.
        /// </summary>
        internal AddDeletePageCommandBase Clone()
        {
            AddDeletePageCommandBase cloneCommand = new AddDeletePageCommandBase(m_type);

            cloneCommand.AllowUpdating = this.AllowUpdating;
            cloneCommand.m_docPresenter = this.m_docPresenter;
            cloneCommand.m_page = this.m_page;
            cloneCommand.m_index = this.m_index;

            return cloneCommand;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The page to add (not yet in the document) or to delete.
        /// </summary>
        public GraphicsPage Page
        {
            set
            {
                m_page = value;
            }
        }

        #endregion

        #region Commands Overriden Methods

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }

            GraphicsDocument document = m_docPresenter.Document;
            // The step is copied before it runs: building the pages again updates the menus, which
            // give this instance the page selected afterwards.
            AddDeletePageCommandBase recorded = null;
            if (addToHistory)
            {
                m_index = (m_type == AddDeletePageCommandType.AddPage) ? document.PageCount : document.GetPageNumber(m_page);
                recorded = this.Clone();
            }

            if (m_type == AddDeletePageCommandType.AddPage)
            {
                addPage();
            }
            else
            {
                deletePage();
            }

            if (addToHistory)
            {
                Executed = true;
                addToCommandsHistory(recorded);
            }
        }

        public override void UnExecute()
        {
            if (m_type == AddDeletePageCommandType.AddPage)
            {
                deletePage();
            }
            else
            {
                addPage();
            }
        }

        public override bool Reversible()
        {
            return true;
        }

        /// <summary>
        /// Needs an open document and a page; a page to delete must belong to the document.
        /// </summary>
        protected override void checkEnableState()
        {
            if (m_docPresenter == null || m_docPresenter.Document == null || m_page == null)
            {
                Enabled = false;
                return;
            }
            Enabled = (m_type == AddDeletePageCommandType.AddPage) || (m_docPresenter.Document.GetPageNumber(m_page) != -1);
        }

        #endregion

        #region Private Methods

        private void addPage()
        {
            m_docPresenter.Document.InsertPage(m_index, m_page);
            m_docPresenter.ProcessPages();
        }

        private void deletePage()
        {
            m_docPresenter.Document.DeletePage(m_page);
            m_docPresenter.ProcessPages();
        }

        private void addToCommandsHistory(AddDeletePageCommandBase recorded)
        {
            CommandsHistory commandsHistory = m_docPresenter.CommandsHistory;
            if (commandsHistory != null)
            {
                commandsHistory.AddCommand(recorded);
            }
        }

        #endregion
    }
}
