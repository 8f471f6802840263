using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Vertical strip of page thumbnails, each with a page number centred under it; clicking a
	/// thumbnail selects that page of the document, and the selected page is drawn in the active
	/// colour.
	/// </summary>
	public class ThumbnailPanel : UserControl
	{
		#region      Private members
		DocumentPresenter m_docPresenter = null;

		/// <summary>
		/// These two lists run in parallel: index i in m_thumbnails is the thumbnail of
		/// m_pagePresenters[i]. Add to and clear them together.
		/// </summary>
		List<PagePresenter> m_pagePresenters = new List<PagePresenter>();
		List<Image> m_thumbnails = new List<Image>();
		/// <summary>
		/// Hit-test rectangles in panel coordinates, one per page, rebuilt on every layout; a page
		/// without a thumbnail has an empty rectangle, so an index here is a page index.
		/// </summary>
		List<Rectangle> m_rects = new List<Rectangle>();
		/// <summary>
		/// Index of the selected page, or -1 when there is none; -1 matches no thumbnail, so
		/// nothing is highlighted.
		/// </summary>
		int m_activeIndex = -1;

		Font m_font = new Font("Arial", 10);
		Color m_generalColor = Color.Black;
		Color m_activeColor = Color.Blue;
		Size m_offset = new Size(10, 10);
		#endregion

		#region      Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="ThumbnailPanel"/> class.
		/// </summary>
		public ThumbnailPanel()
		{
			InitializeComponent();
			setControlStyles();
		}
		#endregion

		#region      Properties
		/// <summary>
		/// Sets the presenter of the document whose pages are shown; null shows nothing. Setting
		/// the same presenter again reads its pages anew.
		/// </summary>
		public DocumentPresenter DocumentPresenter
		{
			set
			{
				// Detaches the handlers from the old presenter before switching, so its events no
				// longer reach this panel.
				if (null != m_docPresenter)
				{
					m_docPresenter.SelectedPageIndexChanged -= new EventHandler(m_docPresenter_SelectedPageIndexChanged);
					m_docPresenter.PageViewsChanged -= new EventHandler(m_docPresenter_PageViewsChanged);
				}
				resetControls();

				m_docPresenter = value;

				if (null != m_docPresenter)
				{
					m_docPresenter.SelectedPageIndexChanged += new EventHandler(m_docPresenter_SelectedPageIndexChanged);
					m_docPresenter.PageViewsChanged += new EventHandler(m_docPresenter_PageViewsChanged);
					setControls();
				}
			}
		}
		#endregion

		#region      Overrides
		/// <summary>
		/// Clears the panel and draws the thumbnails at the scroll position; the control styles
		/// already buffer the painting, so it goes straight to the paint graphics.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics graphics = e.Graphics;
			graphics.Clear(BackColor);
			graphics.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
			for (int i = 0; i < m_rects.Count; i++)
			{
				if (null == m_thumbnails[i]) continue;
				drawPage(graphics, i, m_rects[i]);
			}
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			// The rectangles are in panel coordinates; the click is moved by the scroll position.
			Point location = e.Location - new Size(AutoScrollPosition);
			int index = m_rects.FindIndex(delegate(Rectangle rect) { return rect.Contains(location); });
			if (0 <= index && null != m_docPresenter)
			{
				// Setting the selection raises SelectedPageIndexChanged, which moves the
				// highlight and repaints.
				m_docPresenter.SelectedPageIndex = index;
			}

			base.OnMouseClick(e);
		}
		#endregion

		#region      Private methods
		void m_docPresenter_SelectedPageIndexChanged(object sender, EventArgs e)
		{
			m_activeIndex = m_docPresenter.SelectedPageIndex;
			Invalidate();
		}

		void m_docPresenter_PageViewsChanged(object sender, EventArgs e)
		{
			// The pages were created again or reordered, so the list is read anew.
			resetControls();
			setControls();
		}

		/// <summary>
		/// Reads the pages of the presenter and follows each page's offscreen bitmap.
		/// </summary>
		void setControls()
		{
			PagePresenter[] pagePresenters = m_docPresenter.PagePresenters;
			if (null == pagePresenters) return;

			for (int i = 0; i < pagePresenters.Length; i++)
			{
				m_pagePresenters.Add(pagePresenters[i]);
				m_thumbnails.Add(pagePresenters[i].ThumbnailImage);

				// Lets the thumbnail be refreshed whenever the page redraws its offscreen bitmap.
				pagePresenters[i].OffscreenBitmapChanged += new EventHandler(pagePresenter_OffscreenBitmapChanged);
			}

			countSize();
			m_activeIndex = m_docPresenter.SelectedPageIndex;
			Invalidate();
		}

		/// <summary>
		/// Forgets the pages and detaches from them.
		/// </summary>
		void resetControls()
		{
			foreach (PagePresenter pagePresenter in m_pagePresenters)
			{
				pagePresenter.OffscreenBitmapChanged -= new EventHandler(pagePresenter_OffscreenBitmapChanged);
			}
			foreach (Image thumbnail in m_thumbnails)
			{
				if (null != thumbnail) thumbnail.Dispose();
			}
			m_pagePresenters.Clear();
			m_thumbnails.Clear();
			m_rects.Clear();
			m_activeIndex = -1;
			AutoScrollMinSize = Size.Empty;
			Invalidate();
		}

		void pagePresenter_OffscreenBitmapChanged(object sender, EventArgs e)
		{
			int index = m_pagePresenters.IndexOf(sender as PagePresenter);
			if (index < 0) return;
			// Each read of ThumbnailImage makes a new bitmap, so the replaced one is freed.
			if (null != m_thumbnails[index]) m_thumbnails[index].Dispose();
			m_thumbnails[index] = m_pagePresenters[index].ThumbnailImage;
			countSize();
			Invalidate();
		}
		#endregion

		#region      Draw
		/// <summary>
		/// Lays the thumbnails out one under another and sets the scroll size. Per page: thumbnail
		/// height, then one font line for the number, then the offset gap; with a 120 px thumbnail,
		/// 16 px font and 10 px offset, the next page starts 146 px lower.
		/// </summary>
		void countSize()
		{
			int x = m_offset.Width;
			int y = m_offset.Height;
			int width = 0;
			m_rects.Clear();

			for (int i = 0; i < m_thumbnails.Count; i++)
			{
				Rectangle rect = Rectangle.Empty;
				if (null != m_thumbnails[i])
				{
					rect = new Rectangle(x, y, m_thumbnails[i].Width, m_thumbnails[i].Height);
					y += rect.Height + m_font.Height;
					width = Math.Max(width, rect.Width);
				}
				m_rects.Add(rect);

				// The gap is added even for a page without a thumbnail.
				y += m_offset.Height;
			}

			AutoScrollMinSize = new Size(width + 2 * m_offset.Width, y + m_offset.Height);
		}

		/// <summary>
		/// Draws the thumbnail, its frame and its 1-based page number, in the active colour for
		/// the selected page.
		/// </summary>
		void drawPage(Graphics graphics, int index, Rectangle rect)
		{
			Color color = (m_activeIndex == index) ? m_activeColor : m_generalColor;

			graphics.DrawImage(m_thumbnails[index], rect);
			using (Pen pen = new Pen(color))
			{
				graphics.DrawRectangle(pen, rect);
			}

			Rectangle pageNumberRect = new Rectangle(rect.Left, rect.Bottom, rect.Width, m_font.Height);
			using (Brush brush = new SolidBrush(color))
			using (StringFormat format = new StringFormat())
			{
				format.Alignment = StringAlignment.Center;
				graphics.DrawString((index + 1).ToString(), m_font, brush, pageNumberRect, format);
			}
		}
		#endregion

		#region      Service methods
		/// <summary>
		/// Together these make all painting go through OnPaint with double buffering, which keeps
		/// the panel from flickering.
		/// </summary>
		void setControlStyles()
		{
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
			UpdateStyles();
		}
		#endregion

		#region      Designer support code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		IContainer components = null;

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ThumbnailPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Name = "ThumbnailPanel";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
