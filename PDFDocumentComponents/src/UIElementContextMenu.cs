/*
 * Builds and maintains the right-click menu for a selected page element, shared through a single
 * static instance. The menu items are built once from command objects. The Page and UIElement
 * setters then call Update whenever the selection changes, pushing the current document presenter,
 * page presenter, graphics page and element into those commands. Rename, freeze, the four layer
 * moves and grid alignment use command objects owned by this menu, while cut, copy, paste, delete
 * and put-on-shelf use singleton commands that this menu rebinds on every update. PDFFiller and
 * FillerPilot projects get only the subclass-specific items; other projects get the general list
 * followed by them.
 */
using System;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    public class UIElementContextMenu:UIContextMenu
    {
        /// <summary>
        /// Holds the menu for the rest of the process once Instance creates it.
        /// </summary>
        private static UIElementContextMenu m_instance = null;
        protected GraphicsPage m_page = null; //缓存当前的Page
        protected UIElement m_element = null; //缓存当前的Element
        /// <summary>
        /// Kept so its label can be switched between the freeze and unfreeze text when the freeze
        /// command's Checked state changes.
        /// </summary>
        private MyToolStripMenuItem freezeToolStripMenuItem = null;
        /// <summary>
        /// Per-menu command instances filled by createCommand. The item builders pass these fields
        /// and the update methods dereference them, so createCommand must run before either.
        /// </summary>
        private ChangeNameCommand changeNameCommand = null;
        private FreezeElementCommand freezeElementCommand = null;
        private ChangeLayerCommandBase changeLayerCommandBase = null;
        private ChangeLayerCommandBase changeLayerCommandBase2 = null;
        private ChangeLayerCommandBase changeLayerCommandBase3 = null;
        private ChangeLayerCommandBase changeLayerCommandBase4 = null;
        private AlignItemToGridCommand alignItemToGridCommand = null;
        
        
        protected UIElementContextMenu(MainAppPresenter appPresenter):base(appPresenter)
        {
        }

        /// <summary>
        /// Write-only; assigning the same page is ignored, otherwise every command is rebound. This
        /// page feeds only the paste command's PagePresenter, while the layer commands take their
        /// page from the element.
        /// </summary>
        public GraphicsPage Page
        {
            set
            {
                if (m_page == value) return;
                m_page = value;
                Update();
            }
        }
        /// <summary>
        /// Same-reference assignments are skipped, so selecting one element again does not rebind
        /// the commands.
        /// </summary>
        public virtual UIElement UIElement
        {
            get
            {
                return this.m_element;
            }
            set
            {
                if (m_element == value) return;
                m_element = value;
                Update();
            }
        }

        /// <summary>
        /// Creates the menu on the first call only; later calls return that instance and ignore the
        /// presenter passed in.
        /// </summary>
        public static UIElementContextMenu Instance(MainAppPresenter appPresenter)
        {
            if (m_instance == null)
            {
                m_instance = new UIElementContextMenu(appPresenter); 
            }
            return m_instance;
        }
        /// <summary>
        /// Returns early until create has filled m_items. The document presenter is pushed first,
        /// and updateCommandPage looks up the page presenter from it, so a null document presenter
        /// leaves paste with no page presenter.
        /// </summary>
        public override void Update()
        {
            if (m_items == null) return;

            updateCommandDocument();
            updateCommandPage();
            updateCommandGraphicsPage();
            updateCommandElement();

        }

        /// <summary>
        /// Each layer command is fixed to one move at construction: ToFront, Forward, ToBack or
        /// Backward.
        /// </summary>
        protected override void createCommand()
        {
            changeNameCommand = new ChangeNameCommand();
            freezeElementCommand = new FreezeElementCommand();
            changeLayerCommandBase = new  ChangeLayerCommandBase(ChangeLayerCommandType.ToFront);
            changeLayerCommandBase2 = new ChangeLayerCommandBase(ChangeLayerCommandType.Forward);
            changeLayerCommandBase3 = new ChangeLayerCommandBase(ChangeLayerCommandType.ToBack);
            changeLayerCommandBase4 = new ChangeLayerCommandBase(ChangeLayerCommandType.Backward);
            alignItemToGridCommand = new AlignItemToGridCommand();

        }

        protected override void create()
        {
            ToolStripItem[] items = createToolStripItems();
            m_items = items;
            
        }

        /// <summary>
        /// PDFFiller and FillerPilot projects take the filler lists; any other project type takes
        /// the designer lists.
        /// </summary>
        private ToolStripItem[] createToolStripItems()
        {
            if (m_appPresenter.Project == ProjectType.PDFFiller || m_appPresenter.Project == ProjectType.FillerPilot)
            {
                return createToolStripItemsForFiller();
            }
            else
            {
                return createToolStripItemsForDesigner();
            }

        }

        /// <summary>
        /// General items come before the subclass items. With no override, this is the ten general
        /// entries alone, the last being the layer submenu.
        /// </summary>
        private ToolStripItem[] createToolStripItemsForDesigner()
        {
            ToolStripItem[] generalItemList = generalCreate();
            ToolStripItem[] specialItemList = specialCreate();

            int generalCount = generalItemList.Length;
            int specialCount = specialItemList.Length;

            List<ToolStripItem> itemList = new List<ToolStripItem>();

            itemList.AddRange(generalItemList);
            itemList.AddRange(specialItemList);

            return itemList.ToArray();        
        }

        /// <summary>
        /// The filler general list is empty, so the menu holds only what specialCreateForFiller
        /// returns, which is nothing unless a subclass overrides it.
        /// </summary>
        private ToolStripItem[] createToolStripItemsForFiller()
        {
            ToolStripItem[] generalItemList = generalCreateForFiller();
            ToolStripItem[] specialItemList = specialCreateForFiller();

            int generalCount = generalItemList.Length;
            int specialCount = specialItemList.Length;

            List<ToolStripItem> itemList = new List<ToolStripItem>();

            itemList.AddRange(generalItemList);
            itemList.AddRange(specialItemList);

            return itemList.ToArray();
        }

        protected ToolStripItem[] generalCreate()
        {
            ToolStripItem[] items ={
                createCutToolStripMenuItem(),
                createCopyToolStripMenuItem(),
                createPasteToolStripMenuItem(),
                createDeleteToolStripMenuItem(),
                createPutOnTheShelfToolStripMenuItem(),
                createToolStripSeparator(),
                createRenameObjectToolStripMenuItem(),
                createAlignToGridToolStripMenuItem(),
                createFreezeToolStripMenuItem(),
                createLayerToolStripMenuItem(),
            };

            return items;
        }

        protected ToolStripItem[] generalCreateForFiller()
        {
            ToolStripItem[] items = new ToolStripItem[]{}; ;

            return items;
        }

        /// <summary>
        /// Override point for subclasses to append their own items after the general ones.
        /// </summary>
        protected virtual ToolStripItem[] specialCreate()
        {
            ToolStripItem[] items = new ToolStripItem[]{};

            return items;
        }

        protected virtual ToolStripItem[] specialCreateForFiller()
        {
            ToolStripItem[] items = new ToolStripItem[]{};

            return items;
        }

        /// <summary>
        /// Assigns m_docPresenter, which may be null, to every command, including the shared
        /// singletons, so their document context follows the latest update of this menu.
        /// </summary>
        private void updateCommandDocument()
        {
            this.changeNameCommand.DocumentPresenter = this.m_docPresenter;
            this.freezeElementCommand.DocumentPresenter = this.m_docPresenter;
            this.changeLayerCommandBase.DocumentPresenter = this.m_docPresenter;
            this.changeLayerCommandBase2.DocumentPresenter = this.m_docPresenter;
            this.changeLayerCommandBase3.DocumentPresenter = this.m_docPresenter;
            this.changeLayerCommandBase4.DocumentPresenter = this.m_docPresenter;
            this.alignItemToGridCommand.DocumentPresenter = this.m_docPresenter;
            
            CutElementOrTextCommand.Instance().DocumentPresenter = this.m_docPresenter;
            CopyElementOrTextCommand.Instance().DocumentPresenter = this.m_docPresenter;
            PasteCommand.Instance().DocumentPresenter = this.m_docPresenter;
            DeleteElementOrTextCommand.Instance().DocumentPresenter = this.m_docPresenter;
            PutElementOnShelfCommand.Instance().DocumentPresenter = this.m_docPresenter;

        }

        /// <summary>
        /// Paste is the one command not given the element here; updateCommandPage gives it a page
        /// presenter instead.
        /// </summary>
        private void updateCommandElement()
        {
            this.changeNameCommand.Element = this.m_element;
            this.freezeElementCommand.Element = this.m_element;
            this.changeLayerCommandBase.Element = this.m_element;
            this.changeLayerCommandBase2.Element = this.m_element;
            this.changeLayerCommandBase3.Element = this.m_element;
            this.changeLayerCommandBase4.Element = this.m_element;
            this.alignItemToGridCommand.Element = this.m_element;

            CutElementOrTextCommand.Instance().Element = this.m_element;
            CopyElementOrTextCommand.Instance().Element = this.m_element;
            DeleteElementOrTextCommand.Instance().Element = this.m_element;
            PutElementOnShelfCommand.Instance().Element = this.m_element;

        }

        /// <summary>
        /// Layer commands get the element's own page through Body.Page, or null when there is no
        /// element or that page is not a GraphicsPage. Body must be non-null whenever an element is
        /// set.
        /// </summary>
        private void updateCommandGraphicsPage()
        {
            GraphicsPage page = null;
            if (this.m_element != null)
            {
                page = this.m_element.Body.Page as GraphicsPage;
            }
            this.changeLayerCommandBase.Page = page;
            this.changeLayerCommandBase2.Page = page;
            this.changeLayerCommandBase3.Page = page;
            this.changeLayerCommandBase4.Page = page;
        }

        /// <summary>
        /// Looks up the presenter for m_page, the page set through the Page property, rather than
        /// the element's own page.
        /// </summary>
        private void updateCommandPage()
        {
            PagePresenter pagePresenter = null;
            if (this.m_docPresenter != null)
            {
                pagePresenter = this.m_docPresenter.GetPagePresenter(this.m_page);
            }
            PasteCommand.Instance().PagePresenter = pagePresenter;
        }

        private MyToolStripMenuItem createAlignToGridToolStripMenuItem()
        {
            MyToolStripMenuItem menuItem = createMyToolStripMenuItem(PDFDocumentComponents.Properties.Resource.ALIGNTOGRID, this.alignItemToGridCommand);

            return menuItem; 
        }

        private MyToolStripMenuItem createRenameObjectToolStripMenuItem()
        {
            MyToolStripMenuItem menuItem = createMyToolStripMenuItem(PDFDocumentComponents.Properties.Resource.RENAME_OBJECT,
                this.changeNameCommand);

            return menuItem;
        }

        /// <summary>
        /// The label reflects the command's Checked state at build time, and the CheckedChanged
        /// handler keeps it in step afterwards.
        /// </summary>
        private MyToolStripMenuItem createFreezeToolStripMenuItem()
        {
            string freezeText = GetFreezeMenuString();
            freezeToolStripMenuItem = createMyToolStripMenuItem(freezeText, "fix.png", this.freezeElementCommand);

            freezeElementCommand.CheckedChanged += new System.EventHandler(this.OnCheckedChangedEvent);

            return freezeToolStripMenuItem;
        }

        /// <summary>
        /// Recomputes the label from Checked and applies it to the stored freeze item.
        /// </summary>
        private void OnCheckedChangedEvent(object sender, System.EventArgs e)
        { 
            string text = GetFreezeMenuString();
            this.setTextMyToolStripMenuItem(freezeToolStripMenuItem, text);
        }
        private string GetFreezeMenuString()
        {
            if (freezeElementCommand.Checked)
                return PDFDocumentComponents.Properties.Resource.UNFREEZE;
            else
                return PDFDocumentComponents.Properties.Resource.FREEZE;
        }

        /// <summary>
        /// The submenu lists the four builders in the order shown; each builder pairs a resource
        /// label and icon with one of the four layer commands.
        /// </summary>
        private MyToolStripMenuItem createLayerToolStripMenuItem()
        {
            MyToolStripMenuItem menuItem = new MyToolStripMenuItem();

            menuItem.DropDownItems.AddRange(new ToolStripItem[] {
                createSendBackToolStripMenuItem(),
                createSendBackwardToolStripMenuItem(),
                createBringForwardToolStripMenuItem(),
                createBringToFrontToolStripMenuItem(),});
                
            menuItem.Text = PDFDocumentComponents.Properties.Resource.LAYER;

            return menuItem;
        }

        /// <summary>
        /// Uses the BRINGFRONT label with the command built for ChangeLayerCommandType.ToFront.
        /// </summary>
        private MyToolStripMenuItem createBringForwardToolStripMenuItem()
        {
            MyToolStripMenuItem menuItem = createMyToolStripMenuItem(PDFDocumentComponents.Properties.Resource.BRINGFRONT, "bring_to_front.png", this.changeLayerCommandBase);

            return menuItem;
        }

        /// <summary>
        /// Uses the BRINGFORWARD label with the command built for ChangeLayerCommandType.Forward.
        /// </summary>
        private MyToolStripMenuItem createBringToFrontToolStripMenuItem()
        {
            MyToolStripMenuItem menuItem = createMyToolStripMenuItem(PDFDocumentComponents.Properties.Resource.BRINGFORWARD, "bring_forward.png", this.changeLayerCommandBase2);

            return menuItem;
        }

        /// <summary>
        /// Uses the SENDBACK label with the ToBack command.
        /// </summary>
        private MyToolStripMenuItem createSendBackToolStripMenuItem()
        {
            MyToolStripMenuItem menuItem = createMyToolStripMenuItem(PDFDocumentComponents.Properties.Resource.SENDBACK, "send_to_back.png", this.changeLayerCommandBase3);

            return menuItem;
        }

        /// <summary>
        /// Uses the SENDBACKWARD label with the Backward command.
        /// </summary>
        private MyToolStripMenuItem createSendBackwardToolStripMenuItem()
        {
            MyToolStripMenuItem menuItem = createMyToolStripMenuItem(PDFDocumentComponents.Properties.Resource.SENDBACKWARD, "send_backward.png", this.changeLayerCommandBase4);

            return menuItem;
        }

        /// <summary>
        /// Binds the shared command from CutElementOrTextCommand.Instance, whose presenter and
        /// element this menu overwrites on each Update; copy, paste and delete below follow the
        /// same pattern.
        /// </summary>
        private MyToolStripMenuItem createCutToolStripMenuItem()
        {
            MyToolStripMenuItem menuItem = createMyToolStripMenuItem(PDFDocumentComponents.Properties.Resource.CUT, "cut.png", CutElementOrTextCommand.Instance());

            return menuItem;
        }

        private MyToolStripMenuItem createCopyToolStripMenuItem()
        {
            MyToolStripMenuItem menuItem = createMyToolStripMenuItem(PDFDocumentComponents.Properties.Resource.COPY, "copy.png", CopyElementOrTextCommand.Instance());

            return menuItem;
        }

        private MyToolStripMenuItem createPasteToolStripMenuItem()
        {
            MyToolStripMenuItem menuItem = createMyToolStripMenuItem(PDFDocumentComponents.Properties.Resource.PASTE, "paste.png", PasteCommand.Instance());

            return menuItem;
        }

        private MyToolStripMenuItem createDeleteToolStripMenuItem()
        {
            MyToolStripMenuItem menuItem = createMyToolStripMenuItem(PDFDocumentComponents.Properties.Resource.DELETE, "delete.png", DeleteElementOrTextCommand.Instance());

            return menuItem;
        }

        /// <summary>
        /// Put-on-shelf has no icon, so it uses the two-argument createMyToolStripMenuItem
        /// overload, as rename and align-to-grid do.
        /// </summary>
        private MyToolStripMenuItem createPutOnTheShelfToolStripMenuItem()
        {
            MyToolStripMenuItem menuItem = createMyToolStripMenuItem(PDFDocumentComponents.Properties.Resource.PUTONSHELF, PutElementOnShelfCommand.Instance());

            return menuItem;
        }
    }
}
