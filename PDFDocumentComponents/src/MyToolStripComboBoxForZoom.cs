/*
 * Editable zoom box: Enter parses a float from 1 to 500, sets it as the ChangeZoomCommand's Zoom,
 * executes, and shows the command's AnotherValue. Out-of-range input reverts, unparsable input
 * shows a warning, and leaving after typing without Enter reverts. Command is expected to be a
 * ChangeZoomCommand, since both setNumber overloads cast to it.
 */
using System.Windows.Forms;
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
    public class MyToolStripComboBoxForZoom : MyToolStripComboBox
    {
        private bool isLostFocus = false;
        private bool enterPressed = false;

        public MyToolStripComboBoxForZoom()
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
                if (float.TryParse((string)Text, out number))
                {
                    // Example: "150" sets Zoom to 150, while "0.5" or "600" reverts.
                    if (1 <= number && number <= 500)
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
                setNumber();
            }
            base.OnLostFocus(e);
        }

        private void setNumber()
        {
            Text = (Command as ChangeZoomCommand).AnotherValue as string;
        }
        private void setNumber(float number)
        {
            (Command as ChangeZoomCommand).Zoom = number;
            (Command as ChangeZoomCommand).Execute();
            setNumber();
        }
    }
}
