using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Base of the drawn bodies: stroke, fill and glyph colors, line width and dash style, a size
	/// and the default hit test over the bounding box.
	/// </summary>
	[Serializable]
	public abstract class Shape : UIElementBase, ISerializable, IXmlSerializable
	{
		#region Variables
		protected SizeF m_size;
		protected Color m_strokeColor = Color.Black;
		protected Color m_fillColor = Color.White;
		protected Color m_fontColor = Color.Black;
		protected bool m_isFill;
		protected bool m_isStroke = true;
		protected float m_lineWidth = 1f;
		protected DashStyle m_dashStyle = DashStyle.Solid;

		/// <summary>
		/// The background of highlighted form fields.
		/// </summary>
		protected static readonly Color HighlightColor = Color.FromArgb(204, 215, 255);
		#endregion

		public event EventHandler FillColorChanged;

		#region Constructors
		protected Shape()
		{
		}

		protected Shape(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			m_size = (SizeF)info.GetValue("m_size", typeof(SizeF));
			m_strokeColor = (Color)info.GetValue("m_strokeColor", typeof(Color));
			m_fillColor = (Color)info.GetValue("m_fillColor", typeof(Color));
			m_fontColor = (Color)info.GetValue("m_fontColor", typeof(Color));
			m_isFill = info.GetBoolean("m_isFill");
			m_isStroke = info.GetBoolean("m_isStroke");
			m_lineWidth = info.GetSingle("m_lineWidth");
			m_dashStyle = (DashStyle)info.GetInt32("m_dashStyle");
		}
		#endregion

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_size", m_size);
			info.AddValue("m_strokeColor", m_strokeColor);
			info.AddValue("m_fillColor", m_fillColor);
			info.AddValue("m_fontColor", m_fontColor);
			info.AddValue("m_isFill", m_isFill);
			info.AddValue("m_isStroke", m_isStroke);
			info.AddValue("m_lineWidth", m_lineWidth);
			info.AddValue("m_dashStyle", (int)m_dashStyle);
		}

		#region IXmlSerializable Members
		public new void WriteXml(XmlWriter writer)
		{
			base.WriteXml(writer);

			writer.WriteStartElement("ShapeSize");
			XmlUtilities.WriteElement(writer, m_size);
			writer.WriteEndElement();
			XmlUtilities.WriteElement(writer, "StrokeColor", m_strokeColor);
			XmlUtilities.WriteElement(writer, "FillColor", m_fillColor);
			XmlUtilities.WriteElement(writer, "FontColor", m_fontColor);
			writer.WriteElementString("IsFill", m_isFill ? "1" : "0");
			writer.WriteElementString("IsStroke", m_isStroke ? "1" : "0");
			writer.WriteElementString("LineWidth", XmlConvert.ToString(m_lineWidth));
			writer.WriteElementString("DashStyle", ((int)m_dashStyle).ToString());
		}

		/// <summary>
		/// Reads the elements in the order WriteXml wrote them; the size and the line width are
		/// multiplied by DocumentBase.ResolutionFactor.
		/// </summary>
		public new void ReadXml(XmlReader reader)
		{
			base.ReadXml(reader);

			if (!reader.IsStartElement("ShapeSize"))
			{
				throw new ArgumentException("ShapeSize");
			}
			reader.ReadStartElement();
			SizeF size = XmlUtilities.ReadElementAsSize(reader);
			m_size = new SizeF(size.Width * DocumentBase.ResolutionFactor, size.Height * DocumentBase.ResolutionFactor);
			reader.ReadEndElement();

			m_strokeColor = XmlUtilities.ReadElementAsColor(reader, "StrokeColor");
			m_fillColor = XmlUtilities.ReadElementAsColor(reader, "FillColor");
			m_fontColor = XmlUtilities.ReadElementAsColor(reader, "FontColor");
			m_isFill = XmlUtilities.ReadElementAsFlag(reader, "IsFill");
			m_isStroke = XmlUtilities.ReadElementAsFlag(reader, "IsStroke");
			if (!reader.IsStartElement("LineWidth"))
			{
				throw new ArgumentException("LineWidth");
			}
			m_lineWidth = reader.ReadElementContentAsFloat() * DocumentBase.ResolutionFactor;
			if (!reader.IsStartElement("DashStyle"))
			{
				throw new ArgumentException("DashStyle");
			}
			m_dashStyle = (DashStyle)reader.ReadElementContentAsInt();
		}
		#endregion

		#region Properties
		public override SizeF Size
		{
			get
			{
				return m_size;
			}
			set
			{
				m_size = value;
			}
		}

		public Color StrokeColor
		{
			get
			{
				return m_strokeColor;
			}
			set
			{
				m_strokeColor = value;
			}
		}

		public Color FillColor
		{
			get
			{
				return m_fillColor;
			}
			set
			{
				m_fillColor = value;
				if (FillColorChanged != null)
				{
					FillColorChanged(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// The color of a glyph drawn by the shape, such as a check mark.
		/// </summary>
		public Color FontColor
		{
			get
			{
				return m_fontColor;
			}
			set
			{
				m_fontColor = value;
			}
		}

		public bool IsFill
		{
			get
			{
				return m_isFill;
			}
			set
			{
				m_isFill = value;
			}
		}

		public bool IsStroke
		{
			get
			{
				return m_isStroke;
			}
			set
			{
				m_isStroke = value;
			}
		}

		public float LineWidth
		{
			get
			{
				return m_lineWidth;
			}
			set
			{
				m_lineWidth = value;
			}
		}

		public DashStyle DashStyle
		{
			get
			{
				return m_dashStyle;
			}
			set
			{
				m_dashStyle = value;
			}
		}
		#endregion

		#region Methods
		public override void SetSizeForPurposeDrawContour(SizeF size)
		{
			m_size = size;
		}

		/// <summary>
		/// True when the point, relative to the element's location, lies in the bounding box.
		/// </summary>
		public override bool Contains(PointF pt)
		{
			return GetNormalizedRect(0, 0).Contains(pt);
		}

		public override float GetUnScaledLineWidthForElement()
		{
			return m_lineWidth;
		}

		/// <summary>
		/// The box at (left, top) with the size, turned positive when a side is negative.
		/// </summary>
		protected RectangleF GetNormalizedRect(float left, float top)
		{
			return RectangleF.FromLTRB(
				Math.Min(left, left + m_size.Width), Math.Min(top, top + m_size.Height),
				Math.Max(left, left + m_size.Width), Math.Max(top, top + m_size.Height));
		}

		/// <summary>
		/// The ends of the box diagonal: the main one (left top to right bottom) when
		/// typePosition is true, the other one (right top to left bottom) when false. start is
		/// the left end.
		/// </summary>
		protected void GetDiagonal(bool typePosition, out PointF start, out PointF end)
		{
			float width = Math.Abs(m_size.Width);
			float height = Math.Abs(m_size.Height);
			start = typePosition ? new PointF(0, 0) : new PointF(0, height);
			end = typePosition ? new PointF(width, height) : new PointF(width, 0);
		}

		/// <summary>
		/// Whether pt lies within tolerance of the segment from a to b.
		/// </summary>
		protected static bool IsNearSegment(PointF a, PointF b, PointF pt, float tolerance)
		{
			float dx = b.X - a.X;
			float dy = b.Y - a.Y;
			float lengthSquared = dx * dx + dy * dy;
			float t = 0;
			if (lengthSquared != 0)
			{
				t = Math.Max(0, Math.Min(1, ((pt.X - a.X) * dx + (pt.Y - a.Y) * dy) / lengthSquared));
			}
			float x = a.X + t * dx - pt.X;
			float y = a.Y + t * dy - pt.Y;
			return x * x + y * y <= tolerance * tolerance;
		}

		/// <summary>
		/// Hit tolerance around a stroke: half the line width plus two pixels.
		/// </summary>
		protected float HitTolerance
		{
			get
			{
				return m_lineWidth / 2f + 2f;
			}
		}

		/// <summary>
		/// The three corners of an arrow head at tip pointing away from tail, of the given length
		/// and half width.
		/// </summary>
		protected static PointF[] GetArrowHead(PointF tail, PointF tip, float length, float halfWidth)
		{
			float dx = tip.X - tail.X;
			float dy = tip.Y - tail.Y;
			float distance = (float)Math.Sqrt(dx * dx + dy * dy);
			if (distance == 0)
			{
				return new PointF[] { tip, tip, tip };
			}
			float ux = dx / distance;
			float uy = dy / distance;
			PointF baseCenter = new PointF(tip.X - ux * length, tip.Y - uy * length);
			return new PointF[]
			{
				tip,
				new PointF(baseCenter.X - uy * halfWidth, baseCenter.Y + ux * halfWidth),
				new PointF(baseCenter.X + uy * halfWidth, baseCenter.Y - ux * halfWidth)
			};
		}

		/// <summary>
		/// Unscaled length of an arrow head for the line width.
		/// </summary>
		protected float ArrowHeadLength
		{
			get
			{
				return 8f + 3f * m_lineWidth;
			}
		}

		/// <summary>
		/// Unscaled half width of an arrow head for the line width.
		/// </summary>
		protected float ArrowHeadHalfWidth
		{
			get
			{
				return 4f + 1.5f * m_lineWidth;
			}
		}

		/// <summary>
		/// Whether a form field is drawn highlighted: allowed for it, switched on for its
		/// document and not being printed.
		/// </summary>
		protected bool IsHighlighted(bool allowHighlight)
		{
			GraphicsDocument document = Document as GraphicsDocument;
			return allowHighlight && !m_printingState && document != null && document.HighlightFields;
		}

		/// <summary>
		/// The zoomed box at (left, top). The zoom is the page's, so the body must be on a page.
		/// </summary>
		protected RectangleF GetScaledRect(float left, float top)
		{
			return UIutility.ScaleRect(GetNormalizedRect(left, top), Page.Document.LogZoom);
		}

		/// <summary>
		/// The pen for the outline at the page's zoom; a contour is drawn black and dashed.
		/// </summary>
		protected Pen CreateStrokePen(bool contour)
		{
			if (contour)
			{
				return new Pen(Color.Black) { DashStyle = DashStyle.Dash };
			}
			return new Pen(m_strokeColor, m_lineWidth * Page.Document.LogZoom) { DashStyle = m_dashStyle };
		}
		#endregion
	}
}
