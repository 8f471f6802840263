/*
 * Draws a brace element on a GDI+ Graphics set by the caller as Bézier curves: the points from
 * GetBracePoints are shifted by the offset and scaled by the document zoom, then stroked in one
 * call; a contour only changes the pen, and nothing is filled.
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
	public class GraphicsBrace : BraceBase, ISerializable, IGraphicsUIElement, IXmlSerializable
	{
		private Graphics m_graphics;

		public GraphicsBrace()
		{
		}

		protected GraphicsBrace(SerializationInfo info, StreamingContext context)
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
			reader.ReadStartElement(typeof(GraphicsBrace).Name);
			base.ReadXml(reader);
			reader.ReadEndElement();
		}

		public override void Draw(float left, float top, bool contour)
		{
			float zoom = Page.Document.LogZoom;
			PointF[] points = GetBracePoints();
			for (int i = 0; i < points.Length; i++)
			{
				points[i] = new PointF((left + points[i].X) * zoom, (top + points[i].Y) * zoom);
			}
			GraphicsState state = m_graphics.Save();
			m_graphics.SmoothingMode = SmoothingMode.AntiAlias;
			using (Pen pen = CreateStrokePen(contour))
			{
				// DrawBeziers needs 3n+1 points: a start point and then three points per curve.
				m_graphics.DrawBeziers(pen, points);
			}
			m_graphics.Restore(state);
		}
	}
}
