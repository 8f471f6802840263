/*
 * Base for commands that change an element's size. It keeps the element, its old and new size and
 * the unscaled invalid rectangles from before and after the change, and repaints through the page
 * presenter of the page that holds the element. OnlyUpdate redraws the border and the view.
 * updateParentPage repaints both the area the element used to cover and the area it covers now,
 * then can make the element active.
 */
using System.Drawing;

namespace PDFDocumentComponents
{
    public abstract class ElementCommandWithSizeChanging : Command
    {
        protected UIElement m_element;
        protected SizeF m_oldSize;
        protected SizeF m_newSize;
        protected RectangleF m_oldUnScaledInvalidRect;
        protected RectangleF m_newUnScaledInvalidRect;

        protected ElementCommandWithSizeChanging()
        {
        }

        public override void OnlyUpdate()
        {
            GraphicsPage page = m_element.Body.Page as GraphicsPage;
            // Elements whose body page is not a GraphicsPage have no presenter to refresh, so
            // nothing is redrawn.
            if (page == null)
            {
                return;
            }

            PagePresenter presenter = m_docPresenter.GetPagePresenter(page);
            if (presenter == null)
            {
                return;
            }

            presenter.UpdateBorder();
            presenter.UpdateView();
        }

        protected virtual void updateParentPage()
        {
            updateParentPage(this.AllowUpdating);
        }

        protected virtual void updateParentPage(bool allowUpdating)
        {
            GraphicsPage page = m_element.Body.Page as GraphicsPage;
            if (page == null)
            {
                return;
            }
            PagePresenter presenter = m_docPresenter.GetPagePresenter(page);

            if (!presenter.ContainsFocus)
            {
                presenter.FocusView();
            }

            // The union covers old and new bounds in one invalidation. For example, old
            // (0,0,10,10) and new (5,5,20,20) give (0,0,25,25), so the area the element left
            // behind is repainted too.
            presenter.UnScaledInvalidateView(RectangleF.Union(m_oldUnScaledInvalidRect, m_newUnScaledInvalidRect));
            
            // When updating is not allowed, only the invalidated area is repainted. The active
            // element and its border stay as they were.
            if (allowUpdating)
            {
                presenter.SetActiveElementWithoutUpdate(m_element);
                presenter.UpdateBorder(m_element);
                presenter.UpdateView();
            }
        }
    }
}
