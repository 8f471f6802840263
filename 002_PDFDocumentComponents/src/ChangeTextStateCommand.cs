using System;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Turns a text block into an edit box (a field filled in by the user) or back into static text. Undo toggles it back.
    /// </summary>
    public class ChangeTextStateCommand : ElementCommandWithoutSizeChanging
    {
        #region Constructors

        public ChangeTextStateCommand()
        {
        }

        public ChangeTextStateCommand Clone()
        {
            ChangeTextStateCommand command = new ChangeTextStateCommand();
            command.AllowUpdating = this.AllowUpdating;
            command.m_docPresenter = this.m_docPresenter;
            command.m_element = this.m_element;

            return command;
        }

        #endregion

        #region Properties

        public UIElement TextBlock
        {
            set
            {
                if (value != null && !(value.Body is TextBlockWithCarriage))
                {
                    throw new ArgumentException("not valid type");
                }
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
            return (element.Body as TextBlockWithCarriage).IsEditBlock;
        }

        public static Command CreateCommand(DocumentPresenter docPresenter, UIElement element)
        {
            ChangeTextStateCommand command = new ChangeTextStateCommand();
            command.DocumentPresenter = docPresenter;
            command.TextBlock = element;

            return command;
        }

        private void toggle()
        {
            (m_element.Body as TextBlockWithCarriage).IsEditBlock = !(m_element.Body as TextBlockWithCarriage).IsEditBlock;
            // Keeps Checked in step with the new state.
            Checked = (m_element.Body as TextBlockWithCarriage).IsEditBlock;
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
