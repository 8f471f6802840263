/*
 * Move and resize border for a text element; the constructor throws ArgumentException unless the
 * element body is a TextBlockWithCarriage. The eight handle rectangles from the base are shifted
 * outward by half of m_width, so each side handle moves along one axis and each corner handle
 * along both. A narrow extra rectangle left of the main rectangle also counts as a grab area and
 * reports Center placement. Mouse down saves the element's rectangle. Mouse move writes the
 * resized rectangle straight into the element and redraws it when it changed. Drawing scales both
 * rectangles by LogZoom and joins them with two dashed lines.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using PDFDocumentComponents;

namespace PDFMaker
{
	internal class TextBorder : MoveResizeActiveBorderBase
	{
		#region Construction and destruction

		internal TextBorder(UIElement element) : base(element)
		{
			if (!(element.Body is TextBlockWithCarriage))
				throw new ArgumentException("not valid type");
		}

		#endregion

		#region Properties

		internal override RectangleF LeftTopRectanglePart
		{
			get
			{
				RectangleF rect = base.LeftTopRectanglePart;
				// With m_width 6 the handle moves 3 left and 3 up; the other parts use negative
				// components, so subtracting them moves those handles right or down.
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
				RectangleF rect = m_rect;
				return rect;
			}
		}

		internal override RectangleF AnotherRectanglePart
		{
			get
			{
				RectangleF rect = m_rect;
				// Inflate grows every side by m_width: a 100x20 rectangle at (10,10) with m_width
				// 4 becomes 108x28 at (6,6).
				rect.Inflate(m_width, m_width);
				return rect;
			}
		}

		#endregion

		#region Methods
		internal override void DoActionOnMouseDown(Point mouseLocation)
		{
			base.DoActionOnMouseDown(mouseLocation);
			// The element's rectangle is saved before computeRect, so later moves start from where
			// the element was when the mouse was pressed.
			saveElementsRect();
			computeRect();
		}

		internal override void DoActionOnMouseMove(PointF offset, bool isShiftPressed, Graphics graphics)
		{
			// The new rectangle is computed from m_elementRect, not from the previous move's
			// result, and is applied to the element at once.
			RectangleF final_rect = computeNewParameters(m_elementRect, offset, isShiftPressed);
			m_element.Location = final_rect.Location;
			m_element.Body.Size = final_rect.Size;
			// m_rect is not updated here, so the element is redrawn only when its location or size
			// differs from the border's rectangle.
			bool res_change = (m_element.Location != m_rect.Location) || (m_element.Body.Size != m_rect.Size);
			if (res_change)
				drawElement(m_element, graphics);
		}

		#endregion

		protected override void Initialize()
		{
			m_brushColor = Color.LightBlue;
		}

		protected override void drawBorderingPart(Graphics graphics)
		{
			GraphicsState graphState = graphics.Save();

			// The pen colour is set again on each draw: black in edit mode, blue otherwise. This
			// is why Initialize sets only the brush colour.
			PenColor = (m_element.Body as TextBlockWithCarriage).IsEditBlock ? Color.Black : Color.Blue;
			Pen pen = new Pen(PenColor);
			pen.DashStyle = DashStyle.Dash;
			
			RectangleF mainRect = getMainRectangle();
			mainRect.X = mainRect.X * LogZoom;
			mainRect.Y = mainRect.Y * LogZoom;
			mainRect.Width = mainRect.Width * LogZoom;
			mainRect.Height = mainRect.Height * LogZoom;
			graphics.DrawRectangle(pen, mainRect.X, mainRect.Y, mainRect.Width, mainRect.Height);

			RectangleF additionalRect = getAdditionalRectangle();
			additionalRect.X = additionalRect.X * LogZoom;
			additionalRect.Y = additionalRect.Y * LogZoom;
			additionalRect.Width = additionalRect.Width * LogZoom;
			additionalRect.Height = additionalRect.Height * LogZoom;
			graphics.DrawRectangle(pen, additionalRect.X, additionalRect.Y, additionalRect.Width, additionalRect.Height);

			// These lines join the additional rectangle's right corners to the main rectangle's
			// left corners.
			graphics.DrawLine(pen, additionalRect.Right, additionalRect.Top, mainRect.Left, mainRect.Top);
			graphics.DrawLine(pen, additionalRect.Right, additionalRect.Bottom, mainRect.Left, mainRect.Bottom);
			
			pen.Dispose();
			graphics.Restore(graphState);
		}

		protected RectangleF getMainRectangle()
		{
			return TextBlockBase.GetMainRectangle(m_rect.X, m_rect.Y, m_rect.Size);
		}

		protected RectangleF getAdditionalRectangle()
		{
			return getAdditionalRectangle(m_rect.X, m_rect.Y, m_rect.Size);
		}

		protected RectangleF getAdditionalRectangle(float left, float top, SizeF size)
		{
			RectangleF rect = getMainRectangle();
			PointF point = PointF.Empty;
			// Example: main left 50 and m_width 5 give X 30 and width 15+4=19, so the right edge
			// at 49 ends just before the main rectangle.
			point.X = rect.Left - 4 * m_width;
			point.Y = rect.Top;
			SizeF sizef = SizeF.Empty;
			sizef.Width = 3 * m_width;
			sizef.Height = rect.Height;
			rect = new RectangleF(point, sizef);
			rect.Width += 4;
			return rect;
		}

		protected override Placement getPlacementAtPoint(Point mouseLocation)
		{
			Placement placement = base.getPlacementAtPoint(mouseLocation);
			// The additional rectangle is tested only when no base part was hit, and a hit there
			// reports Center, so pressing it behaves like a move.
			if (Placement.NotIn == placement)
			{
				if (getAdditionalRectangle().Contains(mouseLocation))
					return Placement.Center;
				else
					return Placement.NotIn;
			}
			else
			{
				return placement;
			}
		}
	}
}
