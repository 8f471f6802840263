/*
 * Inserts clipboard text into one text-block element at its current position, first deleting any
 * selected text. A TextChangedCommand for the same element is built before these edits and
 * executed after them. The command is enabled whenever an element was given.
 */
namespace PDFDocumentComponents
{
    /// <summary>
    /// Provides functionality for Paste Text
    /// </summary>
    public class PasteTextCommand : ElementCommandWithoutSizeChanging
    {
        protected TextBlockWithCarriage textBlock
        {
            get
            {
                return m_element.Body as TextBlockWithCarriage;
            }
        }
        /// <summary>
        /// Creates an instance of PasteTextCommand class
        /// </summary>
        /// <param name="element">UIElement</param>
        public PasteTextCommand(UIElement element)
            : base()
        {
            // The element must be non-null and its Body must be a TextBlockWithCarriage, so
            // textBlock is non-null as long as m_element is not replaced.
            if (element == null)
            {
                throw new System.ArgumentNullException("textBlock");
            }
            if (element != null && !(element.Body is TextBlockWithCarriage))
            {
                throw new System.ArgumentNullException("not valid type");
            }
            m_element = element;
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
            bool bOk = true;
            if (!CheckClipboard.ContainsText(ref bOk))
            {
                return;
            }
            if (!bOk)
            {
                return;
            }

            TextChangedCommand changedCmd = new TextChangedCommand(m_element);
            changedCmd.DocumentPresenter = m_docPresenter;

            if (textBlock.IsSelect)
            {
                // The temporary graphics is assigned before each text edit: here for the deletion,
                // and again before the insertion.
                textBlock.Graphics = TextBlockBase.TempGraphics;
                textBlock.DeleteSelectedText();
            }

            string strText = CheckClipboard.GetText(ref bOk);

            if (!bOk)
            {
                return;
            }
            textBlock.Graphics = TextBlockBase.TempGraphics;
            textBlock.AddTextInCurrentPosition(strText);

            // Runs after both the deletion and the insertion, so it follows every change this
            // paste made.
            changedCmd.Execute();
        }

        protected override void checkEnableState()
        {
            Enabled = m_element != null;
        }
    }
}
