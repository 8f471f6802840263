using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Base class for managing the active bordering
	/// </summary>
	/// <remarks>
	/// This class draws active bordering and its snap handles (complementary bordering).
	/// It allows to handle the snap handles - change their position (location).
	/// </remarks>
	public abstract class ActiveBorderBase : IBorder
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ActiveBorderBase"/> class
		/// </summary>
		/// <param name="docPresenter">the document presenter providing the object to be active bordered</param>
		/// <exception cref="ArgumentNullException"><c>docPresenter</c> is null</exception>
		internal ActiveBorderBase(DocumentPresenter docPresenter)
		{
			// The presenter is stored before Initialize runs, because derived Initialize
			// implementations may use it.
			if (docPresenter == null)
				throw new ArgumentNullException("docPresenter");
			m_docPresenter = docPresenter;
			Initialize();
		}
		/// <summary>
		/// Gets or sets whether update (refresh) to current commands state are allowed
		/// </summary>
		internal bool AllowUpdatingCommand
		{
			set { m_allowUpdatingCommand = value; }
		}
		/// <summary>
		/// Initiates the border when the master presenter is being created
		/// </summary>
		protected abstract void Initialize();
		/// <summary>
		/// Gets or sets the editing mode
		/// </summary>
		internal Mode Mode
		{
			get { return m_mode; }
			set { m_mode = value; }
		}
		/// <summary>
		/// Gets the thickness of the bordering 
		/// </summary>
		public static float Width
		{
			get { return m_width; }
		}
		/// <summary>
		/// The thickness of the bordering
		/// </summary>
		protected static float m_width = 10;
		/// <summary>
		/// Gets the color of the bordering 
		/// </summary>
		internal Color PenColor
		{
			get { return m_penColor; }
			set { m_penColor = value; }
		}
		/// <summary>
		/// Gets the color of the bordering handles 
		/// </summary>
		internal Color BrushColor
		{
			get { return m_brushColor; }
			set { m_brushColor = value; }
		}
		/// <summary>
		/// Gets the rectangular region of the bordered object 
		/// </summary>
		internal RectangleF Rect
		{
			get { return m_rect; }
		}
		/// <summary>
		/// Gets or sets the grid for a snapping of the active bordering while its handles are being moved
		/// </summary>
		internal Grid Grid
		{
			set { m_grid = value; }
		}
		/// <summary>
		/// Gets or sets the logical zoom in the document
		/// </summary>
		public float LogZoom
		{
			// Page must be set before this is used, otherwise accessing Page.Document throws.
			get { return Page.Document.LogZoom; }
			set { Page.Document.LogZoom = value; }
		}
		/// <summary>
		/// Gets the document containing the objects to be active bordered
		/// </summary>
		public virtual DocumentBase Document
		{
			get
			{
				if (m_page != null)
					return m_page.Document;
				return null;
			}
		}
		/// <summary>
		/// Gets or sets the page containing the objects to be active bordered
		/// </summary>
		public virtual PageBase Page
		{
			get { return m_page; }
			set { m_page = value; }
		}
		/// <summary>
		/// Gets the left-top rectangular handle
		/// </summary>
		internal virtual RectangleF LeftTopRectanglePart
		{
			get
			{
				PointF loc = PointF.Empty;
				loc.X = Rect.Left;
				loc.Y = Rect.Top;
				RectangleF rect = new RectangleF(loc, SizeF.Empty);
				// Each handle is a square of side m_width centred on its anchor point in unscaled
				// document units. With m_width 10 it spans ±5 around the point.
				rect.Inflate(m_width / 2, m_width / 2);
				RectangleCorrectond(ref rect);
				return rect;
			}
		}
		/// <summary>
		/// Gets the top rectangular handle
		/// </summary>
		internal virtual RectangleF TopRectanglePart
		{
			get
			{
				PointF loc = PointF.Empty;
				loc.X = Rect.Left + Rect.Width / 2;
				loc.Y = Rect.Top;
				RectangleF rect = new RectangleF(loc, SizeF.Empty);
				rect.Inflate(m_width / 2, m_width / 2);
				RectangleCorrectond(ref rect);
				return rect;
			}
		}
		/// <summary>
		/// Gets the right-top rectangular handle
		/// </summary>
		internal virtual RectangleF RightTopRectanglePart
		{
			get
			{
				PointF loc = PointF.Empty;
				loc.X = Rect.Right;
				loc.Y = Rect.Top;
				RectangleF rect = new RectangleF(loc, SizeF.Empty);
				rect.Inflate(m_width / 2, m_width / 2);
				RectangleCorrectond(ref rect);
				return rect;
			}
		}
		/// <summary>
		/// Gets the right rectangular handle
		/// </summary>
		internal virtual RectangleF RightRectanglePart
		{
			get
			{
				PointF loc = PointF.Empty;
				loc.X = Rect.Right;
				loc.Y = Rect.Top + Rect.Height / 2;
				RectangleF rect = new RectangleF(loc, SizeF.Empty);
				rect.Inflate(m_width / 2, m_width / 2);
				RectangleCorrectond(ref rect);
				return rect;
			}
		}
		/// <summary>
		/// Gets the right-bottom rectangular handle
		/// </summary>
		internal virtual RectangleF RightBottomRectanglePart
		{
			get
			{
				PointF loc = PointF.Empty;
				loc.X = Rect.Right;
				loc.Y = Rect.Bottom;
				RectangleF rect = new RectangleF(loc, SizeF.Empty);
				rect.Inflate(m_width / 2, m_width / 2);
				RectangleCorrectond(ref rect);
				return rect;
			}
		}
		/// <summary>
		/// Gets the bottom rectangular handle
		/// </summary>
		internal virtual RectangleF BottomRectanglePart
		{
			get
			{
				PointF loc = PointF.Empty;
				loc.X = Rect.Left + Rect.Width / 2;
				loc.Y = Rect.Bottom;
				RectangleF rect = new RectangleF(loc, SizeF.Empty);
				rect.Inflate(m_width / 2, m_width / 2);
				RectangleCorrectond(ref rect);
				return rect;
			}
		}
		/// <summary>
		/// Gets the left-bottom rectangular handle
		/// </summary>
		internal virtual RectangleF LeftBottomRectanglePart
		{
			get
			{
				PointF loc = PointF.Empty;
				loc.X = Rect.Left;
				loc.Y = Rect.Bottom;
				RectangleF rect = new RectangleF(loc, SizeF.Empty);
				rect.Inflate(m_width / 2, m_width / 2);
				RectangleCorrectond(ref rect);
				return rect;
			}
		}
		/// <summary>
		/// Gets the left rectangular handle
		/// </summary>
		internal virtual RectangleF LeftRectanglePart
		{
			get
			{
				PointF loc = PointF.Empty;
				loc.X = Rect.Left;
				loc.Y = Rect.Top + Rect.Height / 2;
				RectangleF rect = new RectangleF(loc, SizeF.Empty);
				rect.Inflate(m_width / 2, m_width / 2);
				RectangleCorrectond(ref rect);
				return rect;
			}
		}
		/// <summary>
		/// Gets the center rectangular handle
		/// </summary>
		internal virtual RectangleF CenterRectanglePart
		{
			get
			{
				PointF loc = PointF.Empty;
				loc.X = Rect.Left + Rect.Width / 2;
				loc.Y = Rect.Top + Rect.Height / 2;
				RectangleF rect = new RectangleF(loc, SizeF.Empty);
				// The center region is the bordered rectangle shrunk by m_width, clamped at zero,
				// plus 1 on each side. This keeps it from overlapping the edge handles when the
				// object is large enough.
				float width = Rect.Width - m_width;
				float height = Rect.Height - m_width;
				width = width > 0 ? width : 0;
				height = height > 0 ? height : 0;
				rect.Inflate(width / 2 + 1, height / 2 + 1);
				RectangleCorrectond(ref rect);
				return rect;
			}
		}
		/// <summary>
		/// Gets the rectangle for testing, whether the mouse is under the active bordered object or not
		/// </summary>
		/// <remarks>
		/// If the mouse is under this area, it is inconsequent whether the object's border is active or not
		/// </remarks>
		internal virtual RectangleF AnotherRectanglePart
		{
			get
			{
				// The full rectangle is inflated by half the handle width, so a pointer on the
				// dashed outline between handles still counts as over the object.
				RectangleF rect = m_rect;
				rect.X = rect.X;
				rect.Y = rect.Y;
				rect.Width = rect.Width;
				rect.Height = rect.Height;
				rect.Inflate(m_width / 2, m_width / 2);
				RectangleCorrectond(ref rect);
				return rect;
			}
		}
		/// <summary>
		/// Draws the bordering
		/// </summary>
		/// <param name="graphics">the <see cref="Graphics"/> to draw on</param>
		public void Draw(Graphics graphics)
		{
			Draw(graphics, false);
		}
		/// <summary>
		/// Draw the bordering parts that are within the specified rectangle 
		/// </summary>
		/// <param name="graphics">the <see cref="Graphics"/> to draw on</param>
		/// <param name="clipRect">the rectangular area to be visible</param>
		public void Draw(Graphics graphics, RectangleF clipRect)
		{
			// Skips drawing when the zoomed border area, including the handles, does not intersect
			// the clip rectangle.
			if (!RectVisible(clipRect))
				return;
			Draw(graphics, false, clipRect);
		}
		/// <summary>
		/// Draws the bordering 
		/// </summary>
		/// <param name="graphics">the <see cref="Graphics"/> to draw on</param>
		/// <param name="contour">a boolean indicating, whether to draw only the contour or the both counour and region</param>
		public virtual void Draw(Graphics graphics, bool contour)
		{
			drawBorderingPart(graphics, Rect);
			if (!contour)
			{
				drawCornerParts(graphics);
				drawCenterParts(graphics);
			}
		}
		/// <summary>
		/// Draw the bordering parts that are within the specified rectangle w.r.t. the contour
		/// </summary>
		/// <param name="graphics">the <see cref="Graphics"/> to draw on</param>
		/// <param name="contour">a boolean indicating, whether to draw only the contour or the both counour and region</param>
		/// <param name="clipRect">the rectangular area to be visible</param>
		public void Draw(Graphics graphics, bool contour, RectangleF clipRect)
		{
			// clipRect is not used beyond the visibility check that the caller has already done.
			Draw(graphics, contour);
		}
		/// <summary>
		/// Sets the cursor state according to the specified mouse location
		/// </summary>
		/// <param name="mouseLocation">the mouse location to be used in the calculation of the cursor state</param>
		public virtual void SetCursor(Point mouseLocation)
		{
			m_placement = GetPlacement(mouseLocation);
			// Stores the hit placement so a following drag resizes using the handle under the
			// pointer.
			CursorState.SetCorrectCursorState(m_placement,
				m_docPresenter.GetPagePresenter(m_page));
		}
		/// <summary>
		/// Gets the placement corresponding to the specified mouse location
		/// </summary>
		/// <param name="mouseLocation">the mouse location to be used in the calculation of the placement</param>
		public Placement GetPlacement(Point mouseLocation)
		{
			Placement placement = getPlacementAtPoint(mouseLocation);
			return placement;
		}
		/// <summary>
		/// Sets the placement of the active bordering
		/// </summary>
		/// <param name="placement">a <see cref="Placement"/> object containing the active bordering placement</param>
		internal void SetPlacement(Placement placement)
		{
			m_placement = placement;
		}
		/// <summary>
		/// Gets the location corresponding to the specified placement
		/// </summary>
		/// <param name="placement">the placement to be used in the calculation of the mouse location</param>
		internal Point GetPoint(Placement placement)
		{
			Point location = getPointAtPlacement(placement);
			return location;
		}
		private bool RectVisible(RectangleF clipRect)
		{
			// The border bounds are kept unscaled and zoomed here, because clipRect is given in
			// screen (zoomed) coordinates.
			RectangleF borderRect = GetUnScaledInvalidRectForBorder();
			float scaleRate = LogZoom;
			borderRect = UIutility.ScaleRect(borderRect, scaleRate);
			return (clipRect.IntersectsWith(borderRect));
		}
		/// <summary>
		/// Gets unscaled region of the active bordering
		/// </summary>
		public virtual RectangleF GetUnScaledInvalidRectForBorder()
		{
			RectangleF borderRect = Rect;
			float w = Width;
			// Inflated by the full handle width plus 1, more than the half-width the handles need,
			// so invalidation also covers handle edges and antialiasing.
			borderRect.Inflate(w, w);
			borderRect.Inflate(1, 1);
			return borderRect;
		}
		/// <summary>
		/// Updates the active bordering according to the border placement
		/// </summary>
		internal virtual void Update()
		{
		}
		/// <summary>
		/// Refreshes the active bordering
		/// </summary>
		internal virtual void Refresh()
		{
		}
		/// <summary>
		/// Performs main operations that need to be done when mouse is down
		/// </summary>
		/// <param name="mouseLocation">the mouse down location</param>
		internal virtual void DoActionOnMouseDown(Point mouseLocation)
		{
			m_mouseLocation = mouseLocation;
		}
		/// <summary>
		/// Performs main operations that need to be done when mouse is moved
		/// </summary>
		/// <param name="offset">a <see cref="PointF"/> object containing the offset of mouse movement</param>
		/// <param name="isShiftPressed">a boolean indicating whether VK_SHIFT key is pressed or not</param>
		internal abstract void DoActionOnMouseMove(PointF offset, bool isShiftPressed);
		/// <summary>
		/// Performs main operations that need to be done when mouse is up
		/// </summary>
		/// <param name="isDragAndDrop">a boolean indicating whether mouse dragging is performed or not</param>
		/// <param name="chainPosition">a <see cref="ChainPosition"/> object to specify commands chaining position for undo/redo</param>
		/// <param name="commandsHistory">a <see cref="CommandsHistory"/> object to which an action (command) is added</param>
		internal abstract void DoActionOnMouseUp(bool isDragAndDrop, ref ChainPosition chainPosition, CommandsHistory commandsHistory);
		/// <summary>
		/// Gets offset according to the specified mouse location
		/// </summary>
		internal PointF GetOffset(Point mouseLocation)
		{
			// Offsets are in the same coordinates as the pointer-down location. GetLocation
			// reverses this after rounding to whole pixels.
			return (mouseLocation - new Size(m_mouseLocation));
		}
		/// <summary>
		/// Gets mouse location according to the specified offset
		/// </summary>
		internal Point GetLocation(PointF offset)
		{
			return (Point.Round(offset) + new Size(m_mouseLocation));
		}
		/// <summary>
		/// Draws a region of the specified rect
		/// </summary>
		/// <param name="graphics">the <see cref="Graphics"/> to draw on</param>
		/// <param name="rect">the rectangle to be drawn</param>
		protected virtual void drawBorderingPart(Graphics graphics, RectangleF rect)
		{
			rect = UIutility.ScaleRect(rect, LogZoom);
			using (Pen pen = new Pen(PenColor))
			{
				pen.DashStyle = DashStyle.Dash;
				graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
			}
		}
		/// <summary>
		/// Draws corner handles of active bordering
		/// </summary>
		/// <param name="graphics">the <see cref="Graphics"/> to draw on</param>
		protected virtual void drawCornerParts(Graphics graphics)
		{
			List<RectangleF> rects = getCornerParts();
			Brush brush = new SolidBrush(Color.FromArgb(200, BrushColor));
			Pen pen = new Pen(PenColor);
			foreach(RectangleF rectP in rects)
			{
				RectangleF rect = rectP;
				// Only the handle's anchor point is zoomed. Deflating, scaling X and Y, then
				// reinflating keeps the handle at a fixed on-screen size whatever LogZoom is. The
				// extra -1 keeps the outline inside the hit-test square.
				rect.Inflate(-m_width / 2, -m_width / 2);
				rect.X *= LogZoom;
				rect.Y *= LogZoom;
				rect.Inflate(m_width / 2, m_width / 2);
				rect.Inflate(-1, -1);
				graphics.FillEllipse(brush, rect);
				graphics.DrawEllipse(pen, rect);
			}
			pen.Dispose();
			brush.Dispose();
		}
		/// <summary>
		/// Draws center handles of active bordering
		/// </summary>
		/// <param name="graphics">the <see cref="Graphics"/> to draw on</param>
		protected virtual void drawCenterParts(Graphics graphics)
		{
			List<RectangleF> rects = getCenterParts();
			Brush brush = new SolidBrush(Color.FromArgb(200, BrushColor));
			Pen pen = new Pen(PenColor);
			foreach(RectangleF rectP in rects)
			{
				RectangleF rect = rectP;
				rect.Inflate(-m_width / 2, -m_width / 2);
				rect.X *= LogZoom;
				rect.Y *= LogZoom;
				rect.Inflate(m_width / 2, m_width / 2);
				rect.Inflate(-1, -1);
				graphics.FillRectangle(brush, rect);
				graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
			}
			pen.Dispose();
			brush.Dispose();
		}
		/// <summary>
		/// Gets layout rectangles of corner handles of active bordering
		/// </summary>
		protected virtual List<RectangleF> getCornerParts()
		{
			List<RectangleF> list = new List<RectangleF>();
			list.Add(LeftTopRectanglePart);
			list.Add(RightBottomRectanglePart);
			list.Add(RightTopRectanglePart);
			list.Add(LeftBottomRectanglePart);
			return list;
		}
		/// <summary>
		/// Gets layout rectangles of center handles of active bordering
		/// </summary>
		protected virtual List<RectangleF> getCenterParts()
		{
			List<RectangleF> list = new List<RectangleF>();
			list.Add(TopRectanglePart);
			list.Add(BottomRectanglePart);
			list.Add(RightRectanglePart);
			list.Add(LeftRectanglePart);
			return list;
		}
		/// <summary>
		/// Gets placement of active bordering handles according to the specified mouse location
		/// </summary>
		/// <param name="mouseLocation">the <see cref="Point"/> containing current mouse coordinates</param>
		protected virtual Placement getPlacementAtPoint(Point mouseLocation)
		{
			// Order sets priority where regions overlap. Handles are tested before Center and
			// Another, so on a small object the handles win.
			if (LeftTopRectanglePart.Contains(mouseLocation))
				return Placement.LeftTop;
			if (TopRectanglePart.Contains(mouseLocation))
				return Placement.Top;
			if (RightTopRectanglePart.Contains(mouseLocation))
				return Placement.RightTop;
			if (RightRectanglePart.Contains(mouseLocation))
				return Placement.Right;
			if (RightBottomRectanglePart.Contains(mouseLocation))
				return Placement.RightBottom;
			if (BottomRectanglePart.Contains(mouseLocation))
				return Placement.Bottom;
			if (LeftBottomRectanglePart.Contains(mouseLocation))
				return Placement.LeftBottom;
			if (LeftRectanglePart.Contains(mouseLocation))
				return Placement.Left;
			if (CenterRectanglePart.Contains(mouseLocation))
				return Placement.Center;
			if (AnotherRectanglePart.Contains(mouseLocation))
				return Placement.Another;
			return Placement.NotIn;
		}
		/// <summary>
		/// Gets location according to the specified placement
		/// </summary>
		/// <param name="placement">the <see cref="Placement"/> to be translated into the appropriate mouse location</param>
		protected virtual Point getPointAtPlacement(Placement placement)
		{
			switch (placement)
			{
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
					// A point far outside any page area, used for NotIn and unknown placements.
					return new Point(-1000, -1000);
				default:
					return new Point(-1000, -1000);
			}
		}
		/// <summary>
		/// Gets mouse location of the center of the specified rectangle
		/// </summary>
		/// <param name="rect">the rectangle region to work with</param>
		protected Point getCenter(RectangleF rect)
		{
			PointF center = rect.Location + new SizeF(rect.Width / 2, rect.Height / 2);
			return Point.Round(center);
		}
		/// <summary>
		/// Computes new active bordering according to the specified placement
		/// </summary>
		/// <param name="rect">the rectangle wrt. which the new active bordering is computed</param>
		/// <param name="offset">the mouse offset to be used in the new rect computation</param>
		/// <param name="isShiftPressed">a boolean indicating whether the VK_SHIFT key is pressed or not</param>
		protected virtual RectangleF computeNewParameters(RectangleF rect, PointF offset, bool isShiftPressed)
		{
			RectangleF newRect = rect;
			// A zero offset returns the rectangle unchanged, so no snapping is applied when there
			// has been no movement.
			if (offset.Equals(Point.Empty))
				return newRect;
			// A zero width or height has no ratio to keep, so Shift resizes as without it.
			if (0 == rect.Width || 0 == rect.Height)
				isShiftPressed = false;
			// m_placement selects the handle. It must be set through SetCursor or SetPlacement
			// before a drag, otherwise NotIn falls to the default branch and the rectangle is
			// returned unchanged.
			switch (m_placement)
			{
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
				case Placement.CenterVertical:
					newRect = computeNewParametersForCenterVertical(rect, offset, isShiftPressed);
					break;
				case Placement.CenterHorizontal:
					newRect = computeNewParametersForCenterHorizontal(rect, offset, isShiftPressed);
					break;
				default:					
					break;
			}
			return newRect;
		}
		/// <summary>
		/// Computes the snap offset, taking into account the active bordered object rectangle and the mouse offset
		/// </summary>
		/// <param name="rect">the rectangular region of the actively bordered object</param>
		/// <param name="offset">a <see cref="PointF"/> object containing the mouse offset</param>
		protected void recomputeOffsetForLeft(RectangleF rect, ref PointF offset)
		{
			// Snapping converts the offset back to an absolute pointer location, moves the left
			// edge onto the grid, and converts back to an offset. The result is that the edge
			// lands on a grid line, not that the pointer moves by whole steps.
			if (m_grid != null && m_grid.IsSnaped)
			{
				Point locPnt = GetLocation(offset);
				// x is the distance from the pointer-down location to the left edge. So locPnt.X +
				// x is where the edge would be after the move, and xx - x turns the snapped edge
				// back into a pointer location.
				int x = (int)(rect.Left) - m_mouseLocation.X;
				int xx = getTimeTwoPowerInScale((locPnt.X + x), m_grid.StepHorizontal);
				// For a positive offset the edge is pushed one more step to the right after
				// rounding. Example with step 10, edge at 40 and pointer moved +7: the edge would
				// sit at 47, rounds to 50, then becomes 60.
				if (offset.X > 0)
					xx += m_grid.StepHorizontal;
				Point loc = new Point(xx - x, locPnt.Y);
				offset = GetOffset(loc);
			}	
		}
		/// <summary>
		/// Computes the snap offset, taking into account the active bordered object rectangle and the mouse offset
		/// </summary>
		/// <param name="rect">the rectangular region of the actively bordered object</param>
		/// <param name="offset">a <see cref="PointF"/> object containing the mouse offset</param>
		protected void recomputeOffsetForRight(RectangleF rect, ref PointF offset)
		{
			// Same scheme as the left edge, applied to the right edge at rect.Right.
			if (m_grid != null && m_grid.IsSnaped)
			{
				Point locPnt = GetLocation(offset);
				int x = (int)(rect.Right) - m_mouseLocation.X;
				int xx = getTimeTwoPowerInScale((locPnt.X + x), m_grid.StepHorizontal);
				if (offset.X > 0)
					xx += m_grid.StepHorizontal;
				Point loc = new Point(xx - x, locPnt.Y);
				offset = GetOffset(loc);
			}	
		}
		/// <summary>
		/// Computes the snap offset, taking into account the active bordered object rectangle and the mouse offset
		/// </summary>
		/// <param name="rect">the rectangular region of the actively bordered object</param>
		/// <param name="offset">a <see cref="PointF"/> object containing the mouse offset</param>
		protected void recomputeOffsetForTop(RectangleF rect, ref PointF offset)
		{
			// Same scheme vertically, using the top edge and StepVertical. Only Y is replaced; X
			// keeps the rounded pointer X.
			if (m_grid != null && m_grid.IsSnaped)
			{
				Point locPnt = GetLocation(offset);
				int y = (int)(rect.Top) - m_mouseLocation.Y;
				int yy = getTimeTwoPowerInScale((locPnt.Y + y), m_grid.StepVertical);
				if (offset.Y > 0)
					yy += m_grid.StepVertical;
				Point loc = new Point(locPnt.X, yy - y);
				offset = GetOffset(loc);
			}	
		}
		/// <summary>
		/// Computes the snap offset, taking into account the active bordered object rectangle and the mouse offset
		/// </summary>
		/// <param name="rect">the rectangular region of the actively bordered object</param>
		/// <param name="offset">a <see cref="PointF"/> object containing the mouse offset</param>
		protected void recomputeOffsetForBottom(RectangleF rect, ref PointF offset)
		{
			// Same scheme vertically for the bottom edge.
			if (m_grid != null && m_grid.IsSnaped)
			{
				Point locPnt = GetLocation(offset);
				int y = (int)(rect.Bottom) - m_mouseLocation.Y;
				int yy = getTimeTwoPowerInScale((locPnt.Y + y), m_grid.StepVertical);
				if (offset.Y > 0)
					yy += m_grid.StepVertical;
				Point loc = new Point(locPnt.X, yy - y);
				offset = GetOffset(loc);
			}	
		}
		/// <summary>
		/// Computes a new rectangle for the active bordering according to the mouse offset
		/// </summary>
		/// <param name="rect">a <see cref="RectangleF"/> object wrt which the computation is performed</param>
		/// <param name="offset">a <see cref="PointF"/> object containing the mouse offset</param>
		/// <param name="isShiftPressed">a boolean indicating whether the VK_SHIFT key is pressed</param>
		protected virtual RectangleF computeNewParametersForTop(RectangleF rect, PointF offset, bool isShiftPressed)
		{
			recomputeOffsetForTop(rect, ref offset);
			PointF loc = rect.Location;
			SizeF size = rect.Size;
			// The proportional resize only runs when snapping is off. With a snapping grid, Shift
			// has no effect on this handle.
			if (isShiftPressed)
			{
				if (m_grid == null || (m_grid != null && !m_grid.IsSnaped))
				{
					// relation is width / height; computeNewParameters turns Shift off for a zero side.
					float relation = rect.Size.Width / rect.Size.Height;
					recomputeOffset(ref offset, false, relation);
					// The width change is split half to each side so the top-edge drag stays
					// centered horizontally. Example: an offset.Y of -10 with relation 2 gives
					// offset.X -20, so the width grows by 20 and X moves left by 10.
					loc.X += offset.X / 2;
					size.Width -= offset.X;
				}
			}
			loc.Y += offset.Y;
			size.Height -= offset.Y;
			RectangleF newRect = new RectangleF(loc, size);
			// A drag past the opposite edge produces a negative size. It is normalised so the
			// returned rectangle always has a non-negative width and height.
			SizeParam sizeParam = whichSizeParamIsNegative(newRect.Size);
			if (sizeParam != SizeParam.None)
				correctRectIfNegative(ref newRect);			
			return newRect;
		}
		/// <summary>
		/// Computes a new rectangle for the active bordering according to the mouse offset
		/// </summary>
		/// <param name="rect">a <see cref="RectangleF"/> object wrt which the computation is performed</param>
		/// <param name="offset">a <see cref="PointF"/> object containing the mouse offset</param>
		/// <param name="isShiftPressed">a boolean indicating whether the VK_SHIFT key is pressed</param>
		protected virtual RectangleF computeNewParametersForBottom(RectangleF rect, PointF offset, bool isShiftPressed)
		{
			recomputeOffsetForBottom(rect, ref offset);
			PointF loc = rect.Location;
			SizeF size = rect.Size;
			if (isShiftPressed)
			{
				if (m_grid == null || (m_grid != null && !m_grid.IsSnaped))
				{
					float relation = rect.Size.Width / rect.Size.Height;
					recomputeOffset(ref offset, false, relation);
					// For the bottom edge the sign is reversed: a downward offset grows the height
					// and the width, and X moves left by half the growth.
					loc.X -= offset.X / 2;
					size.Width += offset.X;
				}
			}
			size.Height += offset.Y;
			RectangleF newRect = new RectangleF(loc, size);
			SizeParam sizeParam = whichSizeParamIsNegative(newRect.Size);
			if (sizeParam != SizeParam.None)
				correctRectIfNegative(ref newRect);
			return newRect;
		}
		/// <summary>
		/// Computes a new rectangle for the active bordering according to the mouse offset
		/// </summary>
		/// <param name="rect">a <see cref="RectangleF"/> object wrt which the computation is performed</param>
		/// <param name="offset">a <see cref="PointF"/> object containing the mouse offset</param>
		/// <param name="isShiftPressed">a boolean indicating whether the VK_SHIFT key is pressed</param>
		protected virtual RectangleF computeNewParametersForRight(RectangleF rect, PointF offset, bool isShiftPressed)
		{
			recomputeOffsetForRight(rect, ref offset);
			PointF loc = rect.Location;
			SizeF size = rect.Size;
			if (isShiftPressed)
			{
				if (m_grid == null || (m_grid != null && !m_grid.IsSnaped))
				{
					float relation = rect.Size.Width / rect.Size.Height;
					recomputeOffset(ref offset, true, relation);
					// Right and left edges derive Y from X (isWidthDir true) and split the height
					// change evenly above and below.
					loc.Y -= offset.Y / 2;
					size.Height += offset.Y;
				}
			}
			size.Width += offset.X;
			RectangleF newRect = new RectangleF(loc, size);
			SizeParam sizeParam = whichSizeParamIsNegative(newRect.Size);
			if (sizeParam != SizeParam.None)
				correctRectIfNegative(ref newRect);
			return newRect;
		}
		/// <summary>
		/// Computes a new rectangle for the active bordering according to the mouse offset
		/// </summary>
		/// <param name="rect">a <see cref="RectangleF"/> object wrt which the computation is performed</param>
		/// <param name="offset">a <see cref="PointF"/> object containing the mouse offset</param>
		/// <param name="isShiftPressed">a boolean indicating whether the VK_SHIFT key is pressed</param>
		protected virtual RectangleF computeNewParametersForLeft(RectangleF rect, PointF offset, bool isShiftPressed)
		{
			recomputeOffsetForLeft(rect, ref offset);
			PointF loc = rect.Location;
			SizeF size = rect.Size;
			if (isShiftPressed)
			{
				if (m_grid == null || (m_grid != null && !m_grid.IsSnaped))
				{
					float relation = rect.Size.Width / rect.Size.Height;
					recomputeOffset(ref offset, true, relation);
					loc.Y += offset.Y / 2;
					size.Height -= offset.Y;
				}
			}
			loc.X += offset.X;
			size.Width -= offset.X;
			RectangleF newRect = new RectangleF(loc, size);
			SizeParam sizeParam = whichSizeParamIsNegative(newRect.Size);
			if (sizeParam != SizeParam.None)
				correctRectIfNegative(ref newRect);
			return newRect;
		}
		/// <summary>
		/// Computes a new rectangle for the active bordering according to the mouse offset
		/// </summary>
		/// <param name="rect">a <see cref="RectangleF"/> object wrt which the computation is performed</param>
		/// <param name="offset">a <see cref="PointF"/> object containing the mouse offset</param>
		/// <param name="isShiftPressed">a boolean indicating whether the VK_SHIFT key is pressed</param>
		protected RectangleF computeNewParametersForCenter(RectangleF rect, PointF offset, bool isShiftPressed)
		{
			PointF loc = rect.Location;
			SizeF size = rect.Size;
			loc += new SizeF(offset.X, offset.Y);
			// Moving snaps the new top-left corner directly to the grid in both axes. The offset
			// is not snapped first as it is for edge drags.
			if (m_grid != null && m_grid.IsSnaped)
			{
				Point point = Point.Round(loc);
				int x = getTimeTwoPowerInScale(point.X, m_grid.StepHorizontal);
				int y = getTimeTwoPowerInScale(point.Y, m_grid.StepVertical);
				loc = new PointF(x, y);
			}
			RectangleF newRect = new RectangleF(loc, size);
			SizeParam sizeParam = whichSizeParamIsNegative(newRect.Size);
			if (sizeParam != SizeParam.None)
				correctRectIfNegative(ref newRect);
			return newRect;
		}
		/// <summary>
		/// Computes a new rectangle for the active bordering according to the mouse offset
		/// </summary>
		/// <param name="rect">a <see cref="RectangleF"/> object wrt which the computation is performed</param>
		/// <param name="offset">a <see cref="PointF"/> object containing the mouse offset</param>
		/// <param name="isShiftPressed">a boolean indicating whether the VK_SHIFT key is pressed</param>
		protected RectangleF computeNewParametersForAnother(RectangleF rect, PointF offset, bool isShiftPressed)
		{
			return computeNewParametersForCenter(rect, offset, isShiftPressed);
		}
		/// <summary>
		/// Computes a new rectangle for the active bordering according to the mouse offset
		/// </summary>
		/// <param name="rect">a <see cref="RectangleF"/> object wrt which the computation is performed</param>
		/// <param name="offset">a <see cref="PointF"/> object containing the mouse offset</param>
		/// <param name="isShiftPressed">a boolean indicating whether the VK_SHIFT key is pressed</param>
		protected virtual RectangleF computeNewParametersForCenterVertical(RectangleF rect, PointF offset, bool isShiftPressed)
		{
			return computeNewParametersForCenter(rect, offset, isShiftPressed);
		}
		/// <summary>
		/// Computes a new rectangle for the active bordering according to the mouse offset
		/// </summary>
		/// <param name="rect">a <see cref="RectangleF"/> object wrt which the computation is performed</param>
		/// <param name="offset">a <see cref="PointF"/> object containing the mouse offset</param>
		/// <param name="isShiftPressed">a boolean indicating whether the VK_SHIFT key is pressed</param>
		protected virtual RectangleF computeNewParametersForCenterHorizontal(RectangleF rect, PointF offset, bool isShiftPressed)
		{
			return computeNewParametersForCenter(rect, offset, isShiftPressed);
		}
		/// <summary>
		/// Computes a new rectangle for the active bordering according to the mouse offset
		/// </summary>
		/// <param name="rect">a <see cref="RectangleF"/> object wrt which the computation is performed</param>
		/// <param name="offset">a <see cref="PointF"/> object containing the mouse offset</param>
		/// <param name="isShiftPressed">a boolean indicating whether the VK_SHIFT key is pressed</param>
		protected virtual RectangleF computeNewParametersForLeftTop(RectangleF rect, PointF offset, bool isShiftPressed)
		{
            recomputeOffsetForLeft(rect, ref offset);

            recomputeOffsetForTop(rect, ref offset);

            PointF loc = rect.Location;
            SizeF size = rect.Size;
            if (isShiftPressed)
            {
                if (m_grid == null || (m_grid != null && !m_grid.IsSnaped))
                {
                    // The left-top handle is anchored at the lower-right corner. The Shift math
                    // measures the pointer relative to that fixed corner.
                    PointF ptLowerRight = rect.Location + rect.Size;
                    PointF ptUpperLeft = rect.Location;
                    // Chooses which axis drives the aspect-ratio correction from where the pointer
                    // sits relative to the anchor corner's diagonal.
                    bool rightAbove = isRightAboveDiagonal(ptLowerRight, rect.Size, offset);
                    float relation = rect.Size.Width / rect.Size.Height;
                    recomputeOffset(ref offset, rightAbove, relation);
                    // When the pointer has crossed into the quadrant opposite the anchor, the
                    // driven component is mirrored across the anchor so the rectangle keeps its
                    // ratio while flipping.
                    if (!isPointAboveDiagonal(ptLowerRight, offset))
                        recomputeOffset(ref offset, rightAbove, ptLowerRight, ptUpperLeft);
                }
            }
            // The left-top handle moves the location by the full offset and shrinks the size by
            // the same amount, so the lower-right corner stays fixed.
            loc += new SizeF(offset.X, offset.Y);
            size += new SizeF(-offset.X, -offset.Y);
			RectangleF newRect = new RectangleF(loc, size);
			SizeParam sizeParam = whichSizeParamIsNegative(newRect.Size);
			if (sizeParam != SizeParam.None)
				correctRectIfNegative(ref newRect);
			return newRect;
		}
		/// <summary>
		/// Computes a new rectangle for the active bordering according to the mouse offset
		/// </summary>
		/// <param name="rect">a <see cref="RectangleF"/> object wrt which the computation is performed</param>
		/// <param name="offset">a <see cref="PointF"/> object containing the mouse offset</param>
		/// <param name="isShiftPressed">a boolean indicating whether the VK_SHIFT key is pressed</param>
		protected virtual RectangleF computeNewParametersForRightBottom(RectangleF rect, PointF offset, bool isShiftPressed)
		{
			recomputeOffsetForRight(rect, ref offset);
			recomputeOffsetForBottom(rect, ref offset);

			PointF loc = rect.Location;
            SizeF size = rect.Size;
            if (isShiftPressed)
            {
                if (m_grid == null || (m_grid != null && !m_grid.IsSnaped))
                {
                    // The right-bottom handle is anchored at the top-left corner. Only the size
                    // changes, never the location.
                    PointF ptUpperLeft = rect.Location;
                    PointF ptLowerRight = rect.Location + rect.Size;
                    bool rightAbove = isRightAboveDiagonal(ptUpperLeft, rect.Size, offset);
                    float relation = rect.Size.Width / rect.Size.Height;
                    recomputeOffset(ref offset, rightAbove, relation);
                    if (!isPointAboveDiagonal(ptUpperLeft, offset))
                        recomputeOffset(ref offset, rightAbove, ptUpperLeft, ptLowerRight);
                }
            }
			size += new SizeF(offset.X, offset.Y);
			RectangleF newRect = new RectangleF(loc, size);
			SizeParam sizeParam = whichSizeParamIsNegative(newRect.Size);
			if (sizeParam != SizeParam.None)
				correctRectIfNegative(ref newRect);
			return newRect;
		}
		/// <summary>
		/// Computes a new rectangle for the active bordering according to the mouse offset
		/// </summary>
		/// <param name="rect">a <see cref="RectangleF"/> object wrt which the computation is performed</param>
		/// <param name="offset">a <see cref="PointF"/> object containing the mouse offset</param>
		/// <param name="isShiftPressed">a boolean indicating whether the VK_SHIFT key is pressed</param>
		protected virtual RectangleF computeNewParametersForRightTop(RectangleF rect, PointF offset, bool isShiftPressed)
		{
            recomputeOffsetForRight(rect, ref offset);
            recomputeOffsetForTop(rect, ref offset);

            PointF loc = rect.Location;
            SizeF size = rect.Size;
            if (isShiftPressed)
            {
                if (m_grid == null || (m_grid != null && !m_grid.IsSnaped))
                {
                    // Despite their names, these points are the lower-left (anchor) and
                    // upper-right corners for the right-top handle.
                    PointF ptUpperLeft = rect.Location + new SizeF(0, rect.Size.Height);
                    PointF ptLowerRight = rect.Location + new SizeF(rect.Size.Width, 0);
                    bool rightAbove = isRightAboveDiagonal(ptUpperLeft, rect.Size, offset);
                    float relation = rect.Size.Width / rect.Size.Height;
                    recomputeOffset(ref offset, rightAbove, relation);
                    // Right-top grows width with +X but height with -Y, so after the ratio step
                    // one component is negated to match that direction.
                    if (rightAbove)
                        offset.Y *= -1;
                    else
                        offset.X *= -1;
                    if (isPointAboveDiagonal(ptUpperLeft, offset))
                        recomputeOffset(ref offset, rightAbove, ptUpperLeft, ptLowerRight);
                }
            }

			// Only Y moves for the right-top handle. Width grows by offset.X and height by
			// -offset.Y, which keeps the lower-left corner fixed.
			loc += new SizeF(0, offset.Y);
			size += new SizeF(offset.X, -offset.Y);
			RectangleF newRect = new RectangleF(loc, size);
			SizeParam sizeParam = whichSizeParamIsNegative(newRect.Size);
			if (sizeParam != SizeParam.None)
				correctRectIfNegative(ref newRect);
			return newRect;
		}
		/// <summary>
		/// Computes a new rectangle for the active bordering according to the mouse offset
		/// </summary>
		/// <param name="rect">a <see cref="RectangleF"/> object wrt which the computation is performed</param>
		/// <param name="offset">a <see cref="PointF"/> object containing the mouse offset</param>
		/// <param name="isShiftPressed">a boolean indicating whether the VK_SHIFT key is pressed</param>
		protected virtual RectangleF computeNewParametersForLeftBottom(RectangleF rect, PointF offset, bool isShiftPressed)
		{
            
			recomputeOffsetForLeft(rect, ref offset);
			recomputeOffsetForBottom(rect, ref offset);
			PointF loc = rect.Location;
            SizeF size = rect.Size;
            if (isShiftPressed)
            {
                if (m_grid == null || (m_grid != null && !m_grid.IsSnaped))
                {
                    // For the left-bottom handle, the upper-right corner is the anchor passed to
                    // the diagonal tests.
                    PointF ptUpperRight = rect.Location + new SizeF(rect.Size.Width, 0);
                    PointF ptLowerLeft = rect.Location + new SizeF(0, rect.Size.Height);
                    bool rightAbove = isRightAboveDiagonal(ptUpperRight, rect.Size, offset);
                    float relation = rect.Size.Width / rect.Size.Height;
                    recomputeOffset(ref offset, rightAbove, relation);
                    if (rightAbove)
                        offset.Y *= -1;
                    else
                        offset.X *= -1;
                    if (isPointAboveDiagonal(ptUpperRight, offset))
                        recomputeOffset(ref offset, rightAbove, ptUpperRight, ptLowerLeft);
                }
            }
			// Only X moves. Width shrinks by offset.X and height grows by offset.Y, which keeps
			// the upper-right corner fixed.
			loc += new SizeF(offset.X, 0);
			size += new SizeF(-offset.X, offset.Y);
			RectangleF newRect = new RectangleF(loc, size);
			SizeParam sizeParam = whichSizeParamIsNegative(newRect.Size);
			if (sizeParam != SizeParam.None)
				correctRectIfNegative(ref newRect);
			return newRect;
		}
		/// <summary>
		/// Rounds value to the nearest multiple of step, away from zero on ties and above. With
		/// step 10: 14 gives 10, 15 gives 20, -14 gives -10, -16 gives -20. The ".NET % operator
		/// keeps the sign of value", so the rounding is symmetric around zero. A step of zero
		/// throws DivideByZeroException.
		/// </summary>
		private int getTimeTwoPowerInScale(int value, int step)
		{
			int corrVal = value;
			int modulo = value % step;
			// step / 2 is integer division, so with an odd step such as 5 the threshold is 2 and a
			// remainder of 2 rounds up (12 gives 15).
			if (Math.Abs(modulo) < step / 2)
				corrVal -= modulo;
			else
				corrVal += Math.Sign(modulo)*(step - Math.Abs(modulo));
			return corrVal;
		}
		/// <summary>
		/// Tests the current pointer, which is the mouse-down location plus the offset, against
		/// both diagonals through pt1 with slope size.Height / size.Width. It returns true only
		/// inside the wedge that opens left or right of pt1, where width should drive the ratio.
		/// </summary>
		private bool isRightAboveDiagonal(PointF pt1, SizeF size, PointF offset)
		{
			PointF offsetLoc = offset + new SizeF(m_mouseLocation);
			float x1 = (offsetLoc.Y - pt1.Y) * size.Width;
			float x2 = (offsetLoc.X - pt1.X) * size.Height;
			bool c1 = false;
			bool c2 = false;
			if (offsetLoc.X - pt1.X >= 0)
			{
				c1 = x1 <= x2;
				c2 = x1 >= -x2;
			}
			else
			{
				c1 = x1 >= x2;
				c2 = x1 <= -x2;
			}
			if (c1)
				return c2;
			else
				return false;
		}
		/// <summary>
		/// True when the pointer lies in the quadrant up-left or down-right of pt1 in screen terms,
		/// meaning the deltas from pt1 have the same sign. It is false on either axis through pt1.
		/// </summary>
		private bool isPointAboveDiagonal(PointF pt1, PointF offset)
		{
			PointF offsetLoc = offset + new SizeF(m_mouseLocation);
			bool uppper = (offsetLoc.X - pt1.X) * (offsetLoc.Y - pt1.Y) > 0;
			return uppper;
		}
		/// <summary>
		/// isWidthDir true derives Y from X; false derives X from Y. relation is width / height.
		/// </summary>
		private void recomputeOffset(ref PointF offset, bool isWidthDir, float relation)
		{
			if (isWidthDir)
				offset.Y = offset.X / relation;
			else
				offset.X = offset.Y * relation;
		}
		/// <summary>
		/// Mirrors the driven component around twice the distance between the two corner points on
		/// that axis.
		/// </summary>
		private void recomputeOffset(ref PointF offset, bool isWidthDir, PointF pt1, PointF pt4)
		{
			if (isWidthDir)
				offset.Y = 2*(pt1.Y - pt4.Y) - offset.Y;
			else
				offset.X = 2*(pt1.X - pt4.X) - offset.X;
		}
		private SizeParam whichSizeParamIsNegative(SizeF newSize)
		{
			SizeParam sizeParam = SizeParam.None;
			// When both sides are negative, the result is Both. Otherwise Height wins over Width,
			// but callers only compare against None.
			if (newSize.Width < 0 && newSize.Height < 0)
				sizeParam = SizeParam.Both;
			else
			{
				if (newSize.Width < 0)
					sizeParam = SizeParam.Width;
				if (newSize.Height < 0)
					sizeParam = SizeParam.Height;
			}
			return sizeParam;
		}
		/// <summary>
		/// Flips a negative extent by moving the origin back by that amount. Example: X 50 with
		/// width -20 becomes X 30 with width 20.
		/// </summary>
		private void correctRectIfNegative(ref RectangleF newRect)
		{
			PointF loc = newRect.Location;
			SizeF size = newRect.Size;
			if (size.Width < 0)
			{
				loc.X += size.Width;
				size.Width *= -1;
			}
			if (size.Height < 0)
			{
				loc.Y += size.Height;
				size.Height *= -1;
			}
			newRect.Location = loc;
			newRect.Size = size;
		}
		/// <summary>
		/// A zero-sized rectangle would never report Contains as true. A zero width or height is
		/// widened to 2 units so hit tests still work.
		/// </summary>
		private void RectangleCorrectond(ref RectangleF rect)
		{
			SizeF size = rect.Size;
			if (size.Width == 0)
				rect.Inflate(1, 0);
			if (rect.Size.Height == 0)
				rect.Inflate(0, 1);
		}
		/// <summary>
		/// The editing mode
		/// </summary>
		protected Mode m_mode;
		/// <summary>
		/// The grid for a snapping of the active bordering while its handles are being moved
		/// </summary>
		protected Grid m_grid;

		/// <summary>
		/// The document presenter containing (having access to) the document and providing interactions between the UI and the document model 
		/// </summary>
		protected DocumentPresenter m_docPresenter;
		/// <summary>
		/// The bordered page
		/// </summary>
		protected PageBase m_page;

		/// <summary>
		/// The color of the bordering
		/// </summary>
		protected Color m_penColor = Color.Black;
		/// <summary>
		/// The color of the bordering command handles
		/// </summary>
		protected Color m_brushColor = Color.White;

		/// <summary>
		/// The bordered rectangle
		/// </summary>
		protected RectangleF m_rect = RectangleF.Empty;
		/// <summary>
		/// The mouse placement corresponding to the active bordering
		/// </summary>
		protected Placement m_placement = Placement.NotIn;
		/// <summary>
		/// The last mouse down location
		/// </summary>
		protected Point m_mouseLocation = Point.Empty;
		/// <summary>
		/// A boolean indicating whether update (refresh) to current commands state are allowed
		/// </summary>
		protected bool m_allowUpdatingCommand = true;
	}
}
