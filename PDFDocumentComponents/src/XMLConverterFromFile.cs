/*
 * Supplies ReadShelf with its source: an XML reader opened on the file named at construction.
 */
using System.Xml;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Reads the shelf from a file.
	/// </summary>
	public class XMLConverterFromFile : XMLConverterFrom
	{
		private string m_fileName;

		public XMLConverterFromFile(string fileName)
		{
			m_fileName = fileName;
		}

		protected override XmlReader CreateReader()
		{
			XmlReaderSettings settings = new XmlReaderSettings();
			// Whitespace between elements is dropped, so each read lands on the next element.
			settings.IgnoreWhitespace = true;
			return XmlReader.Create(m_fileName, settings);
		}
	}
}
