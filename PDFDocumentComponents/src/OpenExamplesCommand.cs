/*
 * Opens one of the application's example files as a new document, either from a dialog or from a
 * path that is already known. The dialog starts in an Examples folder under the user's documents
 * folder. The file types it offers depend on the active project. Every path is loaded with
 * CreateDocumentFromFile, whatever its extension, and no extension check is run after the pick.
 */
using System;
using System.Windows.Forms;
using System.IO;
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
    public class OpenExamplesCommand : Command
    {
        private static OpenExamplesCommand _Instance;
        protected MainAppPresenter m_appPresenter;

        public OpenExamplesCommand()
            : base()
        {

        }

        public static OpenExamplesCommand Instance()
        {
            if (_Instance == null)
                _Instance = new OpenExamplesCommand();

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

            string fileName = getFileToOpen();

            if (String.IsNullOrEmpty(fileName))
                return;

            m_appPresenter.CreateDocumentFromFile(fileName);
        }

        public void Execute(string fileName)
        {
            if (!canContinue())
                return;

            FolderPath.SetCurrentFolderPath(fileName);

            // Create a document from File
            m_appPresenter.CreateDocumentFromFile(fileName);
        }

        protected override void checkEnableState()
        {
            this.Enabled = m_appPresenter != null;
        }

        /// <summary>
        /// Asks the user for the example file to open.
        /// </summary>
        /// <returns></returns>
        private string getFileToOpen()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();            

            try
            {
                // The path is built from the Personal special folder, the product name, and
                // Examples, for example Documents\ProductName\Examples. If building it throws, the
                // catch falls back to the current folder path.
                string folderPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + FolderPath.GetApplicationProductName() + "\\Examples";
                openFileDialog.InitialDirectory = folderPath;
            }
            catch
            {
                openFileDialog.InitialDirectory = FolderPath.CurrentFolderPath;
            }

            // FillerPilot and FormPilotOffice get CFP and XML/PDT files; every other project gets
            // XML/PDT and PDF. No all-files entry is offered.
            if (m_appPresenter.Project == ProjectType.FillerPilot ||
                m_appPresenter.Project == ProjectType.FormPilotOffice)
            {
                
                openFileDialog.Filter = Resource.CFPFILES + "|" + Resource.XMLPDTFILES;
            }
            else 
            {
                
                openFileDialog.Filter = Resource.XMLPDTFILES + "|" + Resource.PDFFILES;
            }

            DialogResult result = openFileDialog.ShowDialog();

            if (DialogResult.OK == result)
            {
                FolderPath.SetCurrentFolderPath(openFileDialog.FileName);

                return openFileDialog.FileName;
            }

            // Cancel brings the main view back into focus; any non-OK result returns null, which
            // Execute treats as nothing to open.
            if (DialogResult.Cancel == result)
            {
                m_appPresenter.ActivateView();
            }

            return null;
        }
    }//end class
}
