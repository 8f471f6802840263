/*
 * Converts a document opened through PDTDocumentClass into a GraphicsDocument. CreateDocument
 * opens the file and then runs one pass per element kind. Each pass reads a count, fetches
 * position and attributes by index, scales the coordinates and adds a wrapped element to the page
 * named by the stored page index. ProcessPages runs first because it creates the target document
 * every later pass writes into and sets the shared scale _convertionConst. The background passes
 * run before eraser regions and text, since those read a page's background image resolution to get
 * a per-page scale. Two static helpers re-read ANSI text as Unicode by code page.
 */
using System;
using System.Text;
using PPDDocumentLib;
using System.Drawing;
using System.IO;


namespace PDFDocumentComponents
{
    /// <summary>
    /// Keeps the source document and the document being built in fields, so one instance converts
    /// one file at a time; each CreateDocument call replaces the source, and the result too when
    /// opening succeeds.
    /// </summary>
    public class PDTConverter
    {
        /// <summary>
        /// Source document opened by CreateDocument and read by every Process method through
        /// element indexes.
        /// </summary>
        private PDTDocumentClass _doc;
        /// <summary>
        /// Target document; it is only created inside ProcessPages, so every other pass needs
        /// ProcessPages to have run first.
        /// </summary>
        private GraphicsDocument _tuDocument;

        /// <summary>
        /// Multiplier from stored coordinates to page units; the 1.0 default is replaced in
        /// ProcessPages before any element is scaled.
        /// </summary>
        private float _convertionConst = 1.0f;

        public PDTConverter()
        {
        }

