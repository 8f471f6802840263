/*
 * Toolbar for rectangle and polygon elements, built on ShapesToolbar. After a separator it adds
 * fill and stroke toggles, fill and stroke colours, and line width. Its UIElements setter throws
 * ArgumentException when any element's Body is neither a RectangleBase nor a PolygonBase. The
 * check runs before the base setter, so a rejected list leaves the previous one in place, and a
 * null list is passed through. Instance hands out one lazily created shared instance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using PDFDocumentComponents;

namespace PDFMaker
{
    /// <summary>
    /// Класс реализует тулбар для прямоугольников
    /// </summary>
    class RectanglesToolbar : ShapesToolbar
    {
        #region fields
        private static RectanglesToolbar m_instance = null;
        #endregion

        #region constructors

        public RectanglesToolbar()
            : base()
        {
 
        }

        #endregion

        #region properties

        public override List<UIElement> UIElements
        {
            get { return base.UIElements; }
            set
            {
                if (null != value)
                {
                    
                    for (int i = 0; i < value.Count; i++)
                    {
                        // Each element is checked; a single element of another body type among any
                        // number of rectangles rejects the whole list.
                        if (!(value[i].Body is RectangleBase) && !(value[i].Body is PolygonBase)) throw new System.ArgumentException("not valid type");
                    }
                }
                base.UIElements = value;
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Предоставить объект.
        /// </summary>
        /// <returns>Объект.</returns>
        public static UIElementsToolbar Instance()
        {
            if (null == m_instance)
            {
                m_instance = new RectanglesToolbar();
            }
            return m_instance;
        }

        protected override ToolStripItem[] specialCreate()
        {
            return new ToolStripItem[] 
                    { 
                        createToolStripSeparator(),
                        createIsFillToolStripButton(),
                        createIsStrokeToolStripButton(),
                        createFillColorToolStripButton(),
                        createStrokeColorToolStripButton(),
                        createLineWidthToolStripComboBox(),
                    };
        }

        #endregion
    }
}
