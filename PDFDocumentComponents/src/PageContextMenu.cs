/*
 * Builds one shared right-click menu for a page and keeps its commands aimed at the current
 * document and page. Which entries the menu gets depends on the project type the presenter
 * reports. The delete entries take their command objects from fields, so createCommand has to run
 * before create. Update copies the document presenter and the page into each command, and
 * assigning a different Page triggers it.
 */
using System.Windows.Forms;
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
    public class PageContextMenu : UIContextMenu 
    {
        /// <summary>
        /// Holds the single menu returned by Instance; it is null until the first call.
        /// </summary>
        private static PageContextMenu s_contextMenu = null;
        private GraphicsPage m_page = null;
        private AddDeletePageCommandBase m_deletePageCommand = null;
        private AddDeleteItemCommandBase m_deleteItemCommand = null;

        protected PageContextMenu( MainAppPresenter appPresenter ) : base(appPresenter)
        {
        }

        public GraphicsPage Page
        {
            set
            {
                // Assigning the same page again skips Update, so the commands keep their current
                // values.
                if ( m_page == value )
                {
                    return;
                }

                m_page = value;
                this.Update();
            }
        }

        /// <summary>
        /// Only the presenter passed on the first call is used; later calls return the existing
        /// menu and ignore their argument.
        /// </summary>
        public static PageContextMenu Instance( MainAppPresenter appPresenter )
        {
            if ( s_contextMenu == null )
            {
                s_contextMenu = new PageContextMenu( appPresenter );
            }

            return s_contextMenu;
        }

        public override void Update()
        {
            // Until create has filled m_items there are no entries to serve, so Update leaves the
            // commands untouched.
            if ( m_items == null )
            {
                return;
            }

            updateCommand();
            updateCommandParam();
        }

        /// <summary>
        /// The delete items built in create are given these objects, so if this ran after create
        /// those items would hold null commands.
        /// </summary>
        protected override void createCommand()
        {
            m_deletePageCommand = new AddDeletePageCommandBase( AddDeletePageCommandType.DeletePage );
            m_deleteItemCommand = new AddDeleteItemCommandBase( AddDeleteItemCommandType.DeleteBackground );
        }

        protected override void create()
        {
            ToolStripItem[] items = createToolStripItems();
            m_items = items;
        }

        private ToolStripItem[] createToolStripItems()
        {
            // FormPilotHome gets back color, delete background, a separator and paste; PDFFiller
            // and FillerPilot get only paste; any other project gets those four plus delete page.
            if (m_appPresenter.Project == ProjectType.FormPilotHome)
            {
                return createFormPilotHomeItems();
            }
            else if (m_appPresenter.Project == ProjectType.PDFFiller || m_appPresenter.Project == ProjectType.FillerPilot)
            {
                return createPDFFillerItems();
            }

            return createPDFCreatorItems();
        }

        private ToolStripItem[] createFormPilotHomeItems()
        {
            ToolStripItem[] items = new ToolStripItem[] { createBackColorItem(), createDeleteBackgroundItem(), createToolStripSeparator(), createPastePageItem() };
            return items;
        }

        private ToolStripItem[] createPDFCreatorItems()
        {
            ToolStripItem[] items = new ToolStripItem[] { createBackColorItem(), createDeleteBackgroundItem(), createToolStripSeparator(), createPastePageItem(), createDeletePageItem() };
            return items;
        }

        private ToolStripItem[] createPDFFillerItems()
        {
            ToolStripItem[] items = new ToolStripItem[]{createPastePageItem()};
            return items;
        }

        private MyToolStripMenuItem createBackColorItem()
        {
            MyToolStripMenuItem backColorItem = createMyToolStripMenuItem(Resource.BACKCOLOR, "fill_color.png", ChangeBackColorCommand.Instance());
            return backColorItem;
        }

        private MyToolStripMenuItem createDeleteBackgroundItem()
        {
            MyToolStripMenuItem deleteBackgroundItem = createMyToolStripMenuItem(Resource.DELETEBACKGROUND, "delete.png", m_deleteItemCommand);
            return deleteBackgroundItem;
        }

        private MyToolStripMenuItem createPastePageItem()
        {
            MyToolStripMenuItem pastePageItem = createMyToolStripMenuItem(Resource.PASTEPAGE, "paste.png", PasteCommand.Instance());
            return pastePageItem;
        }

        private MyToolStripMenuItem createDeletePageItem()
        {
            MyToolStripMenuItem deletePageItem = createMyToolStripMenuItem(Resource.DELETEPAGE, "delete.png", m_deletePageCommand);
            return deletePageItem;
        }

        private void updateCommand()
        {
            // The commands are reassigned on every Update so each one acts on the document
            // presenter that is current at that moment.
            ChangeBackColorCommand.Instance().DocumentPresenter = m_docPresenter;
            PasteCommand.Instance().DocumentPresenter = m_docPresenter;
            m_deletePageCommand.DocumentPresenter = m_docPresenter;
            m_deleteItemCommand.DocumentPresenter = m_docPresenter;
        }

        private void updateCommandParam()
        {
            // PasteCommand is not given the page; it only receives the document presenter in
            // updateCommand.
            ChangeBackColorCommand.Instance().Page = m_page;
            m_deletePageCommand.Page = m_page;
            m_deleteItemCommand.Page = m_page;
        }
    }
}
