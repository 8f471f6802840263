/*
 * Adds the trial-mode touches to the UI: a suffix for titles, a fixed answer for whether a
 * registration menu item is needed, and a banner drawn near the top centre of a page. DrawRegLine
 * only forwards to the private drawing routine.
 */
using System.Drawing;
using PDFDocumentComponents;
namespace PDFMaker
{
    public class Demo
    {
        #region public method
        
        public static string AddRegTitleIfNeed(string title)
        {
            // The suffix is always added, with no check first. For example, "Report" becomes
            // "Report Trial".
            title = title + " Trial";
            return title;
        }

        public static bool IsNeedRegisterToolStripMenuItem()
        {
            return false;
        }

        public static void DrawRegLine(System.Drawing.Graphics graphics, GraphicsDocument document)
        {
            drawRegLine(graphics, document);
        }
        #endregion

        #region private method
        static void drawRegLine(Graphics graphics, GraphicsDocument document)
        {
            // Scales 16 by Resolution/72. A Resolution of 144 gives 32, which is then multiplied
            // by LogZoom to get the pixel font size.
            float size = 16 * DocumentBase.Resolution / 72f;
            Font font = new Font("Candara", size * document.LogZoom, System.Drawing.GraphicsUnit.Pixel);
            Brush brush = new SolidBrush(Color.CornflowerBlue);
            int width;
            // In landscape the page height is the horizontal extent, so it is used as the width
            // for centring.
            if (document.Landscape)
            {
                width = document.PageHeight;
            }
            else
            {
                width = document.PageWidth;
            }
            // Uses integer division in unzoomed page units. A width of 595 gives 297 - 152 = 145.
            // Both coordinates are multiplied by LogZoom when drawn.
            PointF origine = new PointF(width / 2 - 152, 10);
            graphics.DrawString("Welcome to Contoso Works software\n     PDF Maker Pro: Trial Mode", font, brush, origine.X * document.LogZoom, origine.Y * document.LogZoom);
            brush.Dispose();
        }
        #endregion
    }
}
