/*
 * Tests build their own pictures and pages through small helpers: a main view that answers every
 * call with nothing, a presenter using it, a two-colour bitmap, a page at a chosen zoom, and a
 * function that draws an element and reads back one pixel. Filter commands are driven through the
 * controls of their panels, found by name. Private mouse handlers and the crop control's static
 * rectangle are reached by reflection. The photo-layer test takes its commands from their
 * Instance() methods and gives each the page and both presenters before any is run.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using PDFDocumentComponents;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Pictures on pages: the brightness filter and its cancel, cropping, the quarter turns of
    /// the context menu and of the photo layer, and the picture inside saved documents.
    /// </summary>
    public class ImageTests
    {
        /// <summary>
        /// A main window that does nothing, so the filter commands can show and hide their panels.
        /// </summary>
        private class NullView : RealProxy
        {
            /// <summary>
            /// Passing the interface type lets GetTransparentProxy be cast to IMainAppView, so
            /// every call on that interface comes to Invoke.
            /// </summary>
            public NullView()
                : base(typeof(IMainAppView))
            {
            }

            public override IMessage Invoke(IMessage message)
            {
                IMethodCallMessage call = (IMethodCallMessage)message;
                Type type = ((MethodInfo)call.MethodBase).ReturnType;
                // A value-type result gets its default from Activator.CreateInstance (false for
                // bool, 0 for int); void is left out because it can't be created, so void and
                // reference results are null.
                object result = type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
                // No out arguments are returned: the call count is 0 and the array is null.
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        private static MainAppPresenter newAppPresenter()
        {
            // The PhotoPilot edition, without a database, in the dockable interface.
            MainAppPresenter presenter = new MainAppPresenter(ProjectType.PhotoPilot, AdditionalProjectType.NoDatabase, UserInterface.Dockable);
            // With the proxy as the view, commands can show and hide their panels without a real
            // main window.
            presenter.AppView = (IMainAppView)new NullView().GetTransparentProxy();
            return presenter;
        }

        /// <summary>
        /// 40x20 pixels: the left half red, the right half blue.
        /// </summary>
        private static Bitmap redBlue()
        {
            // 24 bits per pixel, so there is no alpha. Columns 0 to 19 are red and 20 to 39 are
            // blue.
            Bitmap bitmap = new Bitmap(40, 20, PixelFormat.Format24bppRgb);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.FillRectangle(Brushes.Red, 0, 0, 20, 20);
                graphics.FillRectangle(Brushes.Blue, 20, 0, 20, 20);
            }
            return bitmap;
        }

        private static GraphicsPage newPage(float zoom)
        {
            GraphicsDocument document = new GraphicsDocument(DocumentBase.Resolution, 0, 0, false);
            document.NewPage(DocumentBase.Resolution, 400, 300, false);
            // drawnAt reads pixels in zoomed coordinates. At zoom 2 the page point (10, 30) lands
            // on pixel (20, 60).
            document.LogZoom = zoom;
            return (GraphicsPage)document.GetPage(0);
        }

        /// <summary>
        /// Draws the element as the page view does and gives the colour at a zoomed point.
        /// </summary>
        private static Color drawnAt(UIElement element, int x, int y)
        {
            // The same 400x300 as the page; cleared to white, so any pixel the element does not
            // paint reads white.
            using (Bitmap target = new Bitmap(400, 300))
            {
                using (Graphics graphics = Graphics.FromImage(target))
                {
                    graphics.Clear(Color.White);
                    element.Draw(graphics);
                }
                return target.GetPixel(x, y);
            }
        }

        [Fact]
        public void BrightnessRaisesAPixelAndCancelPutsThePictureBack()
        {
            // The other pixels stay black; only (1, 1) is grey 100, so one pixel shows the
            // brightness change.
            Bitmap original = new Bitmap(4, 4, PixelFormat.Format24bppRgb);
            original.SetPixel(1, 1, Color.FromArgb(100, 100, 100));
            GraphicsImage image = new GraphicsImage(original);
            BrightnessContrastCommand command = new BrightnessContrastCommand();
            command.AppPresenter = newAppPresenter();
            BrightnessContrastPanel panel = new BrightnessContrastPanel();
            command.FilterPanel = panel;
            command.Element = new UIElement(image, PointF.Empty);

            // The user moves the brightness track bar to 0.2 (51 levels) and presses Apply.
            ((TrackBar)panel.Controls["brightnessTrackBar"]).Value = 200;
            ((Button)panel.Controls["applyButton"]).PerformClick();
            // Brightness adds 51 to each channel: 100 + 51 = 151.
            Assert.Equal(151, ((Bitmap)image.Image).GetPixel(1, 1).R);

            ((Button)panel.Controls["cancelButton"]).PerformClick();
            // Cancel must give back the very bitmap that was given, not a copy, so the check is by
            // reference.
            Assert.Same(original, image.Image);

            // Contrast moved, then the brightness bar pressed: contrast is fixed into the preview,
            // until Reset shows the picture as given again.
            FilterPreview preview = (FilterPreview)panel.Controls.Find("filterPreview", true)[0];
            // Setting a track bar's Value does not raise MouseDown, so the panel's handler is
            // called directly.
            pressMouse(panel, "contrastTrackBar_MouseDown");
            ((TrackBar)panel.Controls["contrastTrackBar"]).Value = 2000;
            pressMouse(panel, "brightnessTrackBar_MouseDown");
            // After the brightness bar is pressed, the preview shows a new bitmap with the
            // contrast fixed in.
            Assert.NotSame(original, preview.Image);
            ((Button)panel.Controls["resetButton"]).PerformClick();
            Assert.Same(original, preview.Image);
        }

        private static void pressMouse(Control panel, string handler)
        {
            // GetMethod returns null for an unknown handler name, and then Invoke fails. The
            // handler gets a null sender and a left click at (0, 0).
            panel.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(panel,
                new object[] { null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
        }

        [Fact]
        public void RotationWithKeepSizeKeepsThePictureSize()
        {
            GraphicsImage image = new GraphicsImage(redBlue());
            RotationCommand command = new RotationCommand();
            command.AppPresenter = newAppPresenter();
            RotationPanel panel = new RotationPanel();
            command.FilterPanel = panel;
            command.Element = new UIElement(image, PointF.Empty);

            ((TrackBar)panel.Controls.Find("rotationTrackBar", true)[0]).Value = 450;
            ((CheckBox)panel.Controls.Find("keepSizeCheck", true)[0]).Checked = true;
            ((Button)panel.Controls.Find("applyButton", true)[0]).PerformClick();
            // With keep size checked, the turned picture keeps its 40x20 pixels.
            Assert.Equal(new Size(40, 20), image.Image.Size);
        }

        [Fact]
        public void FilterCommandRejectsAnElementThatIsNoPicture()
        {
            BrightnessContrastCommand command = new BrightnessContrastCommand();
            // A rectangle is no picture, so setting Element throws even before the command has a
            // presenter.
            Assert.Throws<ArgumentException>(() => command.Element = new UIElement(new GraphicsRectangle(), PointF.Empty));
        }

        [Fact]
        public void CropShowsTheChosenPartAtTheSameScale()
        {
            GraphicsImage image = new GraphicsImage(redBlue());
            // The 40x20 bitmap is shown at 80x40 page units, a scale of 2.
            image.Size = new SizeF(80, 40);
            UIElement element = new UIElement(image, PointF.Empty);

            // As the crop border does: the part from the top-left of the whole picture, in page
            // units, then the element moves to where the part was.
            image.Crop(new PointF(40, 0), new SizeF(40, 40));
            element.Location = new PointF(40, 0);

            // The crop starts at x 40 of the 80-unit width, so the part kept is the blue right
            // half.
            Assert.Equal(new SizeF(40, 40), image.Size);
            Assert.Equal(new RectangleF(40, 0, 40, 40), image.GetScaledCroppingRect());
            // The scaled size stays that of the whole picture, so the part is drawn at the scale
            // it had before.
            Assert.Equal(new SizeF(80, 40), image.GetScaledSize());
            newPage(1f).AddElement(element);
            // The element now covers x 40 to 80. Pixel 50 falls in blue, and pixel 30, left of the
            // element, stays white.
            Assert.Equal(Color.Blue.ToArgb(), drawnAt(element, 50, 20).ToArgb());
            Assert.Equal(Color.White.ToArgb(), drawnAt(element, 30, 20).ToArgb());
        }

        [Fact]
        public void CropOfTheLeftPartDrawsThatPartUnsqueezed()
        {
            GraphicsImage image = new GraphicsImage(redBlue());
            UIElement element = new UIElement(image, PointF.Empty);
            newPage(1f).AddElement(element);

            // As the crop border does when the right-hand handle is dragged to the middle.
            image.Crop(PointF.Empty, new SizeF(20, 20));
            Assert.Equal(Color.Red.ToArgb(), drawnAt(element, 15, 10).ToArgb());
            // At pixel 25 the page stays white, because the part is drawn 20 wide, not stretched
            // over the former 40.
            Assert.Equal(Color.White.ToArgb(), drawnAt(element, 25, 10).ToArgb());
        }

        [Fact]
        public void TransparentPictureLeavesOutOnlyNearWhite()
        {
            Bitmap bitmap = new Bitmap(20, 10, PixelFormat.Format24bppRgb);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // Near-white but not white; if it were drawn, pixel (5, 5) would read (245, 250,
                // 240), not pure white.
                graphics.Clear(Color.FromArgb(245, 250, 240));
                graphics.FillRectangle(Brushes.Orange, 10, 0, 10, 10);
            }
            GraphicsImage image = new GraphicsImage(bitmap);
            image.IsTransparent = true;
            UIElement element = new UIElement(image, PointF.Empty);
            newPage(1f).AddElement(element);

            Assert.Equal(Color.White.ToArgb(), drawnAt(element, 5, 5).ToArgb());
            Assert.Equal(Color.Orange.ToArgb(), drawnAt(element, 15, 5).ToArgb());
        }

        [Fact]
        public void QuarterTurnSwapsWidthAndHeightAndUndoTurnsBack()
        {
            GraphicsImage image = new GraphicsImage(redBlue());
            UIElement element = new UIElement(image, PointF.Empty);
            DocumentPresenter presenter = new DocumentPresenter();
            ChangeImageRotationCommand command = new ChangeImageRotationCommand(Rotation.Rotate_90);
            command.DocumentPresenter = presenter;
            command.Image = element;

            // Execute records the turn in the presenter's history, which Undo and Redo then walk.
            command.Execute();

            Assert.Equal(90, image.Angle);
            // A quarter turn swaps width and height: 40x20 becomes 20x40.
            Assert.Equal(new SizeF(20, 40), image.Size);

            presenter.CommandsHistory.Undo();
            Assert.Equal(0, image.Angle);
            Assert.Equal(new SizeF(40, 20), image.Size);

            presenter.CommandsHistory.Redo();
            Assert.Equal(new SizeF(20, 40), image.Size);
            // Turned clockwise, the red left half is on top; drawn at 200 %.
            newPage(2f).AddElement(element);
            // The top half is page y 0 to 19, pixels 0 to 39 at 200 %; pixel y 60 is page y 30, in
            // the lower, blue half.
            Assert.Equal(Color.Red.ToArgb(), drawnAt(element, 20, 20).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), drawnAt(element, 20, 60).ToArgb());
        }

        [Fact]
        public void ClockwiseTurnOfThePhotoLayerFollowsTheBackgroundAndTurnsFurtherEachTime()
        {
            GraphicsPage page = newPage(1f);
            GraphicsImage image = new GraphicsImage(redBlue());
            page.Background = new UIElement(image, PointF.Empty);
            MainAppPresenter appPresenter = newAppPresenter();
            Form form = new Form();
            DocumentPresenter presenter = TestSupport.Open(form, appPresenter, (GraphicsDocument)page.Document);
            // As the photo layer toolbar does for its filter commands.
            BaseFilterCommand[] commands = { GammaCommand.Instance(), RotationCommand.Instance(),
                RotationClockwiseCommand.Instance(), BrightnessContrastCommand.Instance(), CropImageCommand.Instance() };
            foreach (BaseFilterCommand filterCommand in commands)
            {
                filterCommand.Page = page;
                filterCommand.AppPresenter = appPresenter;
                filterCommand.DocumentPresenter = presenter;
                // Each command gets the page, both presenters and its checked state, in the order
                // the toolbar uses, before any command runs.
                filterCommand.CheckCheckedStateForCommand();
            }

            RotationClockwiseCommand.Instance().ExecuteOnClick();
            // Turning the photo layer changes the bitmap itself, not only an angle. Red goes from
            // the left half to the top half, so (10, 5) is red.
            Assert.Equal(new Size(20, 40), image.Image.Size);
            Assert.Equal(Color.Red.ToArgb(), ((Bitmap)image.Image).GetPixel(10, 5).ToArgb());

            RotationClockwiseCommand.Instance().ExecuteOnClick();
            Assert.Equal(new Size(40, 20), image.Image.Size);
            // Two clockwise turns make a half turn, so the red left half is now on the right, at
            // (35, 10).
            Assert.Equal(Color.Red.ToArgb(), ((Bitmap)image.Image).GetPixel(35, 10).ToArgb());

            // The crop panel's OK crops to the rubber band; the next turn starts from the crop.
            CropPanel cropPanel = new CropPanel();
            CropImageCommand.Instance().FilterPanel = cropPanel;
            CropImageCommand.Instance().ExecuteOnClick();
            // The rubber band lives in a private static field of the crop control. Here it is set
            // to the left 10x20 of the 40x20 picture.
            typeof(CropPanel).Assembly.GetType("PDFDocumentComponents.CropingControl").GetField("_cropRect",
                BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, new RectangleF(0, 0, 10, 20));
            ((Button)cropPanel.Controls.Find("okButton", true)[0]).PerformClick();
            Assert.Equal(new Size(10, 20), image.Image.Size);
            RotationClockwiseCommand.Instance().ExecuteOnClick();
            // The crop's 10x20 turns to 20x10, which shows the turn started from the cropped
            // bitmap.
            Assert.Equal(new Size(20, 10), image.Image.Size);
            form.Dispose();
        }

        [Fact]
        public void SavedDocumentsAndClipboardCopiesCarryThePicture()
        {
            GraphicsImage image = new GraphicsImage(redBlue());
            image.Size = new SizeF(80, 40);
            image.Crop(new PointF(20, 0), new SizeF(40, 40));
            image.Angle = 180;
            image.IsTransparent = true;
            UIElement element = new UIElement(image, new PointF(5, 6));

            // Both a trip through XML and a clone must carry every property set above.
            foreach (UIElement read in new UIElement[] { TestSupport.ThroughXml(element), UIElement.MakeElementClone(element) })
            {
                GraphicsImage readImage = (GraphicsImage)read.Body;
                Assert.Equal(180, readImage.Angle);
                Assert.True(readImage.IsTransparent);
                Assert.Equal(image.Size, readImage.Size);
                Assert.Equal(image.GetScaledCroppingRect(), readImage.GetScaledCroppingRect());
                // At the scale of 2 the crop covers bitmap columns 10 to 29. Column 30 lies
                // outside it and is blue, so the whole bitmap is carried, not only the cropped
                // part.
                Assert.Equal(Color.Blue.ToArgb(), ((Bitmap)readImage.Image).GetPixel(30, 10).ToArgb());
            }
        }
    }
}
