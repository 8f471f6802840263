using System;
using System.Drawing;
using System.IO;
using System.Xml;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Writes and reads the small value types of the document XML (points, sizes, fonts, colors)
	/// as fixed sequences of elements, and splits file names. Numbers are written in the
	/// invariant culture. Values are written as held; the readers do not scale them.
	/// </summary>
	public static class XmlUtilities
	{
		#region Write
		public static void WriteElement(XmlWriter writer, PointF point)
		{
			writer.WriteStartElement("Point");
			writer.WriteElementString("X", XmlConvert.ToString(point.X));
			writer.WriteElementString("Y", XmlConvert.ToString(point.Y));
			writer.WriteEndElement();
		}

		public static void WriteElement(XmlWriter writer, SizeF size)
		{
			writer.WriteStartElement("Size");
			writer.WriteElementString("Width", XmlConvert.ToString(size.Width));
			writer.WriteElementString("Height", XmlConvert.ToString(size.Height));
			writer.WriteEndElement();
		}

		public static void WriteElement(XmlWriter writer, Font font)
		{
			writer.WriteStartElement("Font");
			writer.WriteElementString("Name", font.FontFamily.Name);
			writer.WriteElementString("Size", XmlConvert.ToString(font.Size));
			writer.WriteElementString("Style", ((int)font.Style).ToString());
			writer.WriteElementString("Unit", ((int)font.Unit).ToString());
			writer.WriteElementString("GdiCharSet", font.GdiCharSet.ToString());
			writer.WriteElementString("GdiVerticalFont", font.GdiVerticalFont ? "1" : "0");
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the color as its ARGB value in an element of the given name.
		/// </summary>
		public static void WriteElement(XmlWriter writer, string name, Color color)
		{
			writer.WriteElementString(name, color.ToArgb().ToString());
		}
		#endregion

		#region Read
		public static PointF ReadElementAsPoint(XmlReader reader)
		{
			reader.ReadStartElement("Point");
			float x = reader.ReadElementContentAsFloat("X", string.Empty);
			float y = reader.ReadElementContentAsFloat("Y", string.Empty);
			reader.ReadEndElement();
			return new PointF(x, y);
		}

		public static SizeF ReadElementAsSize(XmlReader reader)
		{
			reader.ReadStartElement("Size");
			float width = reader.ReadElementContentAsFloat("Width", string.Empty);
			float height = reader.ReadElementContentAsFloat("Height", string.Empty);
			reader.ReadEndElement();
			return new SizeF(width, height);
		}

		public static Font ReadElementAsFont(XmlReader reader)
		{
			reader.ReadStartElement("Font");
			string name = reader.ReadElementContentAsString("Name", string.Empty);
			float size = reader.ReadElementContentAsFloat("Size", string.Empty);
			FontStyle style = (FontStyle)reader.ReadElementContentAsInt("Style", string.Empty);
			GraphicsUnit unit = (GraphicsUnit)reader.ReadElementContentAsInt("Unit", string.Empty);
			byte gdiCharSet = (byte)reader.ReadElementContentAsInt("GdiCharSet", string.Empty);
			bool gdiVerticalFont = reader.ReadElementContentAsBoolean("GdiVerticalFont", string.Empty);
			reader.ReadEndElement();
			return new Font(name, size, style, unit, gdiCharSet, gdiVerticalFont);
		}

		/// <summary>
		/// Reads a color written by WriteElement(writer, name, color); a missing element raises
		/// ArgumentException with its name.
		/// </summary>
		public static Color ReadElementAsColor(XmlReader reader, string name)
		{
			if (!reader.IsStartElement(name))
			{
				throw new ArgumentException(name);
			}
			return Color.FromArgb(reader.ReadElementContentAsInt());
		}

		/// <summary>
		/// Reads a flag written as "1" or "0" under the given name; a missing element raises
		/// ArgumentException with its name.
		/// </summary>
		public static bool ReadElementAsFlag(XmlReader reader, string name)
		{
			if (!reader.IsStartElement(name))
			{
				throw new ArgumentException(name);
			}
			return reader.ReadElementContentAsBoolean();
		}
		#endregion

		#region File names
		/// <summary>
		/// Splits a full file name into its folder and its file name with extension.
		/// </summary>
		public static void GetPathAndFileName(string fullFileName, out string path, out string fileName)
		{
			path = Path.GetDirectoryName(fullFileName);
			fileName = Path.GetFileName(fullFileName);
		}

		public static void GetFileName(string fullFileName, out string fileName)
		{
			fileName = Path.GetFileName(fullFileName);
		}
		#endregion
	}
}
