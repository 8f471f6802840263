/*
 * Moves one element by a whole-unit offset and records the change as a bordering-rectangle step.
 * Execute shifts the element's location by Offset, hands the element to a
 * BorderingRectChangedCommand marked as a step, and refreshes the page's border unless updating is
 * turned off. CreateCommand builds a configured instance from presenter, element and offset, the
 * same order in which MakeStepForElementsCommand passes its arguments, and OnlyUpdate re-draws the
 * border without moving anything.
 */
namespace PDFDocumentComponents
{
    public class MakeStepForElementCommand : ElementCommandWithoutSizeChanging
    {
        /// <summary>
        /// Defaults to (0, 0), so an unconfigured command moves nothing.
        /// </summary>
        protected System.Drawing.Point m_offset = new System.Drawing.Point(0, 0);
        public MakeStepForElementCommand()
        { }

        public UIElement Element
        {
            set { m_element = value; }
        }
        public System.Drawing.Point Offset
        {
            get { return m_offset; }
            set { m_offset = value; }
        }

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
                return;

            // Executed is set only when the call is meant to enter history.
            if (addToHistory)
                Executed = true;

            BorderingRectChangedCommand command;

            command = new BorderingRectChangedCommand(m_element);
            command.DocumentPresenter = m_docPresenter;
            // The offset is added component-wise: location (10.5, 20) with offset (0, -1) becomes
            // (10.5, 19).
            m_element.Location = new System.Drawing.PointF(m_element.Location.X + m_offset.X, m_element.Location.Y + m_offset.Y);
            command.StepAdding = true;
            command.Execute();

            // Batch callers turn AllowUpdating off so each element does not redraw its border
            // separately.
            if (AllowUpdating)
                m_docPresenter.GetPagePresenter(m_element.Body.Page).UpdateBorder();
        }

        protected override void checkEnableState()
        {
            Enabled = CheckEnabledState(m_element);
        }

        /// <summary>
        /// The only requirement is a non-null element.
        /// </summary>
        public static bool CheckEnabledState(PDFDocumentComponents.UIElement element)
        {
            if (element == null)
                return false;
            return true;
        }

        public static Command CreateCommand(PDFDocumentComponents.DocumentPresenter docPresenter, PDFDocumentComponents.UIElement element, System.Drawing.Point offset)
        {
            MakeStepForElementCommand command = new MakeStepForElementCommand();

            command.DocumentPresenter = docPresenter;
            command.Element = element;
            command.Offset = offset;

            return command;
        }

        public override void OnlyUpdate()
        {
            base.OnlyUpdate();
            // The border is refreshed here even when AllowUpdating is false.
            m_docPresenter.GetPagePresenter(m_element.Body.Page).UpdateBorder();
        }
    }
}
