/*
 * Builds one element of each shape kind with properties set away from their defaults. It then
 * checks that an XML round trip through TestSupport.ThroughXml and a binary clone from
 * UIElement.MakeElementClone keep every property that assertSame compares. Other tests place
 * elements on a page and hit-test them: GetElement with a point returns an element index or -1,
 * and GetElement with that index returns the element, which is why the hit checks read as nested
 * calls. The drawing tests render a check box or radio button into a 40 by 40 bitmap and sample or
 * count pixels to see the fill, the highlight and the check mark.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using PDFDocumentComponents;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The element model: elements survive the XML of pages and shelf files and the binary
    /// clone of the clipboard and the shelf, pages hit-test them, a check box draws its state.
    /// </summary>
    public class ShapeTests
    {
        /// <summary>
        /// Returns the document's first page. The document stays reachable through page.Document,
        /// which the highlight test uses to switch field highlighting on and off.
        /// </summary>
        private static GraphicsPage newPage()
        {
            GraphicsDocument document = new GraphicsDocument(DocumentBase.Resolution, 0, 0, false);
            document.NewPage(DocumentBase.Resolution, 400, 300, false);
            return (GraphicsPage)document.GetPage(0);
        }

        /// <summary>
        /// The size is held by the shape and the position by the element, so the tests can later
        /// change them separately.
        /// </summary>
        private static UIElement place(Shape body, float x, float y, float width, float height)
        {
            body.Size = new SizeF(width, height);
            return new UIElement(body, new PointF(x, y));
        }

        /// <summary>
        /// One element of every shape kind, each with properties away from their defaults.
        /// </summary>
        private static List<UIElement> shapes()
        {
            List<UIElement> elements = new List<UIElement>();
            GraphicsLine line = new GraphicsLine();
            // False is the non-default value here. A reader that dropped it would fail the
            // TypePosition check in assertSame.
            line.TypePosition = false;
            elements.Add(place(line, 10, 20, 30, 40));
            GraphicsArrow arrow = new GraphicsArrow();
            arrow.TypePosition = false;
            arrow.Orientation = false;
            elements.Add(place(arrow, 11, 21, 31, 41));
            GraphicsSizeArrow sizeArrow = new GraphicsSizeArrow();
            sizeArrow.Angle = 90;
            sizeArrow.Align = AnchorStyles.Bottom;
            elements.Add(place(sizeArrow, 12, 22, 32, 42));
            GraphicsBrace brace = new GraphicsBrace();
            brace.Angle = 270;
            elements.Add(place(brace, 13, 23, 33, 43));
            GraphicsRectangle rectangle = new GraphicsRectangle();
            rectangle.IsFill = true;
            rectangle.IsStroke = false;
            elements.Add(place(rectangle, 14, 24, 34, 44));
            elements.Add(place(new GraphicsEllipse(), 15, 25, 35, 45));
            GraphicsCheckBox checkBox = new GraphicsCheckBox();
            checkBox.Checked = true;
            checkBox.FontColor = Color.Navy;
            elements.Add(place(checkBox, 16, 26, 16, 16));
            GraphicsRadioButton radioButton = new GraphicsRadioButton();
            radioButton.Checked = true;
            radioButton.GroupName = "sex";
            elements.Add(place(radioButton, 17, 27, 16, 16));
            GraphicsPolygon polygon = new GraphicsPolygon();
            // The points fill the box from 50,50 to 90,80, which is the same box given as
            // OldPosition, OldSize and the placement.
            polygon.PolygonPoints.AddRange(new PointF[] { new PointF(50, 50), new PointF(90, 50), new PointF(70, 80) });
            polygon.OldPosition = new PointF(50, 50);
            polygon.OldSize = new SizeF(40, 30);
            polygon.IsNoMove = true;
            elements.Add(place(polygon, 50, 50, 40, 30));
            GraphicsFreehandLine freehandLine = new GraphicsFreehandLine();
            // The far-off point -1000,-1000 stays in the list as given. assertSame compares whole
            // point lists in order, so it must survive both round trips in its place.
            freehandLine.FreehandLinePoints.AddRange(new PointF[] { new PointF(5, 5), new PointF(9, 7), new PointF(-1000, -1000), new PointF(12, 3) });
            freehandLine.OldPosition = new PointF(5, 3);
            freehandLine.OldSize = new SizeF(7, 4);
            freehandLine.IsNoMove = true;
            elements.Add(place(freehandLine, 5, 3, 7, 4));
            // The shared properties get values that depend on the index. For example, element 3
            // gets stroke 10,20,33, fill 43,50,60 and line width 4.5, so a reader that mixed
            // elements up or kept a default would be caught.
            for (int i = 0; i < elements.Count; i++)
            {
                Shape shape = (Shape)elements[i].Body;
                shape.Name = "shape_" + i;
                shape.StrokeColor = Color.FromArgb(10, 20, 30 + i);
                shape.FillColor = Color.FromArgb(40 + i, 50, 60);
                shape.LineWidth = 1.5f + i;
                shape.DashStyle = DashStyle.DashDot;
                // Each element also carries a distinct field ID and name, which assertSame
                // compares separately.
                elements[i].FieldID = new FieldID("Global" + i, "field" + i);
            }
            return elements;
        }

        /// <summary>
        /// Compares the type, location, field ID and the shape properties every kind has, then the
        /// extra properties of each kind. Colours are compared through ToArgb, so a named colour
        /// and an unnamed colour with the same ARGB value still count as equal after reading.
        /// </summary>
        private static void assertSame(UIElement expected, UIElement actual)
        {
            Assert.Equal(expected.Body.GetType(), actual.Body.GetType());
            Assert.Equal(expected.Location, actual.Location);
            Assert.Equal(expected.FieldID.ID, actual.FieldID.ID);
            Assert.Equal(expected.FieldID.Name, actual.FieldID.Name);
            Shape shape = (Shape)expected.Body;
            Shape read = (Shape)actual.Body;
            Assert.Equal(shape.Name, read.Name);
            Assert.Equal(shape.Size, read.Size);
            Assert.Equal(shape.StrokeColor.ToArgb(), read.StrokeColor.ToArgb());
            Assert.Equal(shape.FillColor.ToArgb(), read.FillColor.ToArgb());
            Assert.Equal(shape.FontColor.ToArgb(), read.FontColor.ToArgb());
            Assert.Equal(shape.IsFill, read.IsFill);
            Assert.Equal(shape.IsStroke, read.IsStroke);
            Assert.Equal(shape.LineWidth, read.LineWidth);
            Assert.Equal(shape.DashStyle, read.DashStyle);
            if (shape is GraphicsLine)
            {
                Assert.Equal(((GraphicsLine)shape).TypePosition, ((GraphicsLine)read).TypePosition);
            }
            if (shape is GraphicsArrow)
            {
                Assert.Equal(((GraphicsArrow)shape).TypePosition, ((GraphicsArrow)read).TypePosition);
                Assert.Equal(((GraphicsArrow)shape).Orientation, ((GraphicsArrow)read).Orientation);
            }
            if (shape is GraphicsSizeArrow)
            {
                Assert.Equal(((GraphicsSizeArrow)shape).Angle, ((GraphicsSizeArrow)read).Angle);
                Assert.Equal(((GraphicsSizeArrow)shape).Align, ((GraphicsSizeArrow)read).Align);
            }
            if (shape is GraphicsBrace)
            {
                Assert.Equal(((GraphicsBrace)shape).Angle, ((GraphicsBrace)read).Angle);
            }
            if (shape is GraphicsCheckBox)
            {
                Assert.Equal(((GraphicsCheckBox)shape).Checked, ((GraphicsCheckBox)read).Checked);
            }
            if (shape is GraphicsRadioButton)
            {
                Assert.Equal(((GraphicsRadioButton)shape).Checked, ((GraphicsRadioButton)read).Checked);
                Assert.Equal(((GraphicsRadioButton)shape).GroupName, ((GraphicsRadioButton)read).GroupName);
            }
            if (shape is GraphicsPolygon)
            {
                GraphicsPolygon polygon = (GraphicsPolygon)shape;
                GraphicsPolygon readPolygon = (GraphicsPolygon)read;
                // Point lists are compared item by item and in order, so a reversed or shifted
                // list fails.
                Assert.Equal(polygon.PolygonPoints, readPolygon.PolygonPoints);
                Assert.Equal(polygon.OldPosition, readPolygon.OldPosition);
                Assert.Equal(polygon.OldSize, readPolygon.OldSize);
                Assert.Equal(polygon.IsNoMove, readPolygon.IsNoMove);
            }
            if (shape is GraphicsFreehandLine)
            {
                GraphicsFreehandLine freehandLine = (GraphicsFreehandLine)shape;
                GraphicsFreehandLine readLine = (GraphicsFreehandLine)read;
                Assert.Equal(freehandLine.FreehandLinePoints, readLine.FreehandLinePoints);
                Assert.Equal(freehandLine.OldPosition, readLine.OldPosition);
                Assert.Equal(freehandLine.OldSize, readLine.OldSize);
                Assert.Equal(freehandLine.IsNoMove, readLine.IsNoMove);
            }
        }

        [Fact]
        public void ElementsRoundTripThroughTheXmlOfPagesAndShelves()
        {
            foreach (UIElement element in shapes())
            {
                // Each element is written and read back on its own and compared with its source.
                assertSame(element, TestSupport.ThroughXml(element));
            }
        }

        [Fact]
        public void ElementsRoundTripThroughTheBinaryCloneOfClipboardAndShelf()
        {
            foreach (UIElement element in shapes())
            {
                // NotSame proves the clone has a new body rather than a shared reference, so
                // editing a pasted copy cannot change the original.
                UIElement clone = UIElement.MakeElementClone(element);
                Assert.NotSame(element.Body, clone.Body);
                assertSame(element, clone);
            }
        }

        [Fact]
        public void PageHitsLinesRectanglesAndPolygonsOnlyWhereTheyAre()
        {
            GraphicsPage page = newPage();
            GraphicsLine line = new GraphicsLine();
            line.TypePosition = false;
            // The line's box runs from 100,100 to 140,140.
            page.AddElement(place(line, 100, 100, 40, 40));
            page.AddElement(place(new GraphicsRectangle(), 200, 100, 40, 20));
            GraphicsPolygon polygon = new GraphicsPolygon();
            polygon.PolygonPoints.AddRange(new PointF[] { new PointF(0, 0), new PointF(40, 0), new PointF(0, 40) });
            polygon.OldSize = new SizeF(40, 40);
            polygon.IsNoMove = true;
            // The right triangle at the origin has corners 0,0, 40,0 and 0,40, and OldSize equals
            // the placed size, so it starts unscaled.
            UIElement polygonElement = place(polygon, 0, 0, 40, 40);
            page.AddElement(polygonElement);

            // The line runs from the right top to the left bottom of its box.
            Assert.Same(line, page.GetElement(page.GetElement(new PointF(120, 120))).Body);
            // The point 139,101 lies near the top-right corner, on the diagonal towards 100,140.
            // The point 101,101 is inside the box but far from that diagonal, so it misses: hits
            // follow the stroke, not the box.
            Assert.Same(line, page.GetElement(page.GetElement(new PointF(139, 101))).Body);
            Assert.Equal(-1, page.GetElement(new PointF(101, 101)));
            // The rectangle spans 200 to 240 across and 100 to 120 down, so 230,110 is inside it.
            // The point 230,130 is below the rectangle, where no other element lies.
            Assert.Equal(typeof(GraphicsRectangle), page.GetElement(page.GetElement(new PointF(230, 110))).Body.GetType());
            Assert.Equal(-1, page.GetElement(new PointF(230, 130)));

            // The polygon is moved and stretched to twice its width: its triangle follows.
            polygonElement.Location = new PointF(300, 200);
            // Worked through with the width doubled: 310,210 is local 10,10, which unscales to
            // 5,10 and hits. 360,205 is local 60,5, which gives 30,5, inside because 30+5 ≤ 40.
            // 370,235 is local 70,35, which gives 35,35, past the hypotenuse, so it misses
            // although it lies inside the box.
            polygon.Size = new SizeF(80, 40);
            Assert.Same(polygon, page.GetElement(page.GetElement(new PointF(310, 210))).Body);
            Assert.Same(polygon, page.GetElement(page.GetElement(new PointF(360, 205))).Body);
            Assert.Equal(-1, page.GetElement(new PointF(370, 235)));
            // The polygon's old spot near the origin no longer hits anything once it has moved.
            Assert.Equal(-1, page.GetElement(new PointF(10, 10)));
        }

        [Fact]
        public void CheckBoxAndRadioButtonShowTheirFillColorUnderTheHighlight()
        {
            GraphicsPage page = newPage();
            foreach (Shape body in new Shape[] { new GraphicsCheckBox(), new GraphicsRadioButton() })
            {
                body.FillColor = Color.Yellow;
                UIElement element = place(body, 0, 0, 40, 40);
                page.AddElement(element);
                foreach (bool highlight in new bool[] { false, true })
                {
                    ((GraphicsDocument)page.Document).HighlightFields = highlight;
                    // The new bitmap starts transparent and is not cleared, so the centre pixel at
                    // 20,20 shows only what the element painted: the yellow fill, or 204,215,255
                    // when highlighting is on.
                    using (Bitmap bitmap = new Bitmap(40, 40))
                    using (Graphics graphics = Graphics.FromImage(bitmap))
                    {
                        element.Draw(graphics);
                        Assert.Equal(highlight ? Color.FromArgb(204, 215, 255).ToArgb() : Color.Yellow.ToArgb(), bitmap.GetPixel(20, 20).ToArgb());
                    }
                }
            }
        }

        [Fact]
        public void CheckBoxDrawsItsCheckMarkOnlyWhenChecked()
        {
            GraphicsPage page = newPage();
            GraphicsCheckBox checkBox = new GraphicsCheckBox();
            checkBox.FontColor = Color.Red;
            UIElement element = place(checkBox, 0, 0, 40, 40);
            page.AddElement(element);

            // Counts strongly red pixels (R above 200, G and B below 80) on a white background.
            // The check mark uses the red FontColor, so the count measures the mark alone.
            Func<int> redPixels = delegate
            {
                using (Bitmap bitmap = new Bitmap(40, 40))
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.White);
                    element.Draw(graphics);
                    int count = 0;
                    for (int x = 0; x < 40; x++)
                    {
                        for (int y = 0; y < 40; y++)
                        {
                            Color pixel = bitmap.GetPixel(x, y);
                            count += (pixel.R > 200 && pixel.G < 80 && pixel.B < 80) ? 1 : 0;
                        }
                    }
                    return count;
                }
            };

            // The default state is unchecked and shows no red at all. Toggling twice also proves
            // that clearing the mark repaints without it.
            Assert.Equal(0, redPixels());
            checkBox.Checked = !checkBox.Checked;
            // The threshold of more than 20 pixels avoids depending on the exact shape of the
            // mark.
            Assert.True(redPixels() > 20);
            checkBox.Checked = !checkBox.Checked;
            Assert.Equal(0, redPixels());
        }
    }
}
