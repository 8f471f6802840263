/*
 * Each test builds a small document with withElement, opens it in a presenter inside a throwaway
 * Form, and runs one command the way a menu does: the presenter and the element or page go in
 * first, then Execute. It checks the change, then calls the presenter's CommandsHistory.Undo, and
 * sometimes Redo, and checks that the earlier state comes back. The page and delete commands and
 * the line menu come from Instance() rather than new, so each test sets their presenter again
 * before use. Disposing the Form ends each test.
 */
using System.Drawing;
using System.Windows.Forms;
using PDFDocumentComponents;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The commands without a twin, run as the menus run them on a document opened in its
    /// presenter, and undone through the document's history.
    /// </summary>
    public class CommandOtherTests
    {
        /// <summary>
        /// A two-page document whose first page holds the given body at (20, 30).
        /// </summary>
        private static GraphicsDocument withElement(UIElementBase body, out UIElement element)
        {
            GraphicsDocument document = new GraphicsDocument(DocumentBase.Resolution, 0, 0, false);
            // The page test counts on withElement giving two pages in all, so adding one must make
            // three.
            document.NewPage(DocumentBase.Resolution, 400, 300, false);
            // Every position assert in the step test starts from this (20, 30).
            element = new UIElement(body, new PointF(20, 30));
            ((GraphicsPage)document.GetPage(0)).AddElement(element);
            return document;
        }

        [Fact]
        public void ElementMovedByAStepIsPutBackByUndo()
        {
            using (Form form = new Form())
            {
                UIElement element;
                GraphicsRectangle rectangle = new GraphicsRectangle();
                rectangle.Size = new SizeF(50, 40);
                DocumentPresenter presenter = TestSupport.Open(form, withElement(rectangle, out element));

                MakeStepForElementCommand step = new MakeStepForElementCommand();
                step.DocumentPresenter = presenter;
                step.Element = element;
                // A step of (5, -7) moves (20, 30) to (25, 23), which is what the next assert
                // checks.
                step.Offset = new Point(5, -7);
                step.Execute();
                Assert.Equal(new PointF(25, 23), element.Location);

                presenter.CommandsHistory.Undo();
                Assert.Equal(new PointF(20, 30), element.Location);
                // The size is checked too, so undo must put back only the position and leave the
                // rectangle's size alone.
                Assert.Equal(new SizeF(50, 40), rectangle.Size);
                presenter.CommandsHistory.Redo();
                Assert.Equal(new PointF(25, 23), element.Location);
            }
        }

        [Fact]
        public void AddedPageIsRemovedByUndo()
        {
            using (Form form = new Form())
            {
                UIElement element;
                GraphicsDocument document = withElement(new GraphicsRectangle(), out element);
                DocumentPresenter presenter = TestSupport.Open(form, document);

                // Instance() is called again on the next line, so the test relies on it returning
                // the same command that was given the presenter.
                AddNewEmptyPageCommand.Instance().DocumentPresenter = presenter;
                AddNewEmptyPageCommand.Instance().Execute();
                Assert.Equal(3, document.PageCount);
                Assert.Equal(3, presenter.PagePresenters.Length);
                // The new page is added last, and the presenter must hold a page presenter for
                // that very page object.
                Assert.Same(document.GetPage(2), presenter.PagePresenters[2].Page);

                presenter.CommandsHistory.Undo();
                Assert.Equal(2, document.PageCount);
                Assert.Equal(2, presenter.PagePresenters.Length);
            }
        }

        [Fact]
        public void RenamedFieldGetsItsOldNameBackOnUndo()
        {
            using (Form form = new Form())
            {
                UIElement element;
                TextBlockWithCarriage block = new TextBlockWithCarriage();
                block.Name = "Text1";
                DocumentPresenter presenter = TestSupport.Open(form, withElement(block, out element));

                ChangeNameCommand rename = new ChangeNameCommand();
                rename.DocumentPresenter = presenter;
                rename.Element = element;
                // These state checks fill rename.Name from the element, so it reads "Text1" before
                // any new name is typed.
                rename.CheckEnabledStateForCommand();
                rename.CheckCheckedStateForCommand();
                Assert.Equal("Text1", rename.Name);

                rename.CharAdding = true;
                rename.Name = "Total";
                rename.Execute();
                Assert.Equal("Total", block.Name);
                // The rename must reach both the block's name and the element's field ID.
                Assert.Equal("Total", element.FieldID.Name);
                Assert.True(block.IsDefindUserName);

                presenter.CommandsHistory.Undo();
                Assert.Equal("Text1", block.Name);
                // The field ID had no name before the rename, so undo gives back the empty string,
                // not "Text1".
                Assert.Equal(string.Empty, element.FieldID.Name);
                Assert.False(block.IsDefindUserName);
            }
        }

        [Fact]
        public void DeletedSelectedTextIsRestoredByUndo()
        {
            using (Form form = new Form())
            {
                UIElement element;
                TextBlockWithCarriage block = new TextBlockWithCarriage();
                block.Graphics = TextBlockBase.TempGraphics;
                block.SetText("Hello world");
                DocumentPresenter presenter = TestSupport.Open(form, withElement(block, out element));
                // Putting the caret at 5 and then extending to 11 selects " world", characters 5
                // to 10 of "Hello world". Deleting must then remove only that text, not the
                // element, which leaves "Hello".
                block.SetCaretPosition(5, false);
                block.SetCaretPosition(11, true);

                DeleteElementOrTextCommand delete = DeleteElementOrTextCommand.Instance();
                delete.DocumentPresenter = presenter;
                delete.Element = element;
                delete.Execute();
                Assert.Equal("Hello", block.Text);

                presenter.CommandsHistory.Undo();
                Assert.Equal("Hello world", block.Text);
                // Redo must delete the same selection again, even after undo has put the text
                // back.
                presenter.CommandsHistory.Redo();
                Assert.Equal("Hello", block.Text);
            }
        }

        [Fact]
        public void RowsAddedAboveTheSelectionAreRemovedByUndo()
        {
            using (Form form = new Form())
            {
                UIElement element;
                SingleTable table = new SingleTable(2, 3);
                DocumentPresenter presenter = TestSupport.Open(form, withElement(table, out element));
                // The cell is kept by reference so the test can follow where the second row ends
                // up after rows are added and undone.
                UIElementBase secondRowCell = table.GetElement(1, 0);
                // The selection covers the cells from (1, 0) to (1, 2), which is the second row of
                // the two.
                table.SetSelectedPositions(new Point(1, 0), new Point(1, 2));

                // As the test name has it, the new rows go above the selection. One selected row
                // gives one new row, so 2 rows become 3 and the kept cell moves from index 1 to 2.
                AddDeleteRowsCommandBase addRows = new AddDeleteRowsCommandBase(AddDeleteRowsCommandType.AddRows, true);
                addRows.DocumentPresenter = presenter;
                // The command takes its page from the table, which shows the table was placed on
                // page 0.
                addRows.Page = (GraphicsPage)table.Page;
                addRows.Element = element;
                addRows.Execute();
                Assert.Equal(3, table.Rows);
                Assert.Same(secondRowCell, table.GetElement(2, 0));

                presenter.CommandsHistory.Undo();
                Assert.Equal(2, table.Rows);
                Assert.Same(secondRowCell, table.GetElement(1, 0));
            }
        }

        [Fact]
        public void MakeHorizontalFromAFreehandLinesMenuLeavesTheLineShownBeforeAlone()
        {
            using (Form form = new Form())
            {
                UIElement lineElement;
                GraphicsLine line = new GraphicsLine();
                line.Size = new SizeF(30, 40);
                GraphicsDocument document = withElement(line, out lineElement);
                GraphicsFreehandLine freehand = new GraphicsFreehandLine();
                freehand.FreehandLinePoints.AddRange(new PointF[] { new PointF(0, 0), new PointF(10, 5) });
                freehand.Size = new SizeF(10, 5);
                UIElement freehandElement = new UIElement(freehand, new PointF(100, 100));
                ((GraphicsPage)document.GetPage(0)).AddElement(freehandElement);
                DocumentPresenter presenter = TestSupport.Open(form, document);

                // The lines' menu is shown for the straight line, then for the freehand line.
                UIElementContextMenu menu = LineContextMenu.Instance(presenter.MainAppPresenter);
                // Setting UIElement to the straight line and then to the freehand line copies the
                // menu being shown for one element and then for the other.
                menu.DocumentPresenter = presenter;
                menu.UIElement = lineElement;
                menu.UIElement = freehandElement;
                foreach (ToolStripItem item in menu.Items)
                {
                    // Only the items whose command makes a line horizontal are clicked.
                    // CheckStates runs first, as it would when the menu opens.
                    if (item is IMyToolStripItem && ((IMyToolStripItem)item).Command is MakeLineOrtogonalCommand)
                    {
                        ((IMyToolStripItem)item).CheckStates();
                        item.PerformClick();
                    }
                }
                // The straight line that the menu was shown for first must keep its size of 30 by
                // 40 after the click on the freehand line's menu.
                Assert.Equal(new SizeF(30, 40), line.Size);
            }
        }
    }
}
