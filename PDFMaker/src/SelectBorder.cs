using System.Drawing;
using System.Drawing.Drawing2D;

namespace PDFMaker
{
	/// <summary>
	/// Rubber-band border drawn while the user drags out a selection rectangle.
	/// </summary>
	internal class SelectBorder : ActiveBorderBase
	{
		private bool m_isSelecting;
		private RectangleF m_initialRect;

		#region Construction

		internal SelectBorder() : base()
		{
			Update();
		}

		#endregion
		
		#region Properties

		/// <summary>
		/// Returns value that indicates whether mouse is in dragging process.
		/// </summary>
		internal bool IsSelecting
		{
			get
			{
				return m_isSelecting;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Does the action on UIElement location changing.
		/// </summary>
		internal override void Update()
		{
			computeRect();
		}

		/// <summary>
		/// Does the action while changing view.
		/// For example to recompute the rectangle while zoom.
		/// </summary>
		internal override void Refresh()
		{
			computeRect();
		}

		/// <summary>
		/// Does the action on mouse down.
		/// </summary>
		/// <param name="mouseLocation">Mouse coordinates.</param>
		internal override void DoActionOnMouseDown(Point mouseLocation)
		{
			m_mouseLocation = mouseLocation;
			m_isSelecting = true;
			// The drag starts as a zero-size rectangle at the mouse point; mouse moves grow it
			// from there.
			m_initialRect.Location = mouseLocation;
			m_initialRect.Size = SizeF.Empty;
		}

		/// <summary>
		/// Does the action on mouse move.
		/// </summary>
		/// <param name="offset">Offset from last to current mouse location.</param>
		/// <param name="isShiftPressed">Indicates whether shift key was pressed.</param>
		internal override void DoActionOnMouseMove(PointF offset, bool isShiftPressed, Graphics graphics)
		{
			// Placement must be set before computeNewParameters, because it decides which corner
			// follows the mouse.
			definePlacement(offset);
			
			RectangleF final_rect = computeNewParameters(m_initialRect, offset, isShiftPressed);
			// The rectangle is rebuilt from the start point and total offset, so dragging back
			// past the start still works.
			m_rect = final_rect;

			drawBorderingPart(graphics);
		}

		/// <summary>
		/// Does the action on mouse up.
		/// </summary>
		internal override void DoActionOnMouseUp(bool isDragAndDrop, ref PDFDocumentComponents.ChainPosition chainPosition)
		{
			m_mouseLocation = Point.Empty;
			m_isSelecting = false;
			// After mouse up the start rectangle is cleared, and computeRect copies that empty
			// rectangle into m_rect.
			m_initialRect.Location = PointF.Empty;
			m_initialRect.Size = SizeF.Empty;

			computeRect();
		}


		#endregion

		protected override void Initialize()
		{
			// Alpha 130 on the outline and 70 on the fill keep elements under the band visible.
			m_penColor = Color.FromArgb(130, Color.MediumSlateBlue);
			m_brushColor = Color.FromArgb(70, Color.MediumSlateBlue);
		}

		protected void computeRect()
		{
			m_rect = m_initialRect;
		}

		protected override void drawBorderingPart(Graphics graphics)
		{
			Pen pen = new Pen(PenColor);
			Brush brush = new SolidBrush(BrushColor);
			pen.DashStyle = DashStyle.Dash;
			RectangleF rect = Rect;
			rect.X *= LogZoom;
			rect.Y *= LogZoom;
			rect.Width *= LogZoom;
			rect.Height *= LogZoom;
			graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
			graphics.FillRectangle(brush, rect.X, rect.Y, rect.Width, rect.Height);
			brush.Dispose();
			pen.Dispose();		
		}
		
		protected override void drawCornerParts(Graphics graphics)
		{}

		protected override void drawCenterParts(Graphics graphics)
		{}

		/// <summary>
		/// Picks the corner being dragged from the sign of the offset; zero on both axes counts as
		/// RightBottom.
		/// </summary>
		private void definePlacement(PointF offset)
		{
			if (offset.X >= 0 && offset.Y >= 0)
			{
				m_placement = Placement.RightBottom;
			}
			else if (offset.X < 0 && offset.Y < 0)
			{
				m_placement = Placement.LeftTop;
			}
			else if (offset.X < 0)
			{
				m_placement = Placement.LeftBottom;
			}
			else if (offset.Y < 0)
			{
				m_placement = Placement.RightTop;
			}
		}
	}
}
