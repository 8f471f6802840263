namespace PDFDocumentComponents
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;

  /// <summary>
  /// Document view that puts one PageControl per page into a scrolling flow panel; the focused
  /// page is the selected page view.
  /// </summary>
  public class FlowLayoutDocumentControl : UserControl, IGraphicsDocumentView
  {
    /// <summary>
    /// Declared for the view contract; this view has no way to reorder its pages.
    /// </summary>
    public event EventHandler PageViewsChanged;

    private List<PageControl> m_pageViews = new List<PageControl>();
    private PageControl m_selectedPageView = null;
    private DocumentPresenter m_docPresenter;
    private IContainer components = null;
    private MyFlowLayoutPanel m_flowLayoutPanel;

    public FlowLayoutDocumentControl(DocumentPresenter docPresenter)
    {
      if (null == docPresenter)
      {
        // A null presenter is rejected before any control is built.
        throw new NullReferenceException("docPresenter");
      }

      initializeComponent();

      m_docPresenter = docPresenter;
      // Registers this control as the presenter's view, so the presenter drives it from here on.
      m_docPresenter.DocumentView = this;
    }

    public DocumentPresenter DocumentPresenter
    {
      get { return m_docPresenter; }
    }

    /// <summary>
    /// The page control that last got the focus, or null when the document has no pages.
    /// </summary>
    public IGraphicsPageView SelectedPageView
    {
      get { return m_selectedPageView; }
      set
      {
        PageControl pageView = value as PageControl;
        if (m_selectedPageView == pageView)
        {
          return;
        }
        // Clears the outgoing page's active and temporary borders so only the new page shows
        // them.
        if (null != m_selectedPageView)
        {
          m_selectedPageView.PagePresenter.ResetActiveBorder();
          m_selectedPageView.PagePresenter.ResetTempBorder();
        }
        m_selectedPageView = pageView;
        if (null == m_selectedPageView)
        {
          return;
        }
        m_flowLayoutPanel.ScrollControlIntoViewEx(m_selectedPageView);
        m_docPresenter.SelectedPageIndex = m_pageViews.IndexOf(m_selectedPageView);
      }
    }

    public int SelectedIndex
    {
      get { return m_pageViews.IndexOf(m_selectedPageView); }
      set
      {
        // Values outside 0..Count-1 leave the selection unchanged.
        if ((-1 < value) && (value < m_pageViews.Count))
        {
          SelectedPageView = m_pageViews[value];
        }
      }
    }

    public void AfterProcessPages()
    {
      this.Invalidate();
    }

    public void OpenDocument()
    {
      // The presenter builds the pages first; this fills m_pageViews through
      // CreatePagePresenter.
      m_docPresenter.CreatePages();

      // Layout is suspended while all pages are added so it runs once at the end.
      m_flowLayoutPanel.SuspendLayout();
      for (int i = 0; i < m_pageViews.Count; ++i)
      {
        m_flowLayoutPanel.Controls.Add(m_pageViews[i]);
      }
      m_flowLayoutPanel.ResumeLayout(false);
      m_flowLayoutPanel.PerformLayout();

      // Only the first page is selected when the document opens.
      if (0 != m_pageViews.Count)
      {
        SelectedPageView = m_pageViews[0];
        m_pageViews[0].Focus();
      }
    }

    public void CloseDocument()
    {
      // The presenter deletes its pages before the page controls are removed; the focus moves
      // off them first, so a focused control is never the one being removed.
      m_docPresenter.DeletePages();
      m_flowLayoutPanel.Focus();

      m_flowLayoutPanel.SuspendLayout();
      PageControl[] oldViews = m_pageViews.ToArray();
      m_flowLayoutPanel.Controls.Clear();
      m_pageViews.Clear();
      foreach (PageControl oldView in oldViews)
        oldView.Dispose();
      m_selectedPageView = null;
      m_flowLayoutPanel.ResumeLayout(false);
      m_flowLayoutPanel.PerformLayout();
    }

    public void SetMode(Mode mode)
    {
      for (int i = 0, c = m_pageViews.Count; i < c; ++i)
      {
        m_pageViews[i].PagePresenter.Mode = mode;
      }
    }

    public void ResetMode(Mode mode)
    {
      for (int i = 0; i < m_pageViews.Count; ++i)
      {
        // Pages in the given mode return to General; then only the current page gets that mode.
        if (m_pageViews[i].PagePresenter.Mode == mode)
        {
          m_pageViews[i].PagePresenter.Mode = Mode.General;
        }
      }

      PagePresenter pagePresenter = GetCurrentPagePresenter();
      if (null != pagePresenter)
      {
        pagePresenter.Mode = mode;
      }
    }

    public void ResetBorders()
    {
      for (int i = 0, c = m_pageViews.Count; i < c; ++i)
      {
        m_pageViews[i].PagePresenter.ResetActiveBorder();
        m_pageViews[i].PagePresenter.DocumentPresenter = m_docPresenter;
      }
    }

    public PagePresenter GetCurrentPagePresenter()
    {
      if (null == m_selectedPageView)
      {
        return null;
      }
      return m_selectedPageView.PagePresenter;
    }

    // Used by program internally.
    public PagePresenter CreatePagePresenter(GraphicsPage page, int pageNumber)
    {
      PagePresenter pagePresenter = new PagePresenter(page);
      pagePresenter.DocumentPresenter = m_docPresenter;
      PageControl pageView = new PageControl(pagePresenter);

      pagePresenter.PageView = pageView;
      pageView.BorderStyle = BorderStyle.FixedSingle;
      Size contentSize = pagePresenter.GetPageSize();
      // Grows the control by its border and non-client size plus 2 pixels, so the page content
      // fits the client area.
      pageView.Size = contentSize + pageView.Size - pageView.ClientSize + new Size(2, 2);
      pageView.Init();

      // Names are 1-based; page 0 becomes "page_1".
      pageView.Name = "page_" + (pageNumber + 1).ToString();
      m_pageViews.Add(pageView);
      pageView.GotFocus += new EventHandler(this.pageView_GotFocus);
      return pagePresenter;
    }

    private void pageView_GotFocus(object sender, EventArgs e)
    {
      // A page that takes the focus, by a click or from the keyboard, becomes the selected page.
      SelectedPageView = sender as PageControl;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void initializeComponent()
    {
      this.m_flowLayoutPanel = new MyFlowLayoutPanel();
      this.SuspendLayout();
      // 
      // m_flowLayoutPanel
      // 
      this.m_flowLayoutPanel.AutoScroll = true;
      this.m_flowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_flowLayoutPanel.Location = new System.Drawing.Point(0, 0);
      this.m_flowLayoutPanel.Name = "flowLayoutPanel1";
      this.m_flowLayoutPanel.Size = new System.Drawing.Size(150, 150);
      this.m_flowLayoutPanel.TabIndex = 0;
      // 
      // FlowLayoutDocumentControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.LightSteelBlue;
      this.Controls.Add(this.m_flowLayoutPanel);
      this.Margin = new System.Windows.Forms.Padding(0);
      this.Name = "FlowLayoutDocumentControl";
      this.ResumeLayout(false);
    }
  }
}
