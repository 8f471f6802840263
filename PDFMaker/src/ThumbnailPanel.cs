using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using PDFDocumentComponents;

namespace PDFMaker
{
	/// <summary>
	/// Vertical strip of page thumbnails, each with a page number centred under it; clicking a
	/// thumbnail selects that page in the document view, and the selected page is drawn in the
	/// active colour.
	/// </summary>
	internal class ThumbnailPanel : UserControl
	{
		#region      Private members
		IGraphicsDocumentView m_documentView = null;
		
		Bitmap m_offscreenBitmap = null;
		
		/// <summary>
		/// These two lists run in parallel: index i in m_thumbnails is the thumbnail of
		/// m_pageControls[i]. Add to and clear them together.
		/// </summary>
		List<IGraphicsPageView> m_pageControls = new List<IGraphicsPageView>();
		List<Image> m_thumbnails = new List<Image>();
		/// <summary>
		/// Hit-test rectangles, rebuilt on every paint. A page without a thumbnail gets an empty
		/// rectangle, so an index here matches a page index.
		/// </summary>
		List<Rectangle> m_rects = new List<Rectangle>();
		/// <summary>
		/// Index of the selected page in m_pageControls, or -1 when there is none or it isn't
		/// listed; -1 matches no thumbnail, so nothing is highlighted.
		/// </summary>
		int m_activeIndex = 0;
		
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
		/// Gets or sets the document view.
		/// </summary>
		/// <value>The document view.</value>
		public IGraphicsDocumentView DocumentView
		{
			get { return m_documentView; }
			set
			{
				// Clears the lists and detaches the handlers from the old view before switching,
				// so that view's events no longer reach this panel.
				if (null != m_documentView)
				{
					resetControls();

					m_documentView.DocumentOpened -= new EventHandler(m_documentView_DocumentOpened);
					m_documentView.DocumentClosed -= new EventHandler(m_documentView_DocumentClosed);
					m_documentView.SelectedPageViewChanged -= new EventHandler(m_documentView_SelectedPageViewChanged);
				}
                m_documentView = value;

                if (null != m_documentView)
				{
					m_documentView.DocumentOpened += new EventHandler(m_documentView_DocumentOpened);
					m_documentView.DocumentClosed += new EventHandler(m_documentView_DocumentClosed);
					m_documentView.SelectedPageViewChanged += new EventHandler(m_documentView_SelectedPageViewChanged);

					// A view that already has a document open would otherwise show nothing until
					// its next DocumentOpened.
					setControls(m_documentView.PageViews);
				}
			}
		}
		
		/// <summary>
		/// Gets the height of the font.
		/// </summary>
		/// <value>The height of the font.</value>
		int fontHeight
		{
			get
			{
				// Measures at the screen DPI through a throwaway control. This runs for every
				// thumbnail in every paint and layout pass.
				using (UserControl control = new UserControl())
				using (Graphics graphics = control.CreateGraphics())
				{
					int result = (int)Math.Round(m_font.GetHeight(graphics.DpiY));
					return result;
				}
			}
		}
		#endregion

		#region      Overrides
		/// <summary>
		/// Raises the <see cref="OnPaint"/> event.
		/// </summary>
		/// <param name="e">A <see cref="System.Windows.Forms.PaintEventArgs"/> that contains the event data.</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			draw(e.Graphics);
		}
		
		/// <summary>
		/// Raises the <see cref="OnMouseClick"/> event.
		/// </summary>
		/// <param name="e">A <see cref="System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseClick(MouseEventArgs e)
		{
            // m_rects is filled by the last paint, so clicks before the first paint hit nothing.
            if (0 != m_rects.Count)
			{
				int index = -1;
				for (int i = 0; i < m_rects.Count; i++)
				{
					if (m_rects[i].Contains(e.Location))
					{
						index = i;
						break;
					}	
				}

				if (0 <= index)
				{
					// Setting the selection raises SelectedPageViewChanged, which moves the
					// highlight and repaints.
					m_documentView.SelectedPageView = m_pageControls[index];
                }
			}

			base.OnMouseClick(e);
		}
		#endregion

		#region      Private methods
		/// <summary>
		/// Draws the specified graphic.
		/// </summary>
		/// <param name="realGraphics">The real graphics.</param>
		void draw(Graphics realGraphics)
		{
			// Draws into an offscreen bitmap the size of the client area and copies it out in one
			// call, so each paint replaces the whole panel.
			if (null != m_offscreenBitmap) m_offscreenBitmap.Dispose();
			m_offscreenBitmap = new Bitmap(ClientSize.Width, ClientSize.Height, realGraphics);
			using (Graphics graphics = Graphics.FromImage(m_offscreenBitmap))
			{
				drawClearPanel(graphics);
				drawPanelContent(graphics);
			}
			realGraphics.DrawImage(m_offscreenBitmap, Point.Empty);
		}
		
		void m_documentView_DocumentOpened(object sender, EventArgs e)
		{
			if (null != m_documentView)
			{
				setControls(m_documentView.PageViews);
			}
		}

		void m_documentView_DocumentClosed(object sender, EventArgs e)
		{
			resetControls();
		}
		
		void m_documentView_SelectedPageViewChanged(object sender, EventArgs e)
		{
			// IndexOf returns -1 when the selected page isn't in the list, and then nothing is
			// highlighted.
			m_activeIndex = m_pageControls.IndexOf(m_documentView.SelectedPageView);
			Invalidate();
		}
		
