using System.Windows.Forms;
using System.Drawing;

namespace PDFDocumentComponents
{
    /// <summary>
    /// The command implements to change format for the textblock specified in element.
    /// </summary>
    public class ChangeFormatCommand : ElementCommandWithSizeChanging
    {
        #region Members
        /// <summary>
        /// Captured from the text block each time the command is checked or executed with history,
        /// so undo returns to the format in place at that moment.
        /// </summary>
        private Format m_oldFormat;
        private Format m_newFormat;
        /// <summary>
        /// Set by the Format setter so that the next history-adding Execute uses that format once
        /// instead of opening the dialog.
        /// </summary>
        private bool m_isNewFormatSet;
        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public ChangeFormatCommand()
        {

        }

        /// <summary>
        /// Creates new clone of command (nessesary for macro command).
        /// </summary>
        /// <returns>New clone of command. </returns>
        internal ChangeFormatCommand Clone()
        {
            // Copies everything the redo and undo paths read. The flag for a preset format is not
            // copied, so a clone always reapplies the stored new format.
            ChangeFormatCommand sc = new ChangeFormatCommand();
            sc.AllowUpdating = this.AllowUpdating;
            sc.m_docPresenter = this.m_docPresenter;
            sc.m_element = this.m_element;
            sc.m_oldSize = this.m_oldSize;
            sc.m_newSize = this.m_newSize;
            sc.m_oldFormat = this.m_oldFormat;
            sc.m_newFormat = this.m_newFormat;
            sc.m_oldUnScaledInvalidRect = this.m_oldUnScaledInvalidRect;
            sc.m_newUnScaledInvalidRect = this.m_newUnScaledInvalidRect;
            return sc;
        }

        /// <summary>
        /// Setter of changable text block (by default - null).
        /// </summary>
        public UIElement TextBlock
        {
            set
            {
                // Null is accepted so the element can be cleared. Any other body must be a
                // TextBlockWithCarriage, because textBlock casts to it.
                if (value != null && !(value.Body is TextBlockWithCarriage))
                {
                    throw new System.ArgumentException("not valid type");
                }
                m_element = value;
            }
        }

        /// <summary>
        /// Getter of old format, setter of new format (by default - null).
        /// </summary>
        public Format Format
        {
            get
            {
                return m_oldFormat;
            }
            set
            {
                m_newFormat = value;
                m_isNewFormatSet = true;
            }
        }

        protected TextBlockWithCarriage textBlock
        {
            get
            {
                return m_element.Body as TextBlockWithCarriage;
            }
        }

        /// <summary>
        /// Executes command.
        /// </summary>
        /// <param name="addToHistory">If true - adding command to commands history.</param>
        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }

            if (addToHistory)
            {
                // Read before the dialog opens so the dialog starts from the current format and
                // the comparison below has a baseline.
                fillOldValues();

                if (m_isNewFormatSet)
                {
                    // Cleared so a preset format is used only once. Later calls open the dialog
                    // again.
                    m_isNewFormatSet = false;
                }
                else if (!ChangeFormula(m_oldFormat, ref m_newFormat))
                {
                    // Dialog cancelled: nothing is changed or recorded.
                    return;
                }
                // An unchanged format counts as not executed, so no history entry is added.
                Executed = !m_oldFormat.Equals(m_newFormat);
                if (Executed)
                {
                    // save all data, because of the rotation transformation
                    m_oldUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
                    // Bounds and size are read before and after the new format is applied, because
                    // the format can resize the block and both areas must be repainted.
                    m_oldSize = m_element.Body.Size;//save old size for undo opertion
                    // The block receives a clone, so later edits to it cannot alter the format
                    // kept for redo.
                    textBlock.Format = m_newFormat.Clone();
                    m_newUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
                    m_newSize = m_element.Body.Size;

                    updateFormulaTextFieldsIfNeed();
                    updateParentPage();
                    addCommandToHistory();
                }
            }
            else
            {
                // Redo path without the dialog. The recorded size is set after the format so the
                // block matches the size captured at first execution.
                textBlock.Format = m_newFormat.Clone();
                m_element.Body.Size = m_newSize;
                updateFormulaTextFieldsIfNeed();
                updateParentPage();
            }
        }

        /// <summary>
        /// Cancel execution of command.
        /// </summary>
        public override void UnExecute()
        {
            // Undo restores a clone of the saved format and then the saved size, in the same order
            // as redo.
            textBlock.Format = m_oldFormat.Clone();
            m_element.Body.Size = m_oldSize;
            updateFormulaTextFieldsIfNeed();
            updateParentPage();
        }

        /// <summary>
        /// Gets true if command is reversible.
        /// </summary>
        /// <returns>True if command is reversible.</returns>
        public override bool Reversible()
        {
            return true;
        }

        /// <summary>
        /// Checks Enabled property of command (if enabled - element isn't null. ).
        /// </summary>
        protected override void checkEnableState()
        {
            Enabled = (m_element != null);
        }

        /// <summary>
        /// Fills old state of selected textblock.
        /// </summary>
        protected override void checkCheckState()
        {
            if (!Enabled)
            {
                return;
            }
            fillOldValues();
        }

        private void fillOldValues()
        {
            m_oldFormat = textBlock.Format.Clone();
        }

        /// <summary>
        /// Shows dialog for changing format.
        /// </summary>
        /// <param name="oldFormat">Old format (source to compare, undo/redo).</param>
        /// <param name="newFormat">New format (for redo or user changes).</param>
        /// <returns>True if user calls ok.</returns>
        public static bool ChangeFormula(Format oldFormat, ref Format newFormat)
        {
            // On cancel, newFormat is left untouched and false is returned.
            FormatDialog dlgFormat = new FormatDialog();
            dlgFormat.Format = oldFormat;
            if (dlgFormat.ShowDialog() == DialogResult.OK)
            {
                newFormat = dlgFormat.Format;
                return true;
            }
            return false;
        }

        private void addCommandToHistory()
        {
            CommandsHistory history = m_docPresenter.CommandsHistory;
            if (history != null)
            {
                // A clone is stored, so reusing this instance for another element does not change
                // the recorded entry.
                history.AddCommand(this.Clone());
            }
        }

        private void updateFormulaTextFieldsIfNeed()
        {
            m_docPresenter.Document.UpdateFormulaTextFieldsIfNeed(textBlock);
        }
    }
}
