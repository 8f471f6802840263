/*
 * Provides a draggable crop rectangle with optional composition guides. The constructor turns the
 * two corner points of a drag into a normalized rectangle. Mouse moves reposition or resize it
 * relative to where the press started, and mouse up publishes the result. The published rectangle
 * and the guide type are static and shared with CropPanel, which reads CropType for its radio
 * buttons and CropRectangle for its crop filter. Drawing scales the stored rectangle by LogZoom,
 * tints it and overlays the guides for the current CropType.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PDFDocumentComponents
{
    internal class CropingControl : ActiveBorderBase
    {
        private static CropingControlType _cropType;
        /// <summary>
        /// The last rectangle published by either computeRect overload; it is shared by all
        /// instances and read by CropPanel.ApplyFilter.
        /// </summary>
        private static RectangleF _cropRect;
        /// <summary>
        /// Unlike _startPosition this corner is static, so each new instance overwrites it for
        /// every instance.
        /// </summary>
        private static Point _endPosition;
        private Point _startPosition;
        private RectangleF _moveStartRect = RectangleF.Empty;

        internal CropingControl(DocumentPresenter docPresenter, Point startPosition, Point endPosition) : base(docPresenter)
        {
            _startPosition = startPosition;
            _endPosition = endPosition;
            computeRect();
        }

        public static RectangleF CropRectangle
        {
            get { return _cropRect; }
        }

        public static CropingControlType CropType
        {
            get { return _cropType; }
            set { _cropType = value; }
        }

        internal override void DoActionOnMouseDown(Point mouseLocation)
        {
            base.DoActionOnMouseDown(mouseLocation);
            // Capturing the rect at press time lets each move compute from that fixed start
            // instead of building on the previous move's result.
            _moveStartRect = Rect;
        }

        internal override void DoActionOnMouseMove(PointF offset, bool isShiftPressed)
        {
            // The Shift state is ignored; false is always passed.
            m_rect = computeNewParameters(_moveStartRect, offset, false);
        }

        internal override void DoActionOnMouseUp(bool isDragAndDrop, ref ChainPosition chainPosition, CommandsHistory commandsHistory)
        {
            // Mouse up is the point where the dragged rect becomes the shared crop rectangle.
            computeRect(m_rect);
        }

        protected override void Initialize()
        {
            BrushColor = Color.OrangeRed;
            PenColor = Color.White;
        }

        protected override void drawBorderingPart(Graphics graphics, RectangleF rect)
        {
            // The rect is scaled by LogZoom only for drawing; m_rect itself keeps its unscaled
            // values.
            rect = UIutility.ScaleRect(rect, LogZoom);
            // An alpha of 70 out of 255 gives a translucent tint, so the image stays visible under
            // the rectangle.
            using (Brush brush = new SolidBrush(Color.FromArgb(70, Color.LightYellow)))
            {
                graphics.FillRectangle(brush, rect.X, rect.Y, rect.Width, rect.Height);
            }
            using (var pen = new Pen(PenColor))
            {
                graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
                pen.DashStyle = DashStyle.Solid;

                // NoRule has no case, so only the tinted outline is drawn.
                switch (CropType)
                {
                    case CropingControlType.GoldenSection:
                        goldenSectionRule(pen, graphics, rect);
                        break;
                    case CropingControlType.Diagonal:
                        diagonalRule(pen, graphics, rect);
                        break;
                    case CropingControlType.Thrids:
                        thridsRule(pen, graphics, rect);
                        break;
                }
            }
        }

        private void goldenSectionRule(Pen pen, Graphics graphics, RectangleF rect)
        {
            //using golden section rule (3/8 crop)
            var devideX = 3f * rect.Width / 8f;
            // Lines sit 3/8 in from each edge: a width of 800 gives vertical lines at X+300 and
            // X+500.
            var devideY = 3f * rect.Height / 8f;

            graphics.DrawLine(pen, rect.X + devideX, rect.Y, rect.X + devideX, rect.Y + rect.Height);
            graphics.DrawLine(pen, rect.X + rect.Width - devideX, rect.Y, rect.X + rect.Width - devideX,
                              rect.Y + rect.Height);
            graphics.DrawLine(pen, rect.X, rect.Y + devideY, rect.X + rect.Width, rect.Y + devideY);
            graphics.DrawLine(pen, rect.X, rect.Y + rect.Height - devideY, rect.X + rect.Width,
                              rect.Y + rect.Height - devideY);
        }

        private void thridsRule(Pen pen, Graphics graphics, RectangleF rect)
        {
            // A width of 900 gives vertical lines at X+300 and X+600.
            var devideX = rect.Width / 3f;
            var devideY = rect.Height / 3f;

            graphics.DrawLine(pen, rect.X + devideX, rect.Y, rect.X + devideX, rect.Y + rect.Height);
            graphics.DrawLine(pen, rect.X + 2f * devideX, rect.Y, rect.X + 2f * devideX, rect.Y + rect.Height);
            graphics.DrawLine(pen, rect.X, rect.Y + devideY, rect.X + rect.Width, rect.Y + devideY);
            graphics.DrawLine(pen, rect.X, rect.Y + 2f * devideY, rect.X + rect.Width, rect.Y + 2f * devideY);
        }

        private void diagonalRule(Pen pen, Graphics graphics, RectangleF rect)
        {
            // The graphics state is saved and restored so the anti-aliasing set here does not
            // carry over to later drawing.
            var currentState = graphics.Save();
            var devideX = rect.Width / 4f;
            var devideY = rect.Height / 4f;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;

            graphics.DrawLine(pen, rect.X, rect.Y + rect.Height, rect.X + rect.Width, rect.Y);
            // Besides the bottom-left to top-right diagonal, two parallel lines are offset by a
            // quarter of the width and height: for 400x200 this one runs from (X+100, Y+200) to
            // (X+400, Y+50).
            graphics.DrawLine(pen, rect.X + devideX, rect.Y + rect.Height, rect.X + rect.Width, rect.Y + devideY);
            graphics.DrawLine(pen, rect.X, rect.Y + rect.Height - devideY, rect.X + rect.Width - devideX, rect.Y);
            graphics.Restore(currentState);
        }

        private void computeRect()
        {
            // Corners become the smaller X and Y with absolute width and height: start (50,80) and
            // end (20,30) give X 20, Y 30, width 30, height 50.
            if (_startPosition.X < _endPosition.X)
            {
                // case then we are cropping from left to right - move and resize is applicable
                m_rect.X = _startPosition.X;
            }
            else
            {
                // case then we are cropping from right to left - move is applicable
                m_rect.X = _endPosition.X;
            }

            if (_startPosition.Y < _endPosition.Y)
            {
                m_rect.Y = _startPosition.Y;
            }
            else
            {
                m_rect.Y = _endPosition.Y;
            }
            m_rect.Width = Math.Abs(_endPosition.X - _startPosition.X);
            m_rect.Height = Math.Abs(_endPosition.Y - _startPosition.Y);
            _cropRect = m_rect;
        }

        private void computeRect(RectangleF newRect)
        {
            // RectangleF.IsEmpty is true when the width or height is not positive, so a collapsed
            // drag leaves _cropRect at its previous value.
            if (newRect.IsEmpty)
                return;

            _cropRect = newRect;
            m_rect.Location = newRect.Location;
            m_rect.Size = newRect.Size;
        }
    }
}
