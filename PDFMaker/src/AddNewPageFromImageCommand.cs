/*
 * Adds a page whose background is an image loaded from disk. The path comes from
 * FolderPath.GetImageFileName; if that file does not exist, Execute returns without touching the
 * document. Otherwise it loads a GraphicsImage, gets a new page from the document, sets the image
 * as the page background at the origin, and hands document and page to an AddPageCommand. Enabled
 * tracks whether a Document is assigned and is refreshed by the constructor and the setter.
 */
using System.IO;
using System.Drawing;

using PDFDocumentComponents;

namespace PDFMaker
{
    public class AddNewPageFromImageCommand : Command
    {
        protected GraphicsDocument m_document;

        //-----------------------------------------------------------------
        // Constructor
        //-----------------------------------------------------------------

        public AddNewPageFromImageCommand()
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
            if (addToHistory)
            {
                string fileName = FolderPath.GetImageFileName();
                // File.Exists is false for a null, empty or missing path, so in any of those cases
                // no image is loaded and no page is added.
                if (!File.Exists(fileName)) return;
                GraphicsImage image = new GraphicsImage(fileName);
                
                GraphicsPage page = m_document.CreatePage() as GraphicsPage;
                // PointF.Empty puts the background's top-left corner at (0, 0) on the page.
                page.Background = new UIElement(image, PointF.Empty);

                AddPageCommand addPageCommand = new AddPageCommand();
                addPageCommand.Document = m_document;
                addPageCommand.Page = page;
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
