// Stand-in for PPDDocumentLib (PDTDocumentClass), the maker's COM library that read the old
// document format (.pdt of the earlier versions) and the old shelf file, which can't be had.
// PDTConverter (MainForm/MainNewForm opening a file that is not in the present XML format) and
// ShelfConverter (moving the old shelf over) call it. The maker's format is not known here, so
// this stand-in reads nothing: Open and OpenShelf report failure, the callers' error path runs
// (the open job shows that the document could not be opened; the old shelf is left alone).
// Only the members the program calls are here; with nothing open every count is 0 and every
// item getter throws.
using System;

namespace PPDDocumentLib
{
    /// <summary>
    /// Reader of an old document or of the old shelf file. This stand-in can open neither.
    /// </summary>
    public class PDTDocumentClass
    {
        #region Opening

        /// <summary>
        /// Opens an old document. Always false: the maker's format can't be read here.
        /// </summary>
        public bool Open(string fileName)
        {
            return false;
        }

        /// <summary>
        /// Opens the old shelf file. Always false: the maker's format can't be read here.
        /// </summary>
        public bool OpenShelf(string fileName, bool isForRead)
        {
            return false;
        }

        private static Exception notOpen()
        {
            return new InvalidOperationException("No old document is open: its format can't be read here.");
        }

        #endregion

        #region Document

        public int GetPageCount() => 0;
        public void GetPageSize(int page, out double width, out double height, out int orientation) => throw notOpen();
        public void GetDocOptions(out string title, out int printOffsetLeft, out int printOffsetTop) => throw notOpen();
        public void GetSecurityAttributes(out string userPassword, out string ownerPassword, out int encryption,
            out int changing, out int copying, out int printing) => throw notOpen();

        public int GetArrowCount() => 0;
        public void GetArrowPosition(int i, out int page, out int x1, out int y1, out int x2, out int y2) => throw notOpen();
        public void GetArrowAttributes(int i, out int lineWidth, out int color) => throw notOpen();

        public int GetBraceCount() => 0;
        public void GetBracePosition(int i, out int page, out int left, out int top, out int right, out int bottom) => throw notOpen();
        public void GetBraceAttributes(int i, out int lineWidth, out int color, out int angle) => throw notOpen();

        public int GetCheckMarkCount() => 0;
        public void GetCheckMarkPosition(int i, out int page, out int left, out int top, out int right, out int bottom) => throw notOpen();
        public void GetCheckMarkAttributes(int i, out bool toggle, out int fontColor, out bool fill, out int fillColor) => throw notOpen();

        public int GetCircleCount() => 0;
        public void GetCirclePosition(int i, out int page, out int x, out int y, out int radius) => throw notOpen();
        public void GetCircleAttributes(int i, out int lineWidth, out int lineColor, out bool fill, out int fillColor) => throw notOpen();

        public int GetEllipseCount() => 0;
        public void GetEllipsePosition(int i, out int page, out int left, out int top, out int right, out int bottom) => throw notOpen();
        public void GetEllipseAttributes(int i, out int lineWidth, out int lineColor, out bool fill, out int fillColor) => throw notOpen();

        public int GetFreehandLineCount() => 0;
        public void GetFreehandLinePosition(int i, out int page) => throw notOpen();
        public void GetFreehandLineAttributes(int i, out int lineWidth, out int color, out bool fill, out int fillColor,
            out bool isFreeLine, out int pointsCount) => throw notOpen();
        public void GetFreehandLinePoint(int line, int point, out int x, out int y) => throw notOpen();

        public int GetLineCount() => 0;
        public void GetLinePosition(int i, out int page, out int x1, out int y1, out int x2, out int y2) => throw notOpen();
        public void GetLineAttributes(int i, out int lineWidth, out int color) => throw notOpen();

        public int GetRectangleCount() => 0;
        public void GetRectanglePosition(int i, out int page, out int left, out int top, out int right, out int bottom) => throw notOpen();
        public void GetRectangleAttributes(int i, out int lineWidth, out int lineColor, out bool fill, out int fillColor) => throw notOpen();

        public int GetEraserRegionsCount() => 0;
        public void GetEraserRegions(int i, out int page, out int left, out int top, out int right, out int bottom,
            out bool isUnEraser) => throw notOpen();

        public int GetSizeArrowCount() => 0;
        public void GetSizeArrowPosition(int i, out int page, out int x1, out int y1, out int x2, out int y2) => throw notOpen();
        public void GetSizeArrowAttributes(int i, out int lineWidth, out int color, out bool vertical) => throw notOpen();

