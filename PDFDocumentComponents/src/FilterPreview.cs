using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using AForge.Imaging.Filters;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Preview of a filter panel: shows the picture, reduced to fit the control, with the current
    /// filter applied. The filter runs on the reduced copy, so moving a track bar stays quick.
    /// </summary>
    public class FilterPreview : Control
    {
        #region Variables
        private Bitmap m_image;
        private Bitmap m_smallImage;
        private Bitmap m_filteredImage;
        private IFilter m_filter;
        #endregion

        #region Constructors
        public FilterPreview()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint |
                ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }
        #endregion

        #region Properties
        /// <summary>
        /// The full-size picture; the filter panels apply their filters to it on OK and Apply.
        /// </summary>
        public Bitmap Image
        {
            get
            {
                return m_image;
            }
            set
            {
                m_image = value;
                createSmallImage();
                RefreshFilter();
            }
        }

        /// <summary>
        /// The filter shown in the preview; null shows the picture as it is.
        /// </summary>
        public IFilter Filter
        {
            get
            {
                return m_filter;
            }
            set
            {
                m_filter = value;
                RefreshFilter();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Applies the filter again, after one of its values changed, and repaints.
        /// </summary>
        public void RefreshFilter()
        {
            if (m_filteredImage != null)
            {
                m_filteredImage.Dispose();
                m_filteredImage = null;
            }
            if (m_smallImage != null && m_filter != null)
            {
                m_filteredImage = m_filter.Apply(m_smallImage);
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle frame = new Rectangle(0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            using (Pen pen = new Pen(Color.Gray))
            {
                e.Graphics.DrawRectangle(pen, frame);
            }

            Bitmap shown = m_filteredImage != null ? m_filteredImage : m_smallImage;
            if (shown != null)
            {
                // Centred in the control.
                e.Graphics.DrawImage(shown, (ClientSize.Width - shown.Width) / 2,
                    (ClientSize.Height - shown.Height) / 2, shown.Width, shown.Height);
            }
            base.OnPaint(e);
        }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            createSmallImage();
            RefreshFilter();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_smallImage != null)
                {
                    m_smallImage.Dispose();
                }
                if (m_filteredImage != null)
                {
                    m_filteredImage.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Makes the copy of the picture that fits inside the frame, keeping the proportions.
        /// </summary>
        private void createSmallImage()
        {
            if (m_smallImage != null)
            {
                m_smallImage.Dispose();
                m_smallImage = null;
            }
            int maxWidth = ClientSize.Width - 4;
            int maxHeight = ClientSize.Height - 4;
            if (m_image == null || maxWidth <= 0 || maxHeight <= 0)
            {
                return;
            }

            float scale = System.Math.Min(1f, System.Math.Min((float)maxWidth / m_image.Width, (float)maxHeight / m_image.Height));
            int width = System.Math.Max(1, (int)(m_image.Width * scale));
            int height = System.Math.Max(1, (int)(m_image.Height * scale));
            m_smallImage = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            using (Graphics graphics = Graphics.FromImage(m_smallImage))
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
                graphics.DrawImage(m_image, 0, 0, width, height);
            }
        }
        #endregion
    }
}
