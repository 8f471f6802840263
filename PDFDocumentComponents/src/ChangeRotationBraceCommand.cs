/*
 * Rotates one brace a quarter turn and keeps the values that undo and redo need. The first run
 * (addToHistory true) reads the current angle and works out the next one. It applies the new angle
 * through ChangeFixedRotationBraceCommand.SetBraceAngle, captures the size and invalid rectangle
 * before and after, and pushes a clone into the document history. Later runs reapply the stored
 * angle and size, and UnExecute restores the old ones; both then refresh the parent page.
 */
using System;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Turns a brace a quarter turn clockwise (0, 90, 180, 270, then 0 again), as a click on it
    /// or the rotate button does. Undo turns it back.
    /// </summary>
    public class ChangeRotationBraceCommand : ElementCommandWithSizeChanging
    {
        #region Fields

        /// <summary>
        /// Angles in degrees, captured on the first run; the old one drives undo and the new one
        /// drives redo.
        /// </summary>
        private int m_oldAngle;
        private int m_newAngle;

        #endregion

        #region Constructors

        public ChangeRotationBraceCommand()
        {
        }

        /// <summary>
        /// The history gets this copy rather than the instance itself, so a later first run of this
        /// instance, which overwrites the angles, sizes and rectangles, does not change the
        /// recorded step.
        /// </summary>
        public ChangeRotationBraceCommand Clone()
        {
            ChangeRotationBraceCommand command = new ChangeRotationBraceCommand();
            command.AllowUpdating = this.AllowUpdating;
            command.m_docPresenter = this.m_docPresenter;
            command.m_element = this.m_element;
            command.m_oldAngle = this.m_oldAngle;
            command.m_newAngle = this.m_newAngle;
            command.m_oldSize = this.m_oldSize;
            command.m_newSize = this.m_newSize;
            command.m_oldUnScaledInvalidRect = this.m_oldUnScaledInvalidRect;
            command.m_newUnScaledInvalidRect = this.m_newUnScaledInvalidRect;

            return command;
        }

        #endregion

        #region Properties

        public UIElement Brace
        {
            set
            {
                // A null element is accepted; any other body that is not a BraceBase throws.
                if (value != null && !(value.Body is BraceBase))
                {
                    throw new ArgumentException("not valid type");
                }
                m_element = value;
            }
        }

        #endregion

        #region Methods

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }

            if (addToHistory)
            {
                Executed = true;
                m_oldAngle = (m_element.Body as BraceBase).Angle;
                // The angle wraps at 360: 270 + 90 = 360 and 360 % 360 = 0, while 90 becomes 180.
                m_newAngle = (m_oldAngle + 90) % 360;
                // The old rectangle and size are read before the angle is set and the new ones
                // after, because setting the angle may change them.
                m_oldUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
                m_oldSize = m_element.Body.Size;
                ChangeFixedRotationBraceCommand.SetBraceAngle(m_element, m_newAngle);
                m_newUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
                m_newSize = m_element.Body.Size;
                addCloneToHistory();
            }
            else
            {
                (m_element.Body as BraceBase).Angle = m_newAngle;
                // Redo sets the angle and size directly from the values captured on the first run,
                // without calling SetBraceAngle again.
                m_element.Body.Size = m_newSize;
            }

            updateParentPage();
        }

        public override void UnExecute()
        {
            (m_element.Body as BraceBase).Angle = m_oldAngle;
            // Undo restores the old size along with the old angle.
            m_element.Body.Size = m_oldSize;

            updateParentPage();
        }

        public override bool Reversible()
        {
            return true;
        }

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

        public static Command CreateCommand(DocumentPresenter docPresenter, UIElement element)
        {
            ChangeRotationBraceCommand command = new ChangeRotationBraceCommand();
            command.DocumentPresenter = docPresenter;
            // The Brace setter throws when the body is not a BraceBase.
            command.Brace = element;

            return command;
        }

        private void addCloneToHistory()
        {
            // With no history the rotation stays applied but is not recorded.
            CommandsHistory history = m_docPresenter.CommandsHistory;
            if (history != null)
            {
                history.AddCommand(this.Clone());
            }
        }

        #endregion
    }
}
