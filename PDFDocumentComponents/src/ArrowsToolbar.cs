namespace PDFDocumentComponents
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Defines the arrows toolbar. 
    /// </summary>
    public class ArrowsToolbar : ShapesToolbar
    {
        /// <summary>
        /// Stores the instance of ArrowsToolbar.
        /// </summary>
        private static ArrowsToolbar s_arrowsToolbar = null;

        /// <summary>
        /// Initializes a new instance of the ArrowsToolbar.
        /// </summary>
        /// <param name="appPresenter">An AppPresenter.</param>
        public ArrowsToolbar(MainAppPresenter appPresenter)
            : base(appPresenter)
        {
        }

        /// <summary>
        /// Callers call this to set UIElements.
        /// </summary>
        public override List<UIElement> UIElements
        {
            get
            {
                return base.UIElements;
            }

            set
            {
                // A null list is allowed through. Any element whose Body is not an ArrowBase
                // throws before the base stores the list.
                if (value != null)
                {
                    for (int i = 0; i < value.Count; i++)
                    {
                        if ((value[i].Body is ArrowBase) == false)
                        {
                            throw new ArgumentException("not valid type");
                        }
                    }
                }

                base.UIElements = value;
            }
        }

        /// <summary>
        /// Returns an instance of ArrowsToolbar.
        /// </summary>
        /// <param name="appPresenter">An AppPresenter.</param>
        /// <returns>UIElementsToolbar.</returns>
        public static UIElementsToolbar Instance(MainAppPresenter appPresenter)
        {
            // This is a lazily created singleton; later presenters passed in are ignored.
            if (s_arrowsToolbar == null)
            {
                s_arrowsToolbar = new ArrowsToolbar(appPresenter);
            }

            return s_arrowsToolbar;
        }

        /// <summary>
        /// Callers call this to create special ToolStrip items.
        /// </summary>
        /// <returns>ToolStripItem[].</returns>
        protected override ToolStripItem[] specialCreate()
        {
            // This uses the same controls as the single-arrow toolbar: a separator, stroke colour,
            // dash style and line width.
            ToolStripItem[] items = new ToolStripItem[] { 
                createToolStripSeparator(),
                createStrokeColorToolStripButton(),
                createDashStyleToolStripComboBox(),
                createLineWidthToolStripComboBox()};

            return items;
        }
    }
}
