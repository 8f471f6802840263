/*
 * Provides an abstract interactive frame for a rectangle: it draws a dashed outline with eight
 * grab handles, maps a mouse point to the handle or region under it, and turns a mouse drag into a
 * new rectangle. Every part rectangle is rebuilt on each access from m_rect and m_width, and the
 * same parts serve hit testing in getPlacementAtPoint and drawing, where positions are scaled by
 * LogZoom. A drag begins with DoActionOnMouseDown storing the press point and with SetCursor or
 * SetPlacement fixing m_placement. computeNewParameters then dispatches on that placement to a
 * per-handle routine that may snap edges to the Grid, keep the aspect ratio while Shift is held
 * without snapping, and turn negative sizes into positive ones. Derived classes supply Initialize
 * and the mouse-move and mouse-up actions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

using PDFDocumentComponents;

namespace PDFMaker {
    internal abstract class ActiveBorderBase {

        #region Fields

        /// <summary>
        /// Starts at the Mode value 0 and is only stored and returned here.
        /// </summary>
        protected Mode m_mode = 0;

        /// <summary>
        /// Side length of each square handle, and the width of the hit band around the outline;
        /// CenterRectanglePart also shrinks the interior by this amount.
        /// </summary>
        protected float m_width = 10;
        
        protected Color m_penColor = Color.Black;
        protected Color m_brushColor = Color.White;

        /// <summary>
        /// The frame in unzoomed coordinates; drawing multiplies by m_logZoom, while hit testing
        /// uses these values as they are.
        /// </summary>
        protected RectangleF m_rect = RectangleF.Empty;

        /// <summary>
        /// Chosen handle or region for the current drag; computeNewParameters branches on it, so it
        /// must be set through SetCursor or SetPlacement before offsets are applied.
        /// </summary>
        protected Placement m_placement = Placement.NotIn;

        /// <summary>
        /// Null means no snapping; when set and IsSnaped is true, edges and positions are rounded
        /// to its steps and Shift aspect locking is turned off.
        /// </summary>
        protected Grid m_grid = null;

        /// <summary>
        /// Press point recorded by DoActionOnMouseDown; GetOffset, GetLocation, the snapping
        /// helpers and the Shift geometry all measure from it.
        /// </summary>
        protected Point m_mouseLocation = Point.Empty;

        protected float m_logZoom = 1f;

        #endregion

        #region Constructor

        /// <summary>
        /// Initialize is abstract and is called here, so a derived override runs after this class's
        /// field initializers but before the derived constructor body.
        /// </summary>
        internal ActiveBorderBase() {
            Initialize();
        }

        #endregion

        #region Public properties

        internal Mode Mode {
            get { return m_mode; }
            set { m_mode = value; }
        }
        
        /// <summary>
        /// Read-only here; only code with access to the protected field can change the handle size.
        /// </summary>
        internal float Width {
            get { return m_width; }
        }

        internal Color PenColor {
            get { return m_penColor; }
            set { m_penColor = value; }
        }

        internal Color BrushColor {
            get { return m_brushColor; }
            set { m_brushColor = value; }
        }

        internal RectangleF Rect {
            get { return m_rect; }
        }

        /// <summary>
        /// Write-only; assigning null turns snapping off for later drags.
        /// </summary>
        internal Grid Grid {
            set { m_grid = value; }
        }

        internal float LogZoom {
            get { return m_logZoom; }
            set { m_logZoom = value; }
        }

        #endregion

        #region Public part properties

        /// <summary>
        /// Each handle is a zero-size rectangle at its anchor point inflated by half of m_width,
        /// giving an m_width square centred on that point; e.g. width 10 and Rect.Left,Top = 100,50
        /// gives (95,45,10,10).
        /// </summary>
        internal virtual RectangleF LeftTopRectanglePart {
            get {
                PointF pt = PointF.Empty;
                pt.X = Rect.Left;
                pt.Y = Rect.Top;
                RectangleF rect = new RectangleF(pt, SizeF.Empty);
                rect.Inflate(m_width / 2f, m_width / 2f);
                makeRectValid(ref rect);

                return rect;
            }
        }

        /// <summary>
        /// Centred on the midpoint of the top edge.
        /// </summary>
        internal virtual RectangleF TopRectanglePart {
            get {
                PointF pt = PointF.Empty;
                pt.X = Rect.Left + Rect.Width / 2f;
                pt.Y = Rect.Top;
                RectangleF rect = new RectangleF(pt, SizeF.Empty);
                rect.Inflate(m_width / 2f, m_width / 2f);
                makeRectValid(ref rect);

                return rect;
            }
        }

        internal virtual RectangleF RightTopRectanglePart {
            get {
                PointF pt = PointF.Empty;
                pt.X = Rect.Right;
                pt.Y = Rect.Top;
                RectangleF rect = new RectangleF(pt, SizeF.Empty);
                rect.Inflate(m_width / 2f, m_width / 2f);
                makeRectValid(ref rect);

                return rect;
            }
        }

        /// <summary>
        /// Centred on the midpoint of the right edge.
        /// </summary>
        internal virtual RectangleF RightRectanglePart {
            get {
                PointF pt = PointF.Empty;
                pt.X = Rect.Right;
                pt.Y = Rect.Top + Rect.Height / 2f;
                RectangleF rect = new RectangleF(pt, SizeF.Empty);
                rect.Inflate(m_width / 2f, m_width / 2f);
                makeRectValid(ref rect);

                return rect;
            }
        }

        internal virtual RectangleF RightBottomRectanglePart {
            get {
                PointF pt = PointF.Empty;
                pt.X = Rect.Right;
                pt.Y = Rect.Bottom;
                RectangleF rect = new RectangleF(pt, SizeF.Empty);
                rect.Inflate(m_width / 2f, m_width / 2f);
                makeRectValid(ref rect);

                return rect;
            }
        }

        internal virtual RectangleF BottomRectanglePart {
            get {
                PointF pt = PointF.Empty;
                pt.X = Rect.Left + Rect.Width / 2f;
                pt.Y = Rect.Bottom;
                RectangleF rect = new RectangleF(pt, SizeF.Empty);
                rect.Inflate(m_width / 2f, m_width / 2f);
                makeRectValid(ref rect);

                return rect;
            }
        }

        internal virtual RectangleF LeftBottomRectanglePart {
            get {
                PointF pt = PointF.Empty;
                pt.X = Rect.Left;
                pt.Y = Rect.Bottom;
                RectangleF rect = new RectangleF(pt, SizeF.Empty);
                rect.Inflate(m_width / 2f, m_width / 2f);
                makeRectValid(ref rect);

                return rect;
            }
        }

        internal virtual RectangleF LeftRectanglePart {
            get {
                PointF pt = PointF.Empty;
                pt.X = Rect.Left;
                pt.Y = Rect.Top + Rect.Height / 2f;
                RectangleF rect = new RectangleF(pt, SizeF.Empty);
                rect.Inflate(m_width / 2f, m_width / 2f);
                makeRectValid(ref rect);

                return rect;
            }
        }

        /// <summary>
        /// Interior region: the frame shrunk by m_width in total on each axis, clamped at zero;
        /// e.g. a 100x40 frame with width 10 gives a 90x30 rectangle at the same centre, and a 6x6
        /// frame collapses to a point that makeRectValid widens to 2x2.
        /// </summary>
        internal virtual RectangleF CenterRectanglePart {
            get {
                PointF pt = PointF.Empty;
                pt.X = Rect.Left + Rect.Width / 2f;
                pt.Y = Rect.Top + Rect.Height / 2f;
                RectangleF rect = new RectangleF(pt, SizeF.Empty);
                float width = Rect.Width - m_width;
                float height = Rect.Height - m_width;
                width = width > 0 ? width : 0;
                height = height > 0 ? height : 0;
                rect.Inflate(width / 2f, height / 2f);
                makeRectValid(ref rect);

                return rect;
            }
        }

        /// <summary>
        /// The whole frame grown by half of m_width on every side, so it also covers the strip
        /// along the outline that lies between the handles.
        /// </summary>
        internal virtual RectangleF AnotherRectanglePart {
            get {
                RectangleF rect = m_rect;
                rect.X = rect.X;
                rect.Y = rect.Y;
                rect.Width = rect.Width;
                rect.Height = rect.Height;
                rect.Inflate(m_width / 2f, m_width / 2f);
                makeRectValid(ref rect);

                return rect;
            }
        }

        #endregion

        #region Abstract methods

        internal abstract void DoActionOnMouseMove(PointF offset, bool isShiftPressed, Graphics graphics);

        internal abstract void DoActionOnMouseUp(bool isDragAndDrop, ref ChainPosition chainPosition);

        protected abstract void Initialize();

        #endregion

        #region Public methods

        /// <summary>
        /// With contour true only the dashed outline is drawn; otherwise the round corner handles
        /// and the square edge handles are painted on top of it, in that order.
        /// </summary>
        internal virtual void Draw(Graphics graphics, bool contour) {
            drawBorderingPart(graphics);
            if (!contour) {
                drawCornerParts(graphics);
                drawCenterParts(graphics);
            }
        }

        /// <summary>
        /// Besides updating the cursor, this stores the hit-tested placement as the active handle,
        /// so the next resize uses whatever the mouse was over at this call.
        /// </summary>
        internal void SetCursor(Point mouseLocation) {
            m_placement = GetPlacement(mouseLocation);
            CursorState.SetCorrectCursorState(m_placement);
        }

        /// <summary>
        /// Pure query: unlike SetCursor it leaves m_placement unchanged.
        /// </summary>
        internal Placement GetPlacement(Point mouseLocation) {
            Placement placement = getPlacementAtPoint(mouseLocation);

            return placement;
        }

        internal void SetPlacement(Placement placement) {
            m_placement = placement;
        }

        /// <summary>
        /// Returns the rounded centre of the part for that placement, or (-1000,-1000) for NotIn or
        /// any value not listed.
        /// </summary>
        internal Point GetPoint(Placement placement) {
            Point point = getPointAtPlacement(placement);

            return point;
        }

        /// <summary>
        /// Empty hook here; derived classes may override it.
        /// </summary>
        internal virtual void Update() {
        }

        internal virtual void Refresh() {
        }

        /// <summary>
        /// Stores the press point that later offsets are measured from; call it before GetOffset or
        /// any computeNewParameters routine for the drag.
        /// </summary>
        internal virtual void DoActionOnMouseDown(Point mouseLocation) {
            m_mouseLocation = mouseLocation;
        }

        /// <summary>
        /// Offset is current point minus press point; e.g. press (100,50) and current (130,40) give
        /// (30,-10).
        /// </summary>
        internal PointF GetOffset(Point mouseLocation) {
            return mouseLocation - new Size(m_mouseLocation);
        }

        /// <summary>
        /// Inverse of GetOffset, rounding the float offset before adding the press point back.
        /// </summary>
        internal Point GetLocation(PointF offset) {
            return Point.Round(offset) + new Size(m_mouseLocation);
        }

        #endregion

        #region Protected methods( draw )

        /// <summary>
        /// Scales both position and size by LogZoom, so the outline follows the zoom, unlike the
        /// handles whose size stays fixed.
        /// </summary>
        protected virtual void drawBorderingPart(Graphics graphics) {
            // Pen and brush objects are created per call and disposed at the end of each draw
            // method.
            Pen pen = new Pen(PenColor);
            pen.DashStyle = DashStyle.Dash;
            RectangleF rect = Rect;
            rect.X *= LogZoom;
            rect.Y *= LogZoom;
            rect.Width *= LogZoom;
            rect.Height *= LogZoom;
            graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);

            pen.Dispose();
        }

        /// <summary>
        /// Each handle is shrunk to its centre point, the point is scaled by LogZoom, and it is
        /// grown back, so only the position zooms while the size stays m_width; the extra 1-pixel
        /// shrink keeps the outline inside the square. E.g. width 10, corner (100,50), zoom 2:
        /// (95,45,10,10) to (100,50,0,0) to (200,100,0,0) to (195,95,10,10) to (196,96,8,8).
        /// </summary>
        protected virtual void drawCornerParts(Graphics graphics) {
            List<RectangleF> rects = getCornerParts();
            // Alpha 200 makes the fill partly transparent.
            Brush brush = new SolidBrush(Color.FromArgb(200, BrushColor));
            Pen pen = new Pen(PenColor);
            foreach (RectangleF rect in rects) {
                RectangleF rectF = rect;
                rectF.Inflate(-m_width / 2f, -m_width / 2f);
                rectF.X *= LogZoom;
                rectF.Y *= LogZoom;
                rectF.Inflate(m_width / 2f, m_width / 2f);
                rectF.Inflate(-1, -1);
                graphics.FillEllipse(brush, rectF);
                graphics.DrawEllipse(pen, rectF);
            }

            pen.Dispose();
            brush.Dispose();
        }

        /// <summary>
        /// Same zoom handling as drawCornerParts, but for the four edge-midpoint handles, drawn as
        /// squares.
        /// </summary>
        protected virtual void drawCenterParts(Graphics graphics) {
            List<RectangleF> rects = getCenterParts();
            Brush brush = new SolidBrush(Color.FromArgb(200, BrushColor));
            Pen pen = new Pen(PenColor);
            foreach (RectangleF rect in rects) {
                RectangleF rectF = rect;
                rectF.Inflate(-m_width / 2f, -m_width / 2f);
                rectF.X *= LogZoom;
                rectF.Y *= LogZoom;
                rectF.Inflate(m_width / 2f, m_width / 2f);
                rectF.Inflate(-1, -1);
                graphics.FillRectangle(brush, rectF);
                graphics.DrawRectangle(pen, rectF.X, rectF.Y, rectF.Width, rectF.Height);
            }

            pen.Dispose();
            brush.Dispose();
        }

        /// <summary>
        /// The four corner handles; overriding this changes which round handles Draw paints.
        /// </summary>
        protected virtual List<RectangleF> getCornerParts() {
            List<RectangleF> rects = new List<RectangleF>();
            rects.Add(LeftTopRectanglePart);
            rects.Add(RightBottomRectanglePart);
            rects.Add(RightTopRectanglePart);
            rects.Add(LeftBottomRectanglePart);

            return rects;
        }

        /// <summary>
        /// The four edge-midpoint handles, not CenterRectanglePart, despite the name.
        /// </summary>
        protected virtual List<RectangleF> getCenterParts() {
            List<RectangleF> rects = new List<RectangleF>();
            rects.Add(TopRectanglePart);
            rects.Add(BottomRectanglePart);
            rects.Add(RightRectanglePart);
            rects.Add(LeftRectanglePart);

            return rects;
        }

        #endregion

        #region Protected methods( getters )

        /// <summary>
        /// Tests in a fixed order and returns the first match, so handles win over Center and
        /// Another where they overlap, and corners win over edge midpoints. The point is compared
        /// with unzoomed part rectangles.
        /// </summary>
        protected virtual Placement getPlacementAtPoint(Point mouseLocation) {
            if (LeftTopRectanglePart.Contains(mouseLocation))
                return Placement.LeftTop;
            else if (TopRectanglePart.Contains(mouseLocation))
                return Placement.Top;
            else if (RightTopRectanglePart.Contains(mouseLocation))
                return Placement.RightTop;
            else if (RightRectanglePart.Contains(mouseLocation))
                return Placement.Right;
            else if (RightBottomRectanglePart.Contains(mouseLocation))
                return Placement.RightBottom;
            else if (BottomRectanglePart.Contains(mouseLocation))
                return Placement.Bottom;
            else if (LeftBottomRectanglePart.Contains(mouseLocation))
                return Placement.LeftBottom;
            else if (LeftRectanglePart.Contains(mouseLocation))
                return Placement.Left;
            else if (CenterRectanglePart.Contains(mouseLocation))
                return Placement.Center;
            else if (AnotherRectanglePart.Contains(mouseLocation))
                return Placement.Another;
            else
                return Placement.NotIn;
        }

        protected virtual Point getPointAtPlacement(Placement placement) {
            switch (placement) {
                case Placement.LeftTop:
                    return getCenter(LeftTopRectanglePart);
                case Placement.Top:
                    return getCenter(TopRectanglePart);
                case Placement.RightTop:
                    return getCenter(RightTopRectanglePart);
                case Placement.Right:
                    return getCenter(RightRectanglePart);
                case Placement.RightBottom:
                    return getCenter(RightBottomRectanglePart);
                case Placement.Bottom:
                    return getCenter(BottomRectanglePart);
                case Placement.LeftBottom:
                    return getCenter(LeftBottomRectanglePart);
                case Placement.Left:
                    return getCenter(LeftRectanglePart);
                case Placement.Center:
                    return getCenter(CenterRectanglePart);
                case Placement.Another:
                    return getCenter(AnotherRectanglePart);
                case Placement.NotIn:
                    // A point far off-screen marks that there is no part for this placement.
                    return new Point(-1000, -1000);
                default:
                    return new Point(-1000, -1000);
            }
        }

        /// <summary>
        /// Top-left plus half the size, rounded to whole pixels.
        /// </summary>
        protected Point getCenter(RectangleF rect) {
            PointF center = rect.Location + new SizeF(rect.Width / 2f, rect.Height / 2f);

            return Point.Round(center);
        }

        #endregion

        #region Protected methods( cursor calculation )

        /// <summary>
        /// Returns rect unchanged for a zero offset or a placement not listed in the switch, such
        /// as NotIn.
        /// </summary>
        protected virtual RectangleF computeNewParameters(RectangleF rect, PointF offset, bool isShiftPressed) {
            RectangleF newRect = rect;
            if (offset.Equals(PointF.Empty))
                return newRect;
            // A zero width or height has no ratio to keep, so Shift resizes as without it.
            if (0 == rect.Width || 0 == rect.Height)
                isShiftPressed = false;

            switch (m_placement) {
                case Placement.Top:
                    newRect = computeNewParametersForTop(rect, offset, isShiftPressed);
                    break;
                case Placement.Bottom:
                    newRect = computeNewParametersForBottom(rect, offset, isShiftPressed);
                    break;
                case Placement.Right:
                    newRect = computeNewParametersForRight(rect, offset, isShiftPressed);
                    break;
                case Placement.Left:
                    newRect = computeNewParametersForLeft(rect, offset, isShiftPressed);
                    break;
                case Placement.LeftTop:
                    newRect = computeNewParametersForLeftTop(rect, offset, isShiftPressed);
                    break;
                case Placement.RightTop:
                    newRect = computeNewParametersForRightTop(rect, offset, isShiftPressed);
                    break;
                case Placement.RightBottom:
                    newRect = computeNewParametersForRightBottom(rect, offset, isShiftPressed);
                    break;
                case Placement.LeftBottom:
                    newRect = computeNewParametersForLeftBottom(rect, offset, isShiftPressed);
                    break;
                case Placement.Center:
                    newRect = computeNewParametersForCenter(rect, offset, isShiftPressed);
                    break;
                case Placement.Another:
                    newRect = computeNewParametersForAnother(rect, offset, isShiftPressed);
                    break;
                // CenterVertical and CenterHorizontal are never returned by getPlacementAtPoint
                // here; they arrive only through SetPlacement or an override.
                case Placement.CenterVertical:
                    newRect = computeNewParametersForCenterVertical(rect, offset, isShiftPressed);
                    break;
                case Placement.CenterHorizontal:
                    newRect = computeNewParametersForCenterHorizontal(rect, offset, isShiftPressed);
                    break;
            }

            return newRect;
        }

        /// <summary>
        /// With snapping on, rewrites offset.X so the left edge lands on the grid. delta is the gap
        /// from the press point to the edge, so pt.X + delta is the edge position the mouse would
        /// produce; it is rounded to a grid line, one more step is added when the drag goes right,
        /// and the result is turned back into an offset. The (int) casts truncate fractional edges.
        /// </summary>
        protected void recomputeOffsetForLeft(RectangleF rect, ref PointF offset) {
            if (m_grid != null && m_grid.IsSnaped) {
                Point pt = GetLocation(offset);
                int delta = (int)rect.Left - m_mouseLocation.X;
                int magneted = magnetedValue(pt.X + delta, m_grid.StepHorizontal);
                if (offset.X > 0) {
                    magneted += m_grid.StepHorizontal;
                }
                Point newPt = new Point(magneted - delta, pt.Y);
                offset = GetOffset(newPt);
            }
        }

        /// <summary>
        /// Same as recomputeOffsetForLeft, measured from the right edge.
        /// </summary>
        protected void recomputeOffsetForRight(RectangleF rect, ref PointF offset) {
            if (m_grid != null && m_grid.IsSnaped) {
                Point pt = GetLocation(offset);
                int delta = (int)rect.Right - m_mouseLocation.X;
                int magneted = magnetedValue(pt.X + delta, m_grid.StepHorizontal);
                if (offset.X > 0) {
                    magneted += m_grid.StepHorizontal;
                }
                Point newPt = new Point(magneted - delta, pt.Y);
                offset = GetOffset(newPt);
            }
        }

        /// <summary>
        /// Vertical counterpart of recomputeOffsetForLeft, snapping the top edge with StepVertical.
        /// </summary>
        protected void recomputeOffsetForTop(RectangleF rect, ref PointF offset) {
            if (m_grid != null && m_grid.IsSnaped) {
                Point pt = GetLocation(offset);
                int delta = (int)rect.Top - m_mouseLocation.Y;
                int magneted = magnetedValue(pt.Y + delta, m_grid.StepVertical);
                if (offset.Y > 0) {
                    magneted += m_grid.StepVertical;
                }
                Point newPt = new Point(pt.X, magneted - delta);
                offset = GetOffset(newPt);
            }
        }

        /// <summary>
        /// Same as recomputeOffsetForTop, measured from the bottom edge.
        /// </summary>
        protected void recomputeOffsetForBottom(RectangleF rect, ref PointF offset) {
            if (m_grid != null && m_grid.IsSnaped) {
                Point pt = GetLocation(offset);
                int delta = (int)rect.Bottom - m_mouseLocation.Y;
                int magneted = magnetedValue(pt.Y + delta, m_grid.StepVertical);
                if (offset.Y > 0) {
                    magneted += m_grid.StepVertical;
                }
                Point newPt = new Point(pt.X, magneted - delta);
                offset = GetOffset(newPt);
            }
        }

        /// <summary>
        /// Moves the top edge by offset.Y. With Shift and no snapping, the width changes in ratio
        /// and grows evenly on both sides; e.g. a 200x100 frame dragged up by 20: offset.X = -20 *
        /// 2 = -40, X moves left by 20, width becomes 240, Y moves up by 20, height becomes 120,
        /// keeping 2:1.
        /// </summary>
        protected virtual RectangleF computeNewParametersForTop(RectangleF rect, PointF offset, bool isShiftPressed) {
            recomputeOffsetForTop(rect, ref offset);

            PointF pt = rect.Location;
            SizeF size = rect.Size;
            if (isShiftPressed && (m_grid == null || (m_grid != null && !m_grid.IsSnaped))) {
                float relation = rect.Size.Width / rect.Size.Height;
                // Passing false derives offset.X from offset.Y and the width-to-height ratio.
                makeOffsetValid(ref offset, false, relation);
                pt.X += offset.X / 2f;
                size.Width -= offset.X;
            }
            pt.Y += offset.Y;
            size.Height -= offset.Y;

            RectangleF newRect = new RectangleF(pt, size);
            SizeParam sizeParam = getState(newRect.Size);
            // Dragging an edge past the opposite one gives a negative size, which is flipped here
            // into a positive rectangle on the other side.
            if (SizeParam.None != sizeParam) {
                makeNewParametersValid(ref newRect);
            }

            return newRect;
        }

        /// <summary>
        /// Mirror of the top case: height grows by offset.Y and, with Shift, the width is widened
        /// symmetrically about the centre.
        /// </summary>
        protected virtual RectangleF computeNewParametersForBottom(RectangleF rect, PointF offset, bool isShiftPressed) {
            recomputeOffsetForBottom(rect, ref offset);

            PointF pt = rect.Location;
            SizeF size = rect.Size;
            if (isShiftPressed && (m_grid == null || (m_grid != null && !m_grid.IsSnaped))) {
                float relation = rect.Size.Width / rect.Size.Height;
                makeOffsetValid(ref offset, false, relation);
                pt.X -= offset.X / 2f;
                size.Width += offset.X;
            }
            size.Height += offset.Y;

            RectangleF newRect = new RectangleF(pt, size);
            SizeParam sizeParam = getState(newRect.Size);
            if (SizeParam.None != sizeParam) {
                makeNewParametersValid(ref newRect);
            }

            return newRect;
        }

        /// <summary>
        /// With Shift, the height follows the width, centred vertically; e.g. 200x100 dragged right
        /// by 40 gives offset.Y = 40 / 2 = 20, Y moves up by 10, height 120, width 240.
        /// </summary>
        protected virtual RectangleF computeNewParametersForRight(RectangleF rect, PointF offset, bool isShiftPressed) {
            recomputeOffsetForRight(rect, ref offset);

            PointF pt = rect.Location;
            SizeF size = rect.Size;
            if (isShiftPressed && (m_grid == null || (m_grid != null && !m_grid.IsSnaped))) {
                float relation = rect.Size.Width / rect.Size.Height;
                makeOffsetValid(ref offset, true, relation);
                pt.Y -= offset.Y / 2f;
                size.Height += offset.Y;
            }
            size.Width += offset.X;

            RectangleF newRect = new RectangleF(pt, size);
            SizeParam sizeParam = getState(newRect.Size);
            if (SizeParam.None != sizeParam) {
                makeNewParametersValid(ref newRect);
            }

            return newRect;
        }

        /// <summary>
        /// Mirror of the right case: X moves by offset.X and width shrinks by the same amount.
        /// </summary>
        protected virtual RectangleF computeNewParametersForLeft(RectangleF rect, PointF offset, bool isShiftPressed) {
            recomputeOffsetForLeft(rect, ref offset);

            PointF pt = rect.Location;
            SizeF size = rect.Size;
            if (isShiftPressed && (m_grid == null || (m_grid != null && !m_grid.IsSnaped))) {
                float relation = rect.Size.Width / rect.Size.Height;
                makeOffsetValid(ref offset, true, relation);
                pt.Y += offset.Y / 2f;
                size.Height -= offset.Y;
            }
            pt.X += offset.X;
            size.Width -= offset.X;

            RectangleF newRect = new RectangleF(pt, size);
            SizeParam sizeParam = getState(newRect.Size);
            if (SizeParam.None != sizeParam) {
                makeNewParametersValid(ref newRect);
            }

            return newRect;
        }

        /// <summary>
        /// Moves the frame without resizing it; with snapping, the rounded new top-left corner is
        /// snapped to the grid on both axes. Shift has no effect here.
        /// </summary>
        protected RectangleF computeNewParametersForCenter(RectangleF rect, PointF offset, bool isShiftPressed) {
            PointF pt = rect.Location;
            SizeF size = rect.Size;
            pt += new SizeF(offset.X, offset.Y);
            if (m_grid != null && m_grid.IsSnaped) {
                Point rounded = Point.Round(pt);
                int magnetedX = magnetedValue(rounded.X, m_grid.StepHorizontal);
                int magnetedY = magnetedValue(rounded.Y, m_grid.StepVertical);
                pt = new PointF(magnetedX, magnetedY);
            }

            RectangleF newRect = new RectangleF(pt, size);
            SizeParam sizeParam = getState(newRect.Size);
            if (SizeParam.None != sizeParam) {
                makeNewParametersValid(ref newRect);
            }

            return newRect;
        }

        /// <summary>
        /// Dragging the band around the outline moves the frame just like dragging the interior.
        /// </summary>
        protected RectangleF computeNewParametersForAnother(RectangleF rect, PointF offset, bool isShiftPressed) {

            return computeNewParametersForCenter(rect, offset, isShiftPressed);
        }

        protected virtual RectangleF computeNewParametersForCenterVertical(RectangleF rect, PointF offset, bool isShiftPressed) {
            return computeNewParametersForCenter(rect, offset, isShiftPressed);
        }

        protected virtual RectangleF computeNewParametersForCenterHorizontal(RectangleF rect, PointF offset, bool isShiftPressed) {
            return computeNewParametersForCenter(rect, offset, isShiftPressed);
        }

        /// <summary>
        /// Both snapping helpers act on the same offset, left on X and top on Y. For Shift, pt1 is
        /// the anchored opposite corner (bottom-right) and pt4 is the dragged corner.
        /// isWidthDirection picks which axis drives, makeOffsetValid derives the other one from the
        /// ratio, and when the implied mouse point is not in a quadrant with like signs relative to
        /// pt1, the derived component is reflected across the anchor.
        /// </summary>
        protected virtual RectangleF computeNewParametersForLeftTop(RectangleF rect, PointF offset, bool isShiftPressed) {
            recomputeOffsetForLeft(rect, ref offset);
            recomputeOffsetForTop(rect, ref offset);

            PointF pt = rect.Location;
            SizeF size = rect.Size;
            if (isShiftPressed && (m_grid == null || (m_grid != null && !m_grid.IsSnaped))) {
                PointF pt1 = rect.Location + rect.Size;
                PointF pt4 = rect.Location;
                bool isWidthDir = isWidthDirection(pt1, rect.Size, offset);
                float relation = rect.Size.Width / rect.Size.Height;
                makeOffsetValid(ref offset, isWidthDir, relation);
                if (!isLikeSign(pt1, offset)) {
                    reflectOffset(ref offset, isWidthDir, pt1, pt4);
                }
            }
            pt += new SizeF(offset.X, offset.Y);
            size += new SizeF(-offset.X, -offset.Y);

            RectangleF newRect = new RectangleF(pt, size);
            SizeParam sizeParam = getState(newRect.Size);
            if (SizeParam.None != sizeParam) {
                makeNewParametersValid(ref newRect);
            }

            return newRect;
        }

        /// <summary>
        /// Only the size changes, since the top-left corner stays put; pt1 is the fixed top-left
        /// and pt4 the dragged bottom-right.
        /// </summary>
        protected virtual RectangleF computeNewParametersForRightBottom(RectangleF rect, PointF offset, bool isShiftPressed) {
            recomputeOffsetForRight(rect, ref offset);
            recomputeOffsetForBottom(rect, ref offset);

            PointF pt = rect.Location;
            SizeF size = rect.Size;
            if (isShiftPressed && (m_grid == null || (m_grid != null && !m_grid.IsSnaped))) {
                PointF pt1 = rect.Location;
                PointF pt4 = rect.Location + rect.Size;
                bool isWidthDir = isWidthDirection(pt1, rect.Size, offset);
                float relation = rect.Size.Width / rect.Size.Height;
                makeOffsetValid(ref offset, isWidthDir, relation);
                if (!isLikeSign(pt1, offset)) {
                    reflectOffset(ref offset, isWidthDir, pt1, pt4);
                }
            }
            size += new SizeF(offset.X, offset.Y);

            RectangleF newRect = new RectangleF(pt, size);
            SizeParam sizeParam = getState(newRect.Size);
            if (SizeParam.None != sizeParam) {
                makeNewParametersValid(ref newRect);
            }

            return newRect;
        }

        /// <summary>
        /// On this diagonal x and y move in opposite directions, so after deriving the dependent
        /// component its sign is inverted, and the reflection is applied when the signs are alike
        /// rather than unlike. pt1 is the fixed bottom-left corner.
        /// </summary>
        protected virtual RectangleF computeNewParametersForRightTop(RectangleF rect, PointF offset, bool isShiftPressed) {
            recomputeOffsetForRight(rect, ref offset);
            recomputeOffsetForTop(rect, ref offset);

            PointF pt = rect.Location;
            SizeF size = rect.Size;
            if (isShiftPressed && (m_grid == null || (m_grid != null && !m_grid.IsSnaped))) {
                PointF pt1 = rect.Location + new SizeF(0, rect.Size.Height);
                PointF pt4 = rect.Location + new SizeF(rect.Size.Width, 0);
                bool isWidthDir = isWidthDirection(pt1, rect.Size, offset);
                float relation = rect.Size.Width / rect.Size.Height;
                makeOffsetValid(ref offset, isWidthDir, relation);
                if (isWidthDir) {
                    offset.Y *= -1;
                } else {
                    offset.X *= -1;
                }
                if (isLikeSign(pt1, offset)) {
                    reflectOffset(ref offset, isWidthDir, pt1, pt4);
                }
            }
            // Only Y shifts, because the left edge stays fixed while the top edge moves.
            pt += new SizeF(0, offset.Y);
            size += new SizeF(offset.X, -offset.Y);

            RectangleF newRect = new RectangleF(pt, size);
            SizeParam sizeParam = getState(newRect.Size);
            if (SizeParam.None != sizeParam) {
                makeNewParametersValid(ref newRect);
            }

            return newRect;
        }

        /// <summary>
        /// Same inversion as the right-top case, with the fixed corner pt1 at the top-right.
        /// </summary>
        protected virtual RectangleF computeNewParametersForLeftBottom(RectangleF rect, PointF offset, bool isShiftPressed) {
            recomputeOffsetForLeft(rect, ref offset);
            recomputeOffsetForBottom(rect, ref offset);

            PointF pt = rect.Location;
            SizeF size = rect.Size;
            if (isShiftPressed && (m_grid == null || (m_grid != null && !m_grid.IsSnaped))) {
                PointF pt1 = rect.Location + new SizeF(rect.Size.Width, 0);
                PointF pt4 = rect.Location + new SizeF(0, rect.Size.Height);
                bool isWidthDir = isWidthDirection(pt1, rect.Size, offset);
                float relation = rect.Size.Width / rect.Size.Height;
                makeOffsetValid(ref offset, isWidthDir, relation);
                if (isWidthDir) {
                    offset.Y *= -1;
                } else {
                    offset.X *= -1;
                }
                if (isLikeSign(pt1, offset)) {
                    reflectOffset(ref offset, isWidthDir, pt1, pt4);
                }
            }
            // Only X shifts, because the top edge stays fixed while the left edge moves.
            pt += new SizeF(offset.X, 0);
            size += new SizeF(-offset.X, offset.Y);

            RectangleF newRect = new RectangleF(pt, size);
            SizeParam sizeParam = getState(newRect.Size);
            if (SizeParam.None != sizeParam) {
                makeNewParametersValid(ref newRect);
            }

            return newRect;
        }

        #endregion

        #region Common methods

        /// <summary>
        /// Rounds value to the nearest multiple of step; C# % keeps the sign of value, so negatives
        /// round away from zero in the same way. E.g. step 10: 12 becomes 10, 17 becomes 20, -17
        /// becomes -20. step must not be zero, since % by zero throws.
        /// </summary>
        private int magnetedValue(int value, int step) {
            int newValue = value;
            int remaind = value % step;
            if (Math.Abs(remaind) < step / 2) {
                newValue -= remaind;
            } else {
                newValue += Math.Sign(remaind) * (step - Math.Abs(remaind));
            }

            return newValue;
        }

        /// <summary>
        /// Uses the mouse point implied by offset and its distance dx, dy from the anchor pt1.
        /// Returns true when |dy| * Width &lt;= |dx| * Height, meaning the point lies nearer the
        /// horizontal than the frame's diagonal, so the width drives the resize. E.g. 200x100, dx
        /// 150, dy 50: 50 * 200 = 10000 &lt;= 150 * 100 = 15000, so true.
        /// </summary>
        private bool isWidthDirection(PointF pt1,SizeF size,PointF offset) {
            PointF pt = offset + new SizeF(m_mouseLocation);
            float relation = size.Width / size.Height;
            PointF pt2 = pt1 + size;
            PointF pt3 = pt1 + new SizeF(-size.Width, size.Height);
            float lv1 = (pt.Y - pt1.Y) * size.Width;
            float lv2 = (pt.X - pt1.X) * size.Height;
            bool lv1Higher = false;
            bool lv1Lower = false;
            if (pt.X - pt1.X >= 0) {
                lv1Higher = (lv1 <= lv2);
                lv1Lower = (lv1 >= -lv2);
            } else {
                lv1Higher = (lv1 >= lv2);
                lv1Lower = (lv1 <= -lv2);
            }

            return (lv1Higher && lv1Lower);
        }

        /// <summary>
        /// True only when the implied mouse point differs from pt1 in x and y with the same sign; a
        /// zero difference on either axis gives false.
        /// </summary>
        private bool isLikeSign(PointF pt1, PointF offset)
        {
            PointF pt = offset + new SizeF(m_mouseLocation);
            bool isLike = (((pt.X - pt1.X) * (pt.Y - pt1.Y)) > 0);

            return isLike;
        }

        /// <summary>
        /// Locks the aspect ratio by deriving one component from the other: Y = X / relation when
        /// the width drives, otherwise X = Y * relation.
        /// </summary>
        private void makeOffsetValid(ref PointF offset,bool isWidthDir,float relation) {
            if (isWidthDir) {
                offset.Y = offset.X / relation;
            } else {
                offset.X = offset.Y * relation;
            }
        }

        /// <summary>
        /// Reflects the derived component about pt1 - pt4, the offset that would bring the dragged
        /// corner onto the anchor on that axis, so the corner ends up mirrored to the other side of
        /// the anchor.
        /// </summary>
        private void reflectOffset(ref PointF offset, bool isWidthDir,PointF pt1,PointF pt4) {
            if (isWidthDir) {
                offset.Y = 2 * (pt1.Y - pt4.Y) - offset.Y;
            } else {
                offset.X = 2 * (pt1.X - pt4.X) - offset.X;
            }
        }

        /// <summary>
        /// Reports which dimensions are negative; callers only test for None, so which of Width or
        /// Height is returned does not change the result.
        /// </summary>
        private SizeParam getState(SizeF newSize) {
            SizeParam state = SizeParam.None;
            if (newSize.Width < 0 && newSize.Height < 0) {
                state = SizeParam.Both;
            } else {
                if (newSize.Width < 0) {
                    state = SizeParam.Width;
                } 
                if (newSize.Height < 0) {
                    state = SizeParam.Height;
                }
            }

            return state;
        }

        /// <summary>
        /// Flips any negative dimension by moving the location by it; e.g. X 100 and width -30
        /// become X 70 and width 30, covering the same span.
        /// </summary>
        private void makeNewParametersValid(ref RectangleF newRect) {
            PointF location = newRect.Location;
            SizeF size = newRect.Size;
            if (size.Width < 0) {
                location.X += size.Width;
                size.Width *= -1;
            }
            if (size.Height < 0) {
                location.Y += size.Height;
                size.Height *= -1;
            }
            newRect.Location = location;
            newRect.Size = size;
        }

        /// <summary>
        /// Grows a zero-width or zero-height part by 1 on each side to 2, so a point or line part
        /// still has area for Contains and drawing, for example when m_width is 0.
        /// </summary>
        private void makeRectValid(ref RectangleF rect) {
            if (rect.Size.Width == 0) {
                rect.Inflate(1, 0);
            }
            if (rect.Size.Height == 0) {
                rect.Inflate(0, 1);
            }
        }

        #endregion
    }
}
