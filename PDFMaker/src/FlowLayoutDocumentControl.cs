/*
 * Shows a GraphicsDocument as a scrolling flow of PageControl instances, one per page. Selection,
 * active element and element-adding calls are forwarded to whichever page is currently selected.
 * Assigning Document tears down the old document's page controls and builds fresh ones, sized from
 * the new document's page dimensions, orientation and zoom. Focus on a page control makes it the
 * selected page, and that page's ActiveElementChanged is re-raised from this control. Setting
 * NewElement puts every page into PositionLocation mode; clearing it returns them to General.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using PDFDocumentComponents;

namespace PDFMaker
{
  internal class FlowLayoutDocumentControl : UserControl, IGraphicsDocumentView
  {
    /// <summary>
    /// Page controls in document order. They are rebuilt from scratch by createPageControls
    /// whenever a document is opened or ProcessPages runs.
    /// </summary>
    List<PageControl> m_pageControls = new List<PageControl>();
    GraphicsDocument m_document = null;  
    PageControl m_selectedPageControl = null;
    PDFDocumentComponents.Mode m_mode = PDFDocumentComponents.Mode.General;
    PDFDocumentComponents.UIElementBase m_newElement = null;
    /// <summary>
    /// True when NewElement was last assigned the element it already held; see the NewElement
    /// setter.
    /// </summary>
    bool m_repeat = false;   

    public FlowLayoutDocumentControl()
    {
      InitializeComponent();
    }

    #region IGraphicsDocumentView Members

    public event EventHandler SelectedPageViewChanged;
    public event EventHandler ActiveElementChanged;
    public event EventHandler ModeChanged;
    public event EventHandler DocumentOpened;
    public event EventHandler DocumentClosed;
    public event EventHandler PageViewsChanged;

    public PDFDocumentComponents.GraphicsDocument Document
    {
      get
      {
        return m_document;
      }
      set
      {
        if (m_document == value)
          return;
       
        // The old page controls are removed and the old document's View is cleared before the new
        // document is attached and its pages are built.
        if (null != m_document)
        {
          this.closeDocument();
          m_document.View = null;
          m_document = null;
        }

        if (null != value)
        {
          m_document = value;
          m_document.View = this;

          this.openDocument();
        }
      }
    }

    public PDFDocumentComponents.IGraphicsPageView SelectedPageView
    {
      get
      {
        return m_selectedPageControl;
      }
      set
      {
        if (m_selectedPageControl == value)
          return;

        // The as cast leaves the selection null when value is not a PageControl.
        m_selectedPageControl = value as PageControl;

        flowLayoutPanel1.ScrollControlIntoViewEx(m_selectedPageControl);

        if (null != this.SelectedPageViewChanged)
          SelectedPageViewChanged(this, new EventArgs());
      }
    }

    public PDFDocumentComponents.IGraphicsPageView[] PageViews
    {
      get { return this.m_pageControls.ToArray(); }
    }

    public PDFDocumentComponents.Mode Mode
    {
      get
      {
        return this.m_mode;
      }
      private set
      {
        // ModeChanged is raised on every assignment, even when the value is unchanged.
        this.m_mode = value;

        if (null != this.ModeChanged)
          this.ModeChanged(this, new EventArgs());
      }
    }

    public PDFDocumentComponents.UIElementBase NewElement
    {
      get { return this.m_newElement; }
      set 
      {
        // Reassigning the current element sets Repeat instead of replacing the element; any other
        // value, including null, clears Repeat. Example: ExecuteAddElementByDefault reassigns
        // NewElement to itself, so Repeat becomes true. Either way the page modes are reapplied.
        if (value == this.m_newElement)
        {
          m_repeat = true;
        }
        else
        {
          this.m_newElement = value;
          m_repeat = false;
        }

        this.setPagesMode();
      }
    }
    
    public bool Repeat
    {
      get { return this.m_repeat; }
    }
    
    public int GetCurrentPageNumber()
    {
      // Returns -1 when no page is selected; otherwise the number comes from the document's own
      // GetPageNumber.
      if (null == SelectedPageView)
        return -1; 
      PDFDocumentComponents.GraphicsPage currentPage = SelectedPageView.Page;

      int pageNumber = m_document.GetPageNumber(currentPage);

      return pageNumber; 
    }

    public PDFDocumentComponents.UIElement GetActiveElement()
    {
      if (null != this.SelectedPageView)
      {
        return this.SelectedPageView.GetActiveElement();
      }
      else
      {
        return null;
      }
    }

    public List<PDFDocumentComponents.UIElement> GetSelectedElements()
    {
      if (null != this.SelectedPageView)
      {
        return this.SelectedPageView.GetSelectedElements();
      }
      else
      {
        return null;
      }
    }

    /// <summary>
    /// Rebuilds every page control from the current document. This clears the selection and raises
    /// DocumentClosed, then DocumentOpened, and finally pushes the mode matching NewElement onto
    /// the new pages.
    /// </summary>
    public void ProcessPages()
    {
      if (null != m_document)
      {     
        this.closeDocument();
        this.openDocument();

        this.setPagesMode();
      }

      this.Invalidate();
    }
    
    public void AddElement(PDFDocumentComponents.UIElementBase body)
    {
      if (null == this.SelectedPageView)
        return;

      this.SelectedPageView.AddElement(body); 
    }

    public void AddElementAfterPositionLocation(PDFDocumentComponents.UIElementBase body)
    {
      this.NewElement = body;
    }

    /// <summary>
    /// Hands the pending element to the selected page and reassigns NewElement to itself, so Repeat
    /// becomes true and the page modes are reapplied. It then lets the page add the element at its
    /// default place. Without a selected page nothing happens.
    /// </summary>
    public void ExecuteAddElementByDefault()
    {
      if (null == this.SelectedPageView)
        return;

      this.SelectedPageView.AddElementAfterPositionLocation(NewElement);

      NewElement = NewElement;

      this.SelectedPageView.ExecuteAddElementByDefault();
    }

    /// <summary>
    /// Cancels a pending placement only while in PositionLocation mode; clearing NewElement drops
    /// the pages back to General through setPagesMode.
    /// </summary>
    public void SetModeBreakingPositionLocation()
    {
      if (Mode == PDFDocumentComponents.Mode.PositionLocation)
      {
        NewElement = null;
      }
    }
    #endregion

    #region Private Methods For AddNewElement

    private void setPagesMode()
    {
      // Order matters in the else branch: pages are reset using the old Mode before Mode becomes
      // General, because resetMode only clears pages whose mode equals the value passed.
      if (null != m_newElement)
      {
        this.Mode = PDFDocumentComponents.Mode.PositionLocation;
        this.setMode(this.Mode);
      }
      else
      {
        this.resetMode(this.Mode);
        this.Mode = PDFDocumentComponents.Mode.General;         
      }
    }

    private void setMode(PDFDocumentComponents.Mode mode)
    {
      for (int i = 0; i < this.m_pageControls.Count; i++)
      {
        this.m_pageControls[i].Mode = mode;
      }
    }

    private void resetMode(PDFDocumentComponents.Mode mode)
    {
      // Only pages in the given mode are changed; pages in any other mode keep theirs.
      for (int i = 0; i < this.m_pageControls.Count; i++)
      {
        if (this.m_pageControls[i].Mode == mode)
          this.m_pageControls[i].Mode = PDFDocumentComponents.Mode.General;
      }

      if (this.SelectedPageView != null)
      {
        // The selected page is set back to General as well.
        this.SelectedPageView.Mode = PDFDocumentComponents.Mode.General;
      }
    }
    #endregion

    private void openDocument()
    {
      this.createPageControls();
      
      // Layout is suspended while all pages are added, so the panel lays out once, at
      // PerformLayout.
      flowLayoutPanel1.SuspendLayout();

      flowLayoutPanel1.AutoScroll = true;

      for (int i = 0; i < m_pageControls.Count; i++)
      {
        flowLayoutPanel1.Controls.Add(m_pageControls[i]);

        // If the focus takes, pageControl_GotFocus makes the first page the selected page.
        if (0 == i)
        {
          m_pageControls[0].Focus();
        }
      }

      flowLayoutPanel1.ResumeLayout(false);
      flowLayoutPanel1.PerformLayout();

      if (null != this.DocumentOpened)
        this.DocumentOpened(this, new EventArgs());
    }

    private void closeDocument()
    {
      flowLayoutPanel1.Focus();
      flowLayoutPanel1.SuspendLayout();

      flowLayoutPanel1.Controls.Clear();

      this.m_pageControls.Clear();
      // Clearing the selection raises SelectedPageViewChanged only when a page was selected
      // before.
      this.SelectedPageView = null;

      flowLayoutPanel1.ResumeLayout(false);
      flowLayoutPanel1.PerformLayout();

      if (null != this.DocumentClosed)
        this.DocumentClosed(this, new EventArgs());
    }

    private void createPageControls()
    {
      for (int i = 0; i < m_document.PageCount; i++)
      {
        GraphicsPage page = m_document.GetPage(i) as GraphicsPage;

        PageControl pageView = new PageControl(page);
        pageView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

        float LogZoom = m_document.LogZoom;

        int pageWidth, pageHeight;

        // In landscape the document's width and height are swapped before scaling.
        if (m_document.Landscape)
        { 
          pageWidth = m_document.PageHeight; 
          pageHeight = m_document.PageWidth;
        } 
        else
        { 
          pageWidth = m_document.PageWidth;
          pageHeight = m_document.PageHeight;
        }

        // Page size is scaled by LogZoom and truncated, then 1 px is added. The frame difference
        // Size minus ClientSize is added next, plus 2 more px. Example: width 600 at LogZoom 1.5
        // gives 900, then 901. If Size exceeds ClientSize by 2, that becomes 901 + 2 + 2 = 905.
        System.Drawing.Size size = new System.Drawing.Size(
          (int)(pageWidth * LogZoom),
          (int)(pageHeight  * LogZoom));

        size += new System.Drawing.Size(1, 1);
        size += pageView.Size - pageView.ClientSize + new System.Drawing.Size(2 ,2);

        pageView.Size = size;
        pageView.Init();

        // Names are 1-based, so the first page is page_1; updatePageViewsNames recomputes them the
        // same way after reordering.
        pageView.Name = "page_" + (i + 1).ToString();
        
        this.m_pageControls.Add(pageView);

        pageView.GotFocus += new EventHandler(pageControl_GotFocus);

        pageView.ActiveElementChanged += new EventHandler(pageControl_ActiveElementChanged);
      }
    }

    private void pageControl_ActiveElementChanged(object sender, EventArgs e)
    {
      if (null != this.ActiveElementChanged)
        this.ActiveElementChanged(this, new EventArgs());
    }

    private void pageControl_GotFocus(object sender, EventArgs e)
    {
      if (!(sender is PageControl))
        return;

      // Only PageControl senders are accepted; focus on a page is what selects it.
      this.SelectedPageView = sender as PageControl;
    }

    /// <summary>
    /// Moves the control at sourceIndex to destIndex, where destIndex counts positions after the
    /// removal. Example: pages A B C D with source 0 and dest 2 give B C A D. Only m_pageControls
    /// is reordered; the list is then renamed and PageViewsChanged is raised.
    /// </summary>
    private void movePageControl(int sourceIndex, int destIndex)
    {
      List<PageControl> newPageControls = new List<PageControl>();

      int controlCount = this.m_pageControls.Count;

      for (int i = 0; i < controlCount; i++)
      {
        if (i != sourceIndex)
          newPageControls.Add(this.m_pageControls[i]);
      }

      newPageControls.Insert(destIndex, this.m_pageControls[sourceIndex]);

      this.m_pageControls.Clear();
      this.m_pageControls.AddRange(newPageControls);

      this.updatePageViewsNames();

      if (null != this.PageViewsChanged)
        this.PageViewsChanged(this, new EventArgs());
    }

    private void updatePageViewsNames()
    {
      for (int i = 0; i < m_pageControls.Count; i++)
      {
        PageControl view = m_pageControls[i] as PageControl;

        view.Name = "page_" + (i + 1).ToString();
      }
    }

    #region Designer GeneratedCode

    // Required designer variable.
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    MyFlowLayoutPanel flowLayoutPanel1;

    #region Component Designer generated code
    
    private void InitializeComponent()
    {
      flowLayoutPanel1 = new MyFlowLayoutPanel();
      this.SuspendLayout();
      // 
      // flowLayoutPanel1
      // 
      this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      this.flowLayoutPanel1.Name = "flowLayoutPanel1";
      this.flowLayoutPanel1.Size = new System.Drawing.Size(150, 150);
      this.flowLayoutPanel1.TabIndex = 0;
      // 
      // FlowLayoutDocumentControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.LightSteelBlue;
      this.Controls.Add(this.flowLayoutPanel1);
      this.Margin = new System.Windows.Forms.Padding(0);
      this.Name = "FlowLayoutDocumentControl";
      this.ResumeLayout(false);

    }
    #endregion

    #endregion
  }
}
