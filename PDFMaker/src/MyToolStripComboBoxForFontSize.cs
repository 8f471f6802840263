/*
 * Editable font-size box built on MyToolStripComboBox, where command index i stands for size i +
 * 8. Enter commits the typed text, other keys mark the text as being edited, and losing focus
 * while editing restores the command's current size.
 */
using System;
using System.Windows.Forms;
using PDFDocumentComponents;
using PDFMaker.Properties ;

namespace PDFMaker
{
    class MyToolStripComboBoxForFontSize : MyToolStripComboBox 
    {
        bool m_changing = false;
        bool m_changed = false;

        public MyToolStripComboBoxForFontSize() : base()
        {
            DropDownStyle = ComboBoxStyle.DropDown;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter ends editing and flags the next KeyPress to be swallowed.
                m_changing = false;
                m_changed = true;

                int size = 0;
                if (Int32.TryParse(Text, out size))
                {
                    // Sizes 8 to 72 are accepted; for example, 12 becomes index 4. An out-of-range
                    // number just restores the current size, while text that is not a number shows
                    // a message and stays as typed.
                    if (8 <= size && size <= 72)
                    {
                        setNewValue(size);
                    }
                    else
                    {
                        setOldValue();
                    }
                }
                else
                {
                    MessageBox.Show(Resource.INVALIDVALUE, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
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
                // Swallows the key press that follows the committing Enter.
                e.Handled = true;
            }

            base.OnKeyPress(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            if (m_changing)
            {
                m_changing = false;
                setOldValue();
            }

            base.OnLostFocus(e);
        }

        private void setOldValue()
        {
            // Index -1 gives 7, which is shown as an empty box; index 4 shows 12.
            int index = Command.GetOldIndex() + 8;
            if (index != 7)
            {
                Text = index.ToString();
            }
            else
            {
                Text = "";
            }
        }

        private void setNewValue(int number)
        {
            Command.SetNewIndex(number - 8);
            Command.Execute();

            // Rewrites the text from the command's index after execution.
            setOldValue();
        }
    }
}
