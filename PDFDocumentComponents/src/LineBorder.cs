/*
 * Draws and drives the selection border of a straight line or arrow, where only the two endpoint
 * handles count. A mouse-down records the element's rect and its TypePosition/Orientation flags.
 * Each mouse-move computes a new rect, and recompute decides whether the drag has pushed one
 * endpoint past the other, keeping the flipped flags as pending values in m_oldShapeTypePosition
 * and m_oldShapeOrientation. Contours and hit-tests use those pending flags. Mouse-up writes them
 * to the element with the new location and size, then lets the base class finish.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Drawing2D;

namespace PDFDocumentComponents
{
	internal class LineBorder : MoveResizeActiveBorderBase
	{
		/// <summary>
		/// These are the pending flag values the drag will leave on the element; recompute rewrites
		/// them on each move and mouse-up commits them.
		/// </summary>
		bool m_oldShapeTypePosition;
		bool m_oldShapeOrientation;
		/// <summary>
		/// This is the diagonal in force when the drag began; getCornerParts uses it, so the drawn
		/// handles stay on that diagonal for the whole drag.
		/// </summary>
		bool m_typePosition;

		#region Constuctor
		internal LineBorder(DocumentPresenter docPresenter, UIElement element)
			: base(docPresenter, element)
		{
			// Only GraphicsLine and GraphicsArrow carry the flags this border edits, so any other
			// body throws.
			if (!(element.Body is GraphicsLine) && !(element.Body is GraphicsArrow))
			{
				throw new System.ArgumentException("not valid type");
			}

			m_oldShapeTypePosition = this.TypePosition;
			m_oldShapeOrientation = this.Orientation;

			m_typePosition = m_oldShapeTypePosition;
		}
		#endregion

		#region Parameters
		// true - to the left top, false - to the right top
		public bool TypePosition
		{
			// Reads the flag from whichever of the two body types holds it, and returns false for
			// any other body.
			get
			{
				if (this.m_element.Body is GraphicsLine)
				{
					return (this.m_element.Body as GraphicsLine).TypePosition;
				}
				if (this.m_element.Body is GraphicsArrow)
				{
					return (this.m_element.Body as GraphicsArrow).TypePosition;
				}
				return false;
			}
			set
			{
				if (this.m_element.Body is GraphicsLine)
				{
					(this.m_element.Body as GraphicsLine).TypePosition = value;
				}
				if (this.m_element.Body is GraphicsArrow)
				{
					(this.m_element.Body as GraphicsArrow).TypePosition = value;
				}
			}
		}

		// true - to the right bottom, false - to the left bottom
		public bool Orientation
		{
			get
			{
				// Only arrows have an orientation; for a plain line this returns false and the
				// setter ignores writes.
				if (this.m_element.Body is GraphicsArrow)
				{
					return (this.m_element.Body as GraphicsArrow).Orientation;
				}
				return false;
			}
			set
			{
				if (this.m_element.Body is GraphicsArrow)
				{
					(this.m_element.Body as GraphicsArrow).Orientation = value;
				}
			}
		}
		#endregion

		#region Override methods of the base class
		internal override void DoActionOnMouseDown(Point mouseLocation)
		{
			base.DoActionOnMouseDown(mouseLocation);

			saveElementsRect();
			this.computeRect();
			m_newRect = this.Rect;

			// Reset the pending flags from the element, so each drag starts from its stored state
			// and not from an earlier drag.
			m_oldShapeTypePosition = this.TypePosition;
			m_oldShapeOrientation = this.Orientation;

			m_typePosition = m_oldShapeTypePosition;
		}

		internal override void DoActionOnMouseMove(PointF offset, bool isShiftPressed)
		{
			// The new rect is always measured from m_elementRect with the whole offset, not built
			// up step by step.
			m_newRect = computeNewParameters(m_elementRect, offset, isShiftPressed);

			///////////////////////////////////////////
			//
			// The rect is complicated for arrow because in forms enough only corner points.
			//
			// Draw the inner region of the rectangle, border, selection, corners and center points, 
			// after what arrow will be redrawn with corners and center points.
			//
			recompute(m_newRect);
			///////////////////////////////////////////
		}

		internal override void DoActionOnMouseUp(bool isDragAndDrop, ref ChainPosition chainPosition,
			CommandsHistory commandsHistory)
		{
			// The pending flags are committed before the new rect is set, and m_typePosition is
			// resynced so the handles match the committed diagonal.
			this.TypePosition = m_oldShapeTypePosition;
			this.Orientation = m_oldShapeOrientation;
			m_typePosition = m_oldShapeTypePosition;

			setNewRect(m_newRect);
			// After this clear, a later mouse-up with no move in between passes a zero-size rect,
			// which setNewRect skips.
			m_newRect = Rectangle.Empty;

			base.DoActionOnMouseUp(isDragAndDrop, ref chainPosition, commandsHistory);
		}

		// Draw the line, which limits the element.
		internal override void DrawElementContour(Graphics graphics)
		{
			// Puts the pending flags on the element while the base draws, so the contour shows the
			// line as it will be after the drop. It then restores the element's own flags.
			bool typePosition = this.TypePosition;
			this.TypePosition = m_oldShapeTypePosition;
			bool orientation = this.Orientation;
			this.Orientation = m_oldShapeOrientation;

			base.DrawElementContour(graphics);

			this.TypePosition = typePosition;
			this.Orientation = orientation;
		}
		#endregion

		// Set the new rectangle.
		protected void setNewRect(RectangleF newRect)
		{
			// Only a rect with both sizes zero is skipped; zero width alone, as for a vertical
			// line, is still applied.
			if ((0 == newRect.Width) && (0 == newRect.Height))
			{// Is not moved.
				return;
			}

			m_element.Location = newRect.Location;
			m_element.Body.Size = newRect.Size;
		}

		#region Override methods of the base class
		protected override void Initialize()
		{
			m_brushColor = Color.LightGreen;
		}

		// Draw either border lines, or not any parts.
		protected override void drawBorderingPart(Graphics graphics, RectangleF rect)
		{
		}

		protected override void drawCornerParts(Graphics graphics)
		{
			List<RectangleF> cornerParts = getCornerParts();

			// Handles are filled with a brush at alpha 200 of 255 and outlined with the pen; both
			// objects are disposed after the loop.
			Brush brush = new SolidBrush(Color.FromArgb(200, BrushColor));
			Pen pen = new Pen(PenColor);

			RectangleF resRect;

			foreach (RectangleF rect in cornerParts)
			{
				resRect = rect;
				// Scales the position but not the size: the net X is (X + m_width/2) * LogZoom -
				// m_width/2. For example, X 10, m_width 8 and zoom 2 give 24, with the width
				// unchanged.
				resRect.Inflate(-m_width / 2f, -m_width / 2f);
				resRect.X = resRect.X * LogZoom;
				resRect.Y = resRect.Y * LogZoom;
				resRect.Inflate(m_width / 2f, m_width / 2f);

				// The one-pixel shrink on each side keeps the ellipse inside the handle's rect.
				resRect.Inflate(-1, -1);
				graphics.FillEllipse(brush, resRect);
				graphics.DrawEllipse(pen, resRect);
			}

			pen.Dispose();
			brush.Dispose();
		}

		// Center point.
		protected override void drawCenterParts(Graphics graphics)
		{
		}

		// It don't check a selected item, but instead only begin & end line's points!!!
		protected override List<RectangleF> getCornerParts()
		{
			List<RectangleF> res = new List<RectangleF>();

			// Returns two handles on one diagonal: top-left and bottom-right when the flag is
			// true, otherwise top-right and bottom-left.
			if (m_typePosition)
			{
				res.Add(this.LeftTopRectanglePart);
				res.Add(this.RightBottomRectanglePart);
			}
			else
			{
				res.Add(this.RightTopRectanglePart);
				res.Add(this.LeftBottomRectanglePart);
			}

			return res;
		}

		protected override Placement getPlacementAtPoint(Point mouseLocation)
		{
			PointF point;

			// Hit-tests only the two endpoint handles of the pending diagonal, then the center
			// part.
			if (m_oldShapeTypePosition)
			{
				RectangleF leftTop = this.LeftTopRectanglePart;
				if (leftTop.Contains(mouseLocation))
				{
					return Placement.LeftTop;
				}

				RectangleF rightBottom = this.RightBottomRectanglePart;
				if (rightBottom.Contains(mouseLocation))
				{
					return Placement.RightBottom;
				}
			}
			else
			{
				RectangleF rightTop = this.RightTopRectanglePart;
				if (rightTop.Contains(mouseLocation))
				{
					return Placement.RightTop;
				}

				RectangleF leftBottom = this.LeftBottomRectanglePart;
				if (leftBottom.Contains(mouseLocation))
				{
					return Placement.LeftBottom;
				}
			}

			RectangleF center = this.CenterRectanglePart;
			if (center.Contains(mouseLocation))
			{
				// The mouse point is moved into element-local coordinates before the body's
				// Contains test, so a click inside the bounds but off the line gives NotIn.
				point = new PointF(mouseLocation.X, mouseLocation.Y) -
					new SizeF(m_element.Location);
				if (m_element.Body.Contains(point))
				{
					return Placement.Center;
				}

				return Placement.NotIn;
			}
			return Placement.NotIn;
		}
		#endregion

		// Compute the new parameters.
		private void recompute(RectangleF newRect)
		{
			// Compares the new rect with the element's bounding rect. Because the flags are first
			// reset from the element, each match sets a flag to the element's inverse, and two
			// matching cases cannot cancel out.
			RectangleF oldRect = m_element.BorderingRect();

			m_oldShapeTypePosition = this.TypePosition;
			m_oldShapeOrientation = this.Orientation;

			// Next recompute as LeftTop is true.
			if (m_oldShapeTypePosition)
			{
				// The new rect starts where the old right edge was, so the line was dragged past
				// it. For example, old (0,0)-(10,10) and new (10,0)-(20,10) share a bottom, so
				// both flags flip.
				if ((oldRect.Right == newRect.Left) && ((newRect.Right != newRect.Left)))
				{
					if (oldRect.Bottom == newRect.Bottom)
					{
						m_oldShapeTypePosition = !(this.TypePosition);
						m_oldShapeOrientation = !(this.Orientation);
					}

					if (oldRect.Bottom == newRect.Top)
					{
						m_oldShapeOrientation = !(this.Orientation);
					}
				}

				// The new rect starts at the old bottom with the same right edge, so only the
				// diagonal flips.
				if ((oldRect.Bottom == newRect.Top) && ((newRect.Top != newRect.Bottom) &&
					(oldRect.Right == newRect.Right)))
				{
					m_oldShapeTypePosition = !(this.TypePosition);
				}

				if ((newRect.Right == oldRect.Left) && ((newRect.Right != newRect.Left)))
				{
					if (newRect.Top == oldRect.Top)
					{
						m_oldShapeTypePosition = !(this.TypePosition);
						m_oldShapeOrientation = !(this.Orientation);
					}

					if (newRect.Bottom == oldRect.Top)
					{
						m_oldShapeOrientation = !(this.Orientation);
					}
				}

				if ((newRect.Bottom == oldRect.Top) && ((newRect.Top != newRect.Bottom) &&
					(newRect.Left == oldRect.Left)))
				{
					m_oldShapeTypePosition = !(this.TypePosition);
				}
			}
			else
			{ // Next recompute as LeftTop is false.
				// These are the same tests mirrored for a line that runs top-right to bottom-left.
				if ((newRect.Right == oldRect.Left) && ((newRect.Right != newRect.Left)))
				{
					if (newRect.Bottom == oldRect.Bottom)
					{
						m_oldShapeTypePosition = !(this.TypePosition);
						m_oldShapeOrientation = !(this.Orientation);
					}

					if (newRect.Top == oldRect.Bottom)
					{
						m_oldShapeOrientation = !(this.Orientation);
					}
				}

				if ((newRect.Top == oldRect.Bottom) && ((newRect.Top != newRect.Bottom) &&
					(newRect.Left == oldRect.Left)))
				{
					m_oldShapeTypePosition = !(this.TypePosition);
				}

				if ((oldRect.Right == newRect.Left) && ((newRect.Right != newRect.Left)))
				{
					if (newRect.Top == oldRect.Top)
					{
						m_oldShapeTypePosition = !(this.TypePosition);
						m_oldShapeOrientation = !(this.Orientation);
					}

					if (newRect.Bottom == oldRect.Top)
					{
						m_oldShapeOrientation = !(this.Orientation);
					}
				}

				if ((oldRect.Top == newRect.Bottom) && ((newRect.Top != newRect.Bottom) &&
					(oldRect.Right == newRect.Right)))
				{
					m_oldShapeTypePosition = !(this.TypePosition);
				}
			}
		}
	}
}
