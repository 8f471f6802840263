using System;
using System.Drawing;
using System.Windows.Forms; 

namespace PDFDocumentComponents
{
    /// <summary>
    /// Defines the ~border of Element
    /// </summary>
    internal class PassiveBorder : IBorder
    {
        /// <summary>
        /// Used only to repaint the view when a text block changes size; the border keeps no other
        /// link to the presenter.
        /// </summary>
        protected PagePresenter m_pagePresenter;
        /// <summary>
        /// relative to this Page
        /// </summary>
        protected PageBase m_page;

        /// <summary>
        /// on this UIElement
        /// </summary>
        protected UIElement m_element;

        /// <summary>
        /// It is the color of a Pen that will be used for drawing
        /// </summary>
        protected System.Drawing.Color m_penColor = System.Drawing.Color.Blue;

        /// <summary>
        /// Invalid rectangle for border
        /// </summary>
        protected RectangleF m_rect = RectangleF.Empty;
        #region Constructor
        /// <summary>
        /// Constructor for creation an object
        /// </summary>
        /// <param name="element">Element in PageView. Example: SingeLine</param>
        /// <param name="pagePresenter">PagePresenter</param>
        internal PassiveBorder(UIElement element, PagePresenter pagePresenter)
        {
            // Both arguments are required, because the border reads the element on every placement
            // and cursor check and repaints through the presenter.
            if (pagePresenter == null)
            {
                throw new System.ArgumentNullException("pagePresenter");
            }
            if (element == null)
            {
                throw new System.ArgumentNullException("element");
            }
            m_pagePresenter = pagePresenter;
            m_element = element;

            // Only text blocks are followed for size changes. A border around any other body keeps
            // its last computed rectangle until Update or Refresh is called.
            if (m_element.Body is TextBlockWithCarriage)
            {
                (m_element.Body as TextBlockWithCarriage).SizeChanged += TextBlock_SizeChanged;
            }
        }
        #endregion

        /// <summary>
        /// pen width 3 px
        /// </summary>
        protected static float m_width = 3.0f;

        /// <summary>
        /// Size of ~border
        /// </summary>
        public static float Width
        {
            // Shared by every border and used both for the pen and for the margin of the invalid
            // rectangle, so the two stay in step.
            get
            {
                return m_width;
            }
        }

        /// <summary>
        /// It is the color of Pen that will be used for drawing
        /// </summary>
        internal Color PenColor
        {
            get
            {
                return m_penColor;
            }
            set
            {
                m_penColor = value;
            }
        }
        /// <summary>
        /// Invalid rectangle that bounds Border's area
        /// </summary>
        internal RectangleF Rect
        {
            get
            {
                return m_rect;
            }
        }
        /// <summary>
        /// Current zoom factor, of the document in which the current page is displayed.
        /// My change if user change zoom in the document
        /// </summary>
        public float LogZoom
        {
            get
            {
                // Page must be set before this is read. The constructor does not set it, so
                // drawing and clip checks need it assigned first.
                return Page.Document.LogZoom;
            }
            set
            {
                Page.Document.LogZoom = value;
            }
        }

        /// <summary>
        /// Sets current Page
        /// </summary>
        public PageBase Page
        {
            get
            {
                return m_page;
            }
            set
            {
                m_page = value;
            }
        }

        /// <summary>
        /// on this UIElement
        /// </summary>
        internal UIElement Element
        {
            get
            {
                return m_element;
            }
        }

        internal void Update()
        {
            // Update and Refresh both recompute Rect from the element, and Rect stays empty until
            // one of them runs.
            computeRect();
        }
        internal void Refresh()
        {
            computeRect();
        }

        /// <summary>
        /// Draws the ~border on the "Clean" element
        /// </summary>
        /// <param name="graphics">That device context we transfer for drawing</param>
        public void Draw(Graphics graphics)
        {
            Draw(graphics, false);
        }

        /// <summary>
        /// Draws the border on a certain rectangle
        /// </summary>
        /// <param name="graphics">That device context we transfer for drawing</param>
        /// <param name="clipRect">The rectangle in which the border should be drawn</param>
        public void Draw(Graphics graphics, RectangleF clipRect)
        {
            // Drawing is skipped when the requested area does not touch the border's area.
            if (!checkValidRectangle(clipRect))
            {
                return;
            }
            Draw(graphics, false, clipRect);
        }

        /// <summary>
        /// Draws the ~border on the "Clean" element
        /// </summary>
        /// <param name="graphics">That device context we transfer for drawing</param>
        public void Draw(Graphics graphics, bool contour)
        {
            drawBorderingPart(graphics);
        }

