using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace PDFDocumentComponents
{
	[Serializable]
	public class GraphicsPolygon : PolygonBase, ISerializable, IGraphicsUIElement, IXmlSerializable
	{
		private Graphics m_graphics;
		// The pointer while the polygon is drawn; the last side runs to it.
		private PointF m_mouseLocation;

		public GraphicsPolygon()
		{
		}

		protected GraphicsPolygon(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public new void ReadXml(XmlReader reader)
		{
			reader.ReadStartElement(typeof(GraphicsPolygon).Name);
			base.ReadXml(reader);
			reader.ReadEndElement();
		}

		#region Properties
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

		public PointF MouseLocation
		{
			get
			{
				return m_mouseLocation;
			}
			set
			{
				m_mouseLocation = value;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// A complete polygon (IsNoMove) is first moved to (left, top) and then filled and
		/// outlined; one still being drawn is shown as the open line through its points.
		/// </summary>
		public override void Draw(float left, float top, bool contour)
		{
			if (IsNoMove)
			{
				MovePoints(left, top);
			}
			if (m_points.Count < 2)
			{
				return;
			}
			PointF[] points = getScaledPoints();
			GraphicsState state = m_graphics.Save();
			m_graphics.SmoothingMode = SmoothingMode.AntiAlias;
			if (!contour && m_isFill && IsNoMove && points.Length > 2)
			{
				using (Brush brush = new SolidBrush(m_fillColor))
				{
					m_graphics.FillPolygon(brush, points);
				}
			}
			if (contour || m_isStroke || !IsNoMove)
			{
				using (Pen pen = CreateStrokePen(contour))
				{
					if (IsNoMove)
					{
						m_graphics.DrawPolygon(pen, points);
					}
					else
					{
						m_graphics.DrawLines(pen, points);
					}
				}
			}
			m_graphics.Restore(state);
		}

		/// <summary>
		/// While the polygon is drawn: the line through its points and on to the pointer.
		/// left, top and contour are not used.
		/// </summary>
		public void DrawLastSegment(float left, float top, bool contour)
		{
			if (m_points.Count == 0)
			{
				return;
			}
			PointF[] points = getScaledPoints();
			GraphicsState state = m_graphics.Save();
			m_graphics.SmoothingMode = SmoothingMode.AntiAlias;
			using (Pen pen = CreateStrokePen(false))
			{
				if (points.Length > 1)
				{
					m_graphics.DrawLines(pen, points);
				}
				if (m_mouseLocation != PointF.Empty)
				{
					float zoom = Page.Document.LogZoom;
					m_graphics.DrawLine(pen, points[points.Length - 1], new PointF(m_mouseLocation.X * zoom, m_mouseLocation.Y * zoom));
				}
			}
			m_graphics.Restore(state);
		}

		/// <summary>
		/// The unscaled area of the side from the last point to the pointer; empty without
		/// points.
		/// </summary>
		public RectangleF GetUnScaledOneLastPointRect()
		{
			return getLastPointsRect(1);
		}

		/// <summary>
		/// The unscaled area of the last two points and the pointer; empty without points.
		/// </summary>
		public RectangleF GetUnScaledTwoLastPointRect()
		{
			return getLastPointsRect(2);
		}

		private RectangleF getLastPointsRect(int count)
		{
			if (m_points.Count == 0)
			{
				return RectangleF.Empty;
			}
			PointF last = m_points[m_points.Count - 1];
			RectangleF result = new RectangleF(last, SizeF.Empty);
			if (count > 1 && m_points.Count > 1)
			{
				result = RectangleF.Union(result, new RectangleF(m_points[m_points.Count - 2], SizeF.Empty));
			}
			if (m_mouseLocation != PointF.Empty)
			{
				result = RectangleF.Union(result, new RectangleF(m_mouseLocation, SizeF.Empty));
			}
			result.Inflate(m_lineWidth + 1, m_lineWidth + 1);
			return result;
		}

		private PointF[] getScaledPoints()
		{
			float zoom = Page.Document.LogZoom;
			PointF[] points = new PointF[m_points.Count];
			for (int i = 0; i < points.Length; i++)
			{
				points[i] = new PointF(m_points[i].X * zoom, m_points[i].Y * zoom);
			}
			return points;
		}
		#endregion
	}
}
