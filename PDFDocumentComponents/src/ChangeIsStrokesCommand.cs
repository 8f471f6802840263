using System.Collections.Generic;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    /// <summary>
    /// The command implements to change IsStroke property for a shapes list specified in element.
    /// </summary>
    public class ChangeIsStrokesCommand : ElementsCommandWithoutSizeChanging
    {
        private MacroCommand m_commands = new MacroCommand(typeof(ChangeIsStrokeCommand));

        public ChangeIsStrokesCommand()
        {
        }

        /// <summary>
        /// Sets shapes list to change IsStroke property.
        /// </summary>
        public List<UIElement> Shapes
        {
            set
            {
                if (m_elements == value)
                {
                    return;
                }
                m_elements = value;
                // The macro gets a copy of the shapes. Reassigning the same list reference does
                // nothing.
                m_commands.AddObjects(m_elements != null ? new List<object>(m_elements.ToArray()) : null);
            }
        }

        /// <summary>
        /// Executes command.
        /// </summary>
        /// <param name="addToHistory">If true - adding command to commands history.</param>
        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }
            // Needs Shapes to be set, because createAllCommand reads the list's Count.
            List<Command> commands = createAllCommand();
            m_commands.DocumentPresenter = m_docPresenter;
            m_commands.ExecuteAllCommand(commands, true);
            updateLastCommand();
        }

        /// <summary>
        /// Checks Enabled property of command (if enabled - elements list isn't empty/null).
        /// </summary>
        protected override void checkEnableState()
        {
            m_commands.CheckEnabledStateForCommand();
            Enabled = m_commands.Enabled;
        }

        /// <summary>
        /// Checks property Checked (if checked - all element have border).
        /// </summary>
        protected override void checkCheckState()
        {
            m_commands.CheckCheckedStateForCommand();
            // Checked reflects the combined state the macro works out from its objects.
            Checked = m_commands.Checked;
        }

        protected List<Command> createAllCommand()
        {
            List<Command> commands = new List<Command>(m_elements.Count);
            for (int i = 0; i < m_elements.Count; i++)
            {
                Command cmdCh = m_commands.CreateCommand(m_docPresenter, m_elements[i]);
                if (m_elements.Count != 1)
                {
                    cmdCh.AllowUpdating = false;
                }
                commands.Add(cmdCh);
            }
            return commands;
        }
    }
}
