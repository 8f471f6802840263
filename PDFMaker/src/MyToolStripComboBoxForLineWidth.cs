/*
 * Editable toolbar combo box for line width. On Return it parses the text as an integer from 1 to
 * 10 and hands the command the zero-based index (width minus one), executes it and then shows the
 * width the command reports. Out-of-range numbers revert the text, and unparsable text shows an
 * invalid-value message. Losing focus with unconfirmed typing restores the command's current
 * width.
 */
namespace PDFMaker
{
    using System;
    using System.Windows.Forms;
    using PDFMaker.Properties;

    class MyToolStripComboBoxForLineWidth : MyToolStripComboBox
    {
        /// <summary>
        /// True between the first non-Return key and either Return or loss of focus.
        /// </summary>
        private bool m_changing;
        /// <summary>
        /// Set on Return so the following key press is swallowed once.
        /// </summary>
        private bool m_changed;

        public MyToolStripComboBoxForLineWidth()
            : base()
        {
            DropDownStyle = ComboBoxStyle.DropDown; // for editing
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                m_changing = false;
                m_changed = true;
                int number = 0;
                if(int.TryParse(Text, out number))
                {
                    // The valid widths are 1 to 10. For example, 0 or 11 fall to the else branch
                    // and the text is reset to the current width.
                    if(1 <= number && number <= 10)
                    {
                        setNewValue(number);
                    }
                    else
                    {
                        setOldValue();
                    }
                }
                else
                {
                    // On unparsable text the message is shown but the typed text is left in place
                    // until focus leaves or a valid number is entered.
                    MessageBox.Show(Resource.INVALIDVALUE, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            else
            {
                // Any other key counts as editing, so leaving the box now will revert the text.
                m_changing = true;
            }

            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (m_changed)
            {
                m_changed = false;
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
            // GetOldIndex returns -1 when no step matches. Adding one turns that into 0, which
            // shows an empty box, while index 2 shows width 3.
            int index = Command.GetOldIndex();
            index++;
            if (0 != index)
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
            // The width becomes a zero-based index, so width 4 selects index 3.
            Command.SetNewIndex((number - 1));
            Command.Execute();
            // Re-reading through GetOldIndex shows the width the command actually applied, not the
            // raw typed text.
            setOldValue();
        }
    }
}
