using System;
using System.Drawing;
using System.Windows.Forms;
using PDFDocumentComponents;
using Xunit;
using PDFDocumentComponents.Properties;

namespace Tests
{
    /// <summary>
    /// Jobs (place, fill, format, tables, style, pictures, arrange, clipboard/undo) driven
    /// through the main window as the starts build it: toolbar items, menu commands and the page
    /// presenter's mouse and key path.
    /// </summary>
    public class JobTests2
    {
        /// <summary>
        /// Builds the main window of an edition with one new document in its own application
        /// domain (the menus and toolbars are shared per process) and runs a check on it; returns
        /// null or what went wrong.
        /// </summary>
        public abstract class WindowProbe : MarshalByRefObject
        {
            public string Run(bool home)
            {
                try
                {
                    // A test before may have left the clipboard owned by a domain that can't
                    // answer now; the window asks it at once (Paste's state), so it is taken over.
                    Clipboard.Clear();
                    using (MainForm form = TestSupport.NewMainForm(home, ""))
                    {
                        form.Show();
                        form.CreateDocument();
                        // The window paints once, as at start, before the user acts.
                        Application.DoEvents();
                        DocumentPresenter doc = form.SelectedDocumentPresenter;
                        check(form, doc, doc.GetCurrentPagePresenter());
                        // This domain stays loaded and would keep owning the X clipboard, so a
                        // later window waiting for it would hang: the clipboard is given up.
                        Clipboard.Clear();
                        Application.DoEvents();
                    }
                    return null;
                }
                catch (Exception e)
                {
                    return e.ToString();
                }
            }

            protected abstract void check(MainForm form, DocumentPresenter doc, PagePresenter page);
        }

        internal static void run<T>(bool home) where T : WindowProbe
        {
            T probe = TestSupport.NewProbe<T>("window");
            string failure = probe.Run(home);
            Assert.True(null == failure, failure);
        }

        /// <summary>
        /// Clicks the item of the given text among the document toolbar's items.
        /// </summary>
        private static void click(ToolStripItem[] items, string text)
        {
            foreach (ToolStripItem item in items)
            {
                if (item.Text == text)
                {
                    item.PerformClick();
                    return;
                }
            }
            throw new InvalidOperationException("no item " + text);
        }

        /// <summary>
        /// Equal to within the pixel the page's zoom and handles may round away.
        /// </summary>
        private static void near(RectangleF expected, RectangleF actual)
        {
            Assert.True(Math.Abs(expected.X - actual.X) <= 1 && Math.Abs(expected.Y - actual.Y) <= 1
                && Math.Abs(expected.Right - actual.Right) <= 1 && Math.Abs(expected.Bottom - actual.Bottom) <= 1,
                expected + " != " + actual);
        }

        private static void press(PagePresenter page, int x, int y)
        {
            page.OnMouseDownLeftButton(new Point(x, y));
            page.OnMouseUpLeftButton(new Point(x, y));
        }

