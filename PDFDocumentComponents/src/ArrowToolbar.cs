namespace PDFDocumentComponents
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Defines the arrow toolbar. 
    /// </summary>
    public class ArrowToolbar : ShapeToolbar
    {
        /// <summary>
        /// Stores the instance of ArrowToolbar.
        /// </summary>
        private static ArrowToolbar s_arrowToolbar = null;

        /// <summary>
        /// Initializes a new instance of the ArrowToolbar.
        /// </summary>
        /// <param name="appPresenter">An AppPresenter.</param>
        public ArrowToolbar(MainAppPresenter appPresenter)
            : base(appPresenter)
        {
        }

        /// <summary>
        /// Callers call this to set UIElement.
        /// </summary>
        public override UIElement UIElement
        {
            get
            {
                return base.UIElement;
            }

            set
            {
                // Null is accepted to clear the selection. Any other element must have an
                // ArrowBase body.
                if (value != null && (value.Body is ArrowBase) == false)
                {
                    throw new ArgumentException("not valid type");
                }

                base.UIElement = value;
            }
        }

        /// <summary>
        /// Returns an instance of ArrowToolbar.
        /// </summary>
        /// <param name="appPresenter">An AppPresenter.</param>
        /// <returns>UIElementToolbar.</returns>
        public static UIElementToolbar Instance(MainAppPresenter appPresenter)
        {
            // This is a shared instance; only the presenter from the first call is kept.
            if (s_arrowToolbar == null)
            {
                s_arrowToolbar = new ArrowToolbar(appPresenter);
            }

            return s_arrowToolbar;
        }

        /// <summary>
        /// Callers call this to create special ToolStrip items.
        /// </summary>
        /// <returns>ToolStripItem[].</returns>
        protected override ToolStripItem[] specialCreate()
        {
            // The separator keeps these arrow styling controls apart from the items the base
            // toolbar provides.
            ToolStripItem[] items = new ToolStripItem[] { 
                createToolStripSeparator(),
                createStrokeColorToolStripButton(),
                createDashStyleToolStripComboBox(),
                createLineWidthToolStripComboBox()};

            return items;
        }
    }
}
