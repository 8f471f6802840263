/*
 * Draws a border around an image element while it is being cropped. Update records m_maxRect, the
 * bounds of the whole scaled image on the page. Mouse moves resize the visible rectangle but clip
 * it to those bounds. On mouse up, the rectangle's offset from m_maxRect becomes the new crop
 * origin, the element moves to the rectangle's location, and the CroppingRectChangedCommand built
 * in Update is executed.
 */
using System;
using System.Drawing;

namespace PDFDocumentComponents
{
    internal class CropBorder : ActiveBorderBase
    {
        private UIElement m_element;
        private Command m_croppingCommand;
        private RectangleF m_maxRect;

        internal CropBorder(DocumentPresenter docPresenter, UIElement element)
            : base(docPresenter)
        {
            if (element == null)
                throw new ArgumentNullException(@"element");

            // Only elements whose Body is an ImageBase are accepted; the casts to ImageBase below
            // rely on this check.
            if (!(element.Body is ImageBase))
                throw new ArgumentException(@"not valid type");

            m_element = element;
            Update();
        }

        internal UIElement Element
        {
            get { return m_element; }
        }

        internal override void Update()
        {
            m_croppingCommand = new CroppingRectChangedCommand(m_element);
            m_croppingCommand.DocumentPresenter = m_docPresenter;
            prepareItems4DraggingOrCropping();
            computeRect();
        }

        /// <summary>
        /// Refresh only re-reads the element's rect; m_maxRect and the command are rebuilt only by
        /// Update.
        /// </summary>
        internal override void Refresh()
        {
            computeRect();
        }

        public override RectangleF GetUnScaledInvalidRectForBorder()
        {
            var rect = Rect;
            if (rect.IsEmpty)
                return Rect;

            // Inflate grows each side, so a 10x10 rect with border width 2 becomes 16x16: 2 per
            // side for the border plus 1 per side.
            var width = Width;
            rect.Inflate(width, width);
            rect.Inflate(1.0f, 1.0f);
            return rect;
        }

        internal override void DoActionOnMouseMove(PointF offset, bool isShiftPressed)
        {
            var rect = computeNewParameters(m_element.BorderingRect(), offset, isShiftPressed);
            // Clipping to m_maxRect keeps the crop rectangle inside the full uncropped image.
            rect.Intersect(m_maxRect);
            m_rect = rect;
        }

        internal override void DoActionOnMouseUp(bool isDragAndDrop,
            ref ChainPosition chainPosition,
            CommandsHistory commandsHistory)
        {
            m_mouseLocation = Point.Empty;
            // Example: m_maxRect at (80,40) and the rectangle at (90,45) give a crop origin of
            // (10,5) within the scaled image.
            PointF newLocation = m_rect.Location - new SizeF(m_maxRect.Location);
            SizeF newSize = m_rect.Size;
            var img = m_element.Body as ImageBase;

            img.Crop(newLocation, newSize);
            m_element.Location = m_rect.Location;
            m_croppingCommand.Execute();
            computeRect();
        }

        protected override void Initialize()
        {
            m_brushColor = Color.Black;
        }

        protected void computeRect()
        {
            m_rect = m_element.BorderingRect();
        }

        private void prepareItems4DraggingOrCropping()
        {
            var img = m_element.Body as ImageBase;
            var LeftTop = img.GetScaledCroppingRect().Location;
            var scaledImageSize = img.GetScaledSize();

            var tmp = RectangleF.Empty;
            // Subtracting the current crop offset finds the uncropped image's top-left: an element
            // at (100,50) with a crop offset of (20,10) gives (80,40).
            tmp.Location = m_element.Location - new SizeF(LeftTop);
            tmp.Size = scaledImageSize;
            m_maxRect = tmp;
        }
    }
}
