using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace PDFDocumentComponents
{
	/// <summary>
	/// An element on a page: a body (the element kind with its data and drawing) placed at a
	/// location in unscaled page pixels, plus its database field binding.
	/// </summary>
	[Serializable]
	public class UIElement : ISerializable, IXmlSerializable
	{
		#region Variables
		private UIElementBase m_body;
		private PointF m_location;
		private FieldID m_fieldID = new FieldID(string.Empty, string.Empty);
		#endregion

		public event EventHandler LocationChanged;

		#region Constructors
		/// <summary>
		/// For XmlSerializer; ReadXml supplies the body.
		/// </summary>
		public UIElement()
		{
		}

		public UIElement(UIElementBase body, PointF location)
		{
			m_body = body;
			m_location = location;
		}

		protected UIElement(SerializationInfo info, StreamingContext context)
		{
			m_body = (UIElementBase)info.GetValue("Body", typeof(UIElementBase));
			m_location = (PointF)info.GetValue("Location", typeof(PointF));
			m_fieldID = new FieldID(info.GetString("FieldID_ID"), info.GetString("FieldID_Name"));
		}
		#endregion

		#region Properties
		public UIElementBase Body
		{
			get
			{
				return m_body;
			}
		}

		public PointF Location
		{
			get
			{
				return m_location;
			}
			set
			{
				m_location = value;
				if (LocationChanged != null)
				{
					LocationChanged(this, EventArgs.Empty);
				}
			}
		}

		public FieldID FieldID
		{
			get
			{
				return m_fieldID;
			}
			set
			{
				m_fieldID = value;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// The unscaled bounds: Location and the body's size.
		/// </summary>
		public RectangleF BorderingRect()
		{
			return new RectangleF(m_location, m_body.Size);
		}

		/// <summary>
		/// The unscaled area the element paints on, its line width and one pixel for
		/// antialiasing included.
		/// </summary>
		public RectangleF GetUnScaledInvalidRectForElement()
		{
			SizeF size = m_body.GetUnScaledInvalidSizeForElement();
			RectangleF rect = RectangleF.FromLTRB(
				Math.Min(m_location.X, m_location.X + size.Width), Math.Min(m_location.Y, m_location.Y + size.Height),
				Math.Max(m_location.X, m_location.X + size.Width), Math.Max(m_location.Y, m_location.Y + size.Height));
			float lineWidth = m_body.GetUnScaledLineWidthForElement();
			rect.Inflate(lineWidth + 1, lineWidth + 1);
			return rect;
		}

		public void Draw(Graphics graphics)
		{
			(m_body as IGraphicsUIElement).Graphics = graphics;
			m_body.Draw(m_location.X, m_location.Y, false);
		}

		/// <summary>
		/// Draws only when the element's zoomed area meets clipRect (given in zoomed
		/// coordinates), unless the body asks not to be clipped.
		/// </summary>
		public void Draw(Graphics graphics, RectangleF clipRect)
		{
			if (m_body.CheckClipIntersection)
			{
				RectangleF rect = UIutility.ScaleRect(GetUnScaledInvalidRectForElement(), m_body.Page.Document.LogZoom);
				if (!rect.IntersectsWith(clipRect))
				{
					return;
				}
			}
			(m_body as IGraphicsUIElement).Graphics = graphics;
			m_body.Draw(m_location.X, m_location.Y, false, clipRect);
		}

		/// <summary>
		/// A deep copy made through binary serialization. The copy belongs to no page.
		/// </summary>
		public static UIElement MakeElementClone(UIElement element)
		{
			if (element == null)
			{
				return null;
			}
			BinaryFormatter formatter = new BinaryFormatter();
			using (MemoryStream stream = new MemoryStream())
			{
				formatter.Serialize(stream, element);
				stream.Position = 0;
				return (UIElement)formatter.Deserialize(stream);
			}
		}
		#endregion

		#region ISerializable Members
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Body", m_body);
			info.AddValue("Location", m_location);
			info.AddValue("FieldID_ID", m_fieldID.ID);
			info.AddValue("FieldID_Name", m_fieldID.Name);
		}
		#endregion

		#region IXmlSerializable Members
		public XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// Writes Location, Name, the field binding and then the body inside an element named
		/// after the body's class. The body writes only its content.
		/// </summary>
		public void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("Location");
			XmlUtilities.WriteElement(writer, m_location);
			writer.WriteEndElement();

			writer.WriteElementString("Name", m_body.Name);

			writer.WriteStartElement("FieldID");
			writer.WriteElementString("ID", m_fieldID.ID);
			writer.WriteElementString("Name", m_fieldID.Name);
			writer.WriteEndElement();

			writer.WriteStartElement(m_body.GetType().Name);
			((IXmlSerializable)m_body).WriteXml(writer);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Reads the element written by WriteXml, its own start and end tags included. The body
		/// is created by reflection from the name of its element (a class of this namespace with
		/// a parameterless constructor) and reads that element itself.
		/// </summary>
		public void ReadXml(XmlReader reader)
		{
			reader.ReadStartElement();

			if (!reader.IsStartElement("Location"))
			{
				throw new ArgumentException("Location");
			}
			reader.ReadStartElement();
			PointF location = XmlUtilities.ReadElementAsPoint(reader);
			location.X *= DocumentBase.ResolutionFactor;
			location.Y *= DocumentBase.ResolutionFactor;
			m_location = location;
			reader.ReadEndElement();

			if (!reader.IsStartElement("Name"))
			{
				throw new ArgumentException("Name");
			}
			string name = reader.ReadElementContentAsString();

			if (!reader.IsStartElement("FieldID"))
			{
				throw new ArgumentException("FieldID");
			}
			reader.ReadStartElement();
			string id = reader.ReadElementContentAsString("ID", string.Empty);
			string fieldName = reader.ReadElementContentAsString("Name", string.Empty);
			m_fieldID = new FieldID(id, fieldName);
			reader.ReadEndElement();

			reader.MoveToContent();
			Type bodyType = typeof(UIElement).Assembly.GetType(typeof(UIElement).Namespace + "." + reader.LocalName);
			if (bodyType == null || !typeof(UIElementBase).IsAssignableFrom(bodyType))
			{
				throw new ArgumentException(reader.LocalName);
			}
			m_body = (UIElementBase)Activator.CreateInstance(bodyType, true);
			((IXmlSerializable)m_body).ReadXml(reader);
			m_body.Name = name;

			reader.ReadEndElement();
		}
		#endregion
	}
}
