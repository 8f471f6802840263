/*
 * Editable group-name box: Enter passes the typed text, unvalidated and possibly empty, to a
 * RadioButtonGroupNameChangedCommand or RadioButtonsGroupNamesChangedCommand, executes it and
 * shows the command's GroupName. Typing and then leaving without Enter restores the GroupName.
 * Dropping down still repopulates through the base class for the single-button command.
 */
using System.Windows.Forms;
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
    public class MyToolStripComboBoxForGroupName : MyToolStripComboBox
    {
        /// <summary>
        /// Set by keys other than Enter, so a later focus loss reverts to the command's GroupName.
        /// </summary>
        private bool isLostFocus = false;
        private bool enterPressed = false;

        public MyToolStripComboBoxForGroupName()
        {
            DropDownStyle = ComboBoxStyle.DropDown;
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                isLostFocus = false;
                enterPressed = true;
                setGroupName(Text);
            }
            else
            {
                isLostFocus = true;
            }
            base.OnKeyDown(e);
        }
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (enterPressed)
            {
                enterPressed = false;
                // Consumes the KeyPress that follows the Enter handled in OnKeyDown.
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }
        protected override void OnLostFocus(System.EventArgs e)
        {
            if (isLostFocus)
            {
                isLostFocus = false;
                setGroupName();
            }
            base.OnLostFocus(e);
        }

        private void setGroupName()
        {
            if (Command is RadioButtonGroupNameChangedCommand)
            {
                Text = (Command as RadioButtonGroupNameChangedCommand).GroupName;
            }
            if (Command is RadioButtonsGroupNamesChangedCommand)
            {
                Text = (Command as RadioButtonsGroupNamesChangedCommand).GroupName;
            }
        }
        private void setGroupName(string groupName)
        {
            if (Command is RadioButtonGroupNameChangedCommand)
            {
                (Command as RadioButtonGroupNameChangedCommand).GroupName = groupName;
                (Command as RadioButtonGroupNameChangedCommand).Execute();
            }
            if (Command is RadioButtonsGroupNamesChangedCommand)
            {
                (Command as RadioButtonsGroupNamesChangedCommand).GroupName = groupName;
                (Command as RadioButtonsGroupNamesChangedCommand).Execute();
            }
            // Runs even when neither command type matches, in which case it changes nothing.
            setGroupName();
        }
    }
}
