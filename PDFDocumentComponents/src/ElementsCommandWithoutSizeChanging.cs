/*
 * Base for commands that act on a list of elements. It treats the page of the first element as the
 * page for the whole list. OnlyUpdate redraws that page's view. setPageElements makes the list the
 * presenter's selection, and resetPageElements clears the active border. Every path returns
 * quietly when the list is null or empty, when the first element is not on a GraphicsPage, or when
 * no presenter can be found.
 */
using System.Collections.Generic;

namespace PDFDocumentComponents
{
    public abstract class ElementsCommandWithoutSizeChanging : Command
    {
        protected List<UIElement> m_elements;

        protected ElementsCommandWithoutSizeChanging()
        {
        }

        #region implementation of Command
        public override void OnlyUpdate()
        {
            if (m_elements == null || m_elements.Count == 0)
            {
                return;
            }

            // Only the first element's page is looked up. Elements on other pages are not redrawn
            // by this call.
            GraphicsPage page = m_elements[0].Body.Page as GraphicsPage;
            if (page == null)
            {
                return;
            }

            PagePresenter presenter = m_docPresenter.GetPagePresenter(page);
            if (presenter == null)
            {
                return;
            }

            presenter.UpdateView();
        }
        #endregion

        /// <summary>
        /// Finds the page from the first element, then hands off to the overload that takes a page.
        /// </summary>
        protected void setPageElements()
        {
            if (m_elements == null || m_elements.Count == 0)
            {
                return;
            }
            GraphicsPage page = m_elements[0].Body.Page as GraphicsPage;
            if (page == null)
            {
                return;
            }

            setPageElements(page);
        }

        /// <summary>
        /// This overload takes the page directly and does not look at the elements' own pages. It
        /// passes m_elements to the presenter unchecked, whether or not it is null or empty.
        /// </summary>
        protected void setPageElements(GraphicsPage page)
        {
            if (m_docPresenter == null)
            {
                return;
            }
            PagePresenter pages = m_docPresenter.GetPagePresenter(page);
            if (pages == null)
            {
                return;
            }
            // The whole list becomes the selected elements of that page's presenter.
            pages.SetSelectedElements(m_elements);
        }

        protected void resetPageElements()
        {
            if (m_elements == null || m_elements.Count == 0)
            {
                return;
            }
            GraphicsPage page = m_elements[0].Body.Page as GraphicsPage;
            if (page == null)
            {
                return;
            }

            resetPageElements(page);
        }

        /// <summary>
        /// Needs the page but not the elements, so it can run even after the list has changed.
        /// </summary>
        protected void resetPageElements(GraphicsPage page)
        {
            if (m_docPresenter == null)
            {
                return;
            }
            PagePresenter pages = m_docPresenter.GetPagePresenter(page);
            if (pages == null)
            {
                return;
            }
            // Only the active border is reset. The list itself is not touched.
            pages.ResetActiveBorder();
        }
    }
}
