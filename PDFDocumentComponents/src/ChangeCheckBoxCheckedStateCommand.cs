/*
 * Fits check boxes into ToggleElementCommandBase, which drives the toggling. This class supplies
 * the flag to flip through State, a fresh instance of its own type through createCommand, and the
 * element through CheckBox or CreateCommand.
 */
using System;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Checks or unchecks a check box. Undo toggles it back.
    /// </summary>
    public class ChangeCheckBoxCheckedStateCommand : ToggleElementCommandBase
    {
        #region Constructors

        public ChangeCheckBoxCheckedStateCommand()
        {
        }

        /// <summary>
        /// Gives the base a new instance of this exact type.
        /// </summary>
        protected override ToggleElementCommandBase createCommand()
        {
            return new ChangeCheckBoxCheckedStateCommand();
        }

        #endregion

        #region Properties

        public UIElement CheckBox
        {
            set
            {
                // Null passes; any other element must hold a CheckBoxBase, which State and
                // CheckCheckedState cast to.
                if (value != null && !(value.Body is CheckBoxBase))
                {
                    throw new ArgumentException("not valid type");
                }
                m_element = value;
            }
        }

        /// <summary>
        /// Reads and writes the Checked flag of the body, so m_element must be set first.
        /// </summary>
        protected override bool State
        {
            get
            {
                return (m_element.Body as CheckBoxBase).Checked;
            }
            set
            {
                (m_element.Body as CheckBoxBase).Checked = value;
            }
        }

        #endregion

        #region Methods

        protected override void checkEnableState()
        {
            Enabled = CheckEnabledState(m_element);
        }

        /// <summary>
        /// A non-null element is enough; its body type is not looked at.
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
            if (element == null)
            {
                return false;
            }
            return (element.Body as CheckBoxBase).Checked;
        }

        /// <summary>
        /// Only the presenter and the element are given; no target state is stored, because State
        /// is read from the box itself.
        /// </summary>
        public static Command CreateCommand(DocumentPresenter docPresenter, UIElement element)
        {
            ChangeCheckBoxCheckedStateCommand command = new ChangeCheckBoxCheckedStateCommand();
            command.DocumentPresenter = docPresenter;
            command.CheckBox = element;

            return command;
        }

        #endregion
    }
}
