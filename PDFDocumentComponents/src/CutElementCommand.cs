/*
 * Cuts a single element, making the clipboard copy before the deletion and taking the outcome of
 * the whole cut from the deletion alone.
 */
namespace PDFDocumentComponents
{
    /// <summary>
    /// Copies an element to the clipboard (CopyElementCommand), then deletes it from its page
    /// through AddDeleteItemCommandBase, which records the deletion for undo.
    /// </summary>
    public class CutElementCommand : ElementCommandWithoutSizeChanging
    {
        private GraphicsPage m_page;

        public CutElementCommand()
        {
        }

        public GraphicsPage Page
        {
            set
            {
                m_page = value;
            }
        }

        public UIElement Element
        {
            set
            {
                m_element = value;
            }
        }

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }

            CopyElementCommand copyCommand = new CopyElementCommand();
            copyCommand.DocumentPresenter = m_docPresenter;
            copyCommand.Element = m_element;
            // The result of the copy is not checked, so when another program holds the clipboard,
            // the element is still deleted even though nothing was copied.
            copyCommand.Execute();

            AddDeleteItemCommandBase deleteCommand = new AddDeleteItemCommandBase(AddDeleteItemCommandType.DeleteElement);
            deleteCommand.DocumentPresenter = m_docPresenter;
            // The deletion refreshes the view only when this cut is allowed to.
            deleteCommand.AllowUpdating = AllowUpdating;
            deleteCommand.Page = m_page;
            deleteCommand.Element = m_element;
            deleteCommand.Execute();
            // The copy changes nothing on the page, so only the deletion decides whether the cut
            // counts as executed.
            Executed = deleteCommand.Executed;
        }

        protected override void checkEnableState()
        {
            // The page is needed because the deletion removes the element from it.
            Enabled = m_element != null && m_page != null;
        }
    }
}
