/*
 * Steps the zoom up by driving a shared ChangeZoomCommand, and keeps its Enabled state equal to
 * that command's through EnabledChanged. It is not recorded for undo.
 */
using System;
using PDFDocumentComponents;

namespace PDFMaker
{
    internal class IncreaseZoomCommand : Command
    {
        private ChangeZoomCommand m_changeZoomCommand;


        public IncreaseZoomCommand(ChangeZoomCommand changeZoomCommand)
        {
            m_changeZoomCommand = changeZoomCommand;
            m_changeZoomCommand.EnabledChanged += new EventHandler(m_changeZoomCommand_EnabledChanged);
            Enabled = m_changeZoomCommand.Enabled;
        }

        public override void Execute(bool addToHistory)
        {
            // When BetweenIndexes is set, the target is the old index itself, provided it is below
            // Array.Length; otherwise nothing runs. When it is not set, the target is the next
            // index, e.g. old index 2 becomes 3. BetweenIndexes is left untouched here.
            if (m_changeZoomCommand.BetweenIndexes)
            {
                if (m_changeZoomCommand.OldIndex < m_changeZoomCommand.Array.Length)
                    m_changeZoomCommand.NewIndex = m_changeZoomCommand.OldIndex;
                else
                    return;
            }
            else
            {
                m_changeZoomCommand.NewIndex = m_changeZoomCommand.OldIndex + 1;
            }

            m_changeZoomCommand.Execute();
        }

        public override void UnExecute()
        {
        }

        public override bool Reversible()
        {
            return false;
        }

        // checks enabled
        private void m_changeZoomCommand_EnabledChanged(object sender, EventArgs e)
        {
            Enabled = m_changeZoomCommand.Enabled;
        }
    }
}
