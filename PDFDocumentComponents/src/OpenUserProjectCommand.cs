/*
 * Lets the user pick a .ppp user project file and asks the main presenter to open it. Nothing
 * happens unless SaveUserProjectCommand's IsSaving returns true. The dialog always starts in the
 * saved working directory and records the picked file's folder as the current folder path. The
 * boolean returned by OpenUserProject is not acted on here.
 */
using System;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    public class OpenUserProjectCommand : Command
    {
        private static OpenUserProjectCommand _Instance;
        protected MainAppPresenter m_appPresenter;

        public OpenUserProjectCommand()
            : base()
        {

        }

        public static OpenUserProjectCommand Instance()
        {
            if (_Instance == null)
                _Instance = new OpenUserProjectCommand();

            return _Instance;
        }

        public MainAppPresenter AppPresenter
        {
            set { m_appPresenter = value; }
        }

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
                return;

            // The dialog is shown only when this call returns true; when it returns false, Execute
            // ends without any prompt.
            if (SaveUserProjectCommand.Instance().IsSaving())
            {
                string fileName = getFileToOpen();

                if (String.IsNullOrEmpty(fileName))
                    return;

                isSucceeded(fileName);
            }
        }

        protected override void checkEnableState()
        {
            this.Enabled = m_appPresenter != null;
        }

        private bool isSucceeded(string fileName)
        {
            return m_appPresenter.OpenUserProject(fileName);
        }

        /// <summary>
        /// Asks the user for the project file to open.
        /// </summary>
        /// <returns></returns>
        private string getFileToOpen()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            IPropertiesSettingsPresenter properties = m_appPresenter.Properties;

            string folderPath = properties.WorkingDirectory;

            openFileDialog.InitialDirectory = folderPath;
            // Only .ppp files are offered, and unlike OpenCommand there is no all-files entry and
            // no saved filter index.
            openFileDialog.Filter = "PDF Pilot Project(*.ppp)|*.ppp";
            DialogResult result = openFileDialog.ShowDialog();

            if (DialogResult.OK == result)
            {
                FolderPath.SetCurrentFolderPath(openFileDialog.FileName);
                return openFileDialog.FileName;
            }

            // Cancel brings the main view back into focus; any non-OK result returns null, so
            // Execute opens nothing.
            if (DialogResult.Cancel == result)
            {
                m_appPresenter.ActivateView();
            }

            return null;
        }
    }//end class
}// end namespace
