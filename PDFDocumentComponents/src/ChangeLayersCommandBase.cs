using System.Collections.Generic;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Moves the selected elements in the z-order of their page as one undo step, with one
    /// ChangeLayerCommandBase per element. The elements keep their order among themselves.
    /// </summary>
    public class ChangeLayersCommandBase : ElementsCommandWithoutSizeChanging
    {
        #region Fields

        private ChangeLayerCommandType m_type;
        private GraphicsPage m_page;
        private MacroCommand m_changeLayerCommand = new MacroCommand(typeof(ChangeLayerCommandBase));

        #endregion

        #region Constructors

        public ChangeLayersCommandBase(ChangeLayerCommandType type)
        {
            m_type = type;
        }

        #endregion

        #region Properties

        public GraphicsPage Page
        {
            set
            {
                m_page = value;
            }
        }

        public List<UIElement> Elements
        {
            set
            {
                if (m_elements == value)
                {
                    return;
                }
                m_elements = value;
                m_changeLayerCommand.AddObjects(m_elements != null ? new List<object>(m_elements.ToArray()) : null);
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
            m_changeLayerCommand.DocumentPresenter = m_docPresenter;
            m_changeLayerCommand.ExecuteAllCommand(commands, false);
            updateLastCommand();
        }

        protected override void checkEnableState()
        {
            if (m_page == null)
            {
                Enabled = false;
                return;
            }
            // As in AddDeleteItemsCommandBase, the type is passed only for the check.
            m_changeLayerCommand.AddParameters(new List<object>() { m_type });
            m_changeLayerCommand.CheckEnabledStateForCommand();
            m_changeLayerCommand.AddParameters(null);
            Enabled = m_changeLayerCommand.Enabled;
        }

        /// <summary>
        /// The element moved last ends up at the far end, so the elements go from the top-most
        /// for ToBack and Forward and from the bottom-most for ToFront and Backward; that way
        /// none of them passes another one of the selection.
        /// </summary>
        protected List<Command> createAllCommand()
        {
            List<UIElement> elements = m_page.SortElements(m_elements);
            if (m_type == ChangeLayerCommandType.ToFront || m_type == ChangeLayerCommandType.Backward)
            {
                elements.Reverse();
            }

            List<Command> commands = new List<Command>(elements.Count);
            for (int i = 0; i < elements.Count; i++)
            {
                Command command = m_changeLayerCommand.CreateCommand(m_docPresenter, m_page, elements[i], m_type);
                if (elements.Count != 1)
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
