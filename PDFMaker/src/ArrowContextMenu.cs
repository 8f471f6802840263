/*
 * Provides one shared, lazily created context menu for arrow elements. Its extra items are a
 * separator and a Color submenu holding the stroke color and line width entries, built by
 * inherited builders.
 */
using System;
using System.Collections.Generic;
using PDFDocumentComponents;
using System.Windows.Forms;
using PDFMaker.Properties;

namespace PDFMaker
{
    class ArrowContextMenu : ShapeContextMenu
    {
        private static ArrowContextMenu m_instance;

        public ArrowContextMenu()
            : base()
        {
        }

        #region property
        public override UIElement UIElement
        {
            set
            {
                // Null is allowed so the menu can be detached; any other element must have an
                // ArrowBase body, or an ArgumentException is thrown before the base setter runs.
                if (null != value)
                {
                    if (!(value.Body is ArrowBase)) throw new ArgumentException("not valid type");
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
        /// Creates the menu on the first call and returns that same menu afterwards, so its element
        /// is replaced rather than a new menu being built for each arrow.
        /// </summary>
        public static UIElementContextMenu Instance()
        {
            if (null == m_instance)
            {
                m_instance = new ArrowContextMenu();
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
