using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Abstract base of the picture elements. It holds the picture, the part of it that is shown
	/// (the cropping rectangle, in pixels of the unturned picture), the turn in quarter turns
	/// clockwise and the transparency flag. Size is the box the shown part fills on the page,
	/// after the turn, so a quarter turn swaps its width and height. The picture travels inside
	/// the saved document: as bytes in binary serialization, as base64 in XML.
	/// </summary>
	[Serializable]
	public abstract class ImageBase : Shape, ISerializable, IXmlSerializable
	{
		#region Variables
		protected Image m_image;
		/// <summary>
		/// The encoded picture (the file's own bytes, or PNG); null until needed after the picture
		/// has been replaced.
		/// </summary>
		protected byte[] m_imageData;
		protected RectangleF m_croppingRect;
		protected int m_angle;
		protected bool m_isTransparent;
		#endregion

		#region Constructors
		protected ImageBase()
			: base()
		{
		}
		#endregion

		#region Serialization Constructors
		protected ImageBase(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			m_imageData = (byte[])info.GetValue("m_imageData", typeof(byte[]));
			m_croppingRect = (RectangleF)info.GetValue("m_croppingRect", typeof(RectangleF));
			m_angle = info.GetInt32("m_angle");
			m_isTransparent = info.GetBoolean("m_isTransparent");
			m_image = LoadImage(m_imageData);
		}
		#endregion

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_imageData", GetImageData());
			info.AddValue("m_croppingRect", m_croppingRect);
			info.AddValue("m_angle", m_angle);
			info.AddValue("m_isTransparent", m_isTransparent);
		}

		#region IXmlSerializable Members

		public new void WriteXml(XmlWriter writer)
		{
			base.WriteXml(writer);

			writer.WriteElementString("Angle", m_angle.ToString());
			writer.WriteElementString("IsTransparent", m_isTransparent ? "1" : "0");
			// The cropping rectangle is in pixels of the picture, so reading does not apply
			// DocumentBase.ResolutionFactor to it.
			writer.WriteStartElement("CroppingRect");
			XmlUtilities.WriteElement(writer, m_croppingRect.Location);
			XmlUtilities.WriteElement(writer, m_croppingRect.Size);
			writer.WriteEndElement();
			writer.WriteElementString("ImageData", Convert.ToBase64String(GetImageData()));
		}

		public new void ReadXml(XmlReader reader)
		{
			base.ReadXml(reader);

			if (!reader.IsStartElement("Angle"))
			{
				throw new ArgumentException("Angle");
			}
			m_angle = reader.ReadElementContentAsInt();
			m_isTransparent = XmlUtilities.ReadElementAsFlag(reader, "IsTransparent");

			if (!reader.IsStartElement("CroppingRect"))
			{
				throw new ArgumentException("CroppingRect");
			}
			reader.ReadStartElement();
			PointF location = XmlUtilities.ReadElementAsPoint(reader);
			SizeF size = XmlUtilities.ReadElementAsSize(reader);
			m_croppingRect = new RectangleF(location, size);
			reader.ReadEndElement();

			if (!reader.IsStartElement("ImageData"))
			{
				throw new ArgumentException("ImageData");
			}
			m_imageData = Convert.FromBase64String(reader.ReadElementContentAsString());
			m_image = LoadImage(m_imageData);
		}

		#endregion

		#region Properties
		/// <summary>
		/// The turn in degrees clockwise, a multiple of 90. A change by an odd number of quarter
		/// turns swaps the width and height of Size, so the picture keeps its proportions.
		/// </summary>
		public int Angle
		{
			get
			{
				return m_angle;
			}
			set
			{
				if (quarterTurns(value) % 2 != quarterTurns(m_angle) % 2)
				{
					m_size = new SizeF(m_size.Height, m_size.Width);
				}
				m_angle = value;
			}
		}

		/// <summary>
		/// When set, the white parts of the picture are not drawn, so the page shows through.
		/// </summary>
		public bool IsTransparent
		{
			get
			{
				return m_isTransparent;
			}
			set
			{
				m_isTransparent = value;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Shows only a part of the picture. The location is measured from the top-left corner of
		/// the whole (uncropped) picture as drawn, and both values are in page units, as
		/// GetScaledCroppingRect gives them; the part is limited to the picture. Size becomes the
		/// size of the part, so the scale of the picture stays the same.
		/// </summary>
		public void Crop(PointF location, SizeF size)
		{
			SizeF scale = getScale();
			SizeF turnedSize = turn(new SizeF(m_image.Width, m_image.Height), quarterTurns(m_angle));
			RectangleF rect = new RectangleF(location.X / scale.Width, location.Y / scale.Height,
				size.Width / scale.Width, size.Height / scale.Height);
			rect.Intersect(new RectangleF(PointF.Empty, turnedSize));

			int quarters = quarterTurns(m_angle);
			m_croppingRect = turn(rect, (4 - quarters) % 4, turnedSize);
			m_size = new SizeF(rect.Width * scale.Width, rect.Height * scale.Height);
		}

		/// <summary>
		/// The shown part in page units, measured from the top-left corner of the whole picture
		/// as drawn (turned and scaled to the page).
		/// </summary>
		public RectangleF GetScaledCroppingRect()
		{
			SizeF scale = getScale();
			RectangleF rect = turn(m_croppingRect, quarterTurns(m_angle), new SizeF(m_image.Width, m_image.Height));
			return new RectangleF(rect.X * scale.Width, rect.Y * scale.Height,
				rect.Width * scale.Width, rect.Height * scale.Height);
		}

		/// <summary>
		/// The size in page units that the whole (uncropped) picture would have as drawn.
		/// </summary>
		public SizeF GetScaledSize()
		{
			SizeF scale = getScale();
			SizeF size = turn(new SizeF(m_image.Width, m_image.Height), quarterTurns(m_angle));
			return new SizeF(size.Width * scale.Width, size.Height * scale.Height);
		}

		/// <summary>
		/// Replaces the picture. A picture of another pixel size is shown whole, at the scale of
		/// the old one; one of the same pixel size keeps the cropping and Size. The encoded data
		/// is given when the bytes of the picture's file are at hand.
		/// </summary>
		protected void setImage(Image image, byte[] data)
		{
			Image oldImage = m_image;
			m_image = image;
			m_imageData = data;
			if (image == null)
			{
				return;
			}
			if (oldImage == null)
			{
				m_croppingRect = new RectangleF(0, 0, image.Width, image.Height);
				// A picture of the document's resolution keeps its pixel size. Mono gives 0 for
				// the resolution of a bitmap made in memory; such a picture keeps its pixel size.
				float resolution = DocumentBase.Resolution;
				m_size = image.HorizontalResolution > 0 && image.VerticalResolution > 0
					? new SizeF(image.Width * resolution / image.HorizontalResolution,
						image.Height * resolution / image.VerticalResolution)
					: new SizeF(image.Width, image.Height);
				return;
			}
			if (oldImage.Size != image.Size)
			{
				SizeF scale = getScale();
				m_croppingRect = new RectangleF(0, 0, image.Width, image.Height);
				SizeF size = turn(new SizeF(image.Width, image.Height), quarterTurns(m_angle));
				m_size = new SizeF(size.Width * scale.Width, size.Height * scale.Height);
			}
		}

		/// <summary>
		/// The encoded picture; a picture without its file's bytes is encoded as PNG.
		/// </summary>
		protected byte[] GetImageData()
		{
			if (m_imageData == null && m_image != null)
			{
				using (MemoryStream stream = new MemoryStream())
				{
					m_image.Save(stream, ImageFormat.Png);
					m_imageData = stream.ToArray();
				}
			}
			return m_imageData;
		}

		/// <summary>
		/// Decodes a picture. The stream stays open, as GDI+ reads from it for the life of the
		/// picture.
		/// </summary>
		protected static Image LoadImage(byte[] data)
		{
			if (data == null)
			{
				return null;
			}
			return Image.FromStream(new MemoryStream(data));
		}

		/// <summary>
		/// Page units per picture pixel, across and down the page, from the shown part and Size.
		/// </summary>
		private SizeF getScale()
		{
			SizeF shown = turn(m_croppingRect.Size, quarterTurns(m_angle));
			return new SizeF(m_size.Width / shown.Width, m_size.Height / shown.Height);
		}

		/// <summary>
		/// The number of clockwise quarter turns, 0 to 3, of an angle in degrees.
		/// </summary>
		protected static int quarterTurns(int angle)
		{
			return (int)Transform.GetRotation(angle);
		}

		protected static SizeF turn(SizeF size, int quarters)
		{
			return quarters % 2 == 0 ? size : new SizeF(size.Height, size.Width);
		}

		/// <summary>
		/// Turns a rectangle lying in a frame of the given size clockwise by quarter turns,
		/// together with the frame. For example, one quarter turn in a 100x50 frame moves
		/// (10, 5, 20, 10) to (35, 10, 10, 20).
		/// </summary>
		protected static RectangleF turn(RectangleF rect, int quarters, SizeF frame)
		{
			switch (quarters)
			{
				case 1:
					return new RectangleF(frame.Height - rect.Bottom, rect.X, rect.Height, rect.Width);
				case 2:
					return new RectangleF(frame.Width - rect.Right, frame.Height - rect.Bottom, rect.Width, rect.Height);
				case 3:
					return new RectangleF(rect.Y, frame.Width - rect.Right, rect.Height, rect.Width);
				default:
					return rect;
			}
		}
		#endregion
	}
}
