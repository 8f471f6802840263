/*
 * Context menu for several selected rectangles or polygons. It adds a separator and a colour
 * submenu with fill and stroke toggles, fill and stroke colours and line width, all built from the
 * multi-shape base helpers. It declares no commands and no Update override.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace PDFDocumentComponents
{
    public class RectanglesContextMenu : ShapesContextMenu
    {
        private static RectanglesContextMenu _instance;

        public RectanglesContextMenu(MainAppPresenter appPresenter)
            : base(appPresenter)
        {
        }

        public override List<UIElement> UIElements
        {
            get
            {
                return base.UIElements;
            }
            set
            {
                // Every element is checked before storing. A list with two rectangles and one
                // element of another type throws ArgumentException and the previous list remains.
                // Null and empty lists are allowed.
                if (value != null)
                {
                    for (int i = 0; i < value.Count; i++)
                    {
                        if (!(value[i].Body is RectangleBase) && !(value[i].Body is PolygonBase))
                        {
                            throw new ArgumentException("not valid type");
                        }
                    }
                }
                base.UIElements = value;
            }
        }

        /// <summary>
        /// Single shared menu, built with the presenter from the first call only.
        /// </summary>
        public static UIElementsContextMenu Instance(MainAppPresenter appPresenter)
        {
            if (_instance == null)
            {
                _instance = new RectanglesContextMenu(appPresenter);
            }
            return _instance;
        }

        protected override ToolStripItem[] specialCreate()
        {
            return new ToolStripItem[]
                {
                    createToolStripSeparator(),
                    createColorSubMenuItem()
                };
        }

        private MyToolStripMenuItem createColorSubMenuItem()
        {
            MyToolStripMenuItem colorPropertyMenuItem = new MyToolStripMenuItem();
            // Same entries in the same order as the single-rectangle menu, so both menus match.
            colorPropertyMenuItem.DropDownItems.AddRange(new ToolStripItem[]
                        {
                            createIsFillToolStripMenuItem(), 
                            createIsStrokeToolStripMenuItem(), 

                            createFillColorToolStripMenuItem(),
                            createStrokeColorToolStripMenuItem(),

                            createLineWidthToolStripMenuItem()
                        });
            colorPropertyMenuItem.Text = Properties.Resource.COLOR;

            return colorPropertyMenuItem;
        }
    }
}
