/*
 * Provides the context menu for a document tab, offering save, close and open-containing-folder.
 * The Form setter subscribes to the form's OnDocumentChanged, so every document switch reruns
 * Update. Update gives the form to save and close, and gives the form's current document to save
 * and open-folder. Unlike the element menus, it builds its item list directly in create rather
 * than from general and special parts.
 */
using System.Windows.Forms;
using PDFMaker.Properties;
using PDFDocumentComponents;

namespace PDFMaker
{
    class TabDocumentContextMenu:UIContextMenu
    {
        #region instance

        static TabDocumentContextMenu m_instance = null;

        /// <summary>
        /// The constructor is protected, so the instance comes from Instance.
        /// </summary>
        protected TabDocumentContextMenu()
        {
        }

        #endregion

        #region property

        public MainForm Form
        {
            set 
            {
                // Returning early on the same form prevents subscribing the handler twice.
                // Otherwise, the old form is unsubscribed before the new one is hooked.
                if (m_form == value ) return;
                if (null != m_form)
                {
                    m_form.OnDocumentChanged -= m_form_OnDocumentChanged;
                }
                m_form = value; 
                if (null != m_form)
                {
                    m_form.OnDocumentChanged += m_form_OnDocumentChanged;
                }
                
                // Also runs when the value is null, so the commands are cleared when the form is
                // removed.
                Update();
            }
        }

        public static TabDocumentContextMenu Instance()
        {
            if (null == m_instance) 
            {
                m_instance = new TabDocumentContextMenu();
            }
            return m_instance;
        }

        #endregion // property

        #region override from base class

        public override void Update()
        {
            // Until create has filled m_items, changes to the form and document are not passed on
            // to the commands.
            if (null == m_items) return;
            
            setForm();
            setDocument();
        }
        protected override void createCommand()
        {
            // Builds only these three commands, which the items in create are built around.
            m_closeCommand = new CloseCommand();
            m_saveCommand = new SaveCommand();
            m_openContainingFolderCommand = new OpenContainingFolderCommand();
        }

        protected override void create()
        {
            ToolStripItem[] items = 
            {
                createSaveToolStripMenuItem(),
                createCloseToolStripMenuItem(),
                createToolStripSeparator(),
                createOpenContainingFolderToolStripMenuItem()
            };

            m_items = items;
        }

        #endregion // override from base class

        #region createItem

        MyToolStripMenuItem createSaveToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.SAVE, "save.png", m_saveCommand);
            return item;
        }
        MyToolStripMenuItem createCloseToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.CLOSE_MENU, m_closeCommand);
            return item;
        }

        MyToolStripMenuItem createOpenContainingFolderToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.OPENCONTAININGFOLDER, m_openContainingFolderCommand);
            return item;
        }
        #endregion // createItem

        #region update

        void setForm()
        {
            m_saveCommand.Form = m_form;
            m_closeCommand.Form = m_form;
        }

        void setDocument()
        {
            GraphicsDocument document = null;
            // Both the form and its DocumentView are checked, and the document stays null if
            // either is missing.
            if (null != m_form && null != m_form.DocumentView)
            {
                document = m_form.DocumentView.Document;
            }
            m_saveCommand.Document = document;
            m_openContainingFolderCommand.Document = document;
        }

        void m_form_OnDocumentChanged(object sender, System.EventArgs e)
        {
            // Re-targets save and open-folder at whatever document the form now shows.
            Update();
        }
        #endregion // update

        #region field

        MainForm m_form = null;
        CloseCommand m_closeCommand = null;
        SaveCommand m_saveCommand = null;
        OpenContainingFolderCommand m_openContainingFolderCommand = null;

        #endregion // field


    }
}
