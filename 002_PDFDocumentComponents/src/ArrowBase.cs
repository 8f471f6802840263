using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace PDFDocumentComponents
{
	/// <summary>
	/// An arrow along one diagonal of its box, with its head at one end.
	/// </summary>
	[Serializable]
	public abstract class ArrowBase : Shape, ISerializable, IXmlSerializable
	{
		#region Variables
		// true - from the left top to the right bottom, false - from the right top to the left bottom
		protected bool m_typePosition = true;
		// true - the head is at the right end, false - at the left end
		protected bool m_orientation = true;
		#endregion

		#region Constructors
		protected ArrowBase()
		{
		}

		protected ArrowBase(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			m_typePosition = info.GetBoolean("m_typePosition");
			m_orientation = info.GetBoolean("m_orientation");
		}
		#endregion

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_typePosition", m_typePosition);
			info.AddValue("m_orientation", m_orientation);
		}

		#region IXmlSerializable Members
		public new void WriteXml(XmlWriter writer)
		{
			base.WriteXml(writer);
			writer.WriteElementString("TypePosition", m_typePosition ? "1" : "0");
			writer.WriteElementString("Orientation", m_orientation ? "1" : "0");
		}

		public new void ReadXml(XmlReader reader)
		{
			base.ReadXml(reader);
			m_typePosition = readFlag(reader, "TypePosition");
			m_orientation = readFlag(reader, "Orientation");
		}
		#endregion

		#region Properties
		public bool TypePosition
		{
			get
			{
				return m_typePosition;
			}
			set
			{
				m_typePosition = value;
			}
		}

		public bool Orientation
		{
			get
			{
				return m_orientation;
			}
			set
			{
				m_orientation = value;
			}
		}

		/// <summary>
		/// A signed size is stored positive; its signs choose the diagonal, as for lines.
		/// </summary>
		public override SizeF Size
		{
			get
			{
				return m_size;
			}
			set
			{
				if (value.Width < 0 || value.Height < 0)
				{
					m_typePosition = (value.Width < 0) == (value.Height < 0);
				}
				m_size = new SizeF(Math.Abs(value.Width), Math.Abs(value.Height));
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// The tail and the head end of the arrow, relative to the location.
		/// </summary>
		protected void GetTailAndHead(out PointF tail, out PointF head)
		{
			PointF left;
			PointF right;
			GetDiagonal(m_typePosition, out left, out right);
			tail = m_orientation ? left : right;
			head = m_orientation ? right : left;
		}

		public override bool Contains(PointF pt)
		{
			PointF tail;
			PointF head;
			GetTailAndHead(out tail, out head);
			return IsNearSegment(tail, head, pt, Math.Max(HitTolerance, ArrowHeadHalfWidth));
		}

		/// <summary>
		/// The head reaches out of the box by up to its half width.
		/// </summary>
		public override float GetUnScaledLineWidthForElement()
		{
			return ArrowHeadHalfWidth + m_lineWidth;
		}
		#endregion
	}
}
