/*
 * Serves as the base context menu for a page element, and as the menu for elements with no more
 * specific type. create joins generalCreate's cut, copy, paste, delete, freeze and layer items
 * with whatever a subclass returns from specialCreate. The Page and UIElement setters store a new
 * value and call the virtual Update. Update gives the clipboard commands the document of m_page,
 * the layering commands the element's own page, and the naming, freeze and layering commands the
 * element. Subclasses extend createCommand and Update by calling these versions first.
 */
using PDFDocumentComponents;
using PDFMaker.Properties;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PDFMaker
{
    class UIElementContextMenu: UIContextMenu
    {
        #region instance

        static UIElementContextMenu m_instance = null;

        protected UIElementContextMenu()
        {
        }

        #endregion

        #region property

        /// <summary>
        /// The setter is write-only and keeps the value in m_database, which derived classes can
        /// reach.
        /// </summary>
        public Database Database
        {
            set { m_database = value; }
        }

        public GraphicsPage Page
        {
            set 
            {
                // The same page causes no refresh. A new page changes only the document given to
                // cut, copy, paste and delete.
                if (m_page == value) return;
                m_page = value;
                
                Update();
            }
        }

        public virtual UIElement UIElement
        {
            get { return m_element; }
            // This is virtual so subclasses can check the body type before the value is stored
            // here. An unchanged element skips the refresh.
            set 
            {
                if (m_element == value) return;
                m_element = value;
                
                Update();
            }
        }

        public static UIElementContextMenu Instance()
        {
            if (null == m_instance) 
            {
                m_instance = new UIElementContextMenu();
            }
            return m_instance;
        }

        #endregion // property

        #region override from base class

        public override void Update()
        {
            // If the setters run before the items exist, they store their values without touching
            // the commands.
            if (null == m_items) return;
            
            setDocument();
            setPage();
            setElement();
        }

        protected override void createCommand()
        {
            m_changeNameCommand = new ChangeNameCommand();
            m_freezeElementCommand = new FreezeElementCommand();
            m_toFrontElementCommand = new ToFrontElementCommand();
            m_forwardElementCommand = new ForwardElementCommand();
            m_toBackElementCommand = new ToBackElementCommand();
            m_backwardElementCommand = new BackwardElementCommand();
            m_cutCommand = new CutCommand();
            m_copyCommand = new CopyCommand();
            m_pasteCommand = new PasteCommand();
            m_deleteCommand = new DeleteCommand();
        }

        protected override void create()
        {
            // General items always come first. For example, a radio-button menu is the seven
            // general entries followed by separator, check, group name and colour.
            ToolStripItem[] gi = generalCreate();
            ToolStripItem[] si = specialCreate();
      
            List<ToolStripItem> lis = new List<ToolStripItem>();

            lis.AddRange(gi);
            lis.AddRange(si);

            m_items = lis.ToArray();
        }
        #endregion // override from base class

        #region create
        protected ToolStripItem[] generalCreate()
        {
            ToolStripItem[] items =
            {
                createCutToolStripMenuItem(),
                createCopyToolStripMenuItem(),
                createPasteToolStripMenuItem(),
                createDeleteToolStripMenuItem(),
                createToolStripSeparator(),
                createFreezeToolStripMenuItem(),
                createLayerToolStripMenuItem()
            };

            return items;
        }

        protected virtual ToolStripItem[] specialCreate()
        {
            // Empty by default, so a plain element menu ends with the layer submenu.
            ToolStripItem[] items = { };

            return items;
        }

        void setElement()
        {
            // Only these six commands take the element. The clipboard commands receive only a
            // document.
            m_changeNameCommand.Element = m_element;
            m_freezeElementCommand.Element = m_element;
            m_toFrontElementCommand.Element = m_element;
            m_forwardElementCommand.Element = m_element;
            m_toBackElementCommand.Element = m_element;
            m_backwardElementCommand.Element = m_element;
        }

        void setPage()
        {
            GraphicsPage page = null;
            if (null != m_element)
            {
                // The page comes from the element's body rather than from m_page. It is null if it
                // is not a GraphicsPage, and only the four layering commands use it.
                page = m_element.Body.Page as GraphicsPage;
            }

            m_toFrontElementCommand.Page = page;
            m_forwardElementCommand.Page = page;
            m_toBackElementCommand.Page = page;
            m_backwardElementCommand.Page = page;
        }

        void setDocument()
        {
            GraphicsDocument document = null;
            // The document is taken from m_page, so cut, copy, paste and delete follow the Page
            // setter rather than the element.
            if (null != m_page)
            {
                document = m_page.Document as GraphicsDocument;
            }

            m_cutCommand.Document = document;
            m_copyCommand.Document = document;
            m_pasteCommand.Document = document;
            m_deleteCommand.Document = document;
        }
        #endregion // create

        #region createItem

        MyToolStripMenuItem createChangeNameToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.FIELDNAME, m_changeNameCommand);
            return item;
        }

        /// <summary>
        /// Holds the freeze item so the CheckedChanged handler can change its text. It refers to
        /// the item from the most recent createFreezeToolStripMenuItem call.
        /// </summary>
        MyToolStripMenuItem m_freezeToolStripMenuItem;

        MyToolStripMenuItem createFreezeToolStripMenuItem()
        {

            string text = getTextFreeze();

            m_freezeToolStripMenuItem = createMyToolStripMenuItem(text, "fix.png", m_freezeElementCommand);            
            // From this point the item's text follows the command's Checked state whenever it
            // changes.
            m_freezeElementCommand.CheckedChanged += m_freezeElementCommand_CheckedChanged;
            return m_freezeToolStripMenuItem;
        }

        void m_freezeElementCommand_CheckedChanged(object sender, System.EventArgs e)
        {
            string text = getTextFreeze();
            
            setTextMyToolStripMenuItem(m_freezeToolStripMenuItem, text);
        }

        string getTextFreeze()
        {
            // The label names the reverse of the current state: UNFREEZE when Checked is true, and
            // FREEZE otherwise.
            if (m_freezeElementCommand.Checked)
            {
                return Resource.UNFREEZE;
            }
            else
            {
                return Resource.FREEZE;
            }
        }
        
        MyToolStripMenuItem createLayerToolStripMenuItem()
        {
            MyToolStripMenuItem item = new MyToolStripMenuItem();

            ToolStripItemCollection items = item.DropDownItems;
            items.AddRange(new ToolStripItem[]
                {
                    createToBackToolStripMenuItem(),
                    createBackwardToolStripMenuItem(),
                    createToFrontToolStripMenuItem(),
                    createForwardToolStripMenuItem()
                });

            // The parent item only carries the text and the submenu, in the order to back,
            // backward, to front, forward, and it is given no command.
            item.Text = Resource.LAYER;

            return item;
        }

        MyToolStripMenuItem createToFrontToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.BRINGFRONT, "bring_to_front.png", m_toFrontElementCommand);
            return item;
        }

        MyToolStripMenuItem createForwardToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.BRINGFORWARD, "bring_forward.png", m_forwardElementCommand);
            return item;
        }

        MyToolStripMenuItem createToBackToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.SENDBACK, "send_to_back.png", m_toBackElementCommand);
            return item;
        }

        MyToolStripMenuItem createBackwardToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.SENDBACKWARD, "send_backward.png", m_backwardElementCommand);
            return item;
        }

        MyToolStripMenuItem createCutToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.CUT, "cut.png", m_cutCommand);
            return item;
        }

        MyToolStripMenuItem createCopyToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.COPY, "copy.png", m_copyCommand);
            return item;
        }

        MyToolStripMenuItem createPasteToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.PASTE, "paste.png", m_pasteCommand);
            return item;
        }

        MyToolStripMenuItem createDeleteToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.DELETE, "delete.png", m_deleteCommand);
            return item;
        }

        #endregion // createItem

        #region field

        protected Database m_database = null;
        protected GraphicsPage m_page = null;
        protected UIElement m_element = null;

        ChangeNameCommand m_changeNameCommand = null;
        FreezeElementCommand m_freezeElementCommand = null;
        ToFrontElementCommand m_toFrontElementCommand = null;
        ForwardElementCommand m_forwardElementCommand = null;
        ToBackElementCommand m_toBackElementCommand = null;
        BackwardElementCommand m_backwardElementCommand = null;
        CutCommand m_cutCommand = null;
        CopyCommand m_copyCommand = null;
        PasteCommand m_pasteCommand = null;
        DeleteCommand m_deleteCommand = null;
        #endregion // field
    }
}
