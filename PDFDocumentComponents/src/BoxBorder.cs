using System.Drawing;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Selection border that moves and resizes an element as the mouse is dragged; the element
    /// keeps its place until the mouse is released.
    /// </summary>
    internal class BoxBorder : MoveResizeActiveBorderBase
    {
        #region Construction

        internal BoxBorder(DocumentPresenter docPresenter, UIElement element)
            : base(docPresenter, element)
        {
        }

        #endregion

        #region MoveResizeActiveBorderBase overriding

        internal override void DoActionOnMouseDown(Point mouseLocation)
        {
            base.DoActionOnMouseDown(mouseLocation);
            // Every move is measured from the rectangle saved here, so offsets do not accumulate.
            this.saveElementsRect();
            this.computeRect();
            m_newRect = this.Rect;
        }

        internal override void DoActionOnMouseMove(PointF offset, bool isShiftPressed)
        {
            // Only the preview rectangle changes while dragging; DrawElementContour shows it.
            m_newRect = computeNewParameters(m_elementRect, offset, isShiftPressed);
        }

        internal override void DoActionOnMouseUp(bool isDragAndDrop, ref ChainPosition chainPosition, CommandsHistory commandsHistory)
        {
            // The pending rectangle is applied before the base handler records the command, and
            // then cleared so a later mouse up without a drag does not apply it again.
            setNewRect(m_newRect);
            m_newRect = RectangleF.Empty;
            base.DoActionOnMouseUp(isDragAndDrop, ref chainPosition, commandsHistory);
        }

        #endregion

        #region ActiveBorderBase overriding

        protected override void Initialize()
        {
            m_brushColor = Color.LightGreen;
        }

        protected override Placement getPlacementAtPoint(Point mouseLocation)
        {
            Placement location = base.getPlacementAtPoint(mouseLocation);
            if (Placement.Center != location)
            {
                return location;
            }

            // Mouse point in the element's local coordinates: mouse (120,80) with the element at
            // (100,50) gives (20,30). A point inside the bounding box but outside the body's shape
            // is not on the element.
            PointF pointInsideElement = new PointF(mouseLocation.X, mouseLocation.Y) - new SizeF(m_element.Location);
            return m_element.Body.Contains(pointInsideElement) ? Placement.Center : Placement.NotIn;
        }

        #endregion

        #region Private methods

        private void setNewRect(RectangleF newRect)
        {
            // An empty rectangle means no drag happened since the last commit.
            if (newRect.IsEmpty)
            {
                return;
            }
            m_element.Location = newRect.Location;
            m_element.Body.Size = newRect.Size;
        }

        #endregion
    }
}
