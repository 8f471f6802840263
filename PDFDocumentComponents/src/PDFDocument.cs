using System;
using System.Collections.Generic;
using System.Diagnostics;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace PDFDocumentComponents
{
	/// <summary>
	/// A document converted for PDF output by <see cref="DocumentConverter"/>: its pages, each a
	/// size in points and the drawing that fills it, and the document's PDF properties (document
	/// information, security and viewer preferences, as DocumentPropertiesDialog edits them).
	/// <see cref="SaveToFile"/> writes it with PDFsharp.
	/// </summary>
	public class PDFDocument
	{
		#region Variables
		private PDFSettings m_settings = new PDFSettings();
		private PDFPropertiesStruct m_properties;
		private List<XSize> m_pageSizes = new List<XSize>();
		private List<Action<XGraphics>> m_pageDrawings = new List<Action<XGraphics>>();
		#endregion

		#region Constructors
		static PDFDocument()
		{
			if (GlobalFontSettings.FontResolver == null)
			{
				GlobalFontSettings.FontResolver = new SystemFontResolver();
			}
		}

		public PDFDocument(PDFPropertiesStruct properties)
		{
			m_properties = properties;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Output options applied by <see cref="SaveToFile"/> and by the page drawings.
		/// </summary>
		public PDFSettings Settings
		{
			get
			{
				return m_settings;
			}
			set
			{
				m_settings = value;
			}
		}

		/// <summary>
		/// The font options text is written with: full fonts for FontEmbedStyle 0, else the glyphs
		/// used (PDFsharp always embeds TrueType fonts, so "do not embed" writes the used glyphs).
		/// </summary>
		internal XPdfFontOptions FontOptions
		{
			get
			{
				return new XPdfFontOptions(PdfFontEncoding.Automatic,
					m_settings.FontEmbedStyle == 0 ? PdfFontEmbedding.EmbedCompleteFontFile : PdfFontEmbedding.TryComputeSubset);
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Appends a page of the given size in points; draw fills it when the file is written.
		/// </summary>
		internal void AddPage(double width, double height, Action<XGraphics> draw)
		{
			m_pageSizes.Add(new XSize(width, height));
			m_pageDrawings.Add(draw);
		}

		/// <summary>
		/// Writes the PDF file, replacing a file of that name. The file is opened in the system's
		/// viewer afterwards when launch or Settings.Autolaunch is set.
		/// </summary>
		public void SaveToFile(string fileName, bool launch)
		{
			using (PdfDocument document = new PdfDocument())
			{
				setProperties(document);
				for (int i = 0; i < m_pageSizes.Count; i++)
				{
					PdfPage page = document.AddPage();
					page.Width = XUnit.FromPoint(m_pageSizes[i].Width);
					page.Height = XUnit.FromPoint(m_pageSizes[i].Height);
					using (XGraphics graphics = XGraphics.FromPdfPage(page))
					{
						m_pageDrawings[i](graphics);
					}
				}
				document.Save(fileName);
			}

			if (launch || m_settings.Autolaunch)
			{
				try
				{
					Process.Start(fileName);
				}
				catch (Exception e)
				{
					// No viewer for PDF files: the file is written all the same.
					Log.WriteException(e);
				}
			}
		}

		/// <summary>
		/// Document information (the document's own values first, the settings' for those it
		/// leaves empty), compression, viewer preferences and, when a password is set, encryption
		/// and permissions. The option indexes are those of DocumentPropertiesDialog's lists.
		/// </summary>
		private void setProperties(PdfDocument document)
		{
			document.Info.Title = choose(m_properties.Title, m_settings.Title);
			document.Info.Author = choose(m_properties.Author, m_settings.Author);
			document.Info.Subject = choose(m_properties.Subject, m_settings.Subject);
			document.Info.Keywords = choose(m_properties.Keywords, m_settings.Keywords);
			// Compression index 0 is "None", 1 is "Flate (zip)".
			document.Options.NoCompression = (m_settings.Compression == 0);
			document.Options.CompressContentStreams = (m_settings.Compression != 0);

			document.PageLayout = (PdfPageLayout)m_properties.PageLayout;
			document.PageMode = (PdfPageMode)m_properties.PageMode;
			document.ViewerPreferences.CenterWindow = m_properties.CenterWindow;
			document.ViewerPreferences.FitWindow = m_properties.FitWindow;
			document.ViewerPreferences.HideMenubar = m_properties.HideViewerMenuBar;
			document.ViewerPreferences.HideToolbar = m_properties.HideViewerToolBar;
			document.ViewerPreferences.HideWindowUI = m_properties.HideViewerUI;

			if (String.IsNullOrEmpty(m_properties.UserPassword) && String.IsNullOrEmpty(m_properties.OwnerPassword))
			{
				return;
			}
			PdfSharp.Pdf.Security.PdfSecuritySettings security = document.SecuritySettings;
			if (!String.IsNullOrEmpty(m_properties.UserPassword))
			{
				security.UserPassword = m_properties.UserPassword;
			}
			if (!String.IsNullOrEmpty(m_properties.OwnerPassword))
			{
				security.OwnerPassword = m_properties.OwnerPassword;
			}
			// 0: 40-bit RC4, 1: 128-bit RC4.
			if (m_properties.DocumentEncryption == 1)
			{
				document.SecurityHandler.SetEncryptionToV2With128Bits();
			}
			else
			{
				document.SecurityHandler.SetEncryptionToV1();
			}
			// Changes 0: none, 1: page assembly, 2: form filling, 3: comments and form filling,
			// 4: any but extracting pages.
			int changes = m_properties.ChangingDocument;
			security.PermitAssembleDocument = (changes == 1 || changes == 4);
			security.PermitFormsFill = (changes >= 2);
			security.PermitAnnotations = (changes >= 3);
			security.PermitModifyDocument = (changes == 4);
			// Copying 0: none, 1: for accessibility only (not granted apart from copying), 2: any.
			security.PermitExtractContent = (m_properties.ContentCopying == 2);
			// Printing 0: none, 1: low quality only, 2: any quality.
			security.PermitPrint = (m_properties.Printing >= 1);
			security.PermitFullQualityPrint = (m_properties.Printing == 2);
		}

		private static string choose(string value, string defaultValue)
		{
			return String.IsNullOrEmpty(value) ? (defaultValue ?? String.Empty) : value;
		}
		#endregion
	}
}
