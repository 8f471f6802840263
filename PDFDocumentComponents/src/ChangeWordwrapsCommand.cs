/*
 * Applies the word-wrap toggle to a list of elements by building one ChangeWordwrapCommand per
 * element and running them together through a MacroCommand. Setting TextBlocks hands the same
 * elements to the macro, which then supplies the combined enabled and checked states for the
 * group. Execute reads m_elements.Count, so TextBlocks must be set before it runs.
 */
using System;
using System.Collections.Generic;


namespace PDFDocumentComponents
{
    public class ChangeWordwrapsCommand : ElementsCommandWithoutSizeChanging
    {
        #region Constructors

        public ChangeWordwrapsCommand()
            : base()
        {
        }

        #endregion Constructors

        #region Methods
        #endregion Methods

        #region Properties
        /// <summary>
        /// The macro is tied to the single-element command type; it creates the per-element
        /// commands and reports their combined Enabled and Checked values.
        /// </summary>
        MacroCommand m_changeWordwrapCommand = new MacroCommand(typeof(ChangeWordwrapCommand));

        public List<UIElement> TextBlocks
        {
            set
            {
                // Assigning the same list reference again is ignored, so the macro is not fed the
                // same objects twice.
                if (m_elements == value) return;

                m_elements = value;

                // A null list is passed on as null; otherwise the macro gets a new list of object
                // references built from the elements.
                m_changeWordwrapCommand.AddObjects(m_elements == null ? null : new List<object>(m_elements.ToArray()));
            }
        }

        #endregion Properties

        #region Inherited Methods

        public override void Execute(bool addToHistory)
        {
            if (!canContinue()) return;

            //создаем комманды выполнения
            List<Command> commands = createAllCommand();
            // The presenter is assigned just before running, so the macro uses the one current at
            // execution rather than when the list was set.
            m_changeWordwrapCommand.DocumentPresenter = m_docPresenter;
            //выполняем комманды
            m_changeWordwrapCommand.ExecuteAllCommand(commands, true);

            updateLastCommand();
        }

        protected override void checkEnableState()
        {
            m_changeWordwrapCommand.CheckEnabledStateForCommand();
            Enabled = m_changeWordwrapCommand.Enabled;
        }

        protected override void checkCheckState()
        {
            m_changeWordwrapCommand.CheckCheckedStateForCommand();
            Checked = m_changeWordwrapCommand.Checked;
        }
        protected List<Command> createAllCommand()
        {
            List<Command> commands = new List<Command>(m_elements.Count);

            for (int i = 0; i < m_elements.Count; i++)
            {
                Command command = m_changeWordwrapCommand.CreateCommand(m_docPresenter, m_elements[i]);

                // Only a one-element batch keeps AllowUpdating on; three elements, for example,
                // yield three commands that each have AllowUpdating set to false.
                if (m_elements.Count != 1)
                    command.AllowUpdating = false;

                commands.Add(command);
            }

            return commands;
        }

        #endregion Inherited Methods
    }
}
