using System;
using System.Drawing;

namespace PDFDocumentComponents
{
	/// <summary>
	/// The grid of a document: its steps and snapping for the borders, and its drawing on a page
	/// view. The settings are those of the document.
	/// </summary>
	public class Grid
	{
		private static readonly Color s_color = Color.FromArgb(128, Color.LightSteelBlue);
		private GraphicsDocument m_document;

		public Grid(GraphicsDocument document)
		{
			m_document = document;
		}

		/// <summary>
		/// True when moved and resized elements snap to the grid.
		/// </summary>
		public bool IsSnaped
		{
			get
			{
				return m_document.SnapGrid;
			}
		}

		public int StepHorizontal
		{
			get
			{
				return m_document.GridStepHorizontal;
			}
		}

		public int StepVertical
		{
			get
			{
				return m_document.GridStepVertical;
			}
		}

		/// <summary>
		/// Draws the grid lines over bounds (a page view in zoomed pixels) when the document
		/// shows the grid.
		/// </summary>
		public void Draw(Graphics graphics, Rectangle bounds)
		{
			Draw(graphics, bounds, bounds);
		}

		/// <summary>
		/// Draws the grid lines of bounds that lie in clipRect.
		/// </summary>
		public void Draw(Graphics graphics, Rectangle bounds, RectangleF clipRect)
		{
			if (!m_document.DrawGrid || StepHorizontal <= 0 || StepVertical <= 0)
			{
				return;
			}
			RectangleF area = RectangleF.Intersect(bounds, clipRect);
			float zoom = m_document.LogZoom;
			float stepX = StepHorizontal * zoom;
			float stepY = StepVertical * zoom;
			using (Pen pen = new Pen(s_color, m_document.GridWidth))
			{
				for (float x = bounds.Left + (float)Math.Ceiling((area.Left - bounds.Left) / stepX) * stepX; x <= area.Right; x += stepX)
				{
					graphics.DrawLine(pen, x, area.Top, x, area.Bottom);
				}
				for (float y = bounds.Top + (float)Math.Ceiling((area.Top - bounds.Top) / stepY) * stepY; y <= area.Bottom; y += stepY)
				{
					graphics.DrawLine(pen, area.Left, y, area.Right, y);
				}
			}
		}
	}
}
