/*
 * Applies one int angle to the Angle of a SizeArrowBase element and lets it be undone; the size of
 * the box is not touched. SArrow and Angle are set before Execute, directly or through
 * CreateCommand. A recording run reads the old angle, stops when it is unchanged, writes the new
 * angle and pushes a copy into the presenter's history. A replay run only writes it again.
 * UnExecute writes back the angle read in the recording run, and every path that changes the arrow
 * ends by updating the parent page.
 */
using System;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Sets the angle of a size arrow: 0 for a vertical dimension line, 90 for a horizontal one.
    /// The box stays; the line measures its other side. Undo restores the old angle.
    /// </summary>
    public class ChangeFixedRotationSizeArrowCommand : ElementCommandWithoutSizeChanging
    {
        #region Fields

        private int m_angle;
        /// <summary>
        /// Filled only by the recording run of Execute, so UnExecute depends on that run having
        /// happened first.
        /// </summary>
        private int m_oldAngle;

        #endregion

        #region Constructors

        public ChangeFixedRotationSizeArrowCommand()
        {
        }

        /// <summary>
        /// The history receives this copy, so changing Angle on this instance afterwards leaves the
        /// recorded entry as it was.
        /// </summary>
        public ChangeFixedRotationSizeArrowCommand Clone()
        {
            ChangeFixedRotationSizeArrowCommand command = new ChangeFixedRotationSizeArrowCommand();
            command.AllowUpdating = this.AllowUpdating;
            command.m_docPresenter = this.m_docPresenter;
            command.m_element = this.m_element;
            command.m_angle = this.m_angle;
            command.m_oldAngle = this.m_oldAngle;

            return command;
        }

        #endregion

        #region Properties

        public int Angle
        {
            set
            {
                m_angle = value;
            }
        }

        public UIElement SArrow
        {
            set
            {
                // Null passes; any other element must hold a SizeArrowBase, which the casts on it
                // depend on.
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
                m_oldAngle = (m_element.Body as SizeArrowBase).Angle;
                // Setting 90 on an arrow already at 90 leaves Executed false and records nothing.
                Executed = m_oldAngle != m_angle;
                if (!Executed)
                {
                    return;
                }
                (m_element.Body as SizeArrowBase).Angle = m_angle;
                // Called after the write, so the copy holds both the old and the new angle.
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

        public static bool CheckEnabledState(UIElement element)
        {
            // Only null is checked; the body type is not looked at.
            if (element == null)
            {
                return false;
            }
            return true;
        }

        protected override void checkCheckState()
        {
            Checked = CheckCheckedState(m_element, m_angle);
        }

        /// <summary>
        /// True when the size arrow already has the angle.
        /// </summary>
        public static bool CheckCheckedState(UIElement element, int angle)
        {
            if (element == null)
            {
                return false;
            }
            // The angle is already an int, so unlike the brace command no truncation happens
            // before the comparison.
            return (element.Body as SizeArrowBase).Angle == angle;
        }

        public static Command CreateCommand(DocumentPresenter docPresenter, UIElement element, int angle)
        {
            ChangeFixedRotationSizeArrowCommand command = new ChangeFixedRotationSizeArrowCommand();
            command.DocumentPresenter = docPresenter;
            command.SArrow = element;
            command.Angle = angle;

            return command;
        }

        private void addCloneToHistory()
        {
            CommandsHistory history = m_docPresenter.CommandsHistory;
            // Without a history the change stays but cannot be undone.
            if (history != null)
            {
                history.AddCommand(this.Clone());
            }
        }

        #endregion
    }
}
