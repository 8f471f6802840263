/*
 * Opens the database tab through the main presenter. In the dockable interface it also toggles the
 * database dock panel. The checked state shows either whether a database is open or the stored
 * panel flag, depending on the interface mode.
 */
namespace PDFDocumentComponents
{
    public class OpenDatabaseTabPageCommand : Command
    {
        private static OpenDatabaseTabPageCommand _Instance;

        /// <summary>
        /// Database Tab Page Command Constructor 
        /// </summary>
        public OpenDatabaseTabPageCommand()
            : base()
        {
        }

        /// <summary>
        /// Get Singleton Instance
        /// </summary>
        /// <returns></returns>
        public static OpenDatabaseTabPageCommand Instance()
        {
            if (_Instance == null)
                _Instance = new OpenDatabaseTabPageCommand();

            return _Instance;
        }

        private MainAppPresenter m_appPresenter;

        public MainAppPresenter AppPresenter
        {
            set { m_appPresenter = value; }
        }

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
                return;

            m_appPresenter.OpenDatabaseTab();

            if (m_appPresenter.UserInterface == UserInterface.Dockable)
            {
                showDatabaseViewTab();
            }
        }

        protected override void checkEnableState()
        {
            this.Enabled = m_appPresenter != null;
        }

        protected override void checkCheckState()
        {
            // The non-dockable branch already knows the presenter is non-null. In the else branch,
            // the null test stops isVisible from being read when no presenter is set.
            if (m_appPresenter != null && m_appPresenter.UserInterface != UserInterface.Dockable)
                this.Checked = m_appPresenter != null ? m_appPresenter.IsDatabaseOpened : false;
            else
                this.Checked = m_appPresenter != null ? isVisible : false;
        }

        /// <summary>
        /// Reads and writes the DatabaseViewIsHidden setting directly, without inverting it.
        /// </summary>
        private bool isVisible
        {
            get { return m_appPresenter.Properties.DatabaseViewIsHidden; }

            set { m_appPresenter.Properties.DatabaseViewIsHidden = value; }
        }

        /// <summary>
        /// Show or Hide the Database View Dock Panel base on its state
        /// </summary>
        private void showDatabaseViewTab()
        {
            // When the stored flag is false, the panel is shown and the flag then becomes true.
            // When it is true, the panel is hidden and the flag becomes false. Checked is set to
            // the new flag value each time.
            if (!isVisible)
                m_appPresenter.DatabaseViewShow();
            else
                m_appPresenter.DatabaseViewHide();

            this.Checked = isVisible = !isVisible;
        }

    }//end class

}
