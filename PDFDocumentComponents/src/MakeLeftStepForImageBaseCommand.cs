/*
 * Nudges a page's background image one unit left, moving its eraser region along with it when the
 * page has one. Execute creates one MakeStepForElementCommand with offset (-1, 0), applies it to
 * the background, and then reuses it on the eraser region between chain-begin and chain-end
 * markers. The eraser region is flagged IsNoMove before its own step. Page must be assigned before
 * Execute.
 */
using System.Drawing;

namespace PDFDocumentComponents
{
    public class MakeLeftStepForImageBaseCommand : Command
    {
        static MakeLeftStepForImageBaseCommand ms_instance = null;
        protected GraphicsPage m_page = null;

        public MakeLeftStepForImageBaseCommand()
        { }

        public static MakeLeftStepForImageBaseCommand Instance()
        {
            // Builds the shared instance on the first call only; later calls return the same
            // object, while the public constructor can still create others.
            if (ms_instance == null)
                ms_instance = new MakeLeftStepForImageBaseCommand();
            return ms_instance;
        }

        public GraphicsPage Page
        {
            set { m_page = value; }
        }

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
                return;

            MakeStepForElementCommand command;

            command = new MakeStepForElementCommand();
            command.DocumentPresenter = m_docPresenter;
            command.Element = m_page != null ? m_page.Background : null;
            // (-1, 0) shifts X down by one, moving the element one unit toward the left edge with
            // no vertical change.
            command.Offset = new Point(-1, 0);
            command.Execute();

            if (m_page.EraserRegion != null)
            {
                command.Element = m_page.EraserRegion;
                (m_page.EraserRegion.Body as GraphicsEraserRegion).IsNoMove = true;
                // Reading Enabled here re-checks the reused command against the eraser region,
                // which for MakeStepForElementCommand means only that the element is non-null.
                if (command.Enabled)
                {
                    setChainPosition(ChainPosition.Begin);
                    command.Execute();
                    setChainPosition(ChainPosition.End);
                }
            }
        }

        protected override void checkEnableState()
        {
            // Requires both a page and a background on that page.
            Enabled = !(m_page == null || m_page.Background == null);
        }
    }
}
