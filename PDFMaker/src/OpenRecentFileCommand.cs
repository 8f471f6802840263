/*
 * Opens a file from a recent-files list by handing its name to an inner OpenCommand, unless the
 * form already shows that file. The command is enabled only while a form is attached and the file
 * exists, rechecked whenever either changes.
 */
using PDFDocumentComponents;
using System.Windows.Forms;
using System.IO;

namespace PDFMaker
{
    class OpenRecentFileCommand : Command
    {
        OpenCommand m_openCommand = new OpenCommand();
        string m_fileName;
        MainForm m_form;

        public string FileName
        {
            set
            {
                m_fileName = value;
                checkEnableState();
            }
            get
            {
                return m_fileName;
            }
        }

        public MainForm Form
        {
            set
            {
                // Assigning the same form again skips passing it on and rechecking.
                if (m_form == value)
                    return;
                m_form = value;
                m_openCommand.Form = m_form;
                checkEnableState();
            }
        }

        public override void    Execute(bool addToHistory)
        {
            if (m_form != null && m_form.IsCurrentFile(m_fileName))
                return;
            if(m_openCommand.Enabled)
                m_openCommand.Execute(addToHistory, m_fileName);
        }

        public override void    UnExecute()
        {
        }

        public override bool    Reversible()
        {
            return false;
        }
        protected override void checkEnableState()
        {
            // File.Exists returns false for a null name, so the command stays disabled until
            // FileName is set.
            if (m_form != null && System.IO.File.Exists(m_fileName))
                Enabled = true;
            else
                Enabled = false;
        }
    }
}
