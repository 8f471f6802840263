using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace PDFDocumentComponents
{
	/// <summary>
	/// A line drawn by hand, one or more strokes. The point (-1000,-1000) ends a stroke. The
	/// points are absolute page positions kept in the frame OldPosition / OldSize; once IsNoMove
	/// is set, each draw moves and scales them into the element's current location and size, as
	/// GraphicsEraserRegion does with its rectangles.
	/// </summary>
	[Serializable]
	public abstract class FreehandLineBase : Shape, ISerializable, IXmlSerializable
	{
		#region Variables
		protected List<PointF> m_points = new List<PointF>();
		protected PointF m_oldPosition;
		protected SizeF m_oldSize;
		protected bool m_isNoMove;
		#endregion

		#region Constructors
		protected FreehandLineBase()
		{
		}

		protected FreehandLineBase(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			m_points = (List<PointF>)info.GetValue("m_points", typeof(List<PointF>));
			m_oldPosition = (PointF)info.GetValue("m_oldPosition", typeof(PointF));
			m_oldSize = (SizeF)info.GetValue("m_oldSize", typeof(SizeF));
			IsNoMove = info.GetBoolean("m_isNoMove");
		}
		#endregion

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_points", m_points);
			info.AddValue("m_oldPosition", m_oldPosition);
			info.AddValue("m_oldSize", m_oldSize);
			info.AddValue("m_isNoMove", m_isNoMove);
		}

		#region IXmlSerializable Members
		public new void WriteXml(XmlWriter writer)
		{
			base.WriteXml(writer);
			WritePoints(writer, m_points);
			writer.WriteStartElement("OldPosition");
			XmlUtilities.WriteElement(writer, m_oldPosition);
			writer.WriteEndElement();
			writer.WriteElementString("IsMove", m_isNoMove ? "1" : "0");
			writer.WriteStartElement("OldSize");
			XmlUtilities.WriteElement(writer, m_oldSize);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Points, OldPosition and OldSize are multiplied by DocumentBase.ResolutionFactor.
		/// </summary>
		public new void ReadXml(XmlReader reader)
		{
			base.ReadXml(reader);
			m_points = ReadPoints(reader);
			if (!reader.IsStartElement("OldPosition"))
			{
				throw new ArgumentException("OldPosition");
			}
			reader.ReadStartElement();
			PointF position = XmlUtilities.ReadElementAsPoint(reader);
			m_oldPosition = new PointF(position.X * DocumentBase.ResolutionFactor, position.Y * DocumentBase.ResolutionFactor);
			reader.ReadEndElement();
			IsNoMove = readFlag(reader, "IsMove");
			if (!reader.IsStartElement("OldSize"))
			{
				throw new ArgumentException("OldSize");
			}
			reader.ReadStartElement();
			SizeF size = XmlUtilities.ReadElementAsSize(reader);
			m_oldSize = new SizeF(size.Width * DocumentBase.ResolutionFactor, size.Height * DocumentBase.ResolutionFactor);
			reader.ReadEndElement();
		}
		#endregion

		#region Properties
		public List<PointF> FreehandLinePoints
		{
			get
			{
				return m_points;
			}
		}

		public int PointsCount
		{
			get
			{
				return m_points.Count;
			}
		}

		public PointF OldPosition
		{
			get
			{
				return m_oldPosition;
			}
			set
			{
				m_oldPosition = value;
			}
		}

		public SizeF OldSize
		{
			get
			{
				return m_oldSize;
			}
			set
			{
				m_oldSize = value;
			}
		}

		/// <summary>
		/// Set once the line is complete: from then on the points follow the element's
		/// location and size. It also drives CheckClipIntersection, as for the eraser region.
		/// </summary>
		public bool IsNoMove
		{
			get
			{
				return m_isNoMove;
			}
			set
			{
				m_isNoMove = value;
				CheckClipIntersection = value;
			}
		}
		#endregion

		/// <summary>
		/// True when the point, relative to the location, lies on one of the strokes.
		/// </summary>
		public override bool Contains(PointF pt)
		{
			for (int i = 0; i < m_points.Count; i++)
			{
				if (m_points[i].X == -1000)
				{
					continue;
				}
				PointF a = ToRelativePoint(m_points[i], m_oldPosition, m_oldSize);
				PointF b = a;
				if (i + 1 < m_points.Count && m_points[i + 1].X != -1000)
				{
					b = ToRelativePoint(m_points[i + 1], m_oldPosition, m_oldSize);
				}
				if (IsNearSegment(a, b, pt, HitTolerance))
				{
					return true;
				}
			}
			return false;
		}
	}
}
