/*
 * Toggle command for uneraser mode, enabled only when a page with a background is set. Switching
 * it on cancels any pending new-element placement and puts the current page presenter into its
 * post-location mode. It also executes the eraser command if that command is checked. Every toggle
 * copies the new Checked value to the main presenter's EraserState.
 */
namespace PDFDocumentComponents
{
    public class UneraserCommand : Command
    {
        #region Singleton
        private static UneraserCommand m_instance;
        #endregion

        #region constructor

        public UneraserCommand()
            : base()
        {

        }

        #endregion

        #region properties
        public static UneraserCommand Instance()
        {
            if (m_instance == null)
                m_instance = new UneraserCommand();
            return m_instance;
        }

        public GraphicsPage Page
        {
            set
            {
                m_page = value;
            }
        }
        #endregion

        #region public methods
        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }


            // Checked still holds the old value here, so this block runs only when switching on.
            if (!Checked)
            {
                AddNewElementCommand.ResetAddingNewElement(m_docPresenter);


                PagePresenter presenter = m_docPresenter.GetCurrentPagePresenter();
                if (presenter != null)
                {
                    presenter.SetModeAfterPositionLocation();
                }


                if (EraserCommand.Instance().Checked)
                {
                    EraserCommand.Instance().Execute();
                }
            }

            Checked = !Checked;


            // Runs after the flip, so EraserState receives the new state.
            if (m_docPresenter != null && m_docPresenter.MainAppPresenter != null)
                m_docPresenter.MainAppPresenter.EraserState = Checked;
                
        }

        protected override void checkEnableState()
        {
            Enabled = !(m_docPresenter == null || m_docPresenter.Document == null ||
                m_page == null || m_page.Background == null);
        }
        #endregion

        #region protected field

        protected GraphicsPage m_page;
        #endregion
    }
}
