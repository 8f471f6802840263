using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace PDFDocumentComponents
{
	/// <summary>
	/// A curly brace filling its box. Angle 0 is "{" with the tip to the left; 90, 180 and 270
	/// turn it clockwise, so the tip points up, right and down.
	/// </summary>
	[Serializable]
	public abstract class BraceBase : Shape, ISerializable, IXmlSerializable
	{
		protected int m_angle;

		#region Constructors
		protected BraceBase()
		{
		}

		protected BraceBase(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			m_angle = info.GetInt32("m_angle");
		}
		#endregion

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_angle", m_angle);
		}

		#region IXmlSerializable Members
		public new void WriteXml(XmlWriter writer)
		{
			base.WriteXml(writer);
			writer.WriteElementString("Angle", m_angle.ToString());
		}

		public new void ReadXml(XmlReader reader)
		{
			base.ReadXml(reader);
			if (!reader.IsStartElement("Angle"))
			{
				throw new ArgumentException("Angle");
			}
			m_angle = reader.ReadElementContentAsInt();
		}
		#endregion

		/// <summary>
		/// 0, 90, 180 or 270.
		/// </summary>
		public int Angle
		{
			get
			{
				return m_angle;
			}
			set
			{
				m_angle = value;
			}
		}

		/// <summary>
		/// The brace as 13 Bezier points (four curves) relative to the location: from one end
		/// to the tip in the middle and on to the other end.
		/// </summary>
		protected PointF[] GetBracePoints()
		{
			RectangleF box = GetNormalizedRect(0, 0);
			bool vertical = (m_angle == 0 || m_angle == 180);
			// The brace is built with its axis along y and the tip at depth 0, then placed.
			float length = vertical ? box.Height : box.Width;
			float depth = vertical ? box.Width : box.Height;
			float middle = depth / 2;
			float half = length / 2;
			float[,] canonical = new float[,]
			{
				{ depth, 0 }, { middle, 0 }, { middle, 0 }, { middle, half / 2 },
				{ middle, half }, { middle, half }, { 0, half },
				{ middle, half }, { middle, half }, { middle, half * 1.5f },
				{ middle, length }, { middle, length }, { depth, length }
			};
			PointF[] points = new PointF[13];
			for (int i = 0; i < 13; i++)
			{
				float d = canonical[i, 0];
				float l = canonical[i, 1];
				switch (m_angle)
				{
					case 90:
						points[i] = new PointF(l, d);
						break;
					case 180:
						points[i] = new PointF(depth - d, l);
						break;
					case 270:
						points[i] = new PointF(l, depth - d);
						break;
					default:
						points[i] = new PointF(d, l);
						break;
				}
			}
			return points;
		}
	}
}
