using System.Collections.Generic;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    /// <summary>
    /// The command implements to change image rotations (changes property angle).
    /// </summary>
    public class ChangeImageRotationsCommand : ElementsCommandWithoutSizeChanging
    {
        private Rotation m_rotation;
        private MacroCommand m_commands = new MacroCommand(typeof(ChangeImageRotationCommand));
        private bool m_changeSize = true;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="rotation">Rotation changes.</param>
        public ChangeImageRotationsCommand(Rotation rotation)
        {
            m_rotation = rotation;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="rotation">Rotation changes.</param>
        /// <param name="changeSize">Specifies change size or not.</param>
        public ChangeImageRotationsCommand(Rotation rotation, bool changeSize)
        {
            m_rotation = rotation;
            m_changeSize = changeSize;
        }

        /// <summary>
        /// Sets list of images (by default - null).
        /// </summary>
        public List<UIElement> Images
        {
            set
            {
                if (m_elements == value)
                {
                    return;
                }
                m_elements = value;
                // The macro gets a copy of the list. Assigning the same list again is ignored, so
                // in-place changes to it are not passed on.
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
            // Needs Images to be set. A null list throws in createAllCommand.
            List<Command> commands = createAllCommand();
            m_commands.DocumentPresenter = m_docPresenter;
            m_commands.ExecuteAllCommand(commands, false);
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

        protected List<Command> createAllCommand()
        {
            List<Command> commands = new List<Command>(m_elements.Count);
            for (int i = 0; i < m_elements.Count; i++)
            {
                Command cmdCh = m_commands.CreateCommand(m_docPresenter, m_elements[i], m_rotation, m_changeSize);
                // With several images, each sub-command skips its own view update. A single image
                // updates itself.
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
