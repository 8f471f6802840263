/*
 * Menu command that toggles snap-to-grid on the assigned GraphicsDocument and flips the SnapGrid
 * user setting with it. Checked mirrors the document's SnapGrid. The command is enabled only while
 * a document is set.
 */
namespace PDFMaker
{
    using PDFDocumentComponents;
    using PDFMaker.Properties;

    class ChangeSnapGridCommand : Command
    {
        private GraphicsDocument m_document;

        public ChangeSnapGridCommand()
            : base()
        {
            // No document yet, so the command starts disabled.
            checkEnableState();
        }

        public GraphicsDocument Document
        {
            set
            {
                // Assigning the same document skips the recompute. Because no events are
                // subscribed, Checked is only refreshed here and in Execute.
                if (m_document == value)
                    return;

                m_document = value;

                checkEnableState();
                checkCheckState();
            }
        }

        public override void Execute(bool addToHistory)
        {
            changeMagnetGrid();
            // The saved setting is flipped after the document, and independently of it.
            Settings.Default.SnapGrid = !Settings.Default.SnapGrid;
        }

        public override void UnExecute()
        {
        }

        public override bool Reversible()
        {
            return false;
        }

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
                // Reflects the new document's own SnapGrid value, which may differ from the
                // previous document's.
                Checked = m_document.SnapGrid;
            }
            else
            {
                Checked = false;
            }
        }

        private void changeMagnetGrid()
        {
            // One chained assignment flips the document flag and copies the result into Checked.
            // It throws without a document.
            Checked =
            m_document.SnapGrid = !m_document.SnapGrid;
        }
    }
}
