/*
 * FormatDialog lets the user edit a Format object: its display category, decimal places, template,
 * symbol and symbol placement, and a formula built from known text names. The caller sets Format
 * before showing the dialog. On Load, captions are localized and InitializeComponents copies the
 * object into the controls. Control events write changes straight back into the held format and
 * refresh a preview of a fixed number, while the two text-change handlers decide whether OK is
 * enabled. okButton_Click copies the remaining control state into format, and the designer gives
 * OK and Cancel the dialog results that close the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    public partial class FormatDialog : Form
    {
        /// <summary>
        /// Fixed number shown in the sample label; with template "f2" and symbol "$" placed before
        /// it, it reads "$12345.68" in a culture that uses a dot separator.
        /// </summary>
        private const float value = 12345.679f;

        /// <summary>
        /// Object being edited; every handler shares it and Load reads it, so Format must be
        /// assigned before the dialog is shown.
        /// </summary>
        private Format format;

        public FormatDialog()
        {
            InitializeComponent();
        }

        public Format Format
        {
            get
            {
                return format;
            }
            set
            {
                format = value;

                // Defaults projects only edit formulas: the category panels are hidden and the
                // first tab, the Format page, is removed, so only the Formula page remains.
                if (Format.ProjectType == ProjectType.Defaults)
                {
                    categoryTableLayoutPanel.Visible = false;
                    underCategoryTableLayoutPanel.Visible = false;
                    formatTabControl.TabPages.RemoveAt(0);
                }
            }
        }

        private void formatDialog_Load(object sender, EventArgs e)
        {
            Text = Properties.Resource.FORMAT;

            formatTabPage.Text = Properties.Resource.FORMAT;

            formulaTabPage.Text = Properties.Resource.FORMULA;

            objectNameLabel.Text = Properties.Resource.OBJECTNAME + ":";

            containsFormulaCheckBox.Text = Properties.Resource.CONTAINSFORMULA;

            formulaLabel.Text = Properties.Resource.FORMULA + ":";

            textNameListLabel.Text = Properties.Resource.TEXTNAMELIST + ":";

            categoryLabel.Text = Properties.Resource.CATEGORY + ":";

            sampleLabel.Text = Properties.Resource.SAMPLE + ":";

            decimalPlacesLabel.Text = Properties.Resource.DECIMALPLACES + ":";

            formatLabel.Text = Properties.Resource.FORMAT + ":";

            symbolLabel.Text = Properties.Resource.SYMBOL + ":";

            preCheckBox.Text = Properties.Resource.PRE;

            okButton.Text = Properties.Resource.OK;

            cancelButton.Text = Properties.Resource.CANCEL;

            // Runs after the captions are localized; filling the category list in that method
            // fires its selection handler, which rebuilds the sample and control visibility.
            InitializeComponents();
        }

        private void InitializeComponents()
        {
            objectNameTextBox.Text = Format.ObjectName;

            containsFormulaCheckBox.Checked = format.ContainsFormula;

            formulaTextBox.Text = format.FormulaValue;

            // The same TextNameList is the set of names that formulaTextBox_TextChanged accepts as
            // formula tokens.
            textNameListListBox.Items.AddRange(Format.TextNameList.ToArray());

            categoryListBox.Items.AddRange(new string[]
            {
                Properties.Resource.NONETYPE,
                Properties.Resource.GENERALTYPE,
                Properties.Resource.SCIENTIFICTYPE,
                Properties.Resource.CUSTOMTYPE,
                Properties.Resource.TEXT
            });

            // Relies on Category values 0 to 4 matching the order of the list above; assigning the
            // index fires categoryListBox_SelectedIndexChanged, which sets format.Category and
            // calls UpdateUI.
            categoryListBox.SelectedIndex = (int)format.Category;

            sampleValueLabel.Text = GetSampleValue();

            // Bounds are set before Value because NumericUpDown throws when Value lies outside
            // them, so format.DecimalPlaces must be within 0 to 7. If the value changes,
            // ValueChanged fires and, outside Custom, rewrites the sample and the template text.
            decimalPlacesNumericUpDown.Minimum = 0;
            decimalPlacesNumericUpDown.Maximum = 7;
            decimalPlacesNumericUpDown.Value = format.DecimalPlaces;

            // Setting a new text fires formatTextBox_TextChanged, whose verdict then replaces the
            // OK state set by the formula check above; an empty template leaves the text
            // unchanged, so no event fires.
            formatTextBox.Text = GetFormatTemplate();

            symbolTextBox.Text = format.Symbol;

            preCheckBox.Checked = format.Pre;

            // The formula inputs are only editable while the formula checkbox is on.
            UpdateFormulaPanelEnable();
        }

        /// <summary>
        /// General gives "f" plus the decimals (2 gives "f2"), Scientific gives "e" plus the
        /// decimals (3 gives "e3"), Custom gives the stored template, and None and Text give an
        /// empty string.
        /// </summary>
        private string GetFormatTemplate()
        {
            var formatTemplate = new StringBuilder();

            switch (format.Category)
            {
                case Category.General:
                    formatTemplate.Append("f");
                    formatTemplate.Append(format.DecimalPlaces);
                    break;
                case Category.Scientific:
                    formatTemplate.Append("e");
                    formatTemplate.Append(format.DecimalPlaces);
                    break;
                case Category.Custom:
                    formatTemplate.Append(format.FormatTemplate);
                    break;
            }

            return formatTemplate.ToString();
        }

        private string GetSampleValue()
        {
            var formatTemplate = GetFormatTemplate();

            // An empty template makes float.ToString use general formatting; with "e3" this value
            // becomes "1.235e+004". The symbol is then put before the number when Pre is set,
            // otherwise after it.
            var valueText = value.ToString(formatTemplate);

            if (Format.Pre)
            {
                valueText = Format.Symbol + valueText;
            }
            else
            {
                valueText = valueText + Format.Symbol;
            }

            return valueText;
        }

        private void UpdateFormulaPanelEnable()
        {
            // Both formula inputs follow format.ContainsFormula, which the checkbox handler
            // updates before calling here.
            formulaTextBox.Enabled = format.ContainsFormula;
            textNameListListBox.Enabled = format.ContainsFormula;
        }

        private void containsFormulaCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            format.ContainsFormula = containsFormulaCheckBox.Checked;

            UpdateFormulaPanelEnable();
        }

        /// <summary>
        /// OK is enabled only when the formula is non-empty and every token between the parser's
        /// delimiters is a listed text name or an integer. For example, if "+" is a delimiter and
        /// "Total" is listed, "Total+3" passes while "Tot+3" disables OK.
        /// </summary>
        private void formulaTextBox_TextChanged(object sender, EventArgs e)
        {
            var text = formulaTextBox.Text;

            if (text.Length == 0)
            {
                okButton.Enabled = false;

                return;
            }

            var delimiters = Parser.GetDelimiters();

            // RemoveEmptyEntries keeps adjacent delimiters from producing empty tokens, which
            // would otherwise fail the name check.
            var text_list = text.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);

            foreach (var obj_name in text_list)
            {
                int num;

                if (!Format.TextNameList.Contains(obj_name) && !int.TryParse(obj_name, out num))
                {
                    okButton.Enabled = false;

                    return;
                }
            }

            // In Custom the typed template must also be valid before OK is enabled.
            if (format.Category == Category.Custom)
            {
                // The template check runs last, so its verdict sets the final OK state.
                formatTextBox_TextChanged(sender, e);

                return;
            }

            okButton.Enabled = true;
        }

        /// <summary>
        /// Accepts a template made of one of f, F, e, E, g or G, optionally followed by an integer
        /// within the spinner bounds: "e3" and "G" pass, while "f9" and "x2" are rejected. A valid
        /// count is written to format and mirrored in the spinner.
        /// </summary>
        private void formatTextBox_TextChanged(object sender, EventArgs e)
        {
            // This local shadows the field, so the field is reached through this.format below.
            var format = formatTextBox.Text;

            if (format.Length == 0)
            {
                okButton.Enabled = false;

                return;
            }

            var formatType = format[0];

            if ("fFeEgG".IndexOf(formatType) == -1 /* Invalid format type */)
            {
                okButton.Enabled = false;

                return;
            }

            if (format.Length == 1)
            {
                okButton.Enabled = true;

                return;
            }

            var decimalPlaces = format.Substring(1);

            int number;

            if (!int.TryParse(decimalPlaces, out number))
            {
                okButton.Enabled = false;

                return;
            }

            // Bounds are taken from the spinner so that assigning its Value below cannot throw.
            if ((decimal)number < decimalPlacesNumericUpDown.Minimum || (decimal)number > decimalPlacesNumericUpDown.Maximum)
            {
                okButton.Enabled = false;

                return;
            }

            this.format.DecimalPlaces = number;

            // ValueChanged fires only when the number differs. In Custom that handler returns at
            // once. In other categories this text was built from the spinner value, so the numbers
            // already match and the update does not loop.
            decimalPlacesNumericUpDown.Value = (decimal)this.format.DecimalPlaces;

            okButton.Enabled = true;
        }

        private void symbolTextBox_TextChanged(object sender, EventArgs e)
        {
            // Symbol and placement go into format as they change, not on OK, so the sample can
            // show them at once.
            format.Symbol = symbolTextBox.Text;
            sampleValueLabel.Text = GetSampleValue();
        }

        private void preCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            format.Pre = preCheckBox.Checked;
            sampleValueLabel.Text = GetSampleValue();
        }

        private void textNameListListBox_DoubleClick(object sender, EventArgs e)
        {
            // Appending a name changes the formula text and so re-runs its validation; a double
            // click with nothing selected gives null and is ignored.
            var textName = (string)textNameListListBox.SelectedItem;

            if (!string.IsNullOrEmpty(textName))
            {
                formulaTextBox.Text += textName;
            }
        }

        /// <summary>
        /// Shows only the inputs a category uses: None and Text hide all value inputs and the
        /// sample, General and Scientific use the spinner, and Custom uses the template text box.
        /// The captions stay visible in every case.
        /// </summary>
        private void UpdateUI()
        {
            sampleValueLabel.Text = GetSampleValue();

            switch (format.Category)
            {
                case Category.None:
                    decimalPlacesNumericUpDown.Visible = false;
                    formatTextBox.Visible = false;
                    symbolTextBox.Visible = false;
                    preCheckBox.Visible = false;
                    sampleValueLabel.Visible = false;

                    decimalPlacesNumericUpDown.Enabled = false;
                    formatTextBox.Enabled = false;
                    symbolTextBox.Enabled = false;
                    preCheckBox.Enabled = false;

                    break;
                case Category.General:
                    decimalPlacesNumericUpDown.Visible = true;
                    formatTextBox.Visible = false;
                    symbolTextBox.Visible = true;
                    preCheckBox.Visible = true;
                    sampleValueLabel.Visible = true;

                    decimalPlacesNumericUpDown.Enabled = true;
                    formatTextBox.Enabled = false;
                    symbolTextBox.Enabled = true;
                    preCheckBox.Enabled = true;

                    break;
                case Category.Scientific:
                    decimalPlacesNumericUpDown.Visible = true;
                    formatTextBox.Visible = false;
                    symbolTextBox.Visible = true;
                    preCheckBox.Visible = true;
                    sampleValueLabel.Visible = true;

                    decimalPlacesNumericUpDown.Enabled = true;
                    formatTextBox.Enabled = false;
                    symbolTextBox.Enabled = true;
                    preCheckBox.Enabled = true;

                    break;
                case Category.Custom:
                    decimalPlacesNumericUpDown.Visible = false;
                    formatTextBox.Visible = true;
                    symbolTextBox.Visible = true;
                    preCheckBox.Visible = true;
                    sampleValueLabel.Visible = true;

                    decimalPlacesNumericUpDown.Enabled = false;
                    formatTextBox.Enabled = true;
                    symbolTextBox.Enabled = true;
                    preCheckBox.Enabled = true;

                    break;
                case Category.Text:
                    decimalPlacesNumericUpDown.Visible = false;
                    formatTextBox.Visible = false;
                    symbolTextBox.Visible = false;
                    preCheckBox.Visible = false;
                    sampleValueLabel.Visible = false;

                    decimalPlacesNumericUpDown.Enabled = false;
                    formatTextBox.Enabled = false;
                    symbolTextBox.Enabled = false;
                    preCheckBox.Enabled = false;

                    break;
            }
        }

        private void decimalPlacesNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // In Custom the decimals come from the typed template; going on would replace the
            // typed text with the stored template returned by GetFormatTemplate.
            if (format.Category == Category.Custom)
            {
                return;
            }

            format.DecimalPlaces = (int)decimalPlacesNumericUpDown.Value;

            sampleValueLabel.Text = GetSampleValue();

            formatTextBox.Text = GetFormatTemplate();
        }

        /// <summary>
        /// Copies the control values that are not already written as the user edits. FormatTemplate
        /// takes the text box as it stands, which in General or Scientific holds the generated
        /// template.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            format.ContainsFormula = containsFormulaCheckBox.Checked;
            format.FormulaValue = formulaTextBox.Text;

            format.FormatTemplate = formatTextBox.Text;

            // Uses the same index-to-enum order as InitializeComponents.
            format.Category = (Category)categoryListBox.SelectedIndex;
            format.DecimalPlaces = (int)decimalPlacesNumericUpDown.Value;
        }

        private void categoryListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var index = categoryListBox.SelectedIndex;

            // SelectedIndex is -1 when nothing is selected; in that case format and the UI are
            // left as they are.
            if (index != -1)
            {
                switch (index)
                {
                    case 0:
                        format.Category = Category.None;
                        break;
                    case 1:
                        format.Category = Category.General;
                        break;
                    case 2:
                        format.Category = Category.Scientific;
                        break;
                    case 3:
                        format.Category = Category.Custom;
                        break;
                    case 4:
                        format.Category = Category.Text;
                        break;
                    default:
                        break;
                }

                UpdateUI();
            }
        }
    }
}
