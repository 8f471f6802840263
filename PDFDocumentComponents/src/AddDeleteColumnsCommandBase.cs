using System.Drawing;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Inserts as many columns as are selected in a table, left or right of the selection, or
    /// deletes the selected columns. The grid before and after is kept as SingleTable structure
    /// snapshots for undo and redo (see AddDeleteRowsOrColumnsCommandBase).
    /// </summary>
    public class AddDeleteColumnsCommandBase : AddDeleteRowsOrColumnsCommandBase
    {
        #region Private Members

        private AddDeleteColumnsCommandType m_type;
        /// <summary>
        /// True inserts left of the selected columns, false right of them.
        /// </summary>
        private bool m_left;

        #endregion

        #region Constructors

        public AddDeleteColumnsCommandBase(AddDeleteColumnsCommandType type)
            : this(type, true)
        {
        }

        public AddDeleteColumnsCommandBase(AddDeleteColumnsCommandType type, bool left)
            : base(type == AddDeleteColumnsCommandType.AddColumns, left)
        {
            m_type = type;
            m_left = left;
        }

        protected override AddDeleteRowsOrColumnsCommandBase createCommand()
        {
            return new AddDeleteColumnsCommandBase(m_type, m_left);
        }

        #endregion

        #region Axis

        protected override int lineOf(Point cell)
        {
            return cell.Y;
        }

        protected override int lineCount
        {
            get
            {
                return table.Columns;
            }
        }

        protected override void insertLines(int index, int count)
        {
            table.InsertColumns(index, count);
        }

        protected override void deleteLines(int first, int count)
        {
            table.DeleteColumns(first, count);
        }

        #endregion
    }
}
