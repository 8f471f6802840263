/*
 * Toolbar for a multi-selection made up only of check boxes. It adds a separator and fill, stroke
 * and font color buttons to whatever ShapesToolbar builds. The setter rejects any selection that
 * contains a body which is not a check box. Instance hands out one lazily created shared instance,
 * separate from the instances of the other toolbar classes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using PDFDocumentComponents;

namespace PDFMaker
{
	/// <summary>
	/// 多个复选框的工具条
	/// </summary>
	internal class CheckBoxsToolbar:ShapesToolbar
	{
        //-----------------------------------------------------------------
        // Member Variable
        //-----------------------------------------------------------------

		private static CheckBoxsToolbar m_instance;

        //-----------------------------------------------------------------
        // Constructor
        //-----------------------------------------------------------------

		public CheckBoxsToolbar()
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
                // Each element is checked in turn. The first body that is not a CheckBoxBase
                // throws ArgumentException, the base setter is never reached, and nothing from the
                // new list is stored. A null list is passed on unchecked, and an empty one passes
                // the loop.
                if (null != value)
                {
                    for (int i = 0; i < value.Count; i++)
                    {
                        if (!(value[i].Body is PDFDocumentComponents.CheckBoxBase)) throw (new System.ArgumentException("not valid type"));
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
                m_instance = new CheckBoxsToolbar();
            }
            return m_instance;
        }

        //-----------------------------------------------------------------
        // Protecteted Function
        //-----------------------------------------------------------------

        protected override ToolStripItem[] specialCreate()
        {
            // These are the same four items as the single check box toolbar, so both selection
            // modes show matching controls.
            ToolStripItem[] sepcial = new ToolStripItem[] {
                    createToolStripSeparator(),
                    createFillColorToolStripButton(),
                    createStrokeColorToolStripButton(),
                    createFontColorToolStripButton()
                };
            return sepcial;
        }
    }
}
