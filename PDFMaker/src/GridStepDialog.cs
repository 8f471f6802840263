/*
 * A modal dialog that edits a horizontal and a vertical grid step, each kept in an int field and
 * shown on both a TrackBar and a TextBox. Scrolling a bar writes the field and the box, and
 * editing a box validates the text, then writes the field and the bar, so each pair stays in step.
 * Both steps stay within TrackBarMin..TrackBarMax, 1 to 10 by default. The Load handler pushes the
 * stored values into the controls and sets localized captions.
 */
using System;
using System.Windows.Forms;
using PDFMaker.Properties;

namespace PDFMaker
{
    internal partial class GridStepDialog : Form
    {
        int m_GridStepHorizontal = 1;
        int m_GridStepVertical = 1;
        protected int m_trackBarMin = 1;
        protected int m_trackBarMax = 10;

        /// <summary>
        /// Gives both bars the range held in the min and max fields once the designer has created
        /// them; both steps start at 1.
        /// </summary>
        public GridStepDialog()
        {
            InitializeComponent();
            horizontalTrackBar.Maximum = TrackBarMax;
            horizontalTrackBar.Minimum = TrackBarMin;
            verticalTrackBar.Maximum = TrackBarMax;
            verticalTrackBar.Minimum = TrackBarMin;
        }

        public int GridStepHorizontal
        {
            get
            {
                return m_GridStepHorizontal;
            }
            set
            {
                // Values outside the current range throw rather than being clamped, e.g. 11 with
                // the default maximum of 10.
                if (value < TrackBarMin || value > TrackBarMax)
                    throw new ArgumentOutOfRangeException("Width");
                m_GridStepHorizontal = value;
            }
        }

        public int GridStepVertical
        {
            get
            {
                return m_GridStepVertical;
            }
            set
            {
                if (value < TrackBarMin || value > TrackBarMax)
                    throw new ArgumentOutOfRangeException("Width");

                m_GridStepVertical = value;
            }
        }

        public int TrackBarMax
        {
            get
            {
                return m_trackBarMax;
            }
            // A stored step left outside the new range moves onto the nearest bound, so the
            // TrackBar.Value assignment in the Load handler takes it.
            set
            {
                m_trackBarMax = value;
                horizontalTrackBar.Maximum = TrackBarMax;
                verticalTrackBar.Maximum = TrackBarMax;
                m_GridStepHorizontal = Math.Min(Math.Max(m_GridStepHorizontal, TrackBarMin), TrackBarMax);
                m_GridStepVertical = Math.Min(Math.Max(m_GridStepVertical, TrackBarMin), TrackBarMax);
            }
        }

        public int TrackBarMin
        {
            get
            {
                return m_trackBarMin;
            }
            // Like TrackBarMax, sets both bars and clamps the stored steps into the range, e.g.
            // raising the minimum to 3 turns a step of 1 into 3.
            set
            {
                m_trackBarMin = value;
                horizontalTrackBar.Minimum = TrackBarMin;
                verticalTrackBar.Minimum = TrackBarMin;
                m_GridStepHorizontal = Math.Min(Math.Max(m_GridStepHorizontal, TrackBarMin), TrackBarMax);
                m_GridStepVertical = Math.Min(Math.Max(m_GridStepVertical, TrackBarMin), TrackBarMax);
            }
        }

        /// <summary>
        /// Setting the TextBox texts raises TextChanged, which parses the same values back onto the
        /// bars, so steps set through the properties before the dialog is shown reach every
        /// control.
        /// </summary>
        private void LineWidthDialog_Load(object sender, EventArgs e)
        {
            // Initialize the GridStepHorizontal and GridStepVertical value
            horizontalTrackBar.Value = m_GridStepHorizontal;
            verticalTrackBar.Value = m_GridStepVertical;
            horizontalTextBox.Text = m_GridStepHorizontal.ToString();
            verticalTextBox.Text = m_GridStepVertical.ToString();

            this.Text = Properties.Resource.GRIDSTEP;
            cancelButton.Text = Properties.Resource.CANCEL;
            gridStepPixLabel.Text = Properties.Resource.GRIDSTEPPIX;
            verticalLabel.Text = Properties.Resource.VERTICAL;
            horizontalLabel.Text = Properties.Resource.HORIZONTAL;
            
        }

        /// <summary>
        /// The bar's value is already within range, so it is stored directly. Writing the text then
        /// raises TextChanged, which assigns the same value back to the bar.
        /// </summary>
        private void horizontalTrackBar_Scroll(object sender, EventArgs e)
        {
            int value = horizontalTrackBar.Value;

            m_GridStepHorizontal = value;
            horizontalTextBox.Text = value.ToString();
        }

        private void verticalTrackBar_Scroll(object sender, EventArgs e)
        {
            int value = verticalTrackBar.Value;
            m_GridStepVertical = value;
            verticalTextBox.Text = value.ToString();
        }

        /// <summary>
        /// Text that does not parse, including an empty box, or that falls outside the range is
        /// replaced by the stored step, e.g. typing 12 with a maximum of 10 puts the old value
        /// back. That reassignment raises TextChanged again, and the second pass finds a valid
        /// number and rewrites the same value to the bar and field.
        /// </summary>
        private void horizontalTextBox_TextChanged(object sender, EventArgs e)
        {
            int value = 0;
            if (!Int32.TryParse(horizontalTextBox.Text, out value))
            {
                horizontalTextBox.Text = m_GridStepHorizontal.ToString();
                return;
            }
            if (value < TrackBarMin || value > TrackBarMax)
            {
                horizontalTextBox.Text = m_GridStepHorizontal.ToString();
                return;
            }

            horizontalTrackBar.Value = value;
            m_GridStepHorizontal = value;
        }

        /// <summary>
        /// Same validation as the horizontal box, applied to the vertical step.
        /// </summary>
        private void verticalTextBox_TextChanged(object sender, EventArgs e)
        {
            int value = 0;
            if (!Int32.TryParse(verticalTextBox.Text, out value))
            {
                verticalTextBox.Text = m_GridStepVertical.ToString();
                return;
            }
            if (value < TrackBarMin || value > TrackBarMax)
            {
                verticalTextBox.Text = m_GridStepVertical.ToString();
                return;
            }

            verticalTrackBar.Value = value;
            m_GridStepVertical = value;
        }
    }
}
