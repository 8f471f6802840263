/*
 * Sets one int angle on a list of size arrows through a MacroCommand built for
 * ChangeFixedRotationSizeArrowCommand. SArrows hands the list to the macro as objects. Execute has
 * the macro create one single-arrow command per element with m_angle, runs them as a batch and
 * calls updateLastCommand. The enabled and checked states are worked out by the macro and copied
 * from it.
 */
using System.Collections.Generic;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Makes the selected size arrows vertical (0) or horizontal (90) as one undo step, with one ChangeFixedRotationSizeArrowCommand per element run through a macro command.
    /// </summary>
    public class ChangeFixedRotationSizeArrowsCommand : ElementsCommandWithoutSizeChanging
    {
        #region Fields

        /// <summary>
        /// One value for all the arrows in the list.
        /// </summary>
        private int m_angle;

        private MacroCommand m_commands = new MacroCommand(typeof(ChangeFixedRotationSizeArrowCommand));

        #endregion

        #region Constructors

        public ChangeFixedRotationSizeArrowsCommand()
        {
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

        public List<UIElement> SArrows
        {
            set
            {
                // The same list again returns early, so the macro keeps what it already has.
                if (m_elements == value)
                {
                    return;
                }
                m_elements = value;
                // A null list reaches the macro as null.
                m_commands.AddObjects(m_elements != null ? new List<object>(m_elements.ToArray()) : null);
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
            List<Command> commands = createAllCommand();
            m_commands.DocumentPresenter = m_docPresenter;
            m_commands.ExecuteAllCommand(commands, false);
            updateLastCommand();
        }

        protected override void checkEnableState()
        {
            m_commands.CheckEnabledStateForCommand();
            Enabled = m_commands.Enabled;
        }

        /// <summary>
        /// Checked when every element already has the value.
        /// </summary>
        protected override void checkCheckState()
        {
            // The value is passed to the macro only for the check, as in ChangeTextAlignsCommand.
            m_commands.AddParameters(new List<object>() { m_angle });
            m_commands.CheckCheckedStateForCommand();
            // Cleared right after the check, so no later call on the macro still sees this angle.
            m_commands.AddParameters(null);
            Checked = m_commands.Checked;
        }

        protected List<Command> createAllCommand()
        {
            // Needs a non-null list; with an empty one no commands are made.
            List<Command> commands = new List<Command>(m_elements.Count);
            for (int i = 0; i < m_elements.Count; i++)
            {
                Command command = m_commands.CreateCommand(m_docPresenter, m_elements[i], m_angle);
                // With two or more arrows, AllowUpdating is turned off on every command; a lone
                // arrow keeps its own setting.
                if (m_elements.Count != 1)
                {
                    command.AllowUpdating = false;
                }
                commands.Add(command);
            }
            return commands;
        }

        #endregion
    }
}
