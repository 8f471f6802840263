/*
 * Provides one shared, lazily created context menu for straight and freehand lines. It adds a
 * separator and a Color submenu with stroke color and line width to the shape items.
 */
using System;
using System.Collections.Generic;
using PDFDocumentComponents;
using System.Windows.Forms;
using PDFMaker.Properties;

namespace PDFMaker
{
    class LineContextMenu : ShapeContextMenu
    {
        private static LineContextMenu m_instance;

        public LineContextMenu()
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
                    // Both LineBase and FreehandLineBase bodies are accepted; any other non-null
                    // body throws ArgumentException, while null clears the element.
                    if (!(value.Body is LineBase) && !(value.Body is FreehandLineBase)) throw new ArgumentException("not valid type");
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
        /// The first call creates the menu and later calls return the same one, so one menu serves
        /// every line.
        /// </summary>
        public static UIElementContextMenu Instance()
        {
            if (null == m_instance)
            {
                m_instance = new LineContextMenu();
            }
            return m_instance;
        }
        #endregion

        #region

        protected override ToolStripItem[] specialCreate()
        {
            ToolStripItem[] items = new ToolStripItem[]{
                createToolStripSeparator(),
                createColorToolStripMenuItem()};
            return items;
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
        #endregion

    }
}
