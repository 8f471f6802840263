/*
 * Adds an unregistered marker to titles and draws a two-line trial banner near the top of a page,
 * both only when Registration.IsRegistered is false.
 */
using System.Text;
using System.Drawing;

namespace PDFDocumentComponents
{
	public class GraphicsDemo
	{
		private static string s_welcomeFont = "Candara";
		private static Brush s_brush = new SolidBrush(Color.CornflowerBlue);
		private static string s_helloStr = "Welcome to Bluefield Studio's software";

		public static string AddRegTitleIfNeed(string title)
		{
			if (!Registration.IsRegistered)
			{
				title += " " + PDFDocumentComponents.Properties.Resource.UNREG;
			}

			return title;
		}

		public static void DrawRegLine(Graphics graphics, GraphicsPage graphicsPage)
		{
			if (!Registration.IsRegistered)
			{
				drawRegLine(graphics, graphicsPage);
			}
		}

		private static void drawRegLine(Graphics graphics, GraphicsPage graphicsPage)
		{
			GraphicsDocument graphicsDocument = graphicsPage.Document as GraphicsDocument;

			// Converts 16 points to pixels at the document resolution (at 144 dpi, 16 * 144 / 72 =
			// 32 px), and the font size is then scaled by LogZoom.
			float fontSize = 16 * DocumentBase.Resolution / 72f;
			Font fnt_8pt = new Font(s_welcomeFont,
				fontSize * graphicsDocument.LogZoom, GraphicsUnit.Pixel);

			int PageWidth;

			// In landscape, the page height serves as the width across.
			if (graphicsPage.Landscape)
			{
				PageWidth = graphicsPage.PageHeight;
			}
			else
			{
				PageWidth = graphicsPage.PageWidth;
			}

			// The text starts 152 units left of the page centre, 10 down; both coordinates are
			// multiplied by LogZoom when drawn.
			PointF ptDraw = new PointF(PageWidth / 2 - 152, 10);
			StringBuilder sb = new StringBuilder();
			sb.Append("     ");
			sb.Append(FolderPath.GetApplicationProductName());
			sb.Append(": Trial Mode");

			graphics.DrawString(s_helloStr + "\n" + sb.ToString(),
				fnt_8pt, s_brush, ptDraw.X * graphicsDocument.LogZoom, ptDraw.Y * graphicsDocument.LogZoom);
			// A new font is made on each call and disposed here; the static brush is reused.
			fnt_8pt.Dispose();
		}
	}
}
