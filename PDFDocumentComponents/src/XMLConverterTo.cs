using System.Xml;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Writes the shelf as XML: GraphicsShelf, then ElementsCount and the ShelfElement entries
	/// inside Elements. Subclasses give the destination.
	/// </summary>
	public abstract class XMLConverterTo
	{
		/// <summary>
		/// The writer on the destination; Write closes it.
		/// </summary>
		protected abstract XmlWriter CreateWriter();

		public void Write(GraphicsShelf shelf)
		{
			using (XmlWriter writer = CreateWriter())
			{
				writer.WriteStartElement(typeof(GraphicsShelf).Name);
				writer.WriteElementString("ElementsCount", shelf.ElementsCount.ToString());
				writer.WriteStartElement("Elements");
				for (int i = 0; i < shelf.ElementsCount; i++)
				{
					writer.WriteStartElement(typeof(ShelfElement).Name);
					shelf.GetElement(i).WriteXml(writer);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
		}
	}
}
