/*
 * Limits a shape context menu to arrow elements and adds a colour submenu. The UIElements setter
 * rejects any list with a non-arrow body. Instance hands out one lazily created menu.
 * specialCreate returns a separator followed by a Color item whose drop-down holds the stroke
 * colour and line width entries.
 */
using System.Collections.Generic;
using PDFDocumentComponents;
using System.Windows.Forms;

namespace PDFMaker
{
    class ArrowsContextMenu : ShapesContextMenu
    {
        static ArrowsContextMenu m_instance;
        
        public ArrowsContextMenu()
        {
            
        }

        public override List<UIElement> UIElements
        {
            get
            {
                return base.UIElements;
            }
            // Every element is checked before base.UIElements is assigned. One wrong body,
            // including a null one, throws ArgumentException and leaves the stored list as it was.
            // A null list skips the loop and is passed on unchanged.
            set
            {
                if (null != value)
                {
                    for (int i = 0; i < value.Count; ++i)
                    {
                        if (!(value[i].Body is ArrowBase))
                            throw new System.ArgumentException("not valid type");
                    }
                }
                base.UIElements = value;
            }
        }

        /// <summary>
        /// Hides the base Instance with this class's own static field, so the arrow menu gets its
        /// own single object and never shares one with the other menus.
        /// </summary>
        public static new UIElementsContextMenu Instance()
        {
            if (null == m_instance)
            {
                m_instance = new ArrowsContextMenu();
            }
            return m_instance;
        }

        protected override ToolStripItem[] specialCreate()
        {
            ToolStripItem[] result = new ToolStripItem[]
            {
                createToolStripSeparator(), //0
                createColorToolStripMenuItem() //1
            };

            return result;
        }
        
        private MyToolStripMenuItem createColorToolStripMenuItem()
        {
            MyToolStripMenuItem result = new MyToolStripMenuItem();
            result.DropDownItems.AddRange( new ToolStripItem[] {
                createStrokeColorToolStripMenuItem(),
                createLineWidthToolStripMenuItem() });
            result.Text = Properties.Resource.COLOR;
            return result;
        }
    }
}
