/*
 * Toolbar for one selected straight or freehand line. It adds a separator, a stroke color button
 * and a line width combo box to the general element buttons. The commands behind these items are
 * supplied and retargeted by ShapeToolbar. Instance returns one lazily created shared instance.
 */
using System;
using System.Windows.Forms;

using PDFDocumentComponents;

namespace PDFMaker
{
	/// <summary>
	/// 直线工具条
	/// </summary>
	internal class LineToolbar:ShapeToolbar
	{
        //-----------------------------------------------------------------
        // Member Variable
        //-----------------------------------------------------------------

		private static LineToolbar m_instance;

        //-----------------------------------------------------------------
        // Constructor
        //-----------------------------------------------------------------

		public LineToolbar()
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
                // Throws only when the body is neither a LineBase nor a FreehandLineBase, so
                // either kind is accepted; null clears the selection. The value must still pass
                // ShapeToolbar's Shape check.
                if (null != value)
                {
                    if ((!(value.Body is PDFDocumentComponents.LineBase))
                       && (!(value.Body is PDFDocumentComponents.FreehandLineBase)))
                           throw (new System.ArgumentException("not valid type"));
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
                m_instance = new LineToolbar();
            }
            return m_instance;
        }

        //-----------------------------------------------------------------
        // Protecteted Function
        //-----------------------------------------------------------------

        protected override ToolStripItem[] specialCreate()
        {
            // These are the same items as the arrow toolbar. The combo box is bound to the
            // LineWidthChangedCommand that ShapeToolbar points at the selected shape.
            ToolStripItem[] sepcial = new ToolStripItem[] {
                    createToolStripSeparator(),
                    createStrokeColorToolStripButton(),
                    createLineWidthToolStripComboBox()
                };
            return sepcial;
        }
    }
}
