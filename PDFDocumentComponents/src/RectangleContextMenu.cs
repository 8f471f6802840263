/*
 * Context menu for a single rectangle or polygon element. It adds one colour submenu to the shape
 * menu with fill and stroke toggles, fill and stroke colours and line width. It creates no
 * commands of its own, so every item comes from inherited helper methods.
 */
using System;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    public class RectangleContextMenu : ShapeContextMenu
    {
        private static RectangleContextMenu _instance;

        public RectangleContextMenu(MainAppPresenter appPresenter)
            : base(appPresenter)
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
                // Polygons are accepted alongside rectangles. Any other non-null body throws
                // ArgumentException and the current element is kept.
                if (value != null && !(value.Body is RectangleBase) && !(value.Body is PolygonBase))
                {
                    throw new ArgumentException("not valid type");
                }
                base.UIElement = value;
            }
        }

        /// <summary>
        /// Only the first call's presenter is used to build the single shared menu.
        /// </summary>
        public static UIElementContextMenu Instance(MainAppPresenter appPresenter)
        {
            if (_instance == null)
            {
                _instance = new RectangleContextMenu(appPresenter);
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
            // The submenu order is toggles first, then colours, then line width.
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
