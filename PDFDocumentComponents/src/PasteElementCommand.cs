/*
 * Pastes one UIElement from the clipboard onto the page given through Page. The element goes at
 * the mouse location of the selected page, or at (15, 15) when no page is selected. The clipboard
 * body is renamed if needed, wrapped in a new UIElement at that point and added through an
 * AddElement AddDeleteItemCommandBase. The command is enabled only when a page is set and the
 * clipboard holds the UIElement format.
 */
namespace PDFDocumentComponents
{
    /// <summary>
    /// Provides functionality for Paste one UIElement
    /// </summary>
    public class PasteElementCommand : Command
    {
        //for pasting
        private GraphicsPage m_graphicsPage;
        /// <summary>
        /// Creates an instance of PasteElementCommand class
        /// </summary>
        public PasteElementCommand()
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

            string strFormat = typeof(UIElement).Name;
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
            // The format is checked before GetData and the ref flag after each call, so a failed
            // clipboard access ends the paste before anything is cast or added.
            if (!CheckClipboard.ContainsData(typeof(UIElement).Name, ref bOk))
            {
                return;
            }
            if (!bOk)
            {
                return;
            }

            UIElement element = (UIElement)CheckClipboard.GetData(typeof(UIElement).Name, ref bOk);

            if (!bOk)
            {
                return;
            }
            if (element == null)
            {
                return;
            }

            // Fallback position, used when SelectedPageIndex is -1 and no page is selected.
            System.Drawing.PointF location = new System.Drawing.PointF(15f, 15f);

            int nCurrPage = m_docPresenter.SelectedPageIndex;
            if (-1 != nCurrPage)
            {
                PagePresenter pagePresenter = m_docPresenter.GetPagePresenter(nCurrPage);
                location = pagePresenter.GetMouseLocation();
            }

            // Renaming is done on the body before it is wrapped, so the added element carries the
            // name after any change.
            AddNewElementCommand.RenameObjectIfNeed(m_docPresenter.Document, element.Body);
            //create a paste element command
            AddDeleteItemCommandBase pasteCmd = new AddDeleteItemCommandBase(AddDeleteItemCommandType.AddElement);
            pasteCmd.DocumentPresenter = m_docPresenter;
            pasteCmd.Page = m_graphicsPage;
            // Only the clipboard element's Body is reused; its own location is replaced by the
            // computed point.
            pasteCmd.Element = new UIElement(element.Body, location);
            pasteCmd.Execute();
        }
    }
}
