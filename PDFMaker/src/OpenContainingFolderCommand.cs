/*
 * Menu command that opens the folder holding the assigned GraphicsDocument's file in the Windows
 * shell. For a document with no file name it opens a temporary folder instead. It is enabled only
 * while a document is assigned.
 */
namespace PDFMaker
{
    using PDFDocumentComponents;
    using System.Diagnostics;

    class OpenContainingFolderCommand : Command
    {
        private GraphicsDocument m_document;

        public OpenContainingFolderCommand()
            : base()
        {
            checkEnableState();
        }

        public GraphicsDocument Document
        {
            set
            {
                // There is no equality check here. Any assignment, including null, just recomputes
                // Enabled.
                m_document = value;
                checkEnableState();
            }
        }

        public override void Execute(bool addToHistory)
        {
            Process p = new Process();
            p.StartInfo.FileName = "explorer";
            // The path is wrapped in quotes so a folder with spaces reaches explorer as one
            // argument.
            p.StartInfo.Arguments = "\"" + getPath() + "\"";
            p.Start();
            // Close releases this Process object's resources. It does not end the explorer window
            // that was started.
            p.Close();
        }

        public override void UnExecute()
        {
        }

        public override bool Reversible()
        {
            return false;
        }

        protected override void checkEnableState()
        {
            if (null == m_document)
            {
                Enabled = false;
            }
            else
                Enabled = true;
        }


        private string getPath()
        {
            string path;

            // A null FileName is treated as an unsaved document, so the temporary folder path is
            // used.
            if (null == m_document.FileName)
            {
                path = FolderPath.GetTempFolderPath();
            }
            else
            {
                string name;
                // Only the folder part is returned. The file name output is discarded.
                XmlUtilities.GetPathAndFileName(m_document.FileName, out path, out name);
            }

            return path;
        }
    }
}
