/*
 * Copies pages chosen from open documents into the current one. MultiPageForm receives the
 * application's list of document presenters. Each page it returns is cloned, added to the
 * document, and has its elements passed through AddNewElementCommand.RenameObjectIfNeed. The
 * presenter then reprocesses all pages once.
 */
using System.Windows.Forms;
namespace PDFDocumentComponents
{
    public class AddPagesCommand : Command
    {
        private static AddPagesCommand s_instance;
        public AddPagesCommand()
        {
        }
        public static AddPagesCommand Instance()
        {
            if (AddPagesCommand.s_instance == null)
            {
                AddPagesCommand.s_instance = new AddPagesCommand();
            }
            return AddPagesCommand.s_instance;
        }

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }
            // Nothing happens, not even the dialog, unless addToHistory is true.
            if (addToHistory)
            {
                MultiPageForm multiPageForm = new MultiPageForm();
                multiPageForm.Text = Properties.Resource.NEWMD_CAPTION_ADD;
                multiPageForm.DocumentPresentersList = m_docPresenter.MainAppPresenter.DocumentPresentersList;
                if (DialogResult.OK == multiPageForm.ShowDialog())
                {
                    for (int i = 0; i < multiPageForm.Pages.Count; i++)
                    {
                        // A clone is added rather than the page object from the dialog, so this
                        // document receives its own copy.
                        GraphicsPage page = GraphicsPage.MakePageClone(multiPageForm.Pages[i]);
                        m_docPresenter.Document.AddPage(page);
                        // Elements are visited from the last index down, and each body is renamed
                        // against the document that now includes the added page.
                        for (int j = page.ElementsCount - 1; j >= 0; j--)
                        {
                            UIElement element = page.GetElement(j);
                            AddNewElementCommand.RenameObjectIfNeed(m_docPresenter.Document, element.Body);
                        }
                    }
                    // Called once after all pages are added, not once per page.
                    m_docPresenter.ProcessPages();
                }
            }
        }
        protected override void checkEnableState()
        {
            int enabled;
            if (m_docPresenter == null || m_docPresenter.Document == null)
            {
                enabled = 0;
            }
            else
            {
                enabled = 1;
            }
            Enabled = (enabled != 0);
        }
    }
}
