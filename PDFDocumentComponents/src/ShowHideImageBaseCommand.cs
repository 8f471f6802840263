/*
 * Undoable command that toggles the visibility of a page's background image. Execute and UnExecute
 * perform the same flip and refresh the view, so undo and redo alternate the state. The page is
 * set through Page before running, and a history entry keeps its own page and presenter.
 */
namespace PDFDocumentComponents
{
    public class ShowHideImageBaseCommand : Command
    {
        static ShowHideImageBaseCommand m_instance;
        protected GraphicsPage m_page;                    //Page contains background.

        
        public ShowHideImageBaseCommand()
        {
        }

        
        public static ShowHideImageBaseCommand Instance()
        {
            if (m_instance == null)
            {
                m_instance = new ShowHideImageBaseCommand();
            }
            return m_instance;
        }

        public GraphicsPage Page
        {
            set
            {
                m_page = value;
            }
        }

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }
            // Background.Body is cast to GraphicsImage; a body of another type throws
            // InvalidCastException.
            bool isVisible = ((GraphicsImage)m_page.Background.Body).IsVisible;
            ((GraphicsImage)m_page.Background.Body).IsVisible = !isVisible;
            // Redraws so the change shows at once.
            m_docPresenter.RefreshView();
            if (addToHistory)
            {
                tryToAddCommandToHistory();
            }
        }

        /// <summary>
        /// Undo is another flip; it restores the earlier state only if nothing else changed the
        /// visibility in between.
        /// </summary>
        public override void UnExecute()
        {
            bool isVisible = ((GraphicsImage)m_page.Background.Body).IsVisible;
            ((GraphicsImage)m_page.Background.Body).IsVisible = !isVisible;
            m_docPresenter.RefreshView();
        }


        public override bool Reversible()
        {
            return true;
        }

        protected override void checkEnableState()
        {
            // Requires presenter, document, page and background before the command can run.
            Enabled = m_docPresenter != null && m_docPresenter.Document != null && m_page != null && m_page.Background != null;
        }

        protected void tryToAddCommandToHistory()
        {
            CommandsHistory cm = m_docPresenter.CommandsHistory;
            if (cm != null)
            {
                // A copy goes into history, so setting Page again later does not change which
                // page an undo affects.
                ShowHideImageBaseCommand command = new ShowHideImageBaseCommand();
                command.m_page = m_page;
                command.m_docPresenter = m_docPresenter;
                cm.AddCommand(command);
            }
        }
    }
}
