/*
 * Modal form for editing a stepped flag and a char step between 0 and 100. The caller sets
 * SteppedValue and CharStepValue before showing it, Load copies them into the controls, and the
 * caller reads the same properties afterwards. While the user types, the text box only enables or
 * disables OK; the typed step is stored only when OK is clicked, and an empty box counts as 0.
 */
using System;

using System.Windows.Forms;
using System.Drawing;


using System.ComponentModel;

using PDFDocumentComponents.Properties;


namespace PDFDocumentComponents
{
    /// <summary>
    /// This dialog is used for choosing char pitch properties in multiline text
    /// </summary>
    public class CharPitchDialog : Form
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="CharPitchDialog"/> class.
        /// </summary>
        public CharPitchDialog()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Indicates whether char pitch is stepped or not.
        /// If <code>false</code>, its value isn't editable.
        /// </summary>
        public bool SteppedValue
        {
            get
            {
                return m_stepped;
            }
            set
            {
                m_stepped = value;
            }
        }

        /// <summary>
        /// Gets or sets the char step of multiline text
        /// </summary>
        public float CharStepValue
        {
            get
            {
                return m_charStep;
            }
            set
            {
                // Uses the same 0 to 100 range as the text box checks, but throws instead of
                // disabling OK.
                if (value < 0 || value > 100)
                    throw new ArgumentOutOfRangeException("CharStep");

                m_charStep = value;
            }
        }

        #endregion Properties

        #region EventHandlers

        void CharPitchDialog_Load(object sender, EventArgs e)
        {
            // Localized resource strings replace the designer's default texts on load.
            Text = Resource.CHARPITCH;
            okButton.Text = Resource.OK;
            cancelButton.Text = Resource.CANCEL;
            steppedCheckBox.Text = Resource.ENABLE;

            // Changing Checked here fires CheckedChanged only if the value differs from the box's
            // current state, and that handler may seed a zero step.
            steppedCheckBox.Checked = m_stepped;

            updateText();
        }

        void steppedCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            textBox1.Enabled = steppedCheckBox.Checked;
            // The stepped field is updated immediately on each toggle, independently of whether OK
            // or Cancel ends the dialog.
            m_stepped = steppedCheckBox.Checked;

            // Turning stepping on while the step is 0 seeds 10 and shows it; updateText then sets
            // Checked to the value it already has, so the handler does not run again.
            if (steppedCheckBox.Checked && m_charStep == 0)
            {
                m_charStep = 10;
                updateText();
            }
        }

        #endregion EventHandlers

        #region TextBox

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            float val = 0;

            // An empty box counts as 0, "abc" fails parsing and "150" is out of range; both of the
            // latter disable OK.
            if (string.IsNullOrEmpty(textBox1.Text))
            {
                val = 0;
            }
            else if (!float.TryParse(textBox1.Text, out val))
            {
                okButton.Enabled = false;
                return;
            }

            if (val < 0 || val > 100)
            {
                okButton.Enabled = false;
                return;
            }

            okButton.Enabled = true;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            float val = 0;

            if (string.IsNullOrEmpty(textBox1.Text))
            {
                val = 0;
            }
            else if (!float.TryParse(textBox1.Text, out val))
            {
                updateText();
                return;
            }

            if (val < 0 || val > 100)
            {
                updateText();
                return;
            }

            // Only commit point for the typed step.
            m_charStep = val;
        }

        private void updateText()
        {
            // Setting Text fires TextChanged, which re-runs the validation and re-enables OK for
            // the restored value.
            textBox1.Text = m_charStep.ToString();
            textBox1.Enabled = m_stepped;
            steppedCheckBox.Checked = m_stepped;
        }

        #endregion TextBox

        #region View

        /// <summary>
        /// Contains charpitch data: stepped indicates whether char step is used or not,
        /// charStep indicates number of pixels between chars of multiline text
        /// </summary>
        bool m_stepped;
        float m_charStep;

        #endregion View

        #region Inherited Methods

        protected override void Dispose(bool disposing)
        {
            // Releases the designer container's components before the base form disposes itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Inherited Methods

        #region Inherited Methods

        /// <summary>
        /// Initializes the dialog's controls
        /// </summary>
        private void InitializeComponent()
        {
            okButton = new Button();
            cancelButton = new Button();
            textBox1 = new TextBox();
            steppedCheckBox = new CheckBox();

            SuspendLayout();

            //
            // okButton
            //

            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(89, 87);
            okButton.Name = "okButton";
            okButton.Size = new Size(75, 23);
            okButton.TabIndex = 1;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new EventHandler(okButton_Click);
            
            //
            // cancelButton
            //
                        
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(170, 87);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(73, 23);
            cancelButton.TabIndex = 2;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            
            //
            // textBox1
            //
                       
            textBox1.Location = new Point(12, 25);
            textBox1.Name = "textBox1";
            textBox1.Size = new Size(227, 20);
            textBox1.TabIndex = 0;
            textBox1.TextChanged += new EventHandler(textBox1_TextChanged);
            
            //
            // steppedCheckBox
            //

            steppedCheckBox.AutoSize = true;
            steppedCheckBox.Location = new Point(12, 60);
            steppedCheckBox.Name = "steppedCheckBox";
            steppedCheckBox.Size = new Size(65, 17);
            steppedCheckBox.TabIndex = 3;
            steppedCheckBox.Text = "stepped";
            steppedCheckBox.UseVisualStyleBackColor = true;
            steppedCheckBox.CheckedChanged += new EventHandler(steppedCheckBox_CheckedChanged);

            //
            // CharPitchDialog
            //

            AcceptButton = okButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            CancelButton = cancelButton;
            ClientSize = new Size(252, 122);
            Controls.Add(steppedCheckBox);
            Controls.Add(textBox1);
            Controls.Add(cancelButton);
            Controls.Add(okButton);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "MaxLengthDialog";
            StartPosition = FormStartPosition.CenterParent;

            Text = "Char Pitch";
            
            Load += new EventHandler(CharPitchDialog_Load);

            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Contained components
        /// </summary>
        IContainer components;

        /// <summary>
        /// Contained components
        /// </summary>
        Button okButton;

        /// <summary>
        /// Contained components
        /// </summary>
        Button cancelButton;

        /// <summary>
        /// Contained components
        /// </summary>
        TextBox textBox1;

        /// <summary>
        /// Contained components
        /// </summary>
        CheckBox steppedCheckBox;
        #endregion Inherited Methods
    }
}