        /// <summary>
        /// Draws the border on a certain rectangle
        /// </summary>
        /// <param name="graphics">That device context we transfer for drawing</param>
        /// <param name="clipRect">The rectangle in which the border should be drawn</param>
        public void Draw(Graphics graphics, bool contour, RectangleF clipRect)
        {
            Draw(graphics, contour);
        }

        /// <summary>
        /// Sets cursor style due to current placement
        /// </summary>
        /// <param name="mouseLocation">Location of mouse cursor + scroll values</param>
        public void SetCursor(Point mouseLocation)
        {
            // Outside the bordering rectangle the cursor is left as it is.
            if (!m_element.BorderingRect().Contains(mouseLocation))
            {
                return;
            }
            // Types are matched by short name, so a subclass with its own name matches none of the
            // branches.
            string strElementName = m_element.Body.GetType().Name;

            if (typeof(TextBlockWithCarriage).Name.Equals(strElementName))
            {
                TextBlockWithCarriage textBlock = m_element.Body as TextBlockWithCarriage;
                // A different type with the same short name fails the cast, which is why null is
                // checked here.
                if (textBlock == null)
                {
                    return;
                }
                // Text blocks that are not editable keep the current cursor.
                if (!textBlock.IsEditBlock)
                {
                    return;
                }
                Cursor.Current = Cursors.IBeam;
                return;
            }
            else if (typeof(GraphicsCheckBox).Name.Equals(strElementName))
            {
                Cursor.Current = Cursors.Hand;
                return;
            }
            else if (typeof(GraphicsRadioButton).Name.Equals(strElementName))
            {
                Cursor.Current = Cursors.Hand;
                return;
            }
        }
        /// <summary>
        /// Determines placement of parameter "MouseLocation" in ~borders
        /// </summary>
        /// <param name="mouseLocation">Location of mouse cursor + scroll values</param>
        /// <returns>Placement of parameter "MouseLocation" in ~borders</returns>
        public Placement GetPlacement(Point mouseLocation)
        {
            if (m_element.BorderingRect().Contains(mouseLocation))
            {
                return Placement.Center;
            }
            return Placement.NotIn;
        }

        private bool checkValidRectangle(RectangleF clipRect)
        {
            // clipRect is in zoomed coordinates, so the unzoomed area is scaled first. Both must
            // be in one space before testing overlap.
            RectangleF invalidRect = GetUnScaledInvalidRectForBorder();
            float zoom = LogZoom;
            invalidRect = UIutility.ScaleRect(invalidRect, zoom);
            return clipRect.IntersectsWith(invalidRect);
        }

        /// <summary>
        /// Returns the rectangle that bounds ~border's area
        /// </summary>
        /// <returns>The rectangle that bounds ~border's area</returns>
        public RectangleF GetUnScaledInvalidRectForBorder()
        {
            // Grows Rect by the pen width plus one on each side. Example: (10,10,100,50) becomes
            // (6,6,108,58), and an empty Rect gives (-4,-4,8,8).
            RectangleF rect = Rect;
            float width = Width;
            rect.Inflate(width, width);
            rect.Inflate(1, 1);
            return rect;
        }

        /// <summary>
        /// Help method for ~border drawing
        /// </summary>
        /// <param name="graphics">That device context we transfer for drawing</param>
        protected virtual void drawBorderingPart(Graphics graphics)
        {
            // The pen width does not follow the zoom; only the rectangle is scaled.
            Pen borderPen = new Pen(PenColor, m_width);
            RectangleF pageRect = this.Rect;
            pageRect = UIutility.ScaleRect(pageRect, LogZoom);
            // Widens by 2 on each side, horizontally only and after scaling, so the gap is the
            // same at any zoom.
            pageRect.Inflate(2.0f, 0);
            graphics.DrawRectangle(borderPen, pageRect.X, pageRect.Y, pageRect.Width, pageRect.Height);
            // The pen holds a GDI handle, so it is released after each draw.
            borderPen.Dispose();
        }

        protected void computeRect()
        {
            m_rect = m_element.BorderingRect();
        }

        #region event handlers
        private void TextBlock_SizeChanged(object sender, System.EventArgs e)
        {
            // The old area must be taken before Update overwrites m_rect. The union repaints both
            // where the border was and where it is now, so a shrink leaves no stale lines.
            RectangleF invalidRectOld = GetUnScaledInvalidRectForBorder();
            Update();
            RectangleF invalidRectNew = GetUnScaledInvalidRectForBorder();
            //Invalidate old and new rectangles.
            m_pagePresenter.UnScaledInvalidateView(RectangleF.Union(invalidRectOld, invalidRectNew));
            // Requested after the invalidation, so the repaint covers both the old and the new
            // area.
            m_pagePresenter.UpdateView();
        }
        #endregion
    }
}