        public int GetTextBoxCount() => 0;
        public void GetTextBoxPosition(int i, out int page, out int x, out int y) => throw notOpen();
        public void GetTextBoxAttributes(int i, out string name, out string text, out int align, out int color,
            out bool multiline, out bool wordwrap, out float angle, out float lineSpacing, out bool isLabel,
            out bool stepped, out float charStep, out bool rightToLeft, out bool requiredForFilling, out bool isFormula,
            out string formulaExpression, out int category, out int formulaParameter, out string format,
            out int width) => throw notOpen();
        public void GetTextBoxFontAttributes(int i, out string fontName, out int fontSize, out byte charset,
            out bool bold, out bool italic, out bool underline) => throw notOpen();

        public int GetTextFieldCount() => 0;
        public void GetTextFieldPosition(int i, out int page, out int left, out int top, out int right, out int bottom) => throw notOpen();
        public void GetTextFieldAttributes(int i, out string format, out string text, out int align, out int color) => throw notOpen();
        public void GetTextFieldFontAttributes(int i, out string fontName, out int fontSize, out byte charset,
            out bool bold, out bool italic, out bool underline) => throw notOpen();

        public int GetImageCount() => 0;
        public void GetImagePosition(int i, out int page, out int left, out int top, out int right, out int bottom) => throw notOpen();
        public void GetImageSize(int i, out int width, out int height) => throw notOpen();
        public void DrawImageToDC(int i, int hdc) => throw notOpen();

        public int GetMetafileCount() => 0;
        public void GetMetafilePosition(int i, out int page, out int x, out int y) => throw notOpen();
        public void SaveMetafile(int i, string emfFileName) => throw notOpen();

        public int GetMainImageCount() => 0;
        public void GetMainImagePosition(int i, out int page, out int x, out int y) => throw notOpen();
        public void GetMainImageFromBuffer(int i, out string bytesAsChars) => throw notOpen();

        #endregion

        #region Shelf

        public int GetShelfItemsCount() => 0;
        public void GetShelfElementType(int i, out int type, out string text) => throw notOpen();
        public void parseShelfGroup(int i) => throw notOpen();
        public int GetShelfGroupItemsCount() => 0;
        public void GetShelfGroupElementType(int i, out int type) => throw notOpen();
        public void GetShelfRectangleAttributes(bool isGroup, int i, out int left, out int top, out int right,
            out int bottom, out int lineWidth, out int color, out int groupX, out int groupY) => throw notOpen();
        public void GetShelfEllipseAttributes(bool isGroup, int i, out int left, out int top, out int right,
            out int bottom, out int lineWidth, out int color, out int groupX, out int groupY) => throw notOpen();
        public void GetShelfLineAttributes(bool isGroup, int i, out int startX, out int startY, out int endX,
            out int endY, out int lineWidth, out int color, out int groupX, out int groupY) => throw notOpen();
        public void GetShelfFreehandLineAttributes(bool isGroup, int i, out int lineWidth, out int color,
            out int pointCount, out int groupX, out int groupY) => throw notOpen();
        public void GetShelfFreehandLinePoint(int i, out int x, out int y) => throw notOpen();
        public void GetShelfTextBoxAttributes(bool isGroup, int i, out string text, out int alignment,
            out int fontColor, out bool style1, out bool style2, out float angle, out float lineSpacing,
            out bool isIdentity, out bool isEditBlock, out float offset, out bool isVertical, out int width,
            out string fontFace, out int fontHeight, out byte charset, out bool bold, out bool italic,
            out bool underline, out int locationX, out int locationY) => throw notOpen();
        public void GetShelfCheckMarkAttributes(bool isGroup, int i, out int left, out int top, out int right,
            out int bottom, out bool isChecked, out int color, out int groupX, out int groupY) => throw notOpen();
        public void GetShelfImageAttributes(bool isGroup, int i, out int left, out int top, out int right,
            out int bottom, out int imageWidth, out int imageHeight, out int groupX, out int groupY) => throw notOpen();
        public void DrawShelfImageToDC(bool isGroup, int i, int hdc) => throw notOpen();
        public void GetShelfCircleAttributes(bool isGroup, int i, out int radius, out int lineWidth, out int color,
            out int groupX, out int groupY) => throw notOpen();

        #endregion
    }
}
