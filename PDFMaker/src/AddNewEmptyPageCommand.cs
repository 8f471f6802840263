/*
 * Adds one blank page to a GraphicsDocument by way of an AddPageCommand. The constructor and the
 * Document setter both re-run checkEnableState, so Enabled is true exactly while a document is
 * assigned. Execute asks that document for a new page and hands document and page to the
 * AddPageCommand, which does the actual insertion.
 */
using PDFDocumentComponents;

namespace PDFMaker
{
    public class AddNewEmptyPageCommand : Command
    {
        private GraphicsDocument m_document;

        //-----------------------------------------------------------------
        // Constructor
        //-----------------------------------------------------------------

        public AddNewEmptyPageCommand()
        {
            checkEnableState();
        }

        //-----------------------------------------------------------------
        // Public Attribute
        //-----------------------------------------------------------------

        public GraphicsDocument Document
        {
            set
            {
                m_document = value;
                checkEnableState();
            }
            get
            {
                return m_document;
            }
        }

        //-----------------------------------------------------------------
        // Public Function
        //-----------------------------------------------------------------

        /// <summary>
        /// 执行命令
        /// </summary>
        public override void Execute(bool addToHistory)
        {
            // Only the history-recording path does anything; a call with false leaves the document
            // untouched.
            if (addToHistory)
            {
                // Needs Document to be set, because a null document is dereferenced here; Enabled
                // reports false while it is null.
                GraphicsPage page = m_document.CreatePage() as GraphicsPage;

                AddPageCommand addPageCommand = new AddPageCommand();
                addPageCommand.Document = m_document;
                addPageCommand.Page = page;
                // The page is inserted through AddPageCommand rather than directly on the
                // document. This command itself reports that it is not reversible, and its
                // UnExecute does nothing.
                addPageCommand.Execute();
            }
        }

        public override void UnExecute()
        {

        }

        public override bool Reversible()
        {
            return false;
        }

        //-----------------------------------------------------------------
        // Protected Function
        //-----------------------------------------------------------------

        protected override void checkEnableState()
        {
            if (null == m_document)
            {
                Enabled = false;
            }
            else
            {
                Enabled = true;
            }
        }
    }
}
