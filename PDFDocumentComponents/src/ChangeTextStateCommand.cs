/*
 * Switches a text block between an edit box and static text. This class maps the toggled State
 * onto IsEditBlock of a TextBlockWithCarriage body, and ToggleElementCommandBase uses that State.
 * It also supplies the statics for the enabled and checked state and a factory that sets the
 * document presenter and the element.
 */
using System;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Turns a text block into an edit box (a field filled in by the user) or back into static text. Undo toggles it back.
    /// </summary>
    public class ChangeTextStateCommand : ToggleElementCommandBase
    {
        #region Constructors

        public ChangeTextStateCommand()
        {
        }

        /// <summary>
        /// Returns a fresh ChangeTextStateCommand for ToggleElementCommandBase to use.
        /// </summary>
        protected override ToggleElementCommandBase createCommand()
        {
            return new ChangeTextStateCommand();
        }

        #endregion

        #region Properties

        public UIElement TextBlock
        {
            set
            {
                // A null element is accepted; any other body that is not a TextBlockWithCarriage
                // throws.
                if (value != null && !(value.Body is TextBlockWithCarriage))
                {
                    throw new ArgumentException("not valid type");
                }
                m_element = value;
            }
        }

        protected override bool State
        {
            get
            {
                // Both get and set work on the IsEditBlock flag of the element's body, so the
                // element must already be set.
                return (m_element.Body as TextBlockWithCarriage).IsEditBlock;
            }
            set
            {
                (m_element.Body as TextBlockWithCarriage).IsEditBlock = value;
            }
        }

        #endregion

        #region Methods

        protected override void checkEnableState()
        {
            Enabled = CheckEnabledState(m_element);
        }

        /// <summary>
        /// Any non-null element enables the command; the type of its body is not checked here.
        /// </summary>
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
            // A null element reports unchecked; otherwise the checked state is the block's
            // IsEditBlock flag.
            if (element == null)
            {
                return false;
            }
            return (element.Body as TextBlockWithCarriage).IsEditBlock;
        }

        public static Command CreateCommand(DocumentPresenter docPresenter, UIElement element)
        {
            ChangeTextStateCommand command = new ChangeTextStateCommand();
            command.DocumentPresenter = docPresenter;
            // The TextBlock setter throws when the body is not a TextBlockWithCarriage.
            command.TextBlock = element;

            return command;
        }

        #endregion
    }
}
