/*
 * Shows a GraphicsDocument as tabs, one PageControl per page, and lets the user reorder pages by
 * dragging tabs. Assigning Document tears down the old tabs, and openDocument then has
 * createPageControls build a sized control per page before wrapping each in a TabPage, so list
 * index and tab index stay in step. NewElement drives Mode, switching the pages between Add and
 * Select. A dropped tab becomes a MovePageCommand on the document, after which the control list is
 * reordered and renumbered; TabCommand switches the main form to this view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using PDFDocumentComponents;

namespace PDFMaker
{
    internal class TabDocumentControl : UserControl, IGraphicsDocumentView
    {
        /// <summary>
        /// Page controls in tab order; entry i lives on tab i, which the right-click menu and
        /// updateTabsNames depend on.
        /// </summary>
        private List<PageControl> m_pageControls = new List<PageControl>();
        private Mode m_mode = Mode.Select;
        private GraphicsDocument m_document;
        private UIElementBase m_newElement;
        /// <summary>
        /// True when NewElement was assigned the same element it already held.
        /// </summary>
        private bool m_repeat;
        private System.ComponentModel.IContainer components = null;
        private DraggingTabControl tabControl1;

        public TabDocumentControl()
        {
            InitializeComponent();

	        tabControl1.SelectedIndexChanged += new EventHandler(tabControl1_SelectedIndexChanged);
	        tabControl1.MouseDown += new MouseEventHandler(tabControl1_MouseDown);
            tabControl1.AfterTabMoved += new EventHandler(tabControl1_AfterTabMoved);
        }

		public GraphicsDocument Document
 		{
	        get { return m_document; }
	        set
	        {
        		// Re-assigning the same document does nothing, so the tabs are not rebuilt.
        		if (m_document == value) return;

		        if (null != m_document)
                {
			        // Tabs are torn down while the old document still points at this view, then
			        // the link is cleared.
			        closeDocument();
			        m_document.View = null;
			        m_document = null;
		        }

		        if (null != value)
		        {
			        m_document = value;
			        m_document.View = this;

			        openDocument();
		        }
	        }
	    }

	    public IGraphicsPageView SelectedPageView
	    {
		    get
		    {
			    TabPage tabPage = tabControl1.SelectedTab;
			    if (null == tabPage) return null;
			    if (0 == tabPage.Controls.Count) return null;
            
			    return tabPage.Controls[0] as PageControl;
		    }
		    set
		    {
			    // Selects the first tab that directly contains the given view; an unmatched view
			    // leaves the selection unchanged.
			    foreach (TabPage tabPage in tabControl1.Controls)
			    {
				    if (tabPage.Controls.Contains((value as Control)))
				    {
					    tabControl1.SelectedTab = tabPage;
					    break;
				    }
			    }
		    }
	    }

	    public IGraphicsPageView[] PageViews
        {
	        get { return m_pageControls.ToArray(); }
        }

	    public Mode Mode
	    {
		    get { return m_mode; }

		    private set
		    {
    			m_mode = value;

	    		if (null != ModeChanged)
		    		ModeChanged(this, new EventArgs());
		    }
	    }

	    public UIElementBase NewElement
	    {
		    get { return m_newElement; }
		    // Setting the same element again marks a repeat instead of replacing it; either way
		    // the pages' mode is recomputed.
		    set
		    {
			    if (value == m_newElement)
			    {
				    m_repeat = true;
			    }
			    else
			    {
				    m_newElement = value;
				    m_repeat = false;
			    }
			    setPagesMode();
		    }
	    }

	    public bool Repeat
	    {
		    get { return m_repeat; }
	    }

        public int GetCurrentPageNumber()
        {
            if (null == SelectedPageView) return -1;

            PageBase page = this.SelectedPageView.Page;
            int index = m_document.GetPageNumber(page);

            return index;
        }

        public UIElement GetActiveElement()
        {
            if (null != SelectedPageView)
            {
                return SelectedPageView.GetActiveElement();
            }

            return null;
        }

        public List<UIElement> GetSelectedElements()
        {
            if (null != SelectedPageView)
            {
                return SelectedPageView.GetSelectedElements();
            }

            return null;
        }

	    public void ProcessPages()
	    {
		    if (null != m_document)
		    {
			    // Rebuilds every tab from the document's current pages, then re-applies the
			    // add/select mode to the new controls.
			    closeDocument();
			    openDocument();
			    setPagesMode();
		    }
		    this.Invalidate();
	    }


        public void AddElement(UIElementBase body)
        {
            if (null == SelectedPageView) return;

            SelectedPageView.AddElement(body);
        }

        public void AddElementAfterPositionLocation(UIElementBase body)
        {
            // Adds nothing itself; it stores the element and switches the pages into Add mode
            // through setPagesMode.
            NewElement = body;
        }

        public void ExecuteAddElementByDefault()
        {
            if (null == SelectedPageView) return;

            // Hands the pending element to the selected page, then re-assigns it to itself, which
            // sets Repeat to true and re-runs setPagesMode before the page's default add runs.
            SelectedPageView.AddElementAfterPositionLocation(this.NewElement);

            NewElement = NewElement;

            SelectedPageView.ExecuteAddElementByDefault();
        }
        
        public void SetModeBreakingPositionLocation()
        {
            // Leaving Add mode clears NewElement, which sends the pages back to Select; in any
            // other mode nothing changes.
            if (Mode == Mode.Add)
            {
                NewElement = null;
            }
        }


        private void setPagesMode()
        {
	        // In the Add branch ModeChanged fires before the pages switch; in the Select branch
	        // the pages are reset first, so resetMode still receives the previous mode.
	        if (null != m_newElement)
	        {
		        Mode = Mode.Add;
		        setMode(Mode);
	        }
	        else
	        {
		        resetMode(Mode);
		        Mode = Mode.Select;
	        }
        }

	    private void setMode(Mode mode)
	    {
		    for (int i = 0; i < m_pageControls.Count; i++)
		    {
			    m_pageControls[i].Mode = mode;
		    }
	    }

	    private void resetMode(Mode mode)
	    {
		    for (int i = 0; i < m_pageControls.Count; i++)
		    {
			    // Pages in a different mode from the one passed are left as they are.
			    if (m_pageControls[i].Mode == mode) m_pageControls[i].Mode = Mode.Select;
		    }

            if (SelectedPageView != null)
            {
                // The selected page also ends up in select mode, like the others.
                SelectedPageView.Mode = Mode.Select;
            }
        }

        private void openDocument()
        {
            // Fills m_pageControls; tabs are then added in the same order, so tab i holds
            // m_pageControls[i].
            createPageControls();

		tabControl1.SuspendLayout();
		for (int i = 0; i < m_pageControls.Count; i++)
		{
			TabPage tabPage = new TabPage();
			tabPage.Name = m_pageControls[i].Name;
			tabPage.Text = m_pageControls[i].Name;
			tabPage.AutoScroll = true;
			tabPage.BackColor = System.Drawing.Color.LightSteelBlue;
			tabPage.Controls.Add(m_pageControls[i]);
			tabControl1.Controls.Add(tabPage);

			if (0 == i)
			{
				tabPage.Focus();
				m_pageControls[0].Focus();
			}
		}
		tabControl1.ResumeLayout(false);
		tabControl1.PerformLayout();

		if (null != DocumentOpened)
			DocumentOpened(this, new System.EventArgs());
        }

        private void closeDocument()
        {
            // Focus moves to the tab control before the page controls that may hold it are removed
            // and disposed.
            this.tabControl1.Focus();

		tabControl1.SuspendLayout();
		// Tabs are copied out first because Controls.Clear empties the collection; they are
		// disposed only after removal.
		TabPage[] oldTabs = new TabPage[tabControl1.TabPages.Count];
		((System.Collections.ICollection)tabControl1.TabPages).CopyTo(oldTabs, 0);
		tabControl1.Controls.Clear();
		m_pageControls.Clear();
		foreach (TabPage oldTab in oldTabs)
			oldTab.Dispose();
		tabControl1.ResumeLayout(false);
		tabControl1.PerformLayout();

		if (null != DocumentClosed)
			DocumentClosed(this, new EventArgs());
        }

        private void createPageControls()
        {
            // Each control is sized to the zoomed page plus borders, with width and height swapped
            // in landscape. Example: a 595 by 842 portrait page at LogZoom 1.5 gives 892 by 1263
            // (the casts truncate), 893 by 1264 with the page border, then the control's
            // non-client size plus 2 per axis is added.
            for(int i=0; i < m_document.PageCount; i++)
		    {
			    PageControl pageControl;
			    GraphicsPage gpage = m_document.GetPage(i) as GraphicsPage;
			    pageControl = new PageControl(gpage);
			    pageControl.BorderStyle = BorderStyle.FixedSingle;

     		    float logZoom = m_document.LogZoom;

			    int pageWidth;
			    int pageHeight;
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

			    Size size = new Size((int)((float)pageWidth * logZoom), (int)((float)pageHeight * logZoom));
			    size += new Size(1, 1);	// for page border
			    size += pageControl.Size - pageControl.ClientSize + new Size(2, 2);	// for page control border
			    pageControl.Size = size;

			    pageControl.Init();
			    // Names are 1-based, so page 0 becomes page_1; openDocument uses the same name as
			    // the tab's Name and Text.
			    pageControl.Name = "page_" + (i + 1).ToString();

			    m_pageControls.Add(pageControl);

			    // Lets a click in a page select its tab, and lets element changes surface as this
			    // control's ActiveElementChanged.
			    pageControl.FocusInvoked += new EventHandler(pageControl_FocusInvoked);
				pageControl.ActiveElementChanged += new EventHandler(pageControl_ActiveElementChanged);
		    }
        }

	    private void pageControl_ActiveElementChanged(object sender, EventArgs e)
	    {
		    if (null != ActiveElementChanged)
			    ActiveElementChanged(this, new EventArgs());
	    }

	    private void pageControl_FocusInvoked(object sender, EventArgs e)
	    {
		    // Walks from the page control up through its TabPage to the TabControl and selects
		    // that tab, doing nothing if it is already selected.
		    if (!(sender is PageControl)) return;

		    PageControl pageControl = sender as PageControl;
		    if ((pageControl.Parent is TabPage))
		    {
			    TabPage tabPage = pageControl.Parent as TabPage;
			    if (tabPage.Parent is TabControl)
			    {
				    TabControl tabControl = tabPage.Parent as TabControl;
				    if (tabControl.SelectedTab == tabPage) return;

				    tabControl.SelectedTab = tabPage;
				    tabPage.Focus();
				    tabPage.Controls[0].Focus();
			    }
		    }
	    }

	    private void tabControl1_MouseDown(object sender, MouseEventArgs e)
	    {
		    if (e.Button == MouseButtons.Right)
		    {
			    // Points the shared page context menu at the selected tab's page and shows its
			    // items in a new strip at the cursor; nothing appears when no tab is selected.
			    UIContextMenu contextMenu = PageContextMenu.Instance();
			    if (-1 != tabControl1.SelectedIndex)
			    {
				    (contextMenu as PageContextMenu).Page = m_pageControls[tabControl1.SelectedIndex].Page;
				    ContextMenuStrip cm = new ContextMenuStrip();
				    cm.SuspendLayout();
				    cm.Items.AddRange(contextMenu.Items);
				    cm.ResumeLayout(false);
				    cm.Show(Control.MousePosition);
			    }
		    }
	    }

        private void tabControl1_AfterTabMoved(object sender, EventArgs e)
        {
            // DragIndex and DropIndex are the tab positions before and after the drag; equal
            // values mean nothing moved.
            int sourceIndex = tabControl1.DragIndex;
            int destIndex = tabControl1.DropIndex;

		    if (sourceIndex != destIndex)
		    {
			    MovePageCommand movePageCommand = new MovePageCommand();
			    movePageCommand.Document = m_document;
			    movePageCommand.SourceIndex = sourceIndex;
			    movePageCommand.DestIndex = destIndex;
			    // The document's page order changes only if the command is enabled, but the page
			    // controls below are reordered regardless.
			    if (movePageCommand.Enabled) movePageCommand.Execute();

                /*for real Drag'n'Drop*/
                movePageControl(sourceIndex, destIndex);

                updateTabsNames();
            }
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
	    {
            // Selection changes during a tab drag are ignored, so no focus moves or
            // SelectedPageViewChanged events fire mid-move.
            if (tabControl1.TabMoving) return;

            if (null == tabControl1.SelectedTab) return;
            TabPage tabPage = tabControl1.SelectedTab;
		    if (null == tabPage.Controls[0]) return;

		    tabPage.Focus();
		    tabPage.Controls[0].Focus();

		    if (null != SelectedPageViewChanged)
			    SelectedPageViewChanged(this, new EventArgs());
	    }

        private void movePageControl(int sourceIndex, int destIndex)
        {
            /*real Drag'n'Drop*/
		    List<PageControl> pageViews = new List<PageControl>();
		    int viewsCount = m_pageControls.Count;
		    for (int i = 0; i < viewsCount; i++)
		    {
			    if (i != sourceIndex)
				    pageViews.Add(m_pageControls[i]);
		    }
		    pageViews.Insert(destIndex, m_pageControls[sourceIndex]);
		    m_pageControls.Clear();
		    m_pageControls.AddRange(pageViews);
		    
		    updatePageViewsNames();

		    if (null != PageViewsChanged)
			    PageViewsChanged(this, new EventArgs());
        }

        private void updatePageViewsNames()
        {
            for (int i = 0; i < m_pageControls.Count; i++)
			{
				PageControl pageView = m_pageControls[i];
				pageView.Name = "page_" + (i+1).ToString();
			}
        }

        private void updateTabsNames()
        {
            // Tab i takes the name of m_pageControls[i], so labels read page_1, page_2 and so on
            // in tab order after a move.
            for (int i = 0; i < tabControl1.TabPages.Count; i++)
            {
                TabPage tabPage = tabControl1.TabPages[i];
                tabPage.Text = m_pageControls[i].Name;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

	    #region Component Designer generated code

	    /// <summary>
	    /// Required method for Designer support - do not modify
	    /// the contents of this method with the code editor.
	    /// </summary>
	    private void InitializeComponent()
	    {
		    this.tabControl1 = new PDFMaker.DraggingTabControl();
		    this.SuspendLayout();
		    // 
		    // tabControl1
		    // 
		    this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.tabControl1.Location = new System.Drawing.Point(0, 0);
		    this.tabControl1.Name = "tabControl1";
		    this.tabControl1.SelectedIndex = 0;
		    this.tabControl1.Size = new System.Drawing.Size(150, 150);
		    this.tabControl1.TabIndex = 0;
		    // 
		    // TabDocumentControl
		    // 
		    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		    this.BackColor = System.Drawing.Color.LightSteelBlue;
		    this.Controls.Add(this.tabControl1);
		    this.Margin = new System.Windows.Forms.Padding(0);
		    this.Name = "TabDocumentControl";
		    this.ResumeLayout(false);

	    }


	    #endregion

	    public event EventHandler SelectedPageViewChanged;
	    public event EventHandler ActiveElementChanged;
	    public event EventHandler ModeChanged;
	    public event EventHandler DocumentOpened;
        public event EventHandler DocumentClosed;
        public event EventHandler PageViewsChanged;
    }



    internal class TabCommand : Command
    {
        private MainForm m_form;

        /// <summary>
        /// With no form attached the command starts disabled and unchecked.
        /// </summary>
        public TabCommand()
        {
            checkEnableState();
            checkCheckState();
        }

        public MainForm Form
        {
            set
            {
                // Re-assigning the same form is skipped; otherwise the OnDocumentViewChanged
                // subscription moves to the new form and Enabled is re-evaluated.
                if (m_form == value) return;

                if (null != m_form)
                {
                    m_form.OnDocumentViewChanged -= new EventHandler(m_mainForm_OnDocumentViewChanged);
                }

                m_form = value;

                if (null != m_form)
                {
                    m_form.OnDocumentViewChanged += new EventHandler(m_mainForm_OnDocumentViewChanged);
                }

                checkEnableState();
            }
        }

        public override void Execute(bool addToHistory)
        {
            // Requires Form to have been set, since m_form is used here without a check.
            m_form.SetDocumentView(DocumentViewType.Tab);
        }

        public override void UnExecute()
        {
        }

        public override bool Reversible()
        {
            return false;
        }

        protected override void checkEnableState()
        {
            if (null != m_form)
            {
                Enabled = true;
            }
            else
            {
                Enabled = false;
            }
        }

        protected override void checkCheckState()
        {
            // Checked reflects whether the form currently shows the tab view and is refreshed when
            // the form raises OnDocumentViewChanged.
            if (m_form != null && DocumentViewType.Tab == m_form.DocumentViewType)
            {
                Checked = true;
            }
            else
            {
                Checked = false;
            }
        }

        private void m_mainForm_OnDocumentViewChanged(object sender, EventArgs e)
        {
            checkCheckState();
        }
    }
}
