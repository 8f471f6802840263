/*
 * Editable toolbar combo box for a radio-button group name. Pressing Return sends the typed text
 * to the attached group-name command's Execute(string) and then shows the name the command
 * reports. Any other key marks the text as being edited. Losing focus while edited restores the
 * command's current name instead of applying the typed text.
 */
namespace PDFMaker
{
    using System;
    using System.Windows.Forms;
    using PDFDocumentComponents;

    class MyToolStripComboBoxForGroupName : MyToolStripComboBox 
    {
        /// <summary>
        /// True while the user has typed something that has not been confirmed with Return.
        /// OnLostFocus uses it to discard the edit.
        /// </summary>
        private bool m_changing;
        /// <summary>
        /// Set on Return so that the key press following that Return is swallowed once.
        /// </summary>
        private bool m_changed;

        public MyToolStripComboBoxForGroupName()
            : base()
        {
            DropDownStyle = ComboBoxStyle.DropDown; // for editing
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                m_changing = false;
                // The typed name is applied right away, and the flag makes OnKeyPress mark the
                // matching key press as handled.
                m_changed = true;

                setNewValue(Text);
            }
            else
            {
                m_changing = true;
            }

            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (m_changed)
            {
                m_changed = false;
                // The flag is cleared so that only the one key press after Return is suppressed.
                e.Handled = true;
            }

            base.OnKeyPress(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            // Leaving the box with unconfirmed typing reverts to the command's name rather than
            // applying it.
            if (m_changing)
            {
                m_changing = false;
                setOldValue();
            }

            base.OnLostFocus(e);
        }


        private void setOldValue()
        {
            // Two command types are checked separately. When Command is neither, the text is left
            // as typed.
            if (Command is RadioButtonGroupNameChangedCommand)
            {
                Text = (Command as RadioButtonGroupNameChangedCommand).GroupName;
            }

            if (Command is RadioButtonsGroupNamesChangedCommand)
            {
                Text = (Command as RadioButtonsGroupNamesChangedCommand).GroupName;
            }
        }


        private void setNewValue(string groupName)
        {
            if (Command is RadioButtonGroupNameChangedCommand)
            {
                (Command as RadioButtonGroupNameChangedCommand).Execute(groupName);
            }

            if (Command is RadioButtonsGroupNamesChangedCommand)
            {
                (Command as RadioButtonsGroupNamesChangedCommand).Execute(groupName);
            }

            // Reading the name back from the command after Execute shows the value the command
            // actually holds.
            setOldValue();
        }
    }
}
