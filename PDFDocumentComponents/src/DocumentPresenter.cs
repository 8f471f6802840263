using System;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Presenter of one open document. It owns the document, its undo history, its document view
    /// and one PagePresenter per page, and passes the pending new element on to the pages. Setting
    /// Document opens it in the view; the view calls back CreatePages and DeletePages.
    /// </summary>
    public class DocumentPresenter
    {
        #region Fields

        private MainAppPresenter m_appPresenter;
        private IGraphicsDocumentView m_documentView;
        private GraphicsDocument m_document;
        private CommandsHistory m_commandsHistory = new CommandsHistory();
        private PagePresenter[] m_pagePresenters = new PagePresenter[0];
        private int m_selectedPageIndex = -1;

        /// <summary>
        /// Pending new element, used only while there is no MainAppPresenter.
        /// </summary>
        private UIElementBase m_newElement;
        private bool m_repeat;

        #endregion

        #region Events

        public event EventHandler SelectedPageIndexChanged;
        public event EventHandler ActiveElementChanged;
        public event EventHandler PageViewsChanged;
        public event EventHandler ModeChanged;

        #endregion

        #region Constructors

        public DocumentPresenter()
        {
        }

        #endregion

        #region Properties

        public MainAppPresenter MainAppPresenter
        {
            get
            {
                return m_appPresenter;
            }
            set
            {
                m_appPresenter = value;
            }
        }

        /// <summary>
        /// The view registers itself here. An open document is closed in the old view and opened
        /// again in the new one.
        /// </summary>
        public IGraphicsDocumentView DocumentView
        {
            get
            {
                return m_documentView;
            }
            set
            {
                if (m_documentView == value)
                {
                    return;
                }
                if (m_documentView != null)
                {
                    m_documentView.PageViewsChanged -= new EventHandler(documentView_PageViewsChanged);
                    if (m_document != null)
                    {
                        m_documentView.CloseDocument();
                    }
                }
                m_documentView = value;
                if (m_documentView != null)
                {
                    m_documentView.PageViewsChanged += new EventHandler(documentView_PageViewsChanged);
                    if (m_document != null)
                    {
                        m_documentView.OpenDocument();
                        setPagesMode();
                        raisePageViewsChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Setting another document closes the old one in the view, opens the new one there and
        /// starts a new history. Null is allowed.
        /// </summary>
        public GraphicsDocument Document
        {
            get
            {
                return m_document;
            }
            set
            {
                if (m_document == value)
                {
                    return;
                }
                if (m_document != null && m_documentView != null)
                {
                    m_documentView.CloseDocument();
                }
                m_document = value;
                m_commandsHistory = new CommandsHistory();
                if (m_document != null && m_documentView != null)
                {
                    m_documentView.OpenDocument();
                    setPagesMode();
                }
                raisePageViewsChanged();
            }
        }

        public CommandsHistory CommandsHistory
        {
            get
            {
                return m_commandsHistory;
            }
        }

        public ProjectType Project
        {
            get
            {
                return m_appPresenter.Project;
            }
        }

        /// <summary>
        /// Element waiting to be placed; the pages go to PositionLocation while it is set. Setting
        /// the same element again turns Repeat on, which makes the add command prepare the next
        /// element of the same kind.
        /// </summary>
        public UIElementBase NewElement
        {
            get
            {
                if (m_appPresenter != null)
                {
                    return m_appPresenter.NewElement;
                }
                return m_newElement;
            }
            set
            {
                if (value == NewElement)
                {
                    m_repeat = true;
                }
                else
                {
                    if (m_appPresenter != null)
                    {
                        m_appPresenter.NewElement = value;
                    }
                    else
                    {
                        m_newElement = value;
                    }
                    m_repeat = false;
                }
                setPagesMode();
                raiseModeChanged();
            }
        }

        public bool Repeat
        {
            get
            {
                return m_repeat;
            }
        }

        public bool EraserState
        {
            get
            {
                return m_appPresenter != null && m_appPresenter.EraserState;
            }
        }

        public PagePresenter[] PagePresenters
        {
            get
            {
                return m_pagePresenters;
            }
        }

        /// <summary>
        /// Index of the selected page, -1 without pages. The view follows a new value.
        /// </summary>
        public int SelectedPageIndex
        {
            get
            {
                return m_selectedPageIndex;
            }
            set
            {
                if (m_selectedPageIndex == value)
                {
                    return;
                }
                m_selectedPageIndex = value;
                if (m_documentView != null && m_documentView.SelectedIndex != value)
                {
                    m_documentView.SelectedIndex = value;
                }
                if (SelectedPageIndexChanged != null)
                {
                    SelectedPageIndexChanged(this, new EventArgs());
                }
            }
        }

        #endregion

        #region Pages

        /// <summary>
        /// Called by the view when it opens the document: one page presenter and page view per
        /// page.
        /// </summary>
        public void CreatePages()
        {
            int count = m_document.PageCount;
            m_pagePresenters = new PagePresenter[count];
            for (int i = 0; i < count; i++)
            {
                GraphicsPage page = m_document.GetPage(i) as GraphicsPage;
                PagePresenter pagePresenter = m_documentView.CreatePagePresenter(page, i);
                pagePresenter.ActiveElementChanged += new EventHandler(pagePresenter_ActiveElementChanged);
                pagePresenter.ModeChanged += new EventHandler(pagePresenter_ModeChanged);
                m_pagePresenters[i] = pagePresenter;
            }
            SelectedPageIndex = (count > 0) ? 0 : -1;
        }

        /// <summary>
        /// Called by the view when it closes the document.
        /// </summary>
        public void DeletePages()
        {
            for (int i = 0; i < m_pagePresenters.Length; i++)
            {
                m_pagePresenters[i].ActiveElementChanged -= new EventHandler(pagePresenter_ActiveElementChanged);
                m_pagePresenters[i].ModeChanged -= new EventHandler(pagePresenter_ModeChanged);
            }
            m_pagePresenters = new PagePresenter[0];
            m_selectedPageIndex = -1;
        }

        /// <summary>
        /// Moves a page in the document and its presenter along with it; the selected page stays
        /// selected.
        /// </summary>
        public void MovePage(int sourceIndex, int destIndex)
        {
            if (sourceIndex == destIndex)
            {
                return;
            }
            PageBase page = m_document.GetPage(sourceIndex);
            m_document.DeletePage(page);
            m_document.InsertPage(destIndex, page);

            PagePresenter selected = GetPagePresenter(m_selectedPageIndex);
            PagePresenter moved = m_pagePresenters[sourceIndex];
            if (sourceIndex < destIndex)
            {
                System.Array.Copy(m_pagePresenters, sourceIndex + 1, m_pagePresenters, sourceIndex, destIndex - sourceIndex);
            }
            else
            {
                System.Array.Copy(m_pagePresenters, destIndex, m_pagePresenters, destIndex + 1, sourceIndex - destIndex);
            }
            m_pagePresenters[destIndex] = moved;
            m_selectedPageIndex = System.Array.IndexOf(m_pagePresenters, selected);
        }

        /// <summary>
        /// Builds the pages again, after a change of zoom or page setup. The selected page stays
        /// selected while it exists.
        /// </summary>
        public void ProcessPages()
        {
            if (m_document != null && m_documentView != null)
            {
                int selectedPageIndex = m_selectedPageIndex;
                m_documentView.CloseDocument();
                m_documentView.OpenDocument();
                if (selectedPageIndex >= 0 && selectedPageIndex < m_pagePresenters.Length)
                {
                    SelectedPageIndex = selectedPageIndex;
                }
                setPagesMode();
                raisePageViewsChanged();
            }
            if (m_documentView != null)
            {
                m_documentView.AfterProcessPages();
            }
        }

        /// <summary>
        /// Repaints every page, for example after a grid setting changed.
        /// </summary>
        public void RefreshView()
        {
            for (int i = 0; i < m_pagePresenters.Length; i++)
            {
                m_pagePresenters[i].RefreshView();
            }
        }

        public void ResetBorders()
        {
            if (m_documentView != null)
            {
                m_documentView.ResetBorders();
            }
        }

        /// <summary>
        /// Makes this document the active one of the main window.
        /// </summary>
        public void CheckActive()
        {
            if (m_appPresenter != null)
            {
                m_appPresenter.SetActive(this);
            }
        }

        /// <summary>
        /// Presenter of the selected page, or null.
        /// </summary>
        public PagePresenter GetCurrentPagePresenter()
        {
            if (m_documentView == null)
            {
                return null;
            }
            return m_documentView.GetCurrentPagePresenter();
        }

        public PagePresenter GetPagePresenter(int index)
        {
            if (index < 0 || index >= m_pagePresenters.Length)
            {
                return null;
            }
            return m_pagePresenters[index];
        }

        public PagePresenter GetPagePresenter(PageBase page)
        {
            for (int i = 0; i < m_pagePresenters.Length; i++)
            {
                if (m_pagePresenters[i].Page == page)
                {
                    return m_pagePresenters[i];
                }
            }
            return null;
        }

        #endregion

        #region Adding elements

        /// <summary>
        /// Puts an element on the selected page at once (images and tables).
        /// </summary>
        public void AddElement(UIElementBase body)
        {
            PagePresenter pagePresenter = GetCurrentPagePresenter();
            if (pagePresenter == null)
            {
                return;
            }
            pagePresenter.AddElement(body);
        }

        /// <summary>
        /// The element is placed by the next click on a page.
        /// </summary>
        public void AddElementAfterPositionLocation(UIElementBase body)
        {
            NewElement = body;
        }

        /// <summary>
        /// Places the pending element on the selected page without a click.
        /// </summary>
        public void ExecuteAddElementByDefault()
        {
            PagePresenter pagePresenter = GetCurrentPagePresenter();
            if (pagePresenter == null || NewElement == null)
            {
                return;
            }
            pagePresenter.AddElementAfterPositionLocation(NewElement);
            // The same element again turns Repeat on and keeps the pages waiting for the next one.
            NewElement = NewElement;
            pagePresenter.ExecuteAddElementByDefault();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// With an element pending every page waits for its position; without one the waiting
        /// pages return to General.
        /// </summary>
        private void setPagesMode()
        {
            if (m_documentView == null)
            {
                return;
            }
            if (NewElement != null)
            {
                m_documentView.SetMode(Mode.PositionLocation);
                return;
            }
            for (int i = 0; i < m_pagePresenters.Length; i++)
            {
                if (m_pagePresenters[i].Mode == Mode.PositionLocation)
                {
                    m_pagePresenters[i].Mode = Mode.General;
                }
            }
        }

        private void pagePresenter_ActiveElementChanged(object sender, EventArgs e)
        {
            if (ActiveElementChanged != null)
            {
                ActiveElementChanged(this, new EventArgs());
            }
        }

        private void pagePresenter_ModeChanged(object sender, EventArgs e)
        {
            // A page that left PositionLocation after the pending element was dropped takes the
            // other pages along.
            if (NewElement == null && (sender as PagePresenter).Mode != Mode.PositionLocation)
            {
                setPagesMode();
            }
            raiseModeChanged();
        }

        private void documentView_PageViewsChanged(object sender, EventArgs e)
        {
            raisePageViewsChanged();
        }

        private void raisePageViewsChanged()
        {
            if (PageViewsChanged != null)
            {
                PageViewsChanged(this, new EventArgs());
            }
        }

        private void raiseModeChanged()
        {
            if (ModeChanged != null)
            {
                ModeChanged(this, new EventArgs());
            }
        }

        #endregion
    }
}
