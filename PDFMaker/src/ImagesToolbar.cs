/*
 * Toolbar for a selection of one or more images. The setter accepts only lists in which every
 * element has an ImageBase body. specialCreate contributes no items of its own, so the toolbar
 * holds whatever the UIElementsToolbar base builds. It derives directly from UIElementsToolbar
 * rather than a shape toolbar, so no fill, stroke or line width commands are involved. Instance
 * returns one lazily created shared toolbar.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using PDFDocumentComponents;

namespace PDFMaker
{
	/// <summary>
	/// 图像工具条
	/// </summary>
	internal class ImagesToolbar:UIElementsToolbar
	{
        //-----------------------------------------------------------------
        // Member Variable
        //-----------------------------------------------------------------

		private static ImagesToolbar m_instance;

        //-----------------------------------------------------------------
        // Constructor
        //-----------------------------------------------------------------

		public ImagesToolbar()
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
                // A single non-image body anywhere in the list throws ArgumentException before the
                // base class sees the list; null and empty lists pass.
                if (null != value)
                {
                    for (int i = 0; i < value.Count; i++)
                    {
                        if (!(value[i].Body is PDFDocumentComponents.ImageBase)) throw (new System.ArgumentException("not valid type"));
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
                m_instance = new ImagesToolbar();
            }
            return m_instance;
        }

        /// <summary>
        /// 更新状态
        /// </summary>
        public override void Update()
        {
            // With no built items the call ends here; otherwise the base class does the whole
            // refresh.
            if (null == m_items) return;

            base.Update();
        }

        //-----------------------------------------------------------------
        // Protecteted Function
        //-----------------------------------------------------------------

        protected override ToolStripItem[] specialCreate()
        {
            // Returns an empty array rather than null, so code that appends the special items to
            // the general ones simply adds nothing.
            ToolStripItem[] sepcial = new ToolStripItem[] { };
            return sepcial;
        }

        //-----------------------------------------------------------------
        // Private Function
        //-----------------------------------------------------------------

        private void setImages()
        {
            List<ImageBase> shapes = null;
            // Builds one ImageBase per selected element, in selection order, and leaves the list
            // null for a null or empty selection.
            if ((null != m_elements) && (0 != m_elements.Count))
            {
                shapes = new List<ImageBase>(m_elements.Count);

                for (int i = 0; i < m_elements.Count; i++)
                {
                    shapes.Insert(i, m_elements[i].Body as ImageBase);
                }
            }
        }
    }
}
