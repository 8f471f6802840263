/*
 * Modal dialog for editing a maximum length, where -1 means unlimited. MaxLengthValue is set
 * before the dialog is shown and read back afterwards. On load the texts are localised and the
 * state is shown in the text box and the unlimited check box. Typing validates live and disables
 * OK for bad input, while the OK click parses the text again and only then stores it. Ticking
 * unlimited empties and disables the text box; unticking brings back a default of 10.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    public class MaxLengthDialog : Form
    {
        /// <summary>
        /// Starts at -1, so an unconfigured dialog opens in unlimited mode.
        /// </summary>
        protected int m_maxLength = -1;
        private IContainer components = null;
        private Button okButton;
        private Button cancelButton;
        private TextBox textBox1;
        private CheckBox unlimCheckBox;

        public MaxLengthDialog()
        {
            InitializeComponent();
        }

        public int MaxLengthValue
        {
            get { return m_maxLength; }
            set
            {
                // Setting accepts 0 even though the text-entry checks reject it.
                if (value < -1 || value > 10000)
                    throw new ArgumentOutOfRangeException("MaxLength");
                m_maxLength = value;
            }
        }

        private void MaxLengthDialog_Load(object sender, EventArgs e)
        {
            this.Text = PDFDocumentComponents.Properties.Resource.MAXLENGTH;
            okButton.Text = PDFDocumentComponents.Properties.Resource.OK;
            cancelButton.Text = PDFDocumentComponents.Properties.Resource.CANCEL;
            unlimCheckBox.Text = PDFDocumentComponents.Properties.Resource.UNLIMITED;
            // Ticking the box here raises CheckedChanged, so updateEnableState also runs before
            // the explicit call below.
            if (-1 == m_maxLength)
                unlimCheckBox.Checked = true;

            updateEnableState();
            updateMaxLength();            
        }
        private void updateEnableState()
        {
            this.textBox1.Enabled = !this.unlimCheckBox.Checked;

            // Unlimited forces -1 and blanks the text; leaving unlimited with -1 stored gives the
            // default 10, so the box never opens empty and enabled.
            if (this.unlimCheckBox.Checked)
            {
                m_maxLength = -1;
                updateMaxLength();
                return;
            }
            if (-1 == m_maxLength)
            {
                m_maxLength = 10;
                updateMaxLength();
            }
        }

        private void updateMaxLength()
        {
            if (-1 == m_maxLength)
                textBox1.Text = String.Empty;
            else 
                textBox1.Text = m_maxLength.ToString();
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            int val = -1;
            // Empty text counts as -1 and is allowed.
            if (String.IsNullOrEmpty(textBox1.Text))
                val = -1;
            else if (!Int32.TryParse(textBox1.Text, out val))
            {
                this.okButton.Enabled = false;
                return;
            }
            // Examples: "abc" fails to parse, and "0" or "10001" are out of range, so OK is
            // disabled for each; "250" enables OK.
            if (-1 > val || val > 10000 || val == 0)
            {
                this.okButton.Enabled = false;
                return;
            }
            this.okButton.Enabled = true;
        }

        /// <summary>
        /// Repeats the validation because this handler stores the value. Invalid text restores the
        /// box from the stored value and leaves it unchanged; the button's DialogResult.OK still
        /// closes the form after the handler returns.
        /// </summary>
        private void m_okButton_Click(object sender, EventArgs e)
        {
            int val = -1;
            if (String.IsNullOrEmpty(textBox1.Text))
                val = -1;
            else if (!Int32.TryParse(textBox1.Text, out val))
            {
                updateMaxLength();
                return;
            }
            if (-1 > val || val > 10000 || val == 0)
            {
                updateMaxLength();
                return;
            }
            m_maxLength = val;
        }

        private void unlimCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            updateEnableState();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: Enter and Escape map to OK and Cancel through AcceptButton and
        /// CancelButton, and the fixed English texts are replaced by resource strings on Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.unlimCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(89, 87);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.m_okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(170, 87);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(73, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(12, 25);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(227, 20);
            this.textBox1.TabIndex = 0;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // unlimCheckBox
            // 
            this.unlimCheckBox.AutoSize = true;
            this.unlimCheckBox.Location = new System.Drawing.Point(12, 60);
            this.unlimCheckBox.Name = "unlimCheckBox";
            this.unlimCheckBox.Size = new System.Drawing.Size(68, 17);
            this.unlimCheckBox.TabIndex = 3;
            this.unlimCheckBox.Text = "unlimited";
            this.unlimCheckBox.UseVisualStyleBackColor = true;
            this.unlimCheckBox.CheckedChanged += new System.EventHandler(this.unlimCheckBox_CheckedChanged);
            // 
            // MaxLengthDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(252, 122);
            this.Controls.Add(this.unlimCheckBox);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "MaxLengthDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Max Length";
            this.Load += new System.EventHandler(this.MaxLengthDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
