namespace PDFDocumentComponents
{
    /// <summary>
    /// Inserts as many columns as are selected in a table, left or right of the selection, or
    /// deletes the selected columns. The grid before and after is kept as SingleTable structure
    /// snapshots for undo and redo.
    /// </summary>
    public class AddDeleteColumnsCommandBase : ElementCommandWithSizeChanging
    {
        #region Private Members

        private AddDeleteColumnsCommandType m_type;
        /// <summary>
        /// True inserts left of the selected columns, false right of them.
        /// </summary>
        private bool m_left;
        private GraphicsPage m_page;
        private object m_oldStructure;
        private object m_newStructure;

        #endregion

        #region Constructors

        public AddDeleteColumnsCommandBase(AddDeleteColumnsCommandType type)
            : this(type, true)
        {
        }

        public AddDeleteColumnsCommandBase(AddDeleteColumnsCommandType type, bool left)
        {
            m_type = type;
            m_left = left;
        }

        internal AddDeleteColumnsCommandBase Clone()
        {
            AddDeleteColumnsCommandBase cloneCommand = new AddDeleteColumnsCommandBase(m_type, m_left);

            cloneCommand.AllowUpdating = this.AllowUpdating;
            cloneCommand.m_docPresenter = this.m_docPresenter;
            cloneCommand.m_element = this.m_element;
            cloneCommand.m_page = this.m_page;
            cloneCommand.m_oldStructure = this.m_oldStructure;
            cloneCommand.m_newStructure = this.m_newStructure;
            cloneCommand.m_oldUnScaledInvalidRect = this.m_oldUnScaledInvalidRect;
            cloneCommand.m_newUnScaledInvalidRect = this.m_newUnScaledInvalidRect;

            return cloneCommand;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The table element; null leaves the command disabled.
        /// </summary>
        public UIElement Element
        {
            set
            {
                if (value != null && !(value.Body is SingleTable))
                {
                    throw new System.ArgumentException("not valid type");
                }
                m_element = value;
            }
        }

        public GraphicsPage Page
        {
            set
            {
                m_page = value;
            }
        }

        protected SingleTable table
        {
            get
            {
                return m_element.Body as SingleTable;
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

            if (addToHistory)
            {
                m_oldUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
                m_oldStructure = table.GetStructure();

                int first = table.SelectedFrom.Y;
                int count = table.SelectedTo.Y - first + 1;
                if (m_type == AddDeleteColumnsCommandType.AddColumns)
                {
                    table.InsertColumns(m_left ? first : first + count, count);
                }
                else
                {
                    table.DeleteColumns(first, count);
                }

                m_newStructure = table.GetStructure();
                m_newUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();

                Executed = true;
                updateParentPage();
                cloneAndAddToHistory();
            }
            else
            {
                table.SetStructure(m_newStructure);
                updateParentPage();
            }
        }

        public override void UnExecute()
        {
            table.SetStructure(m_oldStructure);
            updateParentPage();
        }

        public override bool Reversible()
        {
            return true;
        }

        /// <summary>
        /// Needs a table with selected cells; deleting needs at least one column left over. A redo
        /// from the history does not depend on the selection.
        /// </summary>
        protected override void checkEnableState()
        {
            if (m_element == null || m_docPresenter == null)
            {
                Enabled = false;
                return;
            }
            if (IsInHistory)
            {
                Enabled = true;
                return;
            }
            int count = table.SelectedTo.Y - table.SelectedFrom.Y + 1;
            Enabled = table.SelectedCount > 0 &&
                (m_type == AddDeleteColumnsCommandType.AddColumns || count < table.Columns);
        }

        #endregion

        #region Private Methods

        private void cloneAndAddToHistory()
        {
            CommandsHistory commandsHistory = m_docPresenter.CommandsHistory;
            if (commandsHistory != null)
            {
                AddDeleteColumnsCommandBase cloneCommand = this.Clone();
                cloneCommand.IsInHistory = true;
                commandsHistory.AddCommand(cloneCommand);
            }
        }

        #endregion
    }
}
