/*
 * Nudges a page's background image one unit up, moving its eraser region along with it when the
 * page has one. Execute runs one MakeStepForElementCommand with offset (0, -1) on the background,
 * then reuses it for the eraser region between chain-begin and chain-end markers. The Page setter
 * must be used before executing.
 */
using System.Drawing;

namespace PDFDocumentComponents
{
    public class MakeTopStepForImageBaseCommand : Command
    {
        static MakeTopStepForImageBaseCommand ms_instance = null;
        protected GraphicsPage m_page = null;

        public MakeTopStepForImageBaseCommand()
        { }

        public static MakeTopStepForImageBaseCommand Instance()
        {
            // Makes the shared instance on the first call and returns it on every later call; the
            // constructor remains public.
            if (ms_instance == null)
                ms_instance = new MakeTopStepForImageBaseCommand();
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
            // (0, -1) lowers Y by one, which in GDI coordinates moves the element one unit toward
            // the top.
            command.Offset = new Point(0, -1);
            command.Execute();

            if (m_page.EraserRegion != null)
            {
                command.Element = m_page.EraserRegion;
                (m_page.EraserRegion.Body as GraphicsEraserRegion).IsNoMove = true;
                // Enabled is evaluated for the eraser region element; it is true whenever that
                // element is non-null.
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
            // Available only once a page with a background has been supplied.
            Enabled = !(m_page == null || m_page.Background == null);
        }
    }
}
