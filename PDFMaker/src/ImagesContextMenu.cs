/*
 * Context menu for image elements that adds no items of its own. specialCreate returns an empty
 * array, and Update only guards the base refresh. The UIElements setter admits only ImageBase
 * bodies, and Instance returns one lazily created menu.
 */
using System.Collections.Generic;
using PDFDocumentComponents;
using System.Windows.Forms;

namespace PDFMaker
{
    class ImagesContextMenu : UIElementsContextMenu
    {
        static ImagesContextMenu m_instance;
        
        public ImagesContextMenu()
        {
            
        }

        public override List<UIElement> UIElements
        {
            get
            {
                return base.UIElements;
            }
            // A non-image body, or a null one, throws ArgumentException before base.UIElements is
            // touched. A null list passes straight through.
            set
            {
                if (null != value)
                {
                    for (int i = 0; i < value.Count; ++i)
                    {
                        if (!(value[i].Body is ImageBase))
                            throw new System.ArgumentException("not valid type");
                    }
                }
                base.UIElements = value;
            }
        }

        /// <summary>
        /// Lazy single instance held in this class's own static field.
        /// </summary>
        public static new UIElementsContextMenu Instance()
        {
            if (null == m_instance)
            {
                m_instance = new ImagesContextMenu();
            }
            return m_instance;
        }

        /// <summary>
        /// Returns without calling the base while m_items is null.
        /// </summary>
        public override void Update()
        {
            if (null == m_items) 
                return;
            
            base.Update();
        }

        /// <summary>
        /// Empty array, so the menu shows only what the base supplies.
        /// </summary>
        protected override ToolStripItem[] specialCreate()
        {
            ToolStripItem[] result = new ToolStripItem[]
            {
            };

            return result;
        }
        
        private void setImages()
        {
            List<ImageBase> tables = null;
            if (m_elements != null && 0 != m_elements.Count)
            {
                tables = new List<ImageBase>(m_elements.Count);
                for (int i = 0; i < m_elements.Count; ++i)
                {
                    tables.Insert(i, m_elements[i].Body as ImageBase);
                }
            }
        }
    }
}
