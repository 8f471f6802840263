/*
 * Editable font-size box: Enter parses the typed text as a float and applies values from 5 to 72
 * through a FontSizeChangedCommand or FontSizesChangedCommand, then shows the command's
 * AnotherValue. Out-of-range input reverts to AnotherValue, unparsable input shows a warning, and
 * leaving the box after typing without Enter also reverts.
 */
using System.Windows.Forms;
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
    public class MyToolStripComboBoxForFontSize : MyToolStripComboBox
    {
        /// <summary>
        /// Set by any key other than Enter, so a focus loss after typing restores the command's
        /// value; Enter clears it.
        /// </summary>
        private bool isLostFocus = false;
        /// <summary>
        /// Marks that Enter was handled in OnKeyDown, so the KeyPress that follows is consumed.
        /// </summary>
        private bool enterPressed = false;

        public MyToolStripComboBoxForFontSize()
        {

            DropDownStyle = ComboBoxStyle.DropDown;
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                isLostFocus = false;
                enterPressed = true;
                float number = 0;
                // Example: "12" applies 12, "100" reverts, and "abc" shows the warning and leaves
                // the text as typed.
                if (float.TryParse((string)Text, out number))
                {
                    if (5 <= number && number <= 72)
                    {
                        setNumber(number);
                    }
                    else
                    {
                        setNumber();
                    }
                }
                else
                {
                    MessageBox.Show(Resource.INVALIDVALUE, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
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
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }
        protected override void OnLostFocus(System.EventArgs e)
        {
            if (isLostFocus)
            {
                isLostFocus = false;
                setNumber();
            }
            base.OnLostFocus(e);
        }

        /// <summary>
        /// Shows the command's AnotherValue; with any other command type the text is left alone.
        /// </summary>
        private void setNumber()
        {
            if (Command is FontSizeChangedCommand)
            {
                Text = (Command as FontSizeChangedCommand).AnotherValue as string;
            }
            else if (Command is FontSizesChangedCommand)
            {
                Text = (Command as FontSizesChangedCommand).AnotherValue as string;
            }
        }
        /// <summary>
        /// Text is refreshed from the command after Execute, so it shows the value the command now
        /// holds.
        /// </summary>
        private void setNumber(float number)
        {
            if (Command is FontSizeChangedCommand)
            {
                (Command as FontSizeChangedCommand).FontSize = number;
                (Command as FontSizeChangedCommand).Execute();
                setNumber();
            }
            else if (Command is FontSizesChangedCommand)
            {
                (Command as FontSizesChangedCommand).FontSize = number;
                (Command as FontSizesChangedCommand).Execute();
                setNumber();
            }
        }
    }
}
