/*
 * Draws an arrow element on a GDI+ Graphics set by the caller. Draw takes the end points from
 * GetTailAndHead, shifts them by the offset, then scales them by the document zoom, and strokes
 * the shaft and fills the head, or strokes one line for a contour.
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
	public class GraphicsArrow : ArrowBase, ISerializable, IGraphicsUIElement, IXmlSerializable
	{
		private Graphics m_graphics;

		public GraphicsArrow()
		{
		}

		protected GraphicsArrow(SerializationInfo info, StreamingContext context)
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

		/// <summary>
		/// Because the class lists IXmlSerializable again, this hiding method is the interface's
		/// ReadXml; it expects the base content inside a GraphicsArrow element.
		/// </summary>
		public new void ReadXml(XmlReader reader)
		{
			reader.ReadStartElement(typeof(GraphicsArrow).Name);
			base.ReadXml(reader);
			reader.ReadEndElement();
		}

		/// <summary>
		/// Draws the shaft up to the base of the head, then the filled head. A contour is the
		/// dashed shaft only.
		/// </summary>
		public override void Draw(float left, float top, bool contour)
		{
			float zoom = Page.Document.LogZoom;
			PointF tail;
			PointF head;
			GetTailAndHead(out tail, out head);
			// Offset first, then zoom: left 5, x 20 and zoom 1.5 give 37.5.
			tail = new PointF((left + tail.X) * zoom, (top + tail.Y) * zoom);
			head = new PointF((left + head.X) * zoom, (top + head.Y) * zoom);

			GraphicsState state = m_graphics.Save();
			m_graphics.SmoothingMode = SmoothingMode.AntiAlias;
			using (Pen pen = CreateStrokePen(contour))
			{
				if (contour)
				{
					m_graphics.DrawLine(pen, tail, head);
				}
				else
				{
					PointF[] arrowHead = GetArrowHead(tail, head, ArrowHeadLength * zoom, ArrowHeadHalfWidth * zoom);
					// The midpoint of the head's base corners, so (10,0) and (10,8) give (10,4).
					PointF shaftEnd = new PointF((arrowHead[1].X + arrowHead[2].X) / 2, (arrowHead[1].Y + arrowHead[2].Y) / 2);
					m_graphics.DrawLine(pen, tail, shaftEnd);
					using (Brush brush = new SolidBrush(m_strokeColor))
					{
						m_graphics.FillPolygon(brush, arrowHead);
					}
				}
			}
			m_graphics.Restore(state);
		}
	}
}
