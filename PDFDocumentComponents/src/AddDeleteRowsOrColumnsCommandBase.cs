using System.Drawing;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Inserts as many rows or columns as are selected in a table, before or after the
    /// selection, or deletes the selected ones. The grid before and after is kept as SingleTable
    /// structure snapshots for undo and redo. AddDeleteRowsCommandBase and
    /// AddDeleteColumnsCommandBase give the axis.
    /// </summary>
    public abstract class AddDeleteRowsOrColumnsCommandBase : ElementCommandWithSizeChanging
    {
        #region Private Members

        private bool m_adding;
        /// <summary>
        /// True inserts before the selected rows or columns (above, left), false after them.
        /// </summary>
        private bool m_before;
        private GraphicsPage m_page;
        private object m_oldStructure;
        private object m_newStructure;

        #endregion

        #region Constructors

        protected AddDeleteRowsOrColumnsCommandBase(bool adding, bool before)
        {
            m_adding = adding;
            m_before = before;
        }

        /// <summary>
        /// A new command of the same axis, kind and side; Clone fills in the recorded state.
        /// </summary>
        protected abstract AddDeleteRowsOrColumnsCommandBase createCommand();

        private AddDeleteRowsOrColumnsCommandBase Clone()
        {
            AddDeleteRowsOrColumnsCommandBase cloneCommand = createCommand();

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

        /// <summary>
        /// Number of rows or columns of the table.
        /// </summary>
        protected abstract int lineCount { get; }

        #endregion

        #region Axis Methods

        /// <summary>
        /// The row or column index of a cell given as (row, column), such as SelectedFrom.
        /// </summary>
        protected abstract int lineOf(Point cell);

        protected abstract void insertLines(int index, int count);

        protected abstract void deleteLines(int first, int count);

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

                int first = lineOf(table.SelectedFrom);
                int count = lineOf(table.SelectedTo) - first + 1;
                if (m_adding)
                {
                    insertLines(m_before ? first : first + count, count);
                }
                else
                {
                    deleteLines(first, count);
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
        /// Needs a table with selected cells; deleting needs at least one row (column) left over.
        /// A redo from the history does not depend on the selection.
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
            int count = lineOf(table.SelectedTo) - lineOf(table.SelectedFrom) + 1;
            Enabled = table.SelectedCount > 0 && (m_adding || count < lineCount);
        }

        #endregion

        #region Private Methods

        private void cloneAndAddToHistory()
        {
            CommandsHistory commandsHistory = m_docPresenter.CommandsHistory;
            if (commandsHistory != null)
            {
                AddDeleteRowsOrColumnsCommandBase cloneCommand = this.Clone();
                cloneCommand.IsInHistory = true;
                commandsHistory.AddCommand(cloneCommand);
            }
        }

        #endregion
    }
}
