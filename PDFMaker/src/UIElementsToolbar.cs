/*
 * Base toolbar for selected page elements. It holds the current element list and a set of commands
 * for freezing elements and moving them in front of or behind others. Assigning UIElements or Page
 * calls Update, which pushes the elements and their page to those commands once the items exist.
 * create joins the general buttons with whatever specialCreate a subclass returns. createCommand
 * must run before the buttons are built, since each button factory reads a command field.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PDFDocumentComponents;

namespace PDFMaker
{
    class UIElementsToolbar : UIToolbar
    {
        /// <summary>
        /// Each subclass declares its own m_instance, so this one serves only
        /// UIElementsToolbar.Instance().
        /// </summary>
        static private UIElementsToolbar m_instance;

        /// <summary>
        /// Written by the Page setter. The commands' page is taken in setPage from the first
        /// element, not from this field.
        /// </summary>
        protected GraphicsPage m_page;
        /// <summary>
        /// The current selection; setElements and subclass refreshes read it, and subclass setters
        /// validate it before it is stored here.
        /// </summary>
        protected List<UIElement> m_elements;

        /// <summary>
        /// Kept so the CheckedChanged handler can change this button's text later.
        /// </summary>
        private MyToolStripButton m_freezeToolStripButton;
        private FreezeElementsCommand m_freezeElementsCommand;
        private ToFrontElementsCommand m_toFrontElementsCommand;
        private ForwardElementsCommand m_forwardElementsCommand;
        private ToBackElementsCommand m_toBackElementsCommand;
        private BackwardElementsCommand m_backwardElementsCommand;

        public UIElementsToolbar()
        {
        }

        public GraphicsPage Page
        {
            set
            {
                // Reassigning the same page object does not trigger Update.
                if (m_page == value)
                    return;

                m_page = value;
                this.Update();
            }
        }

        public virtual List<UIElement> UIElements
        {
            get
            {
                return m_elements;
            }

            set
            {
                // The check is by reference, so assigning the same list object again skips Update
                // even if its contents were changed in place.
                if (m_elements == value)
                    return;

                m_elements = value;
                this.Update();
            }
        }

        static public UIElementsToolbar Instance()
        {
            if (null == m_instance)
            {
                m_instance = new UIElementsToolbar();
            }
            return m_instance;
        }

        public override void Update()
        {
            // m_items is set by create, so Update does nothing until the items exist.
            if (null == m_items)
                return;

            // The page is set before the elements. Subclass overrides add their own lists after
            // this.
            this.setPage();
            this.setElements();
        }

        protected override void createCommand()
        {
            // Overrides extend this method by calling the base first, so these five commands
            // always exist before any subclass command.
            m_freezeElementsCommand = new FreezeElementsCommand();
            m_toFrontElementsCommand = new ToFrontElementsCommand();
            m_forwardElementsCommand = new ForwardElementsCommand();
            m_toBackElementsCommand = new ToBackElementsCommand();
            m_backwardElementsCommand = new BackwardElementsCommand();
        }

        protected override void create()
        {
            // General buttons always come first, then the subclass part, so m_items keeps that
            // order. For example, ArrowsToolbar gives 5 plus 3, which is 8 items.
            ToolStripItem[] generalPart = this.generalCreate();
            ToolStripItem[] specialPart = this.specialCreate();
            int itemsCount = generalPart.Length + specialPart.Length;

            List<ToolStripItem> items = new List<ToolStripItem>();
            items.AddRange(generalPart);
            items.AddRange(specialPart);
            m_items = items.ToArray();
        }

        protected ToolStripItem[] generalCreate()
        {
            ToolStripItem[] parts =
            { 
                this.createFreezeToolStripButton(),
                this.createToBackToolStripButton(),
                this.createBackwardToolStripButton(),
                this.createForwardToolStripButton(),
                this.createToFrontToolStripButton()
            };

            return parts;
        }

        /// <summary>
        /// By default there is no special part, so this class shows only the five general buttons.
        /// </summary>
        protected virtual ToolStripItem[] specialCreate()
        {
            ToolStripItem[] parts = {};

            return parts;
        }

        private void setElements()
        {
            // All five commands share the same list object as m_elements.
            m_freezeElementsCommand.Elements = m_elements;
            m_toFrontElementsCommand.Elements = m_elements;
            m_forwardElementsCommand.Elements = m_elements;
            m_toBackElementsCommand.Elements = m_elements;
            m_backwardElementsCommand.Elements = m_elements;
        }

        private void setPage()
        {
            GraphicsPage page = null;
            // The page is taken from the first element only and is null for a null or empty list.
            // Any later elements are assumed to be on the same page.
            if (m_elements != null && 0 != m_elements.Count)
            {
                page = m_elements[0].Body.Page as GraphicsPage;
            }

            // The freeze command receives elements only, never a page.
            m_toFrontElementsCommand.Page = page;
            m_forwardElementsCommand.Page = page;
            m_toBackElementsCommand.Page = page;
            m_backwardElementsCommand.Page = page;
        }

        private MyToolStripButton createFreezeToolStripButton()
        {
           string text = this.getTextFreeze();
           m_freezeToolStripButton = this.createMyToolStripButton(text, "fix.png", m_freezeElementsCommand);
          // The handler keeps the button text matched to the command's Checked state after the
          // button is created.
          m_freezeElementsCommand.CheckedChanged += new EventHandler(m_freezeElementsCommand_CheckedChanged); 
           return m_freezeToolStripButton; 
        }

        void m_freezeElementsCommand_CheckedChanged(object sender, EventArgs e) {
          string text = this.getTextFreeze();
          this.setTextMyToolStripButton(m_freezeToolStripButton, text); 
        }

        /// <summary>
        /// Returns UNFREEZE while the command is checked and FREEZE otherwise, so the label names
        /// the action a click will take.
        /// </summary>
        private string getTextFreeze() {
          string text; 
          if (m_freezeElementsCommand.Checked) { 
            text = Properties.Resource.UNFREEZE;
          } else {
            text = Properties.Resource.FREEZE;
          }
          return text; 
        }

        private MyToolStripButton createToFrontToolStripButton()
        {
          MyToolStripButton button =
            this.createMyToolStripButton(Properties.Resource.BRINGFRONT, "bring_to_front.png", m_toFrontElementsCommand);
          return button;
        }

        private MyToolStripButton createForwardToolStripButton()
        {
          MyToolStripButton button =
            this.createMyToolStripButton(Properties.Resource.BRINGFORWARD, "bring_forward.png", m_forwardElementsCommand);
          return button;
        }

        private MyToolStripButton createToBackToolStripButton()
        {
          MyToolStripButton button =
            this.createMyToolStripButton(Properties.Resource.SENDBACK, "send_to_back.png", m_toBackElementsCommand);
          return button;
        }

        private MyToolStripButton createBackwardToolStripButton()
        {
          MyToolStripButton button =
            this.createMyToolStripButton(Properties.Resource.SENDBACKWARD, "send_backward.png", m_backwardElementsCommand);
          return button;
        }
    }
} 
