/*
 * Draws a check box element on a GDI+ Graphics set by the caller: a filled box, a check mark when
 * checked, and an outline, drawn in that order so the outline lies on top. A contour skips the
 * fill and the mark and always draws the outline.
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
	public class GraphicsCheckBox : CheckBoxBase, ISerializable, IGraphicsUIElement, IXmlSerializable
	{
		private Graphics m_graphics;

		public GraphicsCheckBox()
		{
		}

		protected GraphicsCheckBox(SerializationInfo info, StreamingContext context)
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
			reader.ReadStartElement(typeof(GraphicsCheckBox).Name);
			base.ReadXml(reader);
			reader.ReadEndElement();
		}

		/// <summary>
		/// Draws the fill or the field highlight, the outline and, when checked, the check mark.
		/// A contour is the dashed outline only.
		/// </summary>
		public override void Draw(float left, float top, bool contour)
		{
			RectangleF rect = GetScaledRect(left, top);
			GraphicsState state = m_graphics.Save();
			m_graphics.SmoothingMode = SmoothingMode.AntiAlias;
			if (!contour)
			{
				// Unlike the stroke, the fill has no on/off flag here; the highlight color
				// replaces the fill color when IsHighlighted says so.
				using (Brush brush = new SolidBrush(IsHighlighted(m_allowHighlight) ? HighlightColor : m_fillColor))
				{
					m_graphics.FillRectangle(brush, rect);
				}
				if (m_checked)
				{
					// An eighth of the shorter side, at least 1: 24x16 gives 2, and 6x6 gives 1.
					float width = Math.Max(1f, Math.Min(rect.Width, rect.Height) / 8f);
					using (Pen pen = new Pen(m_fontColor, width))
					{
						pen.LineJoin = LineJoin.Round;
						// The three points are fractions of the box, so the mark scales with it.
						m_graphics.DrawLines(pen, new PointF[]
						{
							new PointF(rect.Left + rect.Width * 0.2f, rect.Top + rect.Height * 0.5f),
							new PointF(rect.Left + rect.Width * 0.42f, rect.Top + rect.Height * 0.75f),
							new PointF(rect.Left + rect.Width * 0.8f, rect.Top + rect.Height * 0.25f)
						});
					}
				}
			}
			if (contour || m_isStroke)
			{
				using (Pen pen = CreateStrokePen(contour))
				{
					m_graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
				}
			}
			m_graphics.Restore(state);
		}
	}
}
