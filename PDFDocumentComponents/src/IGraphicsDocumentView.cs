using System;

namespace PDFDocumentComponents
{
    /// <summary>
    /// View of a whole document. The view registers itself with its DocumentPresenter, which then
    /// opens and closes the document in it; the view calls back CreatePages and DeletePages and
    /// makes one PagePresenter with its page view per page through CreatePagePresenter.
    /// </summary>
    public interface IGraphicsDocumentView
    {
        /// <summary>
        /// Raised when the user has changed the order of the page views.
        /// </summary>
        event EventHandler PageViewsChanged;

        DocumentPresenter DocumentPresenter { get; }
        IGraphicsPageView SelectedPageView { get; set; }
        int SelectedIndex { get; set; }

        void OpenDocument();
        void CloseDocument();
        void AfterProcessPages();
        void SetMode(Mode mode);
        void ResetMode(Mode mode);
        void ResetBorders();
        PagePresenter GetCurrentPagePresenter();
        PagePresenter CreatePagePresenter(GraphicsPage page, int pageNumber);
    }
}
