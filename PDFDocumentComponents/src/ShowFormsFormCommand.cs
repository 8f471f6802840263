/*
 * Toggle command for the forms window. Each run shows the window when FormsIsNotHidden is false
 * and hides it otherwise. It then flips that flag and the checked state. The flag in the
 * presenter's Properties decides the next action.
 */
namespace PDFDocumentComponents
{
    public class ShowFormsFormCommand : Command
    {
        static ShowFormsFormCommand m_instance;
        MainAppPresenter m_oAppPresenter;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ShowFormsFormCommand()
        {
        }

        /// <summary>
        /// Get instance.
        /// </summary>
        public static ShowFormsFormCommand Instance()
        {
            if (m_instance == null)
            {
                m_instance = new ShowFormsFormCommand();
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
                return m_oAppPresenter.Properties.FormsIsNotHidden;
            }
            set
            {
                m_oAppPresenter.Properties.FormsIsNotHidden = value;
            }
        }

        private void showPanel()
        {
            if (!isVisible)
            {
                m_oAppPresenter.FormsShow();
            }
            else
            {
                m_oAppPresenter.FormsHide();
            }
            // The flag flips after the show or hide call, whatever that call did.
            isVisible = !isVisible;
            Checked = isVisible;
        }

    }
}
