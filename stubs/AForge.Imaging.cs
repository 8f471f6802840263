// Stand-in for AForge.NET 1.x, namespace AForge.Imaging (the Image helper class), which no package
// registry serves. Only the member the program calls is here: Image.Clone(Bitmap, PixelFormat),
// used by SelectImageCommand to turn a loaded picture into 24 bpp RGB for the filters.
using System.Drawing;
using System.Drawing.Imaging;

namespace AForge.Imaging
{
    /// <summary>
    /// Image helpers of AForge.Imaging.
    /// </summary>
    public static class Image
    {
        /// <summary>
        /// Makes an independent copy of the bitmap in the given pixel format, keeping its size and
        /// resolution.
        /// </summary>
        public static Bitmap Clone(Bitmap source, PixelFormat format)
        {
            Rectangle rect = new Rectangle(0, 0, source.Width, source.Height);
            if ((format & PixelFormat.Indexed) != 0)
            {
                return source.Clone(rect, format);
            }

            Bitmap result = new Bitmap(source.Width, source.Height, format);
            // Mono gives 0 for the resolution of a bitmap made in memory; that one is not copied.
            if (source.HorizontalResolution > 0 && source.VerticalResolution > 0)
            {
                result.SetResolution(source.HorizontalResolution, source.VerticalResolution);
            }
            using (Graphics graphics = Graphics.FromImage(result))
            {
                graphics.DrawImage(source, rect, rect, GraphicsUnit.Pixel);
            }
            return result;
        }
    }
}
