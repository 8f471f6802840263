/*
 * Lets the user drag a crop frame over an image element and applies the crop when the mouse is
 * released. The frame is kept inside the full, uncropped image area, worked out from the element's
 * position and the image's scaled cropping offset. On release, the frame is turned into an
 * image-relative crop, the element is moved to the frame, and the command built by the last Update
 * is executed.
 */
using System;

using System.Drawing;

using PDFMaker;
using PDFDocumentComponents;

namespace PDFMaker
{
    internal class CropBorder : ActiveBorderBase
    {
        private UIElement m_element;

        private Command m_command;

        private RectangleF m_elementFullRect;

        #region ** Construction

        internal CropBorder(UIElement element)
            : base()
        {
            // Only elements whose body is an ImageBase are accepted, because every later step
            // casts the body to ImageBase.
            if(null == element) throw new ArgumentNullException("element");
            if (!(element.Body is ImageBase)) throw new ArgumentException("not valid type");
            
            m_element = element;
            Update();
        }

        #endregion

        #region ** Methods

        internal UIElement Element
        {
            get
            {
                return m_element;
            }
        }

        /// <summary>
        /// Builds a new cropping command for the current element and recomputes both rectangles.
        /// Refresh recomputes only the visible frame.
        /// </summary>
        internal override void Update()
        {
            m_command = new CroppingRectChangedCommand(m_element);

            computeElementFullRect();
            computeRect();
        }

        internal override void Refresh()
        {
            computeRect();
        }

        internal override void DoActionOnMouseMove(PointF offset, bool isShiftPressed, Graphics graphics)
        {
            // The proposed frame is clipped to the full image, so the crop can shrink but never
            // reach past the image. With no overlap, Intersect leaves an empty rectangle.
            RectangleF paramenters = computeNewParameters(m_element.BorderingRect(), offset, isShiftPressed);

            paramenters.Intersect(m_elementFullRect);            
            
            m_rect = paramenters;

            Draw(graphics, true);
        }

        internal override void DoActionOnMouseUp(bool isDragAndDrop, ref ChainPosition chainPosition)
        {
            m_mouseLocation = Point.Empty;
            
            // Converts the frame to image-relative coordinates. A frame at (90,45) over a full
            // rect at (80,40) crops from (10,5).
            PointF location = m_rect.Location - new SizeF(m_elementFullRect.Location);
            SizeF size = m_rect.Size;

            ImageBase image = m_element.Body as ImageBase;
            bool isResized = image.Crop(location, size);
            m_element.Location = m_rect.Location;

            m_command.Execute();
        }

        protected override void Initialize()
        {
            m_brushColor = Color.Black;
        }

        protected void computeRect()
        {
            m_rect= m_element.BorderingRect();
        }

        /// <summary>
        /// The uncropped image starts where the element is, shifted back by the scaled cropping
        /// offset. With the element at (100,50) and an offset of (20,10), the full rect starts at
        /// (80,40) with the image's scaled size.
        /// </summary>
        private void computeElementFullRect()
        {
            ImageBase image = m_element.Body as ImageBase;
            PointF location = image.GetScaledCroppingLocation();
            SizeF size = image.GetScaledSize();

            RectangleF rect = RectangleF.Empty;

            rect.Location = m_element.Location - new SizeF(location);
            rect.Size = size;

            m_elementFullRect = rect;
        }

        #endregion
    } //class
} //namespace
