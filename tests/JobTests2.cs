extern alias Home;
extern alias Maker;

using System;
using System.Drawing;
using System.Windows.Forms;
using PDFDocumentComponents;
using Xunit;
using PPRIMP = PDFDocumentComponents.Properties.Resource;

namespace Tests
{
    /// <summary>
    /// Jobs H11-H18 (place, fill, format, tables, style, pictures, arrange, clipboard/undo) driven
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
                IPropertiesSettingsPresenter settings;
                IAboutProgram aboutProgram;
                ProjectType project;
                if (home)
                {
                    Registration.SubKey = "Software\\Form Pilot Home 3";
                    settings = new Home::FormPilotHome.PropertiesSettingsPresenter();
                    aboutProgram = new Home::FormPilotHome.AboutProgram();
                    project = ProjectType.FormPilotHome;
                }
                else
                {
                    Registration.SubKey = @"Software\PDF Maker Pilot";
                    settings = new Maker::PDFMaker.PropertiesSettingsPresenter();
                    aboutProgram = new Maker::FormPilotHome.AboutProgram();
                    project = ProjectType.PDFMaker;
                }
                try
                {
                    using (MainForm form = new MainForm("", aboutProgram, settings, project,
                        AdditionalProjectType.NoDatabase, UserInterface.Standard))
                    {
                        form.Show();
                        form.CreateDocument();
                        DocumentPresenter doc = form.SelectedDocumentPresenter;
                        check(form, doc, doc.GetCurrentPagePresenter());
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

        private static void run<T>(bool home) where T : WindowProbe
        {
            // The domain is left loaded: under Mono its unload finalizes the toolbars' combo boxes
            // that are off their strips, which fails on their fonts and times the unload out.
            AppDomain domain = AppDomain.CreateDomain("window", null, AppDomain.CurrentDomain.SetupInformation);
            T probe = (T)domain.CreateInstanceAndUnwrap(typeof(T).Assembly.FullName, typeof(T).FullName);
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
        /// Answers the next dialog of type T with the given action, as the user would.
        /// </summary>
        private static Timer answer<T>(Action<T> action) where T : Form
        {
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                {
                    if (open is T)
                    {
                        timer.Stop();
                        action((T)open);
                        return;
                    }
                }
            };
            timer.Start();
            return timer;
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
        /// H11: the Doc toolbar's tools place a rectangle by a drag, a polygon point by point (Esc
        /// takes the last point back, the right button finishes it) and a table through its dialog.
        /// </summary>
        public class PlaceProbe : WindowProbe
        {
            protected override void check(MainForm form, DocumentPresenter doc, PagePresenter page)
            {
                ToolStripItem[] tools = DocLayerToolbar.Instance(null).AddItems;
                click(tools, PPRIMP.RECTANGLE);
                page.OnMouseDownLeftButton(new Point(100, 120));
                page.OnMouseMoveLeftButton(new Point(180, 170));
                page.OnMouseUpLeftButton(new Point(180, 170));
                UIElement rectangle = page.Page.GetElement(0);
                Assert.IsType<GraphicsRectangle>(rectangle.Body);
                near(new RectangleF(100, 120, 80, 50), new RectangleF(rectangle.Location, rectangle.Body.Size));

                using (answer<InformationDialog>(dialog => dialog.DialogResult = DialogResult.OK))
                {
                    click(tools, PPRIMP.POLYGON);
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
                click(tools, PPRIMP.POLYGON);

                using (answer<InsertTableDialog>(dialog =>
                {
                    dialog.Controls["textBox1"].Text = "2";
                    dialog.Controls["textBox2"].Text = "4";
                    ((Button)dialog.Controls["okButton"]).PerformClick();
                }))
                {
                    click(tools, PPRIMP.SINGLETABLE);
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
            run<PlaceProbe>(true);
        }
    }
}
