using System.Collections.Generic;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Undo and redo list of one document (or of the database tab). Entries marked Begin ... End
    /// by SetCurrentCommandChainPosition are undone and redone as one step.
    /// </summary>
    public class CommandsHistory
    {
        #region Fields

        private List<Command> m_commands = new List<Command>();
        private List<ChainPosition> m_positions = new List<ChainPosition>();

        /// <summary>
        /// Index of the last command that is done; -1 when everything is undone.
        /// </summary>
        private int m_current = -1;

        /// <summary>
        /// Value of m_current when the document was saved; -2 once that state can no longer be
        /// reached.
        /// </summary>
        private int m_savedState = -1;

        #endregion

        #region Properties

        public bool CanUndo
        {
            get
            {
                return m_current >= 0;
            }
        }

        public bool CanRedo
        {
            get
            {
                return m_current < m_commands.Count - 1;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Records a command that has just run. The undone commands after the current one are
        /// dropped.
        /// </summary>
        public void AddCommand(Command command)
        {
            int count = m_commands.Count - (m_current + 1);
            if (count > 0)
            {
                m_commands.RemoveRange(m_current + 1, count);
                m_positions.RemoveRange(m_current + 1, count);
                if (m_savedState > m_current)
                {
                    m_savedState = -2;
                }
            }
            m_commands.Add(command);
            m_positions.Add(ChainPosition.None);
            m_current = m_commands.Count - 1;
        }

        /// <summary>
        /// Undoes the current command, or the whole chain that ends with it.
        /// </summary>
        public void Undo()
        {
            if (!CanUndo)
            {
                return;
            }
            bool chain = (m_positions[m_current] == ChainPosition.End);
            Command command;
            do
            {
                command = m_commands[m_current];
                ChainPosition position = m_positions[m_current];
                m_current--;
                command.UnExecute();
                if (position == ChainPosition.Begin)
                {
                    break;
                }
            }
            while (chain && m_current >= 0);

            command.OnlyUpdate();
        }

        /// <summary>
        /// Redoes the next command, or the whole chain that begins with it.
        /// </summary>
        public void Redo()
        {
            if (!CanRedo)
            {
                return;
            }
            bool chain = (m_positions[m_current + 1] == ChainPosition.Begin);
            Command command;
            do
            {
                m_current++;
                command = m_commands[m_current];
                command.Execute(false);
                if (m_positions[m_current] == ChainPosition.End)
                {
                    break;
                }
            }
            while (chain && m_current < m_commands.Count - 1);

            command.OnlyUpdate();
        }

        /// <summary>
        /// Marks the current command as the begin or the end of a chain; None is ignored.
        /// </summary>
        public void SetCurrentCommandChainPosition(ChainPosition chainPosition)
        {
            if (chainPosition == ChainPosition.None || m_current < 0)
            {
                return;
            }
            m_positions[m_current] = chainPosition;
        }

        /// <summary>
        /// Lets the current command refresh the view, after a batch whose commands ran without
        /// updating it.
        /// </summary>
        internal void UpdateLastCommand()
        {
            if (m_current < 0)
            {
                return;
            }
            m_commands[m_current].OnlyUpdate();
        }

        /// <summary>
        /// Remembers the current state as the saved one.
        /// </summary>
        public void SaveState()
        {
            m_savedState = m_current;
        }

        public bool IsLastSavingState()
        {
            return m_current == m_savedState;
        }

        public bool IsEmpty()
        {
            return m_commands.Count == 0;
        }

        #endregion
    }
}
