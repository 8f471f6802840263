using System;
using System.Drawing;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Records a crop of an image element. The shown part of the picture (in page units, as
    /// ImageBase.GetScaledCroppingRect gives it) and the element's location are taken when the
    /// command is created; Execute records the change when there is one. Crop keeps the scale of
    /// the picture, so cropping to a recorded part puts the old state back.
    /// </summary>
    public class CroppingRectChangedCommand : ElementCommandWithSizeChanging
    {
        #region Datas

        private PointF m_oldLocation;
        private PointF m_newLocation;
        private RectangleF m_oldCroppingRect;
        private RectangleF m_newCroppingRect;

        #endregion

        #region Constructors

        public CroppingRectChangedCommand(UIElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            if (!(element.Body is ImageBase))
            {
                throw new ArgumentException("not valid type");
            }
            m_element = element;
            saveOldState();
        }

        internal CroppingRectChangedCommand Clone()
        {
            CroppingRectChangedCommand cloneCommand = new CroppingRectChangedCommand(m_element);

            cloneCommand.AllowUpdating = this.AllowUpdating;
            cloneCommand.m_docPresenter = this.m_docPresenter;
            cloneCommand.m_oldLocation = this.m_oldLocation;
            cloneCommand.m_newLocation = this.m_newLocation;
            cloneCommand.m_oldCroppingRect = this.m_oldCroppingRect;
            cloneCommand.m_newCroppingRect = this.m_newCroppingRect;
            cloneCommand.m_oldUnScaledInvalidRect = this.m_oldUnScaledInvalidRect;
            cloneCommand.m_newUnScaledInvalidRect = this.m_newUnScaledInvalidRect;

            return cloneCommand;
        }

        #endregion

        #region Properties

        protected ImageBase image
        {
            get
            {
                return m_element.Body as ImageBase;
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
                m_newCroppingRect = image.GetScaledCroppingRect();

                // Recorded only if the crop or the place really changed.
                Executed = (m_oldLocation != m_newLocation || m_oldCroppingRect != m_newCroppingRect);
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
                setState(m_newLocation, m_newCroppingRect);
                updateParentPage();
            }
        }

        public override void UnExecute()
        {
            setState(m_oldLocation, m_oldCroppingRect);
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
            m_oldCroppingRect = image.GetScaledCroppingRect();
            m_oldUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
        }

        private void setState(PointF location, RectangleF croppingRect)
        {
            image.Crop(croppingRect.Location, croppingRect.Size);
            m_element.Location = location;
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
