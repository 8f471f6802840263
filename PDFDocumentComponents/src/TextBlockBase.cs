using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Base of the text bodies, with the static measuring helpers they share. Text is measured
    /// in unscaled page pixels on one shared measuring context, so the layout does not depend on
    /// the device a block is drawn on.
    /// </summary>
    [Serializable]
    public abstract class TextBlockBase : UIElementBase, ISerializable
    {
        #region Fields
        private static Bitmap s_tempBitmap;
        private static Graphics s_tempGraphics;
        private static StringFormat s_measureFormat;
        #endregion

        #region Constructors
        protected TextBlockBase()
            : base()
        {
        }

        protected TextBlockBase(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion

        #region Static members
        /// <summary>
        /// A pixel-unit measuring context on a 1x1 bitmap, created on first use.
        /// </summary>
        public static Graphics TempGraphics
        {
            get
            {
                if (s_tempGraphics == null)
                {
                    s_tempBitmap = new Bitmap(1, 1);
                    s_tempGraphics = Graphics.FromImage(s_tempBitmap);
                    s_tempGraphics.PageUnit = GraphicsUnit.Pixel;
                }
                return s_tempGraphics;
            }
        }

        /// <summary>
        /// The typographic format used to measure and draw runs; trailing spaces count.
        /// </summary>
        protected static StringFormat MeasureFormat
        {
            get
            {
                if (s_measureFormat == null)
                {
                    s_measureFormat = new StringFormat(StringFormat.GenericTypographic);
                    s_measureFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;
                }
                return s_measureFormat;
            }
        }

        /// <summary>
        /// The line height of the font in page pixels.
        /// </summary>
        public static float ComputeStringHeight(Font font)
        {
            return font.GetHeight(TempGraphics);
        }

        /// <summary>
        /// The width of the string in the font, in page pixels; 0 for an empty string.
        /// </summary>
        public static float ComputeStringWidth(string text, Font font)
        {
            if (string.IsNullOrEmpty(text))
            {
                return 0;
            }
            return TempGraphics.MeasureString(text, font, PointF.Empty, MeasureFormat).Width;
        }

        /// <summary>
        /// The page area a text box of this size at (left, top) covers when its text runs at the
        /// given angle. The text is turned inside the box (its size is the page-space size, width
        /// and height already swapped for 90 and 270 degrees), so the area is the box itself.
        /// </summary>
        public static RectangleF GetAdditionalRectangle(float left, float top, SizeF size, int angle)
        {
            return RectangleF.FromLTRB(
                Math.Min(left, left + size.Width), Math.Min(top, top + size.Height),
                Math.Max(left, left + size.Width), Math.Max(top, top + size.Height));
        }
        #endregion
    }
}
