namespace PDFDocumentComponents
{
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// The select border implementation
    /// </summary>
    /// <seealso cref="ActiveBorderBase"/>
    internal class SelectBorder : ActiveBorderBase
    {
        /// <summary>
        /// The bool flag that determines whether a border is selecting or not
        /// </summary>
        private bool isSelecting;

        /// <summary>
        /// The rectangle part of the border
        /// </summary>
        private RectangleF rectangle;

        /// <summary>
        /// The bool flag that determines whether the center of the border should be filled or not
        /// </summary>
        private bool fill = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectBorder"/> class.
        /// </summary>
        /// <param name="docPresenter">The document presenter</param>
        internal SelectBorder(DocumentPresenter docPresenter) : base(docPresenter)
        {
            // Starts with the rectangle at zero size, so the border's drawn rectangle is empty
            // until the first mouse down and move.
            this.Update();
        }

        /// <summary>
        /// Gets a value indicating whether this border is selecting or not
        /// </summary>
        internal bool IsSelecting
        {
            get { return this.isSelecting; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the center of the border should be filled or not
        /// </summary>
        public bool Fill
        {
            get { return this.fill; }
            set { this.fill = value; }
        }

        /// <summary>
        /// Update rectangle border
        /// </summary>
        internal override void Update()
        {
            this.computeRect();
        }

        /// <summary>
        /// Refresh
        /// </summary>
        internal override void Refresh()
        {
            this.computeRect();
        }

        /// <summary>
        /// Gets the invalid rectangle for the border (in unscaled form)
        /// </summary>
        /// <returns>The <see cref="RectangleF"/> value</returns>
        public override RectangleF GetUnScaledInvalidRectForBorder()
        {
            // RectangleF is a struct, so this is a copy; inflating it leaves the border's own
            // rectangle untouched.
            var result = this.Rect;
            // An empty rectangle is returned as it is, so nothing is invalidated before a drag
            // begins.
            if (result.IsEmpty)
            {
                return this.Rect;
            }

            // Grows the area by one unit on each side so the dashed outline on the edge is
            // repainted too; a 10x20 rectangle at (5,5) becomes 12x22 at (4,4).
            result.Inflate(1, 1);
            return result;
        }

        /// <summary>
        /// Defines the action on mouse down event
        /// </summary>
        /// <param name="mouseLocation">The mouse location</param>
        internal override void DoActionOnMouseDown(Point mouseLocation)
        {
            // The press point is the anchor; every later move offset is measured from this
            // location.
            this.m_mouseLocation = mouseLocation;
            this.isSelecting = true;
            // The anchor rectangle keeps its zero size for the whole drag; each move derives the
            // visible rectangle from it and the offset.
            this.rectangle.Location = mouseLocation;
            this.rectangle.Size = SizeF.Empty;
        }

        /// <summary>
        /// Defines the action on mouse move event
        /// </summary>
        /// <param name="offset">The offset</param>
        /// <param name="isShiftPressed">The bool flag indicating whether is shift key pressed</param>
        internal override void DoActionOnMouseMove(PointF offset, bool isShiftPressed)
        {
            // The placement must be set before the new parameters are computed, because it tells
            // which corner follows the mouse.
            this.updateCurrentPlacement(offset);
            // The new rectangle goes only into the drawn rectangle, while the anchor in
            // "rectangle" stays fixed for the next move.
            var resultSize = this.computeNewParameters(this.rectangle, offset, false);
            this.m_rect = resultSize;
        }

        /// <summary>
        /// Defines the action on mouse up event
        /// </summary>
        /// <param name="isDragAndDrop">The bool flag indicating whether a drag&amp;drop action is applying</param>
        /// <param name="chainPosition">The parameter that defines where should be the chain element (in history navigator) added</param>
        /// <param name="commandsHistory">The commands history</param>
        internal override void DoActionOnMouseUp(
            bool isDragAndDrop, 
            ref ChainPosition chainPosition, 
            CommandsHistory commandsHistory)
        {
            // Clears the anchor and the drawn rectangle, so after release the selection is no
            // longer drawn and the invalid rect is empty.
            this.m_mouseLocation = Point.Empty;
            this.isSelecting = false;
            this.rectangle.Location = PointF.Empty;
            this.rectangle.Size = SizeF.Empty;
            this.computeRect();
        }

        /// <summary>
        /// The default initialize of instances
        /// </summary>
        protected override void Initialize()
        {
            // Alpha 130 on the dashed outline and 70 on the fill keep the page content under the
            // selection visible.
            this.m_penColor = Color.FromArgb(130, Color.MediumSlateBlue);
            this.m_brushColor = Color.FromArgb(70, Color.MediumSlateBlue);
        }

        /// <summary>
        /// Computes the rectangle for selecting
        /// </summary>
        protected void computeRect()
        {
            // Copies the anchor rectangle into the drawn one; outside a drag this is the empty
            // rectangle.
            this.m_rect = this.rectangle;
        }

        /// <summary>
        /// Draws the rectangle part of the border without scaling and moving transformation
        /// </summary>
        /// <param name="graphics">The graphics where to draw</param>
        /// <param name="rect">The rectangle to draw</param>
        protected override void drawBorderingPart(Graphics graphics, RectangleF rect)
        {
            // Config (Scale and Move)
            var scaledRect = UIutility.ScaleRect(rect, this.LogZoom);

            // Draw
            using (var pen = new Pen(this.PenColor))
            {
                // The outline is drawn before the fill, so the half-transparent fill is laid over
                // the dashed line.
                pen.DashStyle = DashStyle.Dash;
                graphics.DrawRectangle(pen, scaledRect.X, scaledRect.Y, scaledRect.Width, scaledRect.Height);
            }

            // With Fill off, only the dashed outline is drawn.
            if (this.fill)
            {
                using (Brush brush = new SolidBrush(this.BrushColor))
                {
                    graphics.FillRectangle(brush, scaledRect.X, scaledRect.Y, scaledRect.Width, scaledRect.Height);
                }
            }
        }

        /// <summary>
        /// Draw corners parts of border
        /// </summary>
        /// <param name="graphics">The graphics where to draw</param>
        protected override void drawCornerParts(Graphics graphics)
        {
        }

        /// <summary>
        /// Draw center parts of border
        /// </summary>
        /// <param name="graphics">The graphics where to draw</param>
        protected override void drawCenterParts(Graphics graphics)
        {
        }

        /// <summary>
        /// Updates the current placement regarding to the current offset
        /// </summary>
        /// <param name="offset">The offset</param>
        private void updateCurrentPlacement(PointF offset)
        {
            // Zero offsets count as positive, so a drag that has not moved yet keeps the
            // right-bottom corner.
            if (offset.X >= 0 && offset.Y >= 0)
            {
                this.m_placement = Placement.RightBottom;
            }
            else if (offset.X < 0 && offset.Y < 0)
            {
                this.m_placement = Placement.LeftTop;
            }
            else if (offset.X < 0)
            {
                this.m_placement = Placement.LeftBottom;
            }
            else if (offset.Y < 0)
            {
                this.m_placement = Placement.RightTop;
            }
        }
    }
}
