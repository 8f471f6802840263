/*
 * Turns a table UI element into a mouse-driven frame that either moves and resizes the whole table
 * or drags one inner column or row divider. On mouse down the element's bordering rectangle is
 * saved and, when a divider was hit, its start offset and allowed range are captured too. Mouse
 * move either draws a dashed preview line for the divider or applies and draws the new outer
 * rectangle. Mouse up either resizes the two cells next to the divider through a cells-size
 * command, or passes control to the base class to commit or revert the frame change. A change in
 * the table's structure clears the divider selection.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using PDFDocumentComponents;

namespace PDFMaker
{
	/// <summary>
	/// Сообщает расчитанную границу таблицы
	/// </summary>
	internal class TableBorder : MoveResizeActiveBorderBase
	{
		/// <summary>
		/// Index of the divider being dragged: divider i lies between column (or row) i-1 and i. It
		/// is set by getPlacementAtPoint and reset to zero when the structure changes.
		/// </summary>
		private int m_index = 0;
		/// <summary>
		/// Divider offset from the table's origin when the drag started. m_endPos holds the current
		/// dragged offset, clamped to the range m_minPos..m_maxPos. savePositions fills all four,
		/// and only for the two center placements.
		/// </summary>
		private float m_startPos = 0;
		private float m_endPos = 0;
		private float m_minPos = 0;
		private float m_maxPos = 0;

		/// <summary>
		/// Command for divider drags. saveCommand recreates it next to the base bordering-rect
		/// command, so each finished drag starts with a new one.
		/// </summary>
		private CellsSizesChangedCommand m_cellsSizesChangedCommand;
		
		internal TableBorder(UIElement element)
			: base(element)
		{
			// Only single tables are accepted, because every later cast to SingleTable depends on
			// it.
			if (!(element.Body is SingleTable)) throw new ArgumentException("not valid type");

			SingleTable singleTable = (element.Body) as SingleTable;
			// A structure change would leave a stored divider index pointing at the wrong column
			// or row, so the handler clears it.
			singleTable.TableStructureChanged += table_TableStructureChanged;
		}

		/// <summary>
		/// Each handle rectangle is moved outward by half the border width from its base position.
		/// For example, with m_width 6 the left-top handle moves 3 units left and 3 units up.
		/// </summary>
		internal override RectangleF LeftTopRectanglePart
		{
			get
			{
				RectangleF r1 = base.LeftTopRectanglePart;
				r1.Location -= new SizeF(m_width / 2, m_width / 2);
				return r1;
			}
		}

		internal override RectangleF TopRectanglePart
		{
			get
			{
				RectangleF r1 = base.TopRectanglePart;
				r1.Location -= new SizeF(0, m_width / 2);
				return r1;
			}
		}

		internal override RectangleF RightTopRectanglePart
		{
			get
			{
				RectangleF r1 = base.RightTopRectanglePart;
				// Subtracting a negative width moves the handle to the right, so right-side
				// handles also move outward.
				r1.Location -= new SizeF(-m_width / 2, m_width / 2);
				return r1;
			}
		}

		internal override RectangleF RightRectanglePart
		{
			get
			{
				RectangleF r1 = base.RightRectanglePart;
				r1.Location -= new SizeF(-m_width / 2, 0);
				return r1;
			}
		}

		internal override RectangleF RightBottomRectanglePart
		{
			get
			{
				RectangleF r1 = base.RightBottomRectanglePart;
				r1.Location -= new SizeF(-m_width / 2, -m_width / 2);
				return r1;
			}
		}

		internal override RectangleF BottomRectanglePart
		{
			get
			{
				RectangleF r1 = base.BottomRectanglePart;
				r1.Location -= new SizeF(0, -m_width / 2);
				return r1;
			}
		}

		internal override RectangleF LeftBottomRectanglePart
		{
			get
			{
				RectangleF r1 = base.LeftBottomRectanglePart;
				r1.Location -= new SizeF(m_width / 2, -m_width / 2);
				return r1;
			}
		}

		internal override RectangleF LeftRectanglePart
		{
			get
			{
				RectangleF r1 = base.LeftRectanglePart;
				r1.Location -= new SizeF(m_width / 2, 0);
				return r1;
			}
		}

		/// <summary>
		/// The center part is the bare table rectangle, so presses inside it reach the divider
		/// search in getPlacementAtPoint.
		/// </summary>
		internal override RectangleF CenterRectanglePart
		{
			get
			{
				RectangleF r1 = m_rect;
				return r1;
			}
		}

		/// <summary>
		/// The table rectangle grows by the full border width on every side. For example, 100x50
		/// with m_width 6 becomes 112x62.
		/// </summary>
		internal override RectangleF AnotherRectanglePart
		{
			get
			{
				RectangleF r1 = m_rect;
				r1.Inflate(m_width, m_width);

				return r1;
			}
		}

		internal override void DoActionOnMouseDown(Point mouseLocation)
		{
			base.DoActionOnMouseDown(mouseLocation);
			// Saving again after the base press handler also runs savePositions with the placement
			// just chosen. This captures the divider's start offset and range before the first
			// move.
			saveElementsRect();
			computeRect();
		}

		internal override void DoActionOnMouseMove(PointF offset, bool isShiftPressed, System.Drawing.Graphics graphics)
		{
			// The offset is always applied to the rectangle saved at mouse down, so each move is
			// measured from the start of the drag. The returned rectangle is used only for frame
			// drags.
			RectangleF newRect = computeNewParameters(m_elementRect, offset, isShiftPressed);

			if (Placement.CenterVertical == m_placement || Placement.CenterHorizontal == m_placement)
			{
				// A divider drag changes nothing in the table until mouse up; during the drag it
				// only draws the preview line.
				drawLine(graphics);
			}
			else
			{
				// The element is resized live while dragging. On a drag-and-drop mouse up, the
				// base handler restores it with revertElementsRect.
				setNewRect(newRect);
				drawRect(graphics, newRect);
			}
		}

		internal override void DoActionOnMouseUp(bool isDragAndDrop, ref ChainPosition chainPosition)
		{
			// Divider drags skip the base handler, so they neither revert on drag-and-drop nor run
			// its mode logic.
			if (Placement.CenterVertical == m_placement || Placement.CenterHorizontal == m_placement)
			{
				setNewLine();
				m_cellsSizesChangedCommand.Execute();

				// When the command executes, the caller's chain position is attached to the
				// history's current command and the ref is cleared, so it is not used twice.
				if (m_cellsSizesChangedCommand.Executed)
				{
					SetChainPosition(chainPosition);
					chainPosition = ChainPosition.Empty;
				}

				// The executed command is not reused. A new command, saved rectangle and divider
				// positions prepare the next drag.
				saveCommand();
				saveElementsRect();
				computeRect();
			}
			else
			{
				base.DoActionOnMouseUp(isDragAndDrop, ref chainPosition);
			}
		}

		/// <summary>
		/// Moves a divider by shifting size between its two neighbours, which keeps the table's
		/// total size. For example, dragging divider 2 from 80 to 90 when columns 1 and 2 are 40
		/// and 30 gives 50 and 20. If either result would be zero or less, nothing changes.
		/// </summary>
		protected void setNewLine()
		{
			switch (m_placement)
			{
				case Placement.CenterVertical:
					SingleTable singleTable = (m_element.Body) as SingleTable;
					float deltaColumnsWidth = m_endPos - m_startPos;

					float curColumnWidth = singleTable.GetColumnWidth(m_index - 1);
					curColumnWidth += deltaColumnsWidth;

					float nextColumnWidth = singleTable.GetColumnWidth(m_index);
					nextColumnWidth -= deltaColumnsWidth;

					if (0 < curColumnWidth && 0 < nextColumnWidth)
						singleTable.SetPairColumnsWidth(m_index - 1, m_index, curColumnWidth, nextColumnWidth);

					break;

				// The same width transfer as for columns, applied to the heights of rows m_index-1
				// and m_index.
				case Placement.CenterHorizontal:
					singleTable = (m_element.Body) as SingleTable;
					float deltaRowsHeight = m_endPos - m_startPos;

					float curRowHeight = singleTable.GetRowHeight(m_index - 1);
					curRowHeight += deltaRowsHeight;

					float nextRowHeight = singleTable.GetRowHeight(m_index);
					nextRowHeight -= deltaRowsHeight;

					if (0 < curRowHeight && 0 < nextRowHeight)
						singleTable.SetPairRowsHeight(m_index - 1, m_index, curRowHeight, nextRowHeight);

					break;
			}
		}

		/// <summary>
		/// Applies the requested rectangle and then reads the bordering rectangle again, since the
		/// result can differ from the request. The edge opposite the dragged one is then moved back
		/// to its old position.
		/// </summary>
		protected void setNewRect(RectangleF newRect)
		{
			RectangleF oldRect = m_element.BorderingRect();

			m_element.Location = newRect.Location;
			m_element.Body.Size = newRect.Size;

			newRect = m_element.BorderingRect();
			float y, x;

			switch (m_placement)
			{
				case Placement.Top:
					if (oldRect.Bottom != newRect.Bottom)
					{
						// For example, dragging the top edge with the old bottom at 200 and the
						// new bottom at 205 lowers y by 5, so the bottom returns to 200.
						y = newRect.Location.Y - (newRect.Bottom - oldRect.Bottom);
						m_element.Location = new PointF(m_element.Location.X, y);
					}
					break;

				case Placement.Bottom:
					if (oldRect.Top != newRect.Top)
					{
						y = newRect.Location.Y - (newRect.Top - oldRect.Top);
						m_element.Location = new PointF(m_element.Location.X, y);
					}
					break;

				case Placement.Left:
					if (oldRect.Right != newRect.Right)
					{
						x = newRect.Location.X - (newRect.Right - oldRect.Right);
						m_element.Location = new PointF(x, m_element.Location.Y);
					}
					break;

				case Placement.Right:
					if (oldRect.Left != newRect.Left)
					{
						x = newRect.Location.X - (newRect.Left - oldRect.Left);
						m_element.Location = new PointF(x, m_element.Location.Y);
					}
					break;

				case Placement.LeftTop:
					if (oldRect.Right != newRect.Right)
					{
						x = newRect.Location.X - (newRect.Right - oldRect.Right);
						m_element.Location = new PointF(x, m_element.Location.Y);
					}
					if (oldRect.Bottom != newRect.Bottom)
					{
						y = newRect.Location.Y - (newRect.Bottom - oldRect.Bottom);
						m_element.Location = new PointF(m_element.Location.X, y);
					}
					break;

				case Placement.RightBottom:
					if (oldRect.Left != newRect.Left)
					{
						x = newRect.Location.X - (newRect.Left - oldRect.Left);
						m_element.Location = new PointF(x, m_element.Location.Y);
					}
					if (oldRect.Top != newRect.Top)
					{
						y = newRect.Location.Y - (newRect.Top - oldRect.Top);
						m_element.Location = new PointF(m_element.Location.X, y);
					}
					break;

				case Placement.RightTop:
					if (oldRect.Left != newRect.Left)
					{
						x = newRect.Location.X - (newRect.Left - oldRect.Left);
						m_element.Location = new PointF(x, m_element.Location.Y);
					}
					if (oldRect.Bottom != newRect.Bottom)
					{
						y = newRect.Location.Y - (newRect.Bottom - oldRect.Bottom);
						m_element.Location = new PointF(m_element.Location.X, y);
					}
					break;

				case Placement.LeftBottom:
					if (oldRect.Right != newRect.Right)
					{
						x = newRect.Location.X - (newRect.Right - oldRect.Right);
						m_element.Location = new PointF(x, m_element.Location.Y);
					}
					if (oldRect.Top != newRect.Top)
					{
						y = newRect.Location.Y - (newRect.Top - oldRect.Top);
						m_element.Location = new PointF(m_element.Location.X, y);
					}
					break;
			}
		}
		

		protected override void Initialize()
		{
			// Table borders use a light blue brush colour.
			m_brushColor = Color.LightBlue;
		}

		/// <summary>
		/// Draws a dashed frame 2 document units outside the table, scaled by LogZoom. Then it
		/// draws a solid frame m_width minus 2 further out; that margin is added after scaling, so
		/// it does not grow with the zoom.
		/// </summary>
		protected override void drawBorderingPart(Graphics graphics)
		{
			GraphicsState gs = graphics.Save();

			Pen drawPen = new Pen(Color.Black);
			drawPen.DashStyle = DashStyle.Dash;

			RectangleF rect1 = new RectangleF(m_rect.X, m_rect.Y, m_rect.Size.Width, m_rect.Size.Height);
			rect1.Inflate(2, 2);
			rect1.X = rect1.X * LogZoom;
			rect1.Y = rect1.Y * LogZoom;
			rect1.Width = rect1.Width * LogZoom;
			rect1.Height = rect1.Height * LogZoom;

			graphics.DrawRectangle(drawPen, rect1.X, rect1.Y, rect1.Width, rect1.Height);

			drawPen.DashStyle = DashStyle.Solid;
			drawPen.LineJoin = LineJoin.Round;

			rect1.Inflate(m_width, m_width);
			rect1.Inflate(-2, -2);
			graphics.DrawRectangle(drawPen, rect1.X, rect1.Y, rect1.Width, rect1.Height);

			drawPen.Dispose();

			graphics.Restore(gs);
		}

		/// <summary>
		/// Saving the rectangle also captures the divider positions, so every point where the base
		/// saves it also refreshes the divider range.
		/// </summary>
		protected override void saveElementsRect()
		{
			base.saveElementsRect();
			savePositions();
		}

		protected override void revertElementsRect()
		{
			base.revertElementsRect();
		}

		protected override void saveCommand()
		{
			base.saveCommand();
			m_cellsSizesChangedCommand = null;

			CellsSizesChangedCommand command = new CellsSizesChangedCommand();
			command.Table = (m_element.Body as SingleTable);

			m_cellsSizesChangedCommand = command;
		}

		/// <summary>
		/// When the base reports Center, the press is tested against the inner dividers. Each
		/// column divider i (1 to Columns-1) gets a strip m_width wide, centred on the left edge of
		/// cell (0,i) and as tall as the table; rows are tested the same way. Columns are checked
		/// first and the first hit wins. For example, a divider at x 50 with m_width 6 covers 47 to
		/// 53.
		/// </summary>
		protected override Placement getPlacementAtPoint(Point mouseLocation)
		{
			Placement placement = base.getPlacementAtPoint(mouseLocation);

			if (Placement.Center == placement)
			{
				SingleTable singleTable = (m_element.Body as SingleTable);
				PointF elementLocation;

				for (int i = 1; i < singleTable.Columns; i++)
				{
					elementLocation = singleTable.GetElementLocation(0, i);
					PointF loc = PointF.Empty;
					// Cell locations are relative to the table, so they are offset by the border
					// rectangle's top-left corner.
					loc.X = this.Rect.Left + elementLocation.X;
					loc.Y = this.Rect.Top + elementLocation.Y;
					RectangleF rect = new RectangleF(loc, SizeF.Empty);
					float height = singleTable.Size.Height;
					rect.Height = height;
					rect.Inflate(m_width / 2, 0);

					if (rect.Contains(mouseLocation))
					{
						m_index = i;
						placement = Placement.CenterVertical;
						return placement;
					}
				}

				for (int i = 1; i < singleTable.Rows; i++)
				{
					elementLocation = singleTable.GetElementLocation(i, 0);
					PointF loc = PointF.Empty;
					loc.X = this.Rect.Left + elementLocation.X;
					loc.Y = this.Rect.Top + elementLocation.Y;
					RectangleF rect = new RectangleF(loc, SizeF.Empty);
					float width = singleTable.Size.Width;
					rect.Width = width;
					rect.Inflate(0, m_width / 2);

					if (rect.Contains(mouseLocation))
					{
						m_index = i;
						placement = Placement.CenterHorizontal;
						return placement;
					}
				}
			}

			return placement;
		}

		protected override RectangleF computeNewParametersForTop(RectangleF rect, PointF offset, bool isShiftPressed)
		{
			// The base computes the dragged rectangle, and the recompute helpers stop it from
			// collapsing when the dragged edge lands exactly on the opposite edge.
			RectangleF newRect = base.computeNewParametersForTop(rect, offset, isShiftPressed);
			newRect = recomputeForTop(newRect);

			return newRect;
		}

		protected override RectangleF computeNewParametersForBottom(RectangleF rect, PointF offset, bool isShiftPressed)
		{
			RectangleF newRect = base.computeNewParametersForBottom(rect, offset, isShiftPressed);
			newRect = recomputeForBottom(newRect);

			return newRect;
		}

		protected override RectangleF computeNewParametersForRight(RectangleF rect, PointF offset, bool isShiftPressed)
		{
			RectangleF newRect = base.computeNewParametersForRight(rect, offset, isShiftPressed);
			newRect = recomputeForRight(newRect);

			return newRect;
		}

		protected override RectangleF computeNewParametersForLeft(RectangleF rect, PointF offset, bool isShiftPressed)
		{
			RectangleF newRect = base.computeNewParametersForLeft(rect, offset, isShiftPressed);
			newRect = recomputeForLeft(newRect);

			return newRect;
		}

		protected override RectangleF computeNewParametersForLeftTop(RectangleF rect, PointF offset, bool isShiftPressed)
		{
			RectangleF newRect = base.computeNewParametersForLeftTop(rect, offset, isShiftPressed);
			newRect = recomputeForLeft(newRect);
			newRect = recomputeForTop(newRect);

			return newRect;
		}

		protected override RectangleF computeNewParametersForRightBottom(RectangleF rect, PointF offset, bool isShiftPressed)
		{
			RectangleF newRect = base.computeNewParametersForRightBottom(rect, offset, isShiftPressed);
			newRect = recomputeForRight(newRect);
			newRect = recomputeForBottom(newRect);

			return newRect;
		}

		protected override RectangleF computeNewParametersForRightTop(RectangleF rect, PointF offset, bool isShiftPressed)
		{
			RectangleF newRect = base.computeNewParametersForRightTop(rect, offset, isShiftPressed);
			newRect = recomputeForRight(newRect);
			newRect = recomputeForTop(newRect);

			return newRect;
		}

		protected override RectangleF computeNewParametersForLeftBottom(RectangleF rect, PointF offset, bool isShiftPressed)
		{
			RectangleF newRect = base.computeNewParametersForLeftBottom(rect, offset, isShiftPressed);
			newRect = recomputeForLeft(newRect);
			newRect = recomputeForBottom(newRect);

			return newRect;
		}

		protected override RectangleF computeNewParametersForCenterVertical(RectangleF rect, PointF offset, bool isShiftPressed)
		{
			// Only horizontal movement moves a column divider. The offset is first adjusted by
			// recomputeOffsetForRight and then clamped. For example, start 80, offset 30 and max
			// 100 give 100.
			recomputeOffsetForRight(rect, ref offset);
			SingleTable singleTable = (m_element.Body as SingleTable);

			m_endPos = m_startPos + offset.X;

			if (m_endPos < m_minPos) m_endPos = m_minPos;
			if (m_maxPos < m_endPos) m_endPos = m_maxPos;
			// The rectangle is returned unchanged, so the table is not resized during a divider
			// drag.
			return rect;
		}

		protected override RectangleF computeNewParametersForCenterHorizontal(RectangleF rect, PointF offset, bool isShiftPressed)
		{
			recomputeOffsetForBottom(rect, ref offset);
			SingleTable singleTable = (m_element.Body as SingleTable);

			m_endPos = m_startPos + offset.Y;

			if (m_endPos < m_minPos) m_endPos = m_minPos;
			if (m_maxPos < m_endPos) m_endPos = m_maxPos;
		
			return rect;
		}

		/// <summary>
		/// If the dragged top lands exactly on the current bottom, the rectangle becomes one unit
		/// high and ends at the bottom. For example, bottom 200 gives top 199 and height 1.
		/// </summary>
		private RectangleF recomputeForTop(RectangleF newRect)
		{
			float height = m_element.BorderingRect().Bottom;

			if (newRect.Top == height)
			{
				newRect.Location = new PointF(newRect.Location.X, height - 1);
				newRect.Height = 1;
			}

			return newRect;
		}

		private RectangleF recomputeForBottom(RectangleF newRect)
		{
			// If the dragged bottom lands exactly on the current top, the rectangle starts at the
			// top with height 1.
			float height = m_element.BorderingRect().Top;
			
			if (newRect.Bottom == height)
			{
				newRect.Location = new PointF(newRect.Location.X, height);
				newRect.Height = 1;
			}

			return newRect;
		}

		private RectangleF recomputeForRight(RectangleF newRect)
		{
			// If the dragged right edge lands on the current left edge, the rectangle keeps a
			// width of 1 starting there.
			float width = m_element.BorderingRect().Left;

			if (newRect.Right == width)
			{
				newRect.Location = new PointF(width, newRect.Location.Y);
				newRect.Width = 1;
			}

			return newRect;
		}

		private RectangleF recomputeForLeft(RectangleF newRect)
		{
			// If the dragged left edge lands on the current right edge, the rectangle keeps a
			// width of 1 ending there.
			float width = m_element.BorderingRect().Right;

			if (newRect.Left == width)
			{
				newRect.Location = new PointF(width - 1, newRect.Location.Y);
				newRect.Width = 1;
			}

			return newRect;
		}

		private void drawRect(Graphics graphics, RectangleF rect)
		{
			// The preview is drawn in screen units, so the document rectangle is scaled by the
			// document's LogZoom.
			float logZoom = m_element.Body.Page.Document.LogZoom;

			rect.X *= logZoom;
			rect.Y *= logZoom;
			rect.Height *= logZoom;
			rect.Width *= logZoom;

			Pen drawPen = new Pen(Color.Black);
			drawPen.DashStyle = DashStyle.Dash;

			graphics.DrawRectangle(drawPen, rect.X, rect.Y, rect.Width, rect.Height);

			drawPen.Dispose();
		}

		private void drawLine(Graphics graphics)
		{
			// No line is drawn until the divider has moved away from its start.
			if (m_startPos != m_endPos)
			{
				if (Placement.CenterVertical == m_placement)
				{
					drawVerticalLine(graphics);
				}

				if (Placement.CenterHorizontal == m_placement)
				{
					drawHorizontalLine(graphics);
				}
			}
		}

		private void drawVerticalLine(Graphics graphics)
		{
			float logZoom = m_element.Body.Page.Document.LogZoom;

			// m_endPos is relative to the table's left edge, so it is added to the element's
			// location before zoom scaling.
			float x = (m_element.Location.X + m_endPos) * logZoom;
			float y = (m_element.Location.Y) * logZoom;
			float height = (m_element.Body.Size.Height) * logZoom;

			PointF begining = new PointF(x, y);
			PointF end = new PointF(x, y + height);

			Pen drawPen = new Pen(Color.Black);
			drawPen.DashStyle = DashStyle.Dash;

			graphics.DrawLine(drawPen, begining, end);

			drawPen.Dispose();
		}

		private void drawHorizontalLine(Graphics graphics)
		{
			float logZoom = m_element.Body.Page.Document.LogZoom;

			float x = (m_element.Location.X) * logZoom;
			float y = (m_element.Location.Y + m_endPos) * logZoom;
			float width = (m_element.Body.Size.Width) * logZoom;

			PointF begining = new PointF(x, y);
			PointF end = new PointF(x + width, y);

			Pen drawPen = new Pen(Color.Black);
			drawPen.DashStyle = DashStyle.Dash;

			graphics.DrawLine(drawPen, begining, end);

			drawPen.Dispose();
		}

		/// <summary>
		/// Runs with the current placement and index. For any other placement, the earlier values
		/// are kept.
		/// </summary>
		private void savePositions()
		{
			if (Placement.CenterVertical == m_placement)
			{
				SingleTable singleTable = (m_element.Body) as SingleTable;

				m_minPos = singleTable.GetMinColumnLeft(m_index);
				m_maxPos = singleTable.GetMaxColumnLeft(m_index);
				m_endPos = m_startPos = singleTable.GetColumnLeft(m_index);
			}

			if (Placement.CenterHorizontal == m_placement)
			{
				SingleTable singleTable = (m_element.Body) as SingleTable;

				m_minPos = singleTable.GetMinRowTop(m_index);
				m_maxPos = singleTable.GetMaxRowTop(m_index);
				m_endPos = m_startPos = singleTable.GetRowTop(m_index);
			}
		}

		private void table_TableStructureChanged(object sender, EventArgs e)
		{
			// NotIn and index zero drop any divider selection, so later saves do not read a column
			// or row that may no longer exist.
			m_placement = Placement.NotIn;
			m_index = 0;
		}
	}
}
