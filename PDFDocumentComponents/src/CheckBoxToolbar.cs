using System;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Toolbar for a single selected check box: fill, stroke and font colour buttons after the
    /// element buttons.
    /// </summary>
    public class CheckBoxToolbar : ShapeToolbar
    {
        private static CheckBoxToolbar s_instance;

        public CheckBoxToolbar(MainAppPresenter appPresenter)
            : base(appPresenter)
        {
        }

        /// <summary>
        /// A body that is not a check box is rejected; null clears the selection.
        /// </summary>
        public override UIElement UIElement
        {
            get
            {
                return base.UIElement;
            }
            set
            {
                if (value != null && !(value.Body is CheckBoxBase))
                {
                    throw new ArgumentException("not valid type");
                }
                base.UIElement = value;
            }
        }

        /// <summary>
        /// One toolbar is shared, and the presenter from the first call is the one kept.
        /// </summary>
        public static UIElementToolbar Instance(MainAppPresenter appPresenter)
        {
            if (null == s_instance)
            {
                s_instance = new CheckBoxToolbar(appPresenter);
            }
            return s_instance;
        }

        protected override ToolStripItem[] specialCreate()
        {
            // Same item set as the multi-selection check box toolbar, without the stroke toggle.
            return new ToolStripItem[]
            {
                createToolStripSeparator(),
                createFillColorToolStripButton(),
                createStrokeColorToolStripButton(),
                createFontColorToolStripButton()
            };
        }
    }
}
