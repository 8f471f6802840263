/*
 * Nudges a page's background image one unit down, moving its eraser region along with it when the
 * page has one. Execute builds a single MakeStepForElementCommand with offset (0, 1), which in GDI
 * coordinates is one unit toward the bottom because Y grows downward. It runs that command on the
 * background, then points the same command at the eraser region and runs it again between
 * chain-begin and chain-end markers. The page must be supplied through Page before the command is
 * used.
 */
using System.Drawing;

namespace PDFDocumentComponents
{
    public class MakeBottomStepForImageBaseCommand : Command
    {
        static MakeBottomStepForImageBaseCommand ms_instance = null;
        protected GraphicsPage m_page = null;

        public MakeBottomStepForImageBaseCommand()
        { }

        public static MakeBottomStepForImageBaseCommand Instance()
        {
            // Lazily creates one shared instance on the first call and returns that same object
            // afterwards, but the public constructor still allows separate instances.
            if (ms_instance == null)
                ms_instance = new MakeBottomStepForImageBaseCommand();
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
            // The background is moved first and alone; the same command object is reused for the
            // eraser region so both get an identical (0, 1) offset.
            command.Element = m_page != null ? m_page.Background : null;
            command.Offset = new Point(0, 1);
            command.Execute();

            if (m_page.EraserRegion != null)
            {
                command.Element = m_page.EraserRegion;
                (m_page.EraserRegion.Body as GraphicsEraserRegion).IsNoMove = true;
                // Enabled on MakeStepForElementCommand depends only on the element being non-null,
                // so this guards against an eraser region element without a usable value.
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
            // The command is available only when a page is set and that page has a background to
            // move.
            Enabled = !(m_page == null || m_page.Background == null);
        }
    }
}
