/*
 * Draws an ellipse element on a GDI+ Graphics set by the caller by filling and outlining the
 * scaled box, and hit-tests points against the ellipse rather than its box.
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
	public class GraphicsEllipse : RectangleBase, ISerializable, IGraphicsUIElement, IXmlSerializable
	{
		private Graphics m_graphics;

		public GraphicsEllipse()
		{
		}

		protected GraphicsEllipse(SerializationInfo info, StreamingContext context)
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
			reader.ReadStartElement(typeof(GraphicsEllipse).Name);
			base.ReadXml(reader);
			reader.ReadEndElement();
		}

		/// <summary>
		/// True inside the ellipse inscribed in the box, its outline included.
		/// </summary>
		public override bool Contains(PointF pt)
		{
			RectangleF box = GetNormalizedRect(0, 0);
			// The radii grow by HitTolerance so the outline stays clickable. For a 100x50 box at
			// the origin with tolerance 2, rx is 52 and ry is 27; the point (102,25) gives dx 1
			// and dy 0, so 1 <= 1 is a hit.
			float rx = box.Width / 2 + HitTolerance;
			float ry = box.Height / 2 + HitTolerance;
			float dx = (pt.X - box.Left - box.Width / 2) / rx;
			float dy = (pt.Y - box.Top - box.Height / 2) / ry;
			return dx * dx + dy * dy <= 1;
		}

		public override void Draw(float left, float top, bool contour)
		{
			RectangleF rect = GetScaledRect(left, top);
			GraphicsState state = m_graphics.Save();
			m_graphics.SmoothingMode = SmoothingMode.AntiAlias;
			if (!contour && m_isFill)
			{
				using (Brush brush = new SolidBrush(m_fillColor))
				{
					m_graphics.FillEllipse(brush, rect);
				}
			}
			// The outline follows the fill so it lies on top; a contour draws only the outline.
			if (contour || m_isStroke)
			{
				using (Pen pen = CreateStrokePen(contour))
				{
					m_graphics.DrawEllipse(pen, rect);
				}
			}
			m_graphics.Restore(state);
		}
	}
}
