/*
 * Plugs a shape's IsFill flag into ToggleElementCommandBase: State reads and writes the flag on
 * the element's Shape body, and createCommand gives the base a fresh instance of this class. The
 * static CheckEnabledState and CheckCheckedState let callers test an element without building a
 * command, and CreateCommand wires a presenter and an element into a new one.
 */
using System;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Switches the filling of a shape on or off. Undo toggles it back.
    /// </summary>
    public class ChangeIsFillCommand : ToggleElementCommandBase
    {
        #region Constructors

        public ChangeIsFillCommand()
        {
        }

        protected override ToggleElementCommandBase createCommand()
        {
            return new ChangeIsFillCommand();
        }

        #endregion

        #region Properties

        public UIElement Shape
        {
            set
            {
                // Null is allowed and clears the element; a body that is not a Shape throws
                // ArgumentException.
                if (value != null && !(value.Body is Shape))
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
                return (m_element.Body as Shape).IsFill;
            }
            set
            {
                (m_element.Body as Shape).IsFill = value;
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
            // Any non-null element is enabled; only the Shape setter checks the body type.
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
            return (element.Body as Shape).IsFill;
        }

        public static Command CreateCommand(DocumentPresenter docPresenter, UIElement element)
        {
            ChangeIsFillCommand command = new ChangeIsFillCommand();
            command.DocumentPresenter = docPresenter;
            // Set after DocumentPresenter; throws ArgumentException when the body is not a Shape.
            command.Shape = element;

            return command;
        }

        #endregion
    }
}
