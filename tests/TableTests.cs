/*
 * Checks SingleTable from the table tool's dialog through row insertion, text growth and saving.
 * Cells are TextBlockWithCarriage objects addressed by row and column. GetElement,
 * GetElementLocation and GetElementPosition translate between positions, points and cell objects.
 * A structural edit is undone by passing the object from GetStructure back to SetStructure. Saving
 * is checked through XmlSerializer on the wrapping UIElement and through the binary
 * MakeElementClone.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using PDFDocumentComponents;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tables: made by the table tool, rows inserted, cell text saved and read back.
    /// </summary>
    public class TableTests
    {
        [Fact]
        public void TableToolMakesTheRowsAndColumnsAsked()
        {
            // The tool asks through InsertTableDialog; the user types 4 rows and 2 columns and
            // presses OK.
            Point parameters;
            // While the using block is open, TestSupport.Answer fills the dialog's two boxes and
            // presses OK. GetTableParameters returns rows as X and columns as Y, as the
            // constructor call below uses them.
            using (TestSupport.Answer<InsertTableDialog>(dialog =>
            {
                dialog.Controls["textBox1"].Text = "4";
                dialog.Controls["textBox2"].Text = "2";
                ((Button)dialog.Controls["okButton"]).PerformClick();
            }))
            {
                parameters = AddNewElementCommand.GetTableParameters();
            }

            SingleTable table = new SingleTable(parameters.X, parameters.Y);

            Assert.Equal(4, table.Rows);
            Assert.Equal(2, table.Columns);
            // Every cell is a table cell of its own, and a click inside the last one finds it.
            TextBlockWithCarriage last = (TextBlockWithCarriage)table.GetElement(3, 1);
            Assert.True(last.IsTableCell);
            Assert.NotSame(table.GetElement(0, 0), last);
            // A point one unit inside the top-left corner of cell 3,1 maps back to that position,
            // and so does the cell object itself.
            Assert.Equal(new Point(3, 1), table.GetElementPosition(table.GetElementLocation(3, 1) + new SizeF(1, 1)));
            Assert.Equal(new Point(3, 1), table.GetElementPosition(last));
        }

        [Fact]
        public void RowAddedAboveACellShiftsTheRowsBelow()
        {
            SingleTable table = new SingleTable(3, 2);
            TextBlockWithCarriage cell = (TextBlockWithCarriage)table.GetElement(1, 0);
            TextBlockWithCarriage below = (TextBlockWithCarriage)table.GetElement(2, 1);
            float cellTop = table.GetElementLocation(1, 0).Y;
            float belowTop = table.GetElementLocation(2, 1).Y;
            SizeF size = table.Size;
            // Selects the single cell 1,0, so InsertRows takes its row from SelectedFrom.X.
            table.SetSelectedPositions(new Point(1, 0), new Point(1, 0));
            // This snapshot is taken before the insert. Passing it to SetStructure later restores
            // the original cell objects, not copies of them.
            object before = table.GetStructure();

            table.InsertRows(table.SelectedFrom.X, 1);

            // The height is read after the insert, when the new row exists. If it is h, cell 1,0
            // at top t moves to row 2 at t + h, and the table grows by h.
            float newHeight = table.GetRowHeight(1);
            Assert.Equal(4, table.Rows);
            // Row 1 gets a new cell; the old cell object is moved down rather than reused.
            Assert.NotSame(cell, table.GetElement(1, 0));
            Assert.Equal(new Point(2, 0), table.GetElementPosition(cell));
            Assert.Equal(new Point(3, 1), table.GetElementPosition(below));
            Assert.Equal(cellTop + newHeight, table.GetElementLocation(2, 0).Y);
            Assert.Equal(belowTop + newHeight, table.GetElementLocation(3, 1).Y);
            Assert.Equal(size.Height + newHeight, table.Size.Height);
            // The selection stays on the cell it was on.
            Assert.Same(cell, table.GetSelectedElements()[0]);

            // Undo puts the same cells back where they were.
            table.SetStructure(before);
            Assert.Equal(3, table.Rows);
            Assert.Same(cell, table.GetElement(1, 0));
            Assert.Equal(size, table.Size);
        }

        [Fact]
        public void LongTextTypedInACellGrowsItsRowNotItsColumn()
        {
            SingleTable table = new SingleTable(2, 2);
            bool toldBorder = false;
            // Only records that the event fired when the text needed more room than the cell had.
            table.SizeLessThenNeed += delegate { toldBorder = true; };
            float rowHeight = table.GetRowHeight(0);
            float columnWidth = table.GetColumnWidth(0);
            TextBlockWithCarriage cell = (TextBlockWithCarriage)table.GetElement(0, 0);

            // The text is long enough to wrap within the default column width.
            cell.AddTextInCurrentPosition("one two three four five six seven eight nine ten eleven twelve");

            Assert.True(toldBorder);
            Assert.True(table.GetRowHeight(0) > rowHeight);
            // The column keeps its width while the row grows in height.
            Assert.Equal(columnWidth, table.GetColumnWidth(0));
            // The other cell of the row follows, and the next row moves down.
            Assert.Equal(table.GetRowHeight(0), table.GetElement(0, 1).Size.Height);
            // Row 1 starts at the new height of row 0, which shows that rows are laid out from y 0
            // inside the table.
            Assert.Equal(table.GetRowHeight(0), table.GetElementLocation(1, 1).Y);
        }

        [Fact]
        public void TextTypedInACellIsSavedAndReadBack()
        {
            SingleTable table = new SingleTable(2, 3);
            TextBlockWithCarriage cell = (TextBlockWithCarriage)table.GetElement(1, 2);
            cell.AddTextInCurrentPosition("Total 42");
            // The width 150 must be read back exactly after the XML round trip.
            table.SetColumnWidth(0, 150, true);
            UIElement element = new UIElement(table, new PointF(30, 40));

            XmlSerializer serializer = new XmlSerializer(typeof(UIElement));
            StringWriter text = new StringWriter();
            serializer.Serialize(text, element);
            // Reads back from the written text. The body must come back as a SingleTable, not as a
            // plain shape.
            UIElement read = (UIElement)serializer.Deserialize(new StringReader(text.ToString()));

            SingleTable readTable = Assert.IsType<SingleTable>(read.Body);
            Assert.Equal(2, readTable.Rows);
            Assert.Equal(3, readTable.Columns);
            Assert.Equal(150f, readTable.GetColumnWidth(0));
            TextBlockWithCarriage readCell = (TextBlockWithCarriage)readTable.GetElement(1, 2);
            Assert.Equal("Total 42", readCell.Text);
            Assert.True(readCell.IsTableCell);
            // An untouched cell reads back with empty text, not null.
            Assert.Equal(string.Empty, ((TextBlockWithCarriage)readTable.GetElement(0, 0)).Text);

            // The clipboard and undo copy (binary) keeps the text as well.
            UIElement clone = UIElement.MakeElementClone(element);
            Assert.Equal("Total 42", ((TextBlockWithCarriage)(clone.Body as SingleTable).GetElement(1, 2)).Text);
        }
    }
}
