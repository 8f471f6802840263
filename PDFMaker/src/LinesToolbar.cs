/*
 * Toolbar for a multi-selection of straight and freehand lines, which may be mixed. It contributes
 * a separator, a stroke color button and a line width combo box to what ShapesToolbar builds, and
 * it refuses any selection that contains another kind of body. Instance creates the shared toolbar
 * on first use and returns it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using PDFDocumentComponents;

namespace PDFMaker
{
	/// <summary>
	/// 直线工具条
	/// </summary>
	internal class LinesToolbar:ShapesToolbar
	{
        //-----------------------------------------------------------------
        // Member Variable
        //-----------------------------------------------------------------

		private static LinesToolbar m_instance;

        //-----------------------------------------------------------------
        // Constructor
        //-----------------------------------------------------------------

		public LinesToolbar()
			: base()
		{
		}

        //-----------------------------------------------------------------
        // Public Attribute
        //-----------------------------------------------------------------

        public override List<UIElement> UIElements
        {
            set
            {
                // Each body must be a LineBase or a FreehandLineBase. For example, two lines plus
                // one freehand line pass, but one body of any other type makes the whole
                // assignment throw before the base setter runs. Null and empty lists pass
                // unchecked.
                if (null != value)
                {
                    for (int i = 0; i < value.Count; i++)
                    {
                        if ( (!(value[i].Body is PDFDocumentComponents.LineBase))
                           &&(!(value[i].Body is PDFDocumentComponents.FreehandLineBase))) 
                           throw (new System.ArgumentException("not valid type"));
                    }
                }
                base.UIElements = value;
            }
            get
            {
                return base.UIElements;
            }
        }

        //-----------------------------------------------------------------
        // Public Function
        //-----------------------------------------------------------------

        /// <summary>
        /// 单件模式
        /// </summary>
        public static UIElementsToolbar Instance()
        {
            if (null == m_instance)
            {
                m_instance = new LinesToolbar();
            }
            return m_instance;
        }

        //-----------------------------------------------------------------
        // Protecteted Function
        //-----------------------------------------------------------------

        protected override ToolStripItem[] specialCreate()
        {
            // The items match LineToolbar, so single and multiple line selections show the same
            // controls.
            ToolStripItem[] sepcial = new ToolStripItem[] {
                    createToolStripSeparator(),
                    createStrokeColorToolStripButton(),
                    createLineWidthToolStripComboBox()
                };
            return sepcial;
        }
    }
}
