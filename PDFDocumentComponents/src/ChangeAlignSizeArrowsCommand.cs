using System.Collections.Generic;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Places the dimension lines of the selected size arrows, each at its entry of Aligns, as one undo step, with one ChangeAlignSizeArrowCommand per element run through a macro command.
    /// </summary>
    public class ChangeAlignSizeArrowsCommand : ElementsCommandWithoutSizeChanging
    {
        #region Fields

        /// <summary>
        /// One place per size arrow, in the order of SArrows.
        /// </summary>
        private List<AnchorStyles> m_aligns;

        private MacroCommand m_commands = new MacroCommand(typeof(ChangeAlignSizeArrowCommand));

        #endregion

        #region Constructors

        public ChangeAlignSizeArrowsCommand()
        {
        }

        #endregion

        #region Properties

        public List<AnchorStyles> Aligns
        {
            set
            {
                m_aligns = value;
            }
        }

        public List<UIElement> SArrows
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
            if (m_aligns == null || m_aligns.Count == 0)
            {
                Checked = false;
                return;
            }
            // The value is passed to the macro only for the check, as in ChangeTextAlignsCommand.
            m_commands.AddParameters(new List<object>() { m_aligns[0] });
            m_commands.CheckCheckedStateForCommand();
            m_commands.AddParameters(null);
            Checked = m_commands.Checked;
        }

        protected List<Command> createAllCommand()
        {
            List<Command> commands = new List<Command>(m_elements.Count);
            for (int i = 0; i < m_elements.Count; i++)
            {
                Command command = m_commands.CreateCommand(m_docPresenter, m_elements[i], m_aligns[i]);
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
