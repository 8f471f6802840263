/*
 * Tests of the document model: pages are built with elements, saved and reopened, then compared
 * element by element; a file of foreign bytes is opened; a file with a changed stored resolution
 * is opened; a shelf goes through the XML converters; and hit testing runs on a page. Every test
 * that writes a file names it with TestSupport.TempFile and deletes it in a finally block, so a
 * failed assert still removes it. Elements are built with the place helper, so their sizes and
 * locations are known for the later asserts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using PDFDocumentComponents;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Documents, pages and the shelf: save and reopen, the shelf file, hit testing.
    /// </summary>
    public class DocumentTests
    {
        /// <summary>
        /// Sets the size on the body and the location on the wrapping UIElement, so reading back
        /// compares Body.Size against width and height and Location against x and y.
        /// </summary>
        private static UIElement place(UIElementBase body, float x, float y, float width, float height)
        {
            body.Size = new SizeF(width, height);
            return new UIElement(body, new PointF(x, y));
        }

        [Fact]
        public void SavedDocumentOpensWithPagesAndElementsIntact()
        {
            // The constructor already gives page 0, which GetPage(0) relies on; NewPage adds page
            // 1 as landscape, so the Landscape comparison below checks both values.
            GraphicsDocument document = new GraphicsDocument(DocumentBase.Resolution, 0, 0, false);
            document.NewPage(DocumentBase.Resolution, 400, 300, true);
            document.Title = "Tax form";
            GraphicsPage first = (GraphicsPage)document.GetPage(0);
            GraphicsPage second = (GraphicsPage)document.GetPage(1);
            first.BackColor = Color.Beige;
            first.Background = place(new GraphicsImage(new Bitmap(40, 30)), 5, 6, 40, 30);

            TextBlockWithCarriage text = new TextBlockWithCarriage();
            text.IsEditBlock = true;
            text.Name = "editBox_1";
            text.SetText("John");
            GraphicsCheckBox checkBox = new GraphicsCheckBox();
            checkBox.Checked = true;
            List<UIElementBase> bodies = new List<UIElementBase>
            {
                text, checkBox, new GraphicsRadioButton(), new GraphicsRectangle(), new GraphicsEllipse(),
                new GraphicsLine(), new GraphicsArrow(), new GraphicsSizeArrow(), new GraphicsBrace(),
                new GraphicsPolygon(), new GraphicsFreehandLine(), new SingleTable(2, 2),
                new GraphicsImage(new Bitmap(20, 10))
            };
            // Even indices go to the first page and odd to the second: 13 bodies give 7 and 6
            // elements. Each is offset by its index, e.g. i = 3 sits at (31, 29), and every body
            // is 60 by 25 whatever its kind.
            for (int i = 0; i < bodies.Count; i++)
            {
                GraphicsPage page = i % 2 == 0 ? first : second;
                page.AddElement(place(bodies[i], 10 + i * 7, 20 + i * 3, 60, 25));
            }
            string fileName = TestSupport.TempFile("doc_", ".fdc");
            try
            {
                // SaveToFile reports success as a bool, which must be true before the reopen is
                // meaningful.
                Assert.True(document.SaveToFile(fileName));
                GraphicsDocument opened = GraphicsDocument.OpenFromFile(fileName);

                Assert.NotNull(opened);
                Assert.Equal(fileName, opened.FileName);
                Assert.Equal("Tax form", opened.Title);
                Assert.Equal(2, opened.PageCount);
                for (int p = 0; p < 2; p++)
                {
                    // Each page of the original document is compared with the page of the same
                    // index in the opened one.
                    GraphicsPage page = (GraphicsPage)document.GetPage(p);
                    GraphicsPage read = (GraphicsPage)opened.GetPage(p);
                    // The opened pages must point back to the opened document, not the original,
                    // and each element body to its opened page.
                    Assert.Same(opened, read.Document);
                    Assert.Equal(page.GetPageSize(), read.GetPageSize());
                    Assert.Equal(page.Landscape, read.Landscape);
                    Assert.Equal(page.ElementsCount, read.ElementsCount);
                    // Same kinds, places and sizes in the same z-order.
                    for (int i = 0; i < page.ElementsCount; i++)
                    {
                        UIElement element = page.GetElement(i);
                        UIElement readElement = read.GetElement(i);
                        Assert.Equal(element.Body.GetType(), readElement.Body.GetType());
                        Assert.Equal(element.Location, readElement.Location);
                        Assert.Equal(element.Body.Size, readElement.Body.Size);
                        Assert.Same(read, readElement.Body.Page);
                    }
                }
                GraphicsPage openedFirst = (GraphicsPage)opened.GetPage(0);
                // Colors are compared by ARGB because Color equality also compares whether a color
                // is named, and a read-back color need not be a named one.
                Assert.Equal(Color.Beige.ToArgb(), openedFirst.BackColor.ToArgb());
                Assert.Equal(new PointF(5, 6), openedFirst.Background.Location);
                // The name given to the edit block is found again in the opened document.
                Assert.True(opened.ContainsOf("editBox_1"));
                // The first element added to a page is the bottom-most one.
                GraphicsPage openedSecond = (GraphicsPage)opened.GetPage(1);
                // The text block was added first to the first page (i = 0) and the check box first
                // to the second (i = 1), so each is now at the last index.
                Assert.Equal("John", ((TextBlockWithCarriage)openedFirst.GetElement(openedFirst.ElementsCount - 1).Body).Text);
                Assert.True(((GraphicsCheckBox)openedSecond.GetElement(openedSecond.ElementsCount - 1).Body).Checked);
            }
            finally
            {
                // Runs whether or not the asserts passed.
                File.Delete(fileName);
            }
        }

        [Fact]
        public void FileNotInTheNativeFormatOpensAsNullForTheLegacyImport()
        {
            string fileName = TestSupport.TempFile("doc_", ".pdt");
            // The file holds only these eight bytes and is not something SaveToFile wrote;
            // OpenFromFile must return null for it rather than throw.
            File.WriteAllBytes(fileName, new byte[] { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 });
            try
            {
                Assert.Null(GraphicsDocument.OpenFromFile(fileName));
            }
            finally
            {
                File.Delete(fileName);
            }
        }

        [Fact]
        public void FileOfAnotherResolutionOpensScaledToThisOne()
        {
            GraphicsDocument document = new GraphicsDocument(DocumentBase.Resolution, 0, 0, false);
            GraphicsPage page = (GraphicsPage)document.GetPage(0);
            page.AddElement(place(new GraphicsRectangle(), 30, 40, 60, 20));
            string fileName = TestSupport.TempFile("doc_", ".cfp");
            try
            {
                Assert.True(document.SaveToFile(fileName));
                // The same file as written on a screen of half this resolution.
                string xml = File.ReadAllText(fileName).Replace("<Resolution>" + DocumentBase.Resolution + "</Resolution>",
                    "<Resolution>" + DocumentBase.Resolution / 2 + "</Resolution>");
                // Halving the stored Resolution makes the reader double every length: the
                // rectangle saved at (30, 40) and 60 by 20 comes back at (60, 80) and 120 by 40,
                // and the page width is doubled.
                File.WriteAllText(fileName, xml);
                GraphicsPage read = (GraphicsPage)GraphicsDocument.OpenFromFile(fileName).GetPage(0);

                Assert.Equal(page.PageWidth * 2, read.PageWidth);
                Assert.Equal(new PointF(60, 80), read.GetElement(0).Location);
                Assert.Equal(new SizeF(120, 40), read.GetElement(0).Body.Size);
                // After the scaled open, DocumentBase.ResolutionFactor reads 1 again, so the
                // scaling does not carry over to later code.
                Assert.Equal(1f, DocumentBase.ResolutionFactor);
            }
            finally
            {
                File.Delete(fileName);
            }
        }

        [Fact]
        public void ElementPutOnTheShelfIsReadBackFromTheShelfFile()
        {
            GraphicsShelf shelf = new GraphicsShelf();
            // A single element keeps its caption and image key; the group below holds two elements
            // and reads back with IsSingle false.
            shelf.AddElement(new ShelfElement(place(new GraphicsRectangle(), 12, 34, 50, 20), "Box", "rectangle"));
            List<UIElement> group = new List<UIElement> { place(new GraphicsLine(), 1, 2, 30, 0), place(new GraphicsEllipse(), 3, 4, 10, 10) };
            shelf.AddElement(new ShelfElement(group, "Group", "group"));
            string fileName = TestSupport.TempFile("doc_", ".xml");
            try
            {
                // The shelf is written through the file converter and read back through its
                // matching reader from the same path.
                XMLConverterTo writer = new XMLConverterToFile(fileName);
                writer.Write(shelf);
                XMLConverterFrom reader = new XMLConverterFromFile(fileName);
                GraphicsShelf read = reader.ReadShelf();

                Assert.NotNull(read);
                Assert.Equal(2, read.ElementsCount);
                ShelfElement single = read.GetElement(0);
                Assert.True(single.IsSingle);
                Assert.Equal("Box", single.Text);
                Assert.Equal("rectangle", single.ImageKey);
                Assert.IsType<GraphicsRectangle>(single.Element.Body);
                Assert.Equal(new PointF(12, 34), single.Element.Location);
                Assert.Equal(new SizeF(50, 20), single.Element.Body.Size);
                ShelfElement readGroup = read.GetElement(1);
                Assert.False(readGroup.IsSingle);
                Assert.Equal(2, readGroup.Elements.Count);
                // Group order survives the round trip: the ellipse added second is still at index
                // 1.
                Assert.IsType<GraphicsEllipse>(readGroup.Elements[1].Body);
                // Reading the shelf leaves DocumentBase.Version equal to CurrentVersion.
                Assert.Equal(DocumentBase.Version, DocumentBase.CurrentVersion);
            }
            finally
            {
                File.Delete(fileName);
            }
        }

        [Fact]
        public void HitTestFindsTheTopmostElement()
        {
            GraphicsDocument document = new GraphicsDocument(DocumentBase.Resolution, 0, 0, false);
            GraphicsPage page = (GraphicsPage)document.GetPage(0);
            // The background spans 0 to 500 on both axes, so (300, 300) lands only on it and (600,
            // 600) lands on nothing at all.
            page.Background = place(new GraphicsImage(new Bitmap(20, 20)), 0, 0, 500, 500);
            UIElement below = place(new GraphicsRectangle(), 10, 10, 100, 100);
            UIElement above = place(new GraphicsRectangle(), 50, 50, 100, 100);
            page.AddElement(below);
            page.AddElement(above);

            // The element added last is on top: index 0.
            Assert.Equal(0, page.GetElementNumber(above));
            // (60, 60) lies in both rectangles (10 to 110 and 50 to 150); the one on top, index 0,
            // wins. (20, 20) lies only in the lower one, index 1.
            Assert.Equal(0, page.GetElement(new PointF(60, 60)));
            Assert.Equal(1, page.GetElement(new PointF(20, 20)));
            // Outside both rectangles but on the background, the default call gives -1.
            Assert.Equal(-1, page.GetElement(new PointF(300, 300)));
            // A frozen element is passed over unless asked for; then the one below is hit.
            above.Body.IsFreezed = true;
            // With the second argument false, the frozen top rectangle is skipped and the one
            // below it (1) is returned; with true, the frozen one (0) is returned.
            Assert.Equal(1, page.GetElement(new PointF(60, 60), false, false));
            Assert.Equal(0, page.GetElement(new PointF(60, 60), true, false));
            // Only the background (-1), nothing at all (-3).
            Assert.Equal(-1, page.GetElement(new PointF(300, 300), true, false));
            // Beyond the background's 500 by 500 extent, -3 tells that nothing at all was hit, as
            // distinct from -1 for the background.
            Assert.Equal(-3, page.GetElement(new PointF(600, 600), true, false));
        }
    }
}