        /// <summary>
        /// Clicks the item of the given text anywhere in the window's main menu.
        /// </summary>
        private static bool menu(ToolStripItemCollection items, string text)
        {
            foreach (ToolStripItem item in items)
            {
                ToolStripMenuItem parent = item as ToolStripMenuItem;
                if (item.Text == text)
                {
                    item.PerformClick();
                    return true;
                }
                if (parent != null && menu(parent.DropDownItems, text))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Delivers a mouse or key event to a control as Windows Forms does (its protected On...).
        /// </summary>
        private static void raise(Control control, string handler, EventArgs e)
        {
            control.GetType().GetMethod(handler, System.Reflection.BindingFlags.Instance
                | System.Reflection.BindingFlags.NonPublic, null, new Type[] { e.GetType() }, null)
                .Invoke(control, new object[] { e });
        }

        private static void mouseClick(Control view, int x, int y)
        {
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
            raise(view, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
            raise(view, "OnMouseDown", e);
            raise(view, "OnMouseUp", e);
            raise(view, "OnMouseClick", e);
        }

        /// <summary>
        /// The Doc toolbar's tools place a rectangle by a drag, a polygon point by point (Esc
        /// takes the last point back, the right button finishes it) and a table through its dialog.
        /// </summary>
        public class PlaceProbe : WindowProbe
        {
            protected override void check(MainForm form, DocumentPresenter doc, PagePresenter page)
            {
                ToolStripItem[] tools = DocLayerToolbar.Instance(null).AddItems;
                click(tools, Resource.RECTANGLE);
                page.OnMouseDownLeftButton(new Point(100, 120));
                page.OnMouseMoveLeftButton(new Point(180, 170));
                page.OnMouseUpLeftButton(new Point(180, 170));
                UIElement rectangle = page.Page.GetElement(0);
                Assert.IsType<GraphicsRectangle>(rectangle.Body);
                near(new RectangleF(100, 120, 80, 50), new RectangleF(rectangle.Location, rectangle.Body.Size));

                using (TestSupport.Answer<InformationDialog>(dialog => dialog.DialogResult = DialogResult.OK))
                {
                    click(tools, Resource.POLYGON);
                }
                press(page, 300, 100);
                press(page, 400, 100);
                press(page, 400, 200);
                press(page, 300, 250);
                page.OnKeyDown(new KeyEventArgs(Keys.Escape));
                page.OnKeyUp(new KeyEventArgs(Keys.Escape));
                page.OnMouseDownRightButton(new Point(300, 250));
                GraphicsPolygon polygon = Assert.IsType<GraphicsPolygon>(page.Page.GetElement(0).Body);
                Assert.Equal(3, polygon.PointsCount);
                near(new RectangleF(300, 100, 100, 100), new RectangleF(page.Page.GetElement(0).Location, polygon.Size));
                click(tools, Resource.POLYGON);

                // Cancel releases the table tool, so its next click asks again.
                using (TestSupport.Answer<InsertTableDialog>(dialog => ((Button)dialog.Controls["cancelButton"]).PerformClick()))
                {
                    click(tools, Resource.SINGLETABLE);
                }
                using (TestSupport.Answer<InsertTableDialog>(dialog =>
                {
                    dialog.Controls["textBox1"].Text = "2";
                    dialog.Controls["textBox2"].Text = "4";
                    ((Button)dialog.Controls["okButton"]).PerformClick();
                }))
                {
                    click(tools, Resource.SINGLETABLE);
                }
                SingleTable table = Assert.IsType<SingleTable>(page.Page.GetElement(0).Body);
                Assert.Equal(new Point(2, 4), new Point(table.Rows, table.Columns));
                Assert.Equal(3, page.Page.ElementsCount);

                // Undo takes the table, the polygon's points and the polygon away.
                doc.CommandsHistory.Undo();
                doc.CommandsHistory.Undo();
                doc.CommandsHistory.Undo();
                Assert.Same(rectangle, page.Page.GetElement(0));
            }
        }

        [Fact]
        public void ToolsPlaceARectangleAPolygonAndATable()
        {
            run<PlaceProbe>(false);
        }

        /// <summary>
        /// A tool switched off while the mouse rests on a handle of the element it just drew (the
        /// page then waits in General mode to come back to placing) leaves the page in General
        /// mode: a later click on the empty page selects nothing and places nothing.
        /// </summary>
        public class ToolOffOverHandleProbe : WindowProbe
        {
            protected override void check(MainForm form, DocumentPresenter doc, PagePresenter page)
            {
                ToolStripItem[] tools = DocLayerToolbar.Instance(null).AddItems;
                click(tools, Resource.RECTANGLE);
                page.OnMouseDownLeftButton(new Point(100, 100));
                page.OnMouseMoveLeftButton(new Point(200, 200));
                page.OnMouseUpLeftButton(new Point(200, 200));
                page.OnMouseMoveNoneButton(new Point(200, 200));
                click(tools, Resource.RECTANGLE);
                page.OnMouseMoveNoneButton(new Point(400, 400));
                Assert.Equal(Mode.General, page.Mode);

                press(page, 400, 400);
                Assert.Equal(1, page.Page.ElementsCount);
            }
        }

        [Fact]
        public void ToolSwitchedOffOverAHandleLeavesTheEmptyPageClickable()
        {
            run<ToolOffOverHandleProbe>(true);
        }

        /// <summary>
        /// The menus of the page area, of a page tab (Tabs layout) and of a document tab show
        /// their items each time, whichever was shown before.
        /// </summary>
        public class TabMenusProbe : WindowProbe
        {
            protected override void check(MainForm form, DocumentPresenter doc, PagePresenter page)
            {
                DraggingTabControl documentTabs = TestSupport.Find<DraggingTabControl>(form);
                Assert.True(menu(form.MainMenuStrip.Items, Resource.TAB_MENU));
                TabDocumentControl view = TestSupport.Find<TabDocumentControl>(form);
                PageControl pageView = TestSupport.Find<PageControl>(view);
                DraggingTabControl pageTabs = TestSupport.Find<DraggingTabControl>(view);
                ToolStripItem[] pageItems = PageContextMenu.Instance(doc.MainAppPresenter).Items;
                ToolStripItem[] documentItems = TabDocumentContextMenu.Instance(doc.MainAppPresenter).Items;

                rightPress(pageView, new Point(300, 300));
                pageView.ContextMenuStrip.Show(pageView, new Point(300, 300));
                Assert.True(shownAndClosed(pageItems));
                rightPress(pageTabs, Point.Round(pageTabs.GetTabRect(0).Location) + new Size(3, 3));
                Assert.True(shownAndClosed(pageItems));
                rightPress(pageView, new Point(300, 300));
                pageView.ContextMenuStrip.Show(pageView, new Point(300, 300));
                Assert.True(shownAndClosed(pageItems));
                for (int i = 0; i < 2; i++)
                {
                    rightPress(documentTabs, Point.Round(documentTabs.GetTabRect(0).Location) + new Size(3, 3));
                    Assert.True(shownAndClosed(documentItems));
                }
            }
        }

        private static void rightPress(Control control, Point point)
        {
            raise(control, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, point.X, point.Y, 0));
        }

        /// <summary>
        /// Whether any of the menu's items is drawn on the menu just shown, which is then closed.
        /// </summary>
        private static bool shownAndClosed(ToolStripItem[] items)
        {
            bool shown = false;
            foreach (ToolStripItem item in items)
            {
                shown |= item.Visible;
            }
            ((ToolStripDropDown)items[0].Owner).Close();
            return shown;
        }

        [Fact]
        public void TabMenusShowTheirItemsEachTime()
        {
            run<TabMenusProbe>(false);
        }

        /// <summary>
        /// The window's title names the selected document after a switch of documents, and the
        /// layout in use is checked in the View menu from the start.
        /// </summary>
        public class TitleProbe : WindowProbe
        {
            protected override void check(MainForm form, DocumentPresenter doc, PagePresenter page)
            {
                FlowLayoutCommand.Instance().CheckCheckedStateForCommand();
                Assert.True(FlowLayoutCommand.Instance().Checked);
                string first = doc.Document.TempFileName;
                // A document that is not new and empty stays open beside the next one.
                doc.AddElement(new GraphicsRectangle());
                form.CreateDocument();
                Assert.DoesNotContain(first, form.Text);
                TestSupport.Find<DraggingTabControl>(form).SelectedIndex = 0;
                Assert.Contains(first, form.Text);
            }
        }

        [Fact]
        public void TitleFollowsTheSelectedDocument()
        {
            run<TitleProbe>(true);
        }

        /// <summary>
        /// A form of a check box, two radio buttons of one group and an edit box, filled in
        /// the form-filling mode: clicks tick and choose, Tab goes on to the next field and Enter
        /// chooses it, and what is typed into the edit box goes into it and shows on the page.
        /// </summary>
        public class FillProbe : WindowProbe
        {
            protected override void check(MainForm form, DocumentPresenter doc, PagePresenter page)
            {
                ToolStripItem[] tools = DocLayerToolbar.Instance(null).AddItems;
                Control view = TestSupport.Find<PageControl>(form);
                click(tools, Resource.CHECKBOX);
                press(page, 20, 80);
                click(tools, Resource.RADIOBUTTON);
                press(page, 80, 80);
                press(page, 140, 80);
                click(tools, Resource.EDITBOX);
                press(page, 20, 200);
                click(tools, Resource.EDITBOX);
                UIElement editBox = page.Page.GetElement(0);
                GraphicsRadioButton second = (GraphicsRadioButton)page.Page.GetElement(1).Body;
                GraphicsRadioButton first = (GraphicsRadioButton)page.Page.GetElement(2).Body;
                GraphicsCheckBox checkBox = (GraphicsCheckBox)page.Page.GetElement(3).Body;

                Assert.True(menu(form.MainMenuStrip.Items, Resource.FORMFILLINGMODE));
                mouseClick(view, 30, 90);
                mouseClick(view, 150, 90);
                mouseClick(view, 90, 90);
                Assert.True(checkBox.Checked);
                Assert.True(first.Checked);
                Assert.False(second.Checked);

                page.ProcessTabKey();
                page.ProcessEnterKey();
                Assert.True(second.Checked);
                Assert.False(first.Checked);
                page.ProcessTabKey();
                Assert.Same(editBox, page.GetActiveElement());

                mouseClick(view, (int)editBox.Location.X + 5, (int)editBox.Location.Y + 5);
                TransparentTextBox box = TestSupport.Find<TransparentTextBox>(view);
                foreach (char c in "WWW")
                {
                    raise(box, "OnKeyPress", new KeyPressEventArgs(c));
                }
                Assert.Equal("WWW", ((TextBlockWithCarriage)editBox.Body).Text);
                // The box shows the page under it, with the text typed.
                using (Bitmap shown = new Bitmap(box.Width, box.Height))
                {
                    box.DrawToBitmap(shown, new Rectangle(Point.Empty, box.Size));
                    int dark = 0;
                    for (int x = 0; x < shown.Width; x++)
                    {
                        for (int y = 0; y < shown.Height; y++)
                        {
                            dark += shown.GetPixel(x, y).GetBrightness() < 0.5f ? 1 : 0;
                        }
                    }
                    Assert.True(dark > 20, dark + " dark pixels");
                }

                // Keys typed: Tab from the edit box goes on to the check box, Enter unticks it.
                key(view, Keys.Tab);
                Assert.Same(page.Page.GetElement(3), page.GetActiveElement());
                key(view, Keys.Enter);
                Assert.False(checkBox.Checked);
            }
        }

        /// <summary>
        /// Presses a key as Windows Forms delivers it: to the control of the page that holds the
        /// keyboard focus.
        /// </summary>
        private static void key(Control view, Keys key)
        {
            Control target = view;
            while (target != null && !target.Focused)
            {
                target = target.Controls.Count > 0 ? target.Controls[0] : null;
            }
            Assert.True(target != null, "no control of the page holds the keyboard focus");
            Message message = Message.Create(target.Handle, 0x100, (IntPtr)key, IntPtr.Zero);
            target.PreProcessMessage(ref message);
        }

        [Fact]
        public void FormIsFilledByClicksTabEnterAndTyping()
        {
            run<FillProbe>(true);
        }

        /// <summary>
        /// A cropped picture shows its part in its own box and nothing of the rest around it.
        /// </summary>
        [Fact]
        public void CroppedPictureIsDrawnOnlyInsideItsBox()
        {
            GraphicsDocument document = new GraphicsDocument(DocumentBase.Resolution, 0, 0, false);
            Bitmap picture = new Bitmap(120, 80);
            using (Graphics graphics = Graphics.FromImage(picture))
            {
                graphics.Clear(Color.Black);
            }
            GraphicsImage image = new GraphicsImage(picture);
            UIElement element = new UIElement(image, PointF.Empty);
            ((GraphicsPage)document.GetPage(0)).AddElement(element);
            image.Crop(new PointF(20, 10), new SizeF(50, 40));

            using (Bitmap page = new Bitmap(150, 100))
            using (Graphics graphics = Graphics.FromImage(page))
            {
                graphics.Clear(Color.White);
                element.Draw(graphics);
                Assert.Equal(Color.Black.ToArgb(), page.GetPixel(45, 35).ToArgb());
                Assert.Equal(Color.White.ToArgb(), page.GetPixel(60, 20).ToArgb());
                Assert.Equal(Color.White.ToArgb(), page.GetPixel(20, 50).ToArgb());
            }
        }

        /// <summary>
        /// Highlight fields colours the fields (here an edit box), not the labels.
        /// </summary>
        [Fact]
        public void HighlightColoursEditBoxesAndNotLabels()
        {
            GraphicsDocument document = new GraphicsDocument(DocumentBase.Resolution, 0, 0, false);
            document.HighlightFields = true;
            TextBlockWithCarriage label = new TextBlockWithCarriage();
            TextBlockWithCarriage editBox = new TextBlockWithCarriage();
            editBox.IsEditBlock = true;
            UIElement labelElement = new UIElement(label, new PointF(0, 0));
            UIElement editBoxElement = new UIElement(editBox, new PointF(0, 50));
            ((GraphicsPage)document.GetPage(0)).AddElement(labelElement);
            ((GraphicsPage)document.GetPage(0)).AddElement(editBoxElement);

            using (Bitmap page = new Bitmap(150, 100))
            using (Graphics graphics = Graphics.FromImage(page))
            {
                graphics.Clear(Color.White);
                labelElement.Draw(graphics);
                editBoxElement.Draw(graphics);
                Assert.Equal(Color.White.ToArgb(), page.GetPixel(50, 10).ToArgb());
                Assert.NotEqual(Color.White.ToArgb(), page.GetPixel(50, 60).ToArgb());
            }
        }

        /// <summary>
        /// The Snapshot tool takes the part of the page framed by the mouse to the clipboard
        /// as a picture and tells so. (Mono's clipboard gives no picture back to Paste, so pasting
        /// it can't be checked here.)
        /// </summary>
        public class SnapshotProbe : WindowProbe
        {
            protected override void check(MainForm form, DocumentPresenter doc, PagePresenter page)
            {
                Clipboard.Clear();
                click(DocLayerToolbar.Instance(null).EditItems, Resource.SNAPSHOT);
                string told = null;
                using (TestSupport.Answer<Form>(box =>
                {
                    told = box.Text;
                    box.DialogResult = DialogResult.OK;
                }))
                {
                    page.OnMouseDownLeftButton(new Point(100, 100));
                    page.OnMouseMoveLeftButton(new Point(180, 160));
                    page.OnMouseUpLeftButton(new Point(180, 160));
                }
                Assert.Equal(doc.MainAppPresenter.AboutProgram.AssemblyProduct, told);
                Assert.True(Clipboard.ContainsImage());
                Assert.False(MakeSnapshotCommand.Instance().Checked);
            }
        }

        [Fact]
        public void SnapshotTakesTheFramedPartOfThePageToTheClipboard()
        {
            run<SnapshotProbe>(true);
        }

        /// <summary>
        /// A label typed on the page and turned vertical from its context menu (opened by a
        /// right click in the text being edited) turns its box with its text; Undo turns both back.
        /// </summary>
        public class TurnProbe : WindowProbe
        {
            protected override void check(MainForm form, DocumentPresenter doc, PagePresenter page)
            {
                Control view = TestSupport.Find<PageControl>(form);
                click(DocLayerToolbar.Instance(null).AddItems, Resource.TEXT);
                mouseClick(view, 100, 100);
                TransparentTextBox box = TestSupport.Find<TransparentTextBox>(view);
                foreach (char c in "Vertical")
                {
                    raise(box, "OnKeyPress", new KeyPressEventArgs(c));
                }
                TextBlockWithCarriage label = (TextBlockWithCarriage)page.Page.GetElement(0).Body;
                SizeF size = label.Size;

                raise(box, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
                Assert.True(menu(box.ContextMenuStrip.Items, Resource.VERTICALTOPDOWN));
                Assert.Equal(90, label.Angle);
                Assert.Equal(new SizeF(size.Height, size.Width), label.Size);

                doc.CommandsHistory.Undo();
                Assert.Equal(0, label.Angle);
                Assert.Equal(size.Width, label.Size.Width);
            }
        }

        [Fact]
        public void LabelTurnedVerticalFromItsMenuTurnsItsBox()
        {
            run<TurnProbe>(true);
        }

        /// <summary>
        /// A line dragged flat keeps a finite size when an end is then dragged with Shift held:
        /// a zero height has no ratio to keep.
        /// </summary>
        public class FlatLineProbe : WindowProbe
        {
            protected override void check(MainForm form, DocumentPresenter doc, PagePresenter page)
            {
                click(DocLayerToolbar.Instance(null).AddItems, Resource.LINE);
                page.OnMouseDownLeftButton(new Point(100, 100));
                page.OnMouseMoveLeftButton(new Point(250, 100));
                page.OnMouseUpLeftButton(new Point(250, 100));
                UIElement line = page.Page.GetElement(0);
                press(page, 175, 100);
                page.OnMouseMoveNoneButton(new Point(101, 101));
                page.OnMouseDownLeftButton(new Point(101, 101));
                page.OnMouseMoveLeftButton(new Point(101, 100));
                page.OnMouseUpLeftButton(new Point(101, 100));
                Assert.Equal(0, line.Body.Size.Height);

                page.OnMouseMoveNoneButton(new Point(250, 100));
                page.OnMouseDownLeftButton(new Point(250, 100));
                page.OnKeyDown(new KeyEventArgs(Keys.ShiftKey));
                page.OnMouseMoveLeftButton(new Point(270, 97));
                page.OnMouseUpLeftButton(new Point(270, 97));
                page.OnKeyUp(new KeyEventArgs(Keys.ShiftKey));
                near(new RectangleF(101, 97, 169, 3), line.BorderingRect());
            }
        }

        [Fact]
        public void FlatLineDraggedWithShiftFollowsTheMouse()
        {
            run<FlatLineProbe>(false);
        }

        /// <summary>
        /// A tool cancelled by a right click on another page while it waited over a handle of the
        /// first page leaves the first page clickable, placing nothing.
        /// </summary>
        public class CancelOnOtherPageProbe : WindowProbe
        {
            protected override void check(MainForm form, DocumentPresenter doc, PagePresenter page)
            {
                doc.Document.NewPage(DocumentBase.Resolution, 0, 0, false);
                doc.ProcessPages();
                PagePresenter first = doc.GetPagePresenter(0);
                click(DocLayerToolbar.Instance(null).AddItems, Resource.RECTANGLE);
                first.OnMouseDownLeftButton(new Point(100, 100));
                first.OnMouseMoveLeftButton(new Point(200, 200));
                first.OnMouseUpLeftButton(new Point(200, 200));
                first.OnMouseMoveNoneButton(new Point(200, 200));
                doc.GetPagePresenter(1).OnMouseDownRightButton(new Point(300, 300));
                first.OnMouseMoveNoneButton(new Point(400, 400));
                Assert.Equal(Mode.General, first.Mode);

                press(first, 400, 400);
                Assert.Equal(1, first.Page.ElementsCount);
            }
        }

        [Fact]
        public void ToolCancelledOnAnotherPageLeavesTheFirstPageClickable()
        {
            run<CancelOnOtherPageProbe>(true);
        }
    }
}
