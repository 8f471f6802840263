/*
 * Opens an XML document in a new document on the form that it inherits from CloseCommand. The
 * parameterless Execute asks the user to choose a file, starting in an Examples folder.
 * Execute(string) opens a given path directly. Both record the file's folder through FolderPath,
 * then call AddNewDocument before CreateDocumentFromFile. The inherited save prompt is never run.
 */
using System;
using System.Windows.Forms;
using PDFDocumentComponents;

namespace PDFMaker
{
    class OpenExamplesCommand : CloseCommand
    {
        // Command interface implementation
        public override void Execute(bool addToHistory)
        {
            string fileName = getFileNameToOpen();
            // A cancelled dialog returns null, and nothing is opened.
            if (String.IsNullOrEmpty(fileName)) return;

            m_form.AddNewDocument();
            m_form.CreateDocumentFromFile(fileName);
        }

        // service
        public void Execute(string fileName)
        {
            FolderPath.SetCurrentFolderPath(fileName);
            m_form.AddNewDocument();
            m_form.CreateDocumentFromFile(fileName);
        }
        private string getFileNameToOpen()
        {
            OpenFileDialog dlg = new OpenFileDialog();

            try
            {
                // Points at an Examples folder under the user's Personal folder; if building that
                // path throws, the dialog starts in the last used folder instead.
                string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\PDF Maker Pilot\\Examples";
                dlg.InitialDirectory = path;
            }
            catch
            {
                dlg.InitialDirectory = FolderPath.CurrentFolderPath;
            }
            dlg.Filter = PDFMaker.Properties.Resource.XMLFILES;
            if (DialogResult.OK == dlg.ShowDialog())
            {
                // The chosen file's folder is remembered before the path is returned.
                FolderPath.SetCurrentFolderPath(dlg.FileName);
                return dlg.FileName;
            }
            else return null;
        }
    }
}
