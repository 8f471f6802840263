/*
 * Base for commands that change an element without changing its size. It repaints through the
 * presenter of the element's GraphicsPage. OnlyUpdate redraws the view but leaves the border
 * alone, and updateParentPage invalidates only the element's current area.
 */
namespace PDFDocumentComponents
{
    public abstract class ElementCommandWithoutSizeChanging : Command
    {
        protected UIElement m_element;

        protected ElementCommandWithoutSizeChanging()
        {
        }

        public override void OnlyUpdate()
        {
            GraphicsPage page = m_element.Body.Page as GraphicsPage;
            if (page == null)
            {
                return;
            }

            PagePresenter presenter = m_docPresenter.GetPagePresenter(page);
            if (presenter == null)
            {
                return;
            }

            // Unlike the size-changing base, the border is not recomputed here.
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
            // There is one rectangle to invalidate, with no old bounds to union with. The
            // element's current invalid rect is taken straight from the element.
            presenter.UnScaledInvalidateView(m_element.GetUnScaledInvalidRectForElement());
            
            // If updating is not allowed, the repaint is limited to the invalidated rect and the
            // active element is not changed.
            if (allowUpdating)
            {
                presenter.SetActiveElementWithoutUpdate(m_element);
                presenter.UpdateView();
            }
        }
    }
}
