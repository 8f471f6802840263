/*
 * Dialog that lets the user choose printing on a preprinted form or on blank paper, toggle
 * printing as an image, and enter left and top output offsets. Offsets are stored as whole
 * hundredths of an inch in m_offsetLeft and m_offsetTop, and are shown and parsed in inches or
 * millimetres according to m_measurementUnits. Load fills the units list, sets the texts, then
 * enables or fills the offset boxes. Key presses parse the text back into stored offsets. A units
 * change reformats the text from those stored values and saves the choice through OptionsDialog.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

using System.Threading;
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
    public partial class PrintOptions : Form
    {
        /// <summary>
        /// Mirrors the blank paper radio button; set through PrintBackground so the field and the
        /// control stay in step.
        /// </summary>
        private bool m_printBackground;
        private bool m_printAsImage;
        /// <summary>
        /// Offsets in hundredths of an inch, kept apart from the display units so that switching
        /// units or choosing blank paper leaves them unchanged.
        /// </summary>
        private int m_offsetLeft;
        private int m_offsetTop;
        /// <summary>
        /// Index into comboBoxUnits: 0 is inches, the first item added on load, and any other value
        /// is treated as millimetres.
        /// </summary>
        private int m_measurementUnits;

        public PrintOptions()
        {
            InitializeComponent();

            // Read before Load runs, so the combo selection and unit labels start from the saved
            // units.
            m_measurementUnits = OptionsDialog.getUnitsIndex();
        }

        private void PrintOptions_Load(object sender, EventArgs e)
        {
            comboBoxUnits.Items.Add(Resource.USEINCHES);
            comboBoxUnits.Items.Add(Resource.MILLIMETERS);
            // Setting SelectedIndex from code does not raise SelectionChangeCommitted, so loading
            // never writes the units back.
            comboBoxUnits.SelectedIndex = m_measurementUnits;

            this.unitsChangedUI();
            localizeComponents();
            // Runs after the texts are set and reads the current radio state to lock or fill the
            // offset boxes.
            initializeOffset();
        }

        private void localizeComponents()
        {
            buttonOk.Text = Resource.OK;
            buttonCancel.Text = Resource.CANCEL;

            this.Text = Resource.PRINTOPTIONS;
            groupBoxPrintUsing.Text = Resource.PRINTUSING;
            radioButtonPreprintedForm.Text = Resource.PREPRINTEDFORM;
            radioButtonBlankPaper.Text = Resource.BLANKPAPER;

            checkBoxPrintAsImage.Text = Resource.PRINTASIMAGE;

            labelErrorLeft.Text = Resource.ERROR + "!";
            labelErrorTop.Text = Resource.ERROR + "!";

            labelLeft.Text = Resource.OFFSETLEFT;
            labelTop.Text = Resource.OFFSETTOP;
            groupBoxOutputOffset.Text = Resource.OUTPUTOFFSET;
            labelUnits.Text = Resource.UNITS;
        }

        //This function refreshes the messure
        //units on the UI.
        void unitsChangedUI()
        {
            if (m_measurementUnits == 0)
            {
                labelUnits1.Text = Resource.INCH;
                labelUnits2.Text = Resource.INCH;
            }
            else
            {
                labelUnits1.Text = Resource.MM;
                labelUnits2.Text = Resource.MM;
            }
        }

        public bool PrintBackground
        {
            get { return m_printBackground; }

            set
            {
                m_printBackground = value;
                radioButtonBlankPaper.Checked = m_printBackground;
            }
        }

        public bool PrintAsImage
        {
            get { return m_printAsImage; }

            set
            {
                m_printAsImage = value;
                checkBoxPrintAsImage.Checked = m_printAsImage;
            }
        }

        public int PrintOffsetLeft
        {
            get { return m_offsetLeft; }
            set { m_offsetLeft = value; }
        }

        public int PrintOffsetTop
        {
            get { return m_offsetTop; }
            set { m_offsetTop = value; }
        }

        private void radioButtonPreprintedForm_CheckedChanged(object sender, EventArgs e)
        {
            // Only the preprinted button has a handler, so the choice is read from the blank paper
            // button.
            PrintBackground = radioButtonBlankPaper.Checked;
            initializeOffset();
        }

        private void initializeOffset()
        {
            // Blank paper shows zero and locks the fields but leaves the stored offsets untouched,
            // so choosing the preprinted form again restores them.
            if (radioButtonBlankPaper.Checked)
            {
                textBoxLeft.Enabled = false;
                textBoxTop.Enabled = false;
                comboBoxUnits.Enabled = false;

                textBoxLeft.Text = "0";
                textBoxTop.Text = "0";
            }
            else
            {
                textBoxLeft.Enabled = true;
                textBoxTop.Enabled = true;
                comboBoxUnits.Enabled = true;

                getOffsetString(textBoxLeft, m_offsetLeft);
                getOffsetString(textBoxTop, m_offsetTop);
            }
        }

        private void getOffsetString(TextBox textBox, int offset)
        {
            double doubleVal;

            if (m_measurementUnits == 0)
            {
                // Example: 150 hundredths gives 1.50 in here, or 150 * 0.254 = 38.10 mm below.
                doubleVal = Math.Round((double)(offset / 100.0F), 2);
            }
            else
            {
                doubleVal = Math.Round((double)(offset * 0.254F), 2);
            }

            // Formatted with the UI culture, the same culture the KeyUp handlers parse with, so
            // the decimal separator matches in both directions.
            textBox.Text = doubleVal.ToString("F2", Thread.CurrentThread.CurrentUICulture);
        }

        private void checkBoxPrintAsImage_CheckedChanged(object sender, EventArgs e)
        {
            PrintAsImage = checkBoxPrintAsImage.Checked;
        }

        private void textBoxLeft_KeyUp(object sender, KeyEventArgs e)
        {
            double offsetLeft = 0.0;
            // On a parse failure the error label is shown and the last good offset is kept.
            if (Double.TryParse(textBoxLeft.Text,
                NumberStyles.Float,
                Thread.CurrentThread.CurrentUICulture, out offsetLeft))
            {
                m_offsetLeft = getOffsetFromString(offsetLeft);
                labelErrorLeft.Visible = false;
            }
            else
            {
                labelErrorLeft.Visible = true;
            }
        }

        private void textBoxTop_KeyUp(object sender, KeyEventArgs e)
        {
            double offsetTop = 0.0;
            if (Double.TryParse(textBoxTop.Text,
                NumberStyles.Float,
                Thread.CurrentThread.CurrentUICulture, out offsetTop))
            {
                m_offsetTop = getOffsetFromString(offsetTop);
                labelErrorTop.Visible = false;
            }
            else
            {
                labelErrorTop.Visible = true;
            }
        }

        //Return the offset by converting the measurement
        //units into hundredths of an inch
        private int getOffsetFromString(double value)
        {
            // Inverse of getOffsetString: 1.5 in gives 150, and 38.1 mm gives 38.1 / 0.254 = 150,
            // both rounded to the nearest whole hundredth.
            if (m_measurementUnits == 0)
            {
                return (int)Math.Round(value * 100.0);
            }
            else
            {
                return (int)(Math.Round(value / (double)0.254F));
            }
        }

        private void comboBoxUnits_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The stored offsets are in hundredths, so only the displayed text is reconverted; the
            // values themselves do not change.
            m_measurementUnits = comboBoxUnits.SelectedIndex;

            unitsChangedUI();

            getOffsetString(textBoxLeft, m_offsetLeft);
            getOffsetString(textBoxTop, m_offsetTop);

            // Saved on every committed change, not only when OK is pressed.
            OptionsDialog.SaveUnitsToReg(true, m_measurementUnits);
        }
    }
}
