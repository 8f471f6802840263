using System.Collections.Generic;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Checks or unchecks the selected check boxes as one undo step, with one ChangeCheckBoxCheckedStateCommand per element run through a macro command.
    /// When all of them are on, they are all switched off; otherwise those that are off are
    /// switched on.
    /// </summary>
    public class ChangeCheckBoxsCheckedStatesCommand : ElementsCommandWithoutSizeChanging
    {
        private MacroCommand m_commands = new MacroCommand(typeof(ChangeCheckBoxCheckedStateCommand));

        public ChangeCheckBoxsCheckedStatesCommand()
        {
        }

        public List<UIElement> CheckBoxs
        {
            set
            {
                if (m_elements == value)
                {
                    return;
                }
                m_elements = value;
                m_commands.AddObjects(m_elements != null ? new List<object>(m_elements.ToArray()) : null);
            }
        }

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }
            List<Command> commands = createAllCommand();
            m_commands.DocumentPresenter = m_docPresenter;
            m_commands.ExecuteAllCommand(commands, true);
            updateLastCommand();
        }

        protected override void checkEnableState()
        {
            m_commands.CheckEnabledStateForCommand();
            Enabled = m_commands.Enabled;
        }

        /// <summary>
        /// Checked when every element is on.
        /// </summary>
        protected override void checkCheckState()
        {
            m_commands.CheckCheckedStateForCommand();
            Checked = m_commands.Checked;
        }

        protected List<Command> createAllCommand()
        {
            List<Command> commands = new List<Command>(m_elements.Count);
            for (int i = 0; i < m_elements.Count; i++)
            {
                Command command = m_commands.CreateCommand(m_docPresenter, m_elements[i]);
                if (m_elements.Count != 1)
                {
                    command.AllowUpdating = false;
                }
                commands.Add(command);
            }
            return commands;
        }
    }
}
