/*
 * Toggle command that opens or closes the filling-from-database panel through the
 * MainAppPresenter. Unlike the flag-based toggles, it reads the checked state back from the
 * presenter after the call. It stores that state in ShowFillingFromDatabasePanel and then
 * refreshes the toolbar images.
 */
namespace PDFDocumentComponents
{
    public class ShowFillingFromDatabasePanelCommand : Command
    {
        static ShowFillingFromDatabasePanelCommand m_instance;
        MainAppPresenter m_oAppPresenter;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ShowFillingFromDatabasePanelCommand()
        {
        }

        /// <summary>
        /// Get instance.
        /// </summary>
        public static ShowFillingFromDatabasePanelCommand Instance()
        {
            if (m_instance == null)
            {
                m_instance = new ShowFillingFromDatabasePanelCommand();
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
                    // Checked mirrors the presenter's actual panel state and is false when no
                    // presenter is set.
                    Checked = m_oAppPresenter != null && m_oAppPresenter.IsFillingFromDatabasePanelOpened;
        }

        void showPanel()
        {
            if (!m_oAppPresenter.IsFillingFromDatabasePanelOpened)
            {
                m_oAppPresenter.OpenFillingFromDatabasePanel();
            }
            else
            {
                m_oAppPresenter.CloseFillingFromDatabasePanel();
            }
            // Read back instead of flipped, so Checked matches whatever state the open or close
            // call left.
            Checked = m_oAppPresenter.IsFillingFromDatabasePanelOpened;
            m_oAppPresenter.Properties.ShowFillingFromDatabasePanel = Checked;
            // Runs last, after Checked and the stored setting are updated.
            m_oAppPresenter.UpdateToolbarImageList();
        }

    }
}
