/*
 * Gives the toggle base class the element's IsFreezed flag as its State, to read and to flip. The
 * static checks let callers set the menu state without building a command: a null element gives
 * disabled and unchecked.
 */
namespace PDFDocumentComponents
{
    /// <summary>
    /// Freezes an element (it can no longer be picked with the mouse) or frees it. Undo toggles it back.
    /// </summary>
    public class FreezeElementCommand : ToggleElementCommandBase
    {
        #region Constructors

        public FreezeElementCommand()
        {
        }

        /// <summary>
        /// Gives the base class a new command of this same type.
        /// </summary>
        protected override ToggleElementCommandBase createCommand()
        {
            return new FreezeElementCommand();
        }

        #endregion

        #region Properties

        public UIElement Element
        {
            set
            {
                m_element = value;
            }
        }

        protected override bool State
        {
            get
            {
                // Needs an element; CheckEnabledState reports the command disabled while m_element
                // is null.
                return m_element.Body.IsFreezed;
            }
            set
            {
                m_element.Body.IsFreezed = value;
            }
        }

        #endregion

        #region Methods

        protected override void checkEnableState()
        {
            Enabled = CheckEnabledState(m_element);
        }

        public static bool CheckEnabledState(UIElement element)
        {
            if (element == null)
            {
                return false;
            }
            return true;
        }

        protected override void checkCheckState()
        {
            Checked = CheckCheckedState(m_element);
        }

        /// <summary>
        /// A null element reports unchecked.
        /// </summary>
        public static bool CheckCheckedState(UIElement element)
        {
            if (element == null)
            {
                return false;
            }
            return element.Body.IsFreezed;
        }

        /// <summary>
        /// The presenter is set before the element, matching
        /// FontFamilyChangedCommand.CreateCommand.
        /// </summary>
        public static Command CreateCommand(DocumentPresenter docPresenter, UIElement element)
        {
            FreezeElementCommand command = new FreezeElementCommand();
            command.DocumentPresenter = docPresenter;
            command.Element = element;

            return command;
        }

        #endregion
    }
}
