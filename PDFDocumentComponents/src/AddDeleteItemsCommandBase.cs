/*
 * Adds or deletes a batch of UI elements on a page by turning each element into one child command
 * of a shared MacroCommand. The constructor fixes the add/delete type, Page and Elements supply
 * the rest, and Execute builds the child commands, points the macro at the document presenter and
 * runs them together.
 */
namespace PDFDocumentComponents
{
    using System.Collections.Generic;

    public class AddDeleteItemsCommandBase : ElementsCommandWithoutSizeChanging 
    {
        #region Private Members

        protected AddDeleteItemCommandType m_type;
        protected GraphicsPage m_page;
        private MacroCommand m_addDeleteItemCommand = new MacroCommand(typeof(AddDeleteItemCommandBase));

        #endregion

        public AddDeleteItemsCommandBase(AddDeleteItemCommandType type)
        {
            m_type = type;
        }

        #region Properties

        public GraphicsPage Page { set { m_page = value; } }

        public List<UIElement> Elements
        {
            set
            {
                // Assigning the same list again is ignored, so the macro is not handed the same
                // objects twice; null is forwarded to the macro as null.
                if (m_elements == value)
                    return;

                m_elements = value;
                m_addDeleteItemCommand.AddObjects(m_elements != null ? new List<object>(m_elements.ToArray()) : null); 
            }
        }
        #endregion

        #region Commands Overriden Methods

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
                return;

            List<Command> commands = createAllCommand();
            m_addDeleteItemCommand.DocumentPresenter = m_docPresenter;      
           
            // The macro runs all child commands as one batch, and updateLastCommand is called only
            // after every one of them has run.
            m_addDeleteItemCommand.ExecuteAllCommand(commands, false);
            updateLastCommand();
        }

        protected override void checkEnableState()
        {
            // The type is supplied only for the duration of the check and then cleared, so it does
            // not stay behind as a parameter for later calls.
            m_addDeleteItemCommand.AddParameters(new List<object>() { m_type });
            m_addDeleteItemCommand.CheckEnabledStateForCommand();
            m_addDeleteItemCommand.AddParameters(null);
            Enabled = m_addDeleteItemCommand.Enabled;
        }

        #endregion

        #region Private Methods

        protected List<Command> createAllCommand()
        {
            // Elements must have been set to a non-null list before this runs; an empty list
            // yields no commands.
            List<Command> commands = new List<Command>(m_elements.Count);

            for (int i = 0; i < m_elements.Count; ++i)
            {
                Command command = m_addDeleteItemCommand.CreateCommand(new object[] { m_docPresenter, m_page, m_elements[i], m_type });
                // Updating stays enabled only when exactly one element is processed; with two or
                // more elements it is turned off on each child command.
                if (m_elements.Count != 1)
                    command.AllowUpdating = false;
                
                commands.Add(command);
            }

            return commands;
        }

        #endregion
    }
}
