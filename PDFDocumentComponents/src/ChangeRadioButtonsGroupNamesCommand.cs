/*
 * Moves a selection of radio buttons into one group name chosen in a dialog, as a single step.
 * Setting RadioButtons stores the list and hands a copy of it to a MacroCommand built for
 * ChangeRadioButtonGroupNameCommand; the enabled state also comes from that macro. Execute gets
 * the document's group names from the first button and opens the dialog on the name the buttons
 * share. It then builds one child command per button carrying the chosen name, runs them all
 * through the macro, and calls updateLastCommand.
 */
using System.Collections.Generic;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Moves the selected radio buttons into one group, picked once in the group name dialog, as
    /// one undo step with one ChangeRadioButtonGroupNameCommand per button.
    /// </summary>
    public class ChangeRadioButtonsGroupNamesCommand : ElementsCommandWithoutSizeChanging
    {
        #region Fields

        private string m_newGroupName;
        private MacroCommand m_commands = new MacroCommand(typeof(ChangeRadioButtonGroupNameCommand));

        #endregion

        #region Constructors

        public ChangeRadioButtonsGroupNamesCommand()
        {
        }

        #endregion

        #region Properties

        public List<UIElement> RadioButtons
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
                // The macro gets its own copy of the list as objects; a null list is passed on as
                // null.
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

            // Without a document there are no group names to pick from.
            List<string> groupNames = ChangeRadioButtonGroupNameCommand.GetGroupNames(m_elements[0]);
            if (groupNames == null)
            {
                return;
            }
            // The dialog opens on the shared name, or on null when the names differ. A false
            // result ends Execute before any child command is built; otherwise m_newGroupName
            // holds the name given to every child.
            if (!ChangeRadioButtonGroupNameCommand.ChangeGroupNameProperties(groupNames, GetSharedGroupName(m_elements), ref m_newGroupName))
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
        /// The group name all the buttons share, or null when they differ.
        /// </summary>
        internal static string GetSharedGroupName(List<UIElement> radioButtons)
        {
            // The list must hold at least one element whose body is a RadioButtonBase. For
            // example, names "a", "a", "b" return null when index 2 is reached, while "a", "a",
            // "a" return "a"; a single button returns its own name.
            string groupName = (radioButtons[0].Body as RadioButtonBase).GroupName;
            for (int i = 1; i < radioButtons.Count; i++)
            {
                if (groupName != (radioButtons[i].Body as RadioButtonBase).GroupName)
                {
                    return null;
                }
            }
            return groupName;
        }

        protected List<Command> createAllCommand()
        {
            List<Command> commands = new List<Command>(m_elements.Count);
            for (int i = 0; i < m_elements.Count; i++)
            {
                Command command = m_commands.CreateCommand(m_docPresenter, m_elements[i], m_newGroupName);
                // With two or more buttons each child has AllowUpdating turned off; a single
                // button keeps its default setting.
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
