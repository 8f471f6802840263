/*
 * Pastes a list of UIElements from the clipboard onto the page given through Page, using one
 * AddElement AddDeleteItemsCommandBase. Each element keeps its stored location shifted by 15 in
 * both directions, so the copies appear offset from where they were copied. The command is enabled
 * only when a page is set and the clipboard holds the List<UIElement> format.
 */
namespace PDFDocumentComponents
{
    /// <summary>
    /// Provides functionality for Paste UIElements
    /// </summary>
    public class PasteElementsCommand : Command
    {
        //for pasting
        private GraphicsPage m_graphicsPage;

        /// <summary>
        /// Creates an instance of PasteElementsCommand class
        /// </summary>
        public PasteElementsCommand()
        {
        }

        /// <summary>
        /// Sets a value to the page
        /// </summary>
        public GraphicsPage Page
        {
            set
            {
                m_graphicsPage = value;
            }
        }

        /// <summary>
        /// Executes command
        /// </summary>
        /// <param name="addToHistory">If true the command will be added to the Command History</param>
        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }
            paste();
        }

        protected override void checkEnableState()
        {
            if (m_graphicsPage == null)
            {
                Enabled = false;
                return;
            }

            bool bOk = true;

            string strFormat = typeof(System.Collections.Generic.List<UIElement>).Name;
            if (CheckClipboard.ContainsData(strFormat, ref bOk))
            {
                Enabled = bOk;
                return;
            }
            Enabled = false;
        }
        private void paste()
        {
            bool bOk = true;
            // The format check, and the ref flag after each clipboard call, end the paste quietly
            // on missing data or a failed read, before anything is cast.
            if (!CheckClipboard.ContainsData(typeof(System.Collections.Generic.List<UIElement>).Name, ref bOk))
            {
                return;
            }
            if (!bOk)
            {
                return;
            }

            System.Collections.Generic.List<UIElement> elements =
                (System.Collections.Generic.List<UIElement>)CheckClipboard.GetData(typeof(System.Collections.Generic.List<UIElement>).Name, ref bOk);

            if (!bOk)
            {
                return;
            }
            if (elements == null)
            {
                return;
            }

            // Shifts every element by (15, 15); for example, an element at (100, 40) moves to
            // (115, 55). The order of the loop does not change the result.
            for (int i = elements.Count - 1; i >= 0; i--)
            {
                System.Drawing.PointF location = elements[i].Location + new System.Drawing.SizeF(15f, 15f);
                elements[i].Location = location;
            }

            //create a paste element command
            AddDeleteItemsCommandBase pasteCmd = new AddDeleteItemsCommandBase(AddDeleteItemCommandType.AddElement);
            pasteCmd.DocumentPresenter = m_docPresenter;
            pasteCmd.Page = m_graphicsPage;
            // The whole list is handed to a single command rather than to one command per element.
            pasteCmd.Elements = elements;
            pasteCmd.Execute();
        }
    }
}
