/*
 * Routes one Paste action to the handler for whatever the clipboard holds, checked in a fixed
 * order: a list of elements, a single element, text, then an image. checkEnableState walks the
 * same order to decide whether the command is enabled, and paste() repeats it when executed.
 * Element data goes to PasteElementsCommand or PasteElementCommand, text to PasteTextCommand, and
 * images go straight to the current page presenter as a new GraphicsImage. The page presenter, the
 * edit flag and the document presenter must be set before the command can be enabled or run.
 */
namespace PDFDocumentComponents
{
    //paste command for text, ui element, list of ui elements, image

    /// <summary>
    /// Provides functionality for Paste command
    /// </summary>
    public class PasteCommand : Command
    {
        /// <summary>
        /// Shared instance handed out by Instance(); it is created on the first request, while the
        /// public constructor still allows separate instances.
        /// </summary>
        private static PasteCommand m_instance;
        private PagePresenter m_pagePresenter;
        private bool m_allowEditDocument = true;
        /// <summary>
        /// Creates an instance of PasteCommand class
        /// </summary>
        public PasteCommand()
        {
        }
        /// <summary>
        /// Creates an instance of PasteCommand class
        /// </summary>
        public static PasteCommand Instance()
        {
            if (m_instance == null)
            {
                m_instance = new PasteCommand();
            }
            return m_instance;
        }

        /// <summary>
        /// Sets the value that sets to PagePresenter
        /// </summary>
        public bool AllowEditDocument
        {
            set
            {
                m_allowEditDocument = value;
                // Turning editing off disables the command at once, and checkEnableState keeps it
                // disabled while the flag is false.
                Enabled = value;
            }
        }
        /// <summary>
        /// Sets a value of PagePresenter
        /// </summary>
        public PagePresenter PagePresenter
        {
            set
            {
                m_pagePresenter = value;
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
            // m_pagePresenter is only tested for null here; the page that is pasted into always
            // comes from the document presenter's current page presenter.
            if (m_pagePresenter == null || m_docPresenter == null || !m_allowEditDocument)
            {
                Enabled = false;
                return;
            }

            bool bOk = true;

            if (m_docPresenter.GetCurrentPagePresenter() == null)
            {
                Enabled = false;
                return;
            }
            // The clipboard format is the type's short Name, which is "List`1" for List<UIElement>
            // and "UIElement" for UIElement.
            string strFormat = typeof(System.Collections.Generic.List<UIElement>).Name;

            // The first format found decides the outcome: the ref flag it reports becomes Enabled,
            // and later formats are not checked even when that flag is false.
            if (CheckClipboard.ContainsData(strFormat, ref bOk))
            {
                Enabled = bOk;
                return;
            }
            strFormat = typeof(UIElement).Name;

            if (CheckClipboard.ContainsData(strFormat, ref bOk))
            {
                Enabled = bOk;
                return;
            }
            if (CheckClipboard.ContainsText(ref bOk))
            {
                Enabled = bOk;
                return;
            }
            if (CheckClipboard.ContainsImage(ref bOk))
            {
                Enabled = bOk;
            }
        }
        private void pasteUIElements()
        {
            //create a paste elements command
            PasteElementsCommand pasteCmd = new PasteElementsCommand();
            pasteCmd.DocumentPresenter = m_docPresenter;
            PagePresenter pagePresenter = m_docPresenter.GetCurrentPagePresenter();
            // The target page is the current page presenter's Page, read at paste time rather than
            // taken from m_pagePresenter.
            pasteCmd.Page = pagePresenter.Page;
            pasteCmd.Execute();
        }
        private void pasteUIElement()
        {
            //create a paste element command
            PasteElementCommand pasteCmd = new PasteElementCommand();
            pasteCmd.DocumentPresenter = m_docPresenter;
            PagePresenter pagePresenter = m_docPresenter.GetCurrentPagePresenter();
            pasteCmd.Page = pagePresenter.Page;
            pasteCmd.Execute();
        }
        private void pasteText()
        {
            PagePresenter pagePresenter = m_docPresenter.GetCurrentPagePresenter();
            UIElement element = pagePresenter.GetActiveElement();
            // When the active element cannot take text, a default-sized text block is added and
            // the active element is read again, so the text goes into it; for two project types
            // nothing is created and the paste ends.
            if (UIElementUtilities.IsNeedCreateDefaultTextBlock(element))
            {
                if (m_docPresenter.Project == ProjectType.PrivoLio || m_docPresenter.Project == ProjectType.FillerPilot)
                {
                    return;
                }

                TextBlockWithCarriage textBlock = new TextBlockWithCarriage();
                textBlock.Size = textBlock.GetDefaultSize();
                pagePresenter.AddElement(textBlock);
                element = pagePresenter.GetActiveElement();
            }

            // May return null, in which case nothing is pasted.
            UIElement pasteFromElement = UIElementUtilities.GetTextBlockUIElement(element);

            if (pasteFromElement != null)
            {
                PasteTextCommand pasteCmd = new PasteTextCommand(pasteFromElement);
                pasteCmd.DocumentPresenter = m_docPresenter;
                pasteCmd.Execute();
            }
        }
        private void pasteImage()
        {
            bool bOk = true;
            System.Drawing.Image image = CheckClipboard.GetImage(ref bOk);
            // A failed clipboard read and an empty image both end the paste without adding
            // anything.
            if (!bOk)
            {
                return;
            }
            if (image == null)
            {
                return;
            }
            ImageBase imgElement = new GraphicsImage(image);
            PagePresenter pagePresenter = m_docPresenter.GetCurrentPagePresenter();
            pagePresenter.AddElement(imgElement);
        }
        private void paste()
        {
            if (m_pagePresenter == null || m_docPresenter == null)
            {
                return;
            }
            bool bOk = true;

            if (m_docPresenter.GetCurrentPagePresenter() == null)
            {
                return;
            }
            string strFormat = typeof(System.Collections.Generic.List<UIElement>).Name;

            // Same order as checkEnableState, so an enabled command pastes the kind of data it was
            // enabled for; a matched format with a cleared flag stops here instead of falling
            // through to the next format.
            if (CheckClipboard.ContainsData(strFormat, ref bOk))
            {
                if (bOk)
                {
                    pasteUIElements();
                }
                return;
            }
            strFormat = typeof(UIElement).Name;

            if (CheckClipboard.ContainsData(strFormat, ref bOk))
            {
                if (bOk)
                {
                    pasteUIElement();
                }
                return;
            }
            if (CheckClipboard.ContainsText(ref bOk))
            {
                if (bOk)
                {
                    pasteText();
                }
                return;
            }
            // For this project type the paste stops before the image check, so clipboard images
            // are ignored.
            if (m_docPresenter.Project == ProjectType.FillerPilot)
            {
                return;
            }
            if (CheckClipboard.ContainsImage(ref bOk))
            {
                if (bOk)
                {
                    pasteImage();
                }
            }
        }
    }
}
