/*
 * Asks the current page's presenter to select all of its content. One shared instance is available
 * from Instance. The command is enabled only while an open document has at least one page. It does
 * nothing when there is no current page presenter.
 */
namespace PDFDocumentComponents
{
    public class SelectAllCommand : Command
    {
        private static SelectAllCommand uniqueInstance;

        public SelectAllCommand()
            : base()
        {
        }

        public static SelectAllCommand Instance()
        {
            if (uniqueInstance == null)
            {
                uniqueInstance = new SelectAllCommand();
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
                enabled = (m_docPresenter != null) && (m_docPresenter.Document!=null)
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
                presenter.SelectAll();
            }
        }        
    }
}
