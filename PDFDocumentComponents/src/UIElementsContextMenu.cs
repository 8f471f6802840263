/*
 * Builds the right-click menu for a selection of UI elements, with cut, copy, paste, delete,
 * put-on-shelf, align-to-grid, freeze and a Layer submenu, each entry bound to a command object.
 * createCommand makes the commands, and create builds the items around them. After that, changes
 * to Page or UIElements call Update, which pushes the document presenter, a page presenter for
 * paste, the pages and the element list into the commands. Paste is reached through
 * PasteCommand.Instance() rather than a field of this class. Filler projects get an empty menu
 * unless a subclass supplies items.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
    /// <summary>
    /// UI Element context menu
    /// </summary>
    public class UIElementsContextMenu : UIContextMenu
    {
        /// <summary>
        /// Filled lazily by Instance. The constructor is public too, so other instances can exist
        /// beside this one.
        /// </summary>
        private static UIElementsContextMenu m_theOne = null;
        /// <summary>
        /// The page the menu applies to. It feeds the cut, copy, delete and shelf commands and the
        /// page-presenter lookup for paste. The layer commands use the first element's page
        /// instead.
        /// </summary>
        protected GraphicsPage m_page;
        /// <summary>
        /// The same list reference is handed to each command. Because the setter compares
        /// references, changing this list in place does not trigger Update.
        /// </summary>
        protected List<UIElement> m_elements;
        private MyToolStripMenuItem m_freezeItem;
        private FreezeElementsCommand m_freeze;
        /// <summary>
        /// The four layer commands differ only in their ChangeLayerCommandType.
        /// </summary>
        private ChangeLayersCommandBase m_bringFront;
        private ChangeLayersCommandBase m_bringForward;
        private ChangeLayersCommandBase m_sendBack;
        private ChangeLayersCommandBase m_sendBackward;
        private CutElementsCommand m_cut;
        private CopyElementsCommand m_copy;
        /// <summary>
        /// The generic add/delete command, constructed here with the DeleteElement type.
        /// </summary>
        private AddDeleteItemsCommandBase m_delete;
        private PutElementsOnShelfCommand m_putOnShelf;
        private AlignItemsToGridCommand m_alignToGrid;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="appPresenter">Application presenter</param>
        public UIElementsContextMenu(MainAppPresenter appPresenter) : base(appPresenter)
        {
        }

        #region UI Element(s)
        /// <summary>
        /// Set the page
        /// </summary>
        public GraphicsPage Page
        {
            set
            {
                // Assigning the page already held skips Update and the command refresh.
                if (m_page == value)
                {
                    return;
                }

                // set page
                m_page = value;
                // update
                Update();
            }
        }

        /// <summary>
        /// Set or get the UIElement
        /// </summary>
        public virtual List<UIElement> UIElements
        {
            set
            {
                // This is a reference comparison. Passing the same List after changing its
                // contents returns here without refreshing the commands.
                if (m_elements == value)
                {
                    return;
                }

                // set the UIElement
                m_elements = value;
                // update
                Update();
            }

            get
            {
                return m_elements;
            }
        }
        #endregion UI Element(s)

        #region Methods
        public static UIElementsContextMenu Instance(MainAppPresenter appPresenter)
        {
            if (m_theOne == null)
            {
                // Only the first caller's appPresenter is used; later arguments are ignored.
                m_theOne = new UIElementsContextMenu(appPresenter);
            }
            return m_theOne;
        }

        /// <summary>
        /// Update
        /// </summary>
        public override void Update()
        {
            // m_items comes from the base menu and stays null until create, so setters called
            // earlier only store their values.
            if (m_items == null)
            {
                return;
            }

            // Each step writes separate properties. Paste is given no element list: it gets only
            // the document presenter here and a page presenter in updateState.
            updateDocPresenter();
            updateState();
            updatePage();
            updateElement();
        }

        /// <summary>
        /// Create the commands
        /// </summary>
        protected override void createCommand()
        {
            // This must run before create, because the item builders bind these fields and the
            // freeze builder reads m_freeze.Checked.
            m_freeze = new FreezeElementsCommand();

            m_bringFront = new ChangeLayersCommandBase(ChangeLayerCommandType.ToFront);
            m_bringForward = new ChangeLayersCommandBase(ChangeLayerCommandType.Forward);
            m_sendBack = new ChangeLayersCommandBase(ChangeLayerCommandType.ToBack);
            m_sendBackward = new ChangeLayersCommandBase(ChangeLayerCommandType.Backward);
            m_alignToGrid = new AlignItemsToGridCommand();

            m_cut = new CutElementsCommand();
            m_copy = new CopyElementsCommand();
            m_delete = new AddDeleteItemsCommandBase(AddDeleteItemCommandType.DeleteElement);
            m_putOnShelf = new PutElementsOnShelfCommand();
        }

        /// <summary>
        /// Created the UIElements menu items
        /// </summary>
        protected override void create()
        {
            ToolStripItem[] items = createUIElementsMenuItems();
            m_items = items;
        }

        private ToolStripItem[] createUIElementsMenuItems()
        {
            // Both filler project types share one layout. Every other ProjectType gets the maker
            // menu.
            if (m_appPresenter.Project == ProjectType.PDFFiller || m_appPresenter.Project == ProjectType.FillerPilot)
            {
                return createUIElementsMenuItemsForFiller();
            }

            return createUIElementsMenuItemsForMaker();
        }

        private ToolStripItem[] createUIElementsMenuItemsForMaker()
        {
            // The nine general entries, counting the separator and the Layer submenu, come first,
            // followed by specialCreate's items.
            ToolStripItem[] items = generalCreate();
            ToolStripItem[] items2 = specialCreate();
            int count = items.Length;
            count = items2.Length;

            List<ToolStripItem> itemsC = new List<ToolStripItem>();
            itemsC.AddRange(items);
            itemsC.AddRange(items2);

            return itemsC.ToArray();
        }

        private ToolStripItem[] createUIElementsMenuItemsForFiller()
        {
            // Both arrays are empty with the base hooks, so filler projects get no entries unless
            // specialCreateForFiller is overridden.
            ToolStripItem[] items = generalCreateForFiller();
            ToolStripItem[] items2 = specialCreateForFiller();
            int count = items.Length;
            count = items2.Length;

            List<ToolStripItem> itemsC = new List<ToolStripItem>();
            itemsC.AddRange(items);
            itemsC.AddRange(items2);

            return itemsC.ToArray();
        }
        #endregion Methods

        #region UI Update
        /// <summary>
        /// Update the DocumentPresenter
        /// </summary>
        private void updateDocPresenter()
        {
            m_freeze.DocumentPresenter = m_docPresenter;
            m_bringFront.DocumentPresenter = m_docPresenter;
            m_bringForward.DocumentPresenter = m_docPresenter;
            m_sendBack.DocumentPresenter = m_docPresenter;
            m_sendBackward.DocumentPresenter = m_docPresenter;
            m_alignToGrid.DocumentPresenter = m_docPresenter;

            m_cut.DocumentPresenter = m_docPresenter;
            m_copy.DocumentPresenter = m_docPresenter;
            // Paste is not created in createCommand. It is reached through PasteCommand.Instance()
            // and given the current presenter on each Update.
            PasteCommand.Instance().DocumentPresenter = m_docPresenter;
            m_delete.DocumentPresenter = m_docPresenter;
            m_putOnShelf.DocumentPresenter = m_docPresenter;
        }

        /// <summary>
        /// Update the UIElement
        /// </summary>
        private void updateElement()
        {
            // Every command field receives the same list, null included.
            m_freeze.Elements = m_elements;
            m_bringFront.Elements = m_elements;
            m_bringForward.Elements = m_elements;
            m_sendBack.Elements = m_elements;
            m_sendBackward.Elements = m_elements;
            // Align-to-grid receives a presenter and the elements, but this class never gives it a
            // page.
            m_alignToGrid.Elements = m_elements;

            m_cut.Elements = m_elements;
            m_copy.Elements = m_elements;
            m_delete.Elements = m_elements;
            m_putOnShelf.Elements = m_elements;
        }

        /// <summary>
        /// Update the page
        /// </summary>
        private void updatePage()
        {
            GraphicsPage page = null;
            // A null or empty list leaves the layer commands with a null page. Otherwise all four
            // use the first element's page; for example, a list whose first element sits on page
            // two sends page two to all four.
            if (null != m_elements && 0 != m_elements.Count)
            {
                page = m_elements[0].Body.Page as GraphicsPage;
            }
            m_bringFront.Page = page;
            m_bringForward.Page = page;
            m_sendBack.Page = page;
            m_sendBackward.Page = page;

            // Update copy page
            m_cut.Page = m_page;
            m_copy.Page = m_page;
            m_delete.Page = m_page;
            m_putOnShelf.Page = m_page;
        }

        private void updateState()
        {
            // Without a document presenter, paste gets a null page presenter. Otherwise the
            // presenter is looked up for m_page, which may itself be null.
            PagePresenter pagePresenter = null;
            if (null != m_docPresenter)
            {
                pagePresenter = m_docPresenter.GetPagePresenter(m_page);
            }
            PasteCommand.Instance().PagePresenter = pagePresenter;
        }
        #endregion UI Update

        #region Create UI Elements Menus
        /// <summary>
        /// Creat the Align To Grid menu item
        /// </summary>
        /// <returns>A MyToolStripMenuItem</returns>
        private MyToolStripMenuItem createAlignToGridToolStripMenuItem()
        {
            // No image name is passed here, unlike the cut or layer entries.
            MyToolStripMenuItem alignToGrid = createMyToolStripMenuItem(Resource.ALIGNTOGRID, m_alignToGrid);
            return alignToGrid;
        }

        /// <summary>
        /// Create the Freeze menu item
        /// </summary>
        /// <returns>A MyToolStripMenuItem</returns>
        private MyToolStripMenuItem createFreezeToolStripMenuItem()
        {
            string text = getFreezeMyToolStripMenuItemText();
            // The initial text reflects m_freeze.Checked at the moment the menu is built.
            m_freezeItem = createMyToolStripMenuItem(text, "fix.png", m_freeze);
            // The handler rewrites the entry's text whenever Checked changes, switching between
            // the freeze and unfreeze strings.
            m_freeze.CheckedChanged += new System.EventHandler(freezeItem_textChanged);
            return m_freezeItem;
        }

        /// <summary>
        /// Update the menu text
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void freezeItem_textChanged(object sender, System.EventArgs e)
        {
            string text = getFreezeMyToolStripMenuItemText();
            setTextMyToolStripMenuItem(m_freezeItem, text);
        }

        /// <summary>
        /// Get the Freeze menu item's text
        /// </summary>
        /// <returns>The text</returns>
        private string getFreezeMyToolStripMenuItemText()
        {
            if (true == m_freeze.Checked)
            {
                return Resource.UNFREEZE;
            }

            return Resource.FREEZE;
        }

        /// <summary>
        /// Create the Layer menu item
        /// </summary>
        /// <returns>A MyToolStripMenuItem</returns>
        private MyToolStripMenuItem createLayerToolStripMenuItem()
        {
            // The Layer entry has no command of its own. It only groups the four layer items,
            // ordered from send-to-back to bring-to-front.
            MyToolStripMenuItem layer = new MyToolStripMenuItem();
            layer.DropDownItems.AddRange(new ToolStripItem[] {
                createSendBackToolStripMenuItem(),
                createSendBackwardToolStripMenuItem(),
                createBringForwardToolStripMenuItem(),
                createBringFrontToolStripMenuItem()});
            layer.Text = Resource.LAYER;
            return layer;
        }

        /// <summary>
        /// Create the bring front menu item
        /// </summary>
        /// <returns>A MyToolStripMenuItem</returns>
        private MyToolStripMenuItem createBringFrontToolStripMenuItem()
        {
            MyToolStripMenuItem bringFront = createMyToolStripMenuItem(Resource.BRINGFRONT, "bring_to_front.png", m_bringFront);
            return bringFront;
        }

        /// <summary>
        /// Create the bring forward menu item
        /// </summary>
        /// <returns>A MyToolStripMenuItem</returns>
        private MyToolStripMenuItem createBringForwardToolStripMenuItem()
        {
            MyToolStripMenuItem bringForward = createMyToolStripMenuItem(Resource.BRINGFORWARD, "bring_forward.png", m_bringForward);
            return bringForward;
        }

        /// <summary>
        /// Create the send back menu item
        /// </summary>
        /// <returns>A MyToolStripMenuItem</returns>
        private MyToolStripMenuItem createSendBackToolStripMenuItem()
        {
            MyToolStripMenuItem sendBack = createMyToolStripMenuItem(Resource.SENDBACK, "send_to_back.png", m_sendBack);
            return sendBack;
        }

        /// <summary>
        /// Create the send backward menu item
        /// </summary>
        /// <returns>A MyToolStripMenuItem</returns>
        private MyToolStripMenuItem createSendBackwardToolStripMenuItem()
        {
            MyToolStripMenuItem sendBackward = createMyToolStripMenuItem(Resource.SENDBACKWARD, "send_backward.png", m_sendBackward);
            return sendBackward;
        }

        /// <summary>
        /// Create the cut menu item
        /// </summary>
        /// <returns>A MyToolStripMenuItem</returns>
        virtual protected MyToolStripMenuItem createCutToolStripMenuItem()
        {
            // The cut, copy, delete and put-on-shelf builders are virtual, so a subclass can
            // change these entries while they keep their place in generalCreate.
            MyToolStripMenuItem cut = createMyToolStripMenuItem(Resource.CUT, "cut.png", m_cut);
            return cut;
        }

        /// <summary>
        /// Create copy menu item
        /// </summary>
        /// <returns>A MyToolStripMenuItem</returns>
        virtual protected MyToolStripMenuItem createCopyToolStripMenuItem()
        {
            MyToolStripMenuItem copy = createMyToolStripMenuItem(Resource.COPY, "copy.png", m_copy);
            return copy;
        }

        /// <summary>
        /// Create paste menu item
        /// </summary>
        /// <returns>A MyToolStripMenuItem</returns>
        private MyToolStripMenuItem createPasteToolStripMenuItem()
        {
            // Bound to the PasteCommand instance, whose presenters come from updateDocPresenter
            // and updateState.
            MyToolStripMenuItem paste = createMyToolStripMenuItem(Resource.PASTE, "paste.png", PasteCommand.Instance());
            return paste;
        }

        /// <summary>
        /// Create delete menu item
        /// </summary>
        /// <returns>A MyToolStripMenuItem</returns>
        virtual protected MyToolStripMenuItem createDeleteToolStripMenuItem()
        {
            MyToolStripMenuItem delete = createMyToolStripMenuItem(Resource.DELETE, "delete.png", m_delete);
            return delete;
        }

        /// <summary>
        /// Create put on shelf menu item
        /// </summary>
        /// <returns>A MyToolStripMenuItem</returns>
        virtual protected MyToolStripMenuItem createPutOnShelfToolStripMenuItem()
        {
            // Built with the overload that takes no image name, like align-to-grid.
            MyToolStripMenuItem putOnShelf = createMyToolStripMenuItem(Resource.PUTONSHELF, m_putOnShelf);
            return putOnShelf;
        }
        #endregion Create UI Elements Menus

        protected ToolStripItem[] generalCreate()
        {
            // The array order is the menu order, and the separator splits the clipboard, delete
            // and shelf entries from the arrangement entries. Building the freeze entry subscribes
            // to m_freeze, so createCommand must already have run.
            return (new ToolStripItem[] { 
                createCutToolStripMenuItem(),
                createCopyToolStripMenuItem(),
                createPasteToolStripMenuItem(),
                createDeleteToolStripMenuItem(),
                createPutOnShelfToolStripMenuItem(),
                createToolStripSeparator(),
                createAlignToGridToolStripMenuItem(),
                createFreezeToolStripMenuItem(),
                createLayerToolStripMenuItem()
            }); 
        }

        protected ToolStripItem[] generalCreateForFiller()
        {
            return (new ToolStripItem[] {});
        }

        /// <summary>
        /// Override to append entries after the general ones in maker projects.
        /// </summary>
        protected virtual ToolStripItem[] specialCreate()
        {
            return (new ToolStripItem[] {});
        }

        /// <summary>
        /// Override to supply the filler menu, whose general part is empty.
        /// </summary>
        protected virtual ToolStripItem[] specialCreateForFiller()
        {
            return (new ToolStripItem[] {});
        }
    }
}
