/*
 * Scans one page and hands the image to the main presenter as the background of a new document.
 * Execute first checks canContinue, then asks a new Scanner for the page, wraps the image in
 * GraphicsImage and passes it to CreateDocumentWithBackground. An IOException from scanning is
 * shown as a warning, and the command then stops. The command is enabled once a presenter has been
 * set through AppPresenter. Instance hands out one shared object that is created on the first
 * call. The addToHistory argument is not used, so a scan adds nothing to undo.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PDFDocumentComponents.Properties;
using Scanning;

namespace PDFDocumentComponents
{
    /// <summary>
    /// File ▸ Acquire: scans a page and makes a new document with the scanned image as its
    /// background.
    /// </summary>
    public class AcquireCommand : Command
    {
        #region Members
        protected MainAppPresenter m_appPresenter;
        private static AcquireCommand instance;
        #endregion

        #region Properties
        public MainAppPresenter AppPresenter
        {
            set
            {
                m_appPresenter = value;
            }
        }
        #endregion

        #region Constructors
        public AcquireCommand()
        {
        }
        #endregion

        public static AcquireCommand Instance()
        {
            if (instance == null)
            {
                instance = new AcquireCommand();
            }
            return instance;
        }

        #region Overrides
        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }
            Image page;
            try
            {
                page = new Scanner().AcquirePage();
            }
            catch (IOException ex)
            {
                // No scanner, no page in it or an unreadable page: nothing is created.
                MessageBox.Show(ex.Message, Resource.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            m_appPresenter.CreateDocumentWithBackground(new GraphicsImage(page));
        }

        protected override void checkEnableState()
        {
            // Without a presenter there is nothing to pass the scanned page to, so the command
            // stays disabled.
            Enabled = (null != m_appPresenter);
        }
        #endregion
    }
}
