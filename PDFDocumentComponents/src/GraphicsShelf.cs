using System.Collections.Generic;

namespace PDFDocumentComponents
{
	/// <summary>
	/// The model of the shape shelf: its entries in the order of the shelf list.
	/// </summary>
	public class GraphicsShelf
	{
		private List<ShelfElement> m_elements = new List<ShelfElement>();

		public GraphicsShelf()
		{
		}

		public int ElementsCount
		{
			get
			{
				return m_elements.Count;
			}
		}

		public ShelfElement GetElement(int index)
		{
			return m_elements[index];
		}

		/// <summary>
		/// Appends an entry.
		/// </summary>
		public void AddElement(ShelfElement element)
		{
			m_elements.Add(element);
		}

		public void DeleteElement(ShelfElement element)
		{
			m_elements.Remove(element);
		}
	}
}
