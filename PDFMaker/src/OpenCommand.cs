/*
 * Lets the user pick a file and loads it into a newly added document of the form. Files whose
 * extension is "pdt" are loaded through CreateDocumentFromPDT, and any other file through
 * CreateDocumentFromFile. The second Execute overload skips the dialog, records the given file's
 * folder and always loads through CreateDocumentFromFile. m_form comes from the inherited
 * CloseCommand.
 */
using System.Windows.Forms;

using PDFMaker.Properties;
using PDFDocumentComponents;

namespace PDFMaker
{
    /// <summary>
    /// Класс реализует команду "открыть документ".
    /// </summary>
    class OpenCommand : CloseCommand
    {
        /// <summary>
        /// Выполнить команду.
        /// </summary>
        /// <param name="addToHistory">true - добавить в историю.</param>
        public override void Execute(bool addToHistory = true)
        {
            string filename = getFileNameToOpen();
            // A cancelled dialog yields null, so no empty document is added.
            if (string.IsNullOrEmpty(filename)) return;
            m_form.AddNewDocument();
            if (FolderPath.GetFileExtension(filename) == "pdt")
            {
                m_form.CreateDocumentFromPDT(filename);
            }
            else
            { 
                m_form.CreateDocumentFromFile(filename);
            }
        }
        public void Execute(bool addToHistory, string fileName)
        {
            FolderPath.SetCurrentFolderPath(fileName);
            m_form.AddNewDocument();
            m_form.CreateDocumentFromFile(fileName);
        }
        /// <summary>
        /// Предоставить имя файла для открытия.
        /// </summary>
        /// <returns>Имя файла.</returns>
        private string getFileNameToOpen()
        {
            OpenFileDialog openFile = new OpenFileDialog();
            string inidir = Settings.Default.WorkingDirectory;
            // Starts in the working directory from settings unless the current folder has moved
            // away from the default one.
            if (FolderPath.DefaultFolderPath != FolderPath.CurrentFolderPath)
            {
                inidir = FolderPath.CurrentFolderPath;
            }
            openFile.InitialDirectory = inidir;
            openFile.Filter = Resource.XMLPDTFILES;
            if (DialogResult.OK == openFile.ShowDialog())
            {
                // Remembers the chosen folder so the next dialog opens there.
                FolderPath.SetCurrentFolderPath(openFile.FileName);
                return openFile.FileName;
            }
            else
                return null;
        }
    }
}
