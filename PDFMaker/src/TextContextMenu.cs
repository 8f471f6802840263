/*
 * Builds the right-click menu for elements whose body is a TextBlockWithCarriage, shared through
 * Instance. createCommand makes one command per menu action, and specialCreate arranges those
 * commands into font, alignment, border, text-state and color items. Update re-targets the
 * commands at the current element: the text commands receive the text block, and the color and
 * line commands receive its BorderedRect. The command fields must exist before specialCreate runs,
 * because each item builder passes a field on as it is at that moment.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using PDFDocumentComponents;
using PDFMaker.Properties;

namespace PDFMaker
{
    internal class TextContextMenu : UIElementContextMenu
    {
        /// <summary>
        /// Shared instance created on the first call to Instance.
        /// </summary>
        private static TextContextMenu m_instance = null;

        /// <summary>
        /// Kept so the show-border and text-state items stay reachable after the menu is built.
        /// </summary>
        private MyToolStripMenuItem m_changeShowBorderToolStripMenuItem;
        private MyToolStripMenuItem m_changeTextStateToolStripMenuItem;

        private ChangeFontCommand m_changeFontCommand;
        private ChangeAlignLeftCommand m_changeAlignLeftCommand;
        private ChangeAlignCenterCommand m_changeAlignCenterCommand;
        private ChangeAlignRightCommand m_changeAlignRightCommand;
        private ChangeShowBorderCommand m_changeShowBorderCommand;
        private ChangeTextStateCommand m_changeTextStateCommand;
        private ChangeFillColorCommand m_changeFillColorCommand;
        private ChangeIsFillCommand m_changeIsFillCommand;
        private ChangeStrokeColorCommand m_changeStrokeColorCommand;
        private ChangeIsStrokeCommand m_changeIsStrokeCommand;
        private ChangeLineWidthCommand m_changeLineWidthCommand;


        public TextContextMenu()
        { 
        }

        public override UIElement UIElement
        {
            get
            {
                return base.UIElement;
            }
            set
            {
                // A null element is accepted to detach the menu; any other body type throws
                // ArgumentException, which setShape's unchecked cast relies on.
                if (null != value)
                {
                    if (!(value.Body is TextBlockWithCarriage)) throw new ArgumentException("not valid type");
                }
                base.UIElement = value;
            }
        }

        public static UIElementContextMenu Instance()
        {
            // Created lazily, so later calls return this same object, still pointed at whatever
            // element it was last given.
            if (null == m_instance)
            {
                m_instance = new TextContextMenu();
            }
            return m_instance;
        }

        public override void Update()
        {
            // Returns early while the menu's items have not been created yet.
            if (null == m_items) return;

            base.Update();

            // The text and shape commands are re-targeted on every update, so they act on the
            // element currently set.
            setTextBlock();
            setShape();
        }


        protected override void createCommand()
        {
            // Base commands are created first; the eleven text and shape commands follow and
            // replace any from a previous call.
            base.createCommand();

            m_changeFontCommand = new ChangeFontCommand();
            m_changeAlignLeftCommand = new ChangeAlignLeftCommand();
            m_changeAlignCenterCommand = new ChangeAlignCenterCommand();
            m_changeAlignRightCommand = new ChangeAlignRightCommand();
            m_changeShowBorderCommand = new ChangeShowBorderCommand();
            m_changeTextStateCommand = new ChangeTextStateCommand();

            m_changeFillColorCommand = new ChangeFillColorCommand();
            m_changeIsFillCommand = new ChangeIsFillCommand();
            m_changeStrokeColorCommand = new ChangeStrokeColorCommand();
            m_changeIsStrokeCommand = new ChangeIsStrokeCommand();
            m_changeLineWidthCommand = new ChangeLineWidthCommand();
        }

        protected override ToolStripItem[] specialCreate()
        {
            // Order here is the menu order: separator, font, alignment submenu, show border, text
            // state, separator, then the color submenu.
            ToolStripItem[] items = new ToolStripItem[] {  createToolStripSeparator(),
                                                           createChangeFontToolStripMenuItem(),
                                                           createChangeAlignToolStripMenuItem(),
                                                           createChangeShowBorderToolStripMenuItem(),
                                                           createChangeTextStateToolStripMenuItem(),
                                                           createToolStripSeparator(),
                                                           createColorToolStripMenuItem() };
            return items;
        }

        private MyToolStripMenuItem createColorToolStripMenuItem()
        {
            MyToolStripMenuItem item = new MyToolStripMenuItem();
            System.Windows.Forms.ToolStripItemCollection coll = item.DropDownItems;
            // The color submenu lists the with-fill and with-stroke items before the two color
            // items, then line width.
            coll.AddRange(new ToolStripItem[] { createIsFillToolStripMenuItem(),
                                                createIsStrokeToolStripMenuItem(),
                                                createFillColorToolStripMenuItem(),
                                                createStrokeColorToolStripMenuItem(),
                                                createLineWidthToolStripMenuItem() });
            item.Text = Resource.COLOR;

            return item;
        }

        private MyToolStripMenuItem createChangeFontToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.FONT, m_changeFontCommand);
            return item;
        }

        private MyToolStripMenuItem createChangeAlignToolStripMenuItem()
        {
            // Alignment is a submenu of three items, each with its own icon file and command.
            MyToolStripMenuItem item = new MyToolStripMenuItem();
            item.DropDownItems.Add(createAlignLeftToolStripButton());
            item.DropDownItems.Add(createAlignCenterToolStripButton());
            item.DropDownItems.Add(createAlignRightToolStripButton());
            item.Text = Resource.ALIGN;

            return item;
        }

        private MyToolStripMenuItem createAlignLeftToolStripButton()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.LEFT, "align_left.png", m_changeAlignLeftCommand);
            return item;
        }

        private MyToolStripMenuItem createAlignCenterToolStripButton()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.CENTER, "align_center.png", m_changeAlignCenterCommand);
            return item;
        }

        private MyToolStripMenuItem createAlignRightToolStripButton()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.RIGHT, "align_right.png", m_changeAlignRightCommand);
            return item;
        }

        private MyToolStripMenuItem createChangeShowBorderToolStripMenuItem()
        {
            m_changeShowBorderToolStripMenuItem = createMyToolStripMenuItem(Resource.SHOWBORDER, m_changeShowBorderCommand);
            return m_changeShowBorderToolStripMenuItem;
        }

        private MyToolStripMenuItem createChangeTextStateToolStripMenuItem()
        {
            m_changeTextStateToolStripMenuItem = createMyToolStripMenuItem(Resource.ISEDITBOX, m_changeTextStateCommand);
            return m_changeTextStateToolStripMenuItem;
        }

        private MyToolStripMenuItem createFillColorToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.FILLCOLOR, "fill_color.png", m_changeFillColorCommand);
            return item;
        }

        private MyToolStripMenuItem createIsFillToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.WITHFILL, "fill.png", m_changeIsFillCommand);
            return item;
        }

        private MyToolStripMenuItem createStrokeColorToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.STROKECOLOR, "stroke_color.png", m_changeStrokeColorCommand);
            return item;
        }

        private MyToolStripMenuItem createIsStrokeToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.WITHSTROKE, "stroke.png", m_changeIsStrokeCommand);
            return item;
        }

        private MyToolStripMenuItem createLineWidthToolStripMenuItem()
        {
            // Font, show border, text state and line width items are built without an icon, unlike
            // the alignment and color items.
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.LINEWIDTH, m_changeLineWidthCommand);
            return item;
        }

        private void setTextBlock()
        {
            // With no element, each of the six text commands receives null.
            TextBlockWithCarriage textBlock = null;
            if (null != m_element)
            {
                textBlock = m_element.Body as TextBlockWithCarriage;
            }

            m_changeFontCommand.TextBlock = textBlock;
            m_changeAlignLeftCommand.TextBlock = textBlock;
            m_changeAlignCenterCommand.TextBlock = textBlock;
            m_changeAlignRightCommand.TextBlock = textBlock;
            m_changeShowBorderCommand.TextBlock = textBlock;
            m_changeTextStateCommand.TextBlock = textBlock;
        }

        private void setShape()
        {
            Shape shape = null;
            if (null != m_element)
            {
                // Casts without a check, relying on the UIElement setter having rejected other
                // body types; with no element the five shape commands receive null.
                shape = (m_element.Body as TextBlockWithCarriage).BorderedRect;
            }

            // The five color and line commands share the same BorderedRect object of the text
            // block.
            m_changeFillColorCommand.Shape = shape;
            m_changeIsFillCommand.Shape = shape;
            m_changeStrokeColorCommand.Shape = shape;
            m_changeIsStrokeCommand.Shape = shape;
            m_changeLineWidthCommand.Shape = shape;
        }
    }
}
