using System.Collections.Generic;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Puts the selected elements on the clipboard in the format PasteElementsCommand reads
    /// (typeof(List&lt;UIElement&gt;).Name). Nothing on the page changes, so it is not recorded.
    /// </summary>
    public class CopyElementsCommand : ElementsCommandWithoutSizeChanging
    {
        private GraphicsPage m_page;

        public CopyElementsCommand()
        {
        }

        public GraphicsPage Page
        {
            set
            {
                m_page = value;
            }
        }

        public List<UIElement> Elements
        {
            set
            {
                m_elements = value;
            }
        }

        /// <summary>
        /// The elements go on the clipboard from the bottom-most to the top-most: pasting puts
        /// each one on top of those before it, so the copies keep the order of the originals.
        /// </summary>
        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }
            List<UIElement> elements = m_page != null ? m_page.SortElements(m_elements) : new List<UIElement>(m_elements);
            elements.Reverse();

            bool success = true;
            CheckClipboard.SetData(typeof(List<UIElement>).Name, elements, ref success);
        }

        protected override void checkEnableState()
        {
            Enabled = m_elements != null && m_elements.Count != 0;
        }
    }
}
