/*
 * Defines an eraser region that fills its rectangles onto a GDI+ Graphics surface and keeps them
 * aligned with the region's position and size. Rectangles located at (-1000, -1000) mark breaks
 * between runs, and they are neither filled nor shifted. When IsNoMove is true, Draw first calls
 * OnMove. OnMove shifts and rescales the stored rectangles from the recorded OldPosition and
 * OldSize to the current left/top and Size, then records the new values. The Graphics property has
 * to be set before any drawing call. Binary and XML serialization both carry the recorded
 * position, flag and size.
 */
namespace PDFDocumentComponents
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Runtime.Serialization;
    using System.Xml;
    using System.Xml.Serialization;

    [Serializable]
    public class GraphicsEraserRegion : EraserRegionBase, ISerializable, IGraphicsUIElement, IXmlSerializable
    {
        /// <summary>
        /// Origin that the rectangles were last aligned to. OnMove measures each shift from it.
        /// </summary>
        private PointF m_oldPosition;
        private bool m_isMove;
        private SizeF m_oldSize; //the size before this time size adjust.
        private Graphics m_graphics;
        /// <summary>
        /// Leaves m_graphics null, so Graphics must be assigned before Draw or DrawLastSegment
        /// runs.
        /// </summary>
        public GraphicsEraserRegion()
        {
        }

        /// <summary>
        /// Restores the three tracking fields under the same keys that GetObjectData writes.
        /// </summary>
        protected GraphicsEraserRegion(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.m_oldPosition = (PointF)info.GetValue("m_oldPosition", typeof(PointF));
            this.m_isMove = info.GetBoolean("m_isMove");
            this.m_oldSize = (SizeF)info.GetValue("m_oldSize", typeof(SizeF));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_oldPosition", this.m_oldPosition);
            info.AddValue("m_isMove", this.m_isMove);
            info.AddValue("m_oldSize", this.m_oldSize);
        }
        public void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);

            writer.WriteStartElement("OldPosition");
            XmlUtilities.WriteElement(writer, OldPosition);
            writer.WriteEndElement();

            // The flag is written as "1" or "0", which ReadElementContentAsBoolean accepts on read
            // as an XML Schema boolean.
            string  strp_IsMove= this.IsNoMove?"1":"0";
            writer.WriteElementString("IsMove", strp_IsMove);

            writer.WriteStartElement("OldSize");
            XmlUtilities.WriteElement(writer, OldSize);
            writer.WriteEndElement();
        }

        public void ReadXml(XmlReader reader)
        {
            // Consumes the wrapping element named after the class, so the matching end element is
            // read at the very end. Child elements must appear in the order OldPosition, IsMove,
            // OldSize, otherwise an ArgumentException names the missing one.
            reader.ReadStartElement(typeof(GraphicsEraserRegion).Name); 
            base.ReadXml(reader);

            if (!reader.IsStartElement("OldPosition"))
            {
                throw new ArgumentException("OldPosition");
            }

            reader.ReadStartElement();
           PointF tmpOldPosition = XmlUtilities.ReadElementAsPoint(reader);
           // Values read from XML are multiplied by DocumentBase.ResolutionFactor, while WriteXml
           // stores OldPosition as it stands.
           tmpOldPosition.X *= DocumentBase.ResolutionFactor;
           tmpOldPosition.Y *= DocumentBase.ResolutionFactor;
            OldPosition = tmpOldPosition;
            reader.ReadEndElement();

            if (!reader.IsStartElement("IsMove"))
            {
                throw new ArgumentException("IsMove");
            }

           this.IsNoMove = reader.ReadElementContentAsBoolean();

            if (!reader.IsStartElement("OldSize"))
            {
                throw new ArgumentException("OldSize");
            }

            reader.ReadStartElement();
            SizeF tmpOldSize = XmlUtilities.ReadElementAsSize(reader);
            tmpOldSize.Width *= DocumentBase.ResolutionFactor;
            tmpOldSize.Height *= DocumentBase.ResolutionFactor;
            OldSize = tmpOldSize;
            reader.ReadEndElement();

            reader.ReadEndElement();
        }

        public Graphics Graphics
        {
            get
            {
                return this.m_graphics;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Graphics");
                }
                this.m_graphics = value;
            }
        }

        public PointF OldPosition
        {
            get
            {
                return this.m_oldPosition;
            }
            set
            {
                this.m_oldPosition = value;
            }
        }

        public bool IsNoMove
        {
            get
            {
                return this.m_isMove;
            }
            set
            {
                this.m_isMove = value;
                // Keeps the base class's CheckClipIntersection equal to this flag.
                CheckClipIntersection = this.m_isMove;
            }
        }

        public SizeF OldSize
        {
            get
            {
                return this.m_oldSize;
            }
            set
            {
                this.m_oldSize = value;
            }
        }

        public override void Draw(float left, float top, bool contour)
        {
            // Saving the state and restoring it at the end keeps the antialias setting from
            // leaking to later drawing on the shared Graphics.
            GraphicsState state = this.m_graphics.Save();
            this.m_graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            float zoom = Page.Document.LogZoom;
            int count = this.EraseRegionRects.Count;
            // Runs before the copy below, so the rectangles that get filled are already moved to
            // the current position.
            if (IsNoMove)
            {
                OnMove(left, top);
            }
            if (!contour)
            {
                if (count >= 1)
                {
                    Pen pen = new Pen(this.StrokeColor, LineWidth * zoom)
                    {
                        EndCap = LineCap.Round,
                        StartCap = LineCap.Round,
                        DashStyle = DashStyle
                    };
                    // The copy leaves EraseRegionRects untouched when separators are dropped here
                    // and rectangles are zoom-scaled in FillRect.
                    var erasedRects = new List<RectangleF>(EraseRegionRects);
                    erasedRects.RemoveAll(IsMoveFlag);
                    FillRect(pen, erasedRects);
                    pen.Dispose();
                }
            }
            else
            {
                if (count >= 1)
                {
                    // Contour mode uses a black dashed pen instead of the stroke settings. The
                    // fill itself still comes from FillRect's brush.
                    Pen pen = new Pen(Color.Black)
                    {
                        EndCap = LineCap.Round,
                        StartCap = LineCap.Round,
                        DashStyle = DashStyle.Dash
                    };
                    var erasedRects = new List<RectangleF>(EraseRegionRects);
                    erasedRects.RemoveAll(IsMoveFlag);
                    FillRect(pen, erasedRects);
                    pen.Dispose();
                }
            }
            this.m_graphics.Restore(state);
        }

        /// <summary>
        /// Matches only a rectangle whose whole location is (-1000, -1000), which is the separator
        /// marker.
        /// </summary>
        private static bool IsMoveFlag(RectangleF rect)
        {
            if (rect.Location == new PointF(-1000, -1000))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Scales each rectangle in the given list in place by the document's LogZoom, then fills
        /// all of them in one call with a solid brush of m_fillColor. An empty list returns before
        /// any brush is created.
        /// </summary>
        private void FillRect(Pen pen, List<RectangleF> rects)
        {
            if (rects.Count == 0)
            {
                return;
            }
            float zoom = this.m_page.Document.LogZoom;
            for (int i = 0; i < rects.Count; i++)
            {
                 rects[i] = UIutility.ScaleRect(rects[i], zoom);
            }
            Brush brush = new SolidBrush(m_fillColor);
            this.m_graphics.FillRectangles(brush, rects.ToArray());
            brush.Dispose();
        }

        public void DrawLastSegment(float left, float top, bool contour)
        {
            GraphicsState state = this.m_graphics.Save();
            this.m_graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            float zoom = Page.Document.LogZoom;
            int count = this.EraseRegionRects.Count;
            if (count >= 1)
            {
                Pen pen = new Pen(this.StrokeColor, LineWidth * zoom)
                    {
                        EndCap = LineCap.Round,
                        StartCap = LineCap.Round, 
                        DashStyle = DashStyle
                    };
                // Only the newest rectangle is filled, so a trailing separator results in nothing
                // being drawn.
                var erasedRects = new List<RectangleF> { EraseRegionRects[count - 1] };
                erasedRects.RemoveAll(IsMoveFlag);
                FillRect(pen, erasedRects);
                pen.Dispose();
            }
            this.m_graphics.Restore(state);
        }

        /// <summary>
        /// Returns the unscaled bounds of the last run of rectangles, grown by 1 on each side. For
        /// [A, sep, B, C] the walk unions C and B and stops at sep. If the last entry has X of
        /// -1000, that entry is unioned and the walk starts one index earlier. Returns
        /// RectangleF.Empty when RectsCount is zero.
        /// </summary>
        public RectangleF GetUnScaledOneLastPointRect()
        {
            int pts = this.RectsCount;
            if (pts != 0)
            {
                // Starts from RectangleF.Empty, which has its location at (0, 0), and each Union
                // adds one rectangle to it.
                RectangleF result = RectangleF.Empty;
                int count = pts - 1;
                if (EraseRegionRects[count].X == -1000)
                {
                    result = RectangleF.Union(result, EraseRegionRects[pts - 1]);
                    count--;
                }

                // The walk stops at the previous separator or after index 0.
                while (count >= 0 && EraseRegionRects[count].X != -1000)
                {
                    result = RectangleF.Union(result, EraseRegionRects[count]);
                    count--;
                }

                result.Inflate(1, 1);

                return result;
            }
            return RectangleF.Empty;
        }

        /// <summary>
        /// First translates every non-separator rectangle by the change from OldPosition to (left,
        /// top). For example, an old origin of (10, 20) moved to (15, 25) gives diff (-5, -5), so a
        /// rectangle at X 30 moves to 35.
        /// </summary>
        private void OnMove(float left, float top)
        {
            PointF preOrigin = this.OldPosition;
            PointF diff = new PointF(preOrigin.X - left, OldPosition.Y - top);
            for (int j = 0; j < EraseRegionRects.Count; j++)
            {
                if (EraseRegionRects[j].X != -1000)
                {
                    PointF p = new PointF(EraseRegionRects[j].X - diff.X, EraseRegionRects[j].Y - diff.Y);
                    EraseRegionRects[j] = new RectangleF(p, EraseRegionRects[j].Size);
                }
            }

            PointF newPoint = new PointF(left, top);
            // Recording the new origin makes the next call shift only by further movement.
            this.OldPosition = newPoint;
           

            // Rescaling is skipped while Size has a zero dimension, and OldSize is then left as it
            // is.
            if (Size.Width != 0 && Size.Height != 0)
            {
                float diffWidth = Size.Width / this.OldSize.Width;
                float diffHeight = Size.Height / this.OldSize.Height;
                for (int i = 0; i < EraseRegionRects.Count; i++)
                {
                    if (EraseRegionRects[i].X != -1000)
                    {
                        // Only positions scale, measured from (left, top). Rectangle sizes stay
                        // the same. With OldSize width 100, Size width 200 and left 15, X 35
                        // becomes (35 − 15) × 2 + 15 = 55.
                        PointF tempp = new PointF((EraseRegionRects[i].X - left) * diffWidth + left,
                                                  (EraseRegionRects[i].Y - top) * diffHeight + top);
                        EraseRegionRects[i] = new RectangleF(tempp, EraseRegionRects[i].Size);
                    }
                }

                this.OldSize = Size;
            }
           
        }
    }
}
