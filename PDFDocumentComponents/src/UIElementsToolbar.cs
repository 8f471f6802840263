/*
 * Builds the toolbar buttons that freeze a multi-element selection or move it between layers, with
 * each button bound to a command object. createCommand makes one freeze command and four layer
 * commands, and create builds the buttons around them. Later changes to Page or UIElements call
 * Update, which hands each command the document presenter and the list. The layer commands also
 * get the first element's page. Filler projects get no buttons unless a subclass adds them.
 * Instance returns a lazily made shared toolbar, though the public constructor also allows
 * separate ones.
 */
using PDFDocumentComponents.Properties;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    /// <summary>
    /// UI Element toolbar
    /// </summary>
    public class UIElementsToolbar : UIToolbar
    {
        /// <summary>
        /// Filled on the first Instance call and kept; the appPresenter passed on later calls is
        /// ignored.
        /// </summary>
        private static UIElementsToolbar m_theOne = null;
        /// <summary>
        /// Null until create. Update returns immediately while it is null.
        /// </summary>
        protected ToolStripItem[] m_items;
        /// <summary>
        /// Used here only for change detection in the Page setter. The layer commands take their
        /// page from the first element.
        /// </summary>
        protected GraphicsPage m_page;
        /// <summary>
        /// Shared by reference with every command. Because the setter compares references, editing
        /// the list in place does not re-run Update.
        /// </summary>
        protected List<UIElement> m_elements;
        /// <summary>
        /// Kept so the CheckedChanged handler can relabel this button.
        /// </summary>
        private MyToolStripButton m_freezeItem;
        private FreezeElementsCommand m_freeze;
        /// <summary>
        /// The four layer commands differ only in ChangeLayerCommandType and receive identical
        /// presenter, list and page.
        /// </summary>
        private ChangeLayersCommandBase m_bringFront;
        private ChangeLayersCommandBase m_bringForward;
        private ChangeLayersCommandBase m_sendBack;
        private ChangeLayersCommandBase m_sendBackward;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="appPresenter">Application presenter</param>
        public UIElementsToolbar(MainAppPresenter appPresenter) : base(appPresenter)
        {
        }

        /// <summary>
        /// Get the ToolStripButtons
        /// </summary>
        public ToolStripItem[] Items
        {
            get
            {
                // Null before create. In the maker layout it holds five general buttons followed
                // by any specialCreate items.
                return m_items;
            }
        }

        /// <summary>
        /// Set the page
        /// </summary>
        public GraphicsPage Page
        {
            set
            {
                // Assigning the page already held skips Update.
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
                // Handing in the same List object, even with changed contents, returns here
                // without refreshing the commands.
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

        /// <summary>
        /// Instance of UIElementsToolbar
        /// </summary>
        /// <param name="appPresenter">Application presenter</param>
        /// <returns>UIElementsToolbar</returns>
        public static UIElementsToolbar Instance(MainAppPresenter appPresenter)
        {
            if (m_theOne == null)
            {
                m_theOne = new UIElementsToolbar(appPresenter);
            }
            return m_theOne;
        }

        /// <summary>
        /// Update
        /// </summary>
        public override void Update()
        {
            // Setters called before create only store values. The commands receive them on a later
            // Update once items exist.
            if (m_items == null)
            {
                return;
            }

            // Each step writes a different property, so their order does not matter. The freeze
            // command gets no page.
            updateDocPresenter();
            updatePage();
            updateElement();
        }

        /// <summary>
        /// Check the items' state
        /// </summary>
        public override void CheckItemsStates()
        {
            checkItemState(m_items);
        }

        /// <summary>
        /// Update the display style of the ToolStrip
        /// </summary>
        protected override void updateDisplayStyle()
        {
            // Styling is skipped until the base class reports the toolbar as created, as Items may
            // still be null.
            if (false == m_created)
            {
                return;
            }
            updateDisplayStyle(Items);
        }

        /// <summary>
        /// Click the button of the toolstrip by key
        /// </summary>
        /// <param name="shortcut">key</param>
        protected override void clickButton(string shortcut)
        {
            // The shortcut is matched only against this toolbar's own items.
            clickButton(shortcut, Items);
        }

        /// <summary>
        /// Create the commands
        /// </summary>
        protected override void createCommand()
        {
            // This must run before create, because the freeze button builder reads
            // m_freeze.Checked and subscribes to its event.
            m_freeze = new FreezeElementsCommand();
            m_bringFront = new ChangeLayersCommandBase(ChangeLayerCommandType.ToFront);
            m_bringForward = new ChangeLayersCommandBase(ChangeLayerCommandType.Forward);
            m_sendBack = new ChangeLayersCommandBase(ChangeLayerCommandType.ToBack);
            m_sendBackward = new ChangeLayersCommandBase(ChangeLayerCommandType.Backward);
        }

        /// <summary>
        /// Created the UIElements toolstrip items
        /// </summary>
        protected override void create()
        {
            ToolStripItem[] items = createUIElementsToolStripItems();
            m_items = items;
        }

        private ToolStripItem[] createUIElementsToolStripItems()
        {
            // Both filler project types share the filler layout. Every other ProjectType gets the
            // maker buttons.
            if (m_appPresenter.Project == ProjectType.PDFFiller || m_appPresenter.Project == ProjectType.FillerPilot)
            {
                return createUIElementsToolStripMenuItemsForFiller();
            }

            return createUIElementsToolStripMenuItemsForMaker();
        }

        /// <summary>
        /// Created the UIElements toolstrip items
        /// </summary>
        protected ToolStripItem[] createUIElementsToolStripMenuItemsForMaker()
        {
            // The general buttons come first and specialCreate's additions follow. For example,
            // one extra item gives six buttons.
            ToolStripItem[] items = generalCreate();
            ToolStripItem[] items2 = specialCreate();
            int count = items.Length;
            count = items2.Length;

            List<ToolStripItem> itemsC = new List<ToolStripItem>();
            itemsC.AddRange(items);
            itemsC.AddRange(items2);

            return itemsC.ToArray();
        }

        /// <summary>
        /// Created the UIElements toolstrip items
        /// </summary>
        protected ToolStripItem[] createUIElementsToolStripMenuItemsForFiller()
        {
            // Empty with the base hooks, so filler projects show no buttons unless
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
        }

        /// <summary>
        /// Update the UIElement
        /// </summary>
        private void updateElement()
        {
            // All five commands get the same list reference, null included.
            m_freeze.Elements = m_elements;
            m_bringFront.Elements = m_elements;
            m_bringForward.Elements = m_elements;
            m_sendBack.Elements = m_elements;
            m_sendBackward.Elements = m_elements;
        }

        /// <summary>
        /// Update the page
        /// </summary>
        private void updatePage()
        {
            // Update move layers page
            GraphicsPage page = null;
            // A null or empty list gives the layer commands a null page, as does a first element
            // whose page is not a GraphicsPage. For example, with the first element on page two
            // and the second on page three, all four commands receive page two.
            if (null != m_elements && 0 != m_elements.Count)
            {
                page = m_elements[0].Body.Page as GraphicsPage;
            }
            m_bringFront.Page = page;
            m_bringForward.Page = page;
            m_sendBack.Page = page;
            m_sendBackward.Page = page;
        }

        #region Create UI Elements toolstrip items
        private MyToolStripButton createFreezeToolStripButton()
        {
            string text = getFreezeMyToolStripButtonText();
            // The initial label reflects m_freeze.Checked at build time.
            m_freezeItem = createMyToolStripButton(text, "fix.png", m_freeze);
            // The handler keeps the label in step with Checked, switching between the freeze and
            // unfreeze strings.
            m_freeze.CheckedChanged += new System.EventHandler(freezeItem_textChanged);
            return m_freezeItem;
        }

        private void freezeItem_textChanged(object sender, System.EventArgs e)
        {
            string text = getFreezeMyToolStripButtonText();
            setTextMyToolStripButton(m_freezeItem, text);
        }

        private string getFreezeMyToolStripButtonText()
        {
            if (true == m_freeze.Checked)
            {
                return Resource.UNFREEZE;
            }

            return Resource.FREEZE;
        }

        private MyToolStripButton createBringFrontToolStripButton()
        {
            MyToolStripButton bringFront = createMyToolStripButton(Resource.BRINGFRONT, "bring_to_front.png", m_bringFront);
            return bringFront;
        }

        private MyToolStripButton createBringForwardToolStripButton()
        {
            MyToolStripButton bringForward = createMyToolStripButton(Resource.BRINGFORWARD, "bring_forward.png", m_bringForward);
            return bringForward;
        }

        private MyToolStripButton createSendBackToolStripButton()
        {
            MyToolStripButton sendBack = createMyToolStripButton(Resource.SENDBACK, "send_to_back.png", m_sendBack);
            return sendBack;
        }

        private MyToolStripButton createSendBackwardToolStripButton()
        {
            MyToolStripButton sendBackward = createMyToolStripButton(Resource.SENDBACKWARD, "send_backward.png", m_sendBackward);
            return sendBackward;
        }
        #endregion Create UI Elements toolstrip items

        protected ToolStripItem[] generalCreate()
        {
            // The array order is the on-screen order: freeze first, then the layer buttons from
            // send-to-back to bring-to-front.
            return (new ToolStripItem[] { 
                createFreezeToolStripButton(),
                createSendBackToolStripButton(),
                createSendBackwardToolStripButton(),
                createBringForwardToolStripButton(),
                createBringFrontToolStripButton()
            }); 
        }

        protected ToolStripItem[] generalCreateForFiller()
        {
            return (new ToolStripItem[] {});
        }

        /// <summary>
        /// Override to append buttons after the general ones in maker projects.
        /// </summary>
        protected virtual ToolStripItem[] specialCreate()
        {
            return (new ToolStripItem[] {});
        }

        /// <summary>
        /// Override to supply the filler toolbar, whose general part is empty.
        /// </summary>
        protected virtual ToolStripItem[] specialCreateForFiller()
        {
            return (new ToolStripItem[] {});
        }
    }
}
