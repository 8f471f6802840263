namespace PDFDocumentComponents
{
    /// <summary>
    /// Provides functionality for Delete Text: the selected text of a text block is removed, as
    /// a TextChangedCommand that can be undone.
    /// </summary>
    public class DeleteTextCommand : ElementCommandWithoutSizeChanging
    {
        protected TextBlockWithCarriage textBlock
        {
            get
            {
                return m_element.Body as TextBlockWithCarriage;
            }
        }

        /// <summary>
        /// Creates an instance of DeleteTextCommand class
        /// </summary>
        /// <param name="element">UIElement</param>
        public DeleteTextCommand(UIElement element)
            : base()
        {
            if (element == null)
            {
                throw new System.ArgumentNullException("textElement");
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
            DeleteText(m_element, m_docPresenter);
        }

        protected override void checkEnableState()
        {
            Enabled = m_element != null && textBlock.IsSelect;
        }

        /// <summary>
        /// Removes the selected text of the block, recorded for undo. Built before the block
        /// changes and run after the deletion, as PasteTextCommand does.
        /// </summary>
        internal static void DeleteText(UIElement element, DocumentPresenter docPresenter)
        {
            TextChangedCommand changedCmd = new TextChangedCommand(element);
            changedCmd.DocumentPresenter = docPresenter;

            TextBlockWithCarriage block = element.Body as TextBlockWithCarriage;
            block.Graphics = TextBlockBase.TempGraphics;
            block.DeleteSelectedText();

            changedCmd.Execute();
        }
    }
}
