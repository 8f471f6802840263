/*
 * Colour helpers for bitmaps: one averages every pixel's channels, and the other inverts a colour
 * channel by channel.
 */
using System.Drawing;

using PDFDocumentComponents;

namespace PDFMaker
{
    internal class ColorMath
    {
        /// <summary>
        /// Returns the mean red, green and blue over all pixels, ignoring alpha. Integer division
        /// truncates, so two pixels with red 10 and 13 give 23/2 = 11.
        /// </summary>
        public static Color GetDominantColor(Bitmap bitmap)
        {
            long rR=0, rG=0, rB=0;   
            int pixelsCount=0;

            for(int x=0; x<bitmap.Width; x++){
                for(int y=0; y<bitmap.Height; y++){

                    Color pixelColor = bitmap.GetPixel(x, y);
                    
                    rR += pixelColor.R;
                    rG += pixelColor.G;
                    rB += pixelColor.B;

                    pixelsCount += 1;            
                }
            }
            
            rR /= pixelsCount;
            rG /= pixelsCount;
            rB /= pixelsCount;

            return Color.FromArgb((int)rR, (int)rG, (int)rB);
        }

        /// <summary>
        /// Each channel becomes 255 minus itself, and the result is opaque. For example, (200,50,0)
        /// becomes (55,205,255).
        /// </summary>
        public static Color CalculateOppositeColor(Color color)
        {
            return Color.FromArgb(255-color.R, 255-color.G, 255-color.B);
        }
    }
}
