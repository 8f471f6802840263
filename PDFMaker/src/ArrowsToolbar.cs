/*
 * Specializes the shapes toolbar for arrow elements. It accepts only element lists whose bodies
 * are ArrowBase, and it adds a separator, a stroke-color button and a line-width combo after the
 * general buttons that UIElementsToolbar builds. Update and the shape commands come unchanged from
 * ShapesToolbar.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PDFDocumentComponents;

namespace PDFMaker
{
    class ArrowsToolbar : ShapesToolbar
    {
        /// <summary>
        /// This field is separate from the m_instance fields of the base classes, so
        /// ArrowsToolbar.Instance() returns its own object.
        /// </summary>
        static private ArrowsToolbar m_instance;

        public ArrowsToolbar()
            : base()
        {
        }

        override public List<UIElement> UIElements
        {
            get
            {
                return base.UIElements;
            }

            set
            {
                // The whole list is checked before anything is stored, so a rejected list leaves
                // the previous selection in place. A null list passes straight through.
                if (null != value)
                {
                    for (int i = 0; i < value.Count; i++)
                    {
                        if (!(value[i].Body is ArrowBase))
                            throw new System.ArgumentException("not valid type");
                    }
                }

                // Assigning here runs ShapesToolbar's setter, which also requires each Body to be
                // a Shape, before UIElementsToolbar stores the list.
                base.UIElements = value;
            }
        }

        static new public UIElementsToolbar Instance()
        {
            if (null == m_instance)
            {
                m_instance = new ArrowsToolbar();
            }
            return m_instance;
        }

        protected override ToolStripItem[] specialCreate()
        {
            // With the five general buttons, this makes m_items hold 8 items in all.
            ToolStripItem[] parts =
            { 
                this.createToolStripSeparator(),
                this.createStrokeColorToolStripButton(),
                this.createLineWidthToolStripComboBox()
            };

            return parts;
        }
    }
} 
