namespace PDFDocumentComponents
{
    /// <summary>
    /// Provides functionality for Cut Text: the selected text of a text block goes to the
    /// clipboard and is removed from the block, as a TextChangedCommand that can be undone.
    /// </summary>
    public class CutTextCommand : ElementCommandWithoutSizeChanging
    {
        protected TextBlockWithCarriage textBlock
        {
            get
            {
                return m_element.Body as TextBlockWithCarriage;
            }
        }

        /// <summary>
        /// Creates an instance of CutTextCommand class
        /// </summary>
        /// <param name="element">UIElement</param>
        public CutTextCommand(UIElement element)
            : base()
        {
            if (element == null)
            {
                throw new System.ArgumentNullException("textBlock");
            }
            if (!(element.Body is TextBlockWithCarriage))
            {
                throw new System.ArgumentException("not valid type");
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
            // The text stays in the block when the clipboard could not take it.
            if (!CopyTextCommand.CopyText(textBlock))
            {
                return;
            }
            DeleteTextCommand.DeleteText(m_element, m_docPresenter);
        }

        protected override void checkEnableState()
        {
            Enabled = m_element != null && textBlock.IsSelect;
        }
    }
}
