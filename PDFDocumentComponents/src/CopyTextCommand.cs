using System.Windows.Forms;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Provides functionality for Copy Text: the selected text of a text block goes to the
    /// clipboard. Nothing in the block changes, so there is nothing to undo.
    /// </summary>
    public class CopyTextCommand : ElementCommandWithoutSizeChanging
    {
        protected TextBlockWithCarriage textBlock
        {
            get
            {
                return m_element.Body as TextBlockWithCarriage;
            }
        }

        /// <summary>
        /// Creates an instance of CopyTextCommand class
        /// </summary>
        /// <param name="element">UIElement</param>
        public CopyTextCommand(UIElement element)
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
        /// <param name="addToHistory">Not used: copying changes nothing</param>
        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }
            CopyText(textBlock);
        }

        protected override void checkEnableState()
        {
            Enabled = m_element != null && textBlock.IsSelect;
        }

        /// <summary>
        /// Puts the selected text of the block on the clipboard; false if the clipboard could not
        /// be written.
        /// </summary>
        internal static bool CopyText(TextBlockWithCarriage block)
        {
            bool bOk = true;
            CheckClipboard.SetData(DataFormats.UnicodeText, block.GetSelectedText(), ref bOk);
            return bOk;
        }
    }
}
