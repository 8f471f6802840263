/*
 * Command that calls UnFreezeAll on the current page presenter while a document with at least one
 * page is open. A shared instance comes from Instance(), which creates it on first request.
 */
namespace PDFDocumentComponents
{
    public class UnFreezeAllCommand : Command
    {
        #region Singleton
        private static UnFreezeAllCommand m_instance;
        #endregion

        #region constructor
        public UnFreezeAllCommand()
            : base()
        {

        }

        #endregion

        #region properties
        public static UnFreezeAllCommand Instance()
        {
            if (m_instance == null)
                m_instance = new UnFreezeAllCommand();
            return m_instance;
        }
        #endregion

        #region Command methods
        /// <summary>
        /// addToHistory is not used; the action goes straight to the page presenter.
        /// </summary>
        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }

            execute();
        }

        protected override void checkEnableState()
        {
            Enabled = !(m_docPresenter == null || m_docPresenter.Document == null ||
                m_docPresenter.Document.PageCount == 0);
        }
        #endregion

        #region private methods

        /// <summary>
        /// Does nothing when there is no current page presenter.
        /// </summary>
        private void execute()
        {
            PagePresenter presenter = m_docPresenter.GetCurrentPagePresenter();
            if (presenter != null)
            {
                presenter.UnFreezeAll();
            }

        }
        #endregion
    }
}
