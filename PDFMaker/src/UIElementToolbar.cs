/*
 * Base toolbar for one selected page element and root of the single-element toolbars. Its items
 * are general buttons (freeze and four stacking-order buttons) followed by whatever the subclass's
 * specialCreate returns. Each Update points the freeze and ordering commands at the current
 * element, and the ordering commands also at that element's page. The freeze button relabels
 * itself when its command's Checked state changes. Setting Page or UIElement to a new value calls
 * the virtual Update, so subclasses refresh as well.
 */
using System.Windows.Forms;
using System.Collections.Generic;

using PDFDocumentComponents;

namespace PDFMaker
{
    /// <summary>
    /// 整个页面的工具条基类
    /// </summary>
    internal class UIElementToolbar : UIToolbar
    {
        //-----------------------------------------------------------------
        // Member Variable
        //-----------------------------------------------------------------

        private static UIElementToolbar m_instance;

        /// <summary>
        /// Written by the Page setter. setPage does not read it; it takes the page from the
        /// element's body instead.
        /// </summary>
        protected GraphicsPage m_page;
        /// <summary>
        /// The current selection, or null when nothing is selected; subclasses read it in their own
        /// Update steps.
        /// </summary>
        protected UIElement m_element;

        /// <summary>
        /// Kept so that the CheckedChanged handler can change this particular button's label later.
        /// </summary>
        private MyToolStripButton m_freezeToolStripButton;

        // Element Command
        private FreezeElementCommand m_freezeElementCommand;
        private ToFrontElementCommand m_toFrontElementCommand;
        private ForwardElementCommand m_forwardElementCommand;
        private ToBackElementCommand m_toBackElementCommand;
        private BackwardElementCommand m_backwardElementCommand;

        //-----------------------------------------------------------------
        // Constructor
        //-----------------------------------------------------------------

        protected UIElementToolbar()
            : base()
        {
        }

        //-----------------------------------------------------------------
        // Public Attribute
        //-----------------------------------------------------------------

        public GraphicsPage Page
        {
            set
            {
                // Assigning the same page again is ignored; a different page triggers Update.
                if (m_page == value) return;
                m_page = value;
                Update();
            }
        }
        public virtual UIElement UIElement
        {
            set
            {
                // Compared by reference. Setting the element that is already selected skips
                // Update; a different element, or null, is stored and the most derived Update
                // runs.
                if (m_element == value) return;
                m_element = value;
                Update();
            }
            get { return m_element; }
        }

        //-----------------------------------------------------------------
        // Public Function
        //-----------------------------------------------------------------

        /// <summary>
        /// 单件模式
        /// </summary>
        public static UIElementToolbar Instance()
        {
            // Created on the first call through the protected constructor, which can be reached
            // here because the call is inside the class.
            if (null == m_instance)
            {
                m_instance = new UIElementToolbar();
            }
            return m_instance;
        }

        /// <summary>
        /// 更新状态
        /// </summary>
        public override void Update()
        {
            // m_items is assigned in create; before the items exist there is nothing to refresh.
            if (null == m_items) return;

            setPage();
            setElement();
        }

        //-----------------------------------------------------------------
        // Protecteted Function
        //-----------------------------------------------------------------

        protected override void createCommand()
        {
            m_freezeElementCommand = new FreezeElementCommand();
            m_toFrontElementCommand = new ToFrontElementCommand();
            m_forwardElementCommand = new ForwardElementCommand();
            m_toBackElementCommand = new ToBackElementCommand();
            m_backwardElementCommand = new BackwardElementCommand();
        }

        protected override void create()
        {
            // General items come first, then the subclass items. For example, ArrowToolbar gives
            // five general buttons followed by a separator, a stroke color button and a line width
            // combo box, eight items in all.
            ToolStripItem[] general = generalCreate();
            ToolStripItem[] special = specialCreate();

            int capacity = general.Length + special.Length;
            List<ToolStripItem> temp = new List<ToolStripItem>();
            temp.AddRange(general);
            temp.AddRange(special);
            m_items = temp.ToArray();
        }

        protected ToolStripItem[] generalCreate()
        {
            // Each item is built from a command field, so createCommand must have run before this.
            ToolStripItem[] general =
                new ToolStripItem[] {
                    createFreezeToolStripButton(),
                    createToBackToolStripButton(),
                    createBackwardToolStripButton(),
                    createForwardToolStripButton(),
                    createToFrontToolStripButton()
                };
            return general;
        }

        /// <summary>
        /// The default adds no extra items, so a subclass that does not override it, such as
        /// ShapeToolbar, shows only the general buttons.
        /// </summary>
        protected virtual ToolStripItem[] specialCreate()
        {
            ToolStripItem[] sepcial = new ToolStripItem[] { };
            return sepcial;
        }

        //-----------------------------------------------------------------
        // Private Function
        //-----------------------------------------------------------------

        private void setElement()
        {
            // The freeze command needs only the element; setPage gives the four ordering commands
            // their page as well.
            m_freezeElementCommand.Element = m_element;
            m_toFrontElementCommand.Element = m_element;
            m_forwardElementCommand.Element = m_element;
            m_toBackElementCommand.Element = m_element;
            m_backwardElementCommand.Element = m_element;
        }

        private void setPage()
        {
            GraphicsPage page = null;
            if (null != m_element)
            {
                // With no selection, the ordering commands receive a null page.
                page = m_element.Body.Page as GraphicsPage;
            }
            m_toFrontElementCommand.Page = page;
            m_forwardElementCommand.Page = page;
            m_toBackElementCommand.Page = page;
            m_backwardElementCommand.Page = page;
        }

        private MyToolStripButton createFreezeToolStripButton()
        {
            string text = getTextFreeze();
            m_freezeToolStripButton = createMyToolStripButton(text, "fix.png", m_freezeElementCommand);

            // 增加事件
            m_freezeElementCommand.CheckedChanged += m_freezeElementCommand_CheckedChanged;

            return m_freezeToolStripButton;
        }

        private void m_freezeElementCommand_CheckedChanged(object sender, System.EventArgs e)
        {
            string text = getTextFreeze();
            setTextMyToolStripButton(m_freezeToolStripButton, text);
        }

        private string getTextFreeze()
        {
            // While the command is checked the button shows the UNFREEZE text, otherwise FREEZE.
            if (m_freezeElementCommand.Checked)
            {
                return PDFMaker.Properties.Resource.UNFREEZE;
            }
            else
            {
                return PDFMaker.Properties.Resource.FREEZE;
            }
        }

        private MyToolStripButton createToFrontToolStripButton()
        {
            MyToolStripButton button = createMyToolStripButton(PDFMaker.Properties.Resource.BRINGFRONT,
                                                               "bring_to_front.png",
                                                               m_toFrontElementCommand);
            return button;
        }

        private MyToolStripButton createForwardToolStripButton()
        {
            MyToolStripButton button = createMyToolStripButton(PDFMaker.Properties.Resource.BRINGFORWARD,
                                                               "bring_forward.png",
                                                               m_forwardElementCommand);
            return button;
        }

        private MyToolStripButton createToBackToolStripButton()
        {
            MyToolStripButton button = createMyToolStripButton(PDFMaker.Properties.Resource.SENDBACK,
                                                            "send_to_back.png", m_toBackElementCommand);
            return button;
        }

        private MyToolStripButton createBackwardToolStripButton()
        {
            MyToolStripButton button = createMyToolStripButton(PDFMaker.Properties.Resource.SENDBACKWARD,
                                                            "send_backward.png", m_backwardElementCommand);
            return button;
        }
    }
}
