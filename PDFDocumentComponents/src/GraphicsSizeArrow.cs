/*
 * Draws a size arrow (a dimension mark) on a Graphics that the caller assigns through the Graphics
 * property, and reads it back from XML inside a wrapper element named after the class. Draw takes
 * the box from GetScaledRect and the line's ends from GetLineEnds. It draws two end bars chosen by
 * the angle, the line between the ends and, outside contour mode, a head at each end.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace PDFDocumentComponents
{
	[Serializable]
	public class GraphicsSizeArrow : SizeArrowBase, ISerializable, IGraphicsUIElement, IXmlSerializable
	{
		private Graphics m_graphics;

		public GraphicsSizeArrow()
		{
		}

		protected GraphicsSizeArrow(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public Graphics Graphics
		{
			get
			{
				return m_graphics;
			}
			set
			{
				m_graphics = value;
			}
		}

		public new void ReadXml(XmlReader reader)
		{
			reader.ReadStartElement(typeof(GraphicsSizeArrow).Name);
			base.ReadXml(reader);
			reader.ReadEndElement();
		}

		/// <summary>
		/// Draws the two end bars across the box, the line between them and a filled head at
		/// each end. A contour leaves the heads out.
		/// </summary>
		public override void Draw(float left, float top, bool contour)
		{
			float zoom = Page.Document.LogZoom;
			RectangleF box = GetScaledRect(left, top);
			PointF start;
			PointF end;
			GetLineEnds(out start, out end);
			// Line ends are offsets from (left, top) and are zoomed like the box: left 4, start.X
			// 6 and zoom 2 give x = 20.
			start = new PointF((left + start.X) * zoom, (top + start.Y) * zoom);
			end = new PointF((left + end.X) * zoom, (top + end.Y) * zoom);

			GraphicsState state = m_graphics.Save();
			m_graphics.SmoothingMode = SmoothingMode.AntiAlias;
			using (Pen pen = CreateStrokePen(contour))
			{
				// Angle 0 puts the bars along the top and bottom edges; any other angle puts them
				// along the left and right edges.
				if (m_angle == 0)
				{
					m_graphics.DrawLine(pen, box.Left, box.Top, box.Right, box.Top);
					m_graphics.DrawLine(pen, box.Left, box.Bottom, box.Right, box.Bottom);
				}
				else
				{
					m_graphics.DrawLine(pen, box.Left, box.Top, box.Left, box.Bottom);
					m_graphics.DrawLine(pen, box.Right, box.Top, box.Right, box.Bottom);
				}
				m_graphics.DrawLine(pen, start, end);
				if (!contour)
				{
					using (Brush brush = new SolidBrush(m_strokeColor))
					{
						// The ends are passed in both orders, giving one head at each end. Head
						// length and half width are scaled by zoom so the heads keep their size
						// relative to the line.
						m_graphics.FillPolygon(brush, GetArrowHead(end, start, ArrowHeadLength * zoom, ArrowHeadHalfWidth * zoom));
						m_graphics.FillPolygon(brush, GetArrowHead(start, end, ArrowHeadLength * zoom, ArrowHeadHalfWidth * zoom));
					}
				}
			}
			// Restores the smoothing mode saved before the anti-aliasing was set.
			m_graphics.Restore(state);
		}
	}
}
