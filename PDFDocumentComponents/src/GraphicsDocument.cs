using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace PDFDocumentComponents
{
	/// <summary>
	/// The document the program edits: GraphicsPages, the view settings (zoom, grid, field
	/// highlighting), the document and PDF properties, the queries over form fields and the
	/// native file, which is XML with the root element GraphicsDocument (.pdt, .cfp, .fdc, .xml).
	/// </summary>
	public class GraphicsDocument : DocumentBase, IXmlSerializable
	{
		#region Variables
		private Grid m_grid;
		private bool m_drawGrid;
		private bool m_snapGrid;
		private int m_gridStepHorizontal = 10;
		private int m_gridStepVertical = 10;
		private int m_gridWidth = 1;
		private bool m_highlightFields;
		private DocState m_docState = DocState.Read;
		private PDFPropertiesStruct m_pdfProperties;
		private int m_printOffsetLeft;
		private int m_printOffsetTop;
		private string m_fileName;
		private string m_tempFileName;
		private Guid m_guid = Guid.NewGuid();
		private bool m_active;

		// The size new pages get when none is given: the portrait size in pixels.
		private int m_resolution = Resolution;
		private int m_width;
		private int m_height;

		private static XmlSerializer s_serializer;
		#endregion

		#region Events
		public event EventHandler FileNameChanged;

		public event EventHandler LogZoomChanged;
		#endregion

		#region Constructors
		/// <summary>
		/// A document without pages.
		/// </summary>
		public GraphicsDocument()
		{
			m_grid = new Grid(this);
			SetDocumentSize(Resolution, 0, 0, false);
		}

		/// <summary>
		/// A document with one page of the given resolution and portrait size in pixels; a width
		/// or height of 0 gives the default paper (Letter).
		/// </summary>
		public GraphicsDocument(int dpi, int width, int height, bool landscape)
			: this()
		{
			SetDocumentSize(dpi, width, height, landscape);
			AddPage((GraphicsPage)CreatePage(dpi, 0, 0, landscape));
		}
		#endregion

		#region View properties
		public override float LogZoom
		{
			get
			{
				return base.LogZoom;
			}
			set
			{
				base.LogZoom = value;
				if (LogZoomChanged != null)
				{
					LogZoomChanged(this, EventArgs.Empty);
				}
			}
		}

		public void SetLogZoomWithoutEventRaising(float logZoom)
		{
			m_logZoom = logZoom;
		}

		public Grid Grid
		{
			get
			{
				return m_grid;
			}
		}

		public bool DrawGrid
		{
			get
			{
				return m_drawGrid;
			}
			set
			{
				m_drawGrid = value;
			}
		}

		public bool SnapGrid
		{
			get
			{
				return m_snapGrid;
			}
			set
			{
				m_snapGrid = value;
			}
		}

		/// <summary>
		/// The horizontal distance of the grid lines in unscaled pixels.
		/// </summary>
		public int GridStepHorizontal
		{
			get
			{
				return m_gridStepHorizontal;
			}
			set
			{
				m_gridStepHorizontal = value;
			}
		}

		/// <summary>
		/// The vertical distance of the grid lines in unscaled pixels.
		/// </summary>
		public int GridStepVertical
		{
			get
			{
				return m_gridStepVertical;
			}
			set
			{
				m_gridStepVertical = value;
			}
		}

		/// <summary>
		/// The width of the grid lines in pixels.
		/// </summary>
		public int GridWidth
		{
			get
			{
				return m_gridWidth;
			}
			set
			{
				m_gridWidth = value;
			}
		}

		public bool HighlightFields
		{
			get
			{
				return m_highlightFields;
			}
			set
			{
				m_highlightFields = value;
			}
		}

		/// <summary>
		/// True while the program is not registered: the pages then show the trial line.
		/// </summary>
		public bool DrawDemoText
		{
			get
			{
				return !Registration.IsRegistered;
			}
		}

		/// <summary>
		/// Read when idle; Write while saving, Print while printing.
		/// </summary>
		public DocState DocState
		{
			get
			{
				return m_docState;
			}
			set
			{
				m_docState = value;
			}
		}
		#endregion

		#region Document properties
		/// <summary>
		/// The metadata, security and viewer settings of the PDF output; Title and the security
		/// properties below read and write the same values.
		/// </summary>
		public PDFPropertiesStruct PDFProperties
		{
			get
			{
				return m_pdfProperties;
			}
			set
			{
				m_pdfProperties = value;
			}
		}

		public string Title
		{
			get
			{
				return m_pdfProperties.Title;
			}
			set
			{
				m_pdfProperties.Title = value;
			}
		}

		public string UserPassword
		{
			get
			{
				return m_pdfProperties.UserPassword;
			}
			set
			{
				m_pdfProperties.UserPassword = value;
			}
		}

		public string OwnerPassword
		{
			get
			{
				return m_pdfProperties.OwnerPassword;
			}
			set
			{
				m_pdfProperties.OwnerPassword = value;
			}
		}

		public int DocumentEncryption
		{
			get
			{
				return m_pdfProperties.DocumentEncryption;
			}
			set
			{
				m_pdfProperties.DocumentEncryption = value;
			}
		}

		public int ChangingDocument
		{
			get
			{
				return m_pdfProperties.ChangingDocument;
			}
			set
			{
				m_pdfProperties.ChangingDocument = value;
			}
		}

		public int ContentCopying
		{
			get
			{
				return m_pdfProperties.ContentCopying;
			}
			set
			{
				m_pdfProperties.ContentCopying = value;
			}
		}

		public int Printing
		{
			get
			{
				return m_pdfProperties.Printing;
			}
			set
			{
				m_pdfProperties.Printing = value;
			}
		}

		/// <summary>
		/// The horizontal print offset in pixels.
		/// </summary>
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

		/// <summary>
		/// The vertical print offset in pixels.
		/// </summary>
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
		/// The file the document was opened from or saved to; empty for a new document.
		/// </summary>
		public string FileName
		{
			get
			{
				return m_fileName;
			}
			set
			{
				m_fileName = value;
				if (FileNameChanged != null)
				{
					FileNameChanged(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// The name a new document shows until it is saved.
		/// </summary>
		public string TempFileName
		{
			get
			{
				return m_tempFileName;
			}
			set
			{
				m_tempFileName = value;
			}
		}

		public Guid GUID
		{
			get
			{
				return m_guid;
			}
			set
			{
				m_guid = value;
			}
		}

		/// <summary>
		/// True for the document of the selected tab.
		/// </summary>
		public bool Active
		{
			get
			{
				return m_active;
			}
			set
			{
				m_active = value;
			}
		}
		#endregion

		#region Pages
		/// <summary>
		/// A new page (not yet in the document) of a known paper kind; any other kind gives the
		/// document size.
		/// </summary>
		public PageBase CreatePage(int dpi, PaperKind kind, bool landscape)
		{
			GraphicsPage page = new GraphicsPage(dpi, m_width * dpi / m_resolution, m_height * dpi / m_resolution, landscape);
			if (IsKnownPaperKind(kind))
			{
				page.SetPaperKind(kind, landscape);
			}
			page.Document = this;
			return page;
		}

		/// <summary>
		/// A new page (not yet in the document) of a portrait size in pixels; a width or height of
		/// 0 gives the document size.
		/// </summary>
		public PageBase CreatePage(int dpi, int width, int height, bool landscape)
		{
			if (width == 0 || height == 0)
			{
				return CreatePage(dpi, PaperKind.Custom, landscape);
			}
			GraphicsPage page = new GraphicsPage(dpi, width, height, landscape);
			page.Document = this;
			return page;
		}

		/// <summary>
		/// Appends a new page of a portrait size in pixels.
		/// </summary>
		public void NewPage(int dpi, int width, int height, bool landscape)
		{
			AddPage((GraphicsPage)CreatePage(dpi, width, height, landscape));
		}

		/// <summary>
		/// Appends a page.
		/// </summary>
		public void AddPage(GraphicsPage page)
		{
			InsertPage(PageCount, page);
		}

		/// <summary>
		/// Sets the size of new pages and of all pages: the portrait size in pixels; a width or
		/// height of 0 gives Letter.
		/// </summary>
		public void SetDocumentSize(int dpi, int width, int height, bool landscape)
		{
			if (width == 0 || height == 0)
			{
				System.Drawing.Size size = GetSizeFromPaperSize(GetPaperSize(PaperKind.Letter), dpi);
				width = size.Width;
				height = size.Height;
			}
			m_resolution = dpi;
			m_width = width;
			m_height = height;
			for (int i = 0; i < PageCount; i++)
			{
				GetPage(i).SetPageSize(dpi, width, height, landscape);
			}
		}

		/// <summary>
		/// The paper kind of a printer's paper name ("Letter", "A4", "B5 (JIS)" ...); Custom when
		/// the name is unknown.
		/// </summary>
		public PaperKind GetPaperKindFromPaperName(string paperName)
		{
			string name = (paperName ?? string.Empty).Split(' ', '(')[0];
			PaperKind kind;
			if (Enum.TryParse(name, true, out kind) && IsKnownPaperKind(kind))
			{
				return kind;
			}
			return PaperKind.Custom;
		}

		/// <summary>
		/// The paper and orientation of every page; new objects on each get. The set applies the
		/// entries to the pages by index.
		/// </summary>
		public List<PageProperties> PagePropertiesList
		{
			get
			{
				List<PageProperties> list = new List<PageProperties>(PageCount);
				for (int i = 0; i < PageCount; i++)
				{
					PageBase page = GetPage(i);
					PageProperties properties = new PageProperties();
					properties.Name = Properties.Resource.PAGE + " " + (i + 1).ToString();
					properties.PaperKind = page.PaperKind;
					properties.PaperSize = page.GetPaperSize();
					properties.Landscape = page.Landscape;
					list.Add(properties);
				}
				return list;
			}
			set
			{
				for (int i = 0; i < value.Count && i < PageCount; i++)
				{
					GetPage(i).SetPaperSize(value[i].PaperSize, value[i].PaperKind, value[i].Landscape);
				}
			}
		}
		#endregion

		#region Form fields
		/// <summary>
		/// The text fields (edit blocks, table cells included) of all pages.
		/// </summary>
		private List<TextBlockWithCarriage> getTextFields()
		{
			List<TextBlockWithCarriage> fields = new List<TextBlockWithCarriage>();
			foreach (UIElementBase body in getAllBodies())
			{
				TextBlockWithCarriage block = body as TextBlockWithCarriage;
				if (block != null && block.IsEditBlock)
				{
					fields.Add(block);
				}
			}
			return fields;
		}

		/// <summary>
		/// The text of the first of the text fields with that name, or null; what formulas read.
		/// </summary>
		private static string getFieldText(List<TextBlockWithCarriage> textFields, string name)
		{
			TextBlockWithCarriage field = textFields.Find(block => block.Name == name);
			return field == null ? null : field.Text;
		}

		/// <summary>
		/// False when a text field that is required for filling is empty.
		/// </summary>
		public bool IsAllRequiredFieldsFilled()
		{
			return !getTextFields().Exists(block => block.RequiredForFilling && string.IsNullOrEmpty(block.Text));
		}

		/// <summary>
		/// False when a text field is turned or stepped, which PDF form fields can't show.
		/// </summary>
		public bool IsAllFieldsPropertiesSupportedInPDF()
		{
			return !getTextFields().Exists(block => block.Angle != 0 || block.Stepped);
		}

		/// <summary>
		/// The names of the text fields, each once.
		/// </summary>
		public List<string> GetAllTextFieldsName()
		{
			List<string> names = new List<string>();
			foreach (TextBlockWithCarriage block in getTextFields())
			{
				if (!names.Contains(block.Name))
				{
					names.Add(block.Name);
				}
			}
			return names;
		}

		/// <summary>
		/// True when a page background or an image element is a metafile.
		/// </summary>
		public bool ContainsEMF()
		{
			for (int i = 0; i < PageCount; i++)
			{
				PageBase page = GetPage(i);
				GraphicsImage background = page.Background == null ? null : page.Background.Body as GraphicsImage;
				if (background != null && background.IsMetafile)
				{
					return true;
				}
			}
			foreach (UIElementBase body in getAllBodies())
			{
				GraphicsImage image = body as GraphicsImage;
				if (image != null && image.IsMetafile)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Computes again the text fields that hold formulas, from the fields they name, until
		/// nothing changes (formulas may read other formulas), at most once per field.
		/// </summary>
		public void UpdateAllFormulaTextFieldsIfNeed()
		{
			// The fields are gathered once; the formulas change their texts, not the fields.
			List<TextBlockWithCarriage> textFields = getTextFields();
			Func<string, string> getText = name => getFieldText(textFields, name);
			List<TextBlockWithCarriage> fields = textFields.FindAll(block => block.Format.ContainsFormula);
			bool changed = true;
			for (int pass = 0; changed && pass <= fields.Count; pass++)
			{
				changed = false;
				foreach (TextBlockWithCarriage field in fields)
				{
					changed |= field.UpdateFormulaValue(getText);
				}
			}
		}

		/// <summary>
		/// Computes again the formula fields after a change of the given field.
		/// </summary>
		public void UpdateFormulaTextFieldsIfNeed(TextBlockWithCarriage textBlock)
		{
			UpdateAllFormulaTextFieldsIfNeed();
		}

		/// <summary>
		/// Text fields of the same name are one field shown in several places: each gets the text
		/// of the first of its name.
		/// </summary>
		public void SetIsMirrorTextFieldForTextFieldsIfNeed()
		{
			// The fields are gathered once; mirroring changes their texts, not the fields.
			List<TextBlockWithCarriage> textFields = getTextFields();
			foreach (TextBlockWithCarriage field in textFields)
			{
				setMirrorText(textFields, field);
			}
		}

		/// <summary>
		/// Gives the text field the text of the first text field of its name, when that is
		/// another field.
		/// </summary>
		public void SetIsMirrorTextFieldForTextFieldsIfNeed(TextBlockWithCarriage textBlock)
		{
			setMirrorText(getTextFields(), textBlock);
		}

		private static void setMirrorText(List<TextBlockWithCarriage> textFields, TextBlockWithCarriage textBlock)
		{
			TextBlockWithCarriage first = textFields.Find(block => block.Name == textBlock.Name);
			if (textBlock.IsEditBlock && first != null && first != textBlock && first.Text != textBlock.Text)
			{
				textBlock.SetText(first.Text);
			}
		}
		#endregion

		#region File
		private static XmlSerializer Serializer
		{
			get
			{
				if (s_serializer == null)
				{
					s_serializer = new XmlSerializer(typeof(GraphicsDocument));
				}
				return s_serializer;
			}
		}

		/// <summary>
		/// Writes the document in the native format and takes the file name; false when the file
		/// can't be written.
		/// </summary>
		public bool SaveToFile(string fileName)
		{
			try
			{
				using (XmlWriter writer = XmlWriter.Create(fileName))
				{
					Serializer.Serialize(writer, this);
				}
			}
			catch (Exception ex)
			{
				Log.WriteException(ex);
				return false;
			}
			FileName = fileName;
			return true;
		}

		/// <summary>
		/// Reads a document in the native format; null when the file is not one (say, a legacy
		/// .pdt) or can't be read.
		/// </summary>
		public static GraphicsDocument OpenFromFile(string fileName)
		{
			GraphicsDocument document;
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.IgnoreWhitespace = true;
			try
			{
				using (XmlReader reader = XmlReader.Create(fileName, settings))
				{
					if (reader.MoveToContent() != XmlNodeType.Element || reader.LocalName != typeof(GraphicsDocument).Name)
					{
						return null;
					}
					document = (GraphicsDocument)Serializer.Deserialize(reader);
				}
			}
			catch (XmlException)
			{
				return null;
			}
			catch (InvalidOperationException ex)
			{
				Log.WriteException(ex);
				return null;
			}
			document.FileName = fileName;
			return document;
		}
		#endregion

		#region IXmlSerializable Members
		public XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// Writes the version and resolution, the document and PDF properties and the pages. The
		/// caller writes the GraphicsDocument element around it.
		/// </summary>
		public void WriteXml(XmlWriter writer)
		{
			writer.WriteElementString("Version", Version.ToString());
			writer.WriteElementString("Resolution", Resolution.ToString());
			writer.WriteElementString("PrintOffsetLeft", m_printOffsetLeft.ToString());
			writer.WriteElementString("PrintOffsetTop", m_printOffsetTop.ToString());
			writer.WriteStartElement("PDFProperties");
			writer.WriteElementString("Title", m_pdfProperties.Title ?? string.Empty);
			writer.WriteElementString("Author", m_pdfProperties.Author ?? string.Empty);
			writer.WriteElementString("Subject", m_pdfProperties.Subject ?? string.Empty);
			writer.WriteElementString("Keywords", m_pdfProperties.Keywords ?? string.Empty);
			writer.WriteElementString("UserPassword", m_pdfProperties.UserPassword ?? string.Empty);
			writer.WriteElementString("OwnerPassword", m_pdfProperties.OwnerPassword ?? string.Empty);
			int[] values = new int[] { m_pdfProperties.DocumentEncryption, m_pdfProperties.ChangingDocument,
				m_pdfProperties.ContentCopying, m_pdfProperties.Printing, m_pdfProperties.PageLayout, m_pdfProperties.PageMode };
			bool[] flags = new bool[] { m_pdfProperties.CenterWindow, m_pdfProperties.FitWindow,
				m_pdfProperties.HideViewerMenuBar, m_pdfProperties.HideViewerToolBar, m_pdfProperties.HideViewerUI };
			for (int i = 0; i < s_pdfIntNames.Length; i++)
			{
				writer.WriteElementString(s_pdfIntNames[i], values[i].ToString());
			}
			for (int i = 0; i < s_pdfFlagNames.Length; i++)
			{
				writer.WriteElementString(s_pdfFlagNames[i], flags[i] ? "1" : "0");
			}
			writer.WriteEndElement();
			writer.WriteElementString("PagesCount", PageCount.ToString());
			writer.WriteStartElement("Pages");
			for (int i = 0; i < PageCount; i++)
			{
				writer.WriteStartElement(typeof(GraphicsPage).Name);
				((GraphicsPage)GetPage(i)).WriteXml(writer);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		private static readonly string[] s_pdfIntNames = new string[] { "DocumentEncryption", "ChangingDocument",
			"ContentCopying", "Printing", "PageLayout", "PageMode" };
		private static readonly string[] s_pdfFlagNames = new string[] { "CenterWindow", "FitWindow",
			"HideViewerMenuBar", "HideViewerToolBar", "HideViewerUI" };

		/// <summary>
		/// Reads the GraphicsDocument element written by WriteXml, its start and end tags
		/// included. While reading, DocumentBase.CurrentVersion is the version of the file and
		/// ResolutionFactor turns its pixels into pixels of this resolution.
		/// </summary>
		public void ReadXml(XmlReader reader)
		{
			reader.ReadStartElement(typeof(GraphicsDocument).Name);
			try
			{
				CurrentVersion = readElement(reader, "Version").ReadElementContentAsInt();
				SetReadResolution(readElement(reader, "Resolution").ReadElementContentAsInt());
				m_printOffsetLeft = (int)Math.Round(readElement(reader, "PrintOffsetLeft").ReadElementContentAsInt() * ResolutionFactor);
				m_printOffsetTop = (int)Math.Round(readElement(reader, "PrintOffsetTop").ReadElementContentAsInt() * ResolutionFactor);
				readElement(reader, "PDFProperties").ReadStartElement();
				m_pdfProperties.Title = readElement(reader, "Title").ReadElementContentAsString();
				m_pdfProperties.Author = readElement(reader, "Author").ReadElementContentAsString();
				m_pdfProperties.Subject = readElement(reader, "Subject").ReadElementContentAsString();
				m_pdfProperties.Keywords = readElement(reader, "Keywords").ReadElementContentAsString();
				m_pdfProperties.UserPassword = readElement(reader, "UserPassword").ReadElementContentAsString();
				m_pdfProperties.OwnerPassword = readElement(reader, "OwnerPassword").ReadElementContentAsString();
				int[] values = new int[s_pdfIntNames.Length];
				for (int i = 0; i < values.Length; i++)
				{
					values[i] = readElement(reader, s_pdfIntNames[i]).ReadElementContentAsInt();
				}
				bool[] flags = new bool[s_pdfFlagNames.Length];
				for (int i = 0; i < flags.Length; i++)
				{
					flags[i] = readElement(reader, s_pdfFlagNames[i]).ReadElementContentAsBoolean();
				}
				m_pdfProperties.DocumentEncryption = values[0];
				m_pdfProperties.ChangingDocument = values[1];
				m_pdfProperties.ContentCopying = values[2];
				m_pdfProperties.Printing = values[3];
				m_pdfProperties.PageLayout = values[4];
				m_pdfProperties.PageMode = values[5];
				m_pdfProperties.CenterWindow = flags[0];
				m_pdfProperties.FitWindow = flags[1];
				m_pdfProperties.HideViewerMenuBar = flags[2];
				m_pdfProperties.HideViewerToolBar = flags[3];
				m_pdfProperties.HideViewerUI = flags[4];
				reader.ReadEndElement();
				int count = readElement(reader, "PagesCount").ReadElementContentAsInt();
				Clear();
				if (count == 0)
				{
					readElement(reader, "Pages").Skip();
				}
				else
				{
					readElement(reader, "Pages").ReadStartElement();
					for (int i = 0; i < count; i++)
					{
						GraphicsPage page = new GraphicsPage();
						page.ReadXml(reader);
						AddPage(page);
					}
					reader.ReadEndElement();
				}
				reader.ReadEndElement();
				if (count != 0)
				{
					PageBase first = GetPage(0);
					m_resolution = (int)first.PageResolution;
					m_width = first.PageWidth;
					m_height = first.PageHeight;
				}
			}
			finally
			{
				CurrentVersion = Version;
				SetReadResolution(0);
			}
		}

		/// <summary>
		/// The reader on the element of that name; ArgumentException when another comes.
		/// </summary>
		private static XmlReader readElement(XmlReader reader, string name)
		{
			if (!reader.IsStartElement(name))
			{
				throw new ArgumentException(name);
			}
			return reader;
		}
		#endregion
	}
}
