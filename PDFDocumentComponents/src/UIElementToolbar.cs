/*
 * Builds the toolbar buttons that freeze one selected UI element or move it between layers, with
 * each button bound to a command object that holds the state it acts on. createCommand makes the
 * five commands, and create then builds the buttons around them. After that, each change to Page
 * or UIElement calls Update, which pushes the document presenter, the element and the element's
 * own page into the commands. Filler projects get an empty set unless a subclass adds items
 * through the special hooks. A shared instance is handed out by Instance.
 */
using PDFDocumentComponents.Properties;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    /// <summary>
    /// UI Element toolbar
    /// </summary>
    public class UIElementToolbar : UIToolbar
    {
        /// <summary>
        /// Filled lazily by Instance. Once set it is kept, and the appPresenter passed on later
        /// calls is ignored.
        /// </summary>
        private static UIElementToolbar m_theOne = null;
        /// <summary>
        /// Stays null until create runs. Update treats null as "nothing built yet" and returns at
        /// once.
        /// </summary>
        protected ToolStripItem[] m_items;
        /// <summary>
        /// Used here only to detect a change in the Page setter. The layer commands take their page
        /// from the element body instead (see updatePage).
        /// </summary>
        protected GraphicsPage m_page;
        protected UIElement m_element;
        /// <summary>
        /// Kept so the CheckedChanged handler can rewrite this button's text later.
        /// </summary>
        private MyToolStripButton m_freezeItem;
        private FreezeElementCommand m_freeze;
        /// <summary>
        /// The four layer commands differ only in their ChangeLayerCommandType. The update methods
        /// give all four the same element, presenter and page.
        /// </summary>
        private ChangeLayerCommandBase m_bringFront;
        private ChangeLayerCommandBase m_bringForward;
        private ChangeLayerCommandBase m_sendBack;
        private ChangeLayerCommandBase m_sendBackward;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="appPresenter">Application presenter</param>
        protected UIElementToolbar(MainAppPresenter appPresenter) : base(appPresenter)
        {
        }

        /// <summary>
        /// Get the ToolStripButtons
        /// </summary>
        public ToolStripItem[] Items
        {
            get
            {
                // Null before create. Afterwards, in the maker layout, it holds the five general
                // buttons followed by any specialCreate items.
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
                // Assigning the page already held skips Update, so the commands are not pushed the
                // same values again.
                if(m_page == value)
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
        public virtual UIElement UIElement
        {
            set
            {
                // Assigning the element already held returns without refreshing the commands.
                if (m_element == value)
                {
                    return;
                }

                // set the UIElement
                m_element = value;
                // update
                Update();
            }

            get
            {
                return m_element;
            }
        }

        /// <summary>
        /// Instance of UIElementToolbar
        /// </summary>
        /// <param name="appPresenter">Application presenter</param>
        /// <returns>UIElementToolbar</returns>
        public static UIElementToolbar Instance(MainAppPresenter appPresenter)
        {
            // The constructor is protected, so outside subclasses this is the way to get the
            // toolbar. Only the first caller's appPresenter is used.
            if (m_theOne == null)
            {
                m_theOne = new UIElementToolbar(appPresenter);
            }
            return m_theOne;
        }

        /// <summary>
        /// Update
        /// </summary>
        public override void Update()
        {
            // If setters run before create, they only store their values. Those values reach the
            // commands on a later Update once items exist.
            if (m_items == null)
            {
                return;
            }

            // Each step writes a different property to the commands, so their order does not
            // matter. The freeze command gets a presenter and an element but no page.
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
            // Skipped until the base class reports the toolbar as created, since Items may still
            // be null before then.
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
            // m_freeze.Checked and subscribes to its event. With a null command that would throw.
            m_freeze = new FreezeElementCommand();
            m_bringFront = new ChangeLayerCommandBase(ChangeLayerCommandType.ToFront);
            m_bringForward = new ChangeLayerCommandBase(ChangeLayerCommandType.Forward);
            m_sendBack = new ChangeLayerCommandBase(ChangeLayerCommandType.ToBack);
            m_sendBackward = new ChangeLayerCommandBase(ChangeLayerCommandType.Backward);
        }

        protected override void create()
        {
            ToolStripItem[] items = createUIElementToolStripItems();
            m_items = items;
        }

        private ToolStripItem[] createUIElementToolStripItems()
        {
            // Both filler project types share one layout. Every other ProjectType gets the maker
            // layout.
            if (m_appPresenter.Project == ProjectType.PDFFiller || m_appPresenter.Project == ProjectType.FillerPilot)
            {
                return createUIElementToolStripMenuItemsForFiller();
            }

            return createUIElementToolStripMenuItemsForMaker();
        }

        /// <summary>
        /// Created the UIElement toolstrip items
        /// </summary>
        protected ToolStripItem[] createUIElementToolStripMenuItemsForMaker()
        {
            // The general buttons come first, then whatever specialCreate adds. For example, a
            // subclass returning two items yields seven buttons.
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
        /// Created the UIElement toolstrip items
        /// </summary>
        protected ToolStripItem[] createUIElementToolStripMenuItemsForFiller()
        {
            // With the base hooks both arrays are empty, so filler projects get a zero-length
            // toolbar unless specialCreateForFiller is overridden.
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
        /// Update the UIElement
        /// </summary>
        private void updateElement()
        {
            // All five commands receive the same reference, which is null when no element is set.
            m_freeze.Element = m_element;
            m_bringFront.Element = m_element;
            m_bringForward.Element = m_element;
            m_sendBack.Element = m_element;
            m_sendBackward.Element = m_element;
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
        /// Update the page
        /// </summary>
        private void updatePage()
        {
            // Update move layers page
            GraphicsPage page = null;
            // With no element, the layer commands get a null page. An element whose page is not a
            // GraphicsPage also yields null through the as cast.
            if (null != m_element)
            {
                page = m_element.Body.Page as GraphicsPage;
            }
            m_bringFront.Page = page;
            m_bringForward.Page = page;
            m_sendBack.Page = page;
            m_sendBackward.Page = page;
        }

        #region Create UI Element toolstrip items
        private MyToolStripButton createFreezeToolStripButton()
        {
            string text = getFreezeMyToolStripButtonText();
            // The initial label reflects the command's Checked state at build time.
            m_freezeItem = createMyToolStripButton(text, "fix.png", m_freeze);
            // The handler keeps the label in step with Checked, so a change in Checked switches it
            // between the freeze and unfreeze strings.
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
        #endregion Create UI Element toolstrip items

        protected ToolStripItem[] generalCreate()
        {
            // The array order is the on-screen order: freeze first, then the layer buttons from
            // send-to-back to bring-to-front. Building the freeze button subscribes to m_freeze,
            // so createCommand must have run before this.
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
            return (new ToolStripItem[] { });
        }

        /// <summary>
        /// Override to append buttons after the general ones in maker projects.
        /// </summary>
        protected virtual ToolStripItem[] specialCreate()
        {
            return (new ToolStripItem[] { });
        }

        /// <summary>
        /// Override to supply the filler toolbar, whose general part is empty.
        /// </summary>
        protected virtual ToolStripItem[] specialCreateForFiller()
        {
            return (new ToolStripItem[] { });
        }
    }
}
