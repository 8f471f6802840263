using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.Serialization;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Abstract base of pages: the element list (index 0 is the top-most element), the background
	/// image, the eraser region, the back colour and the paper. Sizes are in pixels at the page
	/// resolution; PageWidth and PageHeight are the portrait paper size and Landscape turns it.
	/// </summary>
	[Serializable]
	public abstract class PageBase : IPage, ISerializable
	{
		#region Variables
		[NonSerialized]
		protected DocumentBase m_document;
		protected List<UIElement> m_elements = new List<UIElement>();
		protected UIElement m_background;
		protected UIElement m_eraserRegion;
		protected Color m_backColor = Color.White;
		protected int m_resolution = DocumentBase.Resolution;
		protected int m_pageWidth;
		protected int m_pageHeight;
		protected bool m_landscape;
		protected PaperKind m_paperKind = PaperKind.Letter;
		#endregion

		#region Events
		[field: NonSerialized]
		public event EventHandler EraserRegionChanged;
		#endregion

		#region Constructors
		/// <summary>
		/// A Letter portrait page at the document resolution.
		/// </summary>
		protected PageBase()
		{
			SetPaperKind(PaperKind.Letter, false);
		}
		#endregion

		#region Serialization
		protected PageBase(SerializationInfo info, StreamingContext context)
		{
			m_elements = (List<UIElement>)info.GetValue("m_elements", typeof(List<UIElement>));
			m_background = (UIElement)info.GetValue("m_background", typeof(UIElement));
			m_eraserRegion = (UIElement)info.GetValue("m_eraserRegion", typeof(UIElement));
			m_backColor = (Color)info.GetValue("m_backColor", typeof(Color));
			m_resolution = info.GetInt32("m_resolution");
			m_pageWidth = info.GetInt32("m_pageWidth");
			m_pageHeight = info.GetInt32("m_pageHeight");
			m_landscape = info.GetBoolean("m_landscape");
			m_paperKind = (PaperKind)info.GetInt32("m_paperKind");
		}

		/// <summary>
		/// Puts the bodies back on this page after deserialization.
		/// </summary>
		[OnDeserialized]
		private void onDeserialized(StreamingContext context)
		{
			attachElements();
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_elements", m_elements);
			info.AddValue("m_background", m_background);
			info.AddValue("m_eraserRegion", m_eraserRegion);
			info.AddValue("m_backColor", m_backColor);
			info.AddValue("m_resolution", m_resolution);
			info.AddValue("m_pageWidth", m_pageWidth);
			info.AddValue("m_pageHeight", m_pageHeight);
			info.AddValue("m_landscape", m_landscape);
			info.AddValue("m_paperKind", (int)m_paperKind);
		}
		#endregion

		#region Properties
		public DocumentBase Document
		{
			get
			{
				return m_document;
			}
			internal set
			{
				m_document = value;
			}
		}

		/// <summary>
		/// The background image (its body is a GraphicsImage); its Location is its offset.
		/// </summary>
		public UIElement Background
		{
			get
			{
				return m_background;
			}
			set
			{
				m_background = value;
				attach(value);
			}
		}

		/// <summary>
		/// The eraser region of the page (its body is a GraphicsEraserRegion), or null.
		/// </summary>
		public UIElement EraserRegion
		{
			get
			{
				return m_eraserRegion;
			}
			set
			{
				m_eraserRegion = value;
				attach(value);
				if (EraserRegionChanged != null)
				{
					EraserRegionChanged(this, EventArgs.Empty);
				}
			}
		}

		public Color BackColor
		{
			get
			{
				return m_backColor;
			}
			set
			{
				m_backColor = value;
			}
		}

		public float PageResolution
		{
			get
			{
				return m_resolution;
			}
		}

		/// <summary>
		/// The portrait paper width in pixels.
		/// </summary>
		public int PageWidth
		{
			get
			{
				return m_pageWidth;
			}
		}

		/// <summary>
		/// The portrait paper height in pixels.
		/// </summary>
		public int PageHeight
		{
			get
			{
				return m_pageHeight;
			}
		}

		public bool Landscape
		{
			get
			{
				return m_landscape;
			}
		}

		public PaperKind PaperKind
		{
			get
			{
				return m_paperKind;
			}
		}

		/// <summary>
		/// The paper of the page for printing; the paper size is in hundredths of an inch.
		/// </summary>
		public PageSettings PageSettings
		{
			get
			{
				PageSettings settings = new PageSettings();
				settings.PaperSize = GetPaperSize();
				settings.Landscape = m_landscape;
				return settings;
			}
		}

		public int ElementsCount
		{
			get
			{
				return m_elements.Count;
			}
		}
		#endregion

		#region Elements
		public UIElement GetElement(int index)
		{
			return m_elements[index];
		}

		/// <summary>
		/// The index of an element in the z-order, or -1 when it is not on the page.
		/// </summary>
		public int GetElementNumber(UIElement element)
		{
			return m_elements.IndexOf(element);
		}

		/// <summary>
		/// Puts the element on top of all others (index 0).
		/// </summary>
		public void AddElement(UIElement element)
		{
			InsertElement(0, element);
		}

		/// <summary>
		/// Puts the element at the given index of the z-order (0 is the top-most).
		/// </summary>
		public void InsertElement(int index, UIElement element)
		{
			m_elements.Insert(index, element);
			attach(element);
		}

		/// <summary>
		/// Takes the element off the page; false when it was not there.
		/// </summary>
		public bool RemoveElement(UIElement element)
		{
			return m_elements.Remove(element);
		}

		/// <summary>
		/// Moves an element of the page to another index of the z-order.
		/// </summary>
		public void MoveElement(UIElement element, int newIndex)
		{
			m_elements.Remove(element);
			m_elements.Insert(newIndex, element);
		}
		#endregion

		#region Paper
		/// <summary>
		/// The page size in pixels as it lies: width and height are swapped for landscape.
		/// </summary>
		public Size GetPageSize()
		{
			return m_landscape ? new Size(m_pageHeight, m_pageWidth) : new Size(m_pageWidth, m_pageHeight);
		}

		/// <summary>
		/// Sets a known paper kind and the orientation.
		/// </summary>
		public void SetPaperKind(PaperKind kind, bool landscape)
		{
			PaperSize paperSize = DocumentBase.GetPaperSize(kind);
			SetPaperSize(paperSize, (PaperKind)paperSize.RawKind, landscape);
		}

		/// <summary>
		/// Sets the paper (its portrait size in hundredths of an inch), its kind and the
		/// orientation.
		/// </summary>
		public void SetPaperSize(PaperSize paperSize, PaperKind kind, bool landscape)
		{
			m_paperKind = kind;
			m_landscape = landscape;
			Size size = DocumentBase.GetSizeFromPaperSize(paperSize, m_resolution);
			m_pageWidth = size.Width;
			m_pageHeight = size.Height;
		}

		/// <summary>
		/// Sets the resolution, the portrait size in pixels and the orientation; the paper kind
		/// becomes Custom unless the size is that of a known paper.
		/// </summary>
		public void SetPageSize(int dpi, int width, int height, bool landscape)
		{
			m_resolution = dpi;
			m_pageWidth = width;
			m_pageHeight = height;
			m_landscape = landscape;
			PaperKind nearest = DocumentBase.GetNearestPaperKind(width, height, dpi);
			Size nearestSize = DocumentBase.GetSizeFromPaperSize(DocumentBase.GetPaperSize(nearest), dpi);
			m_paperKind = nearestSize == new Size(width, height) ? nearest : PaperKind.Custom;
		}

		/// <summary>
		/// Sets the known paper nearest to a size in pixels as it lies (say, of a background
		/// image); a size wider than high gives a landscape page.
		/// </summary>
		public void SetNearestPaperKind(int width, int height)
		{
			bool landscape = width > height;
			PaperKind kind = landscape ? DocumentBase.GetNearestPaperKind(height, width, m_resolution)
				: DocumentBase.GetNearestPaperKind(width, height, m_resolution);
			SetPaperKind(kind, landscape);
		}

		/// <summary>
		/// The portrait paper of the page in hundredths of an inch.
		/// </summary>
		public PaperSize GetPaperSize()
		{
			if (DocumentBase.IsKnownPaperKind(m_paperKind))
			{
				return DocumentBase.GetPaperSize(m_paperKind);
			}
			PaperSize paperSize = new PaperSize(m_paperKind.ToString(), m_pageWidth * 100 / m_resolution, m_pageHeight * 100 / m_resolution);
			paperSize.RawKind = (int)m_paperKind;
			return paperSize;
		}
		#endregion

		#region Eraser region
		/// <summary>
		/// Fits the eraser region element around its rectangles (markers and empty rectangles
		/// left out).
		/// </summary>
		public void SetSizeForEraserRegion()
		{
			GraphicsEraserRegion region = m_eraserRegion == null ? null : m_eraserRegion.Body as GraphicsEraserRegion;
			if (region == null)
			{
				return;
			}
			RectangleF bounds = RectangleF.Empty;
			foreach (RectangleF rect in region.EraseRegionRects)
			{
				if (rect.X == -1000 || rect.Width <= 0 || rect.Height <= 0)
				{
					continue;
				}
				bounds = bounds.IsEmpty ? rect : RectangleF.Union(bounds, rect);
			}
			m_eraserRegion.Location = bounds.Location;
			region.Size = bounds.Size;
			region.OldPosition = bounds.Location;
			region.OldSize = bounds.Size;
		}
		#endregion

		#region Private methods
		protected void attach(UIElement element)
		{
			if (element != null)
			{
				element.Body.Page = this;
			}
		}

		protected void attachElements()
		{
			attach(m_background);
			attach(m_eraserRegion);
			for (int i = 0; i < m_elements.Count; i++)
			{
				attach(m_elements[i]);
			}
		}
		#endregion
	}
}
