/*
 * Command that opens the modal options dialog with the current project and the application's
 * settings presenter. Any changes are made by the dialog through that settings object. The command
 * itself records nothing and is enabled once a presenter is set.
 */
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Show options command.
    /// </summary>
    public class ShowOptionsCommand : Command
    {
        static ShowOptionsCommand m_instance;
        MainAppPresenter m_oAppPresenter;

        public ShowOptionsCommand() { }

        /// <summary>
        /// Get instance.
        /// </summary>
        public static ShowOptionsCommand Instance()
        {
            if (m_instance == null)
            {
                m_instance = new ShowOptionsCommand();
            }
            return m_instance;
        }

        public MainAppPresenter AppPresenter
        {
            set
            {
                m_oAppPresenter = value;
            }
        }

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }
            IPropertiesSettingsPresenter oSettings = m_oAppPresenter.Properties;
            OptionsDialog dlgOptions = new OptionsDialog();
            dlgOptions.Project = m_oAppPresenter.Project;
            dlgOptions.Properties = oSettings;
            // Modal call; the result is not checked and nothing goes to history.
            dlgOptions.ShowDialog();
        }

        protected override void checkEnableState()
        {
            Enabled = m_oAppPresenter != null;
        }
    }
}
