/*
 * Opens one recent file through the shared OpenCommand. Each instance holds its own file name, and
 * the command is enabled only while that file exists on disk. It does nothing if the file is
 * already the current one.
 */
using System.IO;

namespace PDFDocumentComponents
{
    public class OpenRecentFileCommand : Command
    {
        private string m_fileName;
        private MainAppPresenter m_appPresenter;

        public OpenRecentFileCommand()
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

            if ( m_appPresenter.IsCurrentFile( m_fileName))
                return;

            // The shared OpenCommand is given this command's presenters before its Enabled value
            // is read, because that value depends on the app presenter being set.
            OpenCommand.Instance().AppPresenter = m_appPresenter;
            OpenCommand.Instance().DocumentPresenter = m_docPresenter;

            if (OpenCommand.Instance().Enabled)
            {
                OpenCommand.Instance().Execute(true, m_fileName);
            }
        }

        protected override void checkEnableState()
        {
            this.Enabled = m_appPresenter != null && File.Exists( m_fileName );
        }

    }//end class
}
