/*
 * Draws a radio button element on a caller-assigned Graphics and reads it back from XML inside a
 * wrapper element named after the class. Draw scales the element's box with GetScaledRect and
 * paints fill, dot and outline in that order, so each later part lies over the earlier ones.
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
	public class GraphicsRadioButton : RadioButtonBase, ISerializable, IGraphicsUIElement, IXmlSerializable
	{
		private Graphics m_graphics;

		public GraphicsRadioButton()
		{
		}

		protected GraphicsRadioButton(SerializationInfo info, StreamingContext context)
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
			reader.ReadStartElement(typeof(GraphicsRadioButton).Name);
			base.ReadXml(reader);
			reader.ReadEndElement();
		}

		/// <summary>
		/// Draws the fill or the field highlight, the circle and, when checked, the dot. A
		/// contour is the dashed circle only.
		/// </summary>
		public override void Draw(float left, float top, bool contour)
		{
			RectangleF rect = GetScaledRect(left, top);
			GraphicsState state = m_graphics.Save();
			m_graphics.SmoothingMode = SmoothingMode.AntiAlias;
			if (!contour)
			{
				// The highlight colour replaces the fill colour when IsHighlighted, given
				// m_allowHighlight, returns true.
				using (Brush brush = new SolidBrush(IsHighlighted(m_allowHighlight) ? HighlightColor : m_fillColor))
				{
					m_graphics.FillEllipse(brush, rect);
				}
				if (m_checked)
				{
					RectangleF dot = rect;
					// A negative inflate of 30 % on each side leaves a dot 40 % of the circle: a
					// 20-pixel circle gives an 8-pixel dot.
					dot.Inflate(-rect.Width * 0.3f, -rect.Height * 0.3f);
					using (Brush brush = new SolidBrush(m_fontColor))
					{
						m_graphics.FillEllipse(brush, dot);
					}
				}
			}
			// In contour mode the fill and dot are skipped and only this outline is drawn.
			if (contour || m_isStroke)
			{
				using (Pen pen = CreateStrokePen(contour))
				{
					m_graphics.DrawEllipse(pen, rect);
				}
			}
			// Restores the smoothing mode saved before drawing.
			m_graphics.Restore(state);
		}
	}
}
