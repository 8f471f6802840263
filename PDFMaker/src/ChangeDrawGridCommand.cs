/*
 * Toggles grid drawing on the GraphicsDocument it is given and keeps the command's Enabled and
 * Checked states in step with that document. The Document setter recomputes both states when a
 * different document is attached. Execute flips the document flag, redraws the view and flips the
 * saved DrawGrid setting.
 */
using PDFDocumentComponents;

namespace PDFMaker
{
    class ChangeDrawGridCommand: Command
    {
        private GraphicsDocument m_document;

        #region Constructors

        public ChangeDrawGridCommand()
        {
            checkEnableState();
        }

        #endregion

        #region Properties

        public GraphicsDocument Document
        {
            set
            {
                // Assigning the same document again does nothing, so the states are recomputed
                // only when the document actually changes.
                if (m_document == value)
                    return;

                m_document = value;
                checkEnableState();
                checkCheckState();
            }
        }

        #endregion Properties

        #region Command Members

        public override void Execute(bool addToHistory)
        {
            changeDrawGrid();
            // The saved setting is negated from its own current value, not copied from the
            // document's flag.
            Properties.Settings.Default.DrawGrid = !Properties.Settings.Default.DrawGrid;
        }

        public override void UnExecute()
        {
        }

        public override bool Reversible()
        {
            return false;
        }

        #endregion

        protected override void checkEnableState()
        {
            if (null != m_document)
            {
                Enabled = true;
            }
            else
            {
                Enabled = false;
            }
        }

        protected override void checkCheckState()
        {
            if (null != m_document)
            {
                Checked = m_document.DrawGrid;
            }
            else
            {
                Checked = false;
            }
        }

        private void changeDrawGrid()
        {
            // The chained assignment inverts the document flag once and passes the new value to
            // Checked, so the check mark matches the document.
            Checked = m_document.DrawGrid = !m_document.DrawGrid;
            updateParentDocument();
        }

        private void updateParentDocument()
        {
            m_document.RefreshView();
        }
    }
}
