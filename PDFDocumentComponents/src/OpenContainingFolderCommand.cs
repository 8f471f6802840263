/*
 * Opens Windows Explorer on the folder that holds the current document, or on the temp folder when
 * the document has no file name yet. The document comes from m_docPresenter, which is inherited
 * from Command. The command is enabled only when both that presenter and its document exist.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace PDFDocumentComponents
{
    public class OpenContainingFolderCommand : Command
    {
        private static OpenContainingFolderCommand _Instance;

        public OpenContainingFolderCommand()
            : base()
        {

        }

        public static OpenContainingFolderCommand Instance()
        {
            if (_Instance == null)
                _Instance = new OpenContainingFolderCommand();

            return _Instance;
        }

        /// <summary>
        /// Call to execute
        /// </summary>
        /// <param name="addToHistory"></param>
        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
                return;

            using (Process proc = new Process())
            {
                proc.StartInfo.FileName = "explorer";
                // The path is wrapped in quotes so that folders whose names contain spaces reach
                // Explorer as a single argument.
                proc.StartInfo.Arguments = "\"" + getContainingFolderPath() + "\"";
                proc.Start();
                // Close releases this component's handle on the process; the Explorer window keeps
                // running.
                proc.Close();
            }
        }

        protected override void checkEnableState()
        {
            this.Enabled = m_docPresenter != null
                    && m_docPresenter.Document != null;
        }

        /// <summary>
        /// Gets the current file folder path
        /// </summary>
        /// <returns>String folder path</returns>
        private string getContainingFolderPath()
        {
            GraphicsDocument document = m_docPresenter.Document;
            string folder = "";

            // Only a null file name selects the temp folder; any other value goes through
            // GetPathAndFileName, which returns just the folder part.
            if (null == document.FileName)
                folder = FolderPath.GetTempFolderPath();
            else
            {
                string fileName;
                XmlUtilities.GetPathAndFileName(document.FileName, out folder, out fileName);
            }

            return folder;
        }

    }// end class
}// end namespace
