namespace PDFDocumentComponents
{
    /// <summary>
    /// Freezes an element (it can no longer be picked with the mouse) or frees it. Undo toggles it back.
    /// </summary>
    public class FreezeElementCommand : ElementCommandWithoutSizeChanging
    {
        #region Constructors

        public FreezeElementCommand()
        {
        }

        public FreezeElementCommand Clone()
        {
            FreezeElementCommand command = new FreezeElementCommand();
            command.AllowUpdating = this.AllowUpdating;
            command.m_docPresenter = this.m_docPresenter;
            command.m_element = this.m_element;

            return command;
        }

        #endregion

        #region Properties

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

            // Redo toggles as well, so one redo repeats one run.
            toggle();

            if (addToHistory)
            {
                Executed = true;
                addCloneToHistory();
            }

            updateParentPage();
        }

        public override void UnExecute()
        {
            toggle();

            updateParentPage();
        }

        public override bool Reversible()
        {
            return true;
        }

        protected override void checkEnableState()
        {
            Enabled = CheckEnabledState(m_element);
        }

        public static bool CheckEnabledState(UIElement element)
        {
            if (element == null)
            {
                return false;
            }
            return true;
        }

        protected override void checkCheckState()
        {
            Checked = CheckCheckedState(m_element);
        }

        /// <summary>
        /// A null element reports unchecked.
        /// </summary>
        public static bool CheckCheckedState(UIElement element)
        {
            if (element == null)
            {
                return false;
            }
            return element.Body.IsFreezed;
        }

        public static Command CreateCommand(DocumentPresenter docPresenter, UIElement element)
        {
            FreezeElementCommand command = new FreezeElementCommand();
            command.DocumentPresenter = docPresenter;
            command.Element = element;

            return command;
        }

        private void toggle()
        {
            m_element.Body.IsFreezed = !m_element.Body.IsFreezed;
            // Keeps Checked in step with the new state.
            Checked = m_element.Body.IsFreezed;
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
