/*
 * Provides one shared context menu for check box elements. It adds a Check item and a Color
 * submenu with fill, stroke and font color to the shape items. A single
 * ChangeCheckBoxCheckedStateCommand is created with the menu and re-aimed at the current check box
 * on each Update.
 */
using System;
using System.Collections.Generic;
using PDFDocumentComponents;
using System.Windows.Forms;
using PDFMaker.Properties;

namespace PDFMaker
{
    class CheckBoxContextMenu : ShapeContextMenu
    {
        private static CheckBoxContextMenu m_instance;

        private ChangeCheckBoxCheckedStateCommand m_changeCheckedStateCommand;

        public CheckBoxContextMenu()
            : base()
        {
        }

        #region property
        public override UIElement UIElement
        {
            set
            {
                if (null != value)
                {
                    // Null clears the element; any other element must have a CheckBoxBase body.
                    if (!(value.Body is CheckBoxBase)) throw new ArgumentException("not valid type");
                }
                base.UIElement = value;
            }
            get
            {
                return base.UIElement;
            }
        }
        #endregion

        #region static method
        public static UIElementContextMenu Instance()
        {
            if (null == m_instance)
            {
                m_instance = new CheckBoxContextMenu();
            }
            return m_instance;
        }
        #endregion

        #region
        public override void Update()
        {
            // There is nothing to refresh until the menu items have been built; once they exist,
            // the base refresh runs before the checked-state command is re-aimed.
            if (null == m_items) return;
            base.Update();
            setCheckBox();
        }

        protected override void createCommand()
        {
            base.createCommand();

            // Created once per menu and only re-targeted afterwards by setCheckBox.
            m_changeCheckedStateCommand = new ChangeCheckBoxCheckedStateCommand();
        }

        protected override ToolStripItem[] specialCreate()
        {
            

            // No separator sits between the Check item and the Color submenu.
            ToolStripItem[] items = new ToolStripItem[]{
                createToolStripSeparator(),
                createCheckedToolStripMenuItem(),
                createColorToolStripMenuItem()};

            return items;
        }

        private void setCheckBox()
        {
            // The local brace holds the current element's CheckBoxBase, and stays null when there
            // is no element or the body is of another type.
            CheckBoxBase brace = null;
            if (null != m_element)
            {
                brace = m_element.Body as CheckBoxBase;
            }
            m_changeCheckedStateCommand.CheckBox = brace;
        }

        private MyToolStripMenuItem createCheckedToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(
                Resource.CHECK, m_changeCheckedStateCommand);
            return item;
        }

        private MyToolStripMenuItem createColorToolStripMenuItem()
        {
            MyToolStripMenuItem item = new MyToolStripMenuItem();
            item.DropDownItems.AddRange(new ToolStripItem[] {
                createFillColorToolStripMenuItem(),
                createStrokeColorToolStripMenuItem(),
                createFontColorToolStripMenuItem()});
            item.Text = Resource.COLOR;
            return item;
        }
        #endregion
    }
}
