/*
 * Draws a line element on a Graphics that the caller must assign through the Graphics property
 * before Draw, which uses it without a null check. The element is read back from XML inside a
 * wrapper element named after the class. Draw takes the two ends from GetDiagonal by the line's
 * type of position, offsets them by the element's place and scales them by the document's zoom.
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
	public class GraphicsLine : LineBase, ISerializable, IGraphicsUIElement, IXmlSerializable
	{
		private Graphics m_graphics;

		public GraphicsLine()
		{
		}

		protected GraphicsLine(SerializationInfo info, StreamingContext context)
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
		/// Consumes the element named after this class that UIElement.WriteXml wrote around the
		/// content.
		/// </summary>
		public new void ReadXml(XmlReader reader)
		{
			reader.ReadStartElement(typeof(GraphicsLine).Name);
			base.ReadXml(reader);
			reader.ReadEndElement();
		}

		public override void Draw(float left, float top, bool contour)
		{
			float zoom = Page.Document.LogZoom;
			PointF start;
			PointF end;
			GetDiagonal(m_typePosition, out start, out end);
			// Saved so that the anti-aliasing set below does not stay on the shared Graphics for
			// later elements.
			GraphicsState state = m_graphics.Save();
			m_graphics.SmoothingMode = SmoothingMode.AntiAlias;
			using (Pen pen = CreateStrokePen(contour))
			{
				// Ends are offsets from (left, top): left 10, start.X 5 and zoom 1.5 give x = (10
				// + 5) * 1.5 = 22.5.
				m_graphics.DrawLine(pen, (left + start.X) * zoom, (top + start.Y) * zoom, (left + end.X) * zoom, (top + end.Y) * zoom);
			}
			m_graphics.Restore(state);
		}
	}
}
