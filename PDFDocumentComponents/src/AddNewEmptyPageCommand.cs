/*
 * Adds a blank page to the current presenter's document through one shared lazily created
 * instance. The page is created at the screen's horizontal DPI and inserted through an
 * AddDeletePageCommandBase of type AddPage, not directly.
 */
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    public class AddNewEmptyPageCommand : Command
	{
        private static AddNewEmptyPageCommand s_instance;
        public AddNewEmptyPageCommand()
		{
		}
        public static AddNewEmptyPageCommand Instance()
		{
			if (AddNewEmptyPageCommand.s_instance == null)
			{
                AddNewEmptyPageCommand.s_instance = new AddNewEmptyPageCommand();
			}
            return AddNewEmptyPageCommand.s_instance;
		}

        public override void Execute(bool addToHistory)
		{
            if (!canContinue())
			{
				return;
			}
            // A throwaway UserControl's Graphics supplies the display's horizontal DPI, which is
            // passed as the first argument to CreatePage.
            int num = (int)new UserControl().CreateGraphics().DpiX;
			GraphicsPage graphicsPage = m_docPresenter.Document.CreatePage(num, 0, 0, false) as GraphicsPage;
            // addToHistory is not consulted; the insertion is always delegated to the page
            // command, which is given this command's presenter.
            AddDeletePageCommandBase addDeletePageCommandBase = new AddDeletePageCommandBase(AddDeletePageCommandType.AddPage);
            addDeletePageCommandBase.DocumentPresenter = m_docPresenter;
            addDeletePageCommandBase.Page = graphicsPage;
            addDeletePageCommandBase.Execute();
		}

        /// <summary>
        /// Enabled whenever a presenter with a loaded document is set.
        /// </summary>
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
    }
}
