/*
 * Shows the settings held by an IPropertiesSettingsPresenter, together with a units index and a
 * language code stored under the current user's registry key, and writes them back. On Load it
 * first fills control texts and list items from resources, then copies the presenter values and
 * the registry units into the controls, so the presenter must be assigned before the form is
 * shown. Clicking OK saves a user-changed units index to the registry and closes the form. The
 * FormClosing handler copies control values into the presenter only when the result is OK. A
 * language change is confirmed by a restart prompt and only recorded in static fields for callers
 * to read later; the static registry helpers log and swallow every exception.
 */
using System;

namespace PDFDocumentComponents
{
    using System.Data;
    using System.Windows.Forms;

    /// <summary>
    /// Represents options dialog.
    /// </summary>
    public partial class OptionsDialog : Form
    {
        /// <summary>
        /// Properties' presenter.
        /// </summary>
        private IPropertiesSettingsPresenter m_properties;

        /// <summary>
        /// Project.
        /// </summary>
        private ProjectType m_project;

        /// <summary>
        /// Programm's starting flag.
        /// </summary>
        private bool m_isStarting = false;

        /// <summary>
        /// Language is changed flag.
        /// </summary>
        private static bool m_langChanged = false;

        /// <summary>
        /// New value of language.
        /// </summary>
        private static string m_newLangValue;

        /// <summary>
        /// Units to restore.
        /// </summary>
        private int m_units;

        /// <summary>
        /// Flag: units is changed. 
        /// </summary>
        private bool m_isUnitsChanged;

        /// <summary>
        /// Initializes a new instance of the OptionsDialog class.
        /// </summary>
        public OptionsDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets properties' presenter.
        /// </summary>
        public IPropertiesSettingsPresenter Properties
        {
            set
            {
                // SetPropertiesToControls and the closing handler both dereference the presenter,
                // so null is rejected here rather than failing later during Load.
                if (value == null)
                {
                    throw new ArgumentNullException("Properties");
                }

                this.m_properties = value;
            }
        }

        /// <summary>
        /// Gets or sets project.
        /// </summary>
        public ProjectType Project
        {
            get
            {
                return this.m_project;
            }

            set
            {
                this.m_project = value;
            }
        }

        /// <summary>
        /// Gets flag: language is changed.
        /// </summary>
        public static bool LangChanged
        {
            get
            {
                return m_langChanged;
            }
        }

        /// <summary>
        /// Gets new value of language.
        /// </summary>
        public static string NewLangValue
        {
            get
            {
                return m_newLangValue;
            }
        }

        /// <summary>
        /// Gets index of units.
        /// </summary>
        /// <returns>Index of units</returns>
        public static int getUnitsIndex()
        {
            // This is the result whenever the key or value cannot be read; index 0 is the first
            // units item added in SetControlTexts.
            int units = 0;
            try
            {
                Microsoft.Win32.RegistryKey key;
                // OpenSubKey returns null when the key does not exist, so the following GetValue
                // throws and the catch leaves the result at 0.
                key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Registration.SubKey);

                // GetValue returns null for a missing value, and unboxing null or a non-integer
                // value to int throws, so both cases also end in the catch with 0.
                units = (int)key.GetValue("Units");

                key.Close();
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
            }

            return units;
        }

        /// <summary>
        /// Gets language value from registry.
        /// </summary>
        /// <returns>Language value from registry</returns>
        public static string GetLangValueFromReg()
        {
            // A missing key throws on the next GetValue and lands back on this default in the
            // catch. A key without a "Lang" value instead yields null, because casting null to
            // string succeeds.
            string lang = "en-US";
            try
            {
                Microsoft.Win32.RegistryKey key;
                key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Registration.SubKey);

                lang = (string)key.GetValue("Lang");

                key.Close();
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                lang = "en-US";
            }

