/*
 * Changes the line spacing of one text block as an undoable command that can alter the element's
 * size. On a first run (addToHistory true) it reads the current spacing and takes the new one
 * either from the LineSpacing property or from a dialog. Only if the value differs does it capture
 * the invalid rectangle and size before and after applying it, refresh the page and store a copy
 * in the history. Replays (addToHistory false) and UnExecute reapply the saved spacing and size
 * directly, without reading the block again.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace PDFDocumentComponents
{
    public class ChangeLineSpacingCommand : ElementCommandWithSizeChanging
    {
        #region Datas

        /// <summary>
        /// Spacing read from the block before the change; UnExecute writes it back.
        /// </summary>
        float m_oldLineSpacing;
        float m_newLineSpacing;
        /// <summary>
        /// Set by assigning LineSpacing so that the next first run skips the dialog; Execute clears
        /// it after that one use.
        /// </summary>
        bool isAutomatically = false;

        #endregion

        #region Constructors

        public ChangeLineSpacingCommand() : base()
        { }

        /// <summary>
        /// Copies both spacings, both sizes and both invalid rectangles, because the replay and
        /// undo paths read only these saved values.
        /// </summary>
        internal ChangeLineSpacingCommand Clone()
        {
            ChangeLineSpacingCommand cloneCommand = new ChangeLineSpacingCommand();

            cloneCommand.AllowUpdating = this.AllowUpdating;
            cloneCommand.m_docPresenter = this.m_docPresenter;
            cloneCommand.m_element = this.m_element;
            cloneCommand.m_oldSize = this.m_oldSize;
            cloneCommand.m_newSize = this.m_newSize;
            cloneCommand.m_oldLineSpacing = this.m_oldLineSpacing;
            cloneCommand.m_newLineSpacing = this.m_newLineSpacing;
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
                // Null is accepted; any other element must have a TextBlockWithCarriage body or
                // the setter throws.
                if (value != null &&
                    !(value.Body is TextBlockWithCarriage))
                    throw new System.ArgumentException("not valid type");
                this.m_element = value;
            }
        }

        public float LineSpacing
        {
            set
            {
                m_newLineSpacing = value;
                isAutomatically = true;
            }
        }
		
        /// <summary>
        /// Gives a non-null block only when the body is a TextBlockWithCarriage, which the
        /// TextBlock setter enforces for non-null elements.
        /// </summary>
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
                getAndSaveOldLineSpacing();

                if (this.isAutomatically)
                    this.isAutomatically = false;
                else
                {
                    // A cancelled dialog returns false, and the command ends with nothing applied
                    // or recorded.
                    if (!ChangeLineSpacing(this.m_oldLineSpacing, ref m_newLineSpacing))
                        return;
                }

                // Execute command, only if properties really changed 
                Executed = (this.m_oldLineSpacing != this.m_newLineSpacing);
                // Rectangle and size are captured on both sides of the assignment so that undo and
                // redo can each restore their own state; e.g. if the block grows, m_newSize is
                // larger than m_oldSize.
                if (Executed)
                {
                    // Save all properties for Undo and Redo commands
                    m_oldUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
                    m_oldSize = this.m_element.Body.Size;

                    textBlock.LineSpacing = this.m_newLineSpacing;

                    m_newUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
                    m_newSize = this.m_element.Body.Size;

                    updateParentPage();
                    cloneAndAddToHistory();
                   

                }

            }
            else
            {
                // Redo path: uses the spacing and size saved on the first run rather than asking
                // again, and sets the size explicitly after the spacing.
                textBlock.LineSpacing = this.m_newLineSpacing;
                this.m_element.Body.Size = m_newSize;

                updateParentPage();
            }
        }

        public override void UnExecute()
        {
            // Spacing is restored before the size, in the same order as the redo path.
            textBlock.LineSpacing = this.m_oldLineSpacing;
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
        /// Any non-null element enables the command; the body type is not checked here.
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

            // Keeps m_oldLineSpacing current while the UI state is refreshed, so it matches the
            // block between runs.
            getAndSaveOldLineSpacing();
        }

        /// <summary>
        /// Create ChangeLineSpacingCommand instance.
        /// </summary>
        public static Command CreateCommand(DocumentPresenter docPresenter, UIElement element, float lineSpacing)
        {
            ChangeLineSpacingCommand command = new ChangeLineSpacingCommand();
            command.DocumentPresenter = docPresenter;
             command.TextBlock = element;
            // Assigning LineSpacing sets isAutomatically, so the returned command applies
            // lineSpacing on its first run without showing a dialog.
            command.LineSpacing = lineSpacing;

            return command;

        }

        private void getAndSaveOldLineSpacing()
        {
            m_oldLineSpacing = textBlock.LineSpacing;

        }

        /// <summary>
        /// Shows a modal LineSpacingDialog prefilled with oldLineSpacing. newLineSpacing is written
        /// only on OK; otherwise it keeps its previous value and false is returned.
        /// </summary>
        public static bool ChangeLineSpacing(float oldLineSpacing, ref float newLineSpacing)
        {
            LineSpacingDialog lineSpacingDlg = new LineSpacingDialog();

            lineSpacingDlg.LineSpacingValue = oldLineSpacing;
            if (lineSpacingDlg.ShowDialog() == DialogResult.OK)
            {
                newLineSpacing = lineSpacingDlg.LineSpacingValue;
                return true;
            }

            return false;
        }

        private void cloneAndAddToHistory()
        {
            CommandsHistory commandsHistory = m_docPresenter.CommandsHistory;
            // Without a history, the change stays applied but cannot be undone.
            if (commandsHistory != null)
                commandsHistory.AddCommand(this.Clone());
        }

        #endregion
    }
}
