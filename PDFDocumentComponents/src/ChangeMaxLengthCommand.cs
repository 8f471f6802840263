/*
 * Changes the maximum text length of one text block as an undoable command that can alter the
 * element's size. The first run (addToHistory true) reads the current limit and takes the new one
 * from the MaxLength property or from a dialog. Only when the value changes does it capture the
 * invalid rectangle and size around the assignment, refresh the page and store a copy in the
 * history. Replays and UnExecute write back the saved limit and size without consulting the block
 * or the user.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace PDFDocumentComponents
{
    public class ChangeMaxLengthCommand : ElementCommandWithSizeChanging
    {
        #region Datas

        /// <summary>
        /// Limit read before the change; UnExecute restores it.
        /// </summary>
        int m_oldMaxLength;
        int m_newMaxLength;
        /// <summary>
        /// One-shot flag set by assigning MaxLength; it makes the next first run skip the dialog.
        /// </summary>
        bool isAutomatically = false;

        #endregion

        #region Constructors

        public ChangeMaxLengthCommand() : base()
        { }

        /// <summary>
        /// Carries both limits, sizes and invalid rectangles into the history copy, which replays
        /// and undoes from these alone.
        /// </summary>
        internal ChangeMaxLengthCommand Clone()
        {
            ChangeMaxLengthCommand cloneCommand = new ChangeMaxLengthCommand();

            cloneCommand.AllowUpdating = this.AllowUpdating;
            cloneCommand.m_docPresenter = this.m_docPresenter;
            cloneCommand.m_element = this.m_element;
            cloneCommand.m_oldSize = this.m_oldSize;
            cloneCommand.m_newSize = this.m_newSize;
            cloneCommand.m_oldMaxLength = this.m_oldMaxLength;
            cloneCommand.m_newMaxLength = this.m_newMaxLength;
            cloneCommand.m_oldUnScaledInvalidRect = this.m_oldUnScaledInvalidRect;
            cloneCommand.m_newUnScaledInvalidRect = this.m_newUnScaledInvalidRect;

            return cloneCommand;
        }

        #endregion

        #region Properties

        public UIElement TextBlock
        {
            set
            {
                // Null clears the target; a non-null element must have a TextBlockWithCarriage
                // body or the setter throws.
                if (value != null &&
                    !(value.Body is TextBlockWithCarriage))
                    throw new System.ArgumentException("not valid type");
                this.m_element = value;
            }
        }
		
        protected TextBlockWithCarriage textBlock
        {
            get
            {
                return this.m_element.Body as TextBlockWithCarriage;
            }
        }

        public int MaxLength
        {
            set
            {
                m_newMaxLength = value;
                isAutomatically = true;
            }
        }
        
        #endregion

        #region Methods

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
                return;

            if (addToHistory)
            {
                getAndSaveOldMaxLength();

                if (this.isAutomatically)
                    this.isAutomatically = false;
                else
                {
                    // Cancelling the dialog ends the run with nothing changed or recorded.
                    if (!ChangeMaxLength(this.m_oldMaxLength, ref m_newMaxLength))
                        return;
                }

                // Execute command, only if properties really changed 
                Executed = (this.m_oldMaxLength != this.m_newMaxLength);
                // An unchanged limit, e.g. 20 to 20, leaves Executed false and adds no history
                // entry.
                if (Executed)
                {
                    // Save all properties for Undo and Redo commands
                    m_oldUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
                    m_oldSize = this.m_element.Body.Size;

                    textBlock.MaxLength = this.m_newMaxLength;

                    m_newUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
                    // The size is read after the new limit is set, so m_newSize reflects the block
                    // as it stands after the change.
                    m_newSize = this.m_element.Body.Size;

                    updateParentPage();
                    cloneAndAddToHistory();
                }
            }
            else
            {
                // Redo path: reapplies the saved limit, then forces the saved size.
                textBlock.MaxLength = this.m_newMaxLength;
                this.m_element.Body.Size = m_newSize;

                updateParentPage();
            }
        }

        public override void UnExecute()
        {
            // Restores the limit first, then the size captured before the first run.
            textBlock.MaxLength = this.m_oldMaxLength;
            this.m_element.Body.Size = m_oldSize;

            updateParentPage();
        }

        public override bool Reversible()
        {
            return true;
        }

        protected override void checkEnableState()
        {
            Enabled = CheckEnabledState(this.m_element);
        }

        /// <summary>
        /// Any non-null element enables the command.
        /// </summary>
        public static bool CheckEnabledState(UIElement element)
        {
            if (element == null)
                return false;

            return true;
        }

        protected override void checkCheckState()
        {
            if (!Enabled)
                return;

            // Refreshes m_oldMaxLength from the block while the UI state is updated.
            getAndSaveOldMaxLength();
        }

        /// <summary>
        /// Create ChangeMaxLengthCommand instance.
        /// </summary>
        public static Command CreateCommand(DocumentPresenter docPresenter, UIElement element, int maxLength)
        {
            ChangeMaxLengthCommand command = new ChangeMaxLengthCommand();
            command.DocumentPresenter = docPresenter;
             command.TextBlock = element;
            // Setting MaxLength here marks the command automatic, so it applies maxLength without
            // a dialog.
            command.MaxLength = maxLength;

            return command;

        }

        private void getAndSaveOldMaxLength()
        {
            m_oldMaxLength = textBlock.MaxLength;

        }

        /// <summary>
        /// Opens a modal MaxLengthDialog showing oldMaxLength. newMaxLength changes only on OK, and
        /// the return value tells the caller whether to continue.
        /// </summary>
        public static bool ChangeMaxLength(int oldMaxLength, ref int newMaxLength)
        {
            MaxLengthDialog maxLengthDlg = new MaxLengthDialog();

            maxLengthDlg.MaxLengthValue = oldMaxLength;
            if (maxLengthDlg.ShowDialog() == DialogResult.OK)
            {
                newMaxLength = maxLengthDlg.MaxLengthValue;
                return true;
            }

            return false;
        }

        private void cloneAndAddToHistory()
        {
            CommandsHistory commandsHistory = m_docPresenter.CommandsHistory;
            // Without a history, the change stays applied but is not recorded for undo.
            if (commandsHistory != null)
                commandsHistory.AddCommand(this.Clone());
        }

        #endregion
    }
}
