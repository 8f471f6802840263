/*
 * Holds the print settings and the single PrintDocument used by print commands, and draws document
 * pages onto a Graphics. The constructor wires the PrintDocument's BeginPrint, QueryPageSettings
 * and PrintPage events. During a job these read CurrentPage, which the caller sets to the first
 * page index before Print, and OnPrintPage draws that page and advances it until ToPage. The
 * static PrintPage paints a page's back color, background, eraser region and elements, either
 * straight onto the target or into a bitmap. That bitmap is then drawn onto the target or returned
 * for export.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Printing;

namespace PDFDocumentComponents
{
	public abstract class PrintCommandBase : Command
	{
		/// <summary>
		/// Zero-based index of the page the event handlers work on; it is shared by all three
		/// handlers during a job.
		/// </summary>
		private int m_currentPage = 0;
		/// <summary>
		/// Created once per command and reused for every job, so the handlers are attached only
		/// once.
		/// </summary>
		private PrintDocument m_printDocument = new PrintDocument();
		private bool m_printBackground = true;
		private bool m_printAsImage;
		private int m_printOffsetLeft;
		private int m_printOffsetTop;
		protected bool m_isDisplay;

		public PrintCommandBase()
		{
			m_printDocument.PrintPage += new PrintPageEventHandler(OnPrintPage);
			m_printDocument.QueryPageSettings += new QueryPageSettingsEventHandler(OnQueryPageSettings);
			m_printDocument.BeginPrint += new PrintEventHandler(OnBeginPrint);
		}

		/// <summary>
		/// Reads the page at CurrentPage, so CurrentPage must already point at the first page to
		/// print when Print is called.
		/// </summary>
		private void OnBeginPrint(object sender, PrintEventArgs e)
		{
			// Mono prints the whole job on the paper of DefaultPageSettings and takes no paper from
			// OnQueryPageSettings, so the job gets the paper of its first page.
			GraphicsPage page = Document.GetPage(m_currentPage) as GraphicsPage;
			m_printDocument.DefaultPageSettings.Landscape = page.PageSettings.Landscape;
			m_printDocument.DefaultPageSettings.PaperSize = page.PageSettings.PaperSize;
		}

		/// <summary>
		/// Raised before each PrintPage: the page at CurrentPage, not yet advanced by OnPrintPage,
		/// supplies orientation and paper, so each page can print on its own size.
		/// </summary>
		private void OnQueryPageSettings(object sender, QueryPageSettingsEventArgs e)
		{
			GraphicsPage page = Document.GetPage(m_currentPage) as GraphicsPage;
			PageSettings pageSettings = PrintDocument.PrinterSettings.DefaultPageSettings;
			pageSettings.Landscape = page.PageSettings.Landscape;
			pageSettings.PaperSize = page.PageSettings.PaperSize;
			e.PageSettings = pageSettings;
		}

		public GraphicsDocument Document
		{
			get
			{
				return m_docPresenter.Document;
			}
		}

		public PrintDocument PrintDocument
		{
			get
			{
				return m_printDocument;
			}
		}

		public int CurrentPage
		{
			get
			{
				return m_currentPage;
			}
			set
			{
				m_currentPage = value;
			}
		}

		public bool PrintBackground
		{
			get
			{
				return m_printBackground;
			}
			set
			{
				m_printBackground = value;
			}
		}

		public bool PrintAsImage
		{
			get
			{
				return m_printAsImage;
			}
			set
			{
				m_printAsImage = value;
			}
		}

		public int PrintOffsetLeft
		{
			get
			{
				return m_printOffsetLeft;
			}
			set
			{
				m_printOffsetLeft = value;
			}
		}

		public int PrintOffsetTop
		{
			get
			{
				return m_printOffsetTop;
			}
			set
			{
				m_printOffsetTop = value;
			}
		}

		/// <summary>
		/// Enabled only when a presenter exists and its document exists and has at least one page.
		/// </summary>
		protected override void checkEnableState()
		{
			Enabled = !(m_docPresenter == null || m_docPresenter.Document == null ||
				m_docPresenter.Document.PageCount == 0);
		}

		/// <summary>
		/// Draws the page at CurrentPage at zoom 1. The document's zoom is put back afterwards
		/// without raising events, so the view does not react to printing. The demo line is
		/// requested unless the printer's name equals the application product name.
		/// </summary>
		private void OnPrintPage(object sender, PrintPageEventArgs e)
		{
			GraphicsDocument doc = m_docPresenter.Document;
			
			IPage page = doc.GetPage(m_currentPage);
			
			float prevDocLogZoom = Document.LogZoom;
			float printerResolution = m_printDocument.PrinterSettings.DefaultPageSettings.PrinterResolution.X;
			// A preset quality level reports a negative X, so the device DPI is used instead.
			if (printerResolution <= 0) printerResolution = e.Graphics.DpiX;
			
			Document.SetLogZoomWithoutEventRaising(1f);
			bool drawDemoText = m_printDocument.PrinterSettings.PrinterName != FolderPath.GetApplicationProductName();
			PrintPage(Document, m_currentPage, e.Graphics, PrintAsImage,
				PrintBackground, PrintOffsetLeft, PrintOffsetTop, drawDemoText, printerResolution, false, null);
			Document.SetLogZoomWithoutEventRaising(prevDocLogZoom);

			// Compared before the increment: with ToPage 5 the job ends after the page at index 4.
			e.HasMorePages = m_currentPage < m_printDocument.PrinterSettings.ToPage - 1;
			m_currentPage++;
		}

		/// <summary>
		/// With printAsImage, a bitmap of the page size is created with printerResolution as its
		/// DPI, and everything is drawn into it. The bitmap is then drawn onto graphicsInit, or
		/// returned when isExport is true; the caller then owns it. Otherwise drawing goes straight
		/// to graphicsInit and null is returned, as it is when no bitmap can be created.
		/// </summary>
		public static Bitmap PrintPage(GraphicsDocument document, int page, Graphics graphicsInit, bool printAsImage, bool printBackground,
			int printOffsetLeft, int printOffsetTop, bool drawDemoText, float printerResolution, bool isExport, string fileName)
		{
			GraphicsPage gpage = document.GetPage(page) as GraphicsPage;
			Graphics beforePrintingGraphics = null;

			RectangleF pageSize = new RectangleF(PointF.Empty, gpage.GetPageSize());

			Bitmap bmp = null;
			Graphics graphics = null;
			
			if (printAsImage)
			{
				bmp = UIutility.CreateBitmap((int)pageSize.Width, (int)pageSize.Height);
				
				if (bmp == null)
				{
					return null;
				}

				bmp.SetResolution(printerResolution, printerResolution);

				graphics = Graphics.FromImage(bmp);
			}
			else
			{
				graphics = graphicsInit;
			}

			// On paper white is skipped, since the paper is already white; a page bitmap starts
			// transparent, so it is always filled.
			if (printAsImage || gpage.BackColor.ToArgb() != Color.White.ToArgb())
			{
				graphics.FillRectangle(new SolidBrush(gpage.BackColor), pageSize);
			}

			// Errors while drawing the background are shown in a message box and logged, and the
			// rest of the page is still drawn; an ArgumentException also reports its parameter
			// name.
			if (printBackground && gpage.Background != null)
			{
				try
				{
					UIElement backgroundUIElement = gpage.Background;
					DrawElement(backgroundUIElement, graphics, beforePrintingGraphics);
				}
				catch (Exception e)
				{
					if (e is ArgumentException)
					{
						ArgumentException ae = e as ArgumentException;
						StringBuilder errorDescription = new StringBuilder();
						errorDescription.AppendLine(ae.Message);
						errorDescription.AppendLine(ae.ParamName);
						System.Windows.Forms.MessageBox.Show(errorDescription.ToString(), PDFDocumentComponents.Properties.Resource.ERROR, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
						Exception fe = new Exception(errorDescription.ToString());
						Log.WriteException(fe);
					}
					else
					{
						System.Windows.Forms.MessageBox.Show(e.Message, PDFDocumentComponents.Properties.Resource.ERROR, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
						Log.WriteException(e);
					}
				}
			}

			// Drawn only together with the background and, unlike the background, outside any
			// catch, so an exception here leaves PrintPage.
			if (printBackground && gpage.EraserRegion != null)
			{
				UIElement backgroundUIElement = gpage.EraserRegion;
				DrawElement(backgroundUIElement, graphics, beforePrintingGraphics);
			}

			// Elements are drawn from the last index to the first, so the element at index 0 ends
			// on top. Body types not tested below are not drawn.
			for (int i = gpage.ElementsCount - 1; i >= 0; --i)
			{
				UIElement element = gpage.GetElement(i);

				if (element.Body is GraphicsImage)
				{
					DrawElement(element, graphics, beforePrintingGraphics);
				}

				// Text blocks are drawn directly so that an edit block can be shifted by the print
				// offsets when the background is off. An offset of 10,5 moves an edit block at
				// 100,50 to 110,55. The block's own Graphics is swapped for the target and
				// restored afterwards.
				if (element.Body is TextBlockWithCarriage)
				{
					TextBlockWithCarriage textBlock = element.Body as TextBlockWithCarriage;
					beforePrintingGraphics = textBlock.Graphics;
					textBlock.Graphics = graphics;

					float left = element.Location.X;
					float top = element.Location.Y;

					if (!printBackground && textBlock.IsEditBlock)
					{
						left += printOffsetLeft;
						top += printOffsetTop;
					}

					// PrintingState is on only around the draw call, here and for tables, check
					// boxes and radio buttons.
					textBlock.PrintingState = true;
					textBlock.Draw(left, top, false);
					textBlock.PrintingState = false;

					textBlock.Graphics = beforePrintingGraphics;
				}

				if (element.Body is SingleTable)
				{
					SingleTable table = element.Body as SingleTable;

					table.PrintingState = true;
					DrawElement(element, graphics, beforePrintingGraphics);
					table.PrintingState = false;
				}

				if (element.Body is GraphicsRectangle)
				{
					DrawElement(element, graphics, beforePrintingGraphics);
				}

				if (element.Body is GraphicsEllipse)
				{
					DrawElement(element, graphics, beforePrintingGraphics);
				}

				if (element.Body is GraphicsCheckBox)
				{
					GraphicsCheckBox checkBox = element.Body as GraphicsCheckBox;
					checkBox.PrintingState = true;
					DrawElement(element, graphics, beforePrintingGraphics);
					checkBox.PrintingState = false;
				}

				if (element.Body is GraphicsRadioButton)
				{
					GraphicsRadioButton radioButton = element.Body as GraphicsRadioButton;
					radioButton.PrintingState = true;
					DrawElement(element, graphics, beforePrintingGraphics);
					radioButton.PrintingState = false;
				}

				if (element.Body is GraphicsBrace)
				{
					DrawElement(element, graphics, beforePrintingGraphics);
				}

				if (element.Body is GraphicsLine)
				{
					DrawElement(element, graphics, beforePrintingGraphics);
				}

				if (element.Body is GraphicsArrow)
				{
					DrawElement(element, graphics, beforePrintingGraphics);
				}

				if (element.Body is GraphicsPolygon)
				{
					DrawElement(element, graphics, beforePrintingGraphics);
				}

				if (element.Body is GraphicsSizeArrow)
				{
					DrawElement(element, graphics, beforePrintingGraphics);
				}

				if (element.Body is GraphicsFreehandLine)
				{
					DrawElement(element, graphics, beforePrintingGraphics);
				}
			}

			// The demo line needs both the caller's flag and the document's own DrawDemoText.
			if (drawDemoText && document.DrawDemoText)
			{
				GraphicsDemo.DrawRegLine(graphics, gpage);
			}
			
			if (printAsImage)
			{
				if (isExport)
				{
					graphics.DrawImage(bmp, pageSize);
					graphics.Dispose();
					return bmp;
				}
				else
				{
					graphicsInit.DrawImage(bmp, pageSize);
					graphics.Dispose();
				}
			}
			return null;
		}

		/// <summary>
		/// Swaps the body's Graphics for the target, draws the body at the element's location and
		/// restores the previous Graphics. The body must implement IGraphicsUIElement.
		/// </summary>
		public static void DrawElement(UIElement graphicsElement, Graphics graphics, Graphics beforePrintingGraphics)
		{
			IGraphicsUIElement bodyElement = graphicsElement.Body as IGraphicsUIElement;
			beforePrintingGraphics = bodyElement.Graphics;
			bodyElement.Graphics = graphics;
			bodyElement.Draw(graphicsElement.Location.X, graphicsElement.Location.Y, false);
			bodyElement.Graphics = beforePrintingGraphics;
		}

		/// <summary>
		/// Same swap, draw and restore as DrawElement, but for GraphicsImage bodies only and
		/// through their DrawPrint method.
		/// </summary>
		public static void PrintElement(UIElement graphicsElement, Graphics graphics, Graphics beforePrintingGraphics)
		{
			GraphicsImage imageElement = graphicsElement.Body as GraphicsImage;
			beforePrintingGraphics = imageElement.Graphics;
			imageElement.Graphics = graphics;
			imageElement.DrawPrint(graphicsElement.Location.X, graphicsElement.Location.Y, false);
			imageElement.Graphics = beforePrintingGraphics;
		}
	}
}
