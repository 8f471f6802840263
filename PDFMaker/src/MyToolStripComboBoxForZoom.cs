/*
 * Lets the user type a zoom percentage into an editable combo box and apply it with Enter. On
 * Enter, KeyDown parses the text and either applies it or rejects it. Two flags swallow the Enter
 * keypress and undo an unfinished edit when focus is lost. Every accepted or reverted edit
 * redisplays the document's actual zoom.
 */
using System;
using System.Windows.Forms;
using PDFMaker.Properties;
using PDFDocumentComponents;

namespace PDFMaker
{
    class MyToolStripComboBoxForZoom : MyToolStripComboBox 
    {
        bool m_changing = false;
        bool m_changed = false;
                
        public MyToolStripComboBoxForZoom()
        {
            this.DropDownStyle=System.Windows.Forms.ComboBoxStyle.DropDown;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return) 
            {
                m_changing = false;
                m_changed = true;
                int val = 0; 
                // Text that still carries the '%' suffix, such as '150%', fails integer parsing
                // and leads to the warning, and the text stays as typed.
                if (int.TryParse(this.Text, out val ))
                {
                    // The accepted range is 1 to 500 inclusive; 0 or 501 restores the current zoom
                    // text instead.
                    if(1<=val && val<=500)
                    {
                        setNewValue(val);   
                    }
                    else
                    {
                        setOldValue(); 
                    }
                }
                else
                {
                    MessageBox.Show(Resource.INVALIDVALUE, "", 
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);         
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
                // Marks the KeyPress that follows an Enter KeyDown as handled, so the Enter
                // character is not processed further.
                e.Handled=true;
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
            // Command must be a ChangeZoomCommand or the cast throws; a LogZoom of 1.5 displays as
            // '150%'.
            float zoom = ((ChangeZoomCommand)this.Command).Document.LogZoom * 100;
            this.Text = zoom.ToString() + "%";
        }

        private void setNewValue(int number) 
        {
            ((ChangeZoomCommand)this.Command).Execute(number);
            setOldValue();
        }
    }
}
