/*
 * Rotates several braces as one step. The Braces setter stores the list and gives a copy of it to
 * a MacroCommand built for ChangeRotationBraceCommand. Execute builds one child command per brace,
 * runs them through the macro, and then calls updateLastCommand. The enabled state is read from
 * the macro.
 */
using System.Collections.Generic;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Turns the selected braces a quarter turn clockwise as one undo step, with one ChangeRotationBraceCommand per element run through a macro command.
    /// </summary>
    public class ChangeRotationBracesCommand : ElementsCommandWithoutSizeChanging
    {
        #region Fields

        private MacroCommand m_commands = new MacroCommand(typeof(ChangeRotationBraceCommand));

        #endregion

        #region Constructors

        public ChangeRotationBracesCommand()
        {
        }

        #endregion

        #region Properties

        public List<UIElement> Braces
        {
            set
            {
                // Assigning the same list again returns early, so the macro is not given the same
                // objects twice.
                if (m_elements == value)
                {
                    return;
                }
                m_elements = value;
                // A null list is passed on to the macro as null.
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

        protected List<Command> createAllCommand()
        {
            // One child command is made for each element, in list order.
            List<Command> commands = new List<Command>(m_elements.Count);
            for (int i = 0; i < m_elements.Count; i++)
            {
                Command command = m_commands.CreateCommand(m_docPresenter, m_elements[i]);
                // With two or more braces each child has AllowUpdating turned off; a single brace
                // keeps its default setting.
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
