/*
 * Saves the user project to a .ppp file chosen in a Save dialog, passing the path to
 * MainAppPresenter.SaveUserProject. Instance returns one lazily created shared command. The
 * command is enabled only once AppPresenter is set. IsSaving wraps the save in a Yes/No prompt for
 * callers that need to know whether to go on.
 */
using System;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    public class SaveUserProjectCommand : Command
    {
        private static SaveUserProjectCommand uniqueInstance;
        protected MainAppPresenter m_appPresenter;

        public SaveUserProjectCommand()
            : base()
        {
        }

        public static SaveUserProjectCommand Instance()
        {
            if (uniqueInstance == null)
            {
                uniqueInstance = new SaveUserProjectCommand();
            }
            return uniqueInstance;
        }

        public MainAppPresenter AppPresenter
        {
            set
            {
                m_appPresenter = value;
            }
        }

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }
            saveChoice();
        }

        /// <summary>
        /// Returns false only when the user answers Yes and then cancels the file dialog; answering
        /// No clears the stored project path and returns true.
        /// </summary>
        public bool IsSaving()
        {
            if (DialogResult.Yes == MessageBox.Show(Properties.Resource.SAVEPROJECT,
                Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                if (!saveChoice())
                {
                    return false;
                }
                else
                    return true;
            }
            else
                m_appPresenter.Properties.ProjectPath = "";
            return true;
        }

        protected override void checkEnableState()
        {
            int enabled;
            {
                enabled = (m_appPresenter != null) ? 1 : 0;
            }
            this.Enabled = (enabled != 0);
        }

        private bool saveChoice()
        {
            string fileName = getFileNameToSave();
            if (String.IsNullOrEmpty(fileName))
            {
                return false;
            }
            m_appPresenter.SaveUserProject(fileName);            
            return true;
        }

        /// <summary>
        /// Stores the chosen path in ProjectPath as soon as the dialog is confirmed, before the
        /// project is written, and returns null on cancel.
        /// </summary>
        public string getFileNameToSave()
        {
            IPropertiesSettingsPresenter properties = m_appPresenter.Properties;
            SaveFileDialog dialog = new SaveFileDialog();
            string initialDirectory = properties.WorkingDirectory;
            dialog.InitialDirectory = initialDirectory;
            dialog.Filter = "PDF Pilot Project(*.ppp)|*.ppp";
            if (DialogResult.OK == dialog.ShowDialog())
            {
                FolderPath.SetCurrentFolderPath(dialog.FileName);
                properties.ProjectPath = dialog.FileName;
                return dialog.FileName;
            }

            return null;
        }
    }
}
