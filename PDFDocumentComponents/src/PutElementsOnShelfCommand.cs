/*
 * Command that puts several selected elements on the shelf at once. The page orders the list, the
 * list goes through the clipboard, and the list read back is handed to the main presenter. Page
 * and Elements must be set, typically on the shared Instance, before Execute.
 */
using System.Windows.Forms;
using System.Collections.Generic;

namespace PDFDocumentComponents
{
    public class PutElementsOnShelfCommand : ElementsCommandWithoutSizeChanging
    {
        #region Variables

        private static PutElementsOnShelfCommand _instance;
        private GraphicsPage _page;

        #endregion Variables

        #region Contructors

        public PutElementsOnShelfCommand()
            : base()
        {
        }

        #endregion Contructors

        #region Operation

        public static PutElementsOnShelfCommand Instance()
        {
            if (_instance == null)
            {
                _instance = new PutElementsOnShelfCommand();
            }
            return _instance;
        }

        public GraphicsPage Page
        {
            set { _page = value; }
        }

        public List<UIElement> Elements
        {
            set { this.m_elements = value; }
        }

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }
            // Page must be set before this runs, and the sorted list replaces m_elements.
            this.m_elements = _page.SortElements(this.m_elements);
            bool success = true;
            CheckClipboard.SetData(typeof(List<UIElement>).Name, this.m_elements, ref success);
            // If either clipboard step reports failure, the command stops with nothing on the
            // shelf. The shelf receives the list read back from the clipboard, not the in-memory
            // list.
            if (!success) return;
            List<UIElement> elements = (List<UIElement>)CheckClipboard.GetData(typeof(List<UIElement>).Name, ref success);
            if (!success) return;

            this.m_docPresenter.MainAppPresenter.PutElementsOnShelf(elements);
        }

        #endregion Operation

        protected override void checkEnableState()
        {
            this.Enabled = m_elements != null;
        }
    }
}
