/*
 * Undo command that uses the current document's command history, and falls back to a Database's
 * history when no document presenter is set. The shared instance comes from Instance().
 */
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    public class UndoCommand : Command
    {
        #region Singleton
        private static UndoCommand m_instance;
        #endregion

        #region field
        private Database m_db;
        #endregion

        #region constructor
        public UndoCommand()
            : base()
        {

        }

        #endregion

        #region properties
        public static UndoCommand Instance()
        {
            if (m_instance == null)
            {
                m_instance = new UndoCommand();
            }
            return m_instance;
        }
        #endregion

        #region properties

        public Database Database
        {
            set
            {
                m_db = value;
            }
        }
        #endregion

        #region Command Method
        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
                return;

            // The choice depends only on whether m_docPresenter is null, not on whether it holds a
            // document.
            if (m_docPresenter != null)
            {
                m_docPresenter.CommandsHistory.Undo();
            }
            else
            {
                m_db.CommandsHistory.Undo();
            }

        }

        /// <summary>
        /// Disabled early only when there is no usable document and no database. Example: with a
        /// presenter whose Document is null and a database set, the early return is skipped.
        /// Because the presenter is not null, CanUndo is then read from the presenter's history,
        /// not the database's.
        /// </summary>
        protected override void checkEnableState()
        {
            if (m_docPresenter == null || m_docPresenter.Document == null)
            {
                if (m_db == null)
                {
                    Enabled = false;
                    return;
                }
            }

            if (m_docPresenter != null)
                Enabled = m_docPresenter.CommandsHistory.CanUndo;
            else
                Enabled = m_db.CommandsHistory.CanUndo;
        }
        #endregion
    }
}
