/*
 * Toolbar for a multi-selection in which every element is a brace. It adds stroke color, line
 * width and rotate items to what ShapesToolbar builds. The rotate button drives one
 * ChangeRotationBracesCommand, which on each Update receives the list of BraceBase bodies from the
 * current selection. Instance hands out one lazily created shared toolbar.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using PDFDocumentComponents;

namespace PDFMaker
{
	/// <summary>
	/// 多个组合符的工具条
	/// </summary>
	internal class BracesToolbar:ShapesToolbar
	{
        //-----------------------------------------------------------------
        // Member Variable
        //-----------------------------------------------------------------

		private static BracesToolbar m_instance;

        private ChangeRotationBracesCommand m_changeRotationBracesCommand;

        //-----------------------------------------------------------------
        // Constructor
        //-----------------------------------------------------------------

		public BracesToolbar()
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
                // Every element is checked before the list reaches the base setter. A single
                // non-brace body anywhere makes the whole assignment throw, and the previous
                // selection is left in place. Null and empty lists both pass.
                if (null != value)
                {
                    for (int i = 0; i < value.Count; i++)
                    {
                        if (!(value[i].Body is PDFDocumentComponents.BraceBase)) throw (new System.ArgumentException("not valid type"));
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
                m_instance = new BracesToolbar();
            }
            return m_instance;
        }

        /// <summary>
        /// 更新状态
        /// </summary>
        public override void Update()
        {
            // Nothing is refreshed until create has filled m_items.
            if (null == m_items) return;

            // The base refresh runs first and setBraces runs after it, so the rotation command is
            // updated last.
            base.Update();
            setBraces();
        }

        //-----------------------------------------------------------------
        // Protecteted Function
        //-----------------------------------------------------------------

        protected override void createCommand()
        {
            base.createCommand();

            m_changeRotationBracesCommand = new ChangeRotationBracesCommand();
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

        private void setBraces()
        {
            List<BraceBase> braces = null;
            // A null or empty selection gives the command a null list, not an empty one.
            if ((null != m_elements) && (0 != m_elements.Count))
            {
                braces = new List<BraceBase>(m_elements.Count);

                for (int i = 0; i < m_elements.Count; i++)
                {
                    // Inserting at index i into a list that already holds i entries appends, so
                    // the order matches the selection; for example, three selected elements give a
                    // three-entry list in the same order. Elements set through UIElements have
                    // already passed the BraceBase check, so these casts are not null.
                    braces.Insert(i, m_elements[i].Body as BraceBase);
                }
            }
            m_changeRotationBracesCommand.Braces = braces;
        }

        private MyToolStripButton createRotateToolStripButton()
        {
            MyToolStripButton button = createMyToolStripButton(PDFMaker.Properties.Resource.ROTATE,
                                                               "rotate_cw.png", m_changeRotationBracesCommand);
            return button;
        }
    }
}
