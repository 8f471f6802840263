/*
 * Gives a BraceBase element one of four fixed angles and records enough to undo it. A recording
 * run of Execute reads the old angle and stops when it matches. Otherwise it stores the old size
 * and invalid rect, turns the brace through SetBraceAngle, stores the new size and rect, and
 * pushes a copy into the history. A replay run writes the angle and the stored new size straight
 * back, and UnExecute writes the old angle and the old size. Angle and Brace must be set before
 * Execute, as CreateCommand does.
 */
using System;
using System.Drawing;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Turns a brace to a given angle: 0 (tip to the left), 90 (up), 180 (right) or 270 (down).
    /// Between an upright and a lying brace the box turns with it, so width and height trade
    /// places. Undo restores the old angle and size.
    /// </summary>
    public class ChangeFixedRotationBraceCommand : ElementCommandWithSizeChanging
    {
        #region Fields

        /// <summary>
        /// Whole degrees; the float given to Angle is cut down to an int.
        /// </summary>
        private int m_angle;
        private int m_oldAngle;

        #endregion

        #region Constructors

        public ChangeFixedRotationBraceCommand()
        {
        }

        public ChangeFixedRotationBraceCommand Clone()
        {
            ChangeFixedRotationBraceCommand command = new ChangeFixedRotationBraceCommand();
            command.AllowUpdating = this.AllowUpdating;
            command.m_docPresenter = this.m_docPresenter;
            command.m_element = this.m_element;
            command.m_angle = this.m_angle;
            command.m_oldAngle = this.m_oldAngle;
            command.m_oldSize = this.m_oldSize;
            command.m_newSize = this.m_newSize;
            command.m_oldUnScaledInvalidRect = this.m_oldUnScaledInvalidRect;
            command.m_newUnScaledInvalidRect = this.m_newUnScaledInvalidRect;

            return command;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The cast truncates, so 90.9 is stored as 90.
        /// </summary>
        public float Angle
        {
            set
            {
                m_angle = (int)value;
            }
        }

        public UIElement Brace
        {
            set
            {
                // Null passes; any other element must hold a BraceBase, which the casts on
                // m_element rely on.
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
                m_oldAngle = (m_element.Body as BraceBase).Angle;
                Executed = m_oldAngle != m_angle;
                if (!Executed)
                {
                    return;
                }
                // Taken before the turn, while the box still has its old width and height.
                m_oldUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
                m_oldSize = m_element.Body.Size;
                SetBraceAngle(m_element, m_angle);
                m_newUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
                m_newSize = m_element.Body.Size;
                // Called last, so the copy carries both angles, both sizes and both rects.
                addCloneToHistory();
            }
            else
            {
                (m_element.Body as BraceBase).Angle = m_angle;
                // The stored size is written instead of calling SetBraceAngle, so the result does
                // not depend on the size the brace has at replay time.
                m_element.Body.Size = m_newSize;
            }

            updateParentPage();
        }

        public override void UnExecute()
        {
            (m_element.Body as BraceBase).Angle = m_oldAngle;
            // Putting the old size back also undoes any width-height swap.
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
            Checked = CheckCheckedState(m_element, m_angle);
        }

        /// <summary>
        /// True when the brace already has the angle.
        /// </summary>
        public static bool CheckCheckedState(UIElement element, float angle)
        {
            if (element == null)
            {
                return false;
            }
            // Truncates like the Angle setter, so 90.9 counts as 90.
            return (element.Body as BraceBase).Angle == (int)angle;
        }

        public static Command CreateCommand(DocumentPresenter docPresenter, UIElement element, float angle)
        {
            ChangeFixedRotationBraceCommand command = new ChangeFixedRotationBraceCommand();
            command.DocumentPresenter = docPresenter;
            command.Brace = element;
            command.Angle = angle;

            return command;
        }

        /// <summary>
        /// Sets the angle of a brace; from upright (0, 180) to lying (90, 270) or back, width and
        /// height of the box are swapped. For example, a 20 x 100 brace at 0 turned to 90 is
        /// 100 x 20.
        /// </summary>
        internal static void SetBraceAngle(UIElement element, int angle)
        {
            BraceBase brace = element.Body as BraceBase;
            // Integer division makes the parity of angle/90 tell upright from lying. From 0 to 90
            // the parities are 0 and 1, so the sides swap; from 90 to 270 they are 1 and 1, so the
            // sides stay.
            if ((brace.Angle / 90) % 2 != (angle / 90) % 2)
            {
                SizeF size = brace.Size;
                brace.Size = new SizeF(size.Height, size.Width);
            }
            brace.Angle = angle;
        }

        private void addCloneToHistory()
        {
            CommandsHistory history = m_docPresenter.CommandsHistory;
            // Without a history the turn still happens but cannot be undone.
            if (history != null)
            {
                history.AddCommand(this.Clone());
            }
        }

        #endregion
    }
}
