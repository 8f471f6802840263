/*
 * Replaces GroupBox painting with a frame, an expand/collapse glyph and a caption, and toggles the
 * collapsed state when the glyph is clicked. Collapsing hides the child controls, undocks the box,
 * records its expanded height and shrinks it to CollapsedHeight. Expanding docks it to Fill,
 * restores the recorded height and shows the children. m_glyphRect is computed during painting and
 * then read by mouse handling and caption drawing, so hit-testing uses the glyph position from the
 * last paint. IsCollapsedChanged is raised after each real change of state.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.VisualStyles;
using System.ComponentModel;

namespace System.Windows.Forms
{
    /// <summary>
    /// Class is like the System.Windows.Forms.GroupBox but it can be collapsed
    /// </summary>
    public class CollapsibleGroupBox : GroupBox
    {
        private int m_collapsedHeight = 20;
        private int m_expandedHeight = 20;
        /// <summary>
        /// Recorded at each collapse while the box is still docked; it is only exposed through
        /// ExpandedHeightIfDockFill.
        /// </summary>
        private int m_expandedHeightIfDockFill = 20;

        /// <summary>
        /// Empty until the first paint, so clicks before then never toggle the box.
        /// </summary>
        private Rectangle m_glyphRect = Rectangle.Empty;

        private bool m_isCollapsed;
        /// <summary>
        /// Private backing event; the public IsCollapsedChanged only forwards subscriptions to it.
        /// </summary>
        private event EventHandler IsCollapsedChangedCore;

        public event EventHandler IsCollapsedChanged
        {
            add
            {
                IsCollapsedChangedCore += value;
            }
            remove
            {
                IsCollapsedChangedCore -= value;
            }
        }

        [DefaultValue(false)]
        public bool IsCollapsed
        {
            get { return m_isCollapsed; }
            set
            {
                // Assigning the current value does nothing and raises no event.
                if (m_isCollapsed == value) return;

                m_isCollapsed = value;

                // Collapsing hides the children and records the heights before shrinking;
                // expanding restores dock and height before showing the children again.
                if (m_isCollapsed)
                {
                    setControlsVisible();
                    setAnchorAndDock();
                    setHeight();
                }
                else
                {
                    setAnchorAndDock();
                    setHeight();
                    setControlsVisible();
                }

                if (null != IsCollapsedChangedCore)
                    IsCollapsedChangedCore(this, new EventArgs());
            }
        }

        [DefaultValue(20)]
        public int CollapsedHeight
        {
            get { return m_collapsedHeight; }
            set
            {
                if (m_collapsedHeight == value) return;

                m_collapsedHeight = value;
                // When the box is collapsed, a new collapsed height is applied at once; otherwise
                // it is used at the next collapse.
                if (IsCollapsed)
                {
                    Height = m_collapsedHeight;
                }
            }
        }

        [DefaultValue(20)]
        public int ExpandedHeight
        {
            get { return m_expandedHeight; }
        }

        [DefaultValue(20)]
        public int ExpandedHeightIfDockFill
        {
            get { return m_expandedHeightIfDockFill; }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Only a release inside the glyph toggles the state; any other release goes through
            // the normal GroupBox handling.
            if (m_glyphRect.Contains(e.Location))
            {
                IsCollapsed = !IsCollapsed;
            }
            else
            {
                base.OnMouseUp(e);
            }
        }
        protected override void OnResize(EventArgs e)
        {
            // In the designer, resizing a collapsed box stores the new height as CollapsedHeight
            // and skips the base handler.
            if (DesignMode && IsCollapsed)
            {
                CollapsedHeight = Height;
            }
            else
            {
                base.OnResize(e);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The glyph is drawn before the caption because the caption's position is taken from
            // m_glyphRect.
            drawGroupBox(e.Graphics);
            drawGroupBoxGlyph(e.Graphics);
            drawGroupBoxText(e.Graphics);
        }

        private Rectangle getBounds()
        {
            // The top is moved down by half the font height so the frame line runs through the
            // middle of the caption. Example: Font.Height 14 and a 200x100 client area give (0, 7,
            // 200, 93).
            Rectangle r = new Rectangle(ClientRectangle.X, ClientRectangle.Y + Font.Height / 2,
                ClientRectangle.Width, ClientRectangle.Height - Font.Height / 2);
            return r;
        }
        private void drawGroupBox(Graphics graphics)
        {
            Rectangle groupBoxRect = getBounds();
            // A collapsed box draws its frame in the Disabled state.
            GroupBoxRenderer.DrawGroupBox(graphics, groupBoxRect,
                IsCollapsed ? GroupBoxState.Disabled : GroupBoxState.Normal);
        }
        private void drawGroupBoxGlyph(Graphics graphics)
        {
            // Falls back to manual drawing when visual styles are unsupported or when either
            // tree-view glyph element is not defined.
            if (VisualStyleRenderer.IsSupported)
            {
                bool openedVId = VisualStyleRenderer.IsElementDefined(VisualStyleElement.TreeView.Glyph.Opened);
                bool closedVId = VisualStyleRenderer.IsElementDefined(VisualStyleElement.TreeView.Glyph.Closed);
                if (openedVId && closedVId)
                {
                    drawGroupBoxGlyphWithVisualStyleRenderer(graphics);
                }
                else // open and closed themes are not defined
                {
                    drawGroupBoxGlyphManually(graphics);
                }
            }
            else
            {
                drawGroupBoxGlyphManually(graphics);
            }
        }
        private void drawGroupBoxGlyphWithVisualStyleRenderer(Graphics graphics)
        {
            VisualStyleRenderer renderer = new VisualStyleRenderer
                (IsCollapsed ? VisualStyleElement.TreeView.Glyph.Closed : VisualStyleElement.TreeView.Glyph.Opened);
            // The glyph size comes from the current theme, so the hit area matches what is drawn.
            Size glyphSize = renderer.GetPartSize(graphics, ThemeSizeType.Draw);
            Rectangle bounds = getBounds();
            // specify new location of glyph: in corner of group box
            m_glyphRect = new Rectangle(bounds.X + 8, bounds.Y - glyphSize.Height / 2, glyphSize.Width, glyphSize.Height);
            renderer.DrawBackground(graphics, m_glyphRect);
        }
        private void drawGroupBoxGlyphManually(Graphics graphics)
        {
            // Example: bounds starting at (0, 7) give a glyph rectangle at (8, 3) of size 8x8,
            // centred on the frame's top line.
            Size glyphSize = new Size(8, 8);
            Rectangle bounds = getBounds();
            m_glyphRect = new Rectangle(bounds.X + 8, bounds.Y - glyphSize.Height / 2, glyphSize.Width, glyphSize.Height);
            Pen mypen = new Pen(Color.Gray);
            graphics.DrawRectangle(mypen, m_glyphRect);

            // The horizontal bar is always drawn; with it alone the glyph reads as a minus sign.
            // Example: for rect (8, 3, 8, 8) it runs from (10, 7) to (14, 7).
            Point p1 = new Point(m_glyphRect.Left + 2, m_glyphRect.Top + m_glyphRect.Height / 2);
            Point p2 = new Point(m_glyphRect.Right - 2, m_glyphRect.Top + m_glyphRect.Height / 2);
            graphics.DrawLine(mypen, p1, p2);
            if (IsCollapsed)
            {
                // When collapsed, a vertical bar from (12, 5) to (12, 9) for the same rect turns
                // the minus into a plus.
                p1 = new Point(m_glyphRect.Left + m_glyphRect.Width / 2, m_glyphRect.Top + 2);
                p2 = new Point(m_glyphRect.Left + m_glyphRect.Width / 2, m_glyphRect.Bottom - 2);
                graphics.DrawLine(mypen, p1, p2);
            }
            mypen.Dispose();
        }
        private void drawGroupBoxText(Graphics graphics)
        {
            // The caption starts 2 pixels right of the glyph at the top edge; a glyph right edge
            // of 16 puts it at x 18.
            Point pt = new Point(m_glyphRect.Right + 2, 0);

            // draw text with TextRenderer (because of grayText!)
            TextRenderer.DrawText(graphics, Text, Font, pt,
                IsCollapsed ? Drawing.SystemColors.GrayText : Drawing.SystemColors.ControlText,
                Drawing.SystemColors.ControlLightLight);
        }

        private void setAnchorAndDock()
        {
            if (IsCollapsed)
            {
                // Recorded while the box still has its docked height, before Dock is cleared.
                m_expandedHeightIfDockFill = Height;

                Dock = DockStyle.None;
                // A collapsed box is anchored to both sides so it keeps the full width while using
                // its own short height.
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            }
            else
            {
                // Expanding always docks to Fill, whatever Dock value the box had before
                // collapsing; Dock is set last because setting Anchor clears it.
                Anchor = AnchorStyles.Top | AnchorStyles.Left;
                Dock = DockStyle.Fill;
            }
        }
        private void setHeight()
        {
            if (IsCollapsed)
            {
                // The expanded height is captured just before shrinking, and expanding restores
                // it.
                m_expandedHeight = Height;
                Height = m_collapsedHeight;
            }
            else
            {
                Height = m_expandedHeight;
            }
        }
        private void setControlsVisible()
        {
            // Only direct child controls are shown or hidden.
            foreach (Control control in Controls)
            {
                control.Visible = !IsCollapsed;
            }
        }


    }
}
