/*
 * Toggles whether one text block is multiline as an undoable command that can change the element's
 * size. The first run flips Multiline between captures of the invalid rectangle and size, stores a
 * copy in the history, then refreshes the page. Replays flip again and restore the saved new size,
 * and UnExecute flips back and restores the old size. Because every path is a toggle, correct
 * state depends on Execute and UnExecute alternating.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace PDFDocumentComponents
{
    public class ChangeMultilineCommand : ElementCommandWithSizeChanging
    {
        #region Constructors

        public ChangeMultilineCommand() : base()
        { }

        /// <summary>
        /// Copies sizes and rectangles only; there is no stored flag, since each run simply inverts
        /// the current one.
        /// </summary>
        public ChangeMultilineCommand Clone()
        {
            ChangeMultilineCommand cloneCommand = new ChangeMultilineCommand();

            cloneCommand.AllowUpdating = this.AllowUpdating;
            cloneCommand.m_docPresenter = this.m_docPresenter;
            cloneCommand.m_element = this.m_element;
            cloneCommand.m_oldSize = this.m_oldSize;
            cloneCommand.m_newSize = this.m_newSize;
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
        #endregion

        #region Methods

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
                return;

            if (addToHistory)
            {
                // There is no unchanged check: a toggle always changes the flag, so a first run
                // always counts as executed.
                Executed = true;

                m_oldUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
                m_oldSize = this.m_element.Body.Size;

                toggleMultilinesItem();

                m_newUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
                // The size is read after the toggle, so m_newSize holds the size with the flipped
                // flag.
                m_newSize = this.m_element.Body.Size;

                cloneAndAddToHistory();

                updateParentPage();
            }
            else
            {
                toggleMultilinesItem();
                // After toggling, the size captured on the first run is set explicitly.
                this.m_element.Body.Size = m_newSize;

                updateParentPage();
            }
        }

        public override void UnExecute()
        {
            toggleMultilinesItem();
            // Flips back, then restores the size from before the first run.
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
            Checked = CheckCheckedState(this.m_element);
        }

        /// <summary>
        /// Reports the block's current Multiline flag; a null element counts as unchecked.
        /// </summary>
        public static bool CheckCheckedState(UIElement element)
        {
            if (element == null)
                return false;

            return (element.Body as TextBlockWithCarriage).Multiline;
        }

        /// <summary>
        /// Create ChangeMultilineCommand instance.
        /// </summary>
        public static Command CreateCommand(DocumentPresenter docPresenter, UIElement element)
        {
            ChangeMultilineCommand command = new ChangeMultilineCommand();
            command.DocumentPresenter = docPresenter;
            command.TextBlock = element;

            return command;

        }

        private void toggleMultilinesItem()
        {
            // Inverts Multiline and shows the result in Checked, e.g. true becomes false and the
            // command appears unchecked.
            Checked = textBlock.Multiline = !(textBlock.Multiline);
        }

        private void cloneAndAddToHistory()
        {
            CommandsHistory commandsHistory = m_docPresenter.CommandsHistory;
            // Without a history, the toggle stays applied but is not recorded.
            if (commandsHistory != null)
                commandsHistory.AddCommand(this.Clone());
        }

        #endregion
    }
}
