/*
 * Provides one shared context menu for brace elements that, beyond the shape items, offers stroke
 * color, line width and four fixed rotations. createCommand builds one rotation command per angle,
 * and the Rotation submenu binds each to a side label: 0 to LEFT, 90 to TOP, 180 to RIGHT and 270
 * to BOTTOM. Each Update points all four commands at the brace behind the current element, so
 * choosing an item acts on that brace.
 */
using System;
using System.Collections.Generic;
using PDFDocumentComponents;
using System.Windows.Forms;
using PDFMaker.Properties;

namespace PDFMaker
{
    class BraceContextMenu : ShapeContextMenu
    {
        private static BraceContextMenu m_instance;

        /// <summary>
        /// One command object per fixed angle; they live as long as the menu and are re-aimed on
        /// each Update rather than rebuilt.
        /// </summary>
        private ChangeFixedRotationBraceCommand m_changeRotation0BraceCommand;
        private ChangeFixedRotationBraceCommand m_changeRotation90BraceCommand;
        private ChangeFixedRotationBraceCommand m_changeRotation180BraceCommand;
        private ChangeFixedRotationBraceCommand m_changeRotation270BraceCommand;

        public BraceContextMenu()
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
                    // Null clears the element; any other element must have a BraceBase body.
                    if (!(value.Body is BraceBase)) throw new ArgumentException("not valid type");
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
        /// <summary>
        /// Built lazily once and shared by every brace.
        /// </summary>
        public static UIElementContextMenu Instance()
        {
            if (null == m_instance)
            {
                m_instance = new BraceContextMenu();
            }
            return m_instance;
        }
        #endregion

        #region
        public override void Update()
        {
            // Until the menu items exist there is nothing to refresh, so Update returns early.
            if (null == m_items) return;
            base.Update();
            // After the base refresh, the rotation commands are aimed at the current element's
            // brace.
            setBrace();
        }

        protected override void createCommand()
        {
            // Base commands are created first; the rotation commands have to exist before
            // specialCreate runs, because the rotation items bind these objects when they are
            // built.
            base.createCommand();

            m_changeRotation0BraceCommand = new ChangeFixedRotationBraceCommand();
            m_changeRotation0BraceCommand.Angle = 0;

            m_changeRotation90BraceCommand = new ChangeFixedRotationBraceCommand();
            m_changeRotation90BraceCommand.Angle = 90;

            m_changeRotation180BraceCommand = new ChangeFixedRotationBraceCommand();
            m_changeRotation180BraceCommand.Angle = 180;

            m_changeRotation270BraceCommand = new ChangeFixedRotationBraceCommand();
            m_changeRotation270BraceCommand.Angle = 270;
        }


        protected override ToolStripItem[] specialCreate()
        {
          

            // Menu order: separator, Color submenu, separator, Rotation submenu.
            ToolStripItem[] items = new ToolStripItem[]{
                createToolStripSeparator(),
                createColorToolStripMenuItem(),
                createToolStripSeparator(),
                createRotationToolStripMenuItem()};

            return items;
        }

        /// <summary>
        /// With no element, or with a body that is not a BraceBase, every rotation command gets a
        /// null brace.
        /// </summary>
        private void setBrace()
        {
            BraceBase brace = null;
            if (null != m_element)
            {
                brace = m_element.Body as BraceBase;
            }
            m_changeRotation0BraceCommand.Brace = brace;
            m_changeRotation90BraceCommand.Brace = brace;
            m_changeRotation180BraceCommand.Brace = brace;
            m_changeRotation270BraceCommand.Brace = brace;


        }
        private MyToolStripMenuItem createColorToolStripMenuItem()
        {
            MyToolStripMenuItem item = new MyToolStripMenuItem();
            item.DropDownItems.AddRange(new ToolStripItem[] {
                createStrokeColorToolStripMenuItem(),
                createLineWidthToolStripMenuItem()});
            item.Text = Resource.COLOR;
            return item;
        }

        private MyToolStripMenuItem createRotationToolStripMenuItem()
        {
            MyToolStripMenuItem item = new MyToolStripMenuItem();

            item.DropDownItems.AddRange(new ToolStripItem[] {
			    createRotatation0MenuItem(),createRotatation90MenuItem(),
			    createRotatation180MenuItem(),createRotatation270MenuItem()});
            item.Text = Resource.ROTATION;
            return item;
        }

        private MyToolStripMenuItem createRotatation0MenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(
                Resource.LEFT, m_changeRotation0BraceCommand);
            return item;
        }

        private MyToolStripMenuItem createRotatation90MenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(
                Resource.TOP, m_changeRotation90BraceCommand);
            return item;
        }


        private MyToolStripMenuItem createRotatation180MenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(
                Resource.RIGHT, m_changeRotation180BraceCommand);
            return item;
        }

        private MyToolStripMenuItem createRotatation270MenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(
                Resource.BOTTOM, m_changeRotation270BraceCommand);
            return item;
        }
        #endregion
    }
}
