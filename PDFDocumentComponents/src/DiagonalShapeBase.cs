using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Base of the bodies drawn along one diagonal of their box: the line and the arrow.
	/// TypePosition chooses the diagonal.
	/// </summary>
	[Serializable]
	public abstract class DiagonalShapeBase : Shape, ISerializable, IXmlSerializable
	{
		#region Variables
		// true - from the left top to the right bottom, false - from the right top to the left bottom
		protected bool m_typePosition = true;
		#endregion

		#region Constructors
		protected DiagonalShapeBase()
		{
		}

		protected DiagonalShapeBase(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			m_typePosition = info.GetBoolean("m_typePosition");
		}
		#endregion

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_typePosition", m_typePosition);
		}

		#region IXmlSerializable Members
		public new void WriteXml(XmlWriter writer)
		{
			base.WriteXml(writer);
			writer.WriteElementString("TypePosition", m_typePosition ? "1" : "0");
		}

		public new void ReadXml(XmlReader reader)
		{
			base.ReadXml(reader);
			m_typePosition = XmlUtilities.ReadElementAsFlag(reader, "TypePosition");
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

		/// <summary>
		/// A signed size (end point minus start point) is stored positive; its signs choose the
		/// diagonal. A positive size leaves TypePosition as it is.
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
	}
}
