/*
 * Lets the user pick an image file and turns it into new pages. A file with more than one page
 * opens MultiPageForm so the user chooses pages, and each one is cloned and inserted. A
 * single-page image becomes the background of a blank page created at screen DPI. Every insertion
 * goes through On, which wraps an AddDeletePageCommandBase of type AddPage.
 */
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    public class AddNewPageFromImageCommand : Command
    {
        private static AddNewPageFromImageCommand s_instance;
        public AddNewPageFromImageCommand()
        {
        }
        public static AddNewPageFromImageCommand Instance()
        {
            if (AddNewPageFromImageCommand.s_instance == null)
            {
                AddNewPageFromImageCommand.s_instance = new AddNewPageFromImageCommand();
            }
            return AddNewPageFromImageCommand.s_instance;
        }

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
			{
				return;
			}
			string imageFileName = FolderPath.GetImageFileName();
            // A missing or empty path ends the command without changes.
            if (!File.Exists(imageFileName))
			{
				return;
			}
            if (MultiPageForm.GetPageNumber(imageFileName) > 1)
			{
				MultiPageForm multiPageForm = new MultiPageForm();
				multiPageForm.MultiImage = true;
				multiPageForm.ImageFileName = imageFileName;
                multiPageForm.Text = Properties.Resource.NEWMD_CAPTION_ADD;
                // Closing the page dialog without OK adds nothing; on OK the pages are cloned and
                // inserted in the order the dialog lists them.
                if (DialogResult.OK == multiPageForm.ShowDialog())
				{
					for (int i = 0; i < multiPageForm.Pages.Count; i++)
					{
						GraphicsPage page = GraphicsPage.MakePageClone(multiPageForm.Pages[i]);
                        On(page);
					}
					return;
				}
			}
			else
			{
				GraphicsImage background = new GraphicsImage(imageFileName);
                int num = (int)new UserControl().CreateGraphics().DpiX;
				GraphicsPage graphicsPage = m_docPresenter.Document.CreatePage(num, 0, 0, false) as GraphicsPage;
				// The image is placed at the origin as the page's background rather than as a page
				// element.
				graphicsPage.Background = new UIElement(background, PointF.Empty);
                On(graphicsPage);
			}
		}
        protected override void checkEnableState()
        {
            int enabled;
            if (m_docPresenter == null || m_docPresenter.Document == null)
            {
                enabled = 0;
            }
            else
            {
                enabled = 1;
            }
            Enabled = (enabled != 0);
        }
        /// <summary>
        /// Each page gets its own AddDeletePageCommandBase, so a multi-page import runs one page
        /// command per page.
        /// </summary>
        private void On(GraphicsPage page)
		{
			AddDeletePageCommandBase addDeletePageCommandBase = new AddDeletePageCommandBase(AddDeletePageCommandType.AddPage);
			addDeletePageCommandBase.DocumentPresenter = m_docPresenter;
			addDeletePageCommandBase.Page = page;
			addDeletePageCommandBase.Execute();
		}
	}
}
