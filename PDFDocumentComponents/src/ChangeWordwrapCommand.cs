/*
 * Toggles the word-wrap flag of one text-block element as an undoable command and records the
 * element's size before and after the toggle. A first Execute with addToHistory captures the old
 * invalid rectangle and size, flips the flag, captures the new ones and pushes a clone into the
 * presenter's command history. A replay without history flips the flag again and forces the
 * recorded new size. UnExecute flips the flag back and restores the old size. Both paths end by
 * refreshing the parent page.
 */
using System;
using System.Drawing;

namespace PDFDocumentComponents
{
    public class ChangeWordwrapCommand : ElementCommandWithSizeChanging
    {
        #region Constructors

        public ChangeWordwrapCommand()
            : base()
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Copies the recorded rectangles and sizes into a fresh object, so the history entry keeps
        /// this snapshot even when a later Execute on this instance overwrites the fields.
        /// </summary>
        public ChangeWordwrapCommand Clone()
        {
            ChangeWordwrapCommand newcommand = new ChangeWordwrapCommand();
            newcommand.AllowUpdating = AllowUpdating;
            newcommand.m_docPresenter = m_docPresenter;
            newcommand.m_element = m_element;
            newcommand.m_oldSize = m_oldSize;
            newcommand.m_newSize = m_newSize;
            newcommand.m_oldUnScaledInvalidRect = m_oldUnScaledInvalidRect;
            newcommand.m_newUnScaledInvalidRect = m_newUnScaledInvalidRect;
            return newcommand;
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Write-only setter: null is accepted, and any other element must have a
        /// TextBlockWithCarriage body or an ArgumentException is thrown, so the textBlock cast
        /// below does not yield null for a set element.
        /// </summary>
        public UIElement TextBlock
        {
            set
            {
                if (null != value && !(value.Body is TextBlockWithCarriage)) throw new ArgumentException("not valid type");
                m_element = value;
            }
        }
        protected TextBlockWithCarriage textBlock
        {
            get
            {
                return m_element.Body as TextBlockWithCarriage;
            }
        }

        #endregion Properties

        #region Inherited Methods

        public override void Execute(bool addToHistory)
        {
            if(!canContinue()) return;

            //устанавливадем, что команда уже выполнена
            if(addToHistory)
            {
                Executed = true;

                // Rectangle and size are read before docExecute so they describe the element as it
                // was before the wrap change; the same pair is read again afterwards.
                m_oldUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
                m_oldSize = m_element.Body.Size;

                docExecute();

                m_newUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
                m_newSize = m_element.Body.Size;
                addCommandInCommandHistory();
            }
            else
            {
                docExecute();
                // On replay the size recorded on the first execution is forced back, so redo
                // reproduces that exact size instead of whatever the toggle alone leaves.
                m_element.Body.Size = m_newSize;
            }

            updateParentPage();
        }

        public override void UnExecute()
        {
            // The toggle is its own inverse: if Wordwrap was true, Execute made it false and this
            // call makes it true again, after which the pre-change size is restored.
            docExecute();

            m_element.Body.Size = m_oldSize;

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
        /// <summary>
        /// Enabled for any non-null element; the body type is not checked here.
        /// </summary>
        public static bool CheckEnabledState(UIElement element)
        {
            if (null == element) return false;
            return true;
        }
        protected override void checkCheckState()
        {
            Checked = CheckCheckedState(m_element);
        }

        public static bool CheckCheckedState(UIElement element)
        {
            if (null == element) return false;

            // Checked mirrors the element's current wrap flag, so the menu tick follows the text
            // block's state.
            return (element.Body as TextBlockWithCarriage).Wordwrap;
        }

        public static Command CreateCommand(DocumentPresenter docPresenter, UIElement element)
        {
            ChangeWordwrapCommand command = new ChangeWordwrapCommand();
            command.DocumentPresenter = docPresenter;
            // Goes through the validating setter, so an element with another body type makes the
            // factory throw ArgumentException.
            command.TextBlock = element;

            return command;
        }

        #endregion Inherited Methods

        #region Help functions

        private void docExecute()
        {
            // One chained assignment stores the flipped flag in both the text block and Checked,
            // keeping the command's tick in step with the element.
            Checked = textBlock.Wordwrap = !textBlock.Wordwrap;
        }

        private void addCommandInCommandHistory()
        {
            CommandsHistory commandHistory = m_docPresenter.CommandsHistory;

            // Without a history nothing is recorded and the command cannot be undone through it.
            if (null != commandHistory)
                commandHistory.AddCommand(Clone());
        }

        #endregion Help functions
    }
}
