/*
 * Context menu for radio button elements that adds a group-name action and a Color submenu with
 * fill and font colour items. createCommand creates the ChangeRadioButtonsGroupNamesCommand, and
 * specialCreate binds it to the GROUPNAME item. Each Update then passes the current radio buttons
 * to that command via setRadioButtons. The setter admits only RadioButtonBase bodies, and Instance
 * returns one lazily created menu.
 */
using System.Collections.Generic;
using PDFDocumentComponents;
using System.Windows.Forms;

namespace PDFMaker
{
    class RadioButtonsContextMenu : ShapesContextMenu
    {
        static RadioButtonsContextMenu m_instance;
        
        /// <summary>
        /// Null until createCommand runs, so setRadioButtons depends on that call having come
        /// first.
        /// </summary>
        ChangeRadioButtonsGroupNamesCommand m_changeGroupNamesCommand;
        
        public RadioButtonsContextMenu()
        {
            
        }

        public override List<UIElement> UIElements
        {
            get
            {
                return base.UIElements;
            }
            // Any body that is not a RadioButtonBase, null included, throws ArgumentException and
            // leaves the stored list unchanged. A null list is accepted.
            set
            {
                if (null != value)
                {
                    for (int i = 0; i < value.Count; ++i)
                    {
                        if (!(value[i].Body is RadioButtonBase))
                            throw new System.ArgumentException("not valid type");
                    }
                }
                base.UIElements = value;
            }
        }

        public static new UIElementsContextMenu Instance()
        {
            if (null == m_instance)
            {
                m_instance = new RadioButtonsContextMenu();
            }
            return m_instance;
        }

        /// <summary>
        /// Skips everything while m_items is null. Otherwise it refreshes the base first and then
        /// updates the group-name command's targets.
        /// </summary>
        public override void Update()
        {
            if (null == m_items) 
                return;
            
            base.Update();

            setRadioButtons();
        }

        protected override void createCommand()
        {
            base.createCommand();

            m_changeGroupNamesCommand = new ChangeRadioButtonsGroupNamesCommand();
        }

        /// <summary>
        /// Positions: separator, group-name item, Color submenu.
        /// </summary>
        protected override ToolStripItem[] specialCreate()
        {
            ToolStripItem[] result = new ToolStripItem[]
            {
                createToolStripSeparator(), //0
                createChangeGroupNamesToolStripMenuItem(), //1
                createColorToolStripMenuItem() //2
            };

            return result;
        }

        /// <summary>
        /// Produces one RadioButtonBase per element, in element order. With m_elements null or
        /// empty, the command receives null instead of an empty list.
        /// </summary>
        private void setRadioButtons()
        {
            List<RadioButtonBase> radioButtons = null;
            if (m_elements != null && 0 != m_elements.Count)
            {
                radioButtons = new List<RadioButtonBase>(m_elements.Count);
                for (int i = 0; i < m_elements.Count; ++i)
                {
                    radioButtons.Insert(i, m_elements[i].Body as RadioButtonBase);
                }
            }
            
            m_changeGroupNamesCommand.RadioButtons = radioButtons;
        }

        private MyToolStripMenuItem createChangeGroupNamesToolStripMenuItem()
        {
            MyToolStripMenuItem result = createMyToolStripMenuItem(
                PDFMaker.Properties.Resource.GROUPNAME,
                m_changeGroupNamesCommand);
            return result;
        }

        /// <summary>
        /// The Color drop-down holds fill and font colour entries only, with no stroke or line
        /// width.
        /// </summary>
        private MyToolStripMenuItem createColorToolStripMenuItem()
        {
            MyToolStripMenuItem result = new MyToolStripMenuItem();
            result.DropDownItems.AddRange(new ToolStripItem[] { 
                createFillColorToolStripMenuItem(),
                createFontColorToolStripMenuItem() });
            result.Text = Properties.Resource.COLOR;
            return result;
        }
    }
}
