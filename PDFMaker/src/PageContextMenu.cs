/*
 * Provides the right-click menu for a page, with cut, copy, paste and delete entries. A single
 * shared instance is reached through Instance. Assigning Page triggers Update, which hands the
 * page's document and the page itself to the commands. createCommand must run before create,
 * because create binds the command fields to the menu items. Cut and delete get both page and
 * document, copy gets only the page, and paste gets only the document.
 */
using PDFDocumentComponents;

namespace PDFMaker
{
    /// <summary>
    /// Класс реализует контекстное меню для страницы.
    /// </summary>
    class PageContextMenu : UIContextMenu
    {
        #region fields

        /// <summary>
        /// Shared instance created on the first call to Instance; the protected constructor keeps
        /// code outside this class and its subclasses from making others.
        /// </summary>
        private static PageContextMenu m_instance = null;

        /// <summary>
        /// Page the menu currently acts on; null leaves every command with a null page and
        /// document.
        /// </summary>
        private GraphicsPage m_page = null;
        
        private CutPageCommand m_cutPageCommand = null;
        private CopyPageCommand m_copyPageCommand = null;
        private PasteCommand m_pasteCommand = null;
        private DeletePageCommand m_deletePageCommand = null;

        #region constructors

        protected PageContextMenu()
        {

        }

        #endregion

        /// <summary>
        /// Свойство содержит страницу элемент.
        /// </summary>
        public GraphicsPage Page
        { 
            set
            {
                // Assigning the same page again is skipped and does not refresh the commands.
                if (m_page == value) return;
                m_page = value;
                Update();
            }
        }

        /// <summary>
        /// Предоставить объект.
        /// </summary>
        /// <returns>Объект.</returns>
        public static PageContextMenu Instance()
        {
            if (null == m_instance)
            {
                m_instance = new PageContextMenu();
            }
            return m_instance;
        }

        /// <summary>
        /// Обновить меню.
        /// </summary>
        public override void Update()
        {
            // Nothing to refresh until create has built the items.
            if (null == m_items) return;
            setDocument();
            setPage();
        }
        /// <summary>
        /// Создание команд.
        /// </summary>
        protected override void createCommand()
        {
            m_cutPageCommand = new CutPageCommand();
            m_copyPageCommand = new CopyPageCommand();
            m_pasteCommand = new PasteCommand();
            m_deletePageCommand = new DeletePageCommand();
        }
        protected override void create()
        {
            m_items = new System.Windows.Forms.ToolStripItem[] 
                    { 
                        createCutToolStripMenuItem(),
                        createCopyToolStripMenuItem(),
                        createPasteToolStripMenuItem(),
                        createDeleteToolStripMenuItem()
                    };
        }
                        
        #region methods
        private MyToolStripMenuItem createCutToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Properties.Resource.CUTPAGE, @"cut.png", m_cutPageCommand);
            return item;
        }
        private MyToolStripMenuItem createCopyToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Properties.Resource.COPYPAGE, @"copy.png", m_copyPageCommand);
            return item;
        }
        private MyToolStripMenuItem createPasteToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Properties.Resource.PASTEPAGE, @"paste.png", m_pasteCommand);
            return item;
        }
        private MyToolStripMenuItem createDeleteToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Properties.Resource.DELETEPAGE, @"delete.png", m_deletePageCommand);
            return item;
        }
        private void setDocument()
        {
            GraphicsDocument document = null;
            if(null != m_page)
            {
                // as yields null when the page's document is not a GraphicsDocument, and the
                // commands then receive null.
                document = m_page.Document as GraphicsDocument;
            }
            m_cutPageCommand.Document = document;
            // Paste gets only the document; it finds its target through the document's view and
            // its selected page view rather than through Page.
            m_pasteCommand.Document = document;
            m_deletePageCommand.Document = document;
        }
        private void setPage()
        {
            m_cutPageCommand.Page = m_page;
            m_copyPageCommand.Page = m_page;
            m_deletePageCommand.Page = m_page;
        }
        #endregion

       #endregion
    }
}
