using System;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace PDFDocumentComponents
{
	/// <summary>
	/// A form check box: a box that shows a check mark in FontColor when checked.
	/// </summary>
	[Serializable]
	public abstract class CheckBoxBase : Shape, ISerializable, IXmlSerializable
	{
		#region Variables
		protected bool m_checked;
		protected bool m_allowHighlight = true;
		#endregion

		#region Constructors
		protected CheckBoxBase()
		{
			m_name = "checkBox_1";
		}

		protected CheckBoxBase(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			m_checked = info.GetBoolean("m_checked");
		}
		#endregion

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_checked", m_checked);
		}

		#region IXmlSerializable Members
		public new void WriteXml(XmlWriter writer)
		{
			base.WriteXml(writer);
			writer.WriteElementString("Checked", m_checked ? "1" : "0");
		}

		public new void ReadXml(XmlReader reader)
		{
			base.ReadXml(reader);
			m_checked = XmlUtilities.ReadElementAsFlag(reader, "Checked");
		}
		#endregion

		#region Properties
		public bool Checked
		{
			get
			{
				return m_checked;
			}
			set
			{
				m_checked = value;
			}
		}

		/// <summary>
		/// Whether the field highlight of the document may be drawn; off while the box is
		/// selected.
		/// </summary>
		public bool AllowHighlight
		{
			get
			{
				return m_allowHighlight;
			}
			set
			{
				m_allowHighlight = value;
			}
		}
		#endregion
	}
}
