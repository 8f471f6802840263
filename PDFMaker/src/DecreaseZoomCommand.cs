/*
 * Steps the zoom down by driving a shared ChangeZoomCommand, and keeps its own Enabled state equal
 * to that command's through EnabledChanged. It is not recorded for undo.
 */
using System;
using PDFDocumentComponents;

namespace PDFMaker
{
    internal class DecreaseZoomCommand : Command
    {
        private ChangeZoomCommand m_changeZoomCommand;


        public DecreaseZoomCommand(ChangeZoomCommand changeZoomCommand)
        {
            m_changeZoomCommand = changeZoomCommand;
            m_changeZoomCommand.EnabledChanged += new EventHandler(m_changeZoomCommand_EnabledChanged);
            Enabled = m_changeZoomCommand.Enabled;
        }

        public override void Execute(bool addToHistory)
        {
            // Nothing runs while NewIndex is already 0. Otherwise the target is one below the old
            // index (old index 4 gives 3), and BetweenIndexes is cleared before the shared command
            // runs.
            if (0 != m_changeZoomCommand.NewIndex)
            {
                m_changeZoomCommand.NewIndex = m_changeZoomCommand.OldIndex - 1;
                m_changeZoomCommand.BetweenIndexes = false;
                m_changeZoomCommand.Execute();
            }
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
