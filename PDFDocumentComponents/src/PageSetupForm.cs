/*
 * Runs a modal dialog that edits the paper format and orientation of each page in a list of
 * PageProperties, which the caller passes in through PagePropertiesList before the form is shown.
 * On load, the page combo box is filled with the list's own objects. The format combo box is
 * filled with the default printer's paper sizes, wrapped in PaperSize2 so they display by name.
 * Choosing a page puts its orientation into the radio buttons and selects its matching format.
 * Choosing a format or orientation shows the size in inches and writes kind and size back to the
 * selected page, so edits land in the given objects as they are made, not when OK is pressed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Form for settings page properties (size, format, orientation).
    /// </summary>
    public class PageSetupForm : Form
    {
        /// <summary>
        /// Page properties list copy.
        /// </summary>
        private List<PageProperties> m_pagePropertiesList;
        /// <summary>
        /// True while a page switch loads that page's orientation into the radio buttons, so the
        /// orientation handler does not write it back to the page.
        /// </summary>
        private bool m_suspendEvents;
        /// <summary>
        /// Filled in the same order as comboBoxPaperFormat, so an index into the combo box is also
        /// an index into this collection; adjustFormSizeAndOrientation and showLandscapeDimensions
        /// rely on that.
        /// </summary>
        private PrinterSettings.PaperSizeCollection m_paperSizeCollection;
        private System.ComponentModel.IContainer components = null;
        private Label labelPage;
        private ComboBox comboBoxPage;
        private Button buttonOk;
        private Button buttonCancel;
        private GroupBox groupBoxOrientation;
        private PictureBox pictureBoxPortrait;
        private PictureBox pictureBoxLandscape;
        private RadioButton radioButtonLandscape;
        private RadioButton radioButtonPortrait;
        private Label labelErrorHeight;
        private Label labelErrorWidth;
        private Label labelInch2;
        private Label labelInch1;
        private TextBox textBoxHeight;
        private TextBox textBoxWidth;
        private Label labelHeight;
        private Label labelWidth;
        private ComboBox comboBoxPaperFormat;
        private Label labelFormat;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public PageSetupForm()
        {
            // Creates the controls, so it has to run before any of them are given images or text
            // below.
            InitializeComponent();

            pictureBoxPortrait.Image = Resource.portrait;
            pictureBoxLandscape.Image = Resource.landscape;
            
            #region Set culture-related label values

            labelPage.Text = Resource.PAGE;
            groupBoxOrientation.Text = Resource.PAGEORIENTATION;
            radioButtonPortrait.Text = Resource.PAGEPORTRAIT;
            radioButtonLandscape.Text = Resource.PAGELANDSCAPE;            
            labelFormat.Text = Resource.PAGEFORMAT;
            labelErrorWidth.Text = Resource.ERROR + "!";
            labelErrorHeight.Text = Resource.ERROR + "!";
            labelInch1.Text = Resource.INCH;
            labelInch2.Text = Resource.INCH;
            labelWidth.Text = Resource.PAGEWIDTH;
            labelHeight.Text = Resource.PAGEHEIGHT;

            labelErrorHeight.Visible = false;
            labelErrorWidth.Visible = false;
            #endregion
        }

        #region Properties

        /// <summary>
        /// Page properties list copy.
        /// </summary>
        public List<PageProperties> PagePropertiesList
        {
            // Write-only; it must be set before the form loads, because PageSetupForm_Load reads
            // it and selects index 0, so the list has to hold at least one page.
            set { m_pagePropertiesList = value; }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Loads the form, all the pages and paper formats, and sets the initial format.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void PageSetupForm_Load(object sender, EventArgs e)
        {
            foreach (PageProperties pageProperties in m_pagePropertiesList)
            {
                comboBoxPage.Items.Add(pageProperties);
            }
            // Raises comboBoxPage_SelectedIndexChanged while the format combo box is still empty,
            // so that pass only sets the radio buttons and skips format matching.
            comboBoxPage.SelectedIndex = 0;

            // A new PrinterSettings describes the default printer, so the offered formats are that
            // printer's paper sizes.
            PrinterSettings settings = new PrinterSettings();
            m_paperSizeCollection = settings.PaperSizes;

            foreach (PaperSize paperSize in m_paperSizeCollection)
            {
                comboBoxPaperFormat.Items.Add(new PaperSize2(paperSize));
            }

            adjustFormSizeAndOrientation();
        }

        /// <summary>
        /// Selects the first format of the current page's kind (unless custom) or of its name: CUPS
        /// names Letter "US Letter", and Mono gives A4 the custom kind. Selecting it runs
        /// showLandscapeDimensions, which assigns that format to the page.
        /// </summary>
        private void adjustFormSizeAndOrientation()
        {
            // Skipped while no formats are listed, as during the first page selection in
            // PageSetupForm_Load.
            if (comboBoxPaperFormat.Items.Count > 0)
            {
                int i = 0;

                foreach (PaperSize paperSize in m_paperSizeCollection)
                {
                    if ((paperSize.Kind == m_pagePropertiesList[comboBoxPage.SelectedIndex].PaperKind && paperSize.Kind != PaperKind.Custom) ||
                        paperSize.PaperName == m_pagePropertiesList[comboBoxPage.SelectedIndex].PaperSize.PaperName)
                    {
                        // Setting SelectedIndex to the value it already has raises no
                        // SelectedIndexChanged, so in that case the display and the page are
                        // refreshed directly.
                        if (comboBoxPaperFormat.SelectedIndex == i)
                            showLandscapeDimensions();
                        else
                            comboBoxPaperFormat.SelectedIndex = i;
                        return;
                    }
                    i++;
                }

                // When no match is found, no format stays selected. Sizes are converted
                // from hundredths to inches, so 850 x 1100 becomes 8.5 x 11.
                comboBoxPaperFormat.SelectedIndex = -1;
                MessageBox.Show(string.Format(Resource.PAPERFORMATWASNOTFOUND,
                    m_pagePropertiesList[comboBoxPage.SelectedIndex].PaperSize.Width / (double)100,
                    m_pagePropertiesList[comboBoxPage.SelectedIndex].PaperSize.Height / (double)100));
            }
        }

        /// <summary>
        /// Handles show landscape/portrait event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void radioButtonPortrait_CheckedChanged(object sender, EventArgs e)
        {
            // Suppressed while comboBoxPage_SelectedIndexChanged sets the radio buttons for a
            // newly chosen page.
            if (!m_suspendEvents)
            {
                PageProperties pageProperties = (PageProperties)comboBoxPage.SelectedItem;
                // Only the portrait button has this handler, but both buttons sit in one group
                // box, so toggling either changes both and fires it; the landscape button's state
                // is what gets stored.
                pageProperties.Landscape = radioButtonLandscape.Checked;
                showLandscapeDimensions();
            }
        }

        /// <summary>
        /// Shows the newly chosen page: its orientation goes to the radio buttons with events
        /// suspended, then its format is selected, which can still write that format back to the
        /// page through showLandscapeDimensions, because suspension only affects the orientation
        /// handler.
        /// </summary>
        private void comboBoxPage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Suspend orientation change events of this form
            m_suspendEvents = true;

            // GetPagePropertiesList correct PagePropertiesList 
            PageProperties pageProperty = (PageProperties)comboBoxPage.SelectedItem;

            // Check correct Radio button
            radioButtonPortrait.Checked = !pageProperty.Landscape;
            radioButtonLandscape.Checked = pageProperty.Landscape;

            // GetPagePropertiesList correct paper size combo box to be displayed
            adjustFormSizeAndOrientation(); 

            // Resumed only after format matching, so no orientation event from this switch reaches
            // the page.
            m_suspendEvents = false;

            // Finally Hide the error labels since the values are coming from PaperSize 
            labelErrorWidth.Visible = false;
            labelErrorHeight.Visible = false;
        }

        // Executes when paper format is selected from the drop-down list
        /// <summary>
        /// Handles the SelectedIndexChanged event of the comboBoxPaperFormat control.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void comboBoxPaperFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            showLandscapeDimensions();            
        }

        /// <summary>
        /// Sets onto form paper size as landscape or portrait adjusted size.
        /// </summary>
        private void showLandscapeDimensions()
        {
            // -1 when adjustFormSizeAndOrientation found no matching format; the text boxes and
            // the page then stay unchanged.
            if (comboBoxPaperFormat.SelectedIndex < 0)
                return;

            // m_paperSizeCollection holds layout of all paper formats (in hundredths of an inch)
            PaperSize paperSize = m_paperSizeCollection[comboBoxPaperFormat.SelectedIndex];

            // Sizes come only from the chosen format, so they cannot be typed in.
            textBoxWidth.ReadOnly = true;
            textBoxHeight.ReadOnly = true;
            paperSize = m_paperSizeCollection[comboBoxPaperFormat.SelectedIndex];

            // Hundredths of an inch to inches: a size of 827 x 1169 shows as 8.27 x 11.69.
            double width = ((PaperSize2)comboBoxPaperFormat.SelectedItem).Width / (double)100;
            double height = ((PaperSize2) comboBoxPaperFormat.SelectedItem).Height/(double) 100;

            // Portrait shows width and height as stored; landscape swaps them, so 8.50 x 11.00
            // shows as width 11.00 and height 8.50.
            if (radioButtonPortrait.Checked == true)
            {
                // Set invariant culture to force video setting point to be decimal separator 
                textBoxWidth.Text = width.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
                textBoxHeight.Text = height.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                // Set invariant culture to force video setting point to be decimal separator 
                textBoxWidth.Text = height.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
                textBoxHeight.Text = width.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }

            // The page keeps the unswapped format, with orientation held separately in its
            // Landscape flag; PageSetupCommand compares both when deciding whether dimensions
            // changed.
            PageProperties pageProperty = (PageProperties)comboBoxPage.SelectedItem;
            pageProperty.PaperKind = paperSize.Kind;
            pageProperty.PaperSize = paperSize;
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases designer components only when disposing from code, then lets Form release
            // the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: both combo boxes are drop-down lists, OK and Cancel close the dialog
        /// through their DialogResult, and the page, format, portrait and Load handlers are
        /// attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelPage = new System.Windows.Forms.Label();
            this.comboBoxPage = new System.Windows.Forms.ComboBox();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxOrientation = new System.Windows.Forms.GroupBox();
            this.labelErrorHeight = new System.Windows.Forms.Label();
            this.labelErrorWidth = new System.Windows.Forms.Label();
            this.labelInch2 = new System.Windows.Forms.Label();
            this.labelInch1 = new System.Windows.Forms.Label();
            this.textBoxHeight = new System.Windows.Forms.TextBox();
            this.textBoxWidth = new System.Windows.Forms.TextBox();
            this.labelHeight = new System.Windows.Forms.Label();
            this.labelWidth = new System.Windows.Forms.Label();
            this.comboBoxPaperFormat = new System.Windows.Forms.ComboBox();
            this.labelFormat = new System.Windows.Forms.Label();
            this.pictureBoxLandscape = new System.Windows.Forms.PictureBox();
            this.pictureBoxPortrait = new System.Windows.Forms.PictureBox();
            this.radioButtonLandscape = new System.Windows.Forms.RadioButton();
            this.radioButtonPortrait = new System.Windows.Forms.RadioButton();
            this.groupBoxOrientation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLandscape)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPortrait)).BeginInit();
            this.SuspendLayout();
            // 
            // labelPage
            // 
            this.labelPage.AutoSize = true;
            this.labelPage.Location = new System.Drawing.Point(13, 17);
            this.labelPage.Name = "labelPage";
            this.labelPage.Size = new System.Drawing.Size(35, 13);
            this.labelPage.TabIndex = 0;
            this.labelPage.Text = "Page:";
            // 
            // comboBoxPage
            // 
            this.comboBoxPage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPage.FormattingEnabled = true;
            this.comboBoxPage.Location = new System.Drawing.Point(127, 14);
            this.comboBoxPage.Name = "comboBoxPage";
            this.comboBoxPage.Size = new System.Drawing.Size(82, 21);
            this.comboBoxPage.TabIndex = 1;
            this.comboBoxPage.SelectedIndexChanged += new System.EventHandler(this.comboBoxPage_SelectedIndexChanged);
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(334, 13);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 14;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(334, 43);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 15;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // groupBoxOrientation
            // 
            this.groupBoxOrientation.Controls.Add(this.labelErrorHeight);
            this.groupBoxOrientation.Controls.Add(this.labelErrorWidth);
            this.groupBoxOrientation.Controls.Add(this.labelInch2);
            this.groupBoxOrientation.Controls.Add(this.labelInch1);
            this.groupBoxOrientation.Controls.Add(this.textBoxHeight);
            this.groupBoxOrientation.Controls.Add(this.textBoxWidth);
            this.groupBoxOrientation.Controls.Add(this.labelHeight);
            this.groupBoxOrientation.Controls.Add(this.labelWidth);
            this.groupBoxOrientation.Controls.Add(this.comboBoxPaperFormat);
            this.groupBoxOrientation.Controls.Add(this.labelFormat);
            this.groupBoxOrientation.Controls.Add(this.pictureBoxLandscape);
            this.groupBoxOrientation.Controls.Add(this.pictureBoxPortrait);
            this.groupBoxOrientation.Controls.Add(this.radioButtonLandscape);
            this.groupBoxOrientation.Controls.Add(this.radioButtonPortrait);
            this.groupBoxOrientation.Location = new System.Drawing.Point(16, 45);
            this.groupBoxOrientation.Name = "groupBoxOrientation";
            this.groupBoxOrientation.Size = new System.Drawing.Size(303, 198);
            this.groupBoxOrientation.TabIndex = 16;
            this.groupBoxOrientation.TabStop = false;
            this.groupBoxOrientation.Text = "Orientation";
            // 
            // labelErrorHeight
            // 
            this.labelErrorHeight.AutoSize = true;
            this.labelErrorHeight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelErrorHeight.ForeColor = System.Drawing.Color.Red;
            this.labelErrorHeight.Location = new System.Drawing.Point(241, 157);
            this.labelErrorHeight.Name = "labelErrorHeight";
            this.labelErrorHeight.Size = new System.Drawing.Size(38, 13);
            this.labelErrorHeight.TabIndex = 28;
            this.labelErrorHeight.Text = "Error!";
            // 
            // labelErrorWidth
            // 
            this.labelErrorWidth.AutoSize = true;
            this.labelErrorWidth.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelErrorWidth.ForeColor = System.Drawing.Color.Red;
            this.labelErrorWidth.Location = new System.Drawing.Point(241, 124);
            this.labelErrorWidth.Name = "labelErrorWidth";
            this.labelErrorWidth.Size = new System.Drawing.Size(38, 13);
            this.labelErrorWidth.TabIndex = 27;
            this.labelErrorWidth.Text = "Error!";
            // 
            // labelInch2
            // 
            this.labelInch2.AutoSize = true;
            this.labelInch2.Location = new System.Drawing.Point(198, 157);
            this.labelInch2.Name = "labelInch2";
            this.labelInch2.Size = new System.Drawing.Size(15, 13);
            this.labelInch2.TabIndex = 26;
            this.labelInch2.Text = "in";
            // 
            // labelInch1
            // 
            this.labelInch1.AutoSize = true;
            this.labelInch1.Location = new System.Drawing.Point(198, 124);
            this.labelInch1.Name = "labelInch1";
            this.labelInch1.Size = new System.Drawing.Size(15, 13);
            this.labelInch1.TabIndex = 25;
            this.labelInch1.Text = "in";
            // 
            // textBoxHeight
            // 
            this.textBoxHeight.Location = new System.Drawing.Point(93, 154);
            this.textBoxHeight.Name = "textBoxHeight";
            this.textBoxHeight.Size = new System.Drawing.Size(100, 20);
            this.textBoxHeight.TabIndex = 24;
            // 
            // textBoxWidth
            // 
            this.textBoxWidth.Location = new System.Drawing.Point(93, 120);
            this.textBoxWidth.Name = "textBoxWidth";
            this.textBoxWidth.Size = new System.Drawing.Size(100, 20);
            this.textBoxWidth.TabIndex = 23;
            // 
            // labelHeight
            // 
            this.labelHeight.AutoSize = true;
            this.labelHeight.Location = new System.Drawing.Point(6, 157);
            this.labelHeight.Name = "labelHeight";
            this.labelHeight.Size = new System.Drawing.Size(41, 13);
            this.labelHeight.TabIndex = 22;
            this.labelHeight.Text = "Height:";
            // 
            // labelWidth
            // 
            this.labelWidth.AutoSize = true;
            this.labelWidth.Location = new System.Drawing.Point(6, 124);
            this.labelWidth.Name = "labelWidth";
            this.labelWidth.Size = new System.Drawing.Size(38, 13);
            this.labelWidth.TabIndex = 21;
            this.labelWidth.Text = "Width:";
            // 
            // comboBoxPaperFormat
            // 
            this.comboBoxPaperFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPaperFormat.FormattingEnabled = true;
            this.comboBoxPaperFormat.Location = new System.Drawing.Point(93, 85);
            this.comboBoxPaperFormat.Name = "comboBoxPaperFormat";
            this.comboBoxPaperFormat.Size = new System.Drawing.Size(179, 21);
            this.comboBoxPaperFormat.TabIndex = 20;
            this.comboBoxPaperFormat.SelectedIndexChanged += new System.EventHandler(this.comboBoxPaperFormat_SelectedIndexChanged);
            // 
            // labelFormat
            // 
            this.labelFormat.AutoSize = true;
            this.labelFormat.Location = new System.Drawing.Point(6, 90);
            this.labelFormat.Name = "labelFormat";
            this.labelFormat.Size = new System.Drawing.Size(42, 13);
            this.labelFormat.TabIndex = 19;
            this.labelFormat.Text = "Format:";
            // 
            // pictureBoxLandscape
            // 
            this.pictureBoxLandscape.Location = new System.Drawing.Point(150, 29);
            this.pictureBoxLandscape.Name = "pictureBoxLandscape";
            this.pictureBoxLandscape.Size = new System.Drawing.Size(48, 34);
            this.pictureBoxLandscape.TabIndex = 17;
            this.pictureBoxLandscape.TabStop = false;
            // 
            // pictureBoxPortrait
            // 
            this.pictureBoxPortrait.Location = new System.Drawing.Point(11, 27);
            this.pictureBoxPortrait.Name = "pictureBoxPortrait";
            this.pictureBoxPortrait.Size = new System.Drawing.Size(36, 44);
            this.pictureBoxPortrait.TabIndex = 16;
            this.pictureBoxPortrait.TabStop = false;
            // 
            // radioButtonLandscape
            // 
            this.radioButtonLandscape.AutoSize = true;
            this.radioButtonLandscape.Location = new System.Drawing.Point(206, 35);
            this.radioButtonLandscape.Name = "radioButtonLandscape";
            this.radioButtonLandscape.Size = new System.Drawing.Size(78, 17);
            this.radioButtonLandscape.TabIndex = 15;
            this.radioButtonLandscape.TabStop = true;
            this.radioButtonLandscape.Text = "Landscape";
            this.radioButtonLandscape.UseVisualStyleBackColor = true;
            // 
            // radioButtonPortrait
            // 
            this.radioButtonPortrait.AutoSize = true;
            this.radioButtonPortrait.Location = new System.Drawing.Point(56, 37);
            this.radioButtonPortrait.Name = "radioButtonPortrait";
            this.radioButtonPortrait.Size = new System.Drawing.Size(58, 17);
            this.radioButtonPortrait.TabIndex = 14;
            this.radioButtonPortrait.TabStop = true;
            this.radioButtonPortrait.Text = "Portrait";
            this.radioButtonPortrait.UseVisualStyleBackColor = true;
            this.radioButtonPortrait.CheckedChanged += new System.EventHandler(this.radioButtonPortrait_CheckedChanged);
            // 
            // PageSetupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(421, 255);
            this.Controls.Add(this.groupBoxOrientation);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.comboBoxPage);
            this.Controls.Add(this.labelPage);
            this.Name = "PageSetupForm";
            this.Text = "PageSetupForm";
            this.Load += new System.EventHandler(this.PageSetupForm_Load);
            this.groupBoxOrientation.ResumeLayout(false);
            this.groupBoxOrientation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLandscape)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPortrait)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
