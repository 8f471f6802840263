using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Docnet.Core;
using Docnet.Core.Converters;
using Docnet.Core.Exceptions;
using Docnet.Core.Models;
using Docnet.Core.Readers;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Reads a PDF file (with pdfium, through Docnet.Core) and makes a <see cref="GraphicsDocument"/>
	/// of it: every PDF page becomes a page whose frozen background is the PDF page rendered
	/// at the document's resolution.
	/// </summary>
	public class PDFConverter
	{
		#region Variables
		/// <summary>
		/// pdfium's error code for a missing or wrong password.
		/// </summary>
		private const uint c_passwordError = 4;

		private string m_fileName;
		private string m_password;
		private bool m_wasWrongPassword;
		private string m_log = String.Empty;
		#endregion

		#region Constructors
		public PDFConverter()
		{
		}
		#endregion

		#region Properties
		/// <summary>
		/// True when the last <see cref="Open"/> failed because the file is encrypted and the
		/// password was missing or wrong.
		/// </summary>
		public bool WasWrongPassword
		{
			get
			{
				return m_wasWrongPassword;
			}
		}

		/// <summary>
		/// Why the last <see cref="Open"/> failed; empty after a success.
		/// </summary>
		public string Log
		{
			get
			{
				return m_log;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Opens the file with the password (empty for none) and keeps both for
		/// <see cref="CreateDocument"/>. Returns false, with <see cref="Log"/> and
		/// <see cref="WasWrongPassword"/> set, when the file can't be read.
		/// </summary>
		public bool Open(string fileName, string password)
		{
			m_wasWrongPassword = false;
			m_log = String.Empty;
			try
			{
				using (IDocReader reader = DocLib.Instance.GetDocReader(fileName, password, new PageDimensions(1.0)))
				{
					reader.GetPageCount();
				}
				m_fileName = fileName;
				m_password = password;
				return true;
			}
			catch (DocnetLoadDocumentException e)
			{
				m_wasWrongPassword = (e.ErrorCode == c_passwordError);
				m_log = e.Message;
			}
			catch (Exception e)
			{
				// Also pdfium itself missing on this machine (DllNotFoundException).
				m_log = e.Message;
				PDFDocumentComponents.Log.WriteException(e);
			}
			return false;
		}

		/// <summary>
		/// A new document of the opened file, its pages rendered at dpi dots per inch and laid
		/// as they lie: a page wider than high becomes a landscape page.
		/// </summary>
		public GraphicsDocument CreateDocument(int dpi)
		{
			GraphicsDocument document = new GraphicsDocument();
			using (IDocReader reader = DocLib.Instance.GetDocReader(m_fileName, m_password, new PageDimensions(dpi / 72.0)))
			{
				for (int i = 0; i < reader.GetPageCount(); i++)
				{
					using (IPageReader pageReader = reader.GetPageReader(i))
					{
						int width = pageReader.GetPageWidth();
						int height = pageReader.GetPageHeight();
						bool landscape = width > height;
						int portraitWidth = Math.Min(width, height);
						int portraitHeight = Math.Max(width, height);
						if (i == 0)
						{
							document.SetDocumentSize(dpi, portraitWidth, portraitHeight, landscape);
						}
						PageBase page = document.CreatePage(dpi, portraitWidth, portraitHeight, landscape);

						GraphicsImage image = new GraphicsImage(createBitmap(pageReader, width, height, dpi));
						image.Size = page.GetPageSize();
						image.IsFreezed = true;
						image.Changeless = true;
						page.Background = new UIElement(image, new PointF(0F, 0F));
						document.AddPage((GraphicsPage)page);
					}
				}
			}
			return document;
		}

		/// <summary>
		/// The page rendered with its annotations (form fields) on white.
		/// </summary>
		private static Bitmap createBitmap(IPageReader pageReader, int width, int height, int dpi)
		{
			byte[] pixels = pageReader.GetImage(new NaiveTransparencyRemover(), RenderFlags.RenderAnnotations);
			Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
			BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
			for (int row = 0; row < height; row++)
			{
				Marshal.Copy(pixels, row * width * 4, data.Scan0 + row * data.Stride, width * 4);
			}
			bitmap.UnlockBits(data);
			bitmap.SetResolution(dpi, dpi);
			return bitmap;
		}
		#endregion
	}
}
