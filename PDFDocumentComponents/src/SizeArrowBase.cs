using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace PDFDocumentComponents
{
	/// <summary>
	/// A dimension arrow: a line with heads at both ends between two bars that close the box.
	/// Angle 0 runs it from the top to the bottom of the box, angle 90 from the left to the
	/// right. Align places the line across the box: Top at the left or top side, None in the
	/// middle, Bottom at the right or bottom side.
	/// </summary>
	[Serializable]
	public abstract class SizeArrowBase : Shape, ISerializable, IXmlSerializable
	{
		#region Variables
		protected int m_angle;
		protected AnchorStyles m_align = AnchorStyles.None;
		#endregion

		public event EventHandler AngleChanged;

		#region Constructors
		protected SizeArrowBase()
		{
		}

		protected SizeArrowBase(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			m_angle = info.GetInt32("m_angle");
			m_align = (AnchorStyles)info.GetInt32("m_align");
		}
		#endregion

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_angle", m_angle);
			info.AddValue("m_align", (int)m_align);
		}

		#region IXmlSerializable Members
		public new void WriteXml(XmlWriter writer)
		{
			base.WriteXml(writer);
			writer.WriteElementString("Angle", m_angle.ToString());
			writer.WriteElementString("Align", ((int)m_align).ToString());
		}

		public new void ReadXml(XmlReader reader)
		{
			base.ReadXml(reader);
			if (!reader.IsStartElement("Angle"))
			{
				throw new ArgumentException("Angle");
			}
			m_angle = reader.ReadElementContentAsInt();
			if (!reader.IsStartElement("Align"))
			{
				throw new ArgumentException("Align");
			}
			m_align = (AnchorStyles)reader.ReadElementContentAsInt();
		}
		#endregion

		#region Properties
		/// <summary>
		/// 0 or 90; raises AngleChanged.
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
				if (AngleChanged != null)
				{
					AngleChanged(this, EventArgs.Empty);
				}
			}
		}

		public AnchorStyles Align
		{
			get
			{
				return m_align;
			}
			set
			{
				m_align = value;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// The two ends of the dimension line, relative to the location.
		/// </summary>
		protected void GetLineEnds(out PointF start, out PointF end)
		{
			RectangleF box = GetNormalizedRect(0, 0);
			if (m_angle == 0)
			{
				float x = m_align == AnchorStyles.Top ? box.Left : (m_align == AnchorStyles.Bottom ? box.Right : box.Left + box.Width / 2);
				start = new PointF(x, box.Top);
				end = new PointF(x, box.Bottom);
			}
			else
			{
				float y = m_align == AnchorStyles.Top ? box.Top : (m_align == AnchorStyles.Bottom ? box.Bottom : box.Top + box.Height / 2);
				start = new PointF(box.Left, y);
				end = new PointF(box.Right, y);
			}
		}

		public override float GetUnScaledLineWidthForElement()
		{
			return ArrowHeadHalfWidth + m_lineWidth;
		}
		#endregion
	}
}
