/*
 * Shows a document as one tab per page inside a tab control that lets the user drag tabs to
 * reorder them. Each page view comes from CreatePagePresenter and is appended to m_pageViews.
 * OpenDocument then wraps the views in tabs in list order, so tab i and view i stay paired. Tab
 * drags reorder the document's pages, the view list and the tab titles together. Tab selection is
 * forwarded to the document presenter as an index into m_pageViews. CloseDocument deletes the
 * pages and disposes every tab.
 */
namespace PDFDocumentComponents
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;

  public class TabDocumentControl : UserControl, IGraphicsDocumentView
  {
    public event EventHandler PageViewsChanged;

    /// <summary>
    /// The page views in page order. Index i matches tab i, and the drag handlers keep the two in
    /// step.
    /// </summary>
    private List<PageControl> m_pageViews = new List<PageControl>();
    private DocumentPresenter m_docPresenter;
    private IContainer components;
    private DraggingTabControl m_tabControl;

    public TabDocumentControl(DocumentPresenter docPresenter)
    {
      // A null presenter throws here, before any control is built.
      if (null == docPresenter)
      {
        throw new NullReferenceException("docPresenter");
      }

      // The controls are built before the handlers below are attached, so the attachments have a
      // tab control to refer to.
      initializeComponent();

      m_tabControl.SelectedIndexChanged += new EventHandler(this.m_tabControl_SelectedIndexChanged);
      m_tabControl.AfterTabMoved += new EventHandler(this.m_tabControl_AfterTabMoved);

      m_docPresenter = docPresenter;
      // The control registers itself as the presenter's view only after the event wiring is done.
      m_docPresenter.DocumentView = this;
    }

    public DocumentPresenter DocumentPresenter
    {
      get { return m_docPresenter; }
    }

    public IGraphicsPageView SelectedPageView
    {
      get 
      {
        // The getter returns null when no tab is selected or the selected tab is empty. Otherwise
        // it returns the tab's first child as a PageControl.
        TabPage tabPage = m_tabControl.SelectedTab;
        if (null == tabPage)
        {
          return null;
        }
        if (0 == tabPage.Controls.Count)
        {
          return null;
        }
        return tabPage.Controls[0] as PageControl;
      }
      set
      {
        TabPage currentTabPage = m_tabControl.SelectedTab;
        // The setter only selects a tab that holds the given view. If no tab holds it, nothing
        // changes. Before switching, it resets the active border and the temporary border of the
        // page being left.
        foreach (TabPage tabPage in m_tabControl.Controls)
        {
          if (tabPage.Controls.Contains(value as System.Windows.Forms.Control))
          {
            if (currentTabPage == tabPage)
            {
              return;
            }
            if ((null != currentTabPage) && (0 != currentTabPage.Controls.Count))
            {
              (currentTabPage.Controls[0] as PageControl).PagePresenter.ResetActiveBorder();
              (currentTabPage.Controls[0] as PageControl).PagePresenter.ResetTempBorder();
            }
            m_tabControl.SelectedTab = tabPage;
            break;
          }
        }
      }
    }

    public int SelectedIndex
    {
      // This is the position in m_pageViews, not the tab index, and it is -1 when no view is
      // selected.
      get { return m_pageViews.IndexOf(SelectedPageView as PageControl); }
      set
      {
        // An out-of-range value does not index the list. For example, 5 with three views passes
        // null to the setter.
        if ((-1 < value) && (value < m_pageViews.Count))
        {
          SelectedPageView = m_pageViews[value];
          return;
        }
        SelectedPageView = null;
      }
    }

    public void AfterProcessPages()
    {
      this.Invalidate();
    }

    public void OpenDocument()
    {
      // The presenter is asked to create its pages before the loop, which wraps whatever views
      // m_pageViews holds at that point.
      this.m_tabControl_Deselecting();

      // Layout is suspended so that all the tabs are added in one pass.
      this.m_tabControl.SuspendLayout();
      for (int i = 0; i < m_pageViews.Count; ++i)
      {
        MyTabPage tabPage = new MyTabPage();
        tabPage.Name = m_pageViews[i].Name;
        tabPage.Text = m_pageViews[i].Name;
        tabPage.AutoScroll = true;
        tabPage.BackColor = Color.LightSteelBlue;
        tabPage.Controls.Add(m_pageViews[i]);
        m_tabControl.Controls.Add(tabPage);
        // Only the first tab and its view receive focus.
        if (0 == i)
        {
          tabPage.Focus();
          m_pageViews[0].Focus();
        }
      }
      m_tabControl.ResumeLayout(false);
      m_tabControl.PerformLayout();
    }

    public void CloseDocument()
    {
      // The presenter deletes its pages before the tabs are removed.
      this.m_tabControl_Selected();
      m_tabControl.Focus();

      this.m_tabControl.SuspendLayout();
      // The tabs are copied out first, because Controls.Clear empties TabPages. Without the copy
      // they could not be disposed after removal.
      TabPage[] oldTabs = new TabPage[m_tabControl.TabPages.Count];
      ((System.Collections.ICollection)m_tabControl.TabPages).CopyTo(oldTabs, 0);
      this.m_tabControl.Controls.Clear();
      m_pageViews.Clear();
      foreach (TabPage oldTab in oldTabs)
        oldTab.Dispose();
      m_tabControl.ResumeLayout(false);
      m_tabControl.PerformLayout();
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
      // Every page in the given mode goes back to General, and then only the current page is set
      // to that mode. With pages 1 and 3 in the mode and page 2 current, only page 2 ends up in
      // it.
      for (int i = 0; i < m_pageViews.Count; ++i)
      {
        if (m_pageViews[i].PagePresenter.Mode == mode)
        {
          m_pageViews[i].PagePresenter.Mode = Mode.General;
        }
      }

      PagePresenter pagePresenter = m_docPresenter.GetCurrentPagePresenter();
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
        // Besides clearing borders, this reassigns the document presenter to each page presenter.
        m_pageViews[i].PagePresenter.DocumentPresenter = m_docPresenter;
      }
    }

    public PagePresenter GetCurrentPagePresenter()
    {
      System.Windows.Forms.Control control = null;
      if (m_tabControl.SelectedTab != null)
      {
        // When a tab is selected, its first child is taken to be its page view.
        control = m_tabControl.SelectedTab.Controls[0];
      }
      if (null != control)
      {
        PageControl pageView = control as PageControl;
        return pageView.PagePresenter;
      }
      return null;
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
      // The view is sized so that its client area fits the page, plus a 2-pixel margin. The margin
      // comes from Size minus ClientSize. For a 600x800 page in a view whose Size exceeds its
      // ClientSize by 2 pixels each way, the result is 604x804.
      Size buffed = contentSize + pageView.Size - pageView.ClientSize + new Size(2,2);
      pageView.Size = buffed;
      pageView.Init();
      
      // pageNumber is zero-based, so page 0 is named "page_1". The name later becomes the tab
      // title.
      pageView.Name = "page_" + (pageNumber + 1).ToString();
      // Views are appended in call order, which fixes their tab order in OpenDocument.
      m_pageViews.Add(pageView);
      pageView.FocusInvoked += new EventHandler(this.OnFocusInvoked);
      return pagePresenter;
    }

    private void m_tabControl_Deselecting()
    {
      m_docPresenter.CreatePages();
    }

    private void m_tabControl_Selected()
    {
      m_docPresenter.DeletePages();
    }

    private void OnFocusInvoked(object sender, EventArgs e)
    {

      // The handler reacts only to page views that sit in a tab of a tab control.
      if (!(sender is PageControl))
        return;
      PageControl pageControl = sender as PageControl;
      if (pageControl.Parent is TabPage)
      {
        TabPage page = pageControl.Parent as TabPage;
        
        if (page.Parent is TabControl)
        {
          TabControl tab = page.Parent as TabControl;
          if (tab.SelectedTab == page)
          {
            // The tab is already selected, so no selection change will fire. The selection handler
            // is called directly to forward the page and focus it.
            m_tabControl_SelectedIndexChanged(this, new EventArgs());
            if (!page.Focused)
            {
              page.Focus();
              page.Controls[0].Focus();
            }
          }
          else
          {
            // Selecting a different tab raises SelectedIndexChanged, which reports the new page to
            // the presenter.
            tab.SelectedTab = page;
            page.Focus();
            page.Controls[0].Focus();
          }
        }
      }
    }

    private void m_tabControl_MouseDown(object sender, MouseEventArgs e)
    {
      if (null != m_docPresenter)
      {
        m_docPresenter.CheckActive();
      }
      if (e.Button == MouseButtons.Right)
      {
        // The page context menu is a shared instance. Before it is shown, it is reconfigured for
        // the document and the page of the selected tab.
        UIContextMenu uiContextMenu = PageContextMenu.Instance(m_docPresenter.MainAppPresenter);

        // The selected tab index is used as the presenter's page index, which depends on tabs
        // staying in page order.
        if (-1 != m_tabControl.SelectedIndex)
        {
          (uiContextMenu as PageContextMenu).DocumentPresenter = m_docPresenter;
          (uiContextMenu as PageContextMenu).Page = m_docPresenter.GetPagePresenter(m_tabControl.SelectedIndex).Page;
          (uiContextMenu as PageContextMenu).CheckItemsStates();

          // A fresh ContextMenuStrip is filled with the items taken from the shared menu each time
          // the menu opens.
          ContextMenuStrip menu = new ContextMenuStrip();
          menu.SuspendLayout();
          menu.Items.AddRange(uiContextMenu.TakeItems());
          menu.ResumeLayout(false);
          menu.Show(System.Windows.Forms.Control.MousePosition);
        }
      }
    }

    // this function must occur right after the DragDrop... happen when mouse up.
    private void m_tabControl_AfterTabMoved(object sender, EventArgs e)
    {
      int sourceIndex = m_tabControl.DragIndex;
      int destIndex = m_tabControl.DropIndex;
      // A drop onto the tab's own position changes nothing.
      if (sourceIndex != destIndex)
      {
        // The document pages are moved first. Then the view list is reordered, and only after that
        // are the tab titles refreshed, because the titles are read from the reordered views'
        // names.
        m_docPresenter.MovePage(sourceIndex, destIndex);
        this.m_tabControl_AfterTabMoved(sourceIndex, destIndex);
        this.m_tabControl_AfterTabMoved();
      }
    }

    // skip moving case
    private void m_tabControl_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (m_tabControl.TabMoving)
      {
        return;
      }
      // Tabs and page views are out of sync while tabs are added or taken off; selection is not
      // forwarded then (after a page was deleted the tabs left while closing match the document).
      if (0 == m_tabControl.Controls.Count || m_tabControl.Controls.Count != m_pageViews.Count)
      {
        return;
      }
      // 한페이지를 drag and drop했을때, 느낌이 이상해서 ㅠㅠ. SelectedIndex가 0으로 되어 있어서.

      if (m_tabControl.SelectedTab == null)
      {
        // With no tab selected, the tab control's index is forwarded as it is.
        m_docPresenter.SelectedPageIndex = m_tabControl.SelectedIndex;
        return;
      }
      TabPage page = m_tabControl.SelectedTab;
      if (page.Controls[0] == null)
      {
        return;
      }
      page.Focus();
      page.Controls[0].Focus();
      // The view's own index (its page list), which the presenter compares with: while a dragged
      // tab is reselected its tab index is already the new one but the pages are not yet moved.
      m_docPresenter.SelectedPageIndex = SelectedIndex;
    }

    private void m_tabControl_AfterTabMoved(int sourceIndex, int destIndex)
    {
      // The dragged view is taken out and then reinserted at destIndex. Moving index 0 to 2 in
      // [A,B,C,D] gives [B,C,D], then [B,C,A,D].
      List<PageControl> temp = new List<PageControl>();

      for (int i = 0, c = m_pageViews.Count; i < c; ++i)
      {
        if (i != sourceIndex)
        {
          temp.Add(m_pageViews[i]);
        }
      }

      temp.Insert(destIndex, m_pageViews[sourceIndex]);
      m_pageViews.Clear();
      m_pageViews.AddRange(temp);

      // The views are renamed by their new positions before listeners are told that the views have
      // changed.
      this.updatePageControlName();
      if (null != PageViewsChanged)
      {
        PageViewsChanged(this, new EventArgs());
      }
    }

    private void updatePageControlName()
    {
      for (int i = 0, c = m_pageViews.Count; i < c; ++i)
      {
        PageControl pageView = m_pageViews[i];
        // Names follow list position, so after a move the names are again "page_1" to "page_N" in
        // order.
        pageView.Name = "page_" + (i + 1).ToString();
      }
    }

    private void m_tabControl_AfterTabMoved()
    {
      // This assumes there is one tab per view at the same index. Tab i takes the name of view i.
      for (int i = 0; i < m_tabControl.TabPages.Count; ++i)
      {
        TabPage tabPage = m_tabControl.TabPages[i];
        tabPage.Text = m_pageViews[i].Name;
      }
    }

    protected override void Dispose(bool disposing)
    {
      // Only the designer container is disposed here. The tab control is released through the base
      // class as a child control.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void initializeComponent()
    {
      this.m_tabControl = new DraggingTabControl();
      
      this.SuspendLayout();
      // 
      // m_tabControl
      // 
      this.m_tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_tabControl.Location = new System.Drawing.Point(0, 0);
      this.m_tabControl.Name = "tabControl1";
      // -1 while there are no tabs: the view opens its document from the constructor, and an
      // index past the (empty) tab list makes SelectedTab throw. The first tab added is selected.
      this.m_tabControl.SelectedIndex = -1;
      this.m_tabControl.Size = new System.Drawing.Size(150, 150);
      this.m_tabControl.TabIndex = 0;
      // Only MouseDown is wired here. The selection and drag handlers are attached in the
      // constructor.
      this.m_tabControl.MouseDown += new MouseEventHandler(this.m_tabControl_MouseDown);
      // 
      // TabDocumentControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.LightSteelBlue;
      this.Controls.Add(this.m_tabControl);
      this.Margin = new System.Windows.Forms.Padding(0);
      this.Name = "TabDocumentControl";
      this.ResumeLayout(false);
    }
  }
}
