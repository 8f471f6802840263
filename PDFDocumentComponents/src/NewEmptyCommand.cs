/*
 * Command that asks the MainAppPresenter to create an empty document, shared through the lazily
 * created object returned by Instance(). It stays disabled until AppPresenter is set, and in a
 * PhotoPilot project it also needs the inherited m_docPresenter.
 */
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
    public class NewEmptyCommand : Command
    {
        #region Properties
        public MainAppPresenter AppPresenter
        {
            set
            {
                m_appPresenter = value;
            }
        }
        #endregion
        #region Constructors
        public NewEmptyCommand()
        {
        }
        #endregion
        public static NewEmptyCommand Instance()
        {
            if (instance == null)
            {
                instance = new NewEmptyCommand();
            }
            return instance;
        }

        #region Overrides

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }
            m_appPresenter.CreateDocument();
        }

        #endregion

        /// <summary>
        /// Example: with the presenter set and a project other than PhotoPilot, the command is
        /// enabled; in PhotoPilot with no document presenter, it is disabled.
        /// </summary>
        protected override void checkEnableState()
        {
            if (null == m_appPresenter || m_appPresenter.Project != ProjectType.PhotoPilot)
            {
                Enabled = (null != m_appPresenter);
                return;
            }
            Enabled = ((null != m_appPresenter) && (null != m_docPresenter));
        }
        #region Members
        protected MainAppPresenter m_appPresenter;
        private static NewEmptyCommand instance;
        #endregion
    }
}
