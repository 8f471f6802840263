/*
 * Draws a rectangle element on a Graphics that the caller assigns through the Graphics property,
 * and reads it back from XML inside a wrapper element named after the class. Draw works on the box
 * scaled by GetScaledRect at the element's place.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace PDFDocumentComponents
{
	[Serializable]
	public class GraphicsRectangle : RectangleBase, ISerializable, IGraphicsUIElement, IXmlSerializable
	{
		private Graphics m_graphics;

		public GraphicsRectangle()
		{
		}

		protected GraphicsRectangle(SerializationInfo info, StreamingContext context)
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
			reader.ReadStartElement(typeof(GraphicsRectangle).Name);
			base.ReadXml(reader);
			reader.ReadEndElement();
		}

		/// <summary>
		/// Fills the box when IsFill, then outlines it when IsStroke. A contour is the dashed
		/// outline only.
		/// </summary>
		public override void Draw(float left, float top, bool contour)
		{
			// The smoothing mode is not changed, so both parts are drawn with the Graphics'
			// current settings.
			RectangleF rect = GetScaledRect(left, top);
			if (!contour && m_isFill)
			{
				using (Brush brush = new SolidBrush(m_fillColor))
				{
					m_graphics.FillRectangle(brush, rect);
				}
			}
			// Drawn after the fill so the outline stays on top; in contour mode it is drawn even
			// when IsStroke is off.
			if (contour || m_isStroke)
			{
				using (Pen pen = CreateStrokePen(contour))
				{
					m_graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
				}
			}
		}
	}
}
