using System.Windows.Forms.VisualStyles;
using System.ComponentModel;
using System.Drawing;

namespace System.Windows.Forms
{
    /// <summary>
    /// Представляет GroupBox, который может сворачиваться и разворачиваться.
    /// </summary>
    public class CollapsibleGroupBox : GroupBox
    {
        #region Members

        /// <summary>
        /// The three heights are 20 until the first collapse saves the real height of the box.
        /// </summary>
        private bool collapsed = false;

        private int collapsedHeight = 20;

        private int expandedHeight = 20;

        private int expandedHeightIfDockFill = 20;

        private DockStyle expandedDock = DockStyle.None;

        private AnchorStyles expandedAnchor = AnchorStyles.Top | AnchorStyles.Left;

        private Rectangle collapsibleStateRect = Rectangle.Empty;

        #endregion Members

        #region Public Events

        /// <summary>
        /// Событие вызывается при изменении свойства IsCollapsed.
        /// </summary>
        public event EventHandler IsCollapsedChanged;

        #endregion Public Events

        #region Public Properties

        /// <summary>
        /// Показывает свернут ли  GroupBox
        /// </summary>
        [DefaultValue(false)]
        public bool IsCollapsed
        {
            get
            {
                return this.collapsed;
            }

            set
            {
                // Setting the same value again does nothing and raises no event.
                if (collapsed == value)
                    return;

                collapsed = value;

                if (collapsed)
                {
                    // When collapsing, children are hidden first; dock and anchor are changed
                    // before the height is saved and cut to collapsedHeight, since with Dock.Fill
                    // the container would set the height back.
                    SetControlsVisibility();
                    AdjustAnchorAndDockProperties();
                    SaveExpandedHeight();
                }
                else
                {
                    // When expanding, the prior docking is restored before the saved height is applied,
                    // and children become visible only after the box has grown.
                    AdjustAnchorAndDockProperties();
                    SaveExpandedHeight();
                    SetControlsVisibility();
                }

                // raise the event
                if (IsCollapsedChanged != null)
                {
                    IsCollapsedChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Получает или обрабатывает высоту свернутого GroupBox.
        /// </summary>
        [DefaultValue(20)]
        public int CollapsedHeight
        {
            get
            {
                return this.collapsedHeight;
            }

            set
            {
                if (collapsedHeight == value)
                    return;

                collapsedHeight = value;

                // While expanded, a new value is only stored and takes effect at the next
                // collapse.
                if (IsCollapsed)
                {
                    Height = collapsedHeight;
                }
            }
        }

        /// <summary>
        /// Получает высоту развернутого GroupBox.
        /// </summary>
        [DefaultValue(20)]
        public int ExpandedHeight
        {
            get
            {
                return expandedHeight;
            }
        }

        /// <summary>
        /// Получает высоту развернутого GroupBox если он закреплён.
        /// </summary>
        [DefaultValue(20)]
        public int ExpandedHeightIfDockFill
        {
            get
            {
                // Returns expandedHeight, the same value as ExpandedHeight;
                // expandedHeightIfDockFill is stored but not read here.
                return expandedHeight;
            }
        }

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// Вызывает событие MouseUp.
        /// </summary>
        /// <param name="e">Данные события.</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // если щёлкнули по значку сворачивания
            if (collapsibleStateRect.Contains(e.Location))
            {
                // collapsibleStateRect is set only while painting, so before the first paint it is
                // empty and no click toggles.
                IsCollapsed = !IsCollapsed;
            }
            else
            {
                base.OnMouseUp(e);
            }
        }

        /// <summary>
        /// Вызывает событие Resize
        /// </summary>
        /// <param name="e">Данные события</param>
        protected override void OnResize(EventArgs e)
        {
            // In the designer, resizing a collapsed box sets the collapsed height instead of
            // running the normal resize handling.
            if (DesignMode && IsCollapsed)
            {
                CollapsedHeight = Height;
            }
            else
            {
                base.OnResize(e);
            }
        }

        /// <summary>
        /// Вызывает событие Paint.
        /// </summary>
        /// <param name="e">Данные события.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The caption is drawn last so it covers the frame line; it relies on
            // collapsibleStateRect, which the glyph step sets just before.
            DrawGroupBox(e.Graphics);
            DrawCollapsibleState(e.Graphics);
            DrawCaption(e.Graphics);
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Возвращает содержимое  GroupBox.
        /// </summary>
        /// <returns>Класс Rectangle</returns>
        private Rectangle GetGroupBoxContent()
        {
            // The frame starts half a font height down, so its top line runs through the middle of
            // the caption. Example: with a 14-pixel font it starts at y = 7.
            return new Rectangle(ClientRectangle.X, ClientRectangle.Y + Font.Height / 2, ClientRectangle.Width, ClientRectangle.Height - Font.Height / 2);
        }

        /// <summary>
        /// Рисует GroupBox.
        /// </summary>
        /// <param name="graphics">класс Graphics</param>
        private void DrawGroupBox(Graphics graphics)
        {
            var groupBoxContent = this.GetGroupBoxContent();
            GroupBoxRenderer.DrawGroupBox(graphics, groupBoxContent, IsCollapsed ? GroupBoxState.Disabled : GroupBoxState.Normal);
        }

        /// <summary>
        /// Рисует значок сворачивания.
        /// </summary>
        /// <param name="graphics">Класс Graphics.</param>
        private void DrawCollapsibleState(Graphics graphics)
        {
            // Without visual styles, or when the theme lacks either tree glyph, a plain plus/minus
            // box is drawn instead.
            if (!VisualStyleRenderer.IsSupported)
            {
                ClassicDrawCollapsibleState(graphics);
                return;
            }

            /* 
             * We for some reason have to check whether these states are defined(even if we use Normal state)
             * we can combine these 2 ifs into one because both of them need same treatment
             */
            if (VisualStyleRenderer.IsElementDefined(VisualStyleElement.TreeView.Glyph.Opened) && VisualStyleRenderer.IsElementDefined(VisualStyleElement.TreeView.Glyph.Closed))
            {
                ModernDrawCollapsibleState(graphics);
            }
            else
            {
                ClassicDrawCollapsibleState(graphics);
            }
        }

        /// <summary>
        /// Рисует новый значок сворачивания.
        /// </summary>
        /// <param name="graphics">graphics Класс Graphics.</param>
        private void ModernDrawCollapsibleState(Graphics graphics)
        {
            VisualStyleRenderer visualStyleRenderer = new VisualStyleRenderer(IsCollapsed ? VisualStyleElement.TreeView.Glyph.Closed : VisualStyleElement.TreeView.Glyph.Opened);

            Size collapsibleStateSize = visualStyleRenderer.GetPartSize(graphics, ThemeSizeType.Draw);

            Rectangle content = this.GetGroupBoxContent();

            // У нас появится проблема в отображении
            // This introduce the problem of drawing (sometimes) the rim of the box over the collapsibleState
            collapsibleStateRect = new Rectangle(content.X + 8, content.Y - collapsibleStateSize.Height / 2, collapsibleStateSize.Width, collapsibleStateSize.Height);

            visualStyleRenderer.DrawBackground(graphics, collapsibleStateRect);
        }

        /// <summary>
        /// Рисует классический значок сворачивания.
        /// </summary>
        /// <param name="graphics">graphics Класс Graphics.</param>
        private void ClassicDrawCollapsibleState(Graphics graphics)
        {
            // A fixed 8×8 box. Example: at content.X = 0 and content.Y = 7 it spans x 8..16 and y
            // 3..11.
            Size collapsibleStateSize = new Size(8, 8);

            Rectangle content = this.GetGroupBoxContent();

            collapsibleStateRect = new Rectangle(content.X + 8, content.Y - collapsibleStateSize.Height / 2, collapsibleStateSize.Width, collapsibleStateSize.Height);

            Pen pen = new Pen(Color.Gray);

            graphics.DrawRectangle(pen, collapsibleStateRect);

            Point p1 = new Point(collapsibleStateRect.Left + 2, collapsibleStateRect.Top + collapsibleStateRect.Height / 2);

            Point p2 = new Point(collapsibleStateRect.Right - 2, collapsibleStateRect.Top + collapsibleStateRect.Height / 2);

            graphics.DrawLine(pen, p1, p2);

            // A vertical stroke turns the minus sign into a plus when the box is collapsed.
            if (IsCollapsed)
            {
                p1 = new Point(collapsibleStateRect.Left + collapsibleStateRect.Width / 2, collapsibleStateRect.Top + 2);

                p2 = new Point(collapsibleStateRect.Left + collapsibleStateRect.Width / 2, collapsibleStateRect.Bottom - 2);

                graphics.DrawLine(pen, p1, p2);
            }

            pen.Dispose();
        }

        /// <summary>
        /// Рисует надпись.
        /// </summary>
        /// <param name="graphics">Класс Graphics.</param>
        private void DrawCaption(Graphics graphics)
        {
            // The caption begins 2 pixels to the right of the glyph, at the top of the control.
            Point location = new Point((collapsibleStateRect.Right + 2), 0);

            // Мы не используем GroupBoxRenderer.DrawParentBackground потому что это может нарушить OnPaintToBitmap
            TextRenderer.DrawText(graphics, this.Text, this.Font, location, IsCollapsed ? SystemColors.GrayText : SystemColors.ControlText, SystemColors.ControlLightLight);
        }

        /// <summary>
        /// Связывает при низменении зафиксированного (Dock) и привязанного (Anchor) свойств.
        /// </summary>
        private void AdjustAnchorAndDockProperties()
        {
            if (IsCollapsed)
            {
                // expandedHeightIfDockFill is written only here, with the height before
                // collapsing.
                expandedHeightIfDockFill = this.Height;

                expandedDock = Dock;

                expandedAnchor = Anchor;

                // Dock is cleared while collapsed, so the reduced Height can stay in effect.
                Dock = DockStyle.None;

                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            }
            else
            {
                // On expanding, the anchor and dock saved before collapsing are restored; Dock is
                // set last because setting Anchor clears it.
                Anchor = expandedAnchor;

                Dock = expandedDock;
            }
        }

        /// <summary>
        /// Сохраняет высоту развернутого GroupBox.
        /// </summary>
        private void SaveExpandedHeight()
        {
            if (IsCollapsed)
            {
                // The current height is stored before it is reduced to collapsedHeight, and
                // restored on expanding.
                expandedHeight = Height;

                Height = collapsedHeight;
            }
            else
            {
                Height = expandedHeight;
            }
        }

        /// <summary>
        /// Устанавливает видимость для всего вложения.
        /// </summary>
        private void SetControlsVisibility()
        {
            // Only direct children are switched; controls nested inside them follow their parent's
            // visibility.
            foreach (Control control in Controls)
            {
                control.Visible = !IsCollapsed;
            }
        }

        #endregion Private Methods
    }
}
