using System.Xml;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Writes the shelf to a file, which it replaces.
	/// </summary>
	public class XMLConverterToFile : XMLConverterTo
	{
		private string m_fileName;

		public XMLConverterToFile(string fileName)
		{
			m_fileName = fileName;
		}

		protected override XmlWriter CreateWriter()
		{
			return XmlWriter.Create(m_fileName);
		}
	}
}
