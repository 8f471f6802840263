/*
 * Prints and previews a GraphicsDocument through one shared System.Drawing.Printing.PrintDocument.
 * PrintCommandBase owns that PrintDocument and its two handlers. QueryPageSettings hands every
 * page the document's own PageSettings. PrintPage draws the page at CurrentPage, temporarily
 * rescales the document's LogZoom to the target resolution, and advances CurrentPage until
 * PrinterSettings.ToPage is reached. PrintCommand shows a print dialog and sets CurrentPage from
 * FromPage before calling Print, while PrintPreviewCommand sets the range to every page and shows
 * a preview whose first toolbar button closes it and then runs a PrintCommand. Document must be
 * set before Execute, since both commands read its PageSettings and PageCount.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using PDFDocumentComponents;
using PDFMaker.Properties;

namespace PDFMaker
{
	abstract class PrintCommandBase : Command
	{
        /// <summary>
        /// Each subclass constructor sets this: true draws at a fixed 100 units per inch for the
        /// preview, false draws at the printer's resolution in pixel units.
        /// </summary>
        protected bool m_isDisplay;

        private GraphicsDocument m_document;
        private System.Drawing.Printing.PrintDocument m_printDocument;
        /// <summary>
        /// Zero-based index of the next page PrintPage draws; callers set it to FromPage - 1 before
        /// printing, and PrintPage increments it after each page.
        /// </summary>
        private int m_currentPage;

        /// <summary>
        /// Wires both PrintDocument events once for the life of the command; the handlers read
        /// m_document, so a document must be assigned before any print or preview starts.
        /// </summary>
        public PrintCommandBase()
        {
            m_printDocument = new System.Drawing.Printing.PrintDocument();
            m_printDocument.PrintPage +=
                new System.Drawing.Printing.PrintPageEventHandler(printDocument_PrintPage);
            m_printDocument.QueryPageSettings += m_printDocument_QueryPageSettings;

            checkEnableState();
        }

        /// <summary>
        /// Every page takes the document's PageSettings, so paper and orientation follow the
        /// document for each page printed.
        /// </summary>
        void m_printDocument_QueryPageSettings(object sender, QueryPageSettingsEventArgs e)
        {
            e.PageSettings = m_document.PageSettings;
        }

		public GraphicsDocument Document
		{
			get { return m_document; }

			// Enabled is recomputed only here and in the constructors, so it reflects the page
			// count at the time the document is assigned.
			set
			{
				m_document = value;

				checkEnableState();
			}
		}

        public System.Drawing.Printing.PrintDocument PrintDocument
        {
            get { return m_printDocument; }
        }

        public int CurrentPage
        {
            get { return m_currentPage; }

            set { m_currentPage = value; }
        }

		/// <summary>
		/// The command is enabled only when a document is assigned and it has at least one page.
		/// </summary>
		protected override void checkEnableState()
		{
			bool isEnabled = true;

			if (null == Document)
			{
				isEnabled = false;
			}
			else
			{
				if (0 == Document.PageCount)
				{
					isEnabled = false;
				}
			}

			this.Enabled = isEnabled;
		}

        /// <summary>
        /// Draws one page per call; the PrintDocument keeps calling it while HasMorePages is left
        /// true.
        /// </summary>
        private void printDocument_PrintPage(object sender,
            System.Drawing.Printing.PrintPageEventArgs e)
        {
            if (0 == m_document.PageCount) return;


            float resolution = m_document.PageResolution;

            if (m_isDisplay)
            {
                // The preview keeps the graphics' default page unit, hundredths of an inch for
                // print graphics, so 100 per inch matches it.
                resolution = 100;
            }
            else
            {
                resolution = m_printDocument.DefaultPageSettings.PrinterResolution.X;
                // A preset quality level reports a negative X, so the device DPI is used instead.
                if (resolution <= 0) resolution = e.Graphics.DpiX;
                // Pixel units make one drawing unit one printer dot, which matches the zoom
                // computed from the printer resolution below.
                e.Graphics.PageUnit = GraphicsUnit.Pixel;
            }

            // The editor's zoom is saved here and restored after drawing, so printing leaves the
            // on-screen view unchanged.
            float oldLogZoom = m_document.LogZoom;
            // Zoom is the target resolution over the document's own: a document at 96 printed at
            // 600 DPI gets 600 / 96 = 6.25, so elements keep their physical size.
            m_document.LogZoom = resolution /
                m_document.PageResolution;
            printPage(m_currentPage, e.Graphics);
            m_document.LogZoom = oldLogZoom;
            
            // ToPage is one-based and m_currentPage zero-based: with ToPage 3, index 1 gives 1 < 2
            // and one more page follows, while index 2 gives 2 < 2 and printing stops.
            e.HasMorePages = m_currentPage < m_printDocument.PrinterSettings.ToPage - 1;

            // Incremented after HasMorePages is computed, so the comparison above uses the index
            // of the page just drawn.
            m_currentPage++;
        }

        /// <summary>
        /// Draws the background image first, then each element through the branch for its body
        /// type, giving every body the target Graphics before its Draw call.
        /// </summary>
        private void printPage(int page, Graphics graphics)
        {
            GraphicsPage p = m_document.GetPage(page) as GraphicsPage;

            if (null != p.Background)
            {
                GraphicsImage gi = p.Background.Body as GraphicsImage;
                gi.Graphics = graphics;
                gi.Draw(p.Background.Location.X, p.Background.Location.Y, false);
            }

            // Elements are walked from the highest index down to 0, so element 0 is drawn last and
            // lands on top of the others.
            int num = p.ElementsCount - 1;

            for (; 0 <= num; num--)
            {
                UIElement elm = p.GetElement(num);

                if (elm.Body is GraphicsImage)
                {
                    GraphicsImage image = elm.Body as GraphicsImage;
                    image.Graphics = graphics;
                    // DrawThroughBitmap is switched off for this draw and restored after, so
                    // printing does not change the image's setting in the editor.
                    bool oldState = image.DrawThroughBitmap;
                    image.DrawThroughBitmap = false;
                    image.Draw(elm.Location.X, elm.Location.Y, false);
                    image.DrawThroughBitmap = oldState;
                }

                if (elm.Body is TextBlockWithCarriage)
                {
                    TextBlockWithCarriage text = elm.Body as TextBlockWithCarriage;
                    text.Graphics = graphics;
                    // IsSelectState is cleared for the draw and put back afterwards, so the
                    // editor's state survives printing.
                    bool oldState = text.IsSelectState;
                    text.IsSelectState = false;
                    // When ShowBorder is false, IsBorder is also cleared for the draw, so a border
                    // prints only for blocks with ShowBorder set.
                    if (false == text.ShowBorder)
                    {
                        bool oldBorder = text.IsBorder;
                        text.IsBorder = false;
                        text.Draw(elm.Location.X, elm.Location.Y, false);
                        text.IsBorder = oldBorder;
                    }
                    else
                    {
                        text.Draw(elm.Location.X, elm.Location.Y, false);
                    }
                    
                    text.IsSelectState = oldState;
                }

                if (elm.Body is SingleTable)
                {
                    SingleTable table = elm.Body as SingleTable;
                    table.Graphics = graphics;
                    bool oldState = table.IsSelectState;
                    table.IsSelectState = false;
                    table.Draw(elm.Location.X, elm.Location.Y, false);
                    table.IsSelectState = oldState;
                }

                if (elm.Body is GraphicsRectangle)
                {
                    GraphicsRectangle gr = elm.Body as GraphicsRectangle;
                    gr.Graphics = graphics;
                    gr.Draw(elm.Location.X, elm.Location.Y, false);
                }

                if (elm.Body is GraphicsEllipse)
                {
                    GraphicsEllipse ge = elm.Body as GraphicsEllipse;
                    ge.Graphics = graphics;
                    ge.Draw(elm.Location.X, elm.Location.Y, false);
                }

                if (elm.Body is GraphicsCheckBox)
                {
                    GraphicsCheckBox cb = elm.Body as GraphicsCheckBox;
                    cb.Graphics = graphics;
                    // A checked box draws as it is; an unchecked one draws with InteriorCheck
                    // cleared for that draw only.
                    if (cb.Checked)
                    {
                        cb.Draw(elm.Location.X, elm.Location.Y, false);
                    }
                    else
                    {
                        bool oldState = cb.InteriorCheck;
                        cb.InteriorCheck = false;
                        cb.Draw(elm.Location.X, elm.Location.Y, false);
                        cb.InteriorCheck = oldState;
                    }
                }
                
                // Radio buttons follow the same rule as check boxes: InteriorCheck is cleared only
                // while drawing an unchecked one.
                if (elm.Body is GraphicsRadioButton)
                {
                    GraphicsRadioButton cb = elm.Body as GraphicsRadioButton;
                    cb.Graphics = graphics;
                    if (cb.Checked)
                    {
                        cb.Draw(elm.Location.X, elm.Location.Y, false);
                    }
                    else
                    {
                        bool oldState = cb.InteriorCheck;
                        cb.InteriorCheck = false;
                        cb.Draw(elm.Location.X, elm.Location.Y, false);
                        cb.InteriorCheck = oldState;
                    }
                }
                
                if (elm.Body is GraphicsBrace)
                {
                    GraphicsBrace gb = elm.Body as GraphicsBrace;
                    gb.Graphics = graphics;
                    gb.Draw(elm.Location.X, elm.Location.Y, false);
                }

                if (elm.Body is GraphicsLine)
                {
                    GraphicsLine gi = elm.Body as GraphicsLine;
                    gi.Graphics = graphics;
                    gi.Draw(elm.Location.X, elm.Location.Y, false);
                }

                if (elm.Body is GraphicsArrow)
                {
                    GraphicsArrow ga = elm.Body as GraphicsArrow;
                    ga.Graphics = graphics;
                    ga.Draw(elm.Location.X, elm.Location.Y, false);
                }

                if (elm.Body is GraphicsPolygon)
                {
                    GraphicsPolygon gp = elm.Body as GraphicsPolygon;
                    gp.Graphics = graphics;
                    gp.Draw(elm.Location.X, elm.Location.Y, false);
                }

                if (elm.Body is GraphicsSizeArrow)
                {
                    GraphicsSizeArrow gs = elm.Body as GraphicsSizeArrow;
                    gs.Graphics = graphics;
                    gs.Draw(elm.Location.X, elm.Location.Y, false);
                }

                if (elm.Body is GraphicsFreehandLine)
                {
                    GraphicsFreehandLine gf = elm.Body as GraphicsFreehandLine;
                    gf.Graphics = graphics;
                    gf.Draw(elm.Location.X, elm.Location.Y, false);
                }
            }
            // Demo.DrawRegLine runs on every page unless the selected printer's name equals the
            // literal compared here.
            if (m_printDocument.PrinterSettings.PrinterName != "PDF Maker Pilot")
                Demo.DrawRegLine(graphics, m_document);
        }
	}

	/// <summary>
	/// Sets m_isDisplay to false so PrintPage renders at the printer's resolution.
	/// </summary>
	class PrintCommand : PrintCommandBase
	{
		public PrintCommand()
		{
			m_isDisplay = false;

			checkEnableState();
		}

		public override void Execute(bool addToHistory)
		{
            PrintDialog pd = new PrintDialog();
            pd.UseEXDialog = true;
            
            // Copied from the document on every run, so the dialog opens on the document's printer
            // and page setup.
            PrintDocument.PrinterSettings = Document.PageSettings.PrinterSettings;
            PrintDocument.DefaultPageSettings = Document.PageSettings;
            
            pd.Document = PrintDocument;
            
            // A page range is offered only for documents with more than one page; a 5-page
            // document gets 1 to 5 as both the default and the limits.
            if (1 < Document.PageCount)
            {
                pd.AllowSomePages = true;
                pd.PrinterSettings.FromPage = 1;
                pd.PrinterSettings.ToPage = Document.PageCount;

                pd.PrinterSettings.MinimumPage = 1;
                pd.PrinterSettings.MaximumPage = Document.PageCount;
            }

            if (DialogResult.OK == pd.ShowDialog())
            {
                // Because pd.Document is set, pd.PrinterSettings are the PrintDocument's own
                // settings; All Pages resets the range to 1..PageCount, which PrintPage uses to
                // stop.
                if (System.Drawing.Printing.PrintRange.AllPages == pd.PrinterSettings.PrintRange)
                {
                    pd.PrinterSettings.FromPage = 1;
                    pd.PrinterSettings.ToPage = Document.PageCount;
                }

                // FromPage is one-based, so a start at page 2 becomes index 1.
                CurrentPage = PrintDocument.PrinterSettings.FromPage - 1;
                PrintDocument.Print();
            }
		}

		/// <summary>
		/// Printing cannot be undone: UnExecute does nothing and Reversible reports false.
		/// </summary>
		public override void UnExecute()
		{
		}

		public override bool Reversible()
		{
			return (false);
		}
	}

    /// <summary>
    /// Replaces the automatic scroll done when a child control is activated: the position is kept
    /// while either edge of the control is visible, otherwise it moves by whole client heights.
    /// </summary>
    class MyFlowLayoutPanel : FlowLayoutPanel
    {
        protected override Point ScrollToControl(Control activeControl)
        {
            // With no control the current position is returned unchanged.
            if (null == activeControl) return AutoScrollPosition;

            // The base position is only used to measure how far away the control lies.
            Point scrollPoint = base.ScrollToControl(activeControl);

            int height = ClientRectangle.Height;

            // The control's bounds in this panel's client coordinates.
            Rectangle bounds = RectangleToClient(activeControl.Parent.RectangleToScreen(activeControl.Bounds));

            int activeBottom = AutoScrollPosition.Y - bounds.Bottom;
            // Both edges are measured back from AutoScrollPosition.Y, so the top lies the
            // control's height above the bottom value.
            int activeTop = AutoScrollPosition.Y - bounds.Top;

            // AutoScrollPosition.Y is zero or negative, so this test reduces to the bottom edge
            // lying between 0 and the client height; the next test does the same for the top edge.
            bool canPanTo = (AutoScrollPosition.Y - height <= activeBottom)
                && (!(activeBottom > AutoScrollPosition.Y));

            bool canPanFrom = (AutoScrollPosition.Y - height <= activeTop)
                && (!(activeTop > AutoScrollPosition.Y));

            if (canPanTo || canPanFrom)
            {
                return AutoScrollPosition;
            }

            // Integer division truncates toward zero: at position 0 with a base target of -900 and
            // height 400, (0 + 900) / 400 = 2; scrolling up from -1200 to -300 gives -2.
            int linesAway = (AutoScrollPosition.Y - scrollPoint.Y) / height;
            // When the control is less than one client height away but wholly outside the view,
            // the base position is used as is.
            if (0 == linesAway && (bounds.Bottom < 0 || bounds.Top > height)) return scrollPoint;

            // AutoScrollPosition is read as negative and set as positive, so the current offset is
            // negated and the step added: from offset 0 with 2 steps of 400 the panel scrolls to
            // 800.
            Point v = System.Drawing.Point.Empty;
            v -= new Size(AutoScrollPosition.X, AutoScrollPosition.Y);
            v += new Size(0, linesAway * height);
            AutoScrollPosition = v;

            return AutoScrollPosition;
        }

        /// <summary>
        /// Public entry to the protected ScrollControlIntoView, which calls ScrollToControl above.
        /// </summary>
        public void ScrollControlIntoViewEx(Control activeControl)
        {
            ScrollControlIntoView(activeControl);
        }
    }

    class PrintPreviewCommand : PrintCommandBase
    {
        /// <summary>
        /// One dialog is reused for every preview; its toolbar is rebuilt once in the constructor.
        /// </summary>
        PrintPreviewDialog m_printPreviewDialog = new PrintPreviewDialog();
        Icon m_icon;
        /// <summary>
        /// Set by the rebuilt toolbar button's Click handler and read after ShowDialog returns.
        /// </summary>
        bool m_isPrint = false;

        public PrintPreviewCommand()
        {
            // Preview draws at a fixed 100 per inch rather than the printer's resolution.
            m_isDisplay = true;

            m_printPreviewDialog.WindowState = FormWindowState.Maximized;
            createToolStripMenu();
            
            checkEnableState();
        }

        public Icon Icon
        {
            set
            {
                m_icon = value;
                m_printPreviewDialog.Icon = m_icon;
            }
        }

        public override void Execute(bool addToHistory)
        {
            PrintDocument.PrinterSettings = Document.PageSettings.PrinterSettings;
            PrintDocument.DefaultPageSettings = Document.PageSettings;
            
            // Preview always starts at index 0 and covers 1..PageCount, so PrintPage stops after
            // the last page.
            CurrentPage = 0;
            PrintDocument.PrinterSettings.FromPage = 1;
            PrintDocument.PrinterSettings.ToPage = Document.PageCount;
            
            m_printPreviewDialog.Document = PrintDocument; ;
            m_isPrint = false;
            m_printPreviewDialog.ShowDialog();
            // ShowDialog is modal, so this is read only after the dialog has closed; when the
            // print button was used, a new PrintCommand runs on the same document.
            if (m_isPrint)
            {
                PrintCommand pc = new PrintCommand();
                pc.Document = Document;
                pc.Execute();
            }
        }

        public override void UnExecute()
        {
        }

        public override bool Reversible()
        {
            return (false);
        }

        /// <summary>
        /// Swaps the preview toolbar's first button for a new one with the same text and image
        /// whose Click goes to Item_Click; the dialog's second child control is treated as that
        /// toolbar.
        /// </summary>
        private void createToolStripMenu()
        {
            ToolStrip printToolStrip = new ToolStrip();
            printToolStrip.Items.Add("");
            ToolStripItem i = printToolStrip.Items[0];
            i.Text = ((ToolStrip)m_printPreviewDialog.Controls[1]).Items[0].Text;
            i.Image = ((ToolStrip)m_printPreviewDialog.Controls[1]).Items[0].Image;
            i.Click += Item_Click;
            
            int count = ((ToolStrip)m_printPreviewDialog.Controls[1]).Items.Count;
            
            for (int index = 0; index < count; index++)
            {
                // A ToolStripItem belongs to one ToolStrip at a time, so adding it here moves it;
                // Items[0] is each original button in turn, and the dialog's toolbar ends up
                // empty.
                printToolStrip.Items.Add(((ToolStrip)m_printPreviewDialog.Controls[1]).Items[0]);
            }
            
            ((ToolStrip)m_printPreviewDialog.Controls[1]).Items.Clear();
            
            ((ToolStrip)m_printPreviewDialog.Controls[1]).Items.Add(printToolStrip.Items[0]);

            // Once the new button moves back, the originals sit at index 0 onward here; taking
            // index 1 count - 1 times returns the second to last originals, so with five buttons
            // the first stays out.
            for (int index = 0; index < count - 1; index++)
            {
                ((ToolStrip)m_printPreviewDialog.Controls[1]).Items.Add(printToolStrip.Items[1]);
            }
        }

        /// <summary>
        /// Closes the preview and flags Execute to print; the modal ShowDialog there returns only
        /// after this handler finishes.
        /// </summary>
        private void Item_Click(object sender, EventArgs e)
        {
            m_printPreviewDialog.Close();
            m_isPrint = true;
        }
    }
}
