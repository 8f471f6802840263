/*
 * Moves and resizes a UI element while the mouse drags its border, then redraws the element. Hit
 * testing reports the centre area only where the point falls inside the element's body, so empty
 * space inside the bounds counts as outside.
 */
using System;

using System.Drawing;

using PDFMaker;
using PDFDocumentComponents;

namespace PDFMaker
{
    internal class BoxBorder : MoveResizeActiveBorderBase
    {
        #region ** Construction

        internal BoxBorder(UIElement element)
            : base(element)
        {
            
        }

        #endregion

        #region ** Methods

        /// <summary>
        /// Each move recomputes position and size from the stored element rectangle plus the total
        /// offset, not from the last step, and passes the Shift flag on to that computation.
        /// </summary>
        internal override void DoActionOnMouseMove(PointF offset, bool isShiftPressed, Graphics graphics)
        {
            RectangleF paramenters = computeNewParameters(m_elementRect, offset, isShiftPressed);
            
            m_element.Location = paramenters.Location;
            m_element.Body.Size = paramenters.Size;
            drawElement(m_element, graphics);
        }

        protected override void Initialize()
        {
            m_brushColor = Color.LightGreen;
        } //method

        protected override Placement getPlacementAtPoint(Point mouseLocation)
        {
            Placement location = base.getPlacementAtPoint(mouseLocation);

            // The base test counts the whole bounding area as Center. It is narrowed here to the
            // body's own shape.
            if (Placement.Center == location)
            {
                // The mouse point is made element-relative. For example, mouse (120,80) with the
                // element at (100,50) gives (20,30), which is tested against the body.
                PointF pointInsideElement = new PointF(mouseLocation.X, mouseLocation.Y) - new SizeF(m_element.Location);

                if (m_element.Body.Contains(pointInsideElement)) return Placement.Center;
                else return Placement.NotIn;
            }
            else
            {
                return location;
            }
        }

        #endregion
    } //class
} //namespace
