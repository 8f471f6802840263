using System.Drawing;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Inserts as many rows as are selected in a table, above or below the selection, or deletes
    /// the selected rows. The grid before and after is kept as SingleTable structure snapshots
    /// for undo and redo (see AddDeleteRowsOrColumnsCommandBase).
    /// </summary>
    public class AddDeleteRowsCommandBase : AddDeleteRowsOrColumnsCommandBase
    {
        #region Private Members

        private AddDeleteRowsCommandType m_type;
        /// <summary>
        /// True inserts above the selected rows, false below.
        /// </summary>
        private bool m_above;

        #endregion

        #region Constructors

        public AddDeleteRowsCommandBase(AddDeleteRowsCommandType type)
            : this(type, true)
        {
        }

        public AddDeleteRowsCommandBase(AddDeleteRowsCommandType type, bool above)
            : base(type == AddDeleteRowsCommandType.AddRows, above)
        {
            m_type = type;
            m_above = above;
        }

        protected override AddDeleteRowsOrColumnsCommandBase createCommand()
        {
            return new AddDeleteRowsCommandBase(m_type, m_above);
        }

        #endregion

        #region Axis

        protected override int lineOf(Point cell)
        {
            return cell.X;
        }

        protected override int lineCount
        {
            get
            {
                return table.Rows;
            }
        }

        protected override void insertLines(int index, int count)
        {
            table.InsertRows(index, count);
        }

        protected override void deleteLines(int first, int count)
        {
            table.DeleteRows(first, count);
        }

        #endregion
    }
}
