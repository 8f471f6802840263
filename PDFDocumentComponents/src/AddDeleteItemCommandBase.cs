using System.Drawing;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Adds an element to a page or deletes it from the page, or sets or removes the page
    /// background. Undo is the inverse operation: a deleted element goes back to its old place
    /// in the z-order, an added one is taken off again, and the background that was replaced
    /// comes back.
    /// </summary>
    public class AddDeleteItemCommandBase : ElementCommandWithoutSizeChanging
    {
        #region Fields

        private AddDeleteItemCommandType m_type;
        private GraphicsPage m_page;

        /// <summary>
        /// The place of a deleted element in the z-order (0 is the top-most).
        /// </summary>
        private int m_index;

        /// <summary>
        /// The background before the command ran.
        /// </summary>
        private UIElement m_oldBackground;

        #endregion

        #region Constructors

        public AddDeleteItemCommandBase(AddDeleteItemCommandType type)
        {
            m_type = type;
        }

        public AddDeleteItemCommandBase Clone()
        {
            AddDeleteItemCommandBase command = new AddDeleteItemCommandBase(m_type);
            command.AllowUpdating = this.AllowUpdating;
            command.m_docPresenter = this.m_docPresenter;
            command.m_element = this.m_element;
            command.m_page = this.m_page;
            command.m_index = this.m_index;
            command.m_oldBackground = this.m_oldBackground;
            command.Executed = this.Executed;

            return command;
        }

        #endregion

        #region Properties

        public GraphicsPage Page
        {
            set
            {
                m_page = value;
            }
        }

        /// <summary>
        /// The element to add or delete, or the new background. DeleteBackground does not need
        /// it: it removes the page's current background.
        /// </summary>
        public UIElement Element
        {
            set
            {
                m_element = value;
            }
        }

        #endregion

        #region Methods

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }

            if (addToHistory)
            {
                // The state to restore is taken on the user run only; redo keeps it.
                m_oldBackground = m_page.Background;
                if (m_type == AddDeleteItemCommandType.DeleteElement)
                {
                    m_index = m_page.GetElementNumber(m_element);
                }
            }

            switch (m_type)
            {
                case AddDeleteItemCommandType.AddElement:
                    m_page.AddElement(m_element);
                    updateAfterAdding();
                    break;
                case AddDeleteItemCommandType.DeleteElement:
                    removeElement();
                    break;
                case AddDeleteItemCommandType.AddBackground:
                    m_page.Background = m_element;
                    updateBackground();
                    break;
                case AddDeleteItemCommandType.DeleteBackground:
                    m_page.Background = null;
                    updateBackground();
                    break;
            }

            if (addToHistory)
            {
                Executed = true;
                addCloneToHistory();
            }
        }

        public override void UnExecute()
        {
            switch (m_type)
            {
                case AddDeleteItemCommandType.AddElement:
                    removeElement();
                    break;
                case AddDeleteItemCommandType.DeleteElement:
                    m_page.InsertElement(m_index, m_element);
                    updateAfterAdding();
                    break;
                case AddDeleteItemCommandType.AddBackground:
                case AddDeleteItemCommandType.DeleteBackground:
                    m_page.Background = m_oldBackground;
                    updateBackground();
                    break;
            }
        }

        public override bool Reversible()
        {
            return true;
        }

        public override void OnlyUpdate()
        {
            PagePresenter presenter = getPagePresenter();
            if (presenter == null)
            {
                return;
            }
            presenter.UpdateView();
        }

        protected override void checkEnableState()
        {
            if (m_page == null)
            {
                Enabled = false;
                return;
            }
            if (m_type == AddDeleteItemCommandType.DeleteBackground)
            {
                Enabled = m_page.Background != null;
                return;
            }
            Enabled = CheckEnabledState(m_element, m_type);
        }

        /// <summary>
        /// An element to delete must lie on its page (the background does not: it goes with
        /// DeleteBackground).
        /// </summary>
        public static bool CheckEnabledState(UIElement element, AddDeleteItemCommandType type)
        {
            if (element == null)
            {
                return false;
            }
            if (type == AddDeleteItemCommandType.DeleteElement)
            {
                GraphicsPage page = element.Body.Page as GraphicsPage;
                return page != null && page.GetElementNumber(element) != -1;
            }
            return true;
        }

        public static Command CreateCommand(DocumentPresenter docPresenter, GraphicsPage page, UIElement element,
            AddDeleteItemCommandType type)
        {
            AddDeleteItemCommandBase command = new AddDeleteItemCommandBase(type);
            command.DocumentPresenter = docPresenter;
            command.Page = page;
            command.Element = element;

            return command;
        }

        /// <summary>
        /// Takes the element off the page; the selection is dropped first, so no border stays
        /// on an element that is gone.
        /// </summary>
        private void removeElement()
        {
            PagePresenter presenter = getPagePresenter();
            if (presenter != null)
            {
                presenter.ResetActiveBorderWithoutUpdate();
            }
            RectangleF invalidRect = m_element.GetUnScaledInvalidRectForElement();
            m_page.RemoveElement(m_element);

            if (presenter == null)
            {
                return;
            }
            presenter.UnScaledInvalidateView(invalidRect);
            if (AllowUpdating)
            {
                presenter.UpdateView();
            }
        }

        /// <summary>
        /// Repaints the added element; with updating allowed it also becomes the active one.
        /// </summary>
        private void updateAfterAdding()
        {
            PagePresenter presenter = getPagePresenter();
            if (presenter == null)
            {
                return;
            }
            presenter.UnScaledInvalidateView(m_element.GetUnScaledInvalidRectForElement());
            if (AllowUpdating)
            {
                presenter.SetActiveElement(m_element);
                presenter.UpdateView();
            }
        }

        private void updateBackground()
        {
            PagePresenter presenter = getPagePresenter();
            if (presenter == null)
            {
                return;
            }
            presenter.RefreshView();
        }

        private PagePresenter getPagePresenter()
        {
            if (m_docPresenter == null || m_page == null)
            {
                return null;
            }
            return m_docPresenter.GetPagePresenter(m_page);
        }

        private void addCloneToHistory()
        {
            CommandsHistory history = m_docPresenter.CommandsHistory;
            if (history != null)
            {
                history.AddCommand(this.Clone());
            }
        }

        #endregion
    }
}
