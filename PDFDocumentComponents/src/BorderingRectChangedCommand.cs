using System;
using System.Drawing;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Records a move or resize of one element. The bounding rectangle is taken when the command
    /// is created, before the change; Execute compares it with the current one and records the
    /// change when there is one.
    /// </summary>
    public class BorderingRectChangedCommand : ElementCommandWithSizeChanging
    {
        #region Datas

        private PointF m_oldLocation;
        private PointF m_newLocation;
        private bool m_stepAdding;

        #endregion

        #region Constructors

        public BorderingRectChangedCommand(UIElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            m_element = element;
            saveOldState();
        }

        /// <summary>
        /// The history gets an independent copy carrying the old and new rectangles.
        /// </summary>
        internal BorderingRectChangedCommand Clone()
        {
            BorderingRectChangedCommand cloneCommand = new BorderingRectChangedCommand(m_element);

            cloneCommand.AllowUpdating = this.AllowUpdating;
            cloneCommand.m_docPresenter = this.m_docPresenter;
            cloneCommand.m_stepAdding = this.m_stepAdding;
            cloneCommand.m_oldLocation = this.m_oldLocation;
            cloneCommand.m_newLocation = this.m_newLocation;
            cloneCommand.m_oldSize = this.m_oldSize;
            cloneCommand.m_newSize = this.m_newSize;
            cloneCommand.m_oldUnScaledInvalidRect = this.m_oldUnScaledInvalidRect;
            cloneCommand.m_newUnScaledInvalidRect = this.m_newUnScaledInvalidRect;

            return cloneCommand;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set for a step (nudge) of the element: a step only moves it, so only the location is
        /// recorded and put back.
        /// </summary>
        public bool StepAdding
        {
            set
            {
                m_stepAdding = value;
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
                m_newLocation = m_element.Location;
                m_newSize = m_stepAdding ? m_oldSize : m_element.Body.Size;

                // Recorded only if the rectangle really changed.
                Executed = (m_oldLocation != m_newLocation || m_oldSize != m_newSize);
                if (!Executed)
                {
                    return;
                }
                m_newUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();

                updateParentPage();
                cloneAndAddToHistory();

                // A further Execute of this instance records only what changes after this one.
                saveOldState();
            }
            else
            {
                setState(m_newLocation, m_newSize);
                updateParentPage();
            }
        }

        public override void UnExecute()
        {
            setState(m_oldLocation, m_oldSize);
            updateParentPage();
        }

        public override bool Reversible()
        {
            return true;
        }

        protected override void checkEnableState()
        {
            Enabled = (m_element != null);
        }

        private void saveOldState()
        {
            m_oldLocation = m_element.Location;
            m_oldSize = m_element.Body.Size;
            m_oldUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
        }

        private void setState(PointF location, SizeF size)
        {
            m_element.Location = location;
            // The size is set only when it differs, since setting it can lay the body out again.
            if (!m_stepAdding && m_element.Body.Size != size)
            {
                m_element.Body.Size = size;
            }
        }

        private void cloneAndAddToHistory()
        {
            CommandsHistory commandsHistory = m_docPresenter.CommandsHistory;
            if (commandsHistory != null)
            {
                commandsHistory.AddCommand(this.Clone());
            }
        }

        #endregion
    }
}
