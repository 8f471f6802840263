using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Converts a <see cref="GraphicsDocument"/> into a <see cref="PDFDocument"/>. Each page is
	/// drawn as the document prints it: the page colour, background, eraser region and elements
	/// from the last to the first, and the trial line while the program is not registered. The
	/// text of text fields and table cells is written as PDF text at the places the blocks draw
	/// it; everything else is drawn by the elements themselves into an image of the page at
	/// twice its resolution.
	/// </summary>
	public class DocumentConverter
	{
		#region Variables
		private const float c_imageZoom = 2f;
		private static readonly Regex s_webAddress = new Regex(@"(https?://|www\.)[^\s]+", RegexOptions.IgnoreCase);

		private GraphicsDocument m_document;
		#endregion

		#region Constructors
		public DocumentConverter(GraphicsDocument document)
		{
			m_document = document;
		}
		#endregion

		#region Methods
		public PDFDocument ConvertDocument()
		{
			PDFDocument pdfDocument = new PDFDocument(m_document.PDFProperties);
			float zoom = m_document.LogZoom;
			m_document.SetLogZoomWithoutEventRaising(c_imageZoom);
			try
			{
				for (int i = 0; i < m_document.PageCount; i++)
				{
					convertPage(pdfDocument, (GraphicsPage)m_document.GetPage(i));
				}
			}
			finally
			{
				m_document.SetLogZoomWithoutEventRaising(zoom);
			}
			return pdfDocument;
		}

		/// <summary>
		/// Draws the page into an image, collecting its text blocks, and adds a PDF page of the
		/// same size in inches that shows the image and writes the text over it.
		/// </summary>
		private void convertPage(PDFDocument pdfDocument, GraphicsPage page)
		{
			Size size = page.GetPageSize();
			float resolution = (page.PageResolution > 0) ? page.PageResolution : DocumentBase.Resolution;
			List<KeyValuePair<PointF, TextBlockWithCarriage>> blocks = new List<KeyValuePair<PointF, TextBlockWithCarriage>>();
			byte[] image;
			using (Bitmap bitmap = new Bitmap((int)(size.Width * c_imageZoom), (int)(size.Height * c_imageZoom)))
			{
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					graphics.Clear(Color.White);
					if (page.BackColor.ToArgb() != Color.White.ToArgb())
					{
						using (Brush brush = new SolidBrush(page.BackColor))
						{
							graphics.FillRectangle(brush, 0, 0, bitmap.Width, bitmap.Height);
						}
					}
					drawElement(page.Background, graphics, blocks);
					drawElement(page.EraserRegion, graphics, blocks);
					for (int i = page.ElementsCount - 1; i >= 0; --i)
					{
						drawElement(page.GetElement(i), graphics, blocks);
					}
					if (m_document.DrawDemoText)
					{
						GraphicsDemo.DrawRegLine(graphics, page);
					}
				}
				using (MemoryStream stream = new MemoryStream())
				{
					bitmap.Save(stream, ImageFormat.Png);
					image = stream.ToArray();
				}
			}

			double pointsPerPixel = 72.0 / resolution;
			pdfDocument.AddPage(size.Width * pointsPerPixel, size.Height * pointsPerPixel, delegate(XGraphics graphics)
			{
				graphics.ScaleTransform(pointsPerPixel);
				using (XImage pageImage = XImage.FromStream(new MemoryStream(image)))
				{
					graphics.DrawImage(pageImage, 0, 0, size.Width, size.Height);
				}
				foreach (KeyValuePair<PointF, TextBlockWithCarriage> block in blocks)
				{
					writeText(graphics, pdfDocument, block.Value, block.Key.X, block.Key.Y);
				}
			});
		}

		/// <summary>
		/// Draws an element in its printing state, as PrintCommandBase does. A text block draws
		/// only its box here and a table the boxes of its cells; the blocks are kept for their
		/// text.
		/// </summary>
		private void drawElement(UIElement element, Graphics graphics, List<KeyValuePair<PointF, TextBlockWithCarriage>> blocks)
		{
			if (element == null)
			{
				return;
			}
			PointF location = element.Location;
			TextBlockWithCarriage textBlock = element.Body as TextBlockWithCarriage;
			SingleTable table = element.Body as SingleTable;
			if (textBlock != null)
			{
				drawTextBox(textBlock, graphics, location, blocks);
			}
			else if (table != null)
			{
				for (int row = 0; row < table.Rows; row++)
				{
					for (int column = 0; column < table.Columns; column++)
					{
						PointF cellLocation = table.GetElementLocation(row, column);
						drawTextBox((TextBlockWithCarriage)table.GetElement(row, column), graphics,
							new PointF(location.X + cellLocation.X, location.Y + cellLocation.Y), blocks);
					}
				}
			}
			else if (element.Body is IGraphicsUIElement)
			{
				element.Body.PrintingState = true;
				PrintCommandBase.DrawElement(element, graphics, null);
				element.Body.PrintingState = false;
			}
		}

		/// <summary>
		/// The box of a text block as the block prints it: its fill, and its border when shown.
		/// </summary>
		private void drawTextBox(TextBlockWithCarriage textBlock, Graphics graphics, PointF location,
			List<KeyValuePair<PointF, TextBlockWithCarriage>> blocks)
		{
			blocks.Add(new KeyValuePair<PointF, TextBlockWithCarriage>(location, textBlock));
			Shape box = textBlock.BorderedRect as Shape;
			if (box == null)
			{
				return;
			}
			GraphicsState state = graphics.Save();
			graphics.TranslateTransform(location.X * c_imageZoom, location.Y * c_imageZoom);
			graphics.ScaleTransform(c_imageZoom, c_imageZoom);
			RectangleF rect = new RectangleF(PointF.Empty, textBlock.Size);
			if (box.IsFill)
			{
				using (Brush brush = new SolidBrush(box.FillColor))
				{
					graphics.FillRectangle(brush, rect);
				}
			}
			if (textBlock.ShowBorder && box.IsStroke)
			{
				using (Pen pen = new Pen(box.StrokeColor, box.LineWidth))
				{
					pen.DashStyle = box.DashStyle;
					graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
				}
			}
			graphics.Restore(state);
		}

		/// <summary>
		/// Writes the runs of a text block (page pixels): turned as the block turns them, each
		/// run on the base line GDI+ gives its font, stretched to the width it has on screen, so a
		/// font that PDF output replaces keeps the layout. With Settings.IsURL, web addresses
		/// become links.
		/// </summary>
		private void writeText(XGraphics graphics, PDFDocument pdfDocument, TextBlockWithCarriage textBlock, float left, float top)
		{
			SizeF size = textBlock.Size;
			XGraphicsState state = graphics.Save();
			graphics.TranslateTransform(left, top);
			switch (((textBlock.Angle / 90) % 4 + 4) % 4)
			{
				case 1:
					graphics.TranslateTransform(size.Width, 0);
					graphics.RotateTransform(90);
					break;
				case 2:
					graphics.TranslateTransform(size.Width, size.Height);
					graphics.RotateTransform(180);
					break;
				case 3:
					graphics.TranslateTransform(0, size.Height);
					graphics.RotateTransform(270);
					break;
			}
			foreach (KeyValuePair<RectangleF, TextSubLine> run in textBlock.GetTextRuns())
			{
				string text = run.Value.Content;
				Font font = run.Value.Font;
				if (text.Trim().Length == 0)
				{
					continue;
				}
				float emSize = (font.Unit == GraphicsUnit.Pixel) ? font.Size : font.SizeInPoints * DocumentBase.Resolution / 72f;
				XFont pdfFont = new XFont(font.OriginalFontName ?? font.Name, emSize, (XFontStyleEx)(int)font.Style, pdfDocument.FontOptions);
				float ascent = emSize * font.FontFamily.GetCellAscent(font.Style) / font.FontFamily.GetEmHeight(font.Style);
				double width = graphics.MeasureString(text, pdfFont).Width;
				double stretch = (width > 0 && run.Value.Width > 0) ? run.Value.Width / width : 1;
				XGraphicsState runState = graphics.Save();
				graphics.TranslateTransform(run.Key.X, run.Key.Y + ascent);
				graphics.ScaleTransform(stretch, 1);
				Color color = run.Value.Color;
				graphics.DrawString(text, pdfFont, new XSolidBrush(XColor.FromArgb(color.A, color.R, color.G, color.B)),
					0, 0, XStringFormats.BaseLineLeft);
				if (pdfDocument.Settings.IsURL)
				{
					foreach (Match match in s_webAddress.Matches(text))
					{
						double x = graphics.MeasureString(text.Substring(0, match.Index), pdfFont).Width;
						XRect linkRect = new XRect(x, -ascent, graphics.MeasureString(match.Value, pdfFont).Width, run.Value.Height);
						string address = match.Value.StartsWith("www.", StringComparison.OrdinalIgnoreCase) ? "http://" + match.Value : match.Value;
						graphics.PdfPage.AddWebLink(new PdfRectangle(graphics.Transformer.WorldToDefaultPage(linkRect)), address);
					}
				}
				graphics.Restore(runState);
			}
			graphics.Restore(state);
		}
		#endregion
	}
}
