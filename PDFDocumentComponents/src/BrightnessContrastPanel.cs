/*
 * Adjusts the brightness and contrast of a bitmap with two AForge filters and shows a live
 * preview. Each track bar writes its scaled value as text into a disabled box. That box's
 * TextChanged handler parses the text into the matching filter and redraws the preview. Pressing a
 * track bar bakes the other filter into a new base image and makes the pressed one the preview's
 * live filter. ApplyFilter runs both filters on the image as given, and the three lower buttons
 * only raise events for the host.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using AForge.Imaging.Filters;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Shows one live filter at a time in the preview, drawn over an image that already has the
    /// other adjustment applied.
    /// </summary>
    public class BrightnessContrastPanel : System.Windows.Forms.UserControl, IFilterPanel
    {
        #region Events

        /// <summary>
        /// Raised only from okButton's Click handler, with empty event args.
        /// </summary>
        public event EventHandler ImageChanged;

        /// <summary>
        /// Raised only by the anonymous Click handler on cancelButton; no filter values or preview
        /// state are reset here.
        /// </summary>
        public event EventHandler CancelImageChanged;

        public event EventHandler ApplyImageChanged;
        #endregion

        #region Constructors
        /// <summary>
        /// The filters are created before InitializeComponent because the TextChanged handlers
        /// wired there write into them.
        /// </summary>
        public BrightnessContrastPanel()
        {
            this.brightnessFilter = new BrightnessCorrection();
            this.contrastFilter = new ContrastCorrection();
            this.InitializeComponent();
            // Each box's text is set first, which pushes the value into the filter. The track bar
            // is then read back from the filter: brightness 0 gives 0, and contrast 1 gives 1.0 *
            // 1000 = 1000.
            this.ResetControls();
            this.InitControls();
        }
        #endregion

        #region Properties

        /// <summary>
        /// ProcessedImage keeps the image as given. The preview image is replaced with a
        /// pre-filtered copy whenever a track bar is pressed.
        /// </summary>
        public Bitmap Image
        {
            // There is no getter, so callers get the adjusted result only through ApplyFilter.
            set
            {
                this.filterPreview.Image = value;
                this.ProcessedImage = value;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Applies brightness and then contrast to the image as given (the preview image may
        /// already carry one of them). On an ArgumentException the user sees an error and the
        /// preview image is returned unfiltered.
        /// </summary>
        public Bitmap ApplyFilter()
        {
            try
            {
                // AForge's Apply returns a new bitmap, so ProcessedImage stays as given and a
                // later call starts from the same source.
                Bitmap image = this.brightnessFilter.Apply(this.ProcessedImage);
                image = this.contrastFilter.Apply(image);
                return image;
            }
            catch (ArgumentException)
            {
                MessageBox.Show(Properties.Resource.FILTER_ERROR, Properties.Resource.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return this.filterPreview.Image;
        }
        #endregion

        #region EventHandler

        private void brightnessTrackBar_ValueChanged(object sender, EventArgs e)
        {
            // The track bar runs from -1000 to 1000 and maps to -1.0 to 1.0, so 250 becomes
            // "0.25".
            this.brightnessBox.Text = (brightnessTrackBar.Value / 1000.0).ToString();
        }

        private void contrastTrackBar_ValueChanged(object sender, EventArgs e)
        {
            // The track bar runs from 1 to 5000 and maps to a factor of 0.001 to 5.0, so 1000
            // becomes 1.0.
            this.contrastBox.Text = (contrastTrackBar.Value / 1000.0).ToString();
        }

        private void brightnessBox_TextChanged(object sender, EventArgs e)
        {
            // The box is disabled, so its text only comes from the track bar or the reset code.
            // Each change redraws the preview.
            this.brightnessFilter.AdjustValue = Double.Parse(this.brightnessBox.Text);
            this.filterPreview.RefreshFilter();
        }

        private void contrastBox_TextChanged(object sender, EventArgs e)
        {
            // Double.Parse and the ToString in contrastTrackBar_ValueChanged both use the current
            // culture, so a value such as 0.25 round-trips even where the decimal separator is a
            // comma.
            this.contrastFilter.Factor = Double.Parse(this.contrastBox.Text);
            this.filterPreview.RefreshFilter();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// The constructor and Reset both use this. The text "0" parses to AdjustValue 0, and the
        /// track bar becomes 0 * 1000 = 0. If the bar moves, its ValueChanged writes (0 /
        /// 1000.0).ToString(), which is "0" again.
        /// </summary>
        private void ResetControls()
        {
            int brightness = 0;
            this.brightnessBox.Text = brightness.ToString();
            this.brightnessTrackBar.Value = (int)(this.brightnessFilter.AdjustValue * 1000);
        }

        private void InitControls()
        {
            // The local named radius holds the contrast factor 1. It gives the text "1", and then
            // the track bar gets 1 * 1000.0 = 1000.
            int radius = 1;
            this.contrastBox.Text = radius.ToString();
            this.contrastTrackBar.Value = (int)(this.contrastFilter.Factor * 1000.0);
        }

        /// <summary>
        /// Pressing the mouse comes before any drag value change. The contrast result is fixed into
        /// the preview base so that only brightness is live while dragging.
        /// </summary>
        private void brightnessTrackBar_MouseDown(object sender, MouseEventArgs e)
        {
            // The baked base is kept in myPicture, while ProcessedImage stays untouched for
            // ApplyFilter and the other track bar.
            this.myPicture = this.contrastFilter.Apply(this.ProcessedImage);
            this.filterPreview.Image = this.myPicture;
            this.filterPreview.Filter = this.brightnessFilter;
        }

        /// <summary>
        /// This mirrors the brightness case: brightness is fixed into the base image and contrast
        /// becomes the live filter.
        /// </summary>
        private void contrastTrackBar_MouseDown(object sender, MouseEventArgs e)
        {
            // CalculatedImage is a separate field from myPicture, so each track bar has its own
            // baked base.
            this.CalculatedImage = this.brightnessFilter.Apply(this.ProcessedImage);
            this.filterPreview.Image = this.CalculatedImage;
            this.filterPreview.Filter = this.contrastFilter;
        }

        /// <summary>
        /// This handler is wired to applyButton, not okButton, so it raises ApplyImageChanged.
        /// </summary>
        private void oKButton_Click(object sender, EventArgs e)
        {
            if (this.ApplyImageChanged != null)
            {
                this.ApplyImageChanged(this, new EventArgs());
            }
        }

        private void resetButton_Click(object sender, EventArgs e)
        {
            // The preview goes back to the picture as given, without an adjustment fixed in.
            this.filterPreview.Image = this.ProcessedImage;
            // Brightness goes back to 0 and contrast to 1. Whichever filter the preview last held
            // is redrawn at that value over the original image.
            this.ResetControls();
            this.InitControls();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (this.ImageChanged != null)
            {
                this.ImageChanged(this, new EventArgs());
            }
        }
        #endregion

        #region Protected Methods

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose call, not on the finalizer path.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both text boxes are disabled, so the track bars are the only user input for the values.
        /// contrastTrackBar.Value = 1 is set before its ValueChanged handler is attached, so that
        /// assignment never reaches contrastFilter.
        /// </summary>
        private void InitializeComponent()
        {
            this.okButton = new System.Windows.Forms.Button();
            this.resetButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.applyButton = new System.Windows.Forms.Button();
            this.previewGroupBox = new System.Windows.Forms.GroupBox();
            this.filterPreview = new FilterPreview();
            this.brightnessTrackBar = new System.Windows.Forms.TrackBar();
            this.brightnessBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.contrastTrackBar = new System.Windows.Forms.TrackBar();
            this.contrastBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.previewGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.brightnessTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contrastTrackBar)).BeginInit();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.okButton.Location = new System.Drawing.Point(21, 614);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(63, 23);
            this.okButton.TabIndex = 18;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            this.okButton.Text = PDFDocumentComponents.Properties.Resource.OK;
            // 
            // resetButton
            // 
            this.resetButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.resetButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.resetButton.Location = new System.Drawing.Point(105, 181);
            this.resetButton.Name = "resetButton";
            this.resetButton.Size = new System.Drawing.Size(63, 23);
            this.resetButton.TabIndex = 19;
            this.resetButton.Click += new System.EventHandler(this.resetButton_Click);
            this.resetButton.Text = PDFDocumentComponents.Properties.Resource.RESET;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cancelButton.Location = new System.Drawing.Point(105, 614);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(63, 23);
            this.cancelButton.TabIndex = 20;
            this.cancelButton.Text = PDFDocumentComponents.Properties.Resource.CANCEL;
            this.cancelButton.Click += delegate(object sender, EventArgs e)
            {
                if (this.CancelImageChanged != null)
                {
                    this.CancelImageChanged(this, new EventArgs());
                }
            };
            // 
            // applyButton
            // 
            this.applyButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.applyButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.applyButton.Location = new System.Drawing.Point(21, 181);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(63, 23);
            this.applyButton.TabIndex = 21;
            this.applyButton.Click += new System.EventHandler(this.oKButton_Click);
            this.applyButton.Text = PDFDocumentComponents.Properties.Resource.APPLY; 
            // 
            // previewGroupBox
            // 
            this.previewGroupBox.Controls.Add(this.filterPreview);
            this.previewGroupBox.Location = new System.Drawing.Point(21, 226);
            this.previewGroupBox.Name = "previewGroupBox";
            this.previewGroupBox.Size = new System.Drawing.Size(147, 364);
            this.previewGroupBox.TabIndex = 22;
            this.previewGroupBox.TabStop = false;
            this.previewGroupBox.Text = PDFDocumentComponents.Properties.Resource.PREVIEW;
            // 
            // filterPreview
            // 
            this.filterPreview.Image = null;
            this.filterPreview.Location = new System.Drawing.Point(6, 19);
            this.filterPreview.Name = "filterPreview";
            this.filterPreview.Size = new System.Drawing.Size(135, 339);
            this.filterPreview.TabIndex = 0;
            this.filterPreview.Text = "filterPreview1";
            // 
            // brightnessTrackBar
            // 
            this.brightnessTrackBar.Location = new System.Drawing.Point(3, 38);
            this.brightnessTrackBar.Maximum = 1000;
            this.brightnessTrackBar.Minimum = -1000;
            this.brightnessTrackBar.Name = "brightnessTrackBar";
            this.brightnessTrackBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.brightnessTrackBar.Size = new System.Drawing.Size(175, 45);
            this.brightnessTrackBar.TabIndex = 23;
            this.brightnessTrackBar.TickFrequency = 25;
            this.brightnessTrackBar.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.brightnessTrackBar.ValueChanged += new System.EventHandler(this.brightnessTrackBar_ValueChanged);
            this.brightnessTrackBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.brightnessTrackBar_MouseDown);
            // 
            // brightnessBox
            // 
            this.brightnessBox.Enabled = false;
            this.brightnessBox.Location = new System.Drawing.Point(98, 12);
            this.brightnessBox.Name = "brightnessBox";
            this.brightnessBox.ShortcutsEnabled = false;
            this.brightnessBox.Size = new System.Drawing.Size(70, 20);
            this.brightnessBox.TabIndex = 24;
            this.brightnessBox.TextChanged += new System.EventHandler(this.brightnessBox_TextChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(33, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 20);
            this.label1.TabIndex = 25;
            this.label1.Text = PDFDocumentComponents.Properties.Resource.BRIGHTNESS;
            // 
            // contrastTrackBar
            // 
            this.contrastTrackBar.Location = new System.Drawing.Point(3, 105);
            this.contrastTrackBar.Maximum = 5000;
            this.contrastTrackBar.Minimum = 1;
            this.contrastTrackBar.Name = "contrastTrackBar";
            this.contrastTrackBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.contrastTrackBar.Size = new System.Drawing.Size(175, 45);
            this.contrastTrackBar.TabIndex = 26;
            this.contrastTrackBar.TickFrequency = 200;
            this.contrastTrackBar.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.contrastTrackBar.Value = 1;
            this.contrastTrackBar.ValueChanged += new System.EventHandler(this.contrastTrackBar_ValueChanged);
            this.contrastTrackBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.contrastTrackBar_MouseDown);
            // 
            // contrastBox
            // 
            this.contrastBox.Enabled = false;
            this.contrastBox.Location = new System.Drawing.Point(98, 79);
            this.contrastBox.Name = "contrastBox";
            this.contrastBox.ShortcutsEnabled = false;
            this.contrastBox.Size = new System.Drawing.Size(70, 20);
            this.contrastBox.TabIndex = 27;
            this.contrastBox.TextChanged += new System.EventHandler(this.contrastBox_TextChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(41, 82);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(51, 17);
            this.label2.TabIndex = 28;
            this.label2.Text = PDFDocumentComponents.Properties.Resource.CONTRAST;
            // 
            // BrightnessContrastPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.contrastTrackBar);
            this.Controls.Add(this.contrastBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.resetButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.applyButton);
            this.Controls.Add(this.previewGroupBox);
            this.Controls.Add(this.brightnessTrackBar);
            this.Controls.Add(this.brightnessBox);
            this.Controls.Add(this.label1);
            this.Name = "BrightnessContrastPanel";
            this.Size = new System.Drawing.Size(197, 759);
            this.previewGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.brightnessTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contrastTrackBar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Private Members

        private BrightnessCorrection brightnessFilter;

        private ContrastCorrection contrastFilter;

        /// <summary>
        /// This holds the image exactly as passed to Image. Both MouseDown handlers, Reset and
        /// ApplyFilter start from it.
        /// </summary>
        private Bitmap ProcessedImage;

        private Bitmap CalculatedImage;

        private Bitmap myPicture;

        #endregion

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button resetButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button applyButton;
        private System.Windows.Forms.GroupBox previewGroupBox;
        private FilterPreview filterPreview;

        private System.Windows.Forms.TrackBar brightnessTrackBar;
        private System.Windows.Forms.TextBox brightnessBox;

        private System.Windows.Forms.Label label1;

        private System.Windows.Forms.TrackBar contrastTrackBar;

        private System.Windows.Forms.TextBox contrastBox;

        private System.Windows.Forms.Label label2;
    }
}
