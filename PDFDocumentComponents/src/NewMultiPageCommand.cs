/*
 * Command that builds a new document from pages chosen in a MultiPageForm, which is given the list
 * of open document presenters. Each chosen page is cloned into the new document, and its text
 * blocks with carriage are passed to SetIsMirrorTextFieldForTextFieldsIfNeed. Page 0 is deleted
 * afterwards.
 */
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
    public class NewMultiPageCommand : Command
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
        public NewMultiPageCommand()
        {
        }
        #endregion
        public static NewMultiPageCommand Instance()
        {
            if (instance == null)
            {
                instance = new NewMultiPageCommand();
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
            MultiPageForm dlg = new MultiPageForm();
            dlg.Text = Resource.NEWMD_CAPTION_CREATE;
            dlg.DocumentPresentersList = m_appPresenter.DocumentPresentersList;
            if (System.Windows.Forms.DialogResult.OK == dlg.ShowDialog())
            {
                GraphicsDocument doc = m_appPresenter.CreateDocument();
                for (int i = 0; i < dlg.Pages.Count; i++)
                {
                    GraphicsPage page = GraphicsPage.MakePageClone(dlg.Pages[i]);
                    doc.AddPage(page);

                    // The scan follows AddPage, so the document already contains this page and all
                    // earlier cloned pages when each text field is checked.
                    for (int j = 0; j < page.ElementsCount; ++j)
                    {
                        UIElement element = page.GetElement(j);
                        if (element.Body is TextBlockWithCarriage)
                        {
                            doc.SetIsMirrorTextFieldForTextFieldsIfNeed(element.Body as TextBlockWithCarriage);
                        }
                    }
                }
                // Deleted after the loop: if CreateDocument's document held a page, it is that
                // page, not a clone, that is removed.
                doc.DeletePage(doc.GetPage(0));
                m_docPresenter.ProcessPages();
            }
        }
        #endregion

        protected override void checkEnableState()
        {
            Enabled = (null != m_appPresenter);
        }
        #region Members
        protected MainAppPresenter m_appPresenter;
        private static NewMultiPageCommand instance;
        #endregion
    }
}
