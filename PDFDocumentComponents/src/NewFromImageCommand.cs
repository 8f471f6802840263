/*
 * Command that creates a document from an image file chosen through FolderPath.GetImageFileName.
 * Outside a FormPilotHome project, an image with more than one page opens a MultiPageForm, and the
 * pages picked there are cloned into a new document. Otherwise the whole image becomes the
 * background of a new document. The command is enabled once AppPresenter is set.
 */
using System.IO;
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
    public class NewFromImageCommand : Command
    {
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
        public NewFromImageCommand()
        {
        }
        #endregion
        public static NewFromImageCommand Instance()
        {
            if (instance == null)
            {
                instance = new NewFromImageCommand();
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
            string imageFileName = FolderPath.GetImageFileName();
            // Any name that is not an existing file, including null or empty, ends the command
            // here.
            if (!File.Exists(imageFileName))
            {
                return;
            }
            if (m_appPresenter.Project != ProjectType.FormPilotHome && MultiPageForm.GetPageNumber(imageFileName) > 1)
            {
                MultiPageForm dlg = new MultiPageForm();
                dlg.MultiImage = true;
                dlg.ImageFileName = imageFileName;
                dlg.Text = Resource.NEWMD_CAPTION_CREATE;
                if (System.Windows.Forms.DialogResult.OK == dlg.ShowDialog())
                {
                    GraphicsDocument doc = m_appPresenter.CreateDocument();
                    for (int i = 0; i < dlg.Pages.Count; i++)
                    {
                        GraphicsPage page = GraphicsPage.MakePageClone(dlg.Pages[i]);
                        doc.AddPage(page);
                    }
                    // Page 0 is deleted only after the clones are appended; if the new document
                    // already held a page, that page is the one removed.
                    doc.DeletePage(doc.GetPage(0));
                    m_docPresenter.ProcessPages();
                }
            }
            else
            {
                GraphicsImage background = new GraphicsImage(imageFileName);
                m_appPresenter.CreateDocumentWithBackground(background);
            }
        }
        #endregion

        protected override void checkEnableState()
        {
            Enabled = (null != m_appPresenter);
        }
        #region Members
        protected MainAppPresenter m_appPresenter;
        private static NewFromImageCommand instance;
        #endregion
    }
}
