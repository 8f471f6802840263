using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace PDFDocumentComponents
{
	/// <summary>
	/// A form radio button: a circle with a dot in FontColor when checked. Buttons with the same
	/// GroupName form one choice.
	/// </summary>
	[Serializable]
	public abstract class RadioButtonBase : Shape, ISerializable, IXmlSerializable
	{
		#region Variables
		protected bool m_checked;
		protected string m_groupName = "group_1";
		protected bool m_allowHighlight = true;
		#endregion

		#region Constructors
		protected RadioButtonBase()
		{
			m_name = "radioButton_1";
		}

		protected RadioButtonBase(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			m_checked = info.GetBoolean("m_checked");
			m_groupName = info.GetString("m_groupName");
		}
		#endregion

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_checked", m_checked);
			info.AddValue("m_groupName", m_groupName);
		}

		#region IXmlSerializable Members
		public new void WriteXml(XmlWriter writer)
		{
			base.WriteXml(writer);
			writer.WriteElementString("Checked", m_checked ? "1" : "0");
			writer.WriteElementString("GroupName", m_groupName);
		}

		public new void ReadXml(XmlReader reader)
		{
			base.ReadXml(reader);
			m_checked = XmlUtilities.ReadElementAsFlag(reader, "Checked");
			if (!reader.IsStartElement("GroupName"))
			{
				throw new ArgumentException("GroupName");
			}
			m_groupName = reader.ReadElementContentAsString();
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

		public string GroupName
		{
			get
			{
				return m_groupName;
			}
			set
			{
				m_groupName = value;
			}
		}

		/// <summary>
		/// Whether the field highlight of the document may be drawn; off while the button is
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

		/// <summary>
		/// True inside the circle inscribed in the box.
		/// </summary>
		public override bool Contains(PointF pt)
		{
			RectangleF box = GetNormalizedRect(0, 0);
			float rx = box.Width / 2;
			float ry = box.Height / 2;
			if (rx == 0 || ry == 0)
			{
				return false;
			}
			float dx = (pt.X - box.Left - rx) / rx;
			float dy = (pt.Y - box.Top - ry) / ry;
			return dx * dx + dy * dy <= 1;
		}
	}
}
