/*
 * Hit-testing, preview and resize handling for the selection border of an element whose body must
 * be a TextBlockWithCarriage. The eight handle rectangles are pushed outward by half of m_width
 * from the base positions, and the rotation-dependent extra area from
 * TextBlockBase.GetAdditionalRectangle widens both hit-testing and repainting. A drag runs in
 * order: mouse down saves the element rectangle and seeds m_newRect, each mouse move recomputes
 * m_newRect from that saved rectangle, DrawElementContour previews m_newRect, and mouse up writes
 * it back to the element.
 */
using System.Drawing;
using System;
namespace PDFDocumentComponents
{
    /// <summary>
    /// 矩形有效边界
    /// </summary>
    internal class TextBorder : MoveResizeActiveBorderBase
    {
        internal TextBorder(DocumentPresenter docPresenter, UIElement element)
            : base(docPresenter, element)
        {
            // Later members cast the body with "as" and read Angle without a null check, so this
            // guard is what keeps those casts from yielding null.
            if (!(element.Body is TextBlockWithCarriage))
                throw new ArgumentException("not valid type");
        }

        internal override RectangleF LeftTopRectanglePart
        {
            get
            {
                RectangleF rect = base.LeftTopRectanglePart;
                // Moves the handle up and left by half of m_width, so a width of 6 shifts it by
                // (-3, -3); the other handles apply the same half-width shift outward in their own
                // direction.
                rect.Location -= new SizeF(m_width / 2, m_width / 2);
                return rect;
            }
        }

        internal override RectangleF TopRectanglePart
        {
            get
            {
                RectangleF rect = base.TopRectanglePart;
                rect.Location -= new SizeF(0, m_width / 2);
                return rect;
            }
        }

        internal override RectangleF RightTopRectanglePart
        {
            get
            {
                RectangleF rect = base.RightTopRectanglePart;
                // Subtracting a negative X moves this handle right while it still moves up,
                // keeping it outside the top-right corner.
                rect.Location -= new SizeF(-m_width / 2, m_width / 2);
                return rect;
            }
        }

        internal override RectangleF RightRectanglePart
        {
            get
            {
                RectangleF rect = base.RightRectanglePart;
                rect.Location -= new SizeF(-m_width / 2, 0);
                return rect;
            }
        }

        internal override RectangleF RightBottomRectanglePart
        {
            get
            {
                RectangleF rect = base.RightBottomRectanglePart;
                rect.Location -= new SizeF(-m_width / 2, -m_width / 2);
                return rect;
            }
        }

        internal override RectangleF BottomRectanglePart
        {
            get
            {
                RectangleF rect = base.BottomRectanglePart;
                rect.Location -= new SizeF(0, -m_width / 2);
                return rect;
            }
        }

        internal override RectangleF LeftBottomRectanglePart
        {
            get
            {
                RectangleF rect = base.LeftBottomRectanglePart;
                rect.Location -= new SizeF(m_width / 2, -m_width / 2);
                return rect;
            }
        }

        internal override RectangleF LeftRectanglePart
        {
            get
            {
                RectangleF rect = base.LeftRectanglePart;
                rect.Location -= new SizeF(m_width / 2, 0);
                return rect;
            }
        }

        internal override RectangleF CenterRectanglePart
        {
            get
            {
                // The centre area is the unshifted m_rect, so a press inside the text maps to
                // Placement.Center rather than to a handle.
                RectangleF rect = m_rect;
                return rect;
            }
        }

        internal override RectangleF AnotherRectanglePart
        {
            get
            {
                RectangleF rect = m_rect;
                // Inflate grows every side by m_width, so a 100 x 20 rectangle with m_width 4
                // becomes 108 x 28.
                rect.Inflate(m_width, m_width);
                return rect;
            }
        }


