/*
 * Toggle command for the pages window. Each run shows the window when PagesIsNotHidden is false
 * and hides it otherwise. It then flips that flag and the checked state. The flag in the
 * presenter's Properties decides the next action.
 */
namespace PDFDocumentComponents
{
    public class ShowPagesFormCommand : Command
    {
        static ShowPagesFormCommand m_instance;
        MainAppPresenter m_oAppPresenter;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ShowPagesFormCommand()
        {
        }

        /// <summary>
        /// Get instance.
        /// </summary>
        public static ShowPagesFormCommand Instance()
        {
            if (m_instance == null)
            {
                m_instance = new ShowPagesFormCommand();
            }
            return m_instance;
        }

        public MainAppPresenter AppPresenter
        {
            set
            {
                m_oAppPresenter = value;
            }
        }

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }
            showPanel();
        }

        protected override void checkEnableState()
        {
                    Enabled = m_oAppPresenter != null;
        }

        protected override void checkCheckState()
        {
            // The null test comes first because isVisible reads through the presenter.
            Checked = m_oAppPresenter != null && isVisible;
        }

        private bool isVisible
        {
            get
            {
                return m_oAppPresenter.Properties.PagesIsNotHidden;
            }
            set
            {
                m_oAppPresenter.Properties.PagesIsNotHidden = value;
            }
        }

        private void showPanel()
        {
            if (!isVisible)
            {
                m_oAppPresenter.PagesShow();
            }
            else
            {
                m_oAppPresenter.PagesHide();
            }
            // The flag flips after the show or hide call, whatever that call did.
            isVisible = !isVisible;
            Checked = isVisible;
        }
    }
}
