namespace PDFDocumentComponents
{
    /// <summary>
    /// Base of the commands that switch one on/off flag of an element, e.g. the filling of a
    /// shape or the check of a check box. Execute and redo toggle the flag, undo toggles it
    /// back, and Checked follows the flag. The statics CheckEnabledState, CheckCheckedState and
    /// CreateCommand, which MacroCommand calls by name, stay on each command.
    /// </summary>
    public abstract class ToggleElementCommandBase : ElementCommandWithoutSizeChanging
    {
        #region Constructors

        protected ToggleElementCommandBase()
        {
        }

        public ToggleElementCommandBase Clone()
        {
            ToggleElementCommandBase command = createCommand();
            command.AllowUpdating = this.AllowUpdating;
            command.m_docPresenter = this.m_docPresenter;
            command.m_element = this.m_element;

            return command;
        }

        /// <summary>
        /// A new command of the same kind, which Clone fills in.
        /// </summary>
        protected abstract ToggleElementCommandBase createCommand();

        #endregion

        #region Properties

        /// <summary>
        /// The flag of the element that the command switches.
        /// </summary>
        protected abstract bool State
        {
            get;
            set;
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

        private void toggle()
        {
            State = !State;
            // Keeps Checked in step with the new state.
            Checked = State;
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
