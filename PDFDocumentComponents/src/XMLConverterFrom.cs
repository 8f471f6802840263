using System;
using System.Xml;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Reads the shelf written by XMLConverterTo. Subclasses give the source.
	/// </summary>
	public abstract class XMLConverterFrom
	{
		/// <summary>
		/// The reader on the source; ReadShelf closes it.
		/// </summary>
		protected abstract XmlReader CreateReader();

		/// <summary>
		/// The shelf read, or null when the source can't be read as a shelf.
		/// </summary>
		public GraphicsShelf ReadShelf()
		{
			GraphicsShelf shelf = new GraphicsShelf();
			try
			{
				using (XmlReader reader = CreateReader())
				{
					reader.MoveToContent();
					reader.ReadStartElement(typeof(GraphicsShelf).Name);
					if (!reader.IsStartElement("ElementsCount"))
					{
						throw new ArgumentException("ElementsCount");
					}
					int count = reader.ReadElementContentAsInt();
					if (!reader.IsStartElement("Elements"))
					{
						throw new ArgumentException("Elements");
					}
					if (count == 0)
					{
						return shelf;
					}
					reader.ReadStartElement();
					for (int i = 0; i < count; i++)
					{
						// ShelfElement reads its own start and end tags.
						ShelfElement element = (ShelfElement)Activator.CreateInstance(typeof(ShelfElement), true);
						element.ReadXml(reader);
						shelf.AddElement(element);
					}
				}
			}
			catch (Exception ex)
			{
				Log.WriteException(ex);
				return null;
			}
			finally
			{
				// ShelfElement sets the version of the entries it reads.
				DocumentBase.CurrentVersion = DocumentBase.Version;
			}
			return shelf;
		}
	}
}