            return lang;
        }

        /// <summary>
        /// Saves units to registry.
        /// </summary>
        /// <param name="isUnitsChanged"> Flag: units is changed</param>
        /// <param name="unitsIndex">Index of units to save</param>
        public static void SaveUnitsToReg(bool isUnitsChanged, int unitsIndex)
        {
            // Nothing is written unless the user committed a selection, so an unchanged setting
            // leaves the registry untouched.
            if (isUnitsChanged)
            {
                try
                {
                    Microsoft.Win32.RegistryKey key;
                    // CreateSubKey opens the key, or creates it if absent, so the first save works
                    // even when the key is new.
                    key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Registration.SubKey);
                    key.SetValue("Units", unitsIndex);
                    key.Close();
                }
                catch (Exception ex)
                {
                    Log.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Sets language to registry.
        /// </summary>
        /// <param name="lang">Language to set</param>
        public static void SetLangValueToReg(string lang)
        {
            try
            {
                Microsoft.Win32.RegistryKey key;
                key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Registration.SubKey);

                key.SetValue("Lang", lang);

                key.Close();
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
            }
        }

        /// <summary>
        /// Loads event handler.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void OptionsDialogLoad(object sender, System.EventArgs e)
        {
            // Order matters: SetControlTexts adds the items of the font, language and units combo
            // boxes, and SetPropertiesToControls then selects by index, which would throw on an
            // empty list.
            this.SetControlTexts();
            this.SetPropertiesToControls();
        }

        /// <summary>
        /// Closing event handler.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void OptionsDialog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Cancel, the close box or Escape leave the presenter untouched; only a close with
            // DialogResult OK, which the OK button sets, commits the values.
            if (DialogResult.OK != this.DialogResult)
            {
                return;
            }

            this.m_properties.IsAutolaunch = this.autolaunchCheckBox.Checked;
            this.m_properties.IsExplanatoryDocument = this.explanatoryDocCheckBox.Checked;
            this.m_properties.IsURL = this.isURLCheckBox.Checked;
            this.m_properties.WorkingDirectory = this.directoryTextBox.Text;
            // Combo box indices are stored as plain ints, so item order defines their meaning:
            // picking "Flate (zip)" stores 1, and "Acrobat 4.x" stores 0 as Version.
            this.m_properties.Compression = this.compressionComboBox.SelectedIndex;
            this.m_properties.Version = this.pdfVersionComboBox.SelectedIndex;
            this.m_properties.FontEmbedStyle = this.comboBoxFontsEmbeddingType.SelectedIndex;
        }

        /// <summary>
        /// Click event handler for directoryButton.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void DirectoryButton_Click(object sender, System.EventArgs e)
        {
            FolderBrowserDialog fbDialog = new FolderBrowserDialog();
            // The browser opens at the current directory; because the text box is read-only, this
            // dialog is the only way to change the path, and cancelling it keeps the old one.
            fbDialog.SelectedPath = this.directoryTextBox.Text;

            if (fbDialog.ShowDialog() == DialogResult.OK)
            {
                directoryTextBox.Text = fbDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Initiates options.
        /// </summary>
        private void SetPropertiesToControls()
        {
            // For these two project types the checkbox is hidden, but it is still loaded below and
            // written back on OK, so the stored value passes through unchanged.
            if (  this.m_project == ProjectType.FillerPilot
               || this.m_project == ProjectType.PDFFiller)
            {
                this.explanatoryDocCheckBox.Visible = false;
            }
            
            this.explanatoryDocCheckBox.Checked = this.m_properties.IsExplanatoryDocument;
            this.autolaunchCheckBox.Checked = this.m_properties.IsAutolaunch;
            this.isURLCheckBox.Checked = this.m_properties.IsURL;
            
            // Presenter values must be valid indices for the fixed lists (0 or 1 for compression
            // and version, 0 to 2 for font embedding), or setting SelectedIndex throws.
            this.compressionComboBox.SelectedIndex = this.m_properties.Compression;
            this.pdfVersionComboBox.SelectedIndex = this.m_properties.Version;
            this.directoryTextBox.Text = this.m_properties.WorkingDirectory;
            this.comboBoxFontsEmbeddingType.SelectedIndex = this.m_properties.FontEmbedStyle;
            
            // Setting Text on a drop-down list selects the matching item and raises
            // SelectedIndexChanged; the flag makes that handler return early, so loading shows no
            // restart prompt.
            this.m_isStarting = true;
            this.langComboBox.Text = this.GetLngComboText();
            this.m_isStarting = false;

            // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so
            // m_isUnitsChanged stays false until the user picks an item. The stored index must be
            // 0 (USEINCHES) or 1 (MILLIMETERS) to select an item.
            this.m_units = getUnitsIndex();
            this.comboBoxUnits.SelectedIndex = this.m_units; 
        }

        /// <summary>
        /// Gets language combobox text.
        /// </summary>
        /// <returns>Language combobox text</returns>
        private string GetLngComboText()
        {
            string lang = GetLangValueFromReg();
            // Matching is exact and case-sensitive; any other value, including null and the
            // "en-US" fallback, reaches the return below and shows ENGLISH.
            switch (lang)
            {
                case "en_US":
                    return global::PDFDocumentComponents.Properties.Resource.ENGLISH;
                case "de-de":
                    return global::PDFDocumentComponents.Properties.Resource.GERMANY;
                case "ru-ru":
                    return global::PDFDocumentComponents.Properties.Resource.RUSSIA;
            }
            return global::PDFDocumentComponents.Properties.Resource.ENGLISH;
        }

        /// <summary>
        /// Language index changed event handler.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void LangComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.m_isStarting)
            {
                return;
            }

            // Maps the displayed resource text back to a language code; text matching none of the
            // three branches keeps this default.
            string lang = "en_US";
            if (this.langComboBox.Text == global::PDFDocumentComponents.Properties.Resource.ENGLISH)
            {
                lang = "en_US";
            }
            else if (this.langComboBox.Text == global::PDFDocumentComponents.Properties.Resource.GERMANY)
            {
                lang = "de-de";
            }
            else if (this.langComboBox.Text == global::PDFDocumentComponents.Properties.Resource.RUSSIA)
            {
                lang = "ru-ru";
            }

            System.Text.StringBuilder sb;
            sb = new System.Text.StringBuilder();
            // Asked as an OK/Cancel prompt because the new language only takes effect after the
            // program restarts.
            sb.Append(global::PDFDocumentComponents.Properties.Resource.RESTARTPROG);

            DialogResult dr = MessageBox.Show(
                                              sb.ToString(), 
                                              global::PDFDocumentComponents.Properties.Resource.LANGUAGE, 
                                              MessageBoxButtons.OKCancel, 
                                              MessageBoxIcon.Asterisk);

            // On OK the choice is only recorded in the static fields, not written to the registry
            // here. On Cancel nothing is recorded, although the combo box keeps showing the new
            // item.
            if (DialogResult.OK == dr)
            {
                // Static fields outlive this instance, so the caller can read LangChanged and
                // NewLangValue after the dialog closes; this class only ever sets the flag to
                // true.
                m_langChanged = true;
                m_newLangValue = lang;
            }
        }

        /// <summary>
        /// Sets texts to controls.
        /// </summary>
        private void SetControlTexts()
        {
            this.Text = global::PDFDocumentComponents.Properties.Resource.OPTIONS;
                      
            this.generalTabPage.Text = global::PDFDocumentComponents.Properties.Resource.GENERAL;
            this.explanatoryDocCheckBox.Text = global::PDFDocumentComponents.Properties.Resource.EXPLANATORYDOCUMENT;
            this.directoryLabel.Text = global::PDFDocumentComponents.Properties.Resource.WORKINGDIR;

            this.okButton.Text = global::PDFDocumentComponents.Properties.Resource.OK;
            this.cancelButton.Text = global::PDFDocumentComponents.Properties.Resource.CANCEL;

            this.autolaunchCheckBox.Text = global::PDFDocumentComponents.Properties.Resource.AUTOLAUNCH;
            this.isURLCheckBox.Text = global::PDFDocumentComponents.Properties.Resource.URL;
            this.compressionLabel.Text = global::PDFDocumentComponents.Properties.Resource.COMPRESSION;
            this.pdfVersionLabel.Text = global::PDFDocumentComponents.Properties.Resource.PDFVERSION;
            
            this.labelFontsEmbeddingType.Text = global::PDFDocumentComponents.Properties.Resource.FONTSEMBEDDINGTYPE;
            // This order defines the FontEmbedStyle indices: 0 FULLFONT, 1 USEDGLYPHSONLY, 2
            // NOTEMBED.
            comboBoxFontsEmbeddingType.Items.Add(global::PDFDocumentComponents.Properties.Resource.FULLFONT);
            comboBoxFontsEmbeddingType.Items.Add(global::PDFDocumentComponents.Properties.Resource.USEDGLYPHSONLY);
            comboBoxFontsEmbeddingType.Items.Add(global::PDFDocumentComponents.Properties.Resource.NOTEMBED);

            this.langLabel.Text = global::PDFDocumentComponents.Properties.Resource.LANGUAGE;
            // These localized strings are what GetLngComboText returns and what the language
            // handler compares against, so all three must stay distinct.
            this.langComboBox.Items.Add(global::PDFDocumentComponents.Properties.Resource.ENGLISH);
            this.langComboBox.Items.Add(global::PDFDocumentComponents.Properties.Resource.GERMANY);
            this.langComboBox.Items.Add(global::PDFDocumentComponents.Properties.Resource.RUSSIA);

            this.labelUnits.Text = global::PDFDocumentComponents.Properties.Resource.UNITS;
            this.comboBoxUnits.Items.Add(global::PDFDocumentComponents.Properties.Resource.USEINCHES);
            this.comboBoxUnits.Items.Add(global::PDFDocumentComponents.Properties.Resource.MILLIMETERS);
        }

        /// <summary>
        /// SelectionChangeCommitted event handler for comboBoxUnits.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void ComboBoxUnits_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            // This event fires only on a user selection, so the flag marks a real change. For
            // example, with 1 in the registry, picking inches sets m_units to 0, and OK then
            // writes Units=0.
            this.m_units = this.comboBoxUnits.SelectedIndex;
            this.m_isUnitsChanged = true;
        }

        /// <summary>
        /// Click event handler for okButton.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void OkButton_Click(object sender, System.EventArgs e)
        {
            // Units go to the registry here, before Close and apart from the presenter; the
            // presenter values are copied afterwards in OptionsDialog_FormClosing, since this
            // button's DialogResult is OK.
            SaveUnitsToReg(this.m_isUnitsChanged, this.m_units);
            this.Close();
        }
    }
}
