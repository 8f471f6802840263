/*
 * Toolbar shown when a single arrow is selected. After the general element buttons it adds a
 * separator, a stroke color button and a line width combo box, all bound to shape commands that
 * ShapeToolbar creates and retargets. Instance hands out one lazily created shared toolbar.
 */
using System;
using System.Windows.Forms;

using PDFDocumentComponents;

namespace PDFMaker
{
	/// <summary>
	/// 箭头工具条
	/// </summary>
	internal class ArrowToolbar : ShapeToolbar
	{
        //-----------------------------------------------------------------
        // Member Variable
        //-----------------------------------------------------------------

		private static ArrowToolbar m_instance;

        //-----------------------------------------------------------------
        // Constructor
        //-----------------------------------------------------------------

		public ArrowToolbar()
			: base()
		{
		}

        //-----------------------------------------------------------------
        // Public Attribute
        //-----------------------------------------------------------------

        public override UIElement UIElement
        {
            set
            {
                // Null is accepted and clears the selection. Any other element must have an
                // ArrowBase body, and the value then also has to pass ShapeToolbar's Shape check
                // before it is stored.
                if (null != value)
                {
                    if (!(value.Body is PDFDocumentComponents.ArrowBase)) throw (new System.ArgumentException("not valid type"));
                }
                base.UIElement = value;
            }
            get
            {
                return base.UIElement;
            }
        }

        //-----------------------------------------------------------------
        // Public Function
        //-----------------------------------------------------------------

        /// <summary>
        /// 单件模式
        /// </summary>
        public static UIElementToolbar Instance()
        {
            // Created on the first call and reused afterwards. This static field is separate from
            // the base classes' m_instance, so each toolbar type keeps its own instance.
            if (null == m_instance)
            {
                m_instance = new ArrowToolbar();
            }
            return m_instance;
        }

        //-----------------------------------------------------------------
        // Protecteted Function
        //-----------------------------------------------------------------

        protected override ToolStripItem[] specialCreate()
        {
            ToolStripItem[] sepcial = new ToolStripItem[] {
                    createToolStripSeparator(),
                    createStrokeColorToolStripButton(),
                    createLineWidthToolStripComboBox()
                };
            return sepcial;
        }
    }
}
