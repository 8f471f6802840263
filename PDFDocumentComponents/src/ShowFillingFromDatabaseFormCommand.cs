/*
 * Toggle command for the filling-from-database window. Each run shows the window when the stored
 * flag says hidden and hides it otherwise. It then flips the flag and the command's checked state.
 * The flag in the presenter's Properties, not the window itself, decides the next action.
 */
namespace PDFDocumentComponents
{
    public class ShowFillingFromDatabaseFormCommand : Command
    {
        private static ShowFillingFromDatabaseFormCommand m_instance;
        private MainAppPresenter m_oAppPresenter;

        public ShowFillingFromDatabaseFormCommand()
        {
        }

        public static ShowFillingFromDatabaseFormCommand Instance()
        {
            if (m_instance == null)
            {
                m_instance = new ShowFillingFromDatabaseFormCommand();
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
                return m_oAppPresenter.Properties.FillingFromDatabaseIsNotHidden;
            }
            set
            {
                m_oAppPresenter.Properties.FillingFromDatabaseIsNotHidden = value;
            }
        }

        private void showPanel()
        {
            if (!isVisible)
            {
                m_oAppPresenter.FillingFromDatabaseShow();
            }
            else
            {
                m_oAppPresenter.FillingFromDatabaseHide();
            }
            // The flag flips after the show or hide call, whatever that call did.
            isVisible = !isVisible;
            Checked = isVisible;
        }
    }
}
