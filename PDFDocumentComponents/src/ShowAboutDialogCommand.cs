/*
 * Command that opens a modal About dialog. The dialog shows the application's about image and
 * program text, both taken from the MainAppPresenter assigned through AppPresenter. The command is
 * enabled only once a presenter has been set.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Show about form.
    /// </summary>
    public class ShowAboutDialogCommand : Command
    {
        static ShowAboutDialogCommand m_instance;
        MainAppPresenter m_oAppPresenter;     //Application presenter.

        /// <summary>
        /// Constructor.
        /// </summary>
        public ShowAboutDialogCommand()
        {
        }

        /// <summary>
        /// Get instance.
        /// </summary>
        public static ShowAboutDialogCommand Instance()
        {
            // Creates the shared instance on first call; the public constructor can still make
            // separate ones.
            if (m_instance == null)
            {
                m_instance = new ShowAboutDialogCommand();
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
            Bitmap imgAb = m_oAppPresenter.Properties.ImageAbout;
            AboutDialog dlgAb = new AboutDialog(imgAb);
            dlgAb.AboutProgram = m_oAppPresenter.AboutProgram;
            // Modal call: Execute returns when the dialog closes, and addToHistory is ignored.
            dlgAb.ShowDialog();
        }

        protected override void checkEnableState()
        {
            Enabled = m_oAppPresenter != null;
        }
    }
}
