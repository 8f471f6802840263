namespace PDFDocumentComponents
{
    /// <summary>
    /// Moves one element in the z-order of its page: one layer forward or backward, or to the
    /// front or the back. Index 0 is the top-most. Undo puts the element back at its old index.
    /// </summary>
    public class ChangeLayerCommandBase : ElementCommandWithoutSizeChanging
    {
        #region Fields

        private ChangeLayerCommandType m_type;
        private GraphicsPage m_page;
        private int m_oldIndex;
        private int m_newIndex;

        #endregion

        #region Constructors

        public ChangeLayerCommandBase(ChangeLayerCommandType type)
        {
            m_type = type;
        }

        public ChangeLayerCommandBase Clone()
        {
            ChangeLayerCommandBase command = new ChangeLayerCommandBase(m_type);
            command.AllowUpdating = this.AllowUpdating;
            command.m_docPresenter = this.m_docPresenter;
            command.m_element = this.m_element;
            command.m_page = this.m_page;
            command.m_oldIndex = this.m_oldIndex;
            command.m_newIndex = this.m_newIndex;

            return command;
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

        public UIElement Element
        {
            set
            {
                m_element = value;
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

            if (addToHistory)
            {
                m_oldIndex = m_page.GetElementNumber(m_element);
                m_newIndex = getNewIndex(m_oldIndex);

                // An element already at the front (or the back) stays where it is and nothing
                // is recorded.
                Executed = m_oldIndex != m_newIndex;
                if (!Executed)
                {
                    return;
                }
                m_page.MoveElement(m_element, m_newIndex);
                addCloneToHistory();
            }
            else
            {
                m_page.MoveElement(m_element, m_newIndex);
            }

            updateParentPage();
        }

        public override void UnExecute()
        {
            m_page.MoveElement(m_element, m_oldIndex);

            updateParentPage();
        }

        public override bool Reversible()
        {
            return true;
        }

        protected override void checkEnableState()
        {
            Enabled = m_page != null && CheckEnabledState(m_element, m_type);
        }

        /// <summary>
        /// True for an element that lies on a page (the background does not).
        /// </summary>
        public static bool CheckEnabledState(UIElement element, ChangeLayerCommandType type)
        {
            if (element == null)
            {
                return false;
            }
            GraphicsPage page = element.Body.Page as GraphicsPage;
            return page != null && page.GetElementNumber(element) != -1;
        }

        public static Command CreateCommand(DocumentPresenter docPresenter, GraphicsPage page, UIElement element,
            ChangeLayerCommandType type)
        {
            ChangeLayerCommandBase command = new ChangeLayerCommandBase(type);
            command.DocumentPresenter = docPresenter;
            command.Page = page;
            command.Element = element;

            return command;
        }

        /// <summary>
        /// Forward is one step toward index 0, Backward one step away from it. For example, on a
        /// page of 5 elements index 2 gives 1 (Forward), 3 (Backward), 0 (ToFront), 4 (ToBack).
        /// </summary>
        private int getNewIndex(int index)
        {
            int last = m_page.ElementsCount - 1;
            switch (m_type)
            {
                case ChangeLayerCommandType.Forward:
                    return System.Math.Max(index - 1, 0);
                case ChangeLayerCommandType.Backward:
                    return System.Math.Min(index + 1, last);
                case ChangeLayerCommandType.ToFront:
                    return 0;
                default:
                    return last;
            }
        }

        private void addCloneToHistory()
        {
            CommandsHistory history = m_docPresenter.CommandsHistory;
            if (history != null)
            {
                history.AddCommand(this.Clone());
            }
        }

        #endregion
    }
}
