using System.Collections.Generic;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Copies the selected elements to the clipboard (CopyElementsCommand), then deletes them
    /// from their page as one undo step through AddDeleteItemsCommandBase.
    /// </summary>
    public class CutElementsCommand : ElementsCommandWithoutSizeChanging
    {
        private GraphicsPage m_page;

        public CutElementsCommand()
        {
        }

        public GraphicsPage Page
        {
            set
            {
                m_page = value;
            }
        }

        public List<UIElement> Elements
        {
            set
            {
                m_elements = value;
            }
        }

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }

            CopyElementsCommand copyCommand = new CopyElementsCommand();
            copyCommand.DocumentPresenter = m_docPresenter;
            copyCommand.Page = m_page;
            copyCommand.Elements = m_elements;
            copyCommand.Execute();

            AddDeleteItemsCommandBase deleteCommand = new AddDeleteItemsCommandBase(AddDeleteItemCommandType.DeleteElement);
            deleteCommand.DocumentPresenter = m_docPresenter;
            deleteCommand.Page = m_page;
            // A copy of the list, as the selection it comes from is cleared by the deletion.
            deleteCommand.Elements = new List<UIElement>(m_elements);
            deleteCommand.Execute();
        }

        protected override void checkEnableState()
        {
            Enabled = m_page != null && m_elements != null && m_elements.Count != 0;
        }
    }
}
