/*
 * Context menu for rectangle and polygon elements. It adds one Color submenu after the shape
 * entries from the base class. The submenu groups fill and stroke toggles, fill and stroke colours
 * and line width, each built by inherited helpers. The menu is a lazily created shared instance,
 * and the element setter rejects other body types.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using PDFMaker;
using PDFMaker.Properties;
using PDFDocumentComponents;

namespace PDFMaker
{
    internal class RectangleContextMenu : ShapeContextMenu
    {
        private static RectangleContextMenu m_instance;

        #region ** Construction

        public RectangleContextMenu()
            : base()
        {
            
        }

        #endregion

        #region ** Properties

        public override UIElement UIElement
        {
            get
            {
                return base.UIElement;
            }

            // Both rectangle and polygon bodies pass, so polygons share this menu. Null clears the
            // element. Any other body type throws ArgumentException before the base stores it.
            set
            {
                if (null != value)
                {
                    if (!(value.Body is RectangleBase) && !(value.Body is PolygonBase)) throw new ArgumentException("not valid type");
                }
                base.UIElement = value;
            }
        }

        #endregion

        #region ** Methods

        /// <summary>
        /// Returned as the base context-menu type. It creates the menu on first call and reuses it
        /// afterwards.
        /// </summary>
        public static UIElementContextMenu Instance()
        {
            if (null == m_instance)
            {
                m_instance = new RectangleContextMenu();
            }

            return m_instance;
        } //method

        /// <summary>
        /// The separator keeps the Color submenu apart from the base entries above it.
        /// </summary>
        protected override ToolStripItem[] specialCreate()
        {
            ToolStripItem[] items;
            items = new ToolStripItem[] {
                createToolStripSeparator(),
                createColorToolStripMenuItem()
            };

            return items;
        } //method

        #endregion

        #region ** Local methods

        /// <summary>
        /// The order here is the order shown: fill toggle, stroke toggle, fill colour, stroke
        /// colour, line width.
        /// </summary>
        private MyToolStripMenuItem createColorToolStripMenuItem()
        {
            MyToolStripMenuItem item = new MyToolStripMenuItem();

            item.DropDownItems.AddRange(new ToolStripItem[] {
                                                createIsFillToolStripMenuItem(),
                                                createIsStrokeToolStripMenuItem(),
                                                createFillColorToolStripMenuItem(),
                                                createStrokeColorToolStripMenuItem(),
                                                createLineWidthToolStripMenuItem()
                                        });
            item.Text = Resource.COLOR;
            return item;
        } //method

        #endregion
    } //class
} //namespace
