/*
 * Builds the Document menu, whose one top-level item holds the add-empty-page and
 * add-page-from-image entries. A single shared instance is handed out by Instance. Each time the
 * document is set to a different value, Update passes that document to both page commands, and the
 * menu items run those commands.
 */
using System.Windows.Forms;
using System.Collections.Generic;

using PDFMaker;
using PDFMaker.Properties;
using PDFDocumentComponents;

namespace PDFMaker
{
    class DocumentMenu : UIMenu
    {
        #region ** Fields

        private static DocumentMenu m_instance;

        private GraphicsDocument m_document;

        private AddNewEmptyPageCommand m_addNewEmptyPageCommand;
        private AddNewPageFromImageCommand m_addNewPageFromImageCommand;

        #endregion

        #region ** Construction

        public DocumentMenu()
            : base()
        {

        }

        #endregion

        #region ** Properties

        /// <summary>
        /// Setting the same document again is ignored. Otherwise Update pushes the new document
        /// into the commands.
        /// </summary>
        public GraphicsDocument Document
        {
            set
            {
                if (m_document == value) return;

                m_document = value;
                Update();
            }
        }

        #endregion

        #region ** Methods

        /// <summary>
        /// Creates the menu lazily on first call and returns that same object on every later call.
        /// </summary>
        public static DocumentMenu Instance()
        {
            if (null == m_instance)
            {
                m_instance = new DocumentMenu();
            }

            return m_instance;
        } //method

        /// <summary>
        /// Does nothing while m_items is still null, that is, before create has filled it. The
        /// document is then applied once the items exist and Update is called again.
        /// </summary>
        public override void Update()
        {
            if (null == m_items) return;

            setDocument();
        }

        /// <summary>
        /// Both commands must exist before create runs, because each menu item is built around one
        /// of them.
        /// </summary>
        protected override void createCommand()
        {
            m_addNewEmptyPageCommand = new AddNewEmptyPageCommand();
            m_addNewPageFromImageCommand = new AddNewPageFromImageCommand();
        } //method

        protected override void create()
        {
            List<ToolStripMenuItem> cellOfTable = new List<ToolStripMenuItem>();

            cellOfTable.Add(createDocumentToolStripMenuItem());

            m_items = cellOfTable.ToArray();
        } //method

        #endregion

        #region ** Local methods

        private void setDocument()
        {
            m_addNewEmptyPageCommand.Document = m_document;
            m_addNewPageFromImageCommand.Document = m_document;
        } //method

        /// <summary>
        /// The parent item carries the menu text. Its drop-down holds the two page commands in this
        /// order.
        /// </summary>
        private MyToolStripMenuItem createDocumentToolStripMenuItem()
        {
            MyToolStripMenuItem item = new MyToolStripMenuItem();

            item.DropDownItems.AddRange(new ToolStripItem [] {
                                            createAddNewEmptyPageToolStripMenuItem(),
                                            createAddNewPageFromImageToolStripMenuItem()
                                        });

            item.Text = Resource.DOC_MENU;

            return item;
        } //method

        private MyToolStripMenuItem createAddNewEmptyPageToolStripMenuItem()
        {
            MyToolStripMenuItem item =
                createMyToolStripMenuItem(Resource.ADDEMPTYPAGE_MENU, m_addNewEmptyPageCommand);
            return item;
        } //method

        private MyToolStripMenuItem createAddNewPageFromImageToolStripMenuItem()
        {
            MyToolStripMenuItem item =
                createMyToolStripMenuItem(Resource.ADDPAGEFROMIMAGE_MENU, m_addNewPageFromImageCommand);
            return item;
        } //method


        #endregion
    } //class
} //namespace