        #region ActiveBorderBase overriding
        public override RectangleF GetUnScaledInvalidRectForBorder()
        {
            RectangleF rect = base.GetUnScaledInvalidRectForBorder();
            RectangleF r = TextBlockBase.GetAdditionalRectangle(rect.Left, rect.Top, rect.Size, (m_element.Body as TextBlockWithCarriage).Angle);
            // The union makes the repaint cover the area the rotated text can reach, not only the
            // axis-aligned border.
            RectangleF retRect = RectangleF.Union(rect, r);
            return retRect;
        }

        #endregion

        #region MoveResizeActiveBorderBase overriding
        internal override void DoActionOnMouseDown(Point mouseLocation)
        {
            base.DoActionOnMouseDown(mouseLocation);
            // The saved rectangle is the fixed origin that every later mouse-move offset is
            // applied to, so it must be taken before any move.
            this.saveElementsRect();
            this.computeRect();
            // Seeds the preview with the current rectangle so a click without movement still
            // applies an unchanged rectangle on mouse up.
            m_newRect = this.Rect;
        }

        internal override void DoActionOnMouseMove(PointF offset, bool isShiftPressed)
        {
            // The offset is applied to the rectangle saved at mouse down, not to the last preview.
            m_newRect = computeNewParameters(m_elementRect, offset, isShiftPressed);
        }

        internal override void DrawElementContour(Graphics graphics)
        {
            if (m_element.Body is IGraphicsUIElement)
            {
                (m_element.Body as IGraphicsUIElement).Graphics = graphics;
                m_element.Body.DrawContour(m_newRect.X, m_newRect.Y, m_newRect.Width, m_newRect.Height);
            }
        }

        internal override void DoActionOnMouseUp(bool isDragAndDrop, ref ChainPosition chainPosition, CommandsHistory commandsHistory)
        {
            setNewRect(m_newRect);
            // Clearing to Empty makes any later setNewRect call a no-op until the next mouse down
            // seeds a new rectangle.
            m_newRect = RectangleF.Empty;
            base.DoActionOnMouseUp(isDragAndDrop, ref chainPosition, commandsHistory);
        }

        public override void SetCursor(Point mouseLocation)
        {
            // The placement is stored in m_placement as well as used here to choose the cursor.
            m_placement = GetPlacement(mouseLocation);
            if (Placement.Center != m_placement)
            {
                CursorState.SetCorrectCursorState(m_placement, m_docPresenter.GetPagePresenter(m_page));
            }
            else
            {
                // Inside the text area an I-beam is shown instead of a move cursor.
                System.Windows.Forms.Cursor cur = System.Windows.Forms.Cursors.IBeam;
                m_docPresenter.GetPagePresenter(m_page).SetCursorView(cur);
            }
        }

        #endregion

        protected override void drawBorderingPart(Graphics graphics, RectangleF rect)
        {
        }

        protected void setNewRect(RectangleF newRect)
        {
            // An empty rectangle means there is no pending change, so the element is left
            // untouched.
            if (newRect.IsEmpty)
                return;
            m_element.Location = newRect.Location;
            // Position goes to the element and size to its body.
            m_element.Body.Size = newRect.Size;
        }

        protected override void Initialize()
        {
            m_brushColor = Color.LightBlue;
        }

        #region MoveResizeActiveBorderBase overriding
        protected override Placement getPlacementAtPoint(Point mouseLocation)
        {
            Placement offPlacement = base.getPlacementAtPoint(mouseLocation);
            if (Placement.NotIn == offPlacement)
            {
                // Outside the normal border, the angle-dependent extra rectangle still counts as a
                // hit and reports Placement.Another.
                RectangleF r = TextBlockBase.GetAdditionalRectangle(m_rect.X, m_rect.Y, m_rect.Size, (m_element.Body as TextBlockWithCarriage).Angle);
                return r.Contains(mouseLocation) ? Placement.Another : Placement.NotIn;
            }
            return offPlacement;
        }

        #endregion
    }
}
