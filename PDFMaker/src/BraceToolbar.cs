/*
 * Toolbar for a single selected brace. It reuses ShapeToolbar's stroke color and line width items
 * and adds a rotate button driven by a ChangeRotationBraceCommand. When the selection changes,
 * Update first lets the base classes retarget the element and shape commands, then points the
 * rotation command at the element's BraceBase body.
 */
using System;
using System.Windows.Forms;

using PDFDocumentComponents;

namespace PDFMaker
{
	/// <summary>
	/// 组合符工具条
	/// </summary>
	internal class BraceToolbar:ShapeToolbar
	{
        //-----------------------------------------------------------------
        // Member Variable
        //-----------------------------------------------------------------

		private static BraceToolbar m_instance;

        /// <summary>
        /// Created in createCommand and reassigned a target on every Update. The rotate button
        /// holds this same instance, so it acts on whichever brace setBrace last assigned.
        /// </summary>
        private ChangeRotationBraceCommand m_changeRotationBraceCommand;

        //-----------------------------------------------------------------
        // Constructor
        //-----------------------------------------------------------------

		public BraceToolbar()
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
                if (null != value)
                {
                    // A non-brace body throws ArgumentException before anything is stored; null
                    // passes and clears the selection.
                    if (!(value.Body is PDFDocumentComponents.BraceBase)) throw (new System.ArgumentException("not valid type"));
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
                m_instance = new BraceToolbar();
            }
            return m_instance;
        }

        /// <summary>
        /// 更新状态
        /// </summary>
        public override void Update()
        {
            // Until create has filled m_items there is nothing to refresh, so a selection change
            // that arrives earlier is ignored.
            if (null == m_items) return;

            base.Update();
            setBrace();
        }

        //-----------------------------------------------------------------
        // Protecteted Function
        //-----------------------------------------------------------------

        protected override void createCommand()
        {
            // The base commands must exist first, because the stroke and line width items in
            // specialCreate are built from them. The rotate button needs the command made on the
            // next line.
            base.createCommand();

            m_changeRotationBraceCommand = new ChangeRotationBraceCommand();
        }

        protected override ToolStripItem[] specialCreate()
        {
            ToolStripItem[] sepcial = new ToolStripItem[] {
                    createToolStripSeparator(),
                    createStrokeColorToolStripButton(),
                    createLineWidthToolStripComboBox(),
                    createToolStripSeparator(),
                    createRotateToolStripButton()
                };
            return sepcial;
        }

        //-----------------------------------------------------------------
        // Private Function
        //-----------------------------------------------------------------

        private void setBrace()
        {
            BraceBase brace = null;
            // With no selection the rotation command receives a null brace, so it no longer refers
            // to the previously selected one.
            if (null != m_element)
            {
                brace = m_element.Body as BraceBase;
            }
            m_changeRotationBraceCommand.Brace = brace;
        }

        private MyToolStripButton createRotateToolStripButton()
        {
            MyToolStripButton button = createMyToolStripButton(PDFMaker.Properties.Resource.ROTATE,
                                                               "rotate_cw.png", m_changeRotationBraceCommand);
            return button;
        }
    }
}
