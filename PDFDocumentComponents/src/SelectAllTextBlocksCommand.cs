/*
 * Asks the current page presenter to select all, passing true and the TextBlockWithCarriage type
 * to its SelectAll overload. One shared instance comes from Instance. The command is enabled only
 * for an open document with pages, and it does nothing when there is no current page presenter.
 */
namespace PDFDocumentComponents
{
    public class SelectAllTextBlocksCommand : Command
    {
        private static SelectAllTextBlocksCommand uniqueInstance;

        public SelectAllTextBlocksCommand()
            : base()
        {
        }

        public static SelectAllTextBlocksCommand Instance()
        {
            if (uniqueInstance == null)
            {
                uniqueInstance = new SelectAllTextBlocksCommand();
            }
            return uniqueInstance;
        }

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }
            selectAll();
        }

        protected override void checkEnableState()
        {
            int enabled;
            {
                enabled = (m_docPresenter != null) && (m_docPresenter.Document != null)
                    && (m_docPresenter.Document.PageCount != 0)
                    ? 1 : 0;
            }
            this.Enabled = (enabled != 0);
        }

        private void selectAll()
        {
            PagePresenter presenter = m_docPresenter.GetCurrentPagePresenter();
            if (presenter != null)
            {
                presenter.SelectAll(true, typeof(TextBlockWithCarriage));
            }
        }
    }
}
