/*
 * Exercises the single-element commands and their multi-selection counterparts the way menus and
 * toolbars drive them. Each test runs on a fresh one-page document opened in a presenter on a
 * form. onPage builds the page from the given bodies and hands the presenter, page and elements to
 * the test. The test then sets up a command, executes it, checks the bodies, and undoes and redoes
 * through the presenter's CommandsHistory. These checks confirm that a multi-element change comes
 * back as one step. Clipboard work runs on its own single-threaded-apartment thread through
 * onStaThread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using PDFDocumentComponents;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The per-element commands and their multi-selection twins, run as the menus and toolbars
    /// run them, on a document opened in a presenter; each change is undone through the history.
    /// </summary>
    public class CommandTwinTests
    {
        /// <summary>
        /// Opens a one-page document holding the bodies (the first one top-most) and runs the
        /// test on it.
        /// </summary>
        private static void onPage(Action<DocumentPresenter, GraphicsPage, List<UIElement>> test, params UIElementBase[] bodies)
        {
            // The form lives only as long as the test callback, and the presenter is opened on it.
            using (Form form = new Form())
            {
                GraphicsDocument document = new GraphicsDocument(DocumentBase.Resolution, 0, 0, false);
                GraphicsPage page = (GraphicsPage)document.GetPage(0);
                List<UIElement> elements = new List<UIElement>();
                for (int i = 0; i < bodies.Length; i++)
                {
                    // Shapes get a fixed 40 by 100 size so the tests can check sizes exactly;
                    // other bodies keep their own sizes.
                    if (bodies[i] is Shape)
                    {
                        bodies[i].Size = new SizeF(40, 100);
                    }
                    // Elements are laid out 50 apart from x = 10, at y = 10: the second sits at
                    // (60, 10) and the third at (110, 10).
                    UIElement element = new UIElement(bodies[i], new PointF(10 + 50 * i, 10));
                    // Inserting at i puts the first body at index 0, the top-most place in the
                    // page's order.
                    page.InsertElement(i, element);
                    elements.Add(element);
                }
                // The page is filled before the document is opened, so the presenter sees all the
                // elements from the start.
                DocumentPresenter presenter = TestSupport.Open(form, document);
                test(presenter, page, elements);
            }
        }

        private static Shape shape(UIElement element)
        {
            return (Shape)element.Body;
        }

        [Fact]
        public void FillColourSetOnEveryShapeOfTheSelectionIsUndoneInOneStep()
        {
            onPage(delegate (DocumentPresenter presenter, GraphicsPage page, List<UIElement> elements)
            {
                // The two shapes start with different colours to show that undo restores each
                // shape's own value.
                shape(elements[0]).FillColor = Color.White;
                shape(elements[1]).FillColor = Color.Yellow;
                // As ChangeFillColorsCommand runs the colour picked in its dialog.
                MacroCommand macro = new MacroCommand(typeof(ChangeFillColorCommand));
                // The macro is given the selection and its enabled state is checked against it, as
                // is done before the dialog's colour is applied.
                macro.AddObjects(new List<object>(elements.ToArray()));
                macro.CheckEnabledStateForCommand();
                Assert.True(macro.Enabled);
                List<Command> commands = new List<Command>();
                foreach (UIElement element in elements)
                {
                    // CreateCommand builds the target command for one element and the picked
                    // value, so there is one command per element.
                    Command command = macro.CreateCommand(presenter, element, Color.Red);
                    command.AllowUpdating = false;
                    commands.Add(command);
                }
                macro.DocumentPresenter = presenter;
                // The commands are executed together, which is what lets a single undo below take
                // back the whole selection.
                macro.ExecuteAllCommand(commands, false);

                // Colours are compared by ARGB because Color equality also compares names, so a
                // named Red and the same value built another way would differ.
                Assert.Equal(Color.Red.ToArgb(), shape(elements[0]).FillColor.ToArgb());
                Assert.Equal(Color.Red.ToArgb(), shape(elements[1]).FillColor.ToArgb());

                presenter.CommandsHistory.Undo();
                Assert.Equal(Color.White.ToArgb(), shape(elements[0]).FillColor.ToArgb());
                Assert.Equal(Color.Yellow.ToArgb(), shape(elements[1]).FillColor.ToArgb());
                // One undo restores both shapes and leaves nothing to undo, which shows the two
                // changes were recorded as a single step.
                Assert.False(presenter.CommandsHistory.CanUndo);

                presenter.CommandsHistory.Redo();
                Assert.Equal(Color.Red.ToArgb(), shape(elements[1]).FillColor.ToArgb());
            }, new GraphicsRectangle(), new GraphicsEllipse());
        }

        [Fact]
        public void FillToggleOfAMixedSelectionFillsTheRestAndUndoEmptiesOnlyThose()
        {
            onPage(delegate (DocumentPresenter presenter, GraphicsPage page, List<UIElement> elements)
            {
                // One filled shape among two empty ones leaves the toggle unchecked, because not
                // every shape is filled.
                shape(elements[0]).IsFill = true;
                shape(elements[1]).IsFill = false;
                shape(elements[2]).IsFill = false;
                ChangeIsFillsCommand command = new ChangeIsFillsCommand();
                command.DocumentPresenter = presenter;
                command.Shapes = elements;
                command.CheckEnabledStateForCommand();
                command.CheckCheckedStateForCommand();
                Assert.False(command.Checked);

                // Executing while unchecked fills every shape.
                command.Execute();
                Assert.True(elements.TrueForAll(e => shape(e).IsFill));
                command.CheckCheckedStateForCommand();
                Assert.True(command.Checked);

                // Undo empties only the two shapes the toggle filled, in one step, and the first
                // shape stays filled.
                presenter.CommandsHistory.Undo();
                Assert.True(shape(elements[0]).IsFill);
                Assert.False(shape(elements[1]).IsFill);
                Assert.False(shape(elements[2]).IsFill);
                Assert.False(presenter.CommandsHistory.CanUndo);

                // All filled: the toggle empties them all.
                presenter.CommandsHistory.Redo();
                // Checked is refreshed after the redo so the toggle sees every shape filled before
                // it runs again.
                command.CheckCheckedStateForCommand();
                command.Execute();
                Assert.True(elements.TrueForAll(e => !shape(e).IsFill));
            }, new GraphicsRectangle(), new GraphicsRectangle(), new GraphicsEllipse());
        }

        [Fact]
        public void FontSetOnTheTextBlocksGrowsThemAndUndoRestoresFontAndSize()
        {
            // The blocks are created outside the callback so the test can read their sizes
            // directly.
            TextBlockWithCarriage first = new TextBlockWithCarriage();
            TextBlockWithCarriage second = new TextBlockWithCarriage();
            onPage(delegate (DocumentPresenter presenter, GraphicsPage page, List<UIElement> elements)
            {
                first.SetText("Name");
                second.SetText("Date");
                SizeF oldSize = second.Size;
                // The starting point size across all the blocks is kept to check against after the
                // undo.
                float oldPoints = ChangeFontCommand.GetFontSizeInPoints(elements);
                // A 40-point bold font is converted to a pixel-based font before it is passed to
                // the commands.
                Font font = FontUtilities.GetFontInPixel(new Font(FontFamily.GenericSansSerif, 40f, FontStyle.Bold, GraphicsUnit.Point));
                // As ChangeFontsCommand runs the font picked in its dialog.
                MacroCommand macro = new MacroCommand(typeof(ChangeFontCommand));
                List<Command> commands = new List<Command>();
                foreach (UIElement element in elements)
                {
                    commands.Add(macro.CreateCommand(presenter, element, font));
                }
                macro.DocumentPresenter = presenter;
                // Both blocks change in one history step, so one undo below takes back both.
                macro.ExecuteAllCommand(commands, false);

                // Every block now reports 40 points, GetSizeValue renders 40 as "40", and the
                // second block's font is bold.
                Assert.Equal(40f, ChangeFontCommand.GetFontSizeInPoints(elements));
                Assert.Equal("40", ChangeFontCommand.GetSizeValue(40f));
                Assert.True(ChangeFontCommand.GetFont(elements[1], true).Bold);
                SizeF grownSize = second.Size;
                // The larger font makes the block taller.
                Assert.True(grownSize.Height > oldSize.Height);

                // One undo restores the old point size and the regular weight.
                presenter.CommandsHistory.Undo();
                Assert.Equal(oldPoints, ChangeFontCommand.GetFontSizeInPoints(elements));
                Assert.False(ChangeFontCommand.GetFont(elements[0], true).Bold);
                // Back to the old size, kept at least to the block's minimum.
                Assert.Equal(oldSize.Width, second.Size.Width);
                Assert.True(second.Size.Height < grownSize.Height);
            }, first, second);
        }

        [Fact]
        public void BracesTurnedLyingSwapTheirBoxAndUndoStandsThemUp()
        {
            onPage(delegate (DocumentPresenter presenter, GraphicsPage page, List<UIElement> elements)
            {
                ((BraceBase)elements[1].Body).Angle = 180;
                // As the braces context menu's "top" item.
                ChangeFixedRotationBracesCommand command = new ChangeFixedRotationBracesCommand();
                // The second brace was set to 180 while the first stays at 0, so the fixed 90
                // matches neither brace and the item starts unchecked.
                command.Angle = 90.0f;
                command.DocumentPresenter = presenter;
                command.Braces = elements;
                command.CheckCheckedStateForCommand();
                Assert.False(command.Checked);

                command.Execute();
                Assert.Equal(90, ((BraceBase)elements[0].Body).Angle);
                Assert.Equal(90, ((BraceBase)elements[1].Body).Angle);
                // Turned to 90, the brace's 40 by 100 box lies on its side and becomes 100 by 40.
                Assert.Equal(new SizeF(100, 40), elements[1].Body.Size);
                command.CheckCheckedStateForCommand();
                // Now every brace is at 90, so the item shows checked.
                Assert.True(command.Checked);

                // Undo returns each brace to its own angle, 0 and 180, and the first brace to its
                // upright box.
                presenter.CommandsHistory.Undo();
                Assert.Equal(0, ((BraceBase)elements[0].Body).Angle);
                Assert.Equal(180, ((BraceBase)elements[1].Body).Angle);
                Assert.Equal(new SizeF(40, 100), elements[0].Body.Size);

                // A click turns one brace a quarter further each time.
                ChangeRotationBraceCommand click = new ChangeRotationBraceCommand();
                click.DocumentPresenter = presenter;
                click.Brace = elements[1];
                // From 180, a quarter turn gives 270, and the next gives 360, which is kept as 0.
                click.Execute();
                Assert.Equal(270, ((BraceBase)elements[1].Body).Angle);
                click.Execute();
                Assert.Equal(0, ((BraceBase)elements[1].Body).Angle);
                // Only the last click is undone, back to 270 with its lying box.
                presenter.CommandsHistory.Undo();
                Assert.Equal(270, ((BraceBase)elements[1].Body).Angle);
                Assert.Equal(new SizeF(100, 40), elements[1].Body.Size);
            }, new GraphicsBrace(), new GraphicsBrace());
        }

        [Fact]
        public void SelectionBroughtToFrontKeepsItsOrderAndUndoPutsItBack()
        {
            onPage(delegate (DocumentPresenter presenter, GraphicsPage page, List<UIElement> elements)
            {
                ChangeLayersCommandBase command = new ChangeLayersCommandBase(ChangeLayerCommandType.ToFront);
                command.DocumentPresenter = presenter;
                command.Page = page;
                // The selection is listed as 3 then 1, yet both land on top in their page order, 1
                // above 3, with the rest below in theirs: 1, 3, 0, 2.
                command.Elements = new List<UIElement>() { elements[3], elements[1] };
                command.Execute();

                Assert.Equal(new[] { elements[1], elements[3], elements[0], elements[2] }, order(page));

                // One undo puts all four elements back in their old order.
                presenter.CommandsHistory.Undo();
                Assert.Equal(elements, order(page));

                ChangeLayerCommandBase backward = new ChangeLayerCommandBase(ChangeLayerCommandType.Backward);
                backward.DocumentPresenter = presenter;
                backward.Page = page;
                // elements[3] is last in the page order, so it cannot move further back.
                backward.Element = elements[3];
                backward.CheckEnabledStateForCommand();
                // Enabled does not reflect that the element is already bottom-most.
                Assert.True(backward.Enabled);
                // Already the bottom-most: nothing moves and nothing is recorded.
                backward.Execute();
                Assert.False(backward.Executed);
                // The undo above left nothing to undo, so CanUndo being false shows that this run
                // added no entry.
                Assert.False(presenter.CommandsHistory.CanUndo);
            }, new GraphicsRectangle(), new GraphicsRectangle(), new GraphicsEllipse(), new GraphicsBrace());
        }

        private static UIElement[] order(GraphicsPage page)
        {
            // The page order from index 0, the top-most, downward, for comparing stacking against
            // element lists.
            UIElement[] elements = new UIElement[page.ElementsCount];
            for (int i = 0; i < elements.Length; i++)
            {
                elements[i] = page.GetElement(i);
            }
            return elements;
        }

        /// <summary>
        /// The clipboard wants a single-threaded apartment.
        /// </summary>
        private static void onStaThread(ThreadStart test)
        {
            // The failure is carried back from the worker thread, because an exception left
            // unhandled on a plain thread would end the whole process instead of failing the test.
            Exception failure = null;
            Thread thread = new Thread(delegate ()
            {
                try
                {
                    test();
                }
                catch (Exception e)
                {
                    failure = e;
                }
            });
            // The apartment has to be set before the thread starts.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Join waits for the test to finish, so the failure read below is final.
            thread.Join();
            if (failure != null)
            {
                // The exception is rethrown on the test's own thread, with the original kept as
                // its inner exception.
                throw new Exception("on the STA thread", failure);
            }
        }

        [Fact]
        public void CutElementsArePastedShiftedAndTheCutIsUndoneToTheirPlaces()
        {
            onStaThread(delegate ()
            {
                onPage(delegate (DocumentPresenter presenter, GraphicsPage page, List<UIElement> elements)
                {
                    ((Shape)elements[1].Body).FillColor = Color.Green;
                    // The green fill set above marks the first element cut, so its copy can be
                    // told apart after pasting.
                    CutElementsCommand cut = new CutElementsCommand();
                    cut.DocumentPresenter = presenter;
                    cut.Page = page;
                    cut.Elements = new List<UIElement>() { elements[1], elements[2] };
                    cut.Execute();
                    // Cutting two of the three elements leaves only the first on the page.
                    Assert.Equal(new[] { elements[0] }, order(page));

                    PasteElementsCommand paste = new PasteElementsCommand();
                    paste.DocumentPresenter = presenter;
                    paste.Page = page;
                    paste.Execute();
                    Assert.Equal(3, page.ElementsCount);
                    // The copies keep their order, each 15 further right and down.
                    Assert.Equal(Color.Green.ToArgb(), ((Shape)page.GetElement(0).Body).FillColor.ToArgb());
                    // The copies go to the top of the page, the green rectangle first and the
                    // ellipse after it.
                    Assert.IsType<GraphicsEllipse>(page.GetElement(1).Body);
                    // elements[1] started at (60, 10), so its copy lands at (75, 25).
                    Assert.Equal(new PointF(75, 25), page.GetElement(0).Location);

                    // The first undo removes the pasted copies; the second brings the cut elements
                    // back to their old places.
                    presenter.CommandsHistory.Undo();
                    Assert.Equal(new[] { elements[0] }, order(page));
                    presenter.CommandsHistory.Undo();
                    Assert.Equal(elements, order(page));
                    // Under Mono this thread owns the X clipboard until it gives it up; a window
                    // test on another thread would wait for it for ever.
                    Clipboard.Clear();
                    // Lets the clearing of the clipboard be processed on this thread before the
                    // thread ends.
                    Application.DoEvents();
                }, new GraphicsRectangle(), new GraphicsRectangle(), new GraphicsEllipse());
            });
        }

        [Fact]
        public void FontSizeTypedAgainOnTheNextBlockIsApplied()
        {
            TextBlockWithCarriage first = new TextBlockWithCarriage();
            TextBlockWithCarriage second = new TextBlockWithCarriage();
            onPage(delegate (DocumentPresenter presenter, GraphicsPage page, List<UIElement> elements)
            {
                first.SetText("Name");
                second.SetText("Date");
                // As the text toolbar's size box: one command, pointed at the block clicked.
                FontSizeChangedCommand command = new FontSizeChangedCommand();
                command.DocumentPresenter = presenter;
                command.TextBlock = elements[0];
                command.FontSize = 10.5f;
                command.Execute();
                // The same command is pointed at the second block and given the same size again;
                // the check below shows the repeated size is applied to the new block.
                command.TextBlock = elements[1];
                command.FontSize = 10.5f;
                command.Execute();
                Assert.Equal(10.5f, ChangeFontCommand.GetFontSizeInPoints(elements[1], false));
            }, first, second);
        }
    }
}
