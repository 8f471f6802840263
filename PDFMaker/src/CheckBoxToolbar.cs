/*
 * Toolbar for a single selected check box. After the general element buttons it adds a separator
 * and three color buttons, for fill, stroke and font. All three are bound to commands that
 * ShapeToolbar creates and, on each Update, points at the element's shape. Instance returns one
 * lazily created shared toolbar.
 */
using System;
using System.Windows.Forms;

using PDFDocumentComponents;

namespace PDFMaker
{
	/// <summary>
	/// 复选框工具条
	/// </summary>
	internal class CheckBoxToolbar:ShapeToolbar
	{
        //-----------------------------------------------------------------
        // Member Variable
        //-----------------------------------------------------------------

		private static CheckBoxToolbar m_instance;

        //-----------------------------------------------------------------
        // Constructor
        //-----------------------------------------------------------------

		public CheckBoxToolbar()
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
                // Null clears the selection. Otherwise the body must be a CheckBoxBase, and
                // ShapeToolbar's setter then also requires it to be a Shape before it is stored.
                if (null != value)
                {
                    if (!(value.Body is PDFDocumentComponents.CheckBoxBase)) throw (new System.ArgumentException("not valid type"));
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
            if (null == m_instance)
            {
                m_instance = new CheckBoxToolbar();
            }
            return m_instance;
        }

        //-----------------------------------------------------------------
        // Protecteted Function
        //-----------------------------------------------------------------

        protected override ToolStripItem[] specialCreate()
        {
            // Unlike the arrow and line toolbars, this list has no line width combo box; instead
            // it adds fill and font color buttons.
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
