/*
 * Wraps the redo step of a CommandsHistory as a menu or toolbar command. Setting CommandsHistory
 * moves the CurrentCommandChanged subscription to the new history and re-evaluates Enabled, so the
 * command is enabled exactly while the attached history reports CanRedo.
 */
using System;
using System.Windows.Forms;

using PDFDocumentComponents;

namespace PDFMaker
{
    internal class RedoCommand : Command
    {
        private CommandsHistory m_commandsHistory;
        
        public RedoCommand()
        {
            // No history is attached yet, so this leaves the command disabled.
            checkEnableState();
        }

        public CommandsHistory CommandsHistory
        {
            get { return m_commandsHistory; }
            set
            {
                // Detach from the old history first so it no longer drives this command's enabled
                // state.
                if (null != m_commandsHistory)
                {
                    m_commandsHistory.CurrentCommandChanged -= new EventHandler(m_commandsHistory_CurrentCommandChanged);
                }

                m_commandsHistory = value;

                if (null != m_commandsHistory)
                {
                    m_commandsHistory.CurrentCommandChanged += new EventHandler(m_commandsHistory_CurrentCommandChanged);
                }

                checkEnableState();
            }
        }

        public override void Execute(bool addToHistory)
        {
            // The addToHistory flag is ignored; with no history attached nothing happens.
            if (null == m_commandsHistory) return;

            m_commandsHistory.Redo();
        }

        public override void UnExecute()
        {
        }

        public override bool Reversible()
        {
            return false;
        }

        protected override void checkEnableState()
        {
            if (null == m_commandsHistory) { Enabled = false; return; }

            Enabled = m_commandsHistory.CanRedo;
        }

        private void m_commandsHistory_CurrentCommandChanged(object sender, EventArgs e)
        {
            checkEnableState();
        }

    }
}
