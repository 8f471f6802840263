using System.Collections.Generic;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Group name combo box command of several radio buttons: the name picked or typed goes to
    /// every button as one undo step, with one RadioButtonGroupNameChangedCommand per button.
    /// </summary>
    public class RadioButtonsGroupNamesChangedCommand : ElementsCommandWithoutSizeChanging
    {
        #region Fields

        /// <summary>
        /// The name the buttons share, or null when they differ.
        /// </summary>
        private string m_oldName;
        private string m_newName;
        private MacroCommand m_commands = new MacroCommand(typeof(RadioButtonGroupNameChangedCommand));

        #endregion

        #region Constructors

        /// <summary>
        /// The list of names is built at once, as the combo box reads it when it is bound.
        /// </summary>
        public RadioButtonsGroupNamesChangedCommand()
        {
            populate();
        }

        #endregion

        #region Properties

        public List<UIElement> RadioButtons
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

        /// <summary>
        /// The getter gives the name the buttons share, the setter the name to give them.
        /// </summary>
        public string GroupName
        {
            get
            {
                return m_oldName;
            }
            set
            {
                m_newName = value;
            }
        }

        #endregion

        #region Methods

        public override int GetOldIndex()
        {
            if (string.IsNullOrEmpty(m_oldName))
            {
                return -1;
            }
            return System.Array.IndexOf(m_array, m_oldName);
        }

        public override void SetNewIndex(int index)
        {
            m_newName = (string)m_array[index];
        }

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }
            List<Command> commands = createAllCommand();
            m_commands.DocumentPresenter = m_docPresenter;
            // With true, each command reads its button's current name (its checkCheckState)
            // before it runs, so its undo restores that name. The macro's own Checked is never
            // computed here, so no command is skipped.
            m_commands.ExecuteAllCommand(commands, true);
            updateLastCommand();
        }

        protected override void checkEnableState()
        {
            m_commands.CheckEnabledStateForCommand();
            Enabled = m_commands.Enabled;
        }

        /// <summary>
        /// Finds the shared name; a name missing from the list rebuilds the list, and the combo
        /// box is told of a change.
        /// </summary>
        protected override void checkCheckState()
        {
            if (!Enabled)
            {
                return;
            }
            string name = ChangeRadioButtonsGroupNamesCommand.GetSharedGroupName(m_elements);
            if (m_oldName == name)
            {
                return;
            }
            m_oldName = name;
            if (name != null && System.Array.IndexOf(m_array, name) == -1)
            {
                populate();
            }
            raiseEventIndexChanged();
        }

        private void populate()
        {
            UIElement element = (m_elements != null && m_elements.Count != 0) ? m_elements[0] : null;
            List<string> names = ChangeRadioButtonGroupNameCommand.GetGroupNames(element);
            m_array = RadioButtonGroupNameChangedCommand.GetGroupNamesArray(names);
        }

        protected List<Command> createAllCommand()
        {
            List<Command> commands = new List<Command>(m_elements.Count);
            for (int i = 0; i < m_elements.Count; i++)
            {
                Command command = m_commands.CreateCommand(m_docPresenter, m_elements[i], m_newName);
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
