/*
 * Flips one size arrow between angle 0 and angle 90, with undo. The first run (addToHistory true)
 * reads the current angle, picks the other one, applies it and pushes a clone into the document
 * history. Later runs reapply m_angle, UnExecute restores m_oldAngle, and both then refresh the
 * parent page.
 */
using System;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Turns a size arrow between vertical (0) and horizontal (90), as a click on it or the
    /// rotate button does. Undo turns it back.
    /// </summary>
    public class ChangeRotationSizeArrowCommand : ElementCommandWithoutSizeChanging
    {
        #region Fields

        /// <summary>
        /// m_angle is the angle set on the first run and reused on redo; m_oldAngle is the angle
        /// before it, used by undo.
        /// </summary>
        private int m_angle;
        private int m_oldAngle;

        #endregion

        #region Constructors

        public ChangeRotationSizeArrowCommand()
        {
        }

        /// <summary>
        /// The history stores this copy, so a later first run of this instance, which overwrites
        /// both angles, does not change the recorded step.
        /// </summary>
        public ChangeRotationSizeArrowCommand Clone()
        {
            ChangeRotationSizeArrowCommand command = new ChangeRotationSizeArrowCommand();
            command.AllowUpdating = this.AllowUpdating;
            command.m_docPresenter = this.m_docPresenter;
            command.m_element = this.m_element;
            command.m_angle = this.m_angle;
            command.m_oldAngle = this.m_oldAngle;

            return command;
        }

        #endregion

        #region Properties

        public UIElement SArrow
        {
            set
            {
                // A null element is accepted; any other body that is not a SizeArrowBase throws.
                if (value != null && !(value.Body is SizeArrowBase))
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
                // The new angle always differs from the old one, so every run is recorded.
                Executed = true;
                m_oldAngle = (m_element.Body as SizeArrowBase).Angle;
                // Every angle other than 0 maps to 0: 0 becomes 90, 90 becomes 0, and 45 would
                // also become 0.
                m_angle = m_oldAngle == 0 ? 90 : 0;
                (m_element.Body as SizeArrowBase).Angle = m_angle;
                addCloneToHistory();
            }
            else
            {
                (m_element.Body as SizeArrowBase).Angle = m_angle;
            }

            updateParentPage();
        }

        public override void UnExecute()
        {
            (m_element.Body as SizeArrowBase).Angle = m_oldAngle;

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
            ChangeRotationSizeArrowCommand command = new ChangeRotationSizeArrowCommand();
            command.DocumentPresenter = docPresenter;
            // The SArrow setter throws when the body is not a SizeArrowBase.
            command.SArrow = element;

            return command;
        }

        private void addCloneToHistory()
        {
            CommandsHistory history = m_docPresenter.CommandsHistory;
            // With no history the flip stays applied but is not recorded.
            if (history != null)
            {
                history.AddCommand(this.Clone());
            }
        }

        #endregion
    }
}
