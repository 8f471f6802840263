/*
 * Toolbar for several selected rectangles or polygons. After the shape toolbar's items it adds
 * fill and stroke toggles, fill and stroke colour buttons, and dash style and line width combo
 * boxes. Only the list setter's type check and the singleton are specific to this class.
 */
using System;
using System.Collections.Generic;

namespace PDFDocumentComponents
{
    public class RectanglesToolbar : ShapesToolbar
    {
        private static RectanglesToolbar _instance;

        public RectanglesToolbar(MainAppPresenter appPresenter)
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
                if (value != null)
                {
                    for (int i = 0; i < value.Count; i++)
                    {
                        // Any element that is neither a rectangle nor a polygon throws
                        // ArgumentException before the base stores the list. Null passes through.
                        if (!(value[i].Body is RectangleBase) && !(value[i].Body is PolygonBase))
                        {
                            throw new ArgumentException("not valid type");
                        }
                    }
                }
                base.UIElements = value;
            }
        }

        #region Operation

        /// <summary>
        /// Later calls ignore their presenter and return the instance built on the first call.
        /// </summary>
        public static UIElementsToolbar Instance(MainAppPresenter appPresenter)
        {
            if (_instance == null)
            {
                _instance = new RectanglesToolbar(appPresenter);
            }
            return _instance;
        }

        #endregion Operation

        protected override System.Windows.Forms.ToolStripItem[] specialCreate()
        {
            // Unlike the rectangle context menus, a dash style selector is offered here.
            return new System.Windows.Forms.ToolStripItem[] 
            {
                createToolStripSeparator(),
                createIsFillToolStripButton(),                
                createIsStrokeToolStripButton(),
                createFillColorToolStripButton(),
                createStrokeColorToolStripButton(),
                createDashStyleToolStripComboBox(),
                createLineWidthToolStripComboBox()
            };
        }
    }
}
