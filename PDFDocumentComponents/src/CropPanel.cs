/*
 * Provides the filter panel for cropping. Its radio buttons choose the guide type drawn by
 * CropingControl. Its three buttons raise ImageChanged, CancelImageChanged and ApplyImageChanged
 * for the owner to handle. ApplyFilter cuts the source bitmap to the rectangle last published by
 * CropingControl. The rule type and the rectangle live in static members of CropingControl, so the
 * panel reads them without holding any control instance. Image must be set before ApplyFilter,
 * which returns that same bitmap when the crop fails.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AForge.Imaging.Filters;
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Filter panel that is used by <see cref="CropImageCommand"/>.
    /// </summary>
    public partial class CropPanel : UserControl, IFilterPanel
    {
        private EventHandler m_imageChanged;
        private EventHandler m_cancelImageChanged;
        private EventHandler m_applyImageChanged;
        private Crop m_filter;
        private Bitmap m_image;

        /// <summary>
        /// creates panel
        /// </summary>
        public CropPanel()
        {
            InitializeComponent();
            // The initial radio state mirrors the static CropType, so a newly created panel shows
            // the rule already in use.
            if (CropingControl.CropType == CropingControlType.GoldenSection)
                goldenSectionRadioButton.Checked = true;

            if (CropingControl.CropType == CropingControlType.Diagonal)
                diagonalRuleRadioButton.Checked = true;

            if (CropingControl.CropType == CropingControlType.Thrids)
                thridsRuleRadioButton.Checked = true;

            if (CropingControl.CropType == CropingControlType.NoRule)
                noRuleRadioButton.Checked = true;
        }

        /// <summary>
        /// Occures then any option changed
        /// </summary>
        public event EventHandler ImageChanged
        {
            add { m_imageChanged += value; }
            remove { m_imageChanged -= value; }
        }

        /// <summary>
        /// Occures then cancel button pressed
        /// </summary>
        public event EventHandler CancelImageChanged
        {
            add { m_cancelImageChanged += value; }
            remove { m_cancelImageChanged -= value; }
        }

        /// <summary>
        /// Occures then apply butoon pressed
        /// </summary>
        public event EventHandler ApplyImageChanged
        {
            add { m_applyImageChanged += value; }
            remove { m_applyImageChanged -= value; }
        }

        /// <summary>
        /// Sets source image
        /// </summary>
        public Bitmap Image
        {
            set { m_image = value; }
        }

        /// <summary>
        /// Applies settings to image
        /// </summary>
        public Bitmap ApplyFilter()
        {
            var point = new Point();
            // The int casts truncate each float toward zero: a rect of (10.7, 5.2, 100.9, 50.5)
            // becomes (10, 5, 100, 50).
            var cropingRect = CropingControl.CropRectangle;
            point.X = (int)cropingRect.X;
            cropingRect = CropingControl.CropRectangle;
            point.Y = (int)cropingRect.Y;

            var size = new Size();
            cropingRect = CropingControl.CropRectangle;
            size.Width = (int) cropingRect.Width;
            size.Height = (int) CropingControl.CropRectangle.Height;
            try
            {
                m_filter = new Crop(new Rectangle(point, size));
                var temp = m_filter.Apply(m_image);
                return temp;
            }
            catch (ArgumentException)
            {
                // An ArgumentException raised in the try block is reported in a message box, and
                // the unmodified source bitmap is returned instead of a cropped one.
                MessageBox.Show(Resource.FILTER_ERROR, Resource.ERROR, MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
            return m_image;
        }

        private void showRule(object sender, EventArgs e)
        {
            // CheckedChanged fires for the button losing its check, for the one gaining it, and
            // for the Checked assignments in the constructor. The Focused test lets only the
            // button the user is on call SetCropingControl.
            if (noRuleRadioButton.Focused)
                CropImageCommand.Instance().SetCropingControl(CropingControlType.NoRule);
        }

        private void showThidsRule(object sender, EventArgs e)
        {
            if (thridsRuleRadioButton.Focused)
                CropImageCommand.Instance().SetCropingControl(CropingControlType.Thrids);
        }

        private void showGoldenSectionRule(object sender, EventArgs e)
        {
            if (goldenSectionRadioButton.Focused)
                CropImageCommand.Instance().SetCropingControl(CropingControlType.GoldenSection);
        }

        private void showDiagonalRule(object sender, EventArgs e)
        {
            if (diagonalRuleRadioButton.Focused)
                CropImageCommand.Instance().SetCropingControl(CropingControlType.Diagonal);
        }

        /// <summary>
        /// OK only raises ImageChanged; the panel does not apply the filter itself here.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            if (m_imageChanged != null)
            {
                m_imageChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Each button only forwards to its event; nothing happens when no handler is attached.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            if (m_cancelImageChanged != null)
            {
                m_cancelImageChanged(this, new EventArgs());
            }
        }

        private void applyButton_Click(object sender, EventArgs e)
        {
            if (m_applyImageChanged != null)
            {
                m_applyImageChanged(this, new EventArgs());
            }
        }
    }
}
