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
	public abstract class ArrowBase : DiagonalShapeBase, ISerializable, IXmlSerializable
	{
		#region Variables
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
			m_orientation = info.GetBoolean("m_orientation");
		}
		#endregion

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_orientation", m_orientation);
		}

		#region IXmlSerializable Members
		public new void WriteXml(XmlWriter writer)
		{
			base.WriteXml(writer);
			writer.WriteElementString("Orientation", m_orientation ? "1" : "0");
		}

		public new void ReadXml(XmlReader reader)
		{
			base.ReadXml(reader);
			m_orientation = XmlUtilities.ReadElementAsFlag(reader, "Orientation");
		}
		#endregion

		#region Properties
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
