using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace PDFDocumentComponents
{
	/// <summary>
	/// A table on a page: a grid of text-block cells laid out by column widths and row heights.
	/// All sizes are unscaled page pixels and all positions are relative to the table's own
	/// top-left corner. A cell position is a Point whose X is the row and whose Y is the column,
	/// and (-1,-1) stands for "no cell".
	/// </summary>
	[Serializable]
	public class SingleTable : UIElementBase, ISerializable, IGraphicsUIElement, IXmlSerializable
	{
		#region Events
		/// <summary>
		/// Rows or columns were added or removed.
		/// </summary>
		public event EventHandler TableStructureChanged;

		/// <summary>
		/// Column widths or row heights changed, so cells may have moved inside the table.
		/// </summary>
		public event EventHandler CellsSizesChenged;

		/// <summary>
		/// The outer size of the table changed.
		/// </summary>
		public event EventHandler SizeChanged;

		/// <summary>
		/// A cell needed more room than its row or column gave it, so the table grew by itself.
		/// </summary>
		public event EventHandler SizeLessThenNeed;

		public event EventHandler SelectedElementsChanged;
		#endregion

		#region Variables
		/// <summary>
		/// The cells by row; every row holds one cell per column.
		/// </summary>
		private List<List<TextBlockWithCarriage>> m_cells = new List<List<TextBlockWithCarriage>>();
		private List<float> m_columnsWidths = new List<float>();
		private List<float> m_rowsHeights = new List<float>();

		/// <summary>
		/// Corners of the selected block of cells, top-left and bottom-right; (-1,-1) when nothing
		/// is selected.
		/// </summary>
		private Point m_selectedFrom = new Point(-1, -1);
		private Point m_selectedTo = new Point(-1, -1);

		private Graphics m_graphics;

		/// <summary>
		/// Size the contour is drawn at (see SetSizeForPurposeDrawContour); empty means the real size.
		/// </summary>
		private SizeF m_contourSize = SizeF.Empty;

		/// <summary>
		/// Set while the table itself resizes its cells, so their SizeChanged is not taken for a
		/// cell asking for more room.
		/// </summary>
		private bool m_isFittingCells;

		/// <summary>
		/// A line may not come closer than this to its neighbour.
		/// </summary>
		private const float MinCellSize = 5f;
		#endregion

		#region Constructors
		/// <summary>
		/// Makes a table of rows x columns empty cells, each column one inch wide and each row a
		/// quarter inch high, grown where a cell needs more.
		/// </summary>
		public SingleTable(int rows, int columns)
		{
			for (int column = 0; column < columns; column++)
			{
				m_columnsWidths.Add(DocumentBase.Resolution);
			}
			for (int row = 0; row < rows; row++)
			{
				m_rowsHeights.Add(DocumentBase.Resolution / 4f);
				List<TextBlockWithCarriage> cells = new List<TextBlockWithCarriage>();
				for (int column = 0; column < columns; column++)
				{
					cells.Add(createCell());
				}
				m_cells.Add(cells);
			}
			fitCells();
		}

		/// <summary>
		/// For UIElement.ReadXml, which creates the body by reflection before reading it.
		/// </summary>
		protected SingleTable()
		{
		}
		#endregion

		#region Serialization
		protected SingleTable(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			m_columnsWidths = (List<float>)info.GetValue("m_columnsWidths", typeof(List<float>));
			m_rowsHeights = (List<float>)info.GetValue("m_rowsHeights", typeof(List<float>));
			// The cells are kept flat, row by row. They are put back into rows in onDeserialized,
			// because nested objects are not complete yet while this constructor runs.
			m_deserializedCells = (List<TextBlockWithCarriage>)info.GetValue("m_cells", typeof(List<TextBlockWithCarriage>));
		}

		private List<TextBlockWithCarriage> m_deserializedCells;

		[OnDeserialized]
		private void onDeserialized(StreamingContext context)
		{
			int columns = m_columnsWidths.Count;
			m_cells = new List<List<TextBlockWithCarriage>>();
			for (int row = 0; row < m_rowsHeights.Count; row++)
			{
				List<TextBlockWithCarriage> cells = m_deserializedCells.GetRange(row * columns, columns);
				for (int column = 0; column < columns; column++)
				{
					attachCell(cells[column]);
				}
				m_cells.Add(cells);
			}
			m_deserializedCells = null;
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_columnsWidths", m_columnsWidths);
			info.AddValue("m_rowsHeights", m_rowsHeights);
			List<TextBlockWithCarriage> cells = new List<TextBlockWithCarriage>();
			for (int row = 0; row < m_cells.Count; row++)
			{
				cells.AddRange(m_cells[row]);
			}
			info.AddValue("m_cells", cells);
		}
		#endregion

		#region IXmlSerializable Members
		public new void WriteXml(XmlWriter writer)
		{
			base.WriteXml(writer);

			writer.WriteElementString("Rows", Rows.ToString(CultureInfo.InvariantCulture));
			writer.WriteElementString("Columns", Columns.ToString(CultureInfo.InvariantCulture));

			writer.WriteStartElement("ColumnsWidths");
			for (int column = 0; column < Columns; column++)
			{
				writer.WriteElementString("Width", XmlConvert.ToString(m_columnsWidths[column]));
			}
			writer.WriteEndElement();

			writer.WriteStartElement("RowsHeights");
			for (int row = 0; row < Rows; row++)
			{
				writer.WriteElementString("Height", XmlConvert.ToString(m_rowsHeights[row]));
			}
			writer.WriteEndElement();

			// Each cell is written as the text block's own XML, inside an element named after its
			// class, the same way UIElement writes a body.
			writer.WriteStartElement("Cells");
			for (int row = 0; row < Rows; row++)
			{
				for (int column = 0; column < Columns; column++)
				{
					writer.WriteStartElement(typeof(TextBlockWithCarriage).Name);
					m_cells[row][column].WriteXml(writer);
					writer.WriteEndElement();
				}
			}
			writer.WriteEndElement();
		}

		public new void ReadXml(XmlReader reader)
		{
			reader.ReadStartElement(typeof(SingleTable).Name);
			base.ReadXml(reader);

			if (!reader.IsStartElement("Rows"))
			{
				throw new ArgumentException("Rows");
			}
			int rows = reader.ReadElementContentAsInt();

			if (!reader.IsStartElement("Columns"))
			{
				throw new ArgumentException("Columns");
			}
			int columns = reader.ReadElementContentAsInt();

			m_columnsWidths = readSizes(reader, "ColumnsWidths", "Width", columns);
			m_rowsHeights = readSizes(reader, "RowsHeights", "Height", rows);

			if (!reader.IsStartElement("Cells"))
			{
				throw new ArgumentException("Cells");
			}
			// An empty Cells element is self-closing and has no end tag of its own.
			bool isEmpty = reader.IsEmptyElement;
			reader.ReadStartElement();
			m_cells = new List<List<TextBlockWithCarriage>>();
			for (int row = 0; row < rows; row++)
			{
				List<TextBlockWithCarriage> cells = new List<TextBlockWithCarriage>();
				for (int column = 0; column < columns; column++)
				{
					if (!reader.IsStartElement(typeof(TextBlockWithCarriage).Name))
					{
						throw new ArgumentException(typeof(TextBlockWithCarriage).Name);
					}
					// The text block consumes its own wrapper element.
					TextBlockWithCarriage cell = new TextBlockWithCarriage();
					cell.ReadXml(reader);
					attachCell(cell);
					cells.Add(cell);
				}
				m_cells.Add(cells);
			}
			if (!isEmpty)
			{
				reader.ReadEndElement();
			}

			fitCells();

			reader.ReadEndElement();
		}

		/// <summary>
		/// Reads count sizes from a list element; they are stored unscaled and multiplied by
		/// DocumentBase.ResolutionFactor like every other size read from XML.
		/// </summary>
		private static List<float> readSizes(XmlReader reader, string listName, string itemName, int count)
		{
			if (!reader.IsStartElement(listName))
			{
				throw new ArgumentException(listName);
			}
			bool isEmpty = reader.IsEmptyElement;
			reader.ReadStartElement();
			List<float> sizes = new List<float>();
			for (int i = 0; i < count; i++)
			{
				if (!reader.IsStartElement(itemName))
				{
					throw new ArgumentException(itemName);
				}
				sizes.Add(reader.ReadElementContentAsFloat() * DocumentBase.ResolutionFactor);
			}
			if (!isEmpty)
			{
				reader.ReadEndElement();
			}
			return sizes;
		}
		#endregion

		#region Properties
		public Graphics Graphics
		{
			get
			{
				return m_graphics;
			}
			set
			{
				m_graphics = value;
				forEachCell(delegate (TextBlockWithCarriage cell) { cell.Graphics = value; });
			}
		}

		/// <summary>
		/// The cells share the table's page, so they draw at its zoom.
		/// </summary>
		public override PageBase Page
		{
			get
			{
				return base.Page;
			}
			set
			{
				base.Page = value;
				forEachCell(delegate (TextBlockWithCarriage cell) { cell.Page = value; });
			}
		}

		/// <summary>
		/// The sum of the column widths by the sum of the row heights. Setting it scales every
		/// column and row in proportion; a row or column whose cells need more room stays larger,
		/// so the table can end up bigger than asked.
		/// </summary>
		public override SizeF Size
		{
			get
			{
				return new SizeF(sum(m_columnsWidths, m_columnsWidths.Count), sum(m_rowsHeights, m_rowsHeights.Count));
			}
			set
			{
				SizeF size = Size;
				if (size.Width > 0)
				{
					scale(m_columnsWidths, value.Width / size.Width);
				}
				if (size.Height > 0)
				{
					scale(m_rowsHeights, value.Height / size.Height);
				}
				fitCells();
				onSizeChanged();
			}
		}

		public int Rows
		{
			get
			{
				return m_rowsHeights.Count;
			}
		}

		public int Columns
		{
			get
			{
				return m_columnsWidths.Count;
			}
		}

		/// <summary>
		/// Top-left corner of the selected block of cells, (-1,-1) when nothing is selected.
		/// </summary>
		public Point SelectedFrom
		{
			get
			{
				return m_selectedFrom;
			}
		}

		/// <summary>
		/// Bottom-right corner of the selected block of cells, (-1,-1) when nothing is selected.
		/// </summary>
		public Point SelectedTo
		{
			get
			{
				return m_selectedTo;
			}
		}

		public int SelectedCount
		{
			get
			{
				if (m_selectedFrom.X < 0)
				{
					return 0;
				}
				return (m_selectedTo.X - m_selectedFrom.X + 1) * (m_selectedTo.Y - m_selectedFrom.Y + 1);
			}
		}
		#endregion

		#region Drawing
		/// <summary>
		/// Draws the cells at their places. On screen (not while printing) a light grid shows the
		/// cell edges, so a table whose cells have no borders can still be seen, and a block of
		/// several selected cells is shaded.
		/// </summary>
		public override void Draw(float left, float top, bool contour)
		{
			float zoom = Page.Document.LogZoom;
			if (contour)
			{
				drawContour(left, top, zoom);
				return;
			}

			GraphicsState state = m_graphics.Save();
			if (!PrintingState)
			{
				drawGrid(left, top, zoom, 1f, 1f, Color.LightGray, DashStyle.Dot);
			}

			for (int row = 0; row < Rows; row++)
			{
				for (int column = 0; column < Columns; column++)
				{
					TextBlockWithCarriage cell = m_cells[row][column];
					PointF location = GetElementLocation(row, column);
					cell.Graphics = m_graphics;
					cell.PrintingState = PrintingState;
					cell.Draw(left + location.X, top + location.Y, false);
				}
			}

			if (!PrintingState && SelectedCount > 1)
			{
				PointF from = GetElementLocation(m_selectedFrom.X, m_selectedFrom.Y);
				RectangleF rect = new RectangleF(left + from.X, top + from.Y,
					GetColumnLeft(m_selectedTo.Y + 1) - from.X, GetRowTop(m_selectedTo.X + 1) - from.Y);
				using (Brush brush = new SolidBrush(Color.FromArgb(70, SystemColors.Highlight)))
				{
					m_graphics.FillRectangle(brush, UIutility.ScaleRect(rect, zoom));
				}
			}
			m_graphics.Restore(state);
		}

		/// <summary>
		/// Outline and grid of the table at the contour size, dashed.
		/// </summary>
		private void drawContour(float left, float top, float zoom)
		{
			SizeF size = Size;
			float scaleX = 1f;
			float scaleY = 1f;
			if (!m_contourSize.IsEmpty && size.Width > 0 && size.Height > 0)
			{
				scaleX = m_contourSize.Width / size.Width;
				scaleY = m_contourSize.Height / size.Height;
			}
			drawGrid(left, top, zoom, scaleX, scaleY, Color.Black, DashStyle.Dash);
		}

		private void drawGrid(float left, float top, float zoom, float scaleX, float scaleY, Color color, DashStyle dashStyle)
		{
			SizeF size = Size;
			float x0 = left * zoom;
			float y0 = top * zoom;
			float width = size.Width * scaleX * zoom;
			float height = size.Height * scaleY * zoom;
			using (Pen pen = new Pen(color))
			{
				pen.DashStyle = dashStyle;
				for (int column = 0; column <= Columns; column++)
				{
					float x = x0 + GetColumnLeft(column) * scaleX * zoom;
					m_graphics.DrawLine(pen, x, y0, x, y0 + height);
				}
				for (int row = 0; row <= Rows; row++)
				{
					float y = y0 + GetRowTop(row) * scaleY * zoom;
					m_graphics.DrawLine(pen, x0, y, x0 + width, y);
				}
			}
		}

		/// <summary>
		/// Only remembers the size for the contour; the columns and rows keep their sizes, so
		/// putting the old size back leaves the table exactly as it was.
		/// </summary>
		public override void SetSizeForPurposeDrawContour(SizeF size)
		{
			m_contourSize = size;
		}

		public override bool Contains(PointF pt)
		{
			return new RectangleF(PointF.Empty, Size).Contains(pt);
		}

		/// <summary>
		/// The widest cell border, so invalidating the table also covers borders drawn over its
		/// outer edge.
		/// </summary>
		public override float GetUnScaledLineWidthForElement()
		{
			float width = 0;
			forEachCell(delegate (TextBlockWithCarriage cell) { width = Math.Max(width, cell.GetUnScaledLineWidthForElement()); });
			return width;
		}
		#endregion

		#region Columns and rows sizes
		public float GetColumnWidth(int column)
		{
			return m_columnsWidths[column];
		}

		public float GetRowHeight(int row)
		{
			return m_rowsHeights[row];
		}

		/// <summary>
		/// Sets one column width (grown again if its cells need more). notify raises
		/// CellsSizesChenged and SizeChanged; callers that report the change themselves pass
		/// false.
		/// </summary>
		public void SetColumnWidth(int column, float width, bool notify)
		{
			m_columnsWidths[column] = width;
			fitCells();
			if (notify)
			{
				onCellsSizesChanged();
				onSizeChanged();
			}
		}

		/// <summary>
		/// Sets one row height (grown again if its cells need more); notify as for SetColumnWidth.
		/// </summary>
		public void SetRowHeight(int row, float height, bool notify)
		{
			m_rowsHeights[row] = height;
			fitCells();
			if (notify)
			{
				onCellsSizesChanged();
				onSizeChanged();
			}
		}

		/// <summary>
		/// Moves the line between two neighbouring columns: both widths are set at once.
		/// </summary>
		public void SetPairColumnsWidth(int firstColumn, int secondColumn, float firstWidth, float secondWidth)
		{
			m_columnsWidths[firstColumn] = firstWidth;
			m_columnsWidths[secondColumn] = secondWidth;
			if (fitCells())
			{
				onSizeChanged();
			}
			onCellsSizesChanged();
		}

		public void SetPairRowsHeight(int firstRow, int secondRow, float firstHeight, float secondHeight)
		{
			m_rowsHeights[firstRow] = firstHeight;
			m_rowsHeights[secondRow] = secondHeight;
			if (fitCells())
			{
				onSizeChanged();
			}
			onCellsSizesChanged();
		}

		/// <summary>
		/// Offset of the vertical line index from the table's left edge: 0 is the left edge and
		/// Columns the right edge.
		/// </summary>
		public float GetColumnLeft(int index)
		{
			return sum(m_columnsWidths, index);
		}

		/// <summary>
		/// Offset of the horizontal line index from the table's top edge: 0 is the top edge and
		/// Rows the bottom edge.
		/// </summary>
		public float GetRowTop(int index)
		{
			return sum(m_rowsHeights, index);
		}

		/// <summary>
		/// Leftmost place the vertical line index may be dragged to: MinCellSize right of the
		/// previous line, or for the left edge the left edge of the page.
		/// </summary>
		public float GetMinColumnLeft(int index)
		{
			if (index == 0)
			{
				return -getTableLocation().X;
			}
			return GetColumnLeft(index - 1) + MinCellSize;
		}

		/// <summary>
		/// Rightmost place the vertical line index may be dragged to: MinCellSize left of the next
		/// line; the right edge has no limit.
		/// </summary>
		public float GetMaxColumnLeft(int index)
		{
			if (index == Columns)
			{
				return float.MaxValue;
			}
			return GetColumnLeft(index + 1) - MinCellSize;
		}

		public float GetMinRowTop(int index)
		{
			if (index == 0)
			{
				return -getTableLocation().Y;
			}
			return GetRowTop(index - 1) + MinCellSize;
		}

		public float GetMaxRowTop(int index)
		{
			if (index == Rows)
			{
				return float.MaxValue;
			}
			return GetRowTop(index + 1) - MinCellSize;
		}
		#endregion

		#region Cells
		/// <summary>
		/// The cell body, a TextBlockWithCarriage.
		/// </summary>
		public UIElementBase GetElement(int row, int column)
		{
			return m_cells[row][column];
		}

		/// <summary>
		/// Top-left corner of the cell, relative to the table.
		/// </summary>
		public PointF GetElementLocation(int row, int column)
		{
			return new PointF(GetColumnLeft(column), GetRowTop(row));
		}

		/// <summary>
		/// The cell under a point given relative to the table, or (-1,-1) outside the table.
		/// </summary>
		public Point GetElementPosition(PointF location)
		{
			int row = indexAt(m_rowsHeights, location.Y);
			int column = indexAt(m_columnsWidths, location.X);
			if (row < 0 || column < 0)
			{
				return new Point(-1, -1);
			}
			return new Point(row, column);
		}

		/// <summary>
		/// Where the cell is in the table, or (-1,-1) if it is not one of its cells.
		/// </summary>
		public Point GetElementPosition(TextBlockWithCarriage cell)
		{
			for (int row = 0; row < Rows; row++)
			{
				int column = m_cells[row].IndexOf(cell);
				if (column >= 0)
				{
					return new Point(row, column);
				}
			}
			return new Point(-1, -1);
		}

		/// <summary>
		/// The cell after position, going along the row and then on to the next row. After the
		/// last cell (or for a position outside the table) it is (0,0), which callers take as "no
		/// next cell".
		/// </summary>
		public Point GetNextPosition(Point position)
		{
			if (position.X < 0 || position.Y < 0 || position.X >= Rows || position.Y >= Columns)
			{
				return Point.Empty;
			}
			if (position.Y + 1 < Columns)
			{
				return new Point(position.X, position.Y + 1);
			}
			if (position.X + 1 < Rows)
			{
				return new Point(position.X + 1, 0);
			}
			return Point.Empty;
		}
		#endregion

		#region Selection
		/// <summary>
		/// Selects the block of cells between two corners (given in any order); (-1,-1) clears
		/// the selection. SelectedElementsChanged is raised in every case.
		/// </summary>
		public void SetSelectedPositions(Point from, Point to)
		{
			if (from.X < 0 || from.Y < 0 || to.X < 0 || to.Y < 0)
			{
				m_selectedFrom = new Point(-1, -1);
				m_selectedTo = new Point(-1, -1);
			}
			else
			{
				m_selectedFrom = new Point(Math.Min(from.X, to.X), Math.Min(from.Y, to.Y));
				m_selectedTo = new Point(Math.Max(from.X, to.X), Math.Max(from.Y, to.Y));
			}
			if (SelectedElementsChanged != null)
			{
				SelectedElementsChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The selected cells row by row; empty when nothing is selected.
		/// </summary>
		public List<TextBlockWithCarriage> GetSelectedElements()
		{
			List<TextBlockWithCarriage> cells = new List<TextBlockWithCarriage>();
			for (int row = m_selectedFrom.X; row >= 0 && row <= m_selectedTo.X; row++)
			{
				for (int column = m_selectedFrom.Y; column <= m_selectedTo.Y; column++)
				{
					cells.Add(m_cells[row][column]);
				}
			}
			return cells;
		}

		/// <summary>
		/// The selected cells as elements placed on the page, so commands can change and redraw
		/// them like any text block.
		/// </summary>
		public List<UIElement> GetSelectedUIElements()
		{
			PointF tableLocation = getTableLocation();
			List<UIElement> elements = new List<UIElement>();
			for (int row = m_selectedFrom.X; row >= 0 && row <= m_selectedTo.X; row++)
			{
				for (int column = m_selectedFrom.Y; column <= m_selectedTo.Y; column++)
				{
					PointF location = GetElementLocation(row, column) + new SizeF(tableLocation);
					elements.Add(new UIElement(m_cells[row][column], location));
				}
			}
			return elements;
		}

		/// <summary>
		/// Whether at least one cell is an edit box, which makes the table fillable.
		/// </summary>
		public bool ContainsEditBlock()
		{
			bool contains = false;
			forEachCell(delegate (TextBlockWithCarriage cell) { contains |= cell.IsEditBlock; });
			return contains;
		}

		/// <summary>
		/// Whether at least one cell is not an edit box.
		/// </summary>
		public bool ContainsNotOnlyEditBlock()
		{
			bool contains = false;
			forEachCell(delegate (TextBlockWithCarriage cell) { contains |= !cell.IsEditBlock; });
			return contains;
		}
		#endregion

		#region Structure
		/// <summary>
		/// Inserts count empty rows before row index (index Rows appends). The new rows take the
		/// height of the row they are inserted next to.
		/// </summary>
		public void InsertRows(int index, int count)
		{
			float height = Rows == 0 ? DocumentBase.Resolution / 4f : m_rowsHeights[Math.Min(index, Rows - 1)];
			Structure before = (Structure)GetStructure();
			for (int i = 0; i < count; i++)
			{
				List<TextBlockWithCarriage> cells = new List<TextBlockWithCarriage>();
				for (int column = 0; column < Columns; column++)
				{
					cells.Add(createCell());
				}
				m_cells.Insert(index, cells);
				m_rowsHeights.Insert(index, height);
			}
			onStructureChanged(before);
		}

		/// <summary>
		/// Removes count rows starting at row index.
		/// </summary>
		public void DeleteRows(int index, int count)
		{
			Structure before = (Structure)GetStructure();
			m_cells.RemoveRange(index, count);
			m_rowsHeights.RemoveRange(index, count);
			onStructureChanged(before);
		}

		/// <summary>
		/// Inserts count empty columns before column index (index Columns appends). The new
		/// columns take the width of the column they are inserted next to.
		/// </summary>
		public void InsertColumns(int index, int count)
		{
			float width = Columns == 0 ? DocumentBase.Resolution : m_columnsWidths[Math.Min(index, Columns - 1)];
			Structure before = (Structure)GetStructure();
			for (int i = 0; i < count; i++)
			{
				for (int row = 0; row < Rows; row++)
				{
					m_cells[row].Insert(index, createCell());
				}
				m_columnsWidths.Insert(index, width);
			}
			onStructureChanged(before);
		}

		/// <summary>
		/// Removes count columns starting at column index.
		/// </summary>
		public void DeleteColumns(int index, int count)
		{
			Structure before = (Structure)GetStructure();
			for (int row = 0; row < Rows; row++)
			{
				m_cells[row].RemoveRange(index, count);
			}
			m_columnsWidths.RemoveRange(index, count);
			onStructureChanged(before);
		}

		/// <summary>
		/// A snapshot of the grid for undo: the cells themselves (not copies), the column widths
		/// and the row heights. Hand it back to SetStructure to restore the table.
		/// </summary>
		public object GetStructure()
		{
			Structure structure = new Structure();
			structure.ColumnsWidths = new List<float>(m_columnsWidths);
			structure.RowsHeights = new List<float>(m_rowsHeights);
			structure.Cells = new List<List<TextBlockWithCarriage>>();
			for (int row = 0; row < m_cells.Count; row++)
			{
				structure.Cells.Add(new List<TextBlockWithCarriage>(m_cells[row]));
			}
			return structure;
		}

		/// <summary>
		/// Puts back a grid taken with GetStructure. The snapshot is copied, so it can be used
		/// again.
		/// </summary>
		public void SetStructure(object structure)
		{
			Structure before = (Structure)GetStructure();
			Structure after = (Structure)structure;
			m_columnsWidths = new List<float>(after.ColumnsWidths);
			m_rowsHeights = new List<float>(after.RowsHeights);
			m_cells = new List<List<TextBlockWithCarriage>>();
			for (int row = 0; row < after.Cells.Count; row++)
			{
				m_cells.Add(new List<TextBlockWithCarriage>(after.Cells[row]));
			}
			onStructureChanged(before);
		}

		/// <summary>
		/// Grid held by a structure snapshot.
		/// </summary>
		private class Structure
		{
			public List<List<TextBlockWithCarriage>> Cells;
			public List<float> ColumnsWidths;
			public List<float> RowsHeights;
		}

		/// <summary>
		/// After the grid changed: cells that left are let go and new ones taken in, the cells are
		/// fitted again, the selection follows its corner cells (or is cleared when one of them is
		/// gone), and the listeners are told.
		/// </summary>
		private void onStructureChanged(Structure before)
		{
			TextBlockWithCarriage fromCell = null;
			TextBlockWithCarriage toCell = null;
			if (m_selectedFrom.X >= 0)
			{
				fromCell = before.Cells[m_selectedFrom.X][m_selectedFrom.Y];
				toCell = before.Cells[m_selectedTo.X][m_selectedTo.Y];
			}

			List<TextBlockWithCarriage> oldCells = new List<TextBlockWithCarriage>();
			for (int row = 0; row < before.Cells.Count; row++)
			{
				oldCells.AddRange(before.Cells[row]);
			}
			foreach (TextBlockWithCarriage cell in oldCells)
			{
				cell.SizeChanged -= cell_SizeChanged;
			}
			forEachCell(attachCell);

			fitCells();

			Point from = fromCell != null ? GetElementPosition(fromCell) : new Point(-1, -1);
			Point to = toCell != null ? GetElementPosition(toCell) : new Point(-1, -1);
			if (TableStructureChanged != null)
			{
				TableStructureChanged(this, EventArgs.Empty);
			}
			SetSelectedPositions(from, to);
			onCellsSizesChanged();
			onSizeChanged();
		}
		#endregion

		#region Helpers
		/// <summary>
		/// A new empty cell, bordered so the grid shows, whose text wraps at the column width.
		/// </summary>
		private TextBlockWithCarriage createCell()
		{
			TextBlockWithCarriage cell = new TextBlockWithCarriage();
			cell.ShowBorder = true;
			cell.Wordwrap = true;
			attachCell(cell);
			return cell;
		}

		/// <summary>
		/// Makes the block a cell of this table: marked as a table cell, on the table's page and
		/// graphics, and watched for growing. Safe to call again for a cell already attached.
		/// </summary>
		private void attachCell(TextBlockWithCarriage cell)
		{
			cell.IsTableCell = true;
			cell.Page = m_page;
			if (m_graphics != null)
			{
				cell.Graphics = m_graphics;
			}
			cell.SizeChanged -= cell_SizeChanged;
			cell.SizeChanged += cell_SizeChanged;
		}

		private void forEachCell(Action<TextBlockWithCarriage> action)
		{
			for (int row = 0; row < m_cells.Count; row++)
			{
				for (int column = 0; column < m_cells[row].Count; column++)
				{
					action(m_cells[row][column]);
				}
			}
		}

		/// <summary>
		/// Gives every cell the size of its column and row, then grows any row or column whose
		/// cells kept a larger size because their content needs it, and repeats until the sizes
		/// hold (at most three rounds). Returns whether anything grew.
		/// </summary>
		private bool fitCells()
		{
			bool grew = false;
			m_isFittingCells = true;
			try
			{
				for (int round = 0; round < 3; round++)
				{
					for (int row = 0; row < Rows; row++)
					{
						for (int column = 0; column < Columns; column++)
						{
							m_cells[row][column].Size = new SizeF(m_columnsWidths[column], m_rowsHeights[row]);
						}
					}
					if (!growToCells())
					{
						break;
					}
					grew = true;
				}
			}
			finally
			{
				m_isFittingCells = false;
			}
			return grew;
		}

		/// <summary>
		/// Widens each column and heightens each row to its largest cell. Returns whether
		/// anything grew.
		/// </summary>
		private bool growToCells()
		{
			bool grew = false;
			for (int row = 0; row < Rows; row++)
			{
				for (int column = 0; column < Columns; column++)
				{
					SizeF size = m_cells[row][column].Size;
					if (size.Width > m_columnsWidths[column])
					{
						m_columnsWidths[column] = size.Width;
						grew = true;
					}
					if (size.Height > m_rowsHeights[row])
					{
						m_rowsHeights[row] = size.Height;
						grew = true;
					}
				}
			}
			return grew;
		}

		/// <summary>
		/// A cell grew (text typed into it): its row and column grow with it and the other cells
		/// follow.
		/// </summary>
		private void cell_SizeChanged(object sender, EventArgs e)
		{
			if (m_isFittingCells)
			{
				return;
			}
			bool grew = growToCells();
			grew |= fitCells();
			if (grew)
			{
				if (SizeLessThenNeed != null)
				{
					SizeLessThenNeed(this, EventArgs.Empty);
				}
				onCellsSizesChanged();
				onSizeChanged();
			}
		}

		/// <summary>
		/// Where the table's element stands on its page, found by looking for the element whose
		/// body is this table; (0,0) when the table is not on a page.
		/// </summary>
		private PointF getTableLocation()
		{
			if (m_page != null)
			{
				for (int i = 0; i < m_page.ElementsCount; i++)
				{
					UIElement element = m_page.GetElement(i);
					if (object.ReferenceEquals(element.Body, this))
					{
						return element.Location;
					}
				}
			}
			return PointF.Empty;
		}

		/// <summary>
		/// Index of the size band that holds value, counting from 0 at the start; the far edge
		/// belongs to the last band. -1 outside.
		/// </summary>
		private static int indexAt(List<float> sizes, float value)
		{
			if (value < 0)
			{
				return -1;
			}
			float end = 0;
			for (int i = 0; i < sizes.Count; i++)
			{
				end += sizes[i];
				if (value < end || (i == sizes.Count - 1 && value == end))
				{
					return i;
				}
			}
			return -1;
		}

		private static float sum(List<float> sizes, int count)
		{
			float result = 0;
			for (int i = 0; i < count; i++)
			{
				result += sizes[i];
			}
			return result;
		}

		private static void scale(List<float> sizes, float factor)
		{
			for (int i = 0; i < sizes.Count; i++)
			{
				sizes[i] *= factor;
			}
		}

		private void onCellsSizesChanged()
		{
			if (CellsSizesChenged != null)
			{
				CellsSizesChenged(this, EventArgs.Empty);
			}
		}

		private void onSizeChanged()
		{
			if (SizeChanged != null)
			{
				SizeChanged(this, EventArgs.Empty);
			}
		}
		#endregion
	}
}
