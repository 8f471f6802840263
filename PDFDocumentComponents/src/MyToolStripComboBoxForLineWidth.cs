/*
 * Editable line-width box: Enter parses an integer from 1 to 10, selects the command's Array entry
 * at width - 1, and executes; the text shows the command's index plus one. Out-of-range input
 * reverts, unparsable input shows a warning, and leaving after typing without Enter reverts.
 */
using System.Windows.Forms;
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
    public class MyToolStripComboBoxForLineWidth : MyToolStripComboBox
    {
        /// <summary>
        /// Set by keys other than Enter, so a focus loss restores the displayed width.
        /// </summary>
        private bool isLostFocus = false;
        private bool enterPressed = false;

        public MyToolStripComboBoxForLineWidth()
        {

            DropDownStyle = ComboBoxStyle.DropDown;
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                isLostFocus = false;
                enterPressed = true;
                int number = 0;
                if (int.TryParse((string)Text, out number))
                {
                    // Example: "4" selects index 3, while "0" or "11" reverts.
                    if (1 <= number && number <= 10)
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

        private void setNumber()
        {
            // Width is index + 1: old index 2 shows "3", and old index -1 gives 0 and an empty
            // box.
            int index = Command.GetOldIndex() + 1;
            if (index != 0)
            {
                Text = index.ToString();
            }
            else
            {
                Text = "";
            }
        }
        private void setNumber(int number)
        {
            // Width 5 becomes index 4.
            Command.SetNewIndex(number - 1);
            Command.Execute();
            setNumber();
        }
    }
}
