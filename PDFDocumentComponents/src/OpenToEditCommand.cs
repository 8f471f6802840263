/*
 * Opens a file whose path was set through FileName as a new document, with no dialog and no check
 * that the file exists.
 */
namespace PDFDocumentComponents
{
    public class OpenToEditCommand : Command
    {
        private string m_fileName;
        private MainAppPresenter m_appPresenter;

        public OpenToEditCommand()
            : base()
        {
            
        }

        public string FileName
        {
            get { return m_fileName; }
            set { m_fileName = value; }
        }

        public MainAppPresenter AppPresenter
        {
            set { m_appPresenter = value; }
        }

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
                return;

            m_appPresenter.CreateDocumentFromFile( m_fileName );
        }

        protected override void checkEnableState()
        {
            this.Enabled = m_appPresenter != null;
        }

    }//end class
}
