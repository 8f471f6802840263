/*
 * Pastes a GraphicsPage from the clipboard into the document presenter's document through an
 * AddPage AddDeletePageCommandBase. The command is enabled only while a document is open and the
 * clipboard holds the GraphicsPage format, and paste() repeats that check before reading the page.
 */
namespace PDFDocumentComponents
{
    /// <summary>
    /// Provides functionality for Paste Page
    /// </summary>
    public class PastePageCommand : Command
    {
        /// <summary>
        /// Shared instance from Instance(), created on the first request; the public constructor
        /// can still make other instances.
        /// </summary>
        private static PastePageCommand m_instance;

        /// <summary>
        /// Creates an instance of PastePageCommand class
        /// </summary>
        public PastePageCommand()
        {
        }
        /// <summary>
        /// Creates instance of PastePageCommand class
        /// </summary>
        public static PastePageCommand Instance()
        {
            if (m_instance == null)
            {
                m_instance = new PastePageCommand();
            }
            return m_instance;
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
            if (m_docPresenter == null || m_docPresenter.Document == null)
            {
                Enabled = false;
                return;
            }

            bool bOk = true;

            string strFormat = typeof(GraphicsPage).Name;
            // The format name is the type's short Name, "GraphicsPage"; a found format with a
            // cleared ref flag still disables the command.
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
            if (!CheckClipboard.ContainsData(typeof(GraphicsPage).Name, ref bOk))
            {
                return;
            }
            if (!bOk)
            {
                return;
            }

            // GetData runs only after the format check has passed; the flag after it and the null
            // test check the result before it reaches the add-page command.
            GraphicsPage page =
                (GraphicsPage)CheckClipboard.GetData(typeof(GraphicsPage).Name, ref bOk);

            if (!bOk)
            {
                return;
            }
            if (page == null)
            {
                return;
            }

            //create a paste page command
            AddDeletePageCommandBase pasteCmd = new AddDeletePageCommandBase(AddDeletePageCommandType.AddPage);
            pasteCmd.DocumentPresenter = m_docPresenter;
            pasteCmd.Page = page;
            pasteCmd.Execute();
        }
    }
}
