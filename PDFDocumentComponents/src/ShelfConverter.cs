/*
 * Imports the items of a legacy shelf file into a Shelf: the PPDDocumentLib document object reads
 * the file, and each stored item is rebuilt as a UIElement. Load opens the file and walks its
 * top-level items. It hands each item, or each group of items, to the shelf. CreateElement turns
 * one item into a shape, text block, check box or image according to its type code. Each
 * coordinate, size and line width read from the file is multiplied by m_scale, a pixels-per-unit
 * factor fixed from the screen DPI in the constructor. Group members and freehand points are
 * queried by index alone, so these queries follow the group parse or the element's attribute read.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace PDFDocumentComponents
{
    public class ShelfConverter
    {
        /// <summary>
        /// Target shelf that Load fills; set once by the constructor.
        /// </summary>
        Shelf m_oShelf;
        /// <summary>
        /// Pixels per file unit: screen DpiX divided by 100000, so 100000 units map to one inch of
        /// pixels. At 96 DPI the factor is 0.00096.
        /// </summary>
        float m_scale;
        /// <summary>
        /// Native reader created in Load; CreateElement queries it, so CreateElement only works
        /// after Load has opened a shelf.
        /// </summary>
        PPDDocumentLib.PDTDocumentClass m_document;

        /// <summary>
        /// Only stores the shelf and measures the screen; no file is touched until Load.
        /// </summary>
        public ShelfConverter(Shelf shelf)
        {
            m_oShelf = shelf;
            // A throwaway control's Graphics supplies the horizontal screen DPI. Example: DpiX 120
            // gives a factor of 0.0012, so a 50000-unit width becomes 60 pixels.
            Graphics graphics = new UserControl().CreateGraphics();
            m_scale = m_scale = ((float)graphics.DpiX) / 100000f;
        }

        /// <summary>
        /// Builds the reversed string by appending characters from the last index down to zero. An
        /// empty string yields an empty string, and null throws on str.Length. Used below to flip
        /// vertical text read from the file.
        /// </summary>
        private static string ReverseString(string str)
        {
            StringBuilder stringBuilder = new StringBuilder(str.Length);
            int i = str.Length;
            while (i-- != 0)
            {
                stringBuilder.Append(str[i]);
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Reads the legacy shelf named by FolderPath and adds its items to the shelf in file
        /// order. Nothing happens when the file is missing or OpenShelf reports failure. Single
        /// items go in one at a time through PutElementOnShelf, and each group goes in as one list
        /// through PutElementsOnShelf.
        /// </summary>
        public void Load()
        {
            string oldShelfName = FolderPath.GetOldShelfFolderPathName();
            if (File.Exists(oldShelfName))
            {
                m_document = new PPDDocumentLib.PDTDocumentClass();
                bool isForRead = true;
                // Opened read-only; the boolean result decides whether any item is read at all.
                if (m_document.OpenShelf(oldShelfName, isForRead))
                {
                    int shelfItemsCount = m_document.GetShelfItemsCount();
                    for (int i = 0; i < shelfItemsCount; i++)
                    {
                        int type;
                        string text;
                        // type selects the conversion in CreateElement; text is the item's label
                        // in the old shelf and is stored on every element built from it.
                        m_document.GetShelfElementType(i, out type, out text);
                        // Type 15 marks a group whose members are read through the group queries
                        // below instead of the top-level index.
                        if (type == 15)
                        {
                            List<UIElement> list = new List<UIElement>();
                            // Parses group i inside the native object; the member count and member
                            // types that follow refer to this parsed group, so this call must come
                            // first.
                            m_document.parseShelfGroup(i);
                            int shelfGroupItemsCount = m_document.GetShelfGroupItemsCount();
                            for (int j = 0; j < shelfGroupItemsCount; j++)
                            {
                                int groupType;
                                m_document.GetShelfGroupElementType(j, out groupType);
                                // isGroup true makes CreateElement read member j of the parsed
                                // group and place the element at its group offset.
                                UIElement uIElement = this.CreateElement(groupType, j, true);
                                // Every member of one group gets the group's label.
                                uIElement.Body.OldShelfName = text;
                                list.Add(uIElement);
                            }
                            m_oShelf.PutElementsOnShelf(list);
                        }
                        else
                        {
                            // Top-level item: read by its own index and placed on the shelf alone.
                            UIElement uIElement2 = this.CreateElement(type, i, false);
                            uIElement2.Body.OldShelfName = text;
                            m_oShelf.PutElementOnShelf(uIElement2);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one UIElement from item i of the native document, or from member i of the parsed
        /// group when isGroup is true. Each case reads the item's attributes, converts lengths with
        /// m_scale and maps the stored color with GetColorFromUInt. It then returns the body
        /// wrapped with a location. Top-level shapes other than lines, freehand lines, polygons and
        /// text sit at the origin. Group members take their location from the scaled group offset.
        /// Type codes not listed fall to a fixed default rectangle.
        /// </summary>
        private UIElement CreateElement(int type, int i, bool isGroup)
        {
            switch (type)
            {
                case 1:
                    {
                        this.m_document.GetShelfRectangleAttributes(isGroup, i, out int left, out int top, out int right, out int bottom, out int lineWidth, out int color, out int groupX, out int groupY);
                        GraphicsRectangle graphicsRectangle = new GraphicsRectangle();
                        // Size is the scaled extent of the stored bounds; left and top themselves
                        // are not used for placement. Example: left 0 and right 200000 at 96 DPI
                        // give a width of 192 pixels.
                        graphicsRectangle.Size = new SizeF((float)(right - left) * m_scale, (float)(bottom - top) * m_scale);
                        graphicsRectangle.StrokeColor = UIutility.GetColorFromUInt((uint)color);
                        graphicsRectangle.IsFill = false;
                        // A stored width of zero becomes a 1-pixel stroke; the same rule repeats
                        // for every stroked shape below.
                        if (lineWidth != 0)
                        {
                            graphicsRectangle.LineWidth = (float)lineWidth * m_scale;
                        }
                        else
                        {
                            graphicsRectangle.LineWidth = 1f;
                        }
                        PointF location = new PointF(0f, 0f);
                        // Only group members get a position from the file; a top-level rectangle
                        // starts at the origin.
                        if (isGroup)
                        {
                            location = new PointF((float)groupX * m_scale, (float)groupY * m_scale);
                        }
                        UIElement result = new UIElement(graphicsRectangle, location);
                        return result;
                    }
                case 2:
                    {
                        this.m_document.GetShelfEllipseAttributes(isGroup, i, out int left, out int top, out int right, out int bottom, out int lineWidth, out int color, out int groupX, out int groupY);
                        GraphicsEllipse graphicsEllipse = new GraphicsEllipse();
                        graphicsEllipse.Size = new SizeF((float)(right - left) * m_scale, (float)(bottom - top) * m_scale);
                        graphicsEllipse.StrokeColor = UIutility.GetColorFromUInt((uint)color);
                        graphicsEllipse.IsFill = false;
                        if (lineWidth != 0)
                        {
                            graphicsEllipse.LineWidth = (float)lineWidth * m_scale;
                        }
                        else
                        {
                            graphicsEllipse.LineWidth = 1f;
                        }
                        PointF location2 = new PointF(0f, 0f);
                        if (isGroup)
                        {
                            location2 = new PointF((float)groupX * m_scale, (float)groupY * m_scale);
                        }
                        UIElement result = new UIElement(graphicsEllipse, location2);
                        return result;
                    }
                case 3:
                    {
                        this.m_document.GetShelfLineAttributes(isGroup, i, out int startX, out int startY, out int endX, out int endY, out int lineWidth, out int color, out int groupX, out int groupY);
                        GraphicsLine graphicsLine = new GraphicsLine();
                        graphicsLine.Size = new SizeF((float)Math.Abs(startX - endX) * m_scale, (float)Math.Abs(startY - endY) * m_scale);
                        // Unlike the other shapes, a top-level line is placed at the top-left
                        // corner of the box spanned by its two endpoints.
                        PointF location3 = new PointF((float)Math.Min(startX, endX) * m_scale, (float)Math.Min(startY, endY) * m_scale);
                        // The size kept is the signed end-minus-start extent, so the line's
                        // direction is carried by its sign. Example at 96 DPI: start (200000, 0)
                        // and end (0, 100000) give size (-192, 96) and location (0, 0).
                        graphicsLine.Size = new SizeF((float)(endX - startX) * m_scale, (float)(endY - startY) * m_scale);
                        graphicsLine.StrokeColor = UIutility.GetColorFromUInt((uint)color);
                        graphicsLine.IsFill = false;
                        if (lineWidth != 0)
                        {
                            graphicsLine.LineWidth = (float)lineWidth * m_scale;
                        }
                        else
                        {
                            graphicsLine.LineWidth = 1f;
                        }
                        // A group offset replaces the endpoint-based location.
                        if (isGroup)
                        {
                            location3 = new PointF((float)groupX * m_scale, (float)groupY * m_scale);
                        }
                        UIElement result = new UIElement(graphicsLine, location3);
                        return result;
                    }
                case 4:
                    {
                        // Only the point count comes back here; the points themselves are fetched
                        // next by point index alone, so they belong to the element just queried.
                        this.m_document.GetShelfFreehandLineAttributes(isGroup, i, out int lineWidth, out int color, out int pointCount, out int groupX, out int groupY);
                        GraphicsFreehandLine graphicsFreehandLine = new GraphicsFreehandLine();
                        graphicsFreehandLine.StrokeColor = UIutility.GetColorFromUInt((uint)color);
                        graphicsFreehandLine.IsFill = false;
                        if (lineWidth != 0)
                        {
                            graphicsFreehandLine.LineWidth = (float)lineWidth * m_scale;
                        }
                        else
                        {
                            graphicsFreehandLine.LineWidth = 1f;
                        }
                        for (int j = 0; j < pointCount; j++)
                        {
                            this.m_document.GetShelfFreehandLinePoint(j, out int pointX, out int pointY);
                            // A point with both coordinates negative is stored as the fixed point
                            // (-1000, -1000) instead of being scaled; a point with only one
                            // negative coordinate is scaled normally.
                            if (pointX < 0 && pointY < 0)
                            {
                                graphicsFreehandLine.FreehandLinePoints.Add(new PointF(-1000f, -1000f));
                            }
                            else
                            {
                                graphicsFreehandLine.FreehandLinePoints.Add(new PointF((float)pointX * m_scale, (float)pointY * m_scale));
                            }
                        }
                        PointF location = PointF.Empty;
                        SizeF size = SizeF.Empty;
                        // Size and location come from the bounds of the scaled points and are also
                        // kept as OldPosition and OldSize.
                        UIutility.GetSizeAndLocation(graphicsFreehandLine.FreehandLinePoints, out size, out location);
                        graphicsFreehandLine.Size = size;
                        graphicsFreehandLine.OldPosition = location;
                        graphicsFreehandLine.OldSize = size;
                        graphicsFreehandLine.IsNoMove = true;
                        // For group members the group offset replaces the bounds location, while
                        // Size still comes from the points.
                        if (isGroup)
                        {
                            location = new PointF((float)groupX * m_scale, (float)groupY * m_scale);
                        }
                        UIElement result = new UIElement(graphicsFreehandLine, location);
                        return result;
                    }
                case 5:
                    {
                        // Polygons are read through the freehand queries; unlike freehand lines,
                        // every point is scaled, negative ones included.
                        this.m_document.GetShelfFreehandLineAttributes(isGroup, i, out int lineWidth, out int color, out int pointCount, out int groupX, out int groupY);
                        GraphicsPolygon graphicsPolygon = new GraphicsPolygon();
                        graphicsPolygon.StrokeColor = UIutility.GetColorFromUInt((uint)color);
                        graphicsPolygon.IsFill = false;
                        if (lineWidth != 0)
                        {
                            graphicsPolygon.LineWidth = (float)lineWidth * m_scale;
                        }
                        else
                        {
                            graphicsPolygon.LineWidth = 1f;
                        }
                        for (int j = 0; j < pointCount; j++)
                        {
                            this.m_document.GetShelfFreehandLinePoint(j, out int pointX, out int pointY);
                            graphicsPolygon.PolygonPoints.Add(new PointF((float)pointX * m_scale, (float)pointY * m_scale));
                        }
                        PointF location = PointF.Empty;
                        SizeF size = SizeF.Empty;
                        UIutility.GetSizeAndLocation(graphicsPolygon.PolygonPoints, out size, out location);
                        graphicsPolygon.Size = size;
                        graphicsPolygon.OldPosition = location;
                        graphicsPolygon.OldSize = size;
                        graphicsPolygon.IsNoMove = true;
                        if (isGroup)
                        {
                            location = new PointF((float)groupX * m_scale, (float)groupY * m_scale);
                        }
                        UIElement result = new UIElement(graphicsPolygon, location);
                        return result;
                    }
                // Codes 6 and 16 both build text boxes; 16 additionally forces isIdentity on.
                case 6:
                case 16:
                    {
                        bool isIdentity = false;
                        this.m_document.GetShelfTextBoxAttributes(isGroup, i, out var text, out int alignment, out var fontColor, out bool firstStyleFlag, out bool secondStyleFlag, out float angle, out float lineSpacing, out isIdentity, out bool isEditBlock, out float offset, out bool isVertical, out int width, out string fontFaceName, out int fontHeight, out byte fontCharset, out bool fontBold, out bool fontItalic, out bool fontUnderline, out int locationX, out int locationY);
                        bool isFormula = false;
                        // isFormula stays false, so the block is built as plain text with an empty
                        // formula.
                        Formula formula = new Formula(isEditableInPlayer: false, "", Category.None, 0, "");
                        if (isVertical)
                        {
                            // Vertical text has its characters reversed before it is measured and
                            // set.
                            text = ReverseString(text);
                        }
                        if (type == 16)
                        {
                            isIdentity = true;
                        }
                        // Text values use a unit 1000 times larger than shape values, hence the
                        // extra factor. Example at 96 DPI: spacing 5 becomes 5 × 0.96 = 4.8
                        // pixels.
                        float scaledLineSpacing = lineSpacing * (m_scale * 1000f);
                        TextBlockWithCarriage textBlockWithCarriage = new TextBlockWithCarriage(isFormula, firstStyleFlag, secondStyleFlag, angle, "name of text", isVertical, scaledLineSpacing, isEditBlock, offset * m_scale, false, formula);
                        FontStyle fontStyle = FontStyle.Regular;
                        if (fontBold)
                        {
                            fontStyle |= FontStyle.Bold;
                        }
                        if (fontItalic)
                        {
                            fontStyle |= FontStyle.Italic;
                        }
                        if (fontUnderline)
                        {
                            fontStyle |= FontStyle.Underline;
                        }
                        // Font height converts the same way into points: height 12 at 96 DPI gives
                        // 11.52 pt. GetFontInPixel then turns that into a pixel-based font.
                        Font font = new Font(fontFaceName, (float)fontHeight * (m_scale * 1000f), fontStyle, GraphicsUnit.Point, fontCharset);
                        font = FontUtilities.GetFontInPixel(font);
                        textBlockWithCarriage.SetFontForAllText(font);
                        textBlockWithCarriage.SetFontColorForAllText(UIutility.GetColorFromUInt((uint)fontColor));
                        // Alignment 0, 1 and 2 map to left, center and right; other values leave
                        // the block's default alignment.
                        switch (alignment)
                        {
                            case 0:
                                textBlockWithCarriage.Align = HorizontalAlignment.Left;
                                break;
                            case 1:
                                textBlockWithCarriage.Align = HorizontalAlignment.Center;
                                break;
                            case 2:
                                textBlockWithCarriage.Align = HorizontalAlignment.Right;
                                break;
                        }
                        // Lines are split on CRLF only; each resulting piece, empty ones included,
                        // counts toward the height.
                        string[] array = text.Split(new string[1]
                        {
                        "\r\n"
                        }, StringSplitOptions.None);
                        float lineHeight = TextBlockBase.ComputeStringHeight(font);
                        // Height is all lines plus the spacing between them: 3 lines of height 15
                        // with spacing 2 give 15 × 3 + 2 × 2 = 49.
                        float textHeight = (lineHeight * (float)array.Length) + (scaledLineSpacing * (float)(array.Length - 1));
                        PointF location = PointF.Empty;
                        SizeF size = SizeF.Empty;
                        // A stored width of zero means the width is measured from the text. The
                        // measuring block has the same font and zero line spacing.
                        if (width == 0)
                        {
                            TextBlockWithCarriage textBlockWithCarriage2 = new TextBlockWithCarriage(isFormula, firstStyleFlag, secondStyleFlag, angle, "", isVertical, 0f, isEditBlock, offset * m_scale, false, formula);
                            textBlockWithCarriage2.SetFontForAllText(font);
                            textBlockWithCarriage2.SetText(text);
                            // The measured pixel width is truncated to an int and multiplied by
                            // 1000 into file width units; the size code below multiplies it by
                            // m_scale.
                            width = (int)textBlockWithCarriage2.ComputeOptimalWidth() * 1000;
                        }
                        // The origin is fixed at zero, so the location depends only on line
                        // height, text height and width.
                        int originX = 0;
                        int originY = 0;
                        // Only angles 0, 90 and 270 set size and location; any other angle leaves
                        // both empty. At 0 the block is shifted up by one line height.
                        if (0f == angle)
                        {
                            size = new SizeF((float)width * m_scale, textHeight);
                            location = new PointF((float)originX * m_scale, ((float)originY * m_scale) - lineHeight);
                        }
                        // At 90 or 270 degrees the width and height swap.
                        if (90f == angle)
                        {
                            size = new SizeF(textHeight, (float)width * m_scale);
                            location = new PointF(((float)originX * m_scale) - textHeight + lineHeight, (float)originY * m_scale);
                        }
                        if (270f == angle)
                        {
                            size = new SizeF(textHeight, (float)width * m_scale);
                            location = new PointF(((float)originX * m_scale) - lineHeight, ((float)originY * m_scale) - ((float)width * m_scale));
                        }
                        // isFormula is false here, so this applies to every 90-degree block: it
                        // moves left by the block's current width less one line height.
                        if (!isFormula && 90f == angle)
                        {
                            location = new PointF(location.X + lineHeight - textBlockWithCarriage.Size.Width, location.Y);
                        }
                        // Blocks without identity are made editable, overriding the isEditBlock
                        // value read from the file.
                        if (!isIdentity)
                        {
                            textBlockWithCarriage.IsEditBlock = true;
                        }
                        // Size is set both before and after SetText, so the computed size is the
                        // last one applied.
                        textBlockWithCarriage.SetAnySize(size);
                        textBlockWithCarriage.SetText(text);
                        textBlockWithCarriage.SetAnySize(size);
                        if (isGroup)
                        {
                            // Group members add the group offset to the angle-based location
                            // instead of replacing it.
                            location.X += locationX * m_scale;
                            location.Y += locationY * m_scale;
                        }
                        UIElement result = new UIElement(textBlockWithCarriage, location);
                        return result;
                    }
                case 7:
                    {
                        // The check box takes its check state and color from the file; the color
                        // goes to FontColor, not to a stroke.
                        this.m_document.GetShelfCheckMarkAttributes(isGroup, i, out int left, out int top, out int right, out int bottom, out var isChecked, out int color, out int groupX, out int groupY);
                        GraphicsCheckBox graphicsCheckBox = new GraphicsCheckBox();
                        graphicsCheckBox.Checked = isChecked;
                        graphicsCheckBox.IsFill = false;
                        graphicsCheckBox.FontColor = UIutility.GetColorFromUInt((uint)color);
                        graphicsCheckBox.Size = new SizeF((float)(right - left) * m_scale, (float)(bottom - top) * m_scale);
                        PointF location4 = new PointF(0f, 0f);
                        if (isGroup)
                        {
                            location4 = new PointF((float)groupX * m_scale, (float)groupY * m_scale);
                        }
                        UIElement result = new UIElement(graphicsCheckBox, location4);
                        return result;
                    }
                case 8:
                    {
                        this.m_document.GetShelfImageAttributes(isGroup, i, out int left, out int top, out int right, out int bottom, out int imageWidth, out int imageHeight, out int groupX, out int groupY);
                        // The bitmap has the item's stored pixel dimensions, and the native object
                        // draws the picture into it through the bitmap's device context.
                        Image image = new Bitmap(imageWidth, imageHeight);
                        Graphics graphics = Graphics.FromImage(image);
                        this.m_document.DrawShelfImageToDC(isGroup, i, (int)graphics.GetHdc());
                        // Ends the native drawing; the Graphics object cannot be used through GDI+
                        // while its device context is held.
                        graphics.ReleaseHdc();
                        GraphicsImage graphicsImage = new GraphicsImage(image);
                        graphicsImage.IsTransparent = false;
                        // Display size comes from the stored bounds, independent of the bitmap's
                        // pixel size.
                        graphicsImage.Size = new SizeF((float)(right - left) * m_scale, (float)(bottom - top) * m_scale);
                        PointF location5 = new PointF(0f, 0f);
                        if (isGroup)
                        {
                            location5 = new PointF((float)groupX * m_scale, (float)groupY * m_scale);
                        }
                        UIElement result = new UIElement(graphicsImage, location5);
                        return result;
                    }
                case 9:
                    {
                        // This starting value is replaced by the out argument.
                        int radius = 100000;
                        this.m_document.GetShelfCircleAttributes(isGroup, i, out radius, out int lineWidth, out int color, out int groupX, out int groupY);
                        GraphicsEllipse graphicsEllipse = new GraphicsEllipse();
                        // A circle becomes an ellipse with diameter 2 × radius: radius 50000 at 96
                        // DPI gives 96 × 96 pixels.
                        graphicsEllipse.Size = new SizeF((float)(2 * radius) * m_scale, (float)(2 * radius) * m_scale);
                        graphicsEllipse.StrokeColor = UIutility.GetColorFromUInt((uint)color);
                        graphicsEllipse.IsFill = false;
                        PointF location6 = new PointF(0f, 0f);
                        if (lineWidth != 0)
                        {
                            graphicsEllipse.LineWidth = (float)lineWidth * m_scale;
                        }
                        else
                        {
                            graphicsEllipse.LineWidth = 1f;
                        }
                        if (isGroup)
                        {
                            location6 = new PointF((float)groupX * m_scale, (float)groupY * m_scale);
                        }
                        UIElement result = new UIElement(graphicsEllipse, location6);
                        return result;
                    }
                // Codes not listed yield a 100000-unit square (96 × 96 pixels at 96 DPI) at the
                // origin. It is stroked in the color for 0, and no attributes are read from the
                // file.
                default:
                    {
                        GraphicsRectangle graphicsRectangle = new GraphicsRectangle();
                        graphicsRectangle.Size = new SizeF(100000f * m_scale, 100000f * m_scale);
                        graphicsRectangle.StrokeColor = UIutility.GetColorFromUInt(0u);
                        PointF location7 = new PointF(0f, 0f);
                        UIElement result = new UIElement(graphicsRectangle, location7);
                        return result;
                    }
            }
        }
    }
}
