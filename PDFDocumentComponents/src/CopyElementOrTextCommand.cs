/*
 * Decides how a single element is copied. It copies text when a text block can be obtained from
 * the element, and otherwise copies the element itself. When isFiller is set, controls are handed
 * on as a null element. Execute derives isFiller from the document presenter's project type and
 * runs the chosen command immediately. The static builder is internal so other commands can reuse
 * the same choice.
 */
namespace PDFDocumentComponents
{
    /// <summary>
    /// Command that copies specified element or element contained text to the internal clipboard.
    /// </summary>
    public class CopyElementOrTextCommand : Command
    {
        private static CopyElementOrTextCommand m_instance;
        private UIElement m_element;

        /// <summary>
        /// creates object
        /// </summary>
        public CopyElementOrTextCommand()
        {
        }

        /// <summary>
        /// Gets singleton instance
        /// </summary>
        /// <returns></returns>
        public static CopyElementOrTextCommand Instance()
        {
            if (m_instance == null)
            {
                m_instance = new CopyElementOrTextCommand();
            }
            return m_instance;
        }

        /// <summary>
        /// Sets element to be copied
        /// </summary>
        public UIElement Element
        {
            set { m_element = value; }
        }

        /// <inheritdoc />
        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
                return;

            // isFiller is true for two of the project types and changes only how controls are
            // handled below.
            var isFiller = m_docPresenter.Project == ProjectType.PrivoLio
                           || m_docPresenter.Project == ProjectType.FillerPilot;
            var command = GetElementOrTextCopyCommand(m_element, m_docPresenter, isFiller);
            command.Execute();
        }

        internal static Command GetElementOrTextCopyCommand(UIElement element, DocumentPresenter docPresenter, bool isFiller)
        {
            // A null element still yields a CopyElementCommand, whose Element is null.
            if (element == null)
                return getCopyElementCommand(element, docPresenter);

            // Text copy is tried first; if GetTextBlockUIElement returns null, the code falls
            // through to the element cases.
            if (UIElementUtilities.CanGetTextFromToTextBlock(element))
            {
                var TextBlock = UIElementUtilities.GetTextBlockUIElement(element);
                if (TextBlock != null)
                {
                    var command = new CopyTextCommand(TextBlock);
                    command.DocumentPresenter = docPresenter;
                    return command;
                }
            }
            if (isFiller && UIElementUtilities.IsControl(element))
            {
                // In filler projects a control is not copied as the element; the command is built
                // with a null element instead.
                return getCopyElementCommand(null, docPresenter);
            }
            return getCopyElementCommand(element, docPresenter);
        }

        /// <inheritdoc />
        protected override void checkEnableState()
        {
            // Enabled needs only an element; the document presenter is not checked here.
            Enabled = m_element != null;
        }

        private static Command getCopyElementCommand(UIElement element, DocumentPresenter docPresenter)
        {
            var cmd = new CopyElementCommand();
            cmd.DocumentPresenter = docPresenter;
            cmd.Element = element;
            return cmd;
        }
    }
}
