using System;
using System.Collections.Generic;
using System.Drawing;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Geometry and color helpers shared by the elements, borders and presenters.
	/// </summary>
	public static class UIutility
	{
		/// <summary>
		/// The point (-1000,-1000) separates strokes in point and rectangle lists; it is no part
		/// of the drawing.
		/// </summary>
		private const float c_separator = -1000f;

		/// <summary>
		/// Returns the parts of rect that lie outside cut: a band above and below cut across the
		/// whole width of rect, and the parts left and right of cut between them. Empty when cut
		/// covers rect.
		/// </summary>
		public static List<RectangleF> CutRect(RectangleF rect, RectangleF cut)
		{
			List<RectangleF> result = new List<RectangleF>(4);
			cut.Intersect(rect);
			if (cut.Top > rect.Top)
			{
				result.Add(RectangleF.FromLTRB(rect.Left, rect.Top, rect.Right, cut.Top));
			}
			if (cut.Bottom < rect.Bottom)
			{
				result.Add(RectangleF.FromLTRB(rect.Left, cut.Bottom, rect.Right, rect.Bottom));
			}
			if (cut.Left > rect.Left)
			{
				result.Add(RectangleF.FromLTRB(rect.Left, cut.Top, cut.Left, cut.Bottom));
			}
			if (cut.Right < rect.Right)
			{
				result.Add(RectangleF.FromLTRB(cut.Right, cut.Top, rect.Right, cut.Bottom));
			}
			return result;
		}

		/// <summary>
		/// Multiplies location and size by the zoom.
		/// </summary>
		public static RectangleF ScaleRect(RectangleF rect, float zoom)
		{
			return new RectangleF(rect.X * zoom, rect.Y * zoom, rect.Width * zoom, rect.Height * zoom);
		}

		/// <summary>
		/// Converts a Win32 COLORREF (0x00BBGGRR) to an opaque color.
		/// </summary>
		public static Color GetColorFromUInt(uint color)
		{
			return Color.FromArgb((int)(color & 0xFF), (int)((color >> 8) & 0xFF), (int)((color >> 16) & 0xFF));
		}

		public static Color GetColorFromUInt(int color)
		{
			return GetColorFromUInt(unchecked((uint)color));
		}

		/// <summary>
		/// Bounds of the points, the (-1000,-1000) separators left out.
		/// </summary>
		public static void GetSizeAndLocation(List<PointF> points, out SizeF size, out PointF location)
		{
			List<RectangleF> rects = new List<RectangleF>(points.Count);
			foreach (PointF point in points)
			{
				rects.Add(new RectangleF(point, SizeF.Empty));
			}
			GetSizeAndLocation(rects, out size, out location);
		}

		/// <summary>
		/// Bounds of the rectangles, those at X = -1000 (separators) left out.
		/// </summary>
		public static void GetSizeAndLocation(List<RectangleF> rects, out SizeF size, out PointF location)
		{
			float left = float.MaxValue;
			float top = float.MaxValue;
			float right = float.MinValue;
			float bottom = float.MinValue;
			foreach (RectangleF rect in rects)
			{
				if (rect.X == c_separator)
				{
					continue;
				}
				left = Math.Min(left, rect.Left);
				top = Math.Min(top, rect.Top);
				right = Math.Max(right, rect.Right);
				bottom = Math.Max(bottom, rect.Bottom);
			}
			if (left > right)
			{
				size = SizeF.Empty;
				location = PointF.Empty;
				return;
			}
			location = new PointF(left, top);
			size = new SizeF(right - left, bottom - top);
		}

		/// <summary>
		/// Returns null when GDI+ cannot create a bitmap of that size.
		/// </summary>
		public static Bitmap CreateBitmap(int width, int height)
		{
			try
			{
				return new Bitmap(width, height);
			}
			catch (ArgumentException)
			{
				return null;
			}
		}
	}
}
