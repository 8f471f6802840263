/*
 * Lets the user pick a file and opens it as a new document, choosing how to load it from its
 * extension and the active project. Execute builds a project-specific dialog filter, shows the
 * dialog, and passes the chosen path to openFile. openFile sends the path to one of three
 * presenter calls. The second Execute overload skips the dialog for a path that is already known.
 * Both paths need AppPresenter to be set first, because every step reads the main presenter.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
    public class OpenCommand : Command
    {
        /// <summary>
        /// Created on the first call to Instance and shared afterwards; the public constructor can
        /// still make separate instances.
        /// </summary>
        private static OpenCommand _Instance;
        protected MainAppPresenter m_appPresenter;

        public OpenCommand():base()
        {

        }

        public static OpenCommand Instance()
        {
            if (_Instance == null)
                _Instance = new OpenCommand();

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

            string filter = getFilter();
            string fileName = getFileToOpen(filter);

            if (String.IsNullOrEmpty(fileName))
                return;

            // Execute treats a null or empty name the same way, so both a cancelled dialog and a
            // refused extension end here without opening anything.
            openFile(fileName);

        }

        /// <summary>
        /// Opens a document exists on disk
        /// </summary>
        /// <param name="addToHistory">Indicates whether to add to history</param>
        /// <param name="fileName">The File to open</param>
        public void Execute(bool addToHistory, string fileName)
        {
            if (!canContinue())
                return;

            // Records the file's folder, so a later dialog opens where this file lives, as it
            // would after a dialog pick.
            FolderPath.SetCurrentFolderPath(fileName);

            openFile(fileName);
        }
        
        protected override void checkEnableState()
        {
            this.Enabled = m_appPresenter != null;
        }

        private void openFile(string fileName)
        {
            // Projects other than FillerPilot send PDFs and images to their own loaders, while
            // FillerPilot loads every file through CreateDocumentFromFile.
            if (m_appPresenter.Project != ProjectType.FillerPilot)
            {
                string fileType = FolderPath.GetFileExtension(fileName);

                if (fileType == "pdf")
                {
                    m_appPresenter.CreateDocumentFromPDF(fileName);

                    return;
                }
                else if (Resource.IMAGEFILTER.Contains(fileType))
                {
                    GraphicsImage bgImage = new GraphicsImage(fileName);

                    m_appPresenter.CreateDocumentWithBackground( bgImage );

                    return;
                }
            }

            // Create a document from File
            m_appPresenter.CreateDocumentFromFile(fileName);
        }

        /// <summary>
        /// Asks the user for the file to open.
        /// </summary>
        /// <returns></returns>
        private string getFileToOpen(string filter)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            IPropertiesSettingsPresenter properties = m_appPresenter.Properties;
            
            string folderPath = properties.WorkingDirectory;

            // Once a folder has been picked or opened in this session, it takes precedence over
            // the saved working directory.
            if (FolderPath.DefaultFolderPath != FolderPath.CurrentFolderPath)
                folderPath = FolderPath.CurrentFolderPath;

            openFileDialog.InitialDirectory = folderPath;
            openFileDialog.Filter = filter;
            // The stored index selects an entry by position, so it points at the same place in the
            // list even when another project builds a different filter.
            openFileDialog.FilterIndex = properties.OpenDialogFilterIndex;

            DialogResult result = openFileDialog.ShowDialog();

            if (DialogResult.OK == result)
            {
                FolderPath.SetCurrentFolderPath(openFileDialog.FileName);
                properties.OpenDialogFilterIndex = openFileDialog.FilterIndex;

                string filterCheck = openFileDialog.Filter;
                // Removing the all-files entry means the extension has to appear in a real format
                // entry to pass, not just in the catch-all pattern.
                filterCheck = filterCheck.Replace(Resource.ALLFILES, "");
                string ext = FolderPath.GetFileExtension(openFileDialog.FileName);

                // Contains is a substring match on the remaining filter text. For example, a
                // chosen file whose extension is pdf passes when the PDFFILES entry is present.
                if (!filterCheck.Contains(ext))
                {
                    string errorMessage = String.Format(Resource.FORMATNOTSUPPORTED, ext);
                    DialogResult errorResult = MessageBox.Show(errorMessage, Resource.ERROR, MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning);

                    if (DialogResult.Cancel == errorResult)
                        return String.Empty;
                    else if (DialogResult.Retry == errorResult)
                        return getFileToOpen( filter ); 
                }


                return openFileDialog.FileName;
            }
            else if (DialogResult.Cancel == result)
            {
                m_appPresenter.ActivateView();
            }

            // Any result other than OK ends here with null, and only Cancel also brings the main
            // view back into focus.
            return null;
        }

        /// <summary>
        /// Example:
        ///   All Files|*.*|
        ///   CFP Files(*.cfp)|*.cfp|
        ///   PDF Pilot 4 Files(*.pdt)|*.pdt|
        /// </summary>
        /// <returns></returns>
        private string getFilter()
        {
            StringBuilder filterBuilder = new StringBuilder();

            // The all-files entry always comes first, so it is entry 1 in the dialog. Project
            // types not listed below get only that entry followed by a separator.
            filterBuilder.Append(Resource.ALLFILES);
            filterBuilder.Append("|");

            switch (m_appPresenter.Project)
            {
                // FormPilotPro and FormPilotHome share the same list.
                case ProjectType.FormPilotPro:
                case ProjectType.FormPilotHome:

                    filterBuilder.Append(Resource.FDCFPTFILES);
                    filterBuilder.Append("|");
                    filterBuilder.Append(Resource.IMAGEFILTER);
                    break;

                case ProjectType.FormPilotOffice:

                    filterBuilder.Append(Resource.CFPFILES);
                    filterBuilder.Append("|");
                    filterBuilder.Append(Resource.FDCFPTFILES);
                    filterBuilder.Append("|");
                    filterBuilder.Append(Resource.XMLPDTFILES);
                    filterBuilder.Append("|");
                    filterBuilder.Append(Resource.IMAGEFILTER);
                    break;

                case ProjectType.PDFMaker:

                    filterBuilder.Append(Resource.XMLPDTFILES);
                    filterBuilder.Append("|");
                    filterBuilder.Append(Resource.PDFFILES);
                    filterBuilder.Append("|");
                    filterBuilder.Append(Resource.IMAGEFILTER);
                    break;

                case ProjectType.FillerPilot:

                    filterBuilder.Append(Resource.CFPFILES);
                    filterBuilder.Append("|");
                    filterBuilder.Append(Resource.XMLPDTFILES);
                    break;

                case ProjectType.PDFFiller:

                    filterBuilder.Append(Resource.XMLPDTFILES);
                    filterBuilder.Append("|");
                    filterBuilder.Append(Resource.PDFFILES);
                    break;
            }

            return filterBuilder.ToString();
        }

    }//end class
}
