using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace PDFDocumentComponents
{
	[Serializable]
	public class GraphicsFreehandLine : FreehandLineBase, ISerializable, IGraphicsUIElement, IXmlSerializable
	{
		private Graphics m_graphics;

		public GraphicsFreehandLine()
		{
		}

		protected GraphicsFreehandLine(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public new void ReadXml(XmlReader reader)
		{
			reader.ReadStartElement(typeof(GraphicsFreehandLine).Name);
			base.ReadXml(reader);
			reader.ReadEndElement();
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

		#region Methods
		/// <summary>
		/// A complete line (IsNoMove) is first moved to (left, top); then each stroke is drawn.
		/// </summary>
		public override void Draw(float left, float top, bool contour)
		{
			if (IsNoMove)
			{
				MovePoints(left, top);
			}
			float zoom = Page.Document.LogZoom;
			GraphicsState state = m_graphics.Save();
			m_graphics.SmoothingMode = SmoothingMode.AntiAlias;
			using (Pen pen = CreateStrokePen(contour))
			{
				pen.StartCap = LineCap.Round;
				pen.EndCap = LineCap.Round;
				pen.LineJoin = LineJoin.Round;
				List<PointF> stroke = new List<PointF>();
				for (int i = 0; i <= m_points.Count; i++)
				{
					if (i < m_points.Count && m_points[i].X != -1000)
					{
						stroke.Add(new PointF(m_points[i].X * zoom, m_points[i].Y * zoom));
						continue;
					}
					if (stroke.Count > 1)
					{
						m_graphics.DrawLines(pen, stroke.ToArray());
					}
					stroke.Clear();
				}
			}
			m_graphics.Restore(state);
		}

		/// <summary>
		/// While the line is drawn: the segment between the last two points, unless one of them
		/// ends a stroke. left, top and contour are not used.
		/// </summary>
		public void DrawLastSegment(float left, float top, bool contour)
		{
			int count = m_points.Count;
			if (count < 2 || m_points[count - 1].X == -1000 || m_points[count - 2].X == -1000)
			{
				return;
			}
			float zoom = Page.Document.LogZoom;
			GraphicsState state = m_graphics.Save();
			m_graphics.SmoothingMode = SmoothingMode.AntiAlias;
			using (Pen pen = CreateStrokePen(false))
			{
				pen.StartCap = LineCap.Round;
				pen.EndCap = LineCap.Round;
				m_graphics.DrawLine(pen, m_points[count - 2].X * zoom, m_points[count - 2].Y * zoom,
					m_points[count - 1].X * zoom, m_points[count - 1].Y * zoom);
			}
			m_graphics.Restore(state);
		}

		/// <summary>
		/// The unscaled area of the last stroke, a trailing separator skipped; empty without
		/// points.
		/// </summary>
		public RectangleF GetUnScaledOneLastPointRect()
		{
			int index = m_points.Count - 1;
			if (index >= 0 && m_points[index].X == -1000)
			{
				index--;
			}
			if (index < 0)
			{
				return RectangleF.Empty;
			}
			RectangleF result = new RectangleF(m_points[index], SizeF.Empty);
			for (; index >= 0 && m_points[index].X != -1000; index--)
			{
				result = RectangleF.Union(result, new RectangleF(m_points[index], SizeF.Empty));
			}
			result.Inflate(m_lineWidth + 1, m_lineWidth + 1);
			return result;
		}
		#endregion
	}
}