        /// <summary>
        /// Returns the built document, or null when the file cannot be opened. Pass order matters:
        /// pages first, then backgrounds (metafiles before main images, so a page with both keeps
        /// the main image), then eraser regions and drawn elements, with text last.
        /// </summary>
        public GraphicsDocument CreateDocument(string fileName)
        {
            _doc = new PDTDocumentClass();

            // When Open fails, nothing is converted and no page or element is created.
            if (_doc.Open(fileName))
            {
                // Creates every page and sets _convertionConst; all passes below depend on both.
                ProcessPages();
                ProcessMetafiles();
                ProcessMainImages();
                // Placed after both background passes because its per-page scale comes from the
                // background image's resolution.
                ProcessEraserRegions();
                ProcessImages();
                this.ProcessArrows();
                ProcessBraces();
                ProcessCheckMarks();
                ProcessCircles();
                ProcessEllipses();
                ProcessFreehandLines();
                ProcessLines();
                ProcessRectangles();
                ProcessSizeArrows();

                // Both text passes also read each page's background through
                // ComputeConvertionConst, so they rely on backgrounds already being set.
                ProcessTextBoxes();
                ProcessTextFields();
                return _tuDocument;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Builds one page per source page, then copies the title, print offsets and security
        /// settings onto the new document.
        /// </summary>
        private void ProcessPages()
        {
            int resolution = DocumentBase.Resolution;
            // Scale is resolution / 100000: with a resolution of 100 the factor is 0.001, so a
            // stored coordinate of 25400 becomes 25.4.
            _convertionConst = resolution / 100000.0f;

            // Pages are created in source order from 0 to pageCount-1; later passes look a page up
            // by the stored page index with GetPage.
            int pageCount = _doc.GetPageCount();
            _tuDocument = new GraphicsDocument();
            for (int i = 0; i < pageCount; i++)
            {
                double width, height;
                int orientation;
                _doc.GetPageSize(i, out width, out height, out orientation);
                int w, h;
                // Orientation 2 swaps width and height and is passed to NewPage as a flag. For
                // example, 8.5 by 11 at resolution 100 gives an 850 by 1100 page, or 1100 by 850
                // when swapped. The int cast truncates any fraction.
                if (orientation == 2)//PortraitReversed
                {
                    w = (int)(height * resolution);
                    h = (int)(width * resolution);
                }
                else
                {
                    w = (int)(width * resolution);
                    h = (int)(height * resolution);
                }
                _tuDocument.NewPage(resolution, w, h, orientation == 2);
            }

            string title;
            int printOffsetLeft, printOffsetTop;
            _doc.GetDocOptions(out title, out printOffsetLeft, out printOffsetTop);
            // A null or empty title is stored as "Untitled", so the target title is never empty.
            if (string.IsNullOrEmpty(title))
            {
                _tuDocument.Title = "Untitled";
            }
            else
            {
                _tuDocument.Title = title;
            }
            // Offsets are scaled like coordinates and then rounded to whole units; for example,
            // 5400 at factor 0.001 is 5.4, which becomes 5.
            _tuDocument.PrintOffsetLeft = (int)Math.Round(printOffsetLeft * _convertionConst);
            _tuDocument.PrintOffsetTop = (int)Math.Round(printOffsetTop * _convertionConst);

            string userPassword;
            string ownerPassword;
            int documentEncryption;
            int changingDocument;
            int contentCopying;
            int printing;
            _doc.GetSecurityAttributes(out userPassword, out ownerPassword, out documentEncryption,
                                       out changingDocument, out contentCopying, out printing);

            // Null passwords become empty strings, so the target never holds a null password.
            if (userPassword == null)
            {
                _tuDocument.UserPassword = string.Empty;
            }
            else
            {
                _tuDocument.UserPassword = userPassword;
            }
            if (ownerPassword == null)
            {
                _tuDocument.OwnerPassword = string.Empty;
            }
            else
            {
                _tuDocument.OwnerPassword = ownerPassword;
            }

            // The four security values are copied as raw integers, with no interpretation here.
            _tuDocument.DocumentEncryption = documentEncryption;
            _tuDocument.ChangingDocument = changingDocument;
            _tuDocument.ContentCopying = contentCopying;
            _tuDocument.Printing = printing;
        }

        /// <summary>
        /// Turns each arrow's two endpoints into a normalized bounding box, plus two flags that
        /// recover which way the arrow runs inside that box.
        /// </summary>
        private void ProcessArrows()
        {
            int arrowCount = _doc.GetArrowCount();
            for (int i = 0; i < arrowCount; i++)
            {
                int pageIndex;
                int x1;
                int y1;
                int x2;
                int y2;
                _doc.GetArrowPosition(i, out pageIndex, out x1, out y1, out x2, out y2);
                int lineWidth;
                int color;
                _doc.GetArrowAttributes(i, out lineWidth, out color);

                GraphicsArrow element = new GraphicsArrow();
                element.StrokeColor = UIutility.GetColorFromUInt(color);
                // Width and height are absolute differences and the location is the smaller
                // coordinate on each axis, so the box is the same whichever endpoint comes first.
                float width = (Math.Abs(x1 - x2)) * _convertionConst;
                float height = (Math.Abs(y1 - y2)) * _convertionConst;
                element.Size = new SizeF(width, height);
                float left = (Math.Min(x1, x2)) * _convertionConst;
                float top = (Math.Min(y1, y2)) * _convertionConst;
                PointF location = new PointF(left, top);

                // A stored line width of 0 becomes a 1.0 line; any other width is scaled like a
                // coordinate. The same rule recurs in every stroked element below.
                if (lineWidth != 0)
                    element.LineWidth = lineWidth * _convertionConst;
                else
                    element.LineWidth = 1.0f;

                // True when x and y change in the same direction, i.e. the arrow lies on the box's
                // top-left to bottom-right diagonal. For example, (0,0)-(10,10) and (10,10)-(0,0)
                // give true, while (0,10)-(10,0) gives false. Equal x or equal y also gives false.
                if ((x1 > x2 && y1 > y2) || (x1 < x2 && y1 < y2))
                {
                    element.TypePosition = true;
                }
                else
                {
                    element.TypePosition = false;
                }
                // True when the first point lies to the right of the second, which tells which end
                // of the diagonal the arrow starts from; equal x gives false.
                if (x1 > x2)
                {
                    element.Orientation = true;
                }
                else
                {
                    element.Orientation = false;
                }

                //location
                _tuDocument.GetPage(pageIndex).AddElement(new UIElement(element, location));
            }
        }

        /// <summary>
        /// Braces are stored as a left/top/right/bottom box plus a rotation code that is converted
        /// to degrees.
        /// </summary>
        private void ProcessBraces()
        {
            int braceCount = _doc.GetBraceCount();
            for (int i = 0; i < braceCount; i++)
            {
                int pageIndex;
                int left;
                int top;
                int right;
                int bottom;
                _doc.GetBracePosition(i, out pageIndex, out left, out top, out right, out bottom);

                int lineWidth;
                int color;
                int angle;
                _doc.GetBraceAttributes(i, out lineWidth, out color, out angle);

                GraphicsBrace element = new GraphicsBrace();
                element.StrokeColor = UIutility.GetColorFromUInt(color);
                // Degrees are |code*90 - 90|: code 0 gives 90, 1 gives 0, 2 gives 90 and 3 gives
                // 180.
                element.Angle = Math.Abs(angle * 90 - 90);
                // Size is right-left and bottom-top with no normalization, so it expects the
                // stored box to have right >= left and bottom >= top.
                double width = (right - left) * _convertionConst;
                double height = (bottom - top) * _convertionConst;
                element.Size = new SizeF((float)width, (float)height);
                double ll = left * _convertionConst;
                double tt = top * _convertionConst;
                PointF location = new PointF((float)ll, (float)tt);

                if (lineWidth != 0)
                    element.LineWidth = lineWidth * _convertionConst;
                else
                    element.LineWidth = 1.0f;

                //location
                _tuDocument.GetPage(pageIndex).AddElement(new UIElement(element, location));
            }
        }

        private void ProcessCheckMarks()
        {
            int checkmarkCount = _doc.GetCheckMarkCount();
            for (int i = 0; i < checkmarkCount; i++)
            {
                int pageIndex;
                int left;
                int top;
                int right;
                int bottom;
                _doc.GetCheckMarkPosition(i, out pageIndex, out left, out top, out right, out bottom);

                int fontColor;
                int fillColor;
                bool toggleState;
                bool fill;
                _doc.GetCheckMarkAttributes(i, out toggleState, out fontColor, out fill, out fillColor);

                GraphicsCheckBox element = new GraphicsCheckBox();
                element.Checked = toggleState;
                element.FontColor = UIutility.GetColorFromUInt(fontColor);
                double width = (right - left) * _convertionConst;
                double height = (bottom - top) * _convertionConst;
                element.Size = new SizeF((float)width, (float)height);
                double ll = left * _convertionConst;
                double tt = top * _convertionConst;
                PointF location = new PointF((float)ll, (float)tt);
                // With fill off, the fill color is forced to white and the stored fill color is
                // ignored.
                if (fill)
                {
                    element.FillColor = UIutility.GetColorFromUInt(fillColor);
                }
                else
                {
                    element.FillColor = Color.White;
                }
                // Of all the element kinds, only check boxes go through RenameObjectIfNeed, and it
                // is called before the element is added to its page.
                AddNewElementCommand.RenameObjectIfNeed(_tuDocument, element);
                //location
                _tuDocument.GetPage(pageIndex).AddElement(new UIElement(element, location));
            }
        }

        private void ProcessCircles()
        {
            int circleCount = _doc.GetCircleCount();
            for (int i = 0; i < circleCount; i++)
            {
                int pageIndex;
                int x;
                int y;
                int radius;
                _doc.GetCirclePosition(i, out pageIndex, out x, out y, out radius);

                int lineWidth;
                int lineColor;
                int fillColor;
                bool fill;
                _doc.GetCircleAttributes(i, out lineWidth, out lineColor, out fill, out fillColor);

                GraphicsEllipse element = new GraphicsEllipse();
                element.StrokeColor = UIutility.GetColorFromUInt(lineColor);
                // The fill color is copied regardless of the fill flag, which is kept separately
                // in IsFill.
                element.FillColor = UIutility.GetColorFromUInt(fillColor);
                element.IsFill = fill;
                // Center and radius become a bounding box: center (50,50) with radius 10 gives
                // location (40,40) and size 20 by 20, each then multiplied by _convertionConst.
                double width = 2.0 * radius * _convertionConst;
                double height = 2.0 * radius * _convertionConst;
                element.Size = new SizeF((float)width, (float)height);
                double ll = (x - radius) * _convertionConst;
                double tt = (y - radius) * _convertionConst;
                PointF location = new PointF((float)ll, (float)tt);

                if (lineWidth != 0)
                    element.LineWidth = lineWidth * _convertionConst;
                else
                    element.LineWidth = 1.0f;

                //location
                _tuDocument.GetPage(pageIndex).AddElement(new UIElement(element, location));
            }
        }

        /// <summary>
        /// Same box mapping as rectangles, but producing a GraphicsEllipse, the same element type
        /// that circles use.
        /// </summary>
        private void ProcessEllipses()
        {
            int ellipsCount = _doc.GetEllipseCount();
            for (int i = 0; i < ellipsCount; i++)
            {
                int pageIndex;
                int left;
                int top;
                int right;
                int bottom;
                _doc.GetEllipsePosition(i, out pageIndex, out left, out top, out right, out bottom);

                int lineWidth;
                int lineColor;
                int fillColor;
                bool fill;
                _doc.GetEllipseAttributes(i, out lineWidth, out lineColor, out fill, out fillColor);

                GraphicsEllipse element = new GraphicsEllipse();
                element.StrokeColor = UIutility.GetColorFromUInt(lineColor);
                element.FillColor = UIutility.GetColorFromUInt(fillColor);
                element.IsFill = fill;
                double width = (right - left) * _convertionConst;
                double height = (bottom - top) * _convertionConst;
                element.Size = new SizeF((float)width, (float)height);
                double ll = left * _convertionConst;
                double tt = top * _convertionConst;
                PointF location = new PointF((float)ll, (float)tt);

                if (lineWidth != 0)
                    element.LineWidth = lineWidth * _convertionConst;
                else
                    element.LineWidth = 1.0f;

                //location
                _tuDocument.GetPage(pageIndex).AddElement(new UIElement(element, location));
            }
        }

        private void ProcessFreehandLines()
        {
            int freehandLinesCount = _doc.GetFreehandLineCount();
            for (int i = 0; i < freehandLinesCount; i++)
            {
                int pageIndex;
                // Only the page index is read here; the points themselves are fetched inside the
                // helper overloads.
                _doc.GetFreehandLinePosition(i, out pageIndex);

                int lineWidth;
                int color;
                bool fill;
                int fillColor;
                int pointsCount;
                bool isFreeLine;
                _doc.GetFreehandLineAttributes(i, out lineWidth, out color, out fill, out fillColor, out isFreeLine,
                                               out pointsCount);
                UIElement element;
                // isFreeLine true selects the overload that builds a fillable GraphicsPolygon;
                // false selects the GraphicsFreehandLine overload, which takes no fill arguments.
                if (isFreeLine)
                    element = ProcessPolyline(i, lineWidth, color, fill, fillColor, pointsCount);
                else
                    element = ProcessPolyline(i, lineWidth, color, pointsCount);
                // The helpers return an element that already carries its computed position.
                _tuDocument.GetPage(pageIndex).AddElement(element);
            }
        }

        /// <summary>
        /// Builds a GraphicsPolygon from the points of freehand entry index, each multiplied by
        /// _convertionConst. It then derives size and position from those points and wraps the
        /// polygon at that position.
        /// </summary>
        private UIElement ProcessPolyline(int index, int lineWidth, int color, bool isFill, int fillColor, int pointsCount)
        {
            GraphicsPolygon polyline = new GraphicsPolygon();
            polyline.StrokeColor = UIutility.GetColorFromUInt(color);
            polyline.FillColor = UIutility.GetColorFromUInt(fillColor);
            polyline.IsFill = isFill;

            if (lineWidth != 0)
                polyline.LineWidth = lineWidth * _convertionConst;
            else
                polyline.LineWidth = 1.0f;

            for (int j = 0; j < pointsCount; j++)
            {
                int x, y;
                _doc.GetFreehandLinePoint(index, j, out x, out y);
                polyline.PolygonPoints.Add(new PointF(x * _convertionConst, y * _convertionConst));
            }

            PointF position = new PointF();
            SizeF size = new SizeF();
            // Must run after every point has been added; the resulting size and position are also
            // recorded as OldSize and OldPosition before IsNoMove is set.
            UIutility.GetSizeAndLocation(polyline.PolygonPoints, out size, out position);
            polyline.Size = size;
            polyline.OldPosition = position;
            polyline.OldSize = size;
            polyline.IsNoMove = true;

            UIElement element = new UIElement(polyline, position);
            return element;
        }

        /// <summary>
        /// Same steps as the polygon overload, but builds a GraphicsFreehandLine with no fill
        /// settings.
        /// </summary>
        private UIElement ProcessPolyline(int index, int lineWidth, int color, int pointsCount)
        {
            GraphicsFreehandLine polyline = new GraphicsFreehandLine();
            polyline.StrokeColor = UIutility.GetColorFromUInt(color);

            if (lineWidth != 0)
                polyline.LineWidth = lineWidth * _convertionConst;
            else
                polyline.LineWidth = 1.0f;

            for (int j = 0; j < pointsCount; j++)
            {
                int x, y;
                _doc.GetFreehandLinePoint(index, j, out x, out y);
                // A point with both coordinates negative is stored as the fixed point (-1000,
                // -1000) without scaling; a point with only one negative coordinate is scaled
                // normally.
                if (x < 0 && y < 0)
                {
                    polyline.FreehandLinePoints.Add(new PointF(-1000, -1000));
                }
                else
                {
                    polyline.FreehandLinePoints.Add(new PointF(x * _convertionConst, y * _convertionConst));
                }
            }

            PointF position = new PointF();
            SizeF size = new SizeF();
            UIutility.GetSizeAndLocation(polyline.FreehandLinePoints, out size, out position);
            polyline.Size = size;
            polyline.OldPosition = position;
            polyline.OldSize = size;
            polyline.IsNoMove = true;

            UIElement element = new UIElement(polyline, position);
            return element;
        }

        /// <summary>
        /// Lines are normalized to a bounding box like arrows; only TypePosition is kept to recover
        /// which diagonal they follow, with no Orientation flag.
        /// </summary>
        private void ProcessLines()
        {
            int lineCount = _doc.GetLineCount();
            for (int i = 0; i < lineCount; i++)
            {
                int pageIndex;
                int x1;
                int y1;
                int x2;
                int y2;
                _doc.GetLinePosition(i, out pageIndex, out x1, out y1, out x2, out y2);
                int lineWidth;
                int color;
                _doc.GetLineAttributes(i, out lineWidth, out color);

                GraphicsLine element = new GraphicsLine();
                element.StrokeColor = UIutility.GetColorFromUInt(color);
                double width = Math.Abs(x1 - x2) * _convertionConst;
                double height = Math.Abs(y1 - y2) * _convertionConst;
                element.Size = new SizeF((float)width, (float)height);
                double ll = Math.Min(x1, x2) * _convertionConst;
                double tt = Math.Min(y1, y2) * _convertionConst;
                PointF location = new PointF((float)ll, (float)tt);

                if (lineWidth != 0)
                    element.LineWidth = lineWidth * _convertionConst;
                else
                    element.LineWidth = 1.0f;

                if ((x1 > x2 && y1 > y2) || (x1 < x2 && y1 < y2))
                {
                    element.TypePosition = true;
                }
                else
                {
                    element.TypePosition = false;
                }
                //location
                _tuDocument.GetPage(pageIndex).AddElement(new UIElement(element, location));
            }
        }

        /// <summary>
        /// Copies each stored box straight into a location and size multiplied by _convertionConst.
        /// </summary>
        private void ProcessRectangles()
        {
            int rectangleCount = _doc.GetRectangleCount();
            for (int i = 0; i < rectangleCount; i++)
            {
                int pageIndex;
                int left;
                int top;
                int right;
                int bottom;
                _doc.GetRectanglePosition(i, out pageIndex, out left, out top, out right, out bottom);

                int lineWidth;
                int lineColor;
                int fillColor;
                bool fill;
                _doc.GetRectangleAttributes(i, out lineWidth, out lineColor, out fill, out fillColor);

                GraphicsRectangle element = new GraphicsRectangle();
                element.StrokeColor = UIutility.GetColorFromUInt(lineColor);
                element.FillColor = UIutility.GetColorFromUInt(fillColor);
                element.IsFill = fill;
                double width = (right - left) * _convertionConst;
                double height = (bottom - top) * _convertionConst;
                element.Size = new SizeF((float)width, (float)height);
                double ll = left * _convertionConst;
                double tt = top * _convertionConst;
                PointF location = new PointF((float)ll, (float)tt);

                if (lineWidth != 0)
                    element.LineWidth = lineWidth * _convertionConst;
                else
                    element.LineWidth = 1.0f;

                //location
                _tuDocument.GetPage(pageIndex).AddElement(new UIElement(element, location));
            }
        }

        /// <summary>
        /// Collects every eraser and un-eraser rectangle into one GraphicsEraserRegion per page,
        /// then sizes each region once all rectangles are in.
        /// </summary>
        private void ProcessEraserRegions()
        {
            int eraserRegionCount = _doc.GetEraserRegionsCount();
            for (int i = 0; i < eraserRegionCount; i++)
            {
                int pageIndex;
                int left;
                int top;
                int right;
                int bottom;
                bool isUnEraserRegion;
                _doc.GetEraserRegions(i, out pageIndex, out left, out top, out right, out bottom, out isUnEraserRegion);

                PageBase page = _tuDocument.GetPage(pageIndex);
                // Uses the page's own factor from ComputeConvertionConst, not _convertionConst, so
                // these rectangles are scaled by page resolution over background image resolution.
                float convertionConst = ComputeConvertionConst(page);
                PointF location = new PointF(left * convertionConst, top * convertionConst);
                SizeF size = new SizeF((right - left) * convertionConst, (bottom - top) * convertionConst);

                // The region element is created on first use, so a page with several rectangles
                // keeps a single region located at (0,0).
                if (page.EraserRegion == null)
                {
                    page.EraserRegion = new UIElement(new GraphicsEraserRegion(), PointF.Empty);
                }
                // The flag routes the rectangle to the un-eraser list instead of the eraser list.
                if (isUnEraserRegion)
                {
                    (page.EraserRegion.Body as GraphicsEraserRegion).AddUnEraserRect(new RectangleF(location, size), true);
                }
                else
                {
                    (page.EraserRegion.Body as GraphicsEraserRegion).AddEraserRect(new RectangleF(location, size), true);
                }
            }
            // Sizing runs once, after the loop above, and only for pages that received at least
            // one rectangle.
            for (int i = 0; i < _tuDocument.PageCount; i++)
            {
                PageBase page = _tuDocument.GetPage(i);
                if (page.EraserRegion != null)
                {
                    page.SetSizeForEraserRegion();
                }
            }
        }

        /// <summary>
        /// Returns 1.0 for a page with no background; otherwise resolution divided by the
        /// background image's VerticalResolution, so 100 over a 200 dpi image gives 0.5. It expects
        /// the background body to be a GraphicsImage, which is what both background passes install.
        /// </summary>
        private float ComputeConvertionConst(PageBase page)
        {
            float convertionConst = 1.0f;
            if (page.Background != null)
            {
                int resolution = DocumentBase.Resolution;
                float horizontalResolution = (page.Background.Body as GraphicsImage).Image.VerticalResolution;
                convertionConst = (float)resolution / horizontalResolution;
            }
            return convertionConst;
        }

        private void ProcessSizeArrows()
        {
            int sizeArrowCount = _doc.GetSizeArrowCount();
            for (int i = 0; i < sizeArrowCount; i++)
            {
                int pageIndex;
                int x1;
                int y1;
                int x2;
                int y2;
                _doc.GetSizeArrowPosition(i, out pageIndex, out x1, out y1, out x2, out y2);
                int lineWidth;
                int color;
                bool vertical;
                _doc.GetSizeArrowAttributes(i, out lineWidth, out color, out vertical);

                GraphicsSizeArrow element = new GraphicsSizeArrow();
                element.StrokeColor = UIutility.GetColorFromUInt(color);
                // Unlike lines and arrows, width and height are the signed differences x2-x1 and
                // y2-y1 and the location is the first point, so the stored point order carries
                // through.
                float width = (x2 - x1) * _convertionConst;
                float height = (y2 - y1) * _convertionConst;
                element.Size = new SizeF(width, height);
                float left = x1 * _convertionConst;
                float top = y1 * _convertionConst;
                PointF location = new PointF(left, top);

                // The vertical flag selects 90 degrees; otherwise the angle is 0.
                if (vertical)
                    element.Angle = 90;
                else
                    element.Angle = 0;
                if (lineWidth != 0)
                    element.LineWidth = lineWidth * _convertionConst;
                else
                    element.LineWidth = 1.0f;

                //location
                _tuDocument.GetPage(pageIndex).AddElement(new UIElement(element, location));
            }
        }

        /// <summary>
        /// Text boxes are anchored at a single point and passed to ProcessTextField as non-edit
        /// blocks with right and bottom set to 0. Their stored width decides the size, and a width
        /// of 0 means measure it.
        /// </summary>
        private void ProcessTextBoxes()
        {
            int textBoxCount = _doc.GetTextBoxCount();
            for (int i = 0; i < textBoxCount; i++)
            {
                int pageIndex;
                int x;
                int y;
                _doc.GetTextBoxPosition(i, out pageIndex, out x, out y);

                int width;
                int aligment;
                int color;
                int fontSize;
                int category;
                int formulaParameter;
                string name;
                string textValue;
                string fontName;
                string formulaExpression;
                string format;
                bool bold;
                bool italic;
                bool underline;
                bool multiline;
                bool wordwrap;
                bool isLabel;
                bool stepped;
                bool rightToLeft;
                bool requiredForFilling;
                bool isFormula;
                byte charset;
                float angle;
                float lineSpacing;
                float charStep;
                _doc.GetTextBoxAttributes(i, out name, out textValue, out aligment, out color, out multiline,
                                          out wordwrap, out angle, out lineSpacing, out isLabel, out stepped,
                                          out charStep, out rightToLeft, out requiredForFilling, out isFormula,
                                          out formulaExpression, out category, out formulaParameter, out format,
                                          out width);
                _doc.GetTextBoxFontAttributes(i, out fontName, out fontSize, out charset, out bold, out italic, out underline);

                // The printf-style format is converted before the Formula is built, and the
                // category integer is cast directly to the Category enum.
                format = ConvertFormat(format);
                Formula formula = new Formula(isFormula, formulaExpression, (Category)category, formulaParameter, format);
                ProcessTextField(pageIndex, x, y, 0, 0, aligment, color, fontSize,
                                 textValue, fontName, bold, italic, underline, charset, false,
                                 multiline, wordwrap, angle, name, lineSpacing, isLabel, stepped, charStep,
                                 rightToLeft, requiredForFilling, formula, width);
            }
        }

        /// <summary>
        /// Turns a printf-style numeric format into a .NET specifier letter plus precision digits.
        /// An optional leading percent sign is dropped and any width before the dot is discarded.
        /// Null, empty or a lone "%" gives an empty string.
        /// </summary>
        private string ConvertFormat(string format)
        {
            if (string.IsNullOrEmpty(format))
            {
                return string.Empty;
            }
            if (format[0] == '%')
            {
                format = format.Substring(1);
            }
            if (string.IsNullOrEmpty(format))
            {
                return string.Empty;
            }

            // Splitting on dots: ".2f" gives ["", "2f"], "10.3e" gives ["10", "3e"] and "d" gives
            // ["d"].
            string[] parts = format.Split(new char[] { '.' });
            int precision;
            char specifier;
            switch (parts.Length)
            {
                // With no dot there is no precision: a trailing f, e or g letter in either case is
                // kept and anything else becomes f, so "%d" yields "f0" and "%e" yields "e0".
                case 1:
                    string single = parts[0];
                    if ("fFeEgG".IndexOf(single[single.Length - 1]) == -1)
                    {
                        specifier = 'f';
                    }
                    else
                    {
                        specifier = single[single.Length - 1];
                    }
                    precision = 0;
                    break;
                case 2:
                    string fraction = parts[1];
                    // The fraction's last character is the specifier if it is one of fFeEgG, and
                    // the characters before it are parsed as the precision. So "2f" gives f2 and
                    // "3e" gives e3, while "%.f" leaves an empty string to parse, which fails and
                    // gives f0.
                    if (fraction.Length == 0 || "fFeEgG".IndexOf(fraction[fraction.Length - 1]) == -1)
                    {
                        specifier = 'f';
                    }
                    else
                    {
                        specifier = fraction[fraction.Length - 1];
                    }
                    if (fraction.Length == 0 || !int.TryParse(fraction.Substring(0, fraction.Length - 1), out precision))
                    {
                        precision = 0;
                    }
                    break;
                // Two or more dots fall back to "f0".
                default:
                    specifier = 'f';
                    precision = 0;
                    break;
            }
            format = specifier.ToString() + precision.ToString();
            return format;
        }

        /// <summary>
        /// Text fields are boxes, so each one goes to ProcessTextField as an edit block with
        /// multiline and word wrap on, angle 0 and an empty formula.
        /// </summary>
        private void ProcessTextFields()
        {

            int textFieldCount = _doc.GetTextFieldCount();
            for (int i = 0; i < textFieldCount; i++)
            {
                int width = 0;
                int pageIndex;
                int left;
                int top;
                int right;
                int bottom;
                _doc.GetTextFieldPosition(i, out pageIndex, out left, out top, out right, out bottom);
                int aligment;
                int color;

                string textValue;
                string format;
                _doc.GetTextFieldAttributes(i, out format, out textValue, out aligment, out color);

                int fontSize;
                string fontName;
                bool bold;
                bool italic;
                bool underline;
                byte charset;
                _doc.GetTextFieldFontAttributes(i, out fontName, out fontSize, out charset, out bold, out italic, out underline);
                Formula formula = Formula.Empty;
                // The stored format string is passed in the name position; width stays 0, and the
                // edit-block path never reads it.
                ProcessTextField(pageIndex, left, top, right, bottom, aligment, color, fontSize,
                                 textValue, fontName, bold, italic, underline, charset, true,
                                 true, true, 0, format, 0, false, false, 0, false, false, formula, width);
            }
        }

        /// <summary>
        /// Shared builder for text boxes and text fields. It creates a TextBlockWithCarriage and
        /// applies font, color and alignment. Size and location come either from the stored box
        /// (edit blocks) or from an anchor point, width and rotation; the block is then added to
        /// the page.
        /// </summary>
        private void ProcessTextField(int pageNumber,
            int left,
            int top,
            int right,
            int bottom,
            int aligment,
            int color,
            int fontSize,
            string text,
            string fontName,
            bool bold,
            bool italic,
            bool underline,
            byte charSet,
            bool isEditBlock,
            bool multiline,
            bool wordwrap,
            float angle,
            string name,
            float lineSpacing,
            bool isLabel,
            bool stepped,
            float charStep,
            bool rightToLeft,
            bool requiredForFilling,
            Formula formula,
            int width)
        {
            // Right-to-left text is reversed character by character before it is measured and
            // before SetText.
            if (rightToLeft)
            {
                text = ReverseString(text);
            }


            // This per-page factor from the background image scales line spacing and the measuring
            // block's char step. Coordinates, font size and the final block's char step use
            // _convertionConst instead.
            float convertionConst = ComputeConvertionConst(_tuDocument.GetPage(pageNumber));

            float ls = lineSpacing * convertionConst;
            TextBlockWithCarriage textField = new TextBlockWithCarriage(isEditBlock, multiline,
                                                wordwrap, angle, name, rightToLeft, (float)ls,
                                                stepped, charStep * _convertionConst, requiredForFilling, formula);
            FontStyle style = FontStyle.Regular;
            if (bold)
                style |= FontStyle.Bold;
            if (italic)
                style |= FontStyle.Italic;
            if (underline)
                style |= FontStyle.Underline;
            // The size is fontSize * _convertionConst * 1000 points, which equals fontSize *
            // resolution / 100; at resolution 100 a stored 12 stays 12 points. The next line
            // converts the font to a pixel-unit font.
            System.Drawing.Font font = new System.Drawing.Font(fontName, fontSize * _convertionConst * 1000, style, GraphicsUnit.Point, charSet);


            font = FontUtilities.GetFontInPixel(font);
            textField.SetFontForAllText(font);
            textField.SetFontColorForAllText(UIutility.GetColorFromUInt(color));

            // Only codes 0, 1 and 2 set the alignment; any other value leaves the block's default.
            switch (aligment)
            {
                case 0://Left 
                    textField.Align = System.Windows.Forms.HorizontalAlignment.Left;
                    break;
                case 1://Center
                    textField.Align = System.Windows.Forms.HorizontalAlignment.Center;
                    break;
                case 2://Right
                    textField.Align = System.Windows.Forms.HorizontalAlignment.Right;
                    break;
            }

            // Height counts lines split on CRLF only and adds spacing between them: 3 lines of
            // height 20 with spacing 5 give 3*20 + 2*5 = 70. A bare LF does not count as a line
            // break here.
            string[] lines = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            float lineHeiht = TextBlockBase.ComputeStringHeight(font);
            float height = lineHeiht * lines.Length + ls * (lines.Length - 1);
            PointF location = PointF.Empty;
            SizeF size = SizeF.Empty;
            // Edit blocks take size and location directly from the stored rectangle; the height
            // computed above is not used for them.
            if (isEditBlock)
            {
                size = new SizeF((right - left) * _convertionConst, (bottom - top) * _convertionConst);
                location = new PointF(left * _convertionConst, top * _convertionConst);
            }
            else
            {
                // A stored width of 0 means the width is measured by laying the text out in a
                // temporary block. The measured width is in pixels, so it is turned back into stored
                // units before being scaled like a stored width.
                if (width == 0)
                {
                    // The measuring block gets zero line spacing and the same font and text. Its
                    // optimal width is divided by _convertionConst and rounded, so a measured 120
                    // at factor 0.001 gives 120000.
                    TextBlockWithCarriage tempTextField = new TextBlockWithCarriage(isEditBlock, multiline,
                                                    wordwrap, angle, name, rightToLeft, 0,
                                                    stepped, charStep * convertionConst, requiredForFilling, formula);
                    tempTextField.SetFontForAllText(font);
                    tempTextField.SetText(text);
                    width = (int)Math.Round(tempTextField.ComputeOptimalWidth() / _convertionConst);
                }
                // Angle 0: the block is width by height, and the anchor's y moves up by one line
                // height.
                if (0.0f == angle)
                {
                    size = new SizeF(width * _convertionConst, height);
                    location = new PointF(left * _convertionConst, top * _convertionConst - lineHeiht);
                }
                // Angle 90: width and height swap, and x moves left by the block height minus one
                // line height.
                if (90.0f == angle)
                {
                    size = new SizeF(height, width * _convertionConst);
                    location = new PointF(left * _convertionConst - height + lineHeiht , top * _convertionConst);
                }
                // Angle 270: width and height swap, x moves left by one line height and y moves up
                // by the scaled width. Any angle other than 0, 90 or 270 leaves size and location
                // at zero.
                if (270.0f == angle)
                {
                    size = new SizeF(height, width * _convertionConst);
                    location = new PointF(left * _convertionConst - lineHeiht, top * _convertionConst - width * _convertionConst);
                }
            }
            // For angle 90, x shifts again by one line height minus the block's current width,
            // read before SetAnySize below applies the computed size.
            if (!isEditBlock && 90.0f == angle)
            {
                location = new PointF(location.X + lineHeiht - textField.Size.Width, location.Y);
            }
            // Anything not flagged as a label becomes an edit block, so text boxes end up as edit
            // blocks unless isLabel is set.
            if (!isLabel)
            {
                textField.IsEditBlock = true;
            }
            // The size is applied both before and after SetText, so the computed size is the last
            // one set on the block.
            textField.SetAnySize(size);
            textField.SetText(text);
            textField.SetAnySize(size);

            _tuDocument.GetPage(pageNumber).AddElement(new UIElement(textField, location));
        }

        /// <summary>
        /// Maps a font charset to a code page through FontUtilities, then delegates to the
        /// code-page overload.
        /// </summary>
        public static string ValidTextConvertionFromASCIIToUnicode(string text, byte charset)
        {
            int codePage = FontUtilities.GetCodePage(charset);
            return ValidTextConvertionFromASCIIToUnicode(text, codePage);
        }

        /// <summary>
        /// Takes the string's Encoding.Default bytes, reinterprets them as text in the given code
        /// page and returns the result as UTF-16.
        /// </summary>
        public static string ValidTextConvertionFromASCIIToUnicode(string text, int codePage)
        {
            // Code page 0 widens each byte into one UTF-16 unit with a zero high byte, so byte
            // value n becomes character U+00nn; for example, byte 0xE9 becomes U+00E9.
            if (codePage == 0)
            {
                byte[] array = Encoding.Default.GetBytes(text);
                byte[] buffer = new byte[array.Length * 2];
                for (int i = 0; i < buffer.Length; i++)
                {
                    if (i % 2 == 0)
                    {
                        buffer[i] = array[i / 2];
                    }
                    else
                    {
                        buffer[i] = 0;
                    }
                }
                text = Encoding.Unicode.GetString(buffer);
            }
            else
            {
                // Otherwise the bytes are treated as text in codePage and converted to UTF-16.
                // Encoding.GetEncoding throws if that code page is not available.
                byte[] array = Encoding.Default.GetBytes(text);
                Encoding encoding = Encoding.GetEncoding(codePage);
                byte[] buffer = Encoding.Convert(encoding, Encoding.Unicode, array);
                text = Encoding.Unicode.GetString(buffer);
            }
            return text;
        }

        /// <summary>
        /// Renders each image through a device context into a Bitmap and places it on its page at
        /// the stored box, scaled by _convertionConst.
        /// </summary>
        private void ProcessImages()
        {
            int resolution = DocumentBase.Resolution;
            int imageCount = _doc.GetImageCount();
            int maxImageWidth = 0;
            int maxImageHeight = 0;
            for (int i = 0; i < imageCount; i++)
            {
                int pageNumber;
                int left;
                int top;
                int right;
                int bottom;
                _doc.GetImagePosition(i, out pageNumber, out left, out top, out right, out bottom);
                int imageWidth, imageHeight;
                _doc.GetImageSize(i, out imageWidth, out imageHeight);
                if (maxImageWidth < imageWidth * resolution)
                    maxImageWidth = imageWidth * resolution;
                if (maxImageHeight < imageHeight * resolution)
                    maxImageHeight = imageHeight * resolution;

                // The bitmap has the image's own pixel size; the displayed size comes from the
                // stored box below, so the two can differ.
                Bitmap bitmap = new Bitmap(imageWidth, imageHeight);
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    // The HDC is released inside the using block, before the Graphics object is
                    // disposed; GDI+ drawing on g is not allowed while the HDC is held.
                    _doc.DrawImageToDC(i, (int)g.GetHdc());
                    g.ReleaseHdc();
                }

                GraphicsImage element = new GraphicsImage(bitmap);

                double width = (right - left) * _convertionConst;
                double height = (bottom - top) * _convertionConst;
                element.Size = new SizeF((float)width, (float)height);
                double ll = left * _convertionConst;
                double tt = top * _convertionConst;
                PointF location = new PointF((float)ll, (float)tt);

                //location
                _tuDocument.GetPage(pageNumber).AddElement(new UIElement(element, location));
            }
        }

        /// <summary>
        /// Writes each metafile to a newly named .emf file and loads it from there as its page's
        /// background at the scaled stored position; no size is set here.
        /// </summary>
        private void ProcessMetafiles()
        {
            int metafileCount = _doc.GetMetafileCount();
            for (int i = 0; i < metafileCount; i++)
            {
                int pageNumber;
                int x;
                int y;
                _doc.GetMetafilePosition(i, out pageNumber, out x, out y);

                string fileName = GraphicsImage.CreateFileNameForImage(".emf", "");
                // SaveMetafile must write the file before GraphicsImage reads it from the same
                // path on the next line.
                _doc.SaveMetafile(i, fileName);
                GraphicsImage element = new GraphicsImage(fileName);

                element.IsFreezed = true;
                double ll = x * _convertionConst;
                double tt = y * _convertionConst;
                PointF location = new PointF((float)ll, (float)tt);

                //location
                _tuDocument.GetPage(pageNumber).Background = new UIElement(element, location);
            }
        }


        /// <summary>
        /// Decodes each main image from an in-memory buffer and sets it as its page's background.
        /// Because this pass runs after ProcessMetafiles, it replaces a metafile background on the
        /// same page.
        /// </summary>
        private void ProcessMainImages()
        {

            int _mainImageCount = _doc.GetMainImageCount();
            for (int i = 0; i < _mainImageCount; i++)
            {
                int pageNumber;
                int x;
                int y;
                _doc.GetMainImagePosition(i, out pageNumber, out x, out y);
                string bufferString;
                // The image arrives as a string whose characters each hold one byte; the low 8
                // bits of each character are copied into the byte array.
                _doc.GetMainImageFromBuffer(i, out bufferString);
                int lenght = bufferString.Length;
                byte[] bufferBytes = new byte[lenght];
                for (int j = 0; j < lenght; j++)
                {
                    bufferBytes[j] = (byte)bufferString[j];
                }
                // The stream is not disposed; an image made by Image.FromStream needs its stream
                // to stay open while the image is in use.
                MemoryStream stream = new MemoryStream(bufferBytes);
                Image bitmap;
                try
                {
                    bitmap = Bitmap.FromStream(stream);
                }
                catch
                {

                    return;
                }
                GraphicsImage element = new GraphicsImage(bitmap);

                element.IsFreezed = true;
                // Pixel size is scaled by page resolution over bitmap resolution: a 600 by 900
                // bitmap at 300 dpi on a page of resolution 100 becomes 200 by 300.
                float convertionVerticalImageConst = _tuDocument.GetPage(pageNumber).PageResolution / (float)bitmap.HorizontalResolution;
                float convertionHorizontalImageConst = _tuDocument.GetPage(pageNumber).PageResolution / (float)bitmap.HorizontalResolution;
                element.Size = new SizeF(bitmap.Width * convertionVerticalImageConst, bitmap.Height * convertionHorizontalImageConst);
                double ll = x * _convertionConst;
                double tt = y * _convertionConst;
                PointF location = new PointF((float)ll, (float)tt);

                //location
                _tuDocument.GetPage(pageNumber).Background = new UIElement(element, location);
            }
        }

        /// <summary>
        /// Walks from the last index down to 0 and appends each character, so "abc" gives "cba" and
        /// an empty string gives an empty string.
        /// </summary>
        private static string ReverseString(string str)
        {
            StringBuilder newStr = new StringBuilder(str.Length);
            int sl = str.Length;
            while (sl-- != 0)
            {
                newStr.Append(str[sl]);
            }
            return newStr.ToString();
        }
    }

}
