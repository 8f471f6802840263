/*
 * Serves as a base for active borders that move or resize one UIElement. Construction and each
 * Update create a BorderingRectChangedCommand for the element and record its bordering rectangle
 * as a baseline. On mouse up it executes the command in general mode, sizes a newly added element
 * in adding mode, or restores the baseline after drag and drop. computeRect keeps the inherited
 * m_rect equal to the element's bordering rectangle.
 */
using System;
using System.Drawing;
namespace PDFDocumentComponents
{
    abstract class MoveResizeActiveBorderBase : ActiveBorderBase
    {
        #region Constructors

        /// <summary>
        /// Update is virtual and runs here, so any override of saveCommand or saveElementsRect runs
        /// before a derived constructor's body does.
        /// </summary>
        internal MoveResizeActiveBorderBase(DocumentPresenter docPresenter, UIElement element):base(docPresenter)
        {
            if(element == null)
            {
                throw new ArgumentNullException("element");
            }

            m_element = element;
            this.Update();
        }

        #endregion

        #region Public properties

        internal UIElement Element
        {
            get
            {
                return m_element;
            }
        }

        #endregion

        #region Public methods

        internal override void Update()
        {
            this.saveCommand();
            this.saveElementsRect();

            this.computeRect();
        }

        internal override void Refresh()
        {
            this.computeRect();
        }

        public override RectangleF GetUnScaledInvalidRectForBorder()
        {
            RectangleF rect = m_newRect;
            if(rect.IsEmpty == true)
            {
                rect = m_element.GetUnScaledInvalidRectForElement();
            }

            float sizeOfBorder = ActiveBorderBase.Width;
            rect.Inflate(sizeOfBorder, sizeOfBorder);

            float lineWidth = m_element.Body.GetUnScaledLineWidthForElement();
            if(lineWidth > sizeOfBorder)
            {
                rect.Inflate((lineWidth - sizeOfBorder), (lineWidth - sizeOfBorder));
            }
            
            rect.Inflate(1, 1);

            return rect;
        }

        /// <summary>
        /// Outside drag and drop, the rectangle after the mouse action becomes the new baseline.
        /// After drag and drop, the element is put back to the baseline.
        /// </summary>
        internal override void DoActionOnMouseUp(bool isDragAndDrop, ref ChainPosition chainPosition, CommandsHistory commandsHistory)
        {
            this.m_mouseLocation = Point.Empty;
            if(isDragAndDrop == false)
            {
                switch(m_mode)
                {
                    case Mode.General:
                        onUsualModeMove(ref chainPosition, commandsHistory);
                        break;
                        
                    case Mode.AddingNewElement:
                        onAddingModeMove();

                        break;
                }
                this.saveElementsRect();
            }
            else
            {
                this.revertElementsRect();
            }
            this.computeRect();
        }

        /// <summary>
        /// None means no chain position is pending, so the history is left untouched.
        /// </summary>
        internal void SetChainPosition(ChainPosition chainPosition, CommandsHistory commandsHistory)
        {
            if(chainPosition == ChainPosition.None)
            {
                return;
            }

            commandsHistory.SetCurrentCommandChainPosition(chainPosition);
        }
        
        /// <summary>
        /// Only bodies implementing IGraphicsUIElement draw a contour, and they draw it at
        /// m_newRect.
        /// </summary>
        internal virtual void DrawElementContour(System.Drawing.Graphics graphics)
        {
            if(m_element.Body is IGraphicsUIElement)
            {
                (m_element.Body as IGraphicsUIElement).Graphics = graphics;
                m_element.Body.DrawContour(m_newRect.X, m_newRect.Y, m_newRect.Width, m_newRect.Height);
            }
        }

        #endregion.

        #region Protected members

        protected RectangleF m_newRect = RectangleF.Empty;
        protected UIElement m_element;
        protected BorderingRectChangedCommand m_borderingRectChangedCommand;

        protected RectangleF m_elementRect;

        #endregion

        #region Private methods

        protected void computeRect()
        {
            this.m_rect = m_element.BorderingRect();
        }

        protected virtual void saveCommand()
        {
            m_borderingRectChangedCommand = null;

            BorderingRectChangedCommand cmd = new BorderingRectChangedCommand(m_element);
            cmd.DocumentPresenter = m_docPresenter;

            m_borderingRectChangedCommand = cmd;
        }

        protected virtual void saveElementsRect()
        {
            m_elementRect = m_element.BorderingRect();
        }

        protected virtual void revertElementsRect()
        {
            m_element.Location = m_elementRect.Location;
            m_element.Body.Size = m_elementRect.Size;
        }

        /// <summary>
        /// On success the chain position is applied once and then reset through the ref parameter,
        /// so the caller does not apply it again.
        /// </summary>
        private void onUsualModeMove(ref ChainPosition chainPosition, CommandsHistory commandsHistory)
        {
            m_borderingRectChangedCommand.AllowUpdating = this.m_allowUpdatingCommand;

            m_borderingRectChangedCommand.Execute();
            if(m_borderingRectChangedCommand.Executed == true)
            {
                SetChainPosition(chainPosition, commandsHistory);
                chainPosition = ChainPosition.None;
            }
        }

        /// <summary>
        /// A TextBlockWithCarriage always gets its default size without checking. Other bodies get
        /// their default size only when both sides are below the border width. A fresh command then
        /// makes the next move start from this size.
        /// </summary>
        private void onAddingModeMove()
        {
            SizeF sizeElement = m_element.Body.Size;

            if(m_element.Body is TextBlockWithCarriage)
            {
                (m_element.Body as TextBlockWithCarriage).SetSizeWithoutChecking(m_element.Body.GetDefaultSize());
            }
            else if(sizeElement.Width < ActiveBorderBase.Width && sizeElement.Height < ActiveBorderBase.Width)
            {
                m_element.Body.Size = m_element.Body.GetDefaultSize();
            }

            m_element.Body.CheckMaxSize();

            m_mode = Mode.General;

            saveCommand();
        }

        #endregion
    }
}
