/*
 * Command that puts a clone of one selected element on the main application's shelf. A caller sets
 * Element, usually on the shared Instance, and then calls Execute.
 */
using System.Windows.Forms;
using System.Data.Common;

namespace PDFDocumentComponents
{
    public class PutElementOnShelfCommand : Command
    {
        #region Variables

        private static PutElementOnShelfCommand _instance;
        private UIElement _element;

        #endregion Variables

        #region Contructors

        public PutElementOnShelfCommand()
            : base()
        {
        }

        #endregion Contructors

        #region Operation

        public static PutElementOnShelfCommand Instance()
        {
            if (_instance == null)
            {
                _instance = new PutElementOnShelfCommand();
            }
            return _instance;
        }

        public UIElement Element
        {
            set { _element = value; }
        }

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }
            // The shelf gets a clone, not the element itself, and a null clone puts nothing on the
            // shelf. addToHistory is not used, so this method adds nothing to history.
            UIElement cloneElement = UIElement.MakeElementClone(_element);
            if(cloneElement != null)
            {
                this.m_docPresenter.MainAppPresenter.PutElementOnShelf(cloneElement);
            }
        }

        #endregion Operation

        protected override void checkEnableState()
        {
            // Enabled only while an element has been assigned.
            this.Enabled = (_element != null);
        }
    }
}
