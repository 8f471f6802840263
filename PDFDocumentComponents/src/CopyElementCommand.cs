namespace PDFDocumentComponents
{
    /// <summary>
    /// Puts an element on the clipboard in the format PasteElementCommand reads
    /// (typeof(UIElement).Name). Nothing on the page changes, so it is not recorded.
    /// </summary>
    public class CopyElementCommand : ElementCommandWithoutSizeChanging
    {
        public CopyElementCommand()
        {
        }

        public UIElement Element
        {
            set
            {
                m_element = value;
            }
        }

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }
            // A clipboard held by another program leaves it as it was.
            bool success = true;
            CheckClipboard.SetData(typeof(UIElement).Name, m_element, ref success);
        }

        protected override void checkEnableState()
        {
            Enabled = m_element != null;
        }
    }
}
