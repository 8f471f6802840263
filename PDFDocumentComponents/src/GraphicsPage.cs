using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace PDFDocumentComponents
{
	/// <summary>
	/// The page of a GraphicsDocument: hit testing, the order of elements, and the page in the
	/// clipboard (binary) and in the document file (XML).
	/// </summary>
	[Serializable]
	public class GraphicsPage : PageBase, ISerializable, IXmlSerializable
	{
		#region Constants
		/// <summary>
		/// Returned by the hit test when neither an element nor the background is hit.
		/// </summary>
		public const int CONST_NO_ELEMENT = -3;

		/// <summary>
		/// Returned by the hit test when only the background is hit.
		/// </summary>
		public const int CONST_BACKGROUND = -1;
		#endregion

		#region Static variables
		private static XmlSerializer s_elementSerializer;
		#endregion

		#region Constructors
		public GraphicsPage()
			: base()
		{
		}

		/// <summary>
		/// A page of the given resolution and portrait size in pixels.
		/// </summary>
		public GraphicsPage(int dpi, int width, int height, bool landscape)
			: base()
		{
			SetPageSize(dpi, width, height, landscape);
		}

		protected GraphicsPage(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		#endregion

		#region Static methods
		/// <summary>
		/// A deep copy of the page made through binary serialization; the copy belongs to no
		/// document.
		/// </summary>
		public static GraphicsPage MakePageClone(GraphicsPage page)
		{
			BinaryFormatter formatter = new BinaryFormatter();
			using (MemoryStream stream = new MemoryStream())
			{
				formatter.Serialize(stream, page);
				stream.Position = 0;
				return (GraphicsPage)formatter.Deserialize(stream);
			}
		}

		private static XmlSerializer ElementSerializer
		{
			get
			{
				if (s_elementSerializer == null)
				{
					s_elementSerializer = new XmlSerializer(typeof(UIElement));
				}
				return s_elementSerializer;
			}
		}
		#endregion

		#region Hit test
		/// <summary>
		/// The index of the top-most element at a point of the page, or -1.
		/// </summary>
		public int GetElement(PointF location)
		{
			for (int i = 0; i < m_elements.Count; i++)
			{
				if (hit(m_elements[i], location))
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// The index of the top-most element at a point of the page; CONST_BACKGROUND (-1) when only
		/// the background is hit, CONST_NO_ELEMENT (-3) when nothing is. Frozen elements are
		/// passed over unless returnIfFreezed; in the filler every element but the form controls,
		/// the tables with edit cells and those marked IsInFillerChangeable counts as frozen.
		/// </summary>
		public int GetElement(PointF location, bool returnIfFreezed, bool isFiller)
		{
			for (int i = 0; i < m_elements.Count; i++)
			{
				UIElement element = m_elements[i];
				SingleTable table = element.Body as SingleTable;
				bool freezed = element.Body.IsFreezed || (isFiller && !UIElementUtilities.IsControl(element)
					&& !(table != null && table.ContainsEditBlock()) && !element.Body.IsInFillerChangeable);
				if ((returnIfFreezed || !freezed) && hit(element, location))
				{
					return i;
				}
			}
			if (m_background != null && hit(m_background, location))
			{
				return CONST_BACKGROUND;
			}
			return CONST_NO_ELEMENT;
		}

		private static bool hit(UIElement element, PointF location)
		{
			return element.Body.Contains(new PointF(location.X - element.Location.X, location.Y - element.Location.Y));
		}
		#endregion

		#region Queries
		/// <summary>
		/// The given elements in the order of the page, the top-most first; elements that are not
		/// on the page come last.
		/// </summary>
		public List<UIElement> SortElements(List<UIElement> elements)
		{
			List<UIElement> sorted = new List<UIElement>(elements.Count);
			for (int i = 0; i < m_elements.Count; i++)
			{
				if (elements.Contains(m_elements[i]))
				{
					sorted.Add(m_elements[i]);
				}
			}
			for (int i = 0; i < elements.Count; i++)
			{
				if (!sorted.Contains(elements[i]))
				{
					sorted.Add(elements[i]);
				}
			}
			return sorted;
		}

		/// <summary>
		/// The text blocks of the page in page order.
		/// </summary>
		public List<UIElement> GetAllTextElements()
		{
			return m_elements.FindAll(element => element.Body is TextBlockWithCarriage);
		}

		/// <summary>
		/// True when a text block of the page, or a cell of a table, holds a formula.
		/// </summary>
		public bool ContainsFormulas()
		{
			for (int i = 0; i < m_elements.Count; i++)
			{
				foreach (UIElementBase body in DocumentBase.GetBodies(m_elements[i]))
				{
					TextBlockWithCarriage block = body as TextBlockWithCarriage;
					if (block != null && block.Format.ContainsFormula)
					{
						return true;
					}
				}
			}
			return false;
		}
		#endregion

		#region IXmlSerializable Members
		public XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// Writes the paper, the back colour, the background, the eraser region and the elements
		/// (index 0 first). The caller writes the GraphicsPage element around it.
		/// </summary>
		public void WriteXml(XmlWriter writer)
		{
			writer.WriteElementString("PageResolution", m_resolution.ToString());
			writer.WriteElementString("PaperKind", ((int)m_paperKind).ToString());
			writer.WriteElementString("PageWidth", m_pageWidth.ToString());
			writer.WriteElementString("PageHeight", m_pageHeight.ToString());
			writer.WriteElementString("Landscape", m_landscape ? "1" : "0");
			XmlUtilities.WriteElement(writer, "BackColor", m_backColor);
			writeOptionalElement(writer, "Background", m_background);
			writeOptionalElement(writer, "EraserRegion", m_eraserRegion);
			writer.WriteElementString("ElementsCount", m_elements.Count.ToString());
			writer.WriteStartElement("Elements");
			for (int i = 0; i < m_elements.Count; i++)
			{
				ElementSerializer.Serialize(writer, m_elements[i]);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Reads the GraphicsPage element written by WriteXml, its start and end tags included.
		/// Sizes are scaled by DocumentBase.ResolutionFactor.
		/// </summary>
		public void ReadXml(XmlReader reader)
		{
			reader.ReadStartElement(typeof(GraphicsPage).Name);
			float factor = DocumentBase.ResolutionFactor;
			m_resolution = (int)Math.Round(readInt(reader, "PageResolution") * factor);
			m_paperKind = (PaperKind)readInt(reader, "PaperKind");
			m_pageWidth = (int)Math.Round(readInt(reader, "PageWidth") * factor);
			m_pageHeight = (int)Math.Round(readInt(reader, "PageHeight") * factor);
			m_landscape = readInt(reader, "Landscape") != 0;
			m_backColor = XmlUtilities.ReadElementAsColor(reader, "BackColor");
			m_background = readOptionalElement(reader, "Background");
			m_eraserRegion = readOptionalElement(reader, "EraserRegion");
			int count = readInt(reader, "ElementsCount");
			if (!reader.IsStartElement("Elements"))
			{
				throw new ArgumentException("Elements");
			}
			m_elements.Clear();
			if (count == 0)
			{
				reader.Skip();
			}
			else
			{
				reader.ReadStartElement();
				for (int i = 0; i < count; i++)
				{
					m_elements.Add((UIElement)ElementSerializer.Deserialize(reader));
				}
				reader.ReadEndElement();
			}
			attachElements();
			reader.ReadEndElement();
		}

		private static int readInt(XmlReader reader, string name)
		{
			if (!reader.IsStartElement(name))
			{
				throw new ArgumentException(name);
			}
			return reader.ReadElementContentAsInt();
		}

		private static void writeOptionalElement(XmlWriter writer, string name, UIElement element)
		{
			if (element == null)
			{
				return;
			}
			writer.WriteStartElement(name);
			ElementSerializer.Serialize(writer, element);
			writer.WriteEndElement();
		}

		private static UIElement readOptionalElement(XmlReader reader, string name)
		{
			if (!reader.IsStartElement(name))
			{
				return null;
			}
			reader.ReadStartElement();
			UIElement element = (UIElement)ElementSerializer.Deserialize(reader);
			reader.ReadEndElement();
			return element;
		}
		#endregion
	}
}