		/// <summary>
		/// Sets the controls.
		/// </summary>
		/// <param name="pageControls">The page controls.</param>
		void setControls(IGraphicsPageView[] pageControls)
		{
			if (null == pageControls) return;

            for (int i = 0; i < pageControls.Length; i++)
			{
				m_pageControls.Add(pageControls[i]);
				m_thumbnails.Add(pageControls[i].ThumbnailImage);

				// Lets the thumbnail be refreshed whenever the page redraws its offscreen bitmap.
				pageControls[i].OffscreenBitmapChanged += new EventHandler(ThumbnailPanel_OffscreenBitmapChanged);
			}
			
			// Resizes the panel to fit every thumbnail; a scrolling parent can then show the whole
			// strip.
			countSize();
			m_activeIndex = m_pageControls.IndexOf(m_documentView.SelectedPageView);
			Invalidate();
		}

		/// <summary>
		/// Resets the controls.
		/// </summary>
		void resetControls()
		{
            m_pageControls.Clear();
			m_thumbnails.Clear();
			m_activeIndex = -1;
			Invalidate();
		}
		#endregion

		#region      Draw
		/// <summary>
		/// Draws the clear panel.
		/// </summary>
		/// <param name="graphics">The graphics.</param>
		void drawClearPanel(Graphics graphics)
		{
			Rectangle rect = new Rectangle(Point.Empty, ClientSize);
			graphics.FillRectangle(new SolidBrush(BackColor), rect);
		}
		
		/// <summary>
		/// Draws the content of the panel.
		/// </summary>
		/// <param name="graphics">The graphics.</param>
		void drawPanelContent(Graphics graphics)
		{
			// Layout per page: thumbnail height, then one font line for the number, then the
			// offset gap. With a 100 px thumbnail, 15 px font and 10 px offset, the next page
			// starts 125 px lower.
			int x = m_offset.Width;
			int y = m_offset.Height;
			m_rects.Clear();

            for (int i = 0; i < m_thumbnails.Count; i++)
            {
                if (null != m_thumbnails[i])
                {
                    Rectangle rect = new Rectangle(x, y, m_thumbnails[i].Width, m_thumbnails[i].Height);

                    m_rects.Add(rect);

                    drawPage(graphics, i, rect);
                    drawBorder(graphics, i, rect);
                    drawPageIndex(graphics, i, rect);

                    y += m_thumbnails[i].Height;
                    y += fontHeight;
                }
                else
                {
                    m_rects.Add(Rectangle.Empty);
                }

                // The gap is added even for a page without a thumbnail, matching countSize.
                y += m_offset.Height;
            }
		}
		
		/// <summary>
		/// Counts the size.
		/// </summary>
		void countSize()
		{
            // Must follow the same vertical steps as drawPanelContent, or the panel size won't
            // match what is drawn.
            Rectangle boundingRect = Rectangle.Empty;
			for (int i = 0; i < m_thumbnails.Count; i++)
			{
				if (null != m_thumbnails[i])
				{
					boundingRect = Rectangle.Union(boundingRect, new Rectangle(0, boundingRect.Bottom, m_thumbnails[i].Width, m_thumbnails[i].Height));
					boundingRect.Height += fontHeight;
				}

				boundingRect.Height += m_offset.Height;
			}

			// Adds the offset on both sides. Width comes from the widest thumbnail, since every
			// rectangle starts at x = 0.
			Size = boundingRect.Size + new Size(2 * m_offset.Width, 2 * m_offset.Height);
		}
		
		/// <summary>
		/// Draws the page.
		/// </summary>
		/// <param name="graphics">The graphics.</param>
		/// <param name="index">The index.</param>
		/// <param name="rect">The rect.</param>
		void drawPage(Graphics graphics, int index, Rectangle rect)
		{
			graphics.DrawImage(m_thumbnails[index], rect);
		}
		
		/// <summary>
		/// Draws the border.
		/// </summary>
		/// <param name="graphics">The graphics.</param>
		/// <param name="index">The index.</param>
		/// <param name="rect">The rect.</param>
		void drawBorder(Graphics graphics, int index, Rectangle rect)
		{
			Color color = m_generalColor;
			if (m_activeIndex == index)
			{
				color = m_activeColor;
			}
			
			Pen pen = new Pen(color);
			graphics.DrawRectangle(pen, rect);
			pen.Dispose();
		}
		
		/// <summary>
		/// Draws the index of the page.
		/// </summary>
		/// <param name="graphics">The graphics.</param>
		/// <param name="index">The index.</param>
		/// <param name="rect">The rect.</param>
		void drawPageIndex(Graphics graphics, int index, Rectangle rect)
		{
			// Page numbers shown to the user start at 1.
			String pageNumber = (index + 1).ToString();
			
			Color color = m_generalColor;
			if (m_activeIndex == index)
			{
				color = m_activeColor;
			}
			Brush brush = new SolidBrush(color);
			
			Rectangle pageNumberRect = new Rectangle(rect.Left, rect.Bottom, rect.Width, fontHeight);
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			
			graphics.DrawString(pageNumber, m_font, brush, pageNumberRect, format);
		}
		
		void ThumbnailPanel_OffscreenBitmapChanged(object sender, EventArgs e)
		{
			// Only PageControl senders are handled. Other IGraphicsPageView senders leave their
			// thumbnail unchanged.
			PageControl pageControl = sender as PageControl;
			if (null == pageControl) return;
			
			int index = m_pageControls.IndexOf(pageControl);
			if (index < 0) return;
			m_thumbnails[index] = pageControl.ThumbnailImage;
			countSize();
			Invalidate();
		}
		#endregion

		#region      Service methods
		/// <summary>
		/// Sets the control styles.
		/// </summary>
		void setControlStyles()
		{
			// Together these make all painting go through OnPaint with double buffering, which
			// keeps the panel from flickering.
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
			this.Name = "ThumbnailPanel";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
