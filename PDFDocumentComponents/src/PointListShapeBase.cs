using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Base of the bodies drawn through a list of points: the polygon and the freehand line. The
	/// points are absolute page positions kept in the frame OldPosition / OldSize; once IsNoMove
	/// is set, each draw moves and scales them into the element's current location and size, as
	/// GraphicsEraserRegion does with its rectangles. The point (-1000,-1000) is a separator.
	/// </summary>
	[Serializable]
	public abstract class PointListShapeBase : Shape, ISerializable, IXmlSerializable
	{
		#region Variables
		protected List<PointF> m_points = new List<PointF>();
		protected PointF m_oldPosition;
		protected SizeF m_oldSize;
		protected bool m_isNoMove;
		#endregion

		#region Constructors
		protected PointListShapeBase()
		{
		}

		protected PointListShapeBase(SerializationInfo info, StreamingContext context)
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
			IsNoMove = XmlUtilities.ReadElementAsFlag(reader, "IsMove");
			if (!reader.IsStartElement("OldSize"))
			{
				throw new ArgumentException("OldSize");
			}
			reader.ReadStartElement();
			SizeF size = XmlUtilities.ReadElementAsSize(reader);
			m_oldSize = new SizeF(size.Width * DocumentBase.ResolutionFactor, size.Height * DocumentBase.ResolutionFactor);
			reader.ReadEndElement();
		}

		/// <summary>
		/// Writes the points as PointsCount and Points/Point.
		/// </summary>
		private static void WritePoints(XmlWriter writer, List<PointF> points)
		{
			writer.WriteElementString("PointsCount", points.Count.ToString());
			writer.WriteStartElement("Points");
			foreach (PointF point in points)
			{
				XmlUtilities.WriteElement(writer, point);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Reads what WritePoints wrote; the points other than the (-1000,-1000) separators are
		/// multiplied by DocumentBase.ResolutionFactor.
		/// </summary>
		private static List<PointF> ReadPoints(XmlReader reader)
		{
			if (!reader.IsStartElement("PointsCount"))
			{
				throw new ArgumentException("PointsCount");
			}
			int count = reader.ReadElementContentAsInt();
			if (!reader.IsStartElement("Points"))
			{
				throw new ArgumentException("Points");
			}
			List<PointF> points = new List<PointF>(count);
			if (count == 0)
			{
				reader.Skip();
				return points;
			}
			reader.ReadStartElement();
			for (int i = 0; i < count; i++)
			{
				PointF point = XmlUtilities.ReadElementAsPoint(reader);
				if (point.X != -1000)
				{
					point = new PointF(point.X * DocumentBase.ResolutionFactor, point.Y * DocumentBase.ResolutionFactor);
				}
				points.Add(point);
			}
			reader.ReadEndElement();
			return points;
		}
		#endregion

		#region Properties
		/// <summary>
		/// The live list of points (PolygonPoints, FreehandLinePoints), for the point-change commands.
		/// </summary>
		internal List<PointF> Points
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
		/// Set once the body is complete: from then on the points follow the element's location
		/// and size. It also drives CheckClipIntersection, as for the eraser region.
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

		#region Methods
		/// <summary>
		/// Moves and scales the points from the frame OldPosition / OldSize into the frame at
		/// (left, top) with the current size, and makes that the new frame. The (-1000,-1000)
		/// separators stay as they are; a side of zero keeps the scale at 1.
		/// </summary>
		protected void MovePoints(float left, float top)
		{
			for (int i = 0; i < m_points.Count; i++)
			{
				if (m_points[i].X != -1000)
				{
					PointF relative = ToRelativePoint(m_points[i]);
					m_points[i] = new PointF(left + relative.X, top + relative.Y);
				}
			}
			m_oldPosition = new PointF(left, top);
			m_oldSize = m_size;
		}

		/// <summary>
		/// Maps a point stored in the frame OldPosition / OldSize to the element's current frame,
		/// relative to its location. A side of zero keeps the scale at 1.
		/// </summary>
		protected PointF ToRelativePoint(PointF point)
		{
			float scaleX = (m_oldSize.Width != 0 && m_size.Width != 0) ? m_size.Width / m_oldSize.Width : 1f;
			float scaleY = (m_oldSize.Height != 0 && m_size.Height != 0) ? m_size.Height / m_oldSize.Height : 1f;
			return new PointF((point.X - m_oldPosition.X) * scaleX, (point.Y - m_oldPosition.Y) * scaleY);
		}
		#endregion
	}
}
