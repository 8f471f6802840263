using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Abstract base of documents: the list of pages, the zoom and the queries over the elements of
	/// all pages. The statics give the document resolution and the file-format version.
	/// </summary>
	public abstract class DocumentBase
	{
		#region Variables
		protected List<PageBase> m_pages = new List<PageBase>();
		protected float m_logZoom = 1.0f;
		#endregion

		#region Static variables
		/// <summary>
		/// The current file-format version. UIElementBase.ReadXml reads IsInFillerChangeable only
		/// above 27, so it is at least 28.
		/// </summary>
		private const int CONST_VERSION = 28;

		/// <summary>
		/// The paper kinds the documents know, with their names as printers give them and their
		/// width and height in hundredths of an inch; the first is the default.
		/// </summary>
		private static readonly PaperKind[] s_paperKinds = new PaperKind[]
		{
			PaperKind.Letter, PaperKind.Legal, PaperKind.Executive, PaperKind.Tabloid,
			PaperKind.A3, PaperKind.A4, PaperKind.A5, PaperKind.B4, PaperKind.B5
		};
		private static readonly string[] s_paperNames = new string[]
		{
			"Letter", "Legal", "Executive", "Tabloid", "A3", "A4", "A5", "B4 (JIS)", "B5 (JIS)"
		};
		private static readonly int[,] s_paperSizes = new int[,]
		{
			{ 850, 1100 }, { 850, 1400 }, { 725, 1050 }, { 1100, 1700 },
			{ 1169, 1654 }, { 827, 1169 }, { 583, 827 }, { 1012, 1433 }, { 717, 1012 }
		};

		private static int s_resolution = readScreenResolution();
		private static float s_resolutionFactor = 1.0f;
		private static int s_currentVersion = CONST_VERSION;
		#endregion

		#region Static properties
		/// <summary>
		/// The document resolution in dots per inch: the resolution of the screen, which new
		/// bitmaps draw at.
		/// </summary>
		public static int Resolution
		{
			get
			{
				return s_resolution;
			}
		}

		/// <summary>
		/// The factor applied to coordinates and font sizes read from XML: the document resolution
		/// divided by the resolution of the file being read; 1 outside reading.
		/// </summary>
		public static float ResolutionFactor
		{
			get
			{
				return s_resolutionFactor;
			}
		}

		/// <summary>
		/// The version that is written.
		/// </summary>
		public static int Version
		{
			get
			{
				return CONST_VERSION;
			}
		}

		/// <summary>
		/// The version of the data being read; equal to Version outside reading.
		/// </summary>
		public static int CurrentVersion
		{
			get
			{
				return s_currentVersion;
			}
			set
			{
				s_currentVersion = value;
			}
		}
		#endregion

		#region Static methods
		/// <summary>
		/// The size in pixels at the given dpi of a paper size given in hundredths of an inch.
		/// </summary>
		public static Size GetSizeFromPaperSize(PaperSize paperSize, int dpi)
		{
			return new Size(paperSize.Width * dpi / 100, paperSize.Height * dpi / 100);
		}

		/// <summary>
		/// True for the paper kinds the documents know.
		/// </summary>
		public static bool IsKnownPaperKind(PaperKind kind)
		{
			return Array.IndexOf(s_paperKinds, kind) >= 0;
		}

		/// <summary>
		/// The paper size of a paper kind; Letter for a kind the documents don't know.
		/// </summary>
		public static PaperSize GetPaperSize(PaperKind kind)
		{
			int i = Math.Max(Array.IndexOf(s_paperKinds, kind), 0);
			PaperSize paperSize = new PaperSize(s_paperNames[i], s_paperSizes[i, 0], s_paperSizes[i, 1]);
			paperSize.RawKind = (int)s_paperKinds[i];
			return paperSize;
		}

		/// <summary>
		/// The known paper kind nearest to a portrait size in pixels at the given dpi.
		/// </summary>
		public static PaperKind GetNearestPaperKind(int width, int height, int dpi)
		{
			PaperKind nearest = s_paperKinds[0];
			long best = long.MaxValue;
			for (int i = 0; i < s_paperKinds.Length; i++)
			{
				long dw = s_paperSizes[i, 0] * dpi / 100 - width;
				long dh = s_paperSizes[i, 1] * dpi / 100 - height;
				if (dw * dw + dh * dh < best)
				{
					best = dw * dw + dh * dh;
					nearest = s_paperKinds[i];
				}
			}
			return nearest;
		}

		/// <summary>
		/// Sets the factor for reading data written at the given resolution; 0 resets it to 1.
		/// </summary>
		internal static void SetReadResolution(int fileResolution)
		{
			s_resolutionFactor = fileResolution > 0 ? (float)Resolution / fileResolution : 1.0f;
		}

		private static int readScreenResolution()
		{
			using (Bitmap bitmap = new Bitmap(1, 1))
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				return (int)graphics.DpiX;
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// The zoom factor, 1.0 for 100 %.
		/// </summary>
		public virtual float LogZoom
		{
			get
			{
				return m_logZoom;
			}
			set
			{
				m_logZoom = value;
			}
		}

		public int PageCount
		{
			get
			{
				return m_pages.Count;
			}
		}
		#endregion

		#region Pages
		public PageBase GetPage(int index)
		{
			return m_pages[index];
		}

		/// <summary>
		/// The index of a page in the document, or -1.
		/// </summary>
		public int GetPageNumber(PageBase page)
		{
			return m_pages.IndexOf(page);
		}

		public virtual void InsertPage(int index, PageBase page)
		{
			page.Document = this;
			m_pages.Insert(index, page);
		}

		public virtual void DeletePage(PageBase page)
		{
			m_pages.Remove(page);
		}

		public virtual void Clear()
		{
			m_pages.Clear();
		}
		#endregion

		#region Elements
		/// <summary>
		/// The body of an element and, for a table, the bodies of its cells.
		/// </summary>
		internal static List<UIElementBase> GetBodies(UIElement element)
		{
			List<UIElementBase> bodies = new List<UIElementBase>();
			bodies.Add(element.Body);
			SingleTable table = element.Body as SingleTable;
			for (int row = 0; table != null && row < table.Rows; row++)
			{
				for (int column = 0; column < table.Columns; column++)
				{
					bodies.Add(table.GetElement(row, column));
				}
			}
			return bodies;
		}

		/// <summary>
		/// The elements of all pages, with the cells of tables, as their bodies.
		/// </summary>
		protected List<UIElementBase> getAllBodies()
		{
			List<UIElementBase> bodies = new List<UIElementBase>();
			for (int i = 0; i < m_pages.Count; i++)
			{
				GraphicsPage page = m_pages[i] as GraphicsPage;
				for (int k = 0; page != null && k < page.ElementsCount; k++)
				{
					bodies.AddRange(GetBodies(page.GetElement(k)));
				}
			}
			return bodies;
		}

		/// <summary>
		/// True when an element on any page has this name.
		/// </summary>
		public bool ContainsOf(string name)
		{
			foreach (UIElementBase body in getAllBodies())
			{
				if (body.Name == name)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The checked radio button of a group, or null.
		/// </summary>
		public UIElement GetCheckedRadioButton(string groupName)
		{
			for (int i = 0; i < m_pages.Count; i++)
			{
				GraphicsPage page = m_pages[i] as GraphicsPage;
				for (int k = 0; page != null && k < page.ElementsCount; k++)
				{
					RadioButtonBase radioButton = page.GetElement(k).Body as RadioButtonBase;
					if (radioButton != null && radioButton.Checked && radioButton.GroupName == groupName)
					{
						return page.GetElement(k);
					}
				}
			}
			return null;
		}

		/// <summary>
		/// The group names of the radio buttons of the document, each once.
		/// </summary>
		public List<string> GetRadioButtonsGroupNames()
		{
			List<string> names = new List<string>();
			foreach (UIElementBase body in getAllBodies())
			{
				RadioButtonBase radioButton = body as RadioButtonBase;
				if (radioButton != null && !names.Contains(radioButton.GroupName))
				{
					names.Add(radioButton.GroupName);
				}
			}
			return names;
		}
		#endregion
	}
}
