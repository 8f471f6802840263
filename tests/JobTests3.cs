using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using PDFDocumentComponents;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Jobs (view, grid, background clean-up, shelf, workspace, preferences, help) and the
    /// PDF maker edition's own jobs (pages, page tabs, old .xml documents), driven through the main
    /// window as the starts build it: its menu and toolbar items, context menus and dialogs.
    /// </summary>
    public class JobTests3
    {
        /// <summary>
        /// Builds the main window of an edition with one new document in its own application
        /// domain (the menus and toolbars are shared per process) and runs a check on it; returns
        /// null or what went wrong.
        /// </summary>
        public abstract class WindowProbe : MarshalByRefObject
        {
            protected MainForm form;

            /// <summary>
            /// A file the check works on, set before Run.
            /// </summary>
            public string Argument { get; set; }

            public string Run(bool home)
            {
                // Under Mono the clipboard may belong to a domain (or the test runner's) that no
                // longer answers, and the window's paste items would wait on it for ever: the
                // clipboard is emptied first, and given up again at the end. DoEvents sends it off.
                Clipboard.Clear();
                Application.DoEvents();
                try
                {
                    using (form = TestSupport.NewMainForm(home, ""))
                    {
                        form.Show();
                        form.CreateDocument();
                        check(form.SelectedDocumentPresenter);
                    }
                    return null;
                }
                catch (Exception e)
                {
                    return e.ToString();
                }
                finally
                {
                    Clipboard.Clear();
                    Application.DoEvents();
                }
            }

            protected abstract void check(DocumentPresenter doc);

            /// <summary>
            /// The first menu or toolbar item bound to a command of type T.
            /// </summary>
            protected ToolStripItem item<T>() where T : Command
            {
                List<ToolStripItem> items = new List<ToolStripItem>();
                foreach (Control strip in form.Controls)
                {
                    if (strip is ToolStrip)
                    {
                        collect(((ToolStrip)strip).Items, items);
                    }
                }
                return items.Find(delegate (ToolStripItem i) { return i is IMyToolStripItem && ((IMyToolStripItem)i).Command is T; });
            }

            private static void collect(ToolStripItemCollection items, List<ToolStripItem> all)
            {
                foreach (ToolStripItem i in items)
                {
                    all.Add(i);
                    if (i is ToolStripDropDownItem)
                    {
                        collect(((ToolStripDropDownItem)i).DropDownItems, all);
                    }
                }
            }

            /// <summary>
            /// Brings the item bound to T up to date, as the idle loop does, and clicks it.
            /// </summary>
            protected void click<T>() where T : Command
            {
                idle();
                ToolStripItem command = item<T>();
                ((IMyToolStripItem)command).CheckStates();
                command.PerformClick();
            }

            /// <summary>
            /// What the window does whenever the application is idle: the states of its items.
            /// </summary>
            protected void idle()
            {
                call(form, typeof(MainForm), "MainForm_Idle", null, EventArgs.Empty);
            }

            /// <summary>
            /// Right-clicks the page at (x, y) and clicks the item of its context menu bound to T.
            /// </summary>
            protected void contextClick<T>(DocumentPresenter doc, int x, int y) where T : Command
            {
                PagePresenter page = doc.GetCurrentPagePresenter();
                page.OnMouseMoveNoneButton(new Point(x, y));
                page.OnMouseDownRightButton(new Point(x, y));
                ContextMenuStrip menu = ((Control)doc.DocumentView.SelectedPageView).ContextMenuStrip;
                foreach (ToolStripItem i in menu.Items)
                {
                    if (i is IMyToolStripItem && ((IMyToolStripItem)i).Command is T)
                    {
                        i.PerformClick();
                        return;
                    }
                }
                throw new InvalidOperationException("no " + typeof(T).Name + " item");
            }

            protected static object field(object owner, string name)
            {
                for (Type type = owner.GetType(); null != type; type = type.BaseType)
                {
                    FieldInfo info = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
                    if (null != info)
                    {
                        return info.GetValue(owner);
                    }
                }
                return null;
            }

            protected static void call(object owner, Type type, string method, params object[] arguments)
            {
                type.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, arguments);
            }

            /// <summary>
            /// Answers the top-most modal window at every tick until reply returns true.
            /// </summary>
            protected static Timer answer(Func<Form, bool> reply)
            {
                Timer timer = new Timer();
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    Form top = null;
                    foreach (Form open in Application.OpenForms)
                    {
                        top = open.Modal ? open : top;
                    }
                    if (null != top && reply(top))
                    {
                        timer.Stop();
                    }
                };
                timer.Start();
                return timer;
            }

            /// <summary>
            /// Presses the button of the given text once the tick is over (it may open a window).
            /// </summary>
            protected static bool press(Form window, string text)
            {
                foreach (Control control in window.Controls)
                {
                    if (control is Button && control.Text.Replace("&", "") == text)
                    {
                        window.BeginInvoke((MethodInvoker)((Button)control).PerformClick);
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// The common dialog (colour, file) that Mono shows in the window given.
            /// </summary>
            protected static CommonDialog dialogOf(Form window)
            {
                return field(window, "owner") as CommonDialog;
            }

            /// <summary>
            /// Answers the next file dialog with the given file.
            /// </summary>
            protected static Timer chooseFile(string file)
            {
                return answer(delegate (Form window)
                {
                    FileDialog dialog = dialogOf(window) as FileDialog;
                    if (null == dialog)
                    {
                        return false;
                    }
                    ((Control)field(dialog, "fileNameComboBox")).Text = file;
                    window.BeginInvoke((MethodInvoker)((Button)field(dialog, "openSaveButton")).PerformClick);
                    return true;
                });
            }

            /// <summary>
            /// Answers the next colour dialog with the given colour.
            /// </summary>
            protected static Timer chooseColour(Color colour)
            {
                return answer(delegate (Form window)
                {
                    ColorDialog dialog = dialogOf(window) as ColorDialog;
                    if (null == dialog)
                    {
                        return false;
                    }
                    dialog.Color = colour;
                    return press(window, "OK");
                });
            }
        }

        private static void run<T>(bool home, string argument = null) where T : WindowProbe
        {
            T probe = TestSupport.NewProbe<T>("window");
            probe.Argument = argument;
            string failure = probe.Run(home);
            Assert.True(null == failure, failure);
        }

        /// <summary>
        /// A grey picture of the given size, saved as PNG.
        /// </summary>
        private static string picture(int width, int height)
        {
            string file = TestSupport.TempFile("job3_", ".png");
            using (Bitmap bitmap = new Bitmap(width, height))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.DimGray);
                }
                bitmap.SetResolution(96, 96);
                bitmap.Save(file);
            }
            return file;
        }

        /// <summary>
        /// A TIFF of the given number of 8x8 grey RGB pages (libgdiplus can't write several frames).
        /// </summary>
        private static string multiPageTiff(int pages)
        {
            string file = TestSupport.TempFile("job3_", ".tif");
            using (BinaryWriter writer = new BinaryWriter(File.Create(file)))
            {
                writer.Write(new byte[] { 0x49, 0x49, 42, 0 });
                writer.Write(8);
                for (int p = 0; p < pages; p++)
                {
                    int data = (int)writer.BaseStream.Position + 2 + 11 * 12 + 4;
                    int resolution = data + 192;
                    int bits = resolution + 8;
                    // Tag, type (3 short, 4 long, 5 rational), count, value or offset.
                    int[,] tags = { { 256, 3, 1, 8 }, { 257, 3, 1, 8 }, { 258, 3, 3, bits }, { 259, 3, 1, 1 },
                        { 262, 3, 1, 2 }, { 273, 4, 1, data }, { 277, 3, 1, 3 }, { 278, 3, 1, 8 },
                        { 279, 4, 1, 192 }, { 282, 5, 1, resolution }, { 283, 5, 1, resolution } };
                    writer.Write((short)11);
                    for (int t = 0; t < 11; t++)
                    {
                        writer.Write((short)tags[t, 0]);
                        writer.Write((short)tags[t, 1]);
                        writer.Write(tags[t, 2]);
                        writer.Write(tags[t, 3]);
                    }
                    writer.Write(p + 1 < pages ? bits + 6 : 0);
                    for (int i = 0; i < 192; i++)
                    {
                        writer.Write((byte)(p * 100));
                    }
                    writer.Write(96);
                    writer.Write(1);
                    writer.Write(new byte[] { 8, 0, 8, 0, 8, 0 });
                }
            }
            return file;
        }

        /// <summary>
        /// The maker edition (whose documents have pages to browse): the zoom buttons and combo
        /// step through the presets; the document opens in the tab layout, where dragging a page
        /// tab moves the page, and back in the flow layout; a click on a page thumbnail selects
        /// that page.
        /// </summary>
        public class ViewProbe : WindowProbe
        {
            protected override void check(DocumentPresenter doc)
            {
                click<PDFDocumentComponents.Synchronized_Processes.Commands.IncreaseZoomCommand>();
                Assert.Equal(1.25f, doc.Document.LogZoom);
                click<DecreaseZoomCommand>();
                click<DecreaseZoomCommand>();
                Assert.Equal(0.75f, doc.Document.LogZoom);
                ((ToolStripComboBox)item<ChangeZoomCommand>()).SelectedIndex = 7;
                Assert.Equal(2f, doc.Document.LogZoom);

                click<AddNewEmptyPageCommand>();
                click<AddNewEmptyPageCommand>();
                click<TabCommand>();
                DocumentPresenter tabbed = form.SelectedDocumentPresenter;
                Assert.IsType<TabDocumentControl>(tabbed.DocumentView);
                Assert.Equal(3, TestSupport.Find<DraggingTabControl>((Control)tabbed.DocumentView).TabCount);
                Assert.Same(tabbed.PagePresenters[0], tabbed.GetCurrentPagePresenter());
                // A page tab dragged over the third tab moves its page there and stays selected.
                PageBase first = tabbed.Document.GetPage(0);
                DraggingTabControl tabs = TestSupport.Find<DraggingTabControl>((Control)tabbed.DocumentView);
                List<RectangleF> tabRects = (List<RectangleF>)field(tabs, "_tabRects");
                for (int i = 0; i < tabs.TabCount; i++)
                {
                    tabRects.Add(tabs.GetTabRect(i));
                }
                DataObject dragged = new DataObject();
                dragged.SetData(typeof(TabPage), tabs.TabPages[0]);
                Point over = tabs.PointToScreen(Point.Round(tabRects[2].Location + new SizeF(3, 3)));
                call(tabs, typeof(DraggingTabControl), "OnDragOver",
                    new DragEventArgs(dragged, 0, over.X, over.Y, DragDropEffects.All, DragDropEffects.All));
                Assert.Same(first, tabbed.Document.GetPage(2));
                Assert.Equal(2, tabbed.SelectedPageIndex);
                Assert.Same(tabbed.PagePresenters[2], tabbed.GetCurrentPagePresenter());

                click<FlowLayoutCommand>();
                Assert.IsType<FlowLayoutDocumentControl>(form.SelectedDocumentPresenter.DocumentView);

                ThumbnailPanel thumbnails = TestSupport.Find<ThumbnailPanel>(form);
                Rectangle third = ((List<Rectangle>)field(thumbnails, "m_rects"))[2];
                call(thumbnails, typeof(ThumbnailPanel), "OnMouseClick",
                    new MouseEventArgs(MouseButtons.Left, 1, third.X + 2, third.Y + 2, 0));
                Assert.Equal(2, form.SelectedDocumentPresenter.SelectedPageIndex);
            }
        }

        [Fact]
        public void ZoomLayoutsPageTabsAndThumbnailsShowTheDocument()
        {
            run<ViewProbe>(false);
        }

        /// <summary>
        /// The grid is drawn; the step dialog opens on the current step and its new step goes
        /// to the document and the settings; with snapping on, a dragged element lands on the grid.
        /// </summary>
        public class GridProbe : WindowProbe
        {
            protected override void check(DocumentPresenter doc)
            {
                IPropertiesSettingsPresenter settings = form.MainAppPresenter.Properties;
                click<ChangeDrawGridCommand>();
                Assert.True(doc.Document.DrawGrid);
                Assert.True(settings.DrawGrid);

                string shown = null;
                using (answer(delegate (Form window)
                {
                    shown = window.Controls["horizontalTextBox"].Text;
                    window.Controls["horizontalTextBox"].Text = "20";
                    window.Controls["verticalTextBox"].Text = "20";
                    return press(window, "OK");
                }))
                {
                    click<ChangeGridStepCommand>();
                }
                Assert.Equal("10", shown);
                Assert.Equal(20, doc.Document.GridStepHorizontal);
                Assert.Equal(20, settings.GridStepVertical);

                click<ChangeSnapGridCommand>();
                Assert.True(doc.Document.SnapGrid);
                GraphicsRectangle rectangle = new GraphicsRectangle();
                rectangle.Size = new SizeF(50, 30);
                UIElement element = new UIElement(rectangle, new PointF(33, 47));
                ((GraphicsPage)doc.Document.GetPage(0)).AddElement(element);
                doc.ProcessPages();
                PagePresenter page = doc.GetCurrentPagePresenter();
                page.OnMouseMoveNoneButton(new Point(50, 60));
                page.OnMouseDownLeftButton(new Point(50, 60));
                page.OnMouseMoveLeftButton(new Point(60, 70));
                page.OnMouseUpLeftButton(new Point(60, 70));
                Assert.NotEqual(new PointF(33, 47), element.Location);
                Assert.Equal(0, element.Location.X % 20);
                Assert.Equal(0, element.Location.Y % 20);
            }
        }

        [Fact]
        public void GridIsDrawnItsStepIsChosenAndDraggedElementsSnapToIt()
        {
            run<GridProbe>(true);
        }

        /// <summary>
        /// The scanned background is hidden (and shown again by undo) and nudged; the eraser
        /// whites out a square of its size, the uneraser gives part of it back, the eraser and page
        /// colours are chosen, and the background is deleted from the page's context menu.
        /// </summary>
        public class BackgroundProbe : WindowProbe
        {
            protected override void check(DocumentPresenter doc)
            {
                form.CreateDocumentWithBackground(new GraphicsImage(Argument));
                doc = form.SelectedDocumentPresenter;
                GraphicsPage page = (GraphicsPage)doc.Document.GetPage(0);
                click<ShowHideImageBaseCommand>();
                Assert.False(((GraphicsImage)page.Background.Body).IsVisible);
                doc.CommandsHistory.Undo();
                Assert.True(((GraphicsImage)page.Background.Body).IsVisible);
                click<MakeRightStepForImageBaseCommand>();
                click<MakeBottomStepForImageBaseCommand>();
                Assert.Equal(new PointF(1, 1), page.Background.Location);

                ((ToolStripComboBox)item<EraserSizeChangedCommand>()).SelectedIndex = 3;
                click<EraserCommand>();
                PagePresenter presenter = doc.GetCurrentPagePresenter();
                // Esc before any stroke has nothing to take back.
                presenter.OnKeyUp(new KeyEventArgs(Keys.Escape));
                Assert.Null(page.EraserRegion);
                presenter.OnMouseDownLeftButton(new Point(100, 100));
                presenter.OnMouseUpLeftButton(new Point(100, 100));
                EraserRegionBase region = (EraserRegionBase)page.EraserRegion.Body;
                Assert.Equal(new RectangleF(96, 96, 8, 8), region.EraseRegionRects[0]);
                click<UneraserCommand>();
                Assert.False(EraserCommand.Instance().Checked);
                presenter.OnMouseDownLeftButton(new Point(104, 100));
                presenter.OnMouseUpLeftButton(new Point(104, 100));
                Assert.Equal(new RectangleF(96, 96, 4, 8), region.EraseRegionRects[0]);
                click<UneraserCommand>();
                using (chooseColour(Color.Red))
                {
                    click<ChangeFillColorCommand>();
                }
                Assert.Equal(Color.Red.ToArgb(), region.FillColor.ToArgb());

                using (chooseColour(Color.Yellow))
                {
                    contextClick<ChangeBackColorCommand>(doc, 600, 600);
                }
                Assert.Equal(Color.Yellow.ToArgb(), page.BackColor.ToArgb());
                contextClick<AddDeleteItemCommandBase>(doc, 600, 600);
                Assert.Null(page.Background);
                doc.CommandsHistory.Undo();
                Assert.NotNull(page.Background);
            }
        }

        [Fact]
        public void ScannedBackgroundIsHiddenNudgedErasedRecolouredAndDeleted()
        {
            string file = picture(400, 300);
            try
            {
                run<BackgroundProbe>(true, file);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// An element put on the shelf from its context menu is dropped onto the page as a
        /// copy, and the shelf the window keeps when it closes holds it.
        /// </summary>
        public class ShelfProbe : WindowProbe
        {
            protected override void check(DocumentPresenter doc)
            {
                Shelf shelf = TestSupport.Find<Shelf>(form);
                int count = shelf.Items.Count;
                // Rename with no item focused renames nothing.
                shelf.FocusedItem = null;
                shelf.ContextMenu.MenuItems[0].PerformClick();
                GraphicsRectangle rectangle = new GraphicsRectangle();
                rectangle.Size = new SizeF(50, 30);
                GraphicsPage page = (GraphicsPage)doc.Document.GetPage(0);
                page.AddElement(new UIElement(rectangle, new PointF(40, 60)));
                doc.ProcessPages();
                contextClick<PutElementOnShelfCommand>(doc, 60, 70);
                Assert.Equal(count + 1, shelf.Items.Count);

                Control view = (Control)doc.DocumentView.SelectedPageView;
                DataObject dragged = new DataObject();
                dragged.SetData(typeof(UIElement), shelf.Items[count].Tag);
                Point drop = view.PointToScreen(new Point(300, 200));
                call(view, typeof(Control), "OnDragDrop",
                    new DragEventArgs(dragged, 0, drop.X, drop.Y, DragDropEffects.Copy, DragDropEffects.Copy));
                Assert.Equal(2, page.ElementsCount);
                Assert.IsType<GraphicsRectangle>(page.GetElement(0).Body);
                Assert.Equal(new PointF(300, 200), page.GetElement(0).Location);
                Assert.NotSame(shelf.Items[count].Tag, page.GetElement(0));

                // Not saving the document, the window closes and keeps its shelf.
                using (answer(delegate (Form window) { return press(window, "No"); }))
                {
                    form.Close();
                }
                Shelf kept = new Shelf();
                kept.MainAppPresenter = form.MainAppPresenter;
                kept.Open();
                Assert.Equal(count + 1, kept.Items.Count);
                Assert.Equal(shelf.Items[count].Text, kept.Items[count].Text);
            }
        }

        [Fact]
        public void ElementOnTheShelfGoesOntoThePageAndIsKeptInTheShelfFile()
        {
            string file = Path.Combine(FolderPath.GetShelfFolderPath(), "shelf.xml");
            byte[] before = File.Exists(file) ? File.ReadAllBytes(file) : null;
            try
            {
                run<ShelfProbe>(true);
            }
            finally
            {
                if (null == before)
                {
                    File.Delete(file);
                }
                else
                {
                    File.WriteAllBytes(file, before);
                }
            }
        }

        /// <summary>
        /// The toolbar shows text or pictures, small or large, and the side panels are hidden
        /// and shown again from the View menu, which the settings record.
        /// </summary>
        public class WorkspaceProbe : WindowProbe
        {
            protected override void check(DocumentPresenter doc)
            {
                IPropertiesSettingsPresenter settings = form.MainAppPresenter.Properties;
                ToolStripItem open = null;
                foreach (Control strip in form.Controls)
                {
                    if (strip is ToolStrip && strip != form.MainMenuStrip)
                    {
                        foreach (ToolStripItem i in ((ToolStrip)strip).Items)
                        {
                            open = (i is IMyToolStripItem && ((IMyToolStripItem)i).Command is OpenCommand) ? i : open;
                        }
                    }
                }
                click<ChangeDisplayStyleTextCommand>();
                Assert.Equal(ToolStripItemDisplayStyle.Text, open.DisplayStyle);
                click<ChangeSmallIconsCommand>();
                Assert.Equal(new Size(16, 16), open.Owner.ImageScalingSize);
                Assert.True(settings.SmallIcons);
                click<ChangeDisplayStyleImageCommand>();
                Assert.Equal(ToolStripItemDisplayStyle.Image, open.DisplayStyle);

                Control shelfTab = TestSupport.Find<Shelf>(form).Parent;
                Control pagesTab = TestSupport.Find<ThumbnailPanel>(form).Parent;
                click<ShowShelfFormCommand>();
                click<ShowPagesFormCommand>();
                Assert.Null(shelfTab.Parent);
                Assert.Null(pagesTab.Parent);
                Assert.False(settings.ShelfIsNotHidden);
                click<ShowShelfFormCommand>();
                Assert.NotNull(shelfTab.Parent);
                Assert.True(settings.ShelfIsNotHidden);
            }
        }

        [Fact]
        public void ToolbarLookAndSidePanelsFollowTheViewMenu()
        {
            run<WorkspaceProbe>(true);
        }

        /// <summary>
        /// What is chosen in the Options dialog goes to the settings on OK.
        /// </summary>
        public class OptionsProbe : WindowProbe
        {
            protected override void check(DocumentPresenter doc)
            {
                IPropertiesSettingsPresenter settings = form.MainAppPresenter.Properties;
                bool explanatory = settings.IsExplanatoryDocument;
                using (answer(delegate (Form window)
                {
                    CheckBox document = (CheckBox)window.Controls.Find("isExpDocumentCheckBox", true)[0];
                    document.Checked = !document.Checked;
                    ((ComboBox)window.Controls.Find("compressionComboBox", true)[0]).SelectedIndex = 1;
                    return press(window, "OK");
                }))
                {
                    click<ShowOptionsCommand>();
                }
                Assert.Equal(!explanatory, settings.IsExplanatoryDocument);
                Assert.Equal(1, settings.Compression);
            }
        }

        [Fact]
        public void OptionsChosenInTheDialogGoToTheSettings()
        {
            run<OptionsProbe>(true);
        }

        /// <summary>
        /// With no help file the help items say so and the program goes on; a made-up key is
        /// refused and the program stays unregistered; About names the product.
        /// </summary>
        public class HelpProbe : WindowProbe
        {
            protected override void check(DocumentPresenter doc)
            {
                string help = null;
                using (answer(delegate (Form window)
                {
                    help = (string)field(window, "msgbox_text");
                    return press(window, "OK");
                }))
                {
                    click<HelpCommand>();
                }
                Assert.Contains(PDFDocumentComponents.Properties.Resource.HELPNOTFOUND, help);
                Assert.Contains("help.chm", help);

                string refused = null;
                using (answer(delegate (Form window)
                {
                    if (!(window is RegistrationDialog))
                    {
                        refused = (string)field(window, "msgbox_text");
                        press(window, "OK");
                        return false;
                    }
                    if (null != refused)
                    {
                        return press(window, "Cancel");
                    }
                    window.Controls.Find("textBoxRegCode", true)[0].Text = "1234-5678-9012-3456";
                    press(window, "OK");
                    return false;
                }))
                {
                    click<RegisterCommand>();
                }
                Assert.Equal(PDFDocumentComponents.Properties.Resource.REGCODEISNOTVALID, refused);
                Assert.False(Registration.IsRegistered);

                string about = null;
                using (answer(delegate (Form window)
                {
                    about = window.Controls.Find("productLabel", true)[0].Text;
                    return press(window, "OK");
                }))
                {
                    click<ShowAboutDialogCommand>();
                }
                Assert.Equal(form.MainAppPresenter.AboutProgram.AssemblyProduct, about);
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void HelpSaysItsFileIsMissingAMadeUpKeyIsRefusedAndAboutNamesTheProduct(bool home)
        {
            run<HelpProbe>(home);
        }

        /// <summary>
        /// The maker edition's page jobs: an empty page is added (and taken back by undo), pages are
        /// added from two of the three pages of a picture, a page is deleted from its context menu,
        /// and a new document is made of all the picture's pages.
        /// </summary>
        public class PagesProbe : WindowProbe
        {
            protected override void check(DocumentPresenter doc)
            {
                GraphicsDocument document = doc.Document;
                click<AddNewEmptyPageCommand>();
                Assert.Equal(2, document.PageCount);
                doc.CommandsHistory.Undo();
                Assert.Equal(1, document.PageCount);

                using (chooseFile(Argument))
                using (answer(delegate (Form window)
                {
                    if (!(window is MultiPageForm))
                    {
                        return false;
                    }
                    TestSupport.Find<ListView>(window).Items[1].Checked = false;
                    return press(window, "OK");
                }))
                {
                    click<AddNewPageFromImageCommand>();
                }
                Assert.Equal(3, document.PageCount);
                Assert.NotNull(document.GetPage(2).Background);

                PageBase second = document.GetPage(1);
                doc.SelectedPageIndex = 1;
                contextClick<AddDeletePageCommandBase>(doc, 600, 600);
                Assert.Equal(2, document.PageCount);
                Assert.DoesNotContain(second, new PageBase[] { document.GetPage(0), document.GetPage(1) });

                using (chooseFile(Argument))
                using (answer(delegate (Form window) { return window is MultiPageForm && press(window, "OK"); }))
                {
                    click<NewFromImageCommand>();
                }
                Assert.Equal(3, form.SelectedDocumentPresenter.Document.PageCount);
            }
        }

        [Fact]
        public void MakerEditionAddsPagesFromPicturesAndDeletesThem()
        {
            string file = multiPageTiff(3);
            try
            {
                run<PagesProbe>(false, file);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// In the tab layout the last page, holding the focus, is deleted from the Document menu;
        /// undo brings that page back.
        /// </summary>
        public class TabDeleteProbe : WindowProbe
        {
            protected override void check(DocumentPresenter doc)
            {
                click<AddNewEmptyPageCommand>();
                click<AddNewEmptyPageCommand>();
                click<TabCommand>();
                doc = form.SelectedDocumentPresenter;
                PageBase last = doc.Document.GetPage(2);
                doc.SelectedPageIndex = 2;
                ((Control)doc.DocumentView.SelectedPageView).Focus();

                click<AddDeletePageCommandBase>();
                Application.DoEvents();
                Assert.Equal(2, doc.Document.PageCount);
                Assert.Equal(2, TestSupport.Find<DraggingTabControl>((Control)doc.DocumentView).TabCount);

                doc.CommandsHistory.Undo();
                Assert.Same(last, doc.Document.GetPage(2));
            }
        }

        [Fact]
        public void PageHoldingTheFocusIsDeletedInTheTabLayoutAndComesBackOnUndo()
        {
            run<TabDeleteProbe>(false);
        }

        /// <summary>
        /// A page whose paper the printer doesn't list keeps its paper when its orientation is
        /// changed in the page setup.
        /// </summary>
        public class PageSetupProbe : WindowProbe
        {
            protected override void check(DocumentPresenter doc)
            {
                PageProperties odd = new PageProperties();
                odd.PaperSize = new System.Drawing.Printing.PaperSize("Odd", 555, 777);
                using (PageSetupForm setup = new PageSetupForm())
                {
                    setup.PagePropertiesList = new List<PageProperties> { odd };
                    using (answer(window => press(window, "OK")))
                    {
                        setup.Show();
                    }
                    ((RadioButton)field(setup, "radioButtonLandscape")).Checked = true;
                }
                Assert.True(odd.Landscape);
                Assert.Equal(555, odd.PaperSize.Width);
            }
        }

        [Fact]
        public void PaperThePrinterLacksIsKeptWhenThePageIsTurned()
        {
            run<PageSetupProbe>(true);
        }

        /// <summary>
        /// The maker edition opens an old .xml document of several pages; saving it again turns it
        /// into a .pdt of the same name, or, where that .pdt is there already, into one of the name
        /// chosen.
        /// </summary>
        public class XmlProbe : WindowProbe
        {
            protected override void check(DocumentPresenter doc)
            {
                using (chooseFile(Argument))
                {
                    click<OpenCommand>();
                }
                doc = form.SelectedDocumentPresenter;
                Assert.Equal(2, doc.Document.PageCount);
                click<AddNewEmptyPageCommand>();
                string pdt = Path.ChangeExtension(Argument, ".pdt");
                if (File.Exists(pdt))
                {
                    // A .pdt of that name is there already, so another name is asked for and
                    // the .xml stays.
                    pdt = Path.ChangeExtension(Argument, ".2.pdt");
                    using (chooseFile(pdt))
                    using (answer(window => null == dialogOf(window) && press(window, "OK")))
                    {
                        click<SaveCommandBase>();
                    }
                    Assert.Equal(3, GraphicsDocument.OpenFromFile(pdt).PageCount);
                    Assert.True(File.Exists(Argument));
                    return;
                }
                click<SaveCommandBase>();
                Assert.False(File.Exists(Argument));
                Assert.Equal(pdt, doc.Document.FileName);
                Assert.Equal(3, GraphicsDocument.OpenFromFile(pdt).PageCount);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void MakerEditionSavesAnOldXmlDocumentAsPdt(bool pdtExists)
        {
            string file = TestSupport.TempFile("job3_", ".xml");
            GraphicsDocument document = new GraphicsDocument(DocumentBase.Resolution, 0, 0, false);
            document.NewPage(DocumentBase.Resolution, 0, 0, false);
            document.SaveToFile(file);
            if (pdtExists)
            {
                File.WriteAllText(Path.ChangeExtension(file, ".pdt"), "");
            }
            try
            {
                run<XmlProbe>(false, file);
            }
            finally
            {
                File.Delete(file);
                File.Delete(Path.ChangeExtension(file, ".pdt"));
                File.Delete(Path.ChangeExtension(file, ".2.pdt"));
            }
        }
    }
}
