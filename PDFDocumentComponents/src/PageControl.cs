/*
 * Draws a page through an offscreen bitmap and routes mouse, keyboard, focus, context-menu and
 * drag-and-drop input to a PagePresenter. The presenter renders page content into
 * m_screenOffscreenBitmap through m_offscreenGraphics. UpdateScreenOffscreenBitmap then copies the
 * needed rectangle to the screen, shifted by the current scroll position. Invalid rectangles
 * stored by UpdateScaledOffscreen build up in m_clipRectangle until the next OnPaint merges them
 * into its clip and clears them. While a text block is edited, a TransparentTextBox child lies
 * over it, and mouse coordinates are translated both ways between the page and the box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.ComponentModel;

namespace PDFDocumentComponents
{
    /// <summary>
    /// A user control that implements IGraphicsPageView for one page. It renders nothing itself:
    /// each Draw* call goes to the PagePresenter, and this control clips, buffers and copies the
    /// result to the screen.
    /// </summary>
    public class PageControl : System.Windows.Forms.UserControl, 
                                           PDFDocumentComponents.IGraphicsPageView
    {
        /// <summary>
        /// Backing delegate for FocusInvoked, raised by the Focus method below before focus is
        /// requested.
        /// </summary>
        private EventHandler m_focusInvoked = null;
        /// <summary>
        /// Backing delegate for OffscreenBitmapChanged, raised from Init and on focus gain or loss
        /// so listeners can refresh anything built from this page's image.
        /// </summary>
        private EventHandler m_offscreenBitmapChanged = null;

        /// <summary>
        /// Receives every user action and renders the page; set once in the constructor.
        /// </summary>
        private PagePresenter m_pagePresenter = null;
        private ChangeableContextMenu m_changeableContextMenu = null;
        /// <summary>
        /// Non-null only while a text block is being edited. CreateTextBox sets it and
        /// DeleteTextBoxIfNeeded clears it, and most text-box helpers return early when it is null.
        /// </summary>
        private TransparentTextBox m_transparentTextBox = null;
        
        public PageControl(PagePresenter pagePresenter)
        {
            // The presenter is required, because most handlers below dereference it without a null
            // check.
            if (pagePresenter == null)
            {
                throw(new NullReferenceException("pagePresenter"));
            }

            m_pagePresenter = pagePresenter;
            // The context-menu builder shares the presenter so its menu items act on the same page
            // and document.
            m_changeableContextMenu =
                new ChangeableContextMenu(m_pagePresenter);

            // InitializeComponent sets appearance and drag-and-drop handlers first. The paint
            // styles are applied afterwards, before the control is first shown.
            InitializeComponent();

            InitScreenOffscreenAssistentArrays();
        }

        /// <summary>
        /// The accessors carry MethodImplOptions.Synchronized, so add and remove on this instance
        /// are serialized and concurrent subscriptions do not lose a handler.
        /// </summary>
        public event EventHandler FocusInvoked
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_focusInvoked += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_focusInvoked -= value; }
        }

        /// <summary>
        /// Uses the same synchronized accessor pattern as FocusInvoked.
        /// </summary>
        public event EventHandler OffscreenBitmapChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_offscreenBitmapChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_offscreenBitmapChanged -= value; }
        }

        /// <summary>
        /// Lets the owner fire OffscreenBitmapChanged once after it has subscribed, so listeners
        /// get an initial notification without waiting for a focus change.
        /// </summary>
        public void Init()
        {
            if (m_offscreenBitmapChanged != null)
            {
                m_offscreenBitmapChanged(this, new EventArgs());
            }
        }

        //
        // IGraphicsPageView properties
        //

        public PagePresenter PagePresenter
        {
            get
            {
                return m_pagePresenter;
            }
        }

        /// <summary>
        /// Each read renders a new thumbnail bitmap; callers get a new object every time, or null
        /// when the control has no size.
        /// </summary>
        public Image ThumbnailImage
        {
            get 
            {
                return GetThumbnailImage();
            }
        }

        public Graphics OffscreenGraphics
        {
            get
            {
                return m_offscreenGraphics;
            }
        }

        /// <summary>
        /// Has an effect only while the text box exists. A menu set when no box is open is not
        /// remembered for a later box.
        /// </summary>
        public ContextMenuStrip TextBoxContextMenuStrip
        {
            set
            {
                if (m_transparentTextBox == null)
                {
                    return;
                }

                m_transparentTextBox.ContextMenuStrip = value;
            }
        }

        /// <summary>
        /// The presenter sets this so OnMouseClick can tell a click from a drag; the click fires
        /// only when the mouse-down and click points are equal.
        /// </summary>
        public PointF LeftButtonMouseDownLocation
        {
            set 
            {
                m_leftButtonMouseDownLocation = value;
            }
        }

        /// <summary>
        /// The control's Location clamped to at most zero on each axis, as stored by
        /// ProcessPageResizingScrolling. Its negation is the top-left of the visible area in
        /// control coordinates.
        /// </summary>
        public Point PageScrollPosition
        {
            get 
            {
                return m_pageScrollPosition;
            }
        }

        //
        // IGraphicsPageView methods
        //

        public new bool Focus()
        {
            // This method hides Control.Focus with new, so the FocusInvoked notification fires
            // only when the call is made through a PageControl or IGraphicsPageView reference, not
            // through a Control reference.
            if (m_focusInvoked != null)
            {
                m_focusInvoked(this, new EventArgs());
            }
            return base.Focus();
        }

        //
        // event handlers in IGraphicsPageView
        //

        private void ReinitArraysIfNeeded()
        {
            // Sizes the offscreen bitmap to the visible area plus PADDING on each axis. For a
            // visible area of 800x600 it creates an 802x602 bitmap, and
            // GetScreenOffscreenWidth/Height then report 800 and 600.
            Size size = GetVisibleClientSize();

            size += new Size(2, 2);

            if (m_screenOffscreenBitmap != null)
            {
                Size bitmapSize = m_screenOffscreenBitmap.Size;
                // Equal size means the existing bitmap and its Graphics are reused, which keeps
                // any transform already applied to m_offscreenGraphics.
                if (bitmapSize.Width  == size.Width &&
                    bitmapSize.Height == size.Height)
                { 
                    return;
                }
            }

            // Both the bitmap and the Graphics bound to it are disposed and nulled before new ones
            // are made. A Graphics must not outlive the image it draws on.
            if (m_screenOffscreenBitmap != null)
            {
                m_screenOffscreenBitmap.Dispose();
                m_screenOffscreenBitmap = null;
            }

            if (m_offscreenGraphics != null)
            {
                m_offscreenGraphics.Dispose();
                m_offscreenGraphics = null;
            }

            // The new bitmap starts blank. The caller, OnPaint, redraws the clip rectangle into it
            // right after.
            m_screenOffscreenBitmap = new Bitmap(size.Width, size.Height);
            m_offscreenGraphics = Graphics.FromImage(m_screenOffscreenBitmap);
        }

        /// <summary>
        /// This cut corresponds to the visible projection of the control. The size
        /// of the visible part may be a bigger then m_minSize.
        /// </summary>
        public Size GetVisibleClientSize()
        {
            // Besides computing the result, this overwrites m_minSize with the parent's client
            // size, so a later call made without a parent uses the last known parent size instead
            // of the initial 100x100.
            if (Parent != null)
            {
                m_minSize = Parent.ClientSize;
            }
            
            // The visible size is the smaller of the parent's client area and this control's
            // client area on each axis. A 600x900 control inside a 500x400 parent gives 500x400.
            int width = Math.Min(m_minSize.Width, ClientSize.Width);
            int height = Math.Min(m_minSize.Height, ClientSize.Height);
            Size size = new Size(width, height);
            return size;
        }

        public override void Refresh()
        {

 	        base.Refresh();
        }


        public new void Update()
        {
            base.Update();
        }

        /// <summary>
        /// Cursor.Position is in screen coordinates, and PointToClient converts it to this
        /// control's client coordinates.
        /// </summary>
        public Point GetMouseLocation()
        {
            return PointToClient(Cursor.Position);
        }

        /// <summary>
        /// Takes a rectangle in page units, scales it by the document zoom, then redraws that part
        /// of the offscreen bitmap through UpdateScaledOffscreen.
        /// </summary>
        public void UpdateUnScaledOffscreen(RectangleF invalidRect)
        {
            invalidRect = ForcedRefreshPreparing(invalidRect);

            UpdateScaledOffscreen(invalidRect);
        }

        public void UpdateScaledOffscreen(RectangleF invalidRect)
        {
            // This is the region the offscreen bitmap covers, in control coordinates. With a
            // scroll position of (0,-100) and an 800x600 bitmap area it is (0,100,800,600).
            RectangleF screenRect = new RectangleF((float)-m_pageScrollPosition.X, 
                                                    (float)-m_pageScrollPosition.Y,
                                                    GetScreenOffscreenWidth(), 
                                                    GetScreenOffscreenHeight());
            RectangleF intersectRect = RectangleF.Intersect(invalidRect, screenRect);
            
            // A rectangle fully outside the visible area gives an empty intersection, so nothing
            // is recorded or drawn.
            if (RectangleF.Empty == intersectRect)
            {
                return;
            }

            // The invalid rectangle is added to the pending clip rectangle, so the next OnPaint
            // copies this area to the screen as well as its own clip. The union grows until
            // OnPaint resets it.
            if (!m_clipRectangle.IsEmpty)
            {
                m_clipRectangle = RectangleF.Union(m_clipRectangle, invalidRect);
            }
            else
            {
                m_clipRectangle = invalidRect;
            }
            
            // Only the offscreen bitmap is updated here. The screen shows the change after the
            // next paint or an explicit Draw call.
            DrawWithPageNeeds(m_offscreenGraphics,
                              invalidRect,
                              true, 
                              true);
        }

        public void UnScaledInvalidate(RectangleF invalidRect)
        {
            invalidRect = ForcedRefreshPreparing(invalidRect);
            // Passing true also invalidates child controls, so an open text box over the area
            // repaints too.
            Invalidate(Rectangle.Round(invalidRect), true);
        }

        /// <summary>
        /// Redraws the offscreen bitmap for a page-unit rectangle without copying it to the screen.
        /// DrawOffscreenUnScaledInvalidate does the copy.
        /// </summary>
        public void UpdateOffscreenUnScaledInvalidate(RectangleF invalidRect)
        {
            RectangleF scaledRect = GetOffscreenScaledInvalidRect(invalidRect);
            DrawWithPageNeeds(m_offscreenGraphics, scaledRect, true, true);
        }

        public RectangleF GetOffscreenScaledInvalidRect(RectangleF invalidRect)
        {
            // Unlike UpdateScaledOffscreen, this returns the scaled rectangle merged with the
            // pending clip rectangle and leaves m_clipRectangle unchanged.
            RectangleF rect = ForcedRefreshPreparing(invalidRect);

            RectangleF screenRect = new RectangleF((float)-m_pageScrollPosition.X,
                                                    (float)-m_pageScrollPosition.Y,
                                                    GetScreenOffscreenWidth(),
                                                    GetScreenOffscreenHeight());
            RectangleF intersectRect = RectangleF.Intersect(rect, screenRect);

            if (RectangleF.Empty == intersectRect)
            {
                return RectangleF.Empty;
            }
                        
            // Merging in the pending clip means a copy or redraw also covers areas recorded
            // earlier by UpdateScaledOffscreen that have not yet been painted.
            if (!m_clipRectangle.IsEmpty)
            {
                rect = RectangleF.Union(rect, m_clipRectangle);
            }

            return rect;
        }

        /// <summary>
        /// Copies an already drawn part of the offscreen bitmap straight to the screen through a
        /// temporary Graphics, without waiting for WM_PAINT.
        /// </summary>
        public void DrawOffscreenUnScaledInvalidate(RectangleF invalidRect)
        {
            RectangleF scaledRect = GetOffscreenScaledInvalidRect(invalidRect);
            using (Graphics graphics = CreateGraphics())
            {
                UpdateScreenOffscreenBitmap(graphics, scaledRect);
            }
        }

        RectangleF ForcedRefreshPreparing(RectangleF invalidRect)
        {
            // Converts page units to control pixels with the document's current LogZoom.
            // GetThumbnailImage changes that zoom for a while, so calls made during thumbnail
            // rendering would see the thumbnail zoom.
            GraphicsDocument document = PagePresenter.DocumentPresenter.Document;
            float zoom = document.LogZoom;
            invalidRect = UIutility.ScaleRect(invalidRect, zoom);
            return invalidRect;
        }

        /// <summary>
        /// The rectangle is already in control pixels, so it is only rounded to integers before
        /// invalidation.
        /// </summary>
        public void ScaledInvalidate(RectangleF invalidRect)
        {
            Invalidate(Rectangle.Round(invalidRect), true);
        }

        public Cursor GetCursor()
        {
            return Cursor;
        }

        public void SetCursor(Cursor cursor)
        {
            Cursor = cursor;            
        }

        //
        // for the TransparentTextBox
        //

        public void AfterMouseDownOnTextBlock() 
        {
            // Hides the text box while a mouse press on the text block is handled.
            // AfterMouseUpOnTextBlock shows it again at the block's new bounds.
            if (m_transparentTextBox == null)
            {
                return;
            }

            m_transparentTextBox.Visible = false;
        }
        
        public void AfterMouseUpOnTextBlock()
        {
            if (m_transparentTextBox == null)
            {
                return;
            }

            // The box is repositioned before it is shown so it never appears at the block's old
            // location.
            SetLocationAndSizeTextBox();
            m_transparentTextBox.Visible = true;
        }

        /// <summary>
        /// Returns true when the point, given in this control's coordinates, lies outside this
        /// control's bounds or outside the parent's client area. Without a parent it always returns
        /// false.
        /// </summary>
        public bool MouseLeaveClientRectangle(Point mouseLocation)
        {
            Point pointOnScreen = PointToScreen(mouseLocation);
            Control parent = Parent;
            if (parent == null)
            {
                return false;
            }

            Point clientPoint = parent.PointToClient(pointOnScreen);

            // Location is in the parent's coordinates, so this rectangle and clientPoint use the
            // same coordinate space.
            Rectangle controlRectangle = new Rectangle(Location, ClientSize);
            bool isIntersect = controlRectangle.Contains(clientPoint);
            if (!isIntersect)
            {
                return true;
            }

            // The control can be larger than its parent and scrolled, so a point can be inside the
            // control yet outside the visible parent area.
            bool isParentIntersect = parent.ClientRectangle.Contains(clientPoint);
            if (!isParentIntersect)
            {
                return true;
            }

            return false;
        }

        public void CreateTextBox(UIElement element)
        {
            // Only one text box may exist at a time. Callers must delete the existing box first,
            // as OnAngleChanged does.
            if (m_transparentTextBox != null)
            {
                throw (new ArgumentException("creating another TextBox"));
            }

            m_transparentTextBox = new TransparentTextBox();

            // The presenter creates the active text block before the box is linked to it.
            // SetLocationAndSizeTextBox below reads ActiveTextBlock, so this order is required.
            m_pagePresenter.CreateActiveTextBlock(element);

            m_transparentTextBox.TextBlockWithCarriage = 
                element.Body as TextBlockWithCarriage;
            m_transparentTextBox.DocumentPresenter = 
                m_pagePresenter.DocumentPresenter;

            SetLocationAndSizeTextBox();

            // Key and mouse events from the box are sent back to the page. The handlers convert
            // box coordinates into page coordinates and forward only selected keys.
            m_transparentTextBox.KeyDown += 
                new KeyEventHandler(Control_KeyDown);
            m_transparentTextBox.KeyUp += 
                new KeyEventHandler(Control_KeyUp);
            m_transparentTextBox.MouseDown += 
                new MouseEventHandler(Control_MouseDown);
            m_transparentTextBox.MouseMove += 
                new MouseEventHandler(Control_MouseMove);
            m_transparentTextBox.MouseUp += 
                new MouseEventHandler(Control_MouseUp);
            m_transparentTextBox.TextBlockWithCarriage.AngleChanged += 
                new EventHandler(OnAngleChanged);
            m_transparentTextBox.TextBlockWithCarriage.FormatChanged +=
                new EventHandler(OnFormatChanged);
            // Text containing a formula cannot be typed into directly. OnFormatChanged recomputes
            // this whenever the block's format changes.
            m_transparentTextBox.ReadOnly = 
                m_transparentTextBox.TextBlockWithCarriage.Format.ContainsFormula;

            // The box becomes a child of this control, so its Location is in this control's client
            // coordinates. Every offset calculation below relies on that.
            Controls.Add(m_transparentTextBox);

            m_transparentTextBox.Focus();
        }

        /// <summary>
        /// A rotated block needs a new box, so the box is deleted and created again for the same
        /// block.
        /// </summary>
        void OnAngleChanged(object sender, EventArgs e)
        {
            if (m_transparentTextBox != null)
            {
                // The active block is read before deletion because DeleteTextBoxIfNeeded also asks
                // the presenter to delete the active text block. Passing true keeps the active
                // table, so the element can still be reused.
                UIElement activeElement = m_pagePresenter.ActiveTextBlock;
                DeleteTextBoxIfNeeded(true);
                CreateTextBox(activeElement);
            }
        }

        /// <summary>
        /// Keeps ReadOnly in step with the format after creation, using the same formula rule as
        /// CreateTextBox.
        /// </summary>
        void OnFormatChanged(object sender, EventArgs e)
        {
            if (m_transparentTextBox != null)
            {
                m_transparentTextBox.ReadOnly =
                    m_transparentTextBox.TextBlockWithCarriage.Format.ContainsFormula;
            }
        }

        /// <summary>
        /// set on mouse down and mouse up events
        /// </summary>
        public void SetLocationAndSizeTextBox()
        {
            if (m_transparentTextBox == null)
            {
                return;
            }

            // BorderingRect of the active block gives the rectangle the box is placed and sized
            // to.
            RectangleF textRectangle = 
                m_pagePresenter.ActiveTextBlock.BorderingRect();

            m_transparentTextBox.SetTexBoxLocationAndSize(textRectangle);
        }

        public void DeleteTextBoxIfNeeded()
        {
            DeleteTextBoxIfNeeded(false);
        }

        /// <summary>
        /// Undoes CreateTextBox in reverse order: it unsubscribes every handler, then removes and
        /// disposes the box. Removal with a new delegate works because delegates compare equal by
        /// target and method.
        /// </summary>
        public void DeleteTextBoxIfNeeded(bool withoutDeletingActiveTable)
        {
            if (m_transparentTextBox == null)
            {
                return;
            }

            m_transparentTextBox.TextBlockWithCarriage.FormatChanged -=
                new EventHandler(OnFormatChanged);
            m_transparentTextBox.TextBlockWithCarriage.AngleChanged -=
                 new EventHandler(OnAngleChanged);

            m_transparentTextBox.MouseUp -=
                new MouseEventHandler(Control_MouseUp);
            m_transparentTextBox.MouseMove -=
                new MouseEventHandler(Control_MouseMove);
            m_transparentTextBox.MouseDown -=
                new MouseEventHandler(Control_MouseDown);
            m_transparentTextBox.KeyUp -=
                new KeyEventHandler(Control_KeyUp);
            m_transparentTextBox.KeyDown -=
                new KeyEventHandler(Control_KeyDown);

            // The box is removed from Controls before it is disposed. The field is then set to
            // null, so later calls see no box. The page takes the keyboard focus the box had, so
            // Tab and Enter still reach it.
            bool hadFocus = m_transparentTextBox.Focused;
            Controls.Remove(m_transparentTextBox);
            m_transparentTextBox.Dispose();
            m_transparentTextBox = null;

            // The presenter is told after the box is gone, so a redraw it triggers no longer has
            // the box on top.
            m_pagePresenter.DeleteActiveTextBlock(withoutDeletingActiveTable);
            if (hadFocus)
            {
                Focus();
            }
        }

        /// <summary>
        /// to draw the polygon or freehand line on the screen only
        /// </summary>
        public void DrawNewElement(UIElement newElement, 
                                   bool isPolygon, 
                                   bool isFreehandLine)
        {
            // Only polygons and freehand lines get this live preview; other element kinds return
            // at once.
            if (!isPolygon && !isFreehandLine)
            {
                return;
            }

            // The segment is drawn on a temporary screen Graphics, not on the offscreen bitmap. It
            // shows at once but is lost on the next repaint of that area.
            if (isPolygon)
            {
                GraphicsPolygon graphicsPolygon = newElement.Body as GraphicsPolygon;
                // The element keeps a reference to a Graphics that is disposed at the end of this
                // using block.
                using (Graphics graphics = CreateGraphics())
                {
                    graphicsPolygon.Graphics = graphics;
                    graphicsPolygon.DrawLastSegment(-1F, -1F, false);
                }
            }

            if (isFreehandLine)
            {
                GraphicsFreehandLine graphicsFreehandLine = newElement.Body as GraphicsFreehandLine;
                using (Graphics graphics = CreateGraphics())
                {
                    graphicsFreehandLine.Graphics = graphics;
                    graphicsFreehandLine.DrawLastSegment(1, 1, false);
                }
            }
        }

        /// <summary>
        /// Copies the clip rectangle from the existing offscreen bitmap to the screen without
        /// re-rendering any content.
        /// </summary>
        public void Draw(RectangleF clipRect)
        {
            using (Graphics graphics = CreateGraphics())
            {
                UpdateScreenOffscreenBitmap(graphics, clipRect);
            }
        }

        public void CreatePageContextMenu()
        {
            // Item states are checked before TakeItems so the new strip shows current enabled and
            // checked states.
            m_changeableContextMenu.CreatePageContextMenu();
            m_changeableContextMenu.PageContextMenu.CheckItemsStates();
            // A new ContextMenuStrip is built and assigned each time. The previous strip is
            // replaced, not reused.
            ContextMenuStrip =
                CreateIncontrovertibleContextMenu(m_changeableContextMenu.PageContextMenu.TakeItems());
        }

        /// <summary>
        /// Chooses the menu for one element, or the multi-element menu when the builder returns no
        /// single-element menu. For the two project types tested below, only some menus are ever
        /// shown.
        /// </summary>
        public void CreateUIElementContextMenu(UIElement element)
        {
            m_changeableContextMenu.CreateUIElementContextMenu(element);
            ContextMenuStrip contextMenuStrip = null;

            if (m_changeableContextMenu.UIElementContextMenu != null)
            {
                m_changeableContextMenu.UIElementContextMenu.CheckItemsStates();

                contextMenuStrip =
                    CreateIncontrovertibleContextMenu(
                        m_changeableContextMenu.UIElementContextMenu.TakeItems());
            }
            else
            {
                // context menu for collection
                m_changeableContextMenu.UIElementsContextMenu.CheckItemsStates();
                contextMenuStrip =
                    CreateIncontrovertibleContextMenu(m_changeableContextMenu.UIElementsContextMenu.TakeItems());
            }

            // In these project types, a return below leaves ContextMenuStrip and the text box menu
            // as they were, so a right click keeps showing the previous menu.
            if (m_pagePresenter.Project == ProjectType.PDFFiller
                || m_pagePresenter.Project == ProjectType.FillerPilot)
            {
                if (m_changeableContextMenu.UIElementContextMenu != null)
                {
                    // In these project types a single element gets a menu only when it exists, is
                    // not frozen, and is a control or marked as changeable.
                    if (element == null || element.Body.IsFreezed 
                        || (!UIElementUtilities.IsControl(element) 
                        && !element.Body.IsInFillerChangeable))
                    {
                        return;
                    }

                    if (!(m_changeableContextMenu.UIElementContextMenu is ImageContextMenu)
                        && !(m_changeableContextMenu.UIElementContextMenu is LineContextMenu)
                        && !(m_changeableContextMenu.UIElementContextMenu is TextContextMenu))
                    {
                        return;
                    }
                }
                else
                {
                    // When the multi-element menu was chosen, only image and line group menus are
                    // allowed in these project types.
                    if (!(m_changeableContextMenu.UIElementsContextMenu is ImagesContextMenu)
                        && !(m_changeableContextMenu.UIElementsContextMenu is LinesContextMenu))
                    {
                        return;
                    }
                }
            }

            ContextMenuStrip = contextMenuStrip;
            // A right click in the text being edited lands on the text box, which shows its own
            // menu.
            TextBoxContextMenuStrip = contextMenuStrip;
        }

        /// <summary>
        /// Does nothing for a null list. For the two restricted project types, only the image group
        /// menu is assigned.
        /// </summary>
        public void CreateUIElementsContextMenu(List<UIElement> elements)
        {
            if (elements != null)
            {
                m_changeableContextMenu.CreateUIElementsContextMenu(elements);

                ContextMenuStrip contextMenuStrip = null;

                m_changeableContextMenu.UIElementsContextMenu.CheckItemsStates();
                contextMenuStrip = CreateIncontrovertibleContextMenu(
                    m_changeableContextMenu.UIElementsContextMenu.TakeItems());

                if (m_pagePresenter.Project == ProjectType.PDFFiller
                    || m_pagePresenter.Project == ProjectType.FillerPilot)
                {
                    if (!(m_changeableContextMenu.UIElementsContextMenu is ImagesContextMenu))
                    {
                        return;
                    }
                }

                ContextMenuStrip = contextMenuStrip;
            }
        }

        //
        // overrided methods of System.Windows.Forms.Control
        //

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Relies on the base behaviour. With AllPaintingInWmPaint set, the background erase
            // runs as part of WM_PAINT, right before OnPaint.
            base.OnPaintBackground(e);
        }
 
        /// <summary>
        /// Each paint resizes the buffer if needed, detects scrolling, redraws the dirty area
        /// offscreen, copies it to the screen and clears the pending clip rectangle.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The first translation uses the scroll position from the previous paint. The second
            // uses the one ProcessPageResizingScrolling stores in between, so a scroll from
            // (0,-100) to (0,-120) shifts the offscreen transform by (0,-20) in total.
            if (!m_pageScrollPosition.IsEmpty)
            {
                m_offscreenGraphics.TranslateTransform(-m_pageScrollPosition.X, -m_pageScrollPosition.Y);
            }

            // When the size changed, ReinitArraysIfNeeded replaces m_offscreenGraphics. Only the
            // translation below then applies to the new Graphics.
            ReinitArraysIfNeeded();
            ProcessPageResizingScrolling();

            if (!m_pageScrollPosition.IsEmpty)
            {
                m_offscreenGraphics.TranslateTransform(+m_pageScrollPosition.X, +m_pageScrollPosition.Y);
            }

            // The paint clip is in control coordinates, the same space that UpdateScaledOffscreen
            // uses for m_clipRectangle.
            RectangleF clipRectangle = (RectangleF)e.ClipRectangle;

            if (!m_clipRectangle.IsEmpty)
            {
                clipRectangle = RectangleF.Union(clipRectangle, m_clipRectangle);
            }
            
            // The offscreen bitmap is brought up to date for the whole merged area before anything
            // is copied to e.Graphics.
            DrawWithPageNeeds(m_offscreenGraphics, 
                              clipRectangle, 
                              true, 
                              true);
            UpdateScreenOffscreenBitmap(e.Graphics, clipRectangle);
            
            // Pending areas are now on screen. Clearing them keeps later paints from redrawing
            // them again.
            m_clipRectangle = RectangleF.Empty;
            
            base.OnPaint(e);

            // After a scroll, a thin strip at the leading edge of the clip is invalidated and
            // painted at once through Update, so no seam is left where old and new content meet.
            if (m_scrollOccured)
            {
                Rectangle invalidRect = ExtendRect(e.ClipRectangle);
                Invalidate(invalidRect);
                Update();
            }
        }

        /// <summary>
        /// Builds a 5-pixel strip centred near the edge the content scrolled toward. For TopDown
        /// and a clip of (0,200,800,50) it returns (0,197,800,5). An unset direction leaves
        /// Rectangle.Empty.
        /// </summary>
        private Rectangle ExtendRect(Rectangle clipRect)
        {
            Rectangle invalidRect = Rectangle.Empty;
            switch (m_scrollVector)
		    {
                case FlowDirection.TopDown:
                    invalidRect = new Rectangle(
                        clipRect.Left, clipRect.Top - 3, clipRect.Width, 5);
                    break;

                case FlowDirection.BottomUp:
                    invalidRect = new Rectangle(
                        clipRect.Left, clipRect.Bottom - 3, clipRect.Width, 5);
                    break;

                case FlowDirection.LeftToRight:
                    invalidRect = new Rectangle(
                        clipRect.Left - 3, clipRect.Top, 5, clipRect.Height);
                    break;

                case FlowDirection.RightToLeft:
                    invalidRect = new Rectangle(
                        clipRect.Right - 3, clipRect.Top, 5, clipRect.Height);
                    break;
		    }

            return invalidRect;
        }

        /// <summary>
        /// Records the control's Location as the scroll position and sets m_scrollOccured and
        /// m_scrollVector when it changed since the last paint.
        /// </summary>
        private void ProcessPageResizingScrolling()
        {
            Control parentControl = Parent;
            Point newLocation = Location;

            // Positive offsets occur when the page is smaller than its container and placed away
            // from the origin. They are not scrolling, so they are clamped to zero.
            if (newLocation.X > 0)
            {
                newLocation.X = 0;
            }
            if (newLocation.Y > 0)
            {
                newLocation.Y = 0;
            }

            // The first paint only records the position, so no scroll direction or edge strip is
            // produced for it.
            if (m_isFirstRefresh)
            {
                m_isFirstRefresh = false;
                m_pageScrollPosition = newLocation;
                return;
            }

            if (m_pageScrollPosition != newLocation)
            {
                // Moving from Y = -100 to Y = -120 compares 100 < 120 and gives TopDown. The
                // reverse gives BottomUp.
                if (m_pageScrollPosition.Y != newLocation.Y)
                {
                    if (-m_pageScrollPosition.Y < -newLocation.Y)
                    {
                        m_scrollVector = FlowDirection.TopDown;
                    }
                    else
                    {
                        m_scrollVector = FlowDirection.BottomUp;
                    }
                }

                // The horizontal test runs after the vertical one, so when both axes change the
                // horizontal direction is the one kept.
                if (m_pageScrollPosition.X != newLocation.X)
                {
                    if (-m_pageScrollPosition.X < -newLocation.X)
                    {
                        m_scrollVector = FlowDirection.LeftToRight;
                    }
                    else
                    {
                        m_scrollVector = FlowDirection.RightToLeft;
                    }
                }

                m_scrollOccured = true;
                m_pageScrollPosition = newLocation;
            }
            else
            {
                m_scrollOccured = false;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The document presenter is checked first so the document of the clicked page can
            // become the active one before the click is handled.
            if (m_pagePresenter != null 
                && m_pagePresenter.DocumentPresenter != null)
            {
                m_pagePresenter.DocumentPresenter.CheckActive();
            }
            
            // Focus is requested only when neither this control nor a child such as the text box
            // has it, so a press inside an edited block does not take focus away from the box.
            if (!ContainsFocus)
            {
                Focus();
            }

            switch (e.Button)
            {
            case MouseButtons.Left:
                // Stored in control coordinates so OnMouseClick can compare it with the click
                // location exactly.
                m_leftButtonMouseDownLocation = e.Location;
                m_pagePresenter.OnMouseDownLeftButton(e.Location);
                break;
            case MouseButtons.Right:
                m_pagePresenter.OnMouseDownRightButton(e.Location);
                break;
            }
 
            base.OnMouseDown(e);
        }
 
        /// <summary>
        /// Without a button pressed, movement is sent to the presenter as hover. With the left
        /// button, it is either a page drag or a drag that started in the text box.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.None:
                    m_pagePresenter.OnMouseMoveNoneButton(e.Location);
                    break;

                case MouseButtons.Left:
                {
                    // m_mouseClickOnTextBox is set by RaiseOnMouseClick when a click landed inside
                    // the box. From then on, left-drags go to the box until the next mouse up.
                    if (!m_mouseClickOnTextBox)
                    {
                        m_pagePresenter.OnMouseMoveLeftButton(e.Location);
                    }
                    else 
                    {
                        if (m_transparentTextBox != null)
                        {
                            // Converts to box coordinates: page point (150,80) with the box at
                            // (100,50) becomes (50,30).
                            Point eLocation = e.Location;
                            Point textBoxLocation = m_transparentTextBox.Location;
                            eLocation.Offset(-textBoxLocation.X, -m_transparentTextBox.Location.Y);
                            MouseEventArgs mouseEvebtArgs =
                                new MouseEventArgs(e.Button, e.Clicks, eLocation.X, eLocation.Y, e.Delta);
                            m_transparentTextBox.RaiseMouseMoveEvent(mouseEvebtArgs);
                            // The early return skips base.OnMouseMove, so MouseMove subscribers on
                            // this control are not notified for moves forwarded to the box.
                            return;
                        }
                    }
                }
                break;
            }

            base.OnMouseMove(e);
        }
 
        protected override void OnMouseUp(MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                {
                    if (!m_mouseClickOnTextBox)
                    {
                        m_pagePresenter.OnMouseUpLeftButton(e.Location);
                    }
                    else
                    {
                        if (m_transparentTextBox != null)
                        {
                            Point eLocation = e.Location;
                            Point textBoxLocation = m_transparentTextBox.Location;
                            eLocation.Offset(-textBoxLocation.X, -m_transparentTextBox.Location.Y);
                            MouseEventArgs mouseEvebtArgs =
                                new MouseEventArgs(e.Button, e.Clicks, eLocation.X, eLocation.Y, e.Delta);
                            m_transparentTextBox.RaiseMouseUpEvent(mouseEvebtArgs);
                            // The mouse up ends the redirected drag, so later moves go back to the
                            // presenter.
                            m_mouseClickOnTextBox = false;
                            return;
                        }
                    }
                }
                break;

                case MouseButtons.Right:
                    m_pagePresenter.OnMouseUpRightButton(e.Location);
                    break;
            }

            base.OnMouseUp(e);
        }

        /// <summary>
        /// An entry point for raising a click from outside. It runs the normal click handling
        /// first, then notes whether the point lies inside the text box, which may have been
        /// created by that click.
        /// </summary>
        public void RaiseOnMouseClick(MouseEventArgs e)
        {
            // OnMouseClick may create the text box, so the containment test below must come after
            // it.
            OnMouseClick(e);

            if (m_transparentTextBox != null)
            {
                Point point = e.Location;
                Point textBoxLocation = m_transparentTextBox.Location;
                point.Offset(-textBoxLocation.X, -m_transparentTextBox.Location.Y);
                // ClientRectangle starts at (0,0), so the point is first moved into box
                // coordinates the same way as in OnMouseMove.
                if (m_transparentTextBox.ClientRectangle.Contains(point))
                {
                    m_mouseClickOnTextBox = true;
                }
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    // A left click on a text block opens an editing box if none is open and sends
                    // the click into it, so the caret can be placed.
                    if (m_pagePresenter.IsMouseClickedLeftButtonOnTextBlockArea())
                    {
                        UIElement activeElement = m_pagePresenter.GetActiveElement();

                        if (m_transparentTextBox == null)
                        {
                            CreateTextBox(activeElement);
                        }

                        // A box hidden by AfterMouseDownOnTextBlock does not get the click.
                        if (m_transparentTextBox != null && m_transparentTextBox.Visible)
                        {
                            // The offset is taken from the block's page location scaled by zoom.
                            // With zoom 2, a block at (40,20) and a click at (130,60), the box
                            // receives (50,20).
                            float zoom = m_pagePresenter.Page.Document.LogZoom;

                            float x = e.Location.X - 
                                m_pagePresenter.ActiveTextBlock.Location.X * zoom;
                            float y = e.Location.Y - 
                                m_pagePresenter.ActiveTextBlock.Location.Y * zoom;

                            MouseEventArgs mouseEvebtArgs =
                                new MouseEventArgs(e.Button, e.Clicks, (int) x, (int) y, e.Delta);
                            m_transparentTextBox.RaiseMouseClickEvent(mouseEvebtArgs);
                        }
                    }
                    else
                    {
                        // Only a click that did not move from its mouse-down point counts. Any
                        // drag between press and release suppresses the presenter's click
                        // handling.
                        if (m_leftButtonMouseDownLocation.X == e.X
                            && m_leftButtonMouseDownLocation.Y == e.Y)
                        {
                            m_pagePresenter.OnMouseClickLeftButton(e.Location);
                        }
                    }
                    break;
            }
 
            base.OnMouseClick(e);
        }
 
        /// <summary>
        /// Tells the presenter the pointer left the control, so it can clear hover state.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            m_pagePresenter.OnMouseLeave();
 
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// The presenter is told only when the control is detached; gaining a parent is not
        /// reported.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            if (Parent == null)
            {
                m_pagePresenter.OnParentChanged();
            }
            
            base.OnParentChanged(e);
        }
 
        protected override void OnLostFocus(EventArgs e)
        {
            // Focus changes raise OffscreenBitmapChanged. On focus loss this happens only while
            // the page still belongs to a document.
            if (PagePresenter.Page.Document != null)
            if (m_offscreenBitmapChanged != null)
            {
                m_offscreenBitmapChanged(this, new EventArgs());
            }

            base.OnLostFocus(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            if (m_offscreenBitmapChanged != null)
            {
                m_offscreenBitmapChanged(this, new EventArgs());
            }

            base.OnGotFocus(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            m_pagePresenter.OnKeyDown(e);
            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // The presenter can veto text input entirely, in which case neither a new block nor
            // the text box sees the key.
            if (!m_pagePresenter.OnBeforeKeyPressText())
            {
                return;
            }
            {
                // When the presenter says the key starts new text, a default text block is added
                // under the mouse cursor, converted from screen to client coordinates.
                if (m_pagePresenter.OnKeyPressText())
                {
                    Point screenPoint = Cursor.Position;
                    Point clientPoint = PointToClient(screenPoint);
                    m_pagePresenter.AddDefaultTextBlock(clientPoint);
                }
            }

            // Typed characters are passed on to the text box through KeyPressed, after the
            // presenter's OnAfterKeyPressText call.
            if (m_transparentTextBox != null)
            {
                m_pagePresenter.OnAfterKeyPressText();
                m_transparentTextBox.KeyPressed(e);
            }

            base.OnKeyPress(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            m_pagePresenter.OnKeyUp(e);
            base.OnKeyUp(e);
        }

        /// <summary>
        /// Treating Tab as an input key keeps WinForms from moving focus to the next control, so
        /// Tab reaches this control's key handling.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Tab:
                {
                    return true;
                }
            }

            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// Keys the presenter claims are handled here and consumed by returning true, before normal
        /// key dispatch. Other keys take the standard path.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // This test comes first, so with no claimed key Tab and Enter behave normally and the
            // presenter handlers below are skipped.
            if (!m_pagePresenter.IsNeedProcessCmdKey(keyData))
            {
                return base.ProcessCmdKey (ref msg, keyData);
            }

            switch (keyData)
            {
                case Keys.Tab:
                m_pagePresenter.ProcessTabKey();
                break;

                case Keys.Enter:
                    m_pagePresenter.ProcessEnterKey();
                    break;

                // Ctrl+Alt with an arrow key moves the active elements by one unit in that
                // direction; Left gives a delta of (-1,0).
                case (Keys.Left | Keys.Control | Keys.Alt):
                {
                    Point delta = Point.Empty;
                    delta.X = -1;
                    m_pagePresenter.MakeStepForActiveElements(delta);
                    break;
                }

                case (Keys.Right | Keys.Control | Keys.Alt):
                {
                    Point delta = Point.Empty;
                    delta.X = +1;
                    m_pagePresenter.MakeStepForActiveElements(delta);
                    break;
                }

                case (Keys.Up | Keys.Control | Keys.Alt):
                {
                    Point delta = Point.Empty;
                    delta.Y = -1;
                    m_pagePresenter.MakeStepForActiveElements(delta);
                    break;
                }

                case (Keys.Down | Keys.Control | Keys.Alt):
                {
                    Point delta = Point.Empty;
                    delta.Y = +1;
                    m_pagePresenter.MakeStepForActiveElements(delta);
                    break;
                }

                // Shift+Tab goes to the base handler. Before that, the presenter is sent a
                // synthetic Shift key-up, so it does not keep treating Shift as held.
                case (Keys.Tab | Keys.Shift):
                {
                    KeyEventArgs keyUpEventArgs = new KeyEventArgs(Keys.ShiftKey);
                    m_pagePresenter.OnKeyUp(keyUpEventArgs);
                    return base.ProcessCmdKey (ref msg, keyData);
                }

                default:
                    return base.ProcessCmdKey (ref msg, keyData);
            }

            // Returning true tells WinForms these keys are handled, so no KeyDown follows for
            // them.
            return true;
        }

        /// <summary>
        /// Wraps presenter-built items in a new strip that uses the main application's small image
        /// list, so each item can pick up its icon.
        /// </summary>
        ContextMenuStrip CreateIncontrovertibleContextMenu(ToolStripItem[] items)
        {
            DocumentPresenter dp =m_pagePresenter.DocumentPresenter;
            MainAppPresenter man=dp.MainAppPresenter;
            ImageList il = man.SmallImageList;

            ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
            // Layout is suspended while items are added and their images set, so the strip is laid
            // out once.
            contextMenuStrip.SuspendLayout();
            contextMenuStrip.ImageList = il;
            
            contextMenuStrip.Items.AddRange(items);
            
            // Items are in the strip now, so contextMenuStrip.ImageList can be used when SetImage
            // assigns each item its icon.
            foreach (ToolStripItem item in contextMenuStrip.Items)
            {
                MyToolStripMenuItem.SetImage(contextMenuStrip.ImageList, item);
            }

            contextMenuStrip.ResumeLayout(false);
            return contextMenuStrip;
        }

        /// <summary>
        /// Renders a clip rectangle in layers: cleared background, page content, demo text,
        /// optional selection borders, then the grid on top.
        /// </summary>
        private void DrawWithPageNeeds(Graphics graphics, 
                                       RectangleF clipRect, 
                                       bool checkIntersection, 
                                       bool drawBorder)
        {
            // GetClipRect already adds one pixel to each side's extent, and the two lines after it
            // add another. A visible intersection of (10,100,20,50) is drawn as (10,100,22,52).
            clipRect  = GetClipRect(RoundRectangleF(clipRect));
            clipRect.Width  += 1;
            clipRect.Height += 1;
            
            // For metafile backgrounds the offscreen is cleared with Bisque, not the page colour.
            // UpdateScreenOffscreenBitmap keys that colour out and paints the background straight
            // onto the target.
            if (m_pagePresenter.Page.Background != null
                && (m_pagePresenter.Page.Background.Body as GraphicsImage).IsMetafile)
            {
                m_pagePresenter.DrawClearPage(graphics, clipRect, checkIntersection, Color.Bisque);
            }
            else
            {
                m_pagePresenter.DrawClearPage(graphics, clipRect, checkIntersection, m_pagePresenter.Page.BackColor);
            }

            m_pagePresenter.DrawPageContent(graphics, clipRect, checkIntersection);
            
            m_pagePresenter.DrawDemoText(graphics, clipRect, checkIntersection);
            
            // Every caller shown passes true, so borders are always drawn into the offscreen
            // bitmap.
            if (drawBorder)
            {
                m_pagePresenter.DrawActiveBorders(graphics, clipRect, checkIntersection);
                m_pagePresenter.DrawTempBorder(graphics, clipRect, checkIntersection);
            }

            // The grid is drawn last so content does not cover it.
            m_pagePresenter.DrawGrid(graphics, clipRect, checkIntersection);
        }

        /// <summary>
        /// Copies the visible part of the clip from the offscreen bitmap to graphics, drawing a
        /// metafile background onto the target first when there is one.
        /// </summary>
        private void UpdateScreenOffscreenBitmap(Graphics graphics, RectangleF clipRectangle)
        {
            RectangleF signRect;
            // destRect is in control coordinates, while clipRect below is the same area in bitmap
            // coordinates, offset by the scroll position.
            Rectangle destRect = GetClipRect(RoundRectangleF(clipRectangle));

            // The metafile background is drawn straight onto the target rather than cached in the
            // bitmap, and then shows through the keyed-out Bisque pixels.
            if (m_pagePresenter.Page.Background != null
                && (m_pagePresenter.Page.Background.Body as GraphicsImage).IsMetafile)
            {
                signRect = (RectangleF)destRect;
                m_pagePresenter.DrawClearPage(graphics, signRect, true, m_pagePresenter.Page.BackColor);
                m_pagePresenter.DrawBackground(graphics, signRect, true);
            }

            // With scroll (0,-100), a clip of (10,50,20,100) gives destRect (10,100,21,51) and
            // source (10,0,21,51), so bitmap row 0 lands on control row 100.
            Rectangle clipRect = GetScreenRectangle(RoundRectangleF(clipRectangle));
            ImageAttributes imageAttributes = new ImageAttributes();
            // Bisque pixels become transparent when drawn. Content drawn in exactly that colour
            // also disappears, not only the cleared background.
            imageAttributes.SetColorKey(Color.Bisque, Color.Bisque, ColorAdjustType.Bitmap);

            // The rectangle form keeps the target's transform under Mono (the points form drops
            // it), so the transparent text box, which paints the page through a shifted
            // transform, shows the block it edits.
            graphics.DrawImage(m_screenOffscreenBitmap, 
                               destRect, 
                               clipRect.X, clipRect.Y, clipRect.Width, clipRect.Height, 
                               GraphicsUnit.Pixel,
                               imageAttributes);
        }

        /// <summary>
        /// added 2 drawing on the screen: after OnPaint and after scrolling
        /// </summary>
        private Rectangle GetClipRect(Rectangle clipRectangle)
        {
            // Intersects the clip with the visible region in control coordinates and widens the
            // result by one pixel. An empty intersection still becomes a 1x1 rectangle.
            Rectangle screenRect = new Rectangle(-m_pageScrollPosition.X, -m_pageScrollPosition.Y,
                                                  GetScreenOffscreenWidth(), 
                                                  GetScreenOffscreenHeight());

            Rectangle intersectRect = Rectangle.Intersect(screenRect, clipRectangle);

            intersectRect.Width += 1;   // sensory to rounding
            intersectRect.Height += 1;    // OnKeyNeeds
           
            return intersectRect;
        }

        /// <summary>
        /// Maps a control-space clip into offscreen bitmap space by adding the (non-positive)
        /// scroll position to the intersection's location.
        /// </summary>
        private Rectangle GetScreenRectangle(Rectangle clipRectangle)
        {
            Rectangle screenRect = new Rectangle(-m_pageScrollPosition.X, -m_pageScrollPosition.Y,
                                                  GetScreenOffscreenWidth(),
                                                  GetScreenOffscreenHeight());
            Rectangle intersectRect = Rectangle.Intersect(screenRect, clipRectangle);

            // A visible point at control Y = 100 with scroll Y = -100 maps to bitmap Y = 0, the
            // first row of the buffer.
            Point sourceLocation = intersectRect.Location;
            sourceLocation.X += m_pageScrollPosition.X;
            sourceLocation.Y += m_pageScrollPosition.Y;

            Rectangle targetRect = new Rectangle(sourceLocation, intersectRect.Size);

            targetRect.Width += 1;   // sensory to rounding
            targetRect.Height += 1;    // OnKeyNeeds

            return targetRect;
        }

        /// <summary>
        /// Rounds outward so partly covered pixels are included. (1.5, 2.2, 3.0, 4.0) becomes (1,
        /// 2, 4, 5).
        /// </summary>
        private Rectangle RoundRectangleF(RectangleF rectangle)
        {
            int x1 = (int) Math.Floor(rectangle.Left);
            int y1 = (int) Math.Floor(rectangle.Top);
            int x2 = (int) Math.Ceiling(rectangle.Right);
            int y2 = (int) Math.Ceiling(rectangle.Bottom);

            Rectangle roundedRect = new Rectangle(x1, y1, x2 - x1, y2 - y1);
            return roundedRect;
        }

        /// <summary>
        /// Assumes ReinitArraysIfNeeded has created the bitmap, which OnPaint does before the first
        /// drawing. The result excludes the PADDING margin.
        /// </summary>
        private int GetScreenOffscreenWidth()
        {
            return m_screenOffscreenBitmap.Width - PADDING;
        }

        private int GetScreenOffscreenHeight()
        {
            return m_screenOffscreenBitmap.Height - PADDING;
        }

        /// <summary>
        /// Renders the page into a bitmap at most 120 pixels on its longer side, keeping this
        /// control's aspect ratio.
        /// </summary>
        private Image GetThumbnailImage()
        {
            if (Width == 0 || Height == 0)
            {
                return null;
            }

            // A 600x800 control gives a ratio of 0.75 and a 90x120 thumbnail; an 800x600 control
            // gives 120x90.
            float aspectRatio = (Width + 0.0F)/(Height + 0.0F);

            int width = 120;
            int height = 120;

            if (aspectRatio < 1.0F)
            {
                width = (int)(height*aspectRatio);
            }
            else
            {
                height = (int)(width/aspectRatio);
            }

            Bitmap thumbnail = UIutility.CreateBitmap(width, height);

            if (thumbnail == null)
            {
                return null;
            }

            GraphicsDocument document = m_pagePresenter.DocumentPresenter.Document;
            float zoom = document.LogZoom;

            // The zoom that maps the page width onto the thumbnail width. A PageWidth of zero
            // gives infinity, which is logged and ends with null.
            float thumbnailZoom = (width + 0.0F)/m_pagePresenter.Page.PageWidth;
            if (Single.IsInfinity(thumbnailZoom))
            {
                System.Text.StringBuilder textMessage = new System.Text.StringBuilder();
                textMessage.AppendLine("Parameter zoom is infinity.");
                textMessage.AppendLine("width = " + width + ".");
                textMessage.AppendLine("m_pagePresenter.Page.PageWidth = " + m_pagePresenter.Page.PageWidth + ".");
                Exception ex = new Exception(textMessage.ToString());
                Log.WriteException(ex);
                return null;
            }

            // The document zoom is switched without raising events so page drawing renders at
            // thumbnail scale without notifying listeners. The saved zoom is restored afterwards.
            document.SetLogZoomWithoutEventRaising(thumbnailZoom);

            using (Graphics tempGraphics = Graphics.FromImage(thumbnail))
            {
                RectangleF clipRect = new RectangleF(PointF.Empty, new SizeF(width, height));
                clipRect = UIutility.ScaleRect(clipRect, thumbnailZoom);

                m_pagePresenter.DrawClearPage(tempGraphics, clipRect, false, m_pagePresenter.Page.BackColor);
                m_pagePresenter.DrawBackground(tempGraphics, clipRect, false);
                m_pagePresenter.DrawEraserRegion(tempGraphics, clipRect, false);

                m_pagePresenter.DrawPageContent(tempGraphics, clipRect, false);
                m_pagePresenter.DrawDemoText(tempGraphics, clipRect, false);
                m_pagePresenter.DrawGrid(tempGraphics, clipRect, false);
            }

            // The document gets back its previous zoom, again without an event.
            document.SetLogZoomWithoutEventRaising(zoom);
            return thumbnail;
        }

        /// <summary>
        /// Forwards only Shift, Control and Escape presses from the text box, so modifier state and
        /// cancel reach the presenter while the box keeps ordinary keys.
        /// </summary>
        private void Control_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.ShiftKey:
                    OnKeyDown(e);
                    break;
                case Keys.ControlKey:
                    OnKeyDown(e);
                    break;
                case Keys.Escape:
                    OnKeyDown(e);
                    break;
            }
        }

        /// <summary>
        /// Mirrors Control_KeyDown for releases, so presses and releases of these keys reach the
        /// presenter in pairs.
        /// </summary>
        private void Control_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.ShiftKey:
                    OnKeyUp(e);
                    break;
                case Keys.ControlKey:
                    OnKeyUp(e);
                    break;
                case Keys.Escape:
                    OnKeyUp(e);
                    break;
            }
        }

        /// <summary>
        /// To transfer events from text box
        /// </summary>
        private void Control_MouseDown(object sender, MouseEventArgs e)
        {
            // The box reports in its own coordinates. Adding its Location converts them to page
            // coordinates, the reverse of OnMouseMove.
            if (m_transparentTextBox == null)
            {
                return;
            }

            Point textBoxEventLocation = e.Location;

            // Box point (50,30) with the box at (100,50) becomes page point (150,80).
            textBoxEventLocation += new Size(m_transparentTextBox.Location);

            switch (e.Button)
            {
                case MouseButtons.Left:
                    m_pagePresenter.OnTextBox_MouseDownLeftButton(textBoxEventLocation);
                    break;

                case MouseButtons.Right:
                    m_pagePresenter.OnTextBox_MouseDownRightButton(textBoxEventLocation);
                    break;
            }
        }

        private void Control_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_transparentTextBox == null)
            {
                return;
            }

            Point textBoxEventLocation = e.Location;

            textBoxEventLocation += new Size(m_transparentTextBox.Location);

            switch (e.Button)
            {
                case MouseButtons.Left:
                    // The presenter also gets the box bounds in page coordinates, so it can tell
                    // when a drag leaves the box.
                    RectangleF textBoxRect = new RectangleF(
                        m_transparentTextBox.Location, m_transparentTextBox.ClientSize);
                    m_pagePresenter.OnTextBox_MouseMoveLeftButton(
                        textBoxEventLocation, textBoxRect);
                    break;

                case MouseButtons.None:
                    m_pagePresenter.OnTextBox_MouseMoveNoneButton(textBoxEventLocation);
                    break;
            }
        }

        private void Control_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_transparentTextBox == null)
            {
                return;
            }

            Point textBoxEventLocation = e.Location;

            textBoxEventLocation += new Size(m_transparentTextBox.Location);

            switch (e.Button)
            {
                case MouseButtons.Left:
                    m_pagePresenter.OnTextBox_MouseUpLeftButton(textBoxEventLocation);
                    break;
            }
        }

        /// <summary>
        /// If element is being dragged from some position of the page
        /// it must be dropped on the page. So a receiver of the incoming data is
        /// PageControl.
        /// </summary>
        private void PageControl_DragEnter(object sender, DragEventArgs e)
        {
            // Any allowed effect is accepted on enter. DragOver then rejects data that is neither
            // an element nor an element list.
            e.Effect = e.AllowedEffect;
        }

        private void PageControl_DragOver(object sender, DragEventArgs e)
        {
            // Accepted payloads are a single UIElement or a List<UIElement>.
            bool mayBeDraggedUiElement =
                e.Data.GetDataPresent(typeof(UIElement));
            bool mayBeDraggedCollectionUiElement =
                e.Data.GetDataPresent(typeof(List<UIElement>));
            if (!mayBeDraggedUiElement && !mayBeDraggedCollectionUiElement)
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void PageControl_DragDrop(object sender, DragEventArgs e)
        {
            bool mayBeDraggedUiElement =
                e.Data.GetDataPresent(typeof(UIElement));
            bool mayBeDraggedCollectionUiElement =
                e.Data.GetDataPresent(typeof(List<UIElement>));

            if (!mayBeDraggedUiElement && !mayBeDraggedCollectionUiElement)
            {
                return;
            }

            // Drops are acted on only for the Copy effect; any other effect leaves the page
            // unchanged.
            if (DragDropEffects.Copy == e.Effect)
            {
                if (mayBeDraggedUiElement)
                {
                    ProcessDropUiElement(sender, e);
                }
                if (mayBeDraggedCollectionUiElement)
                {
                    ProcessDropCollectionUiElement(sender, e);
                }
            }
        }

        /// <summary>
        /// Drops one element at the mouse position, converted from the screen coordinates in
        /// DragEventArgs to client coordinates.
        /// </summary>
        private void ProcessDropUiElement(object sender, DragEventArgs e)
        {
            UIElement transferData =
                e.Data.GetData(typeof(UIElement)) as UIElement;
            if (transferData == null)
            {
                return;
            }

            // following check protects from dragging element on the page for
            // pdf filler
            bool isFromClipboard;
            // When the sender is a PageControl, the element goes through CheckClipboard. Either a
            // cleared isFromClipboard flag or a null result from GetData ends the drop, and the
            // dropped element is the one returned.
            if (sender is PageControl)
            {
                isFromClipboard = true;
                CheckClipboard.SetData(typeof(UIElement).Name, transferData, ref isFromClipboard);
                if (!isFromClipboard)
                {
                    return;
                }
                transferData =
                    CheckClipboard.GetData(typeof(UIElement).Name, ref isFromClipboard) as UIElement;
                if (!isFromClipboard)
                {
                    return;
                }
                if (transferData == null)
                {
                    return;
                }
            }

            // DragEventArgs X and Y are screen coordinates, so they are converted before being
            // passed to the presenter.
            Point mousePointOwnerCoords =
                PointToClient(new Point(e.X, e.Y));
            m_pagePresenter.OnDragDropElement(transferData, mousePointOwnerCoords);
        }

        /// <summary>
        /// Same flow as ProcessDropUiElement, for a list of elements stored under the list type's
        /// name.
        /// </summary>
        private void ProcessDropCollectionUiElement(object sender, DragEventArgs e)
        {
            List<UIElement> transferData =
                e.Data.GetData(typeof(List<UIElement>)) as List<UIElement>;
            if (transferData == null)
            {
                return;
            }

            // following check prevents dragging elements on the same page
            // for pdf filler
            bool isFromClipboard;
            if (sender is PageControl)
            {
                isFromClipboard = true;
                CheckClipboard.SetData(typeof(List<UIElement>).Name, transferData, ref isFromClipboard);
                if (!isFromClipboard)
                {
                    return;
                }
                transferData =
                    CheckClipboard.GetData(typeof(List<UIElement>).Name, ref isFromClipboard)
                        as List<UIElement>;
                if (!isFromClipboard)
                {
                    return;
                }
                if (transferData == null)
                {
                    return;
                }
            }

            Point mousePointOwnerCoords =
                PointToClient(new Point(e.X, e.Y));
            m_pagePresenter.OnDragDropElements(transferData, mousePointOwnerCoords);
        }

        /// <summary>
        /// Turns on drop support and attaches the three drag handlers, so this control receives
        /// drags that start on the page as well as from elsewhere.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();

            // PageControl
            AllowDrop = true;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Cursor = Cursors.Default;
            Margin = new Padding(30, 10, 15, 5);
            Name = "PageControl";
            DragOver += new DragEventHandler(PageControl_DragOver);
            DragDrop += new DragEventHandler(PageControl_DragDrop);
            DragEnter += new DragEventHandler(PageControl_DragEnter);

            ResumeLayout(false);
        }

        /// <summary>
        /// Sets the paint styles: WinForms double buffering, background and foreground painted in
        /// WM_PAINT, and painting done by this control, which suits the offscreen copy in OnPaint.
        /// </summary>
        private void InitScreenOffscreenAssistentArrays()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            UpdateStyles();
        }

        //
        // Implement IDisposable to free graphics structures from GDI+ memory.
        //

        protected override void Dispose(bool disposing)
        {
            // The offscreen Graphics and bitmap are disposed on both the disposing and finalizer
            // paths, Graphics first because it draws on the bitmap.
            if (m_offscreenGraphics != null)
            {
                m_offscreenGraphics.Dispose();
            }
            if (m_screenOffscreenBitmap != null)
            {
                m_screenOffscreenBitmap.Dispose();
            }
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Initial Settings

        /// <summary>
        /// Extra pixels added to each bitmap dimension beyond the visible size and subtracted again
        /// by GetScreenOffscreenWidth and GetScreenOffscreenHeight.
        /// </summary>
        private const int PADDING = 2;

        /// <summary>
        /// Objects to be drawn on the screen is drawn on this bitmap.
        /// </summary>
        private Bitmap m_screenOffscreenBitmap = null;

        /// <summary>
        /// to draw on the m_screenOffscreenBitmap.
        /// </summary>
        private Graphics m_offscreenGraphics = null;

        // DEF: blank area of sheets view
        private Size m_minSize = new Size(100, 100);
        /// <summary>
        /// Dirty area in control coordinates waiting for the next OnPaint. Empty means nothing is
        /// pending.
        /// </summary>
        private RectangleF m_clipRectangle = RectangleF.Empty;
        /// <summary>
        /// True until the first paint, so that paint records the scroll position without reporting
        /// a scroll.
        /// </summary>
        private bool m_isFirstRefresh = true;
        /// <summary>
        /// Set by ProcessPageResizingScrolling for the current paint only. When true, OnPaint
        /// repaints an edge strip.
        /// </summary>
        private bool m_scrollOccured = false;
        /// <summary>
        /// Last scroll direction detected, used by ExtendRect to pick the edge to repaint. It keeps
        /// its value between scrolls.
        /// </summary>
        private FlowDirection m_scrollVector;

        /// <summary>
        /// To avoid picture flow during when element is moved outside border
        /// and then back inside. See Draw(Graphics graphics) method.
        /// </summary>
        private Point m_pageScrollPosition = Point.Empty;

        /// <summary>
        /// Left mouse-down point in control coordinates, compared exactly with the click point in
        /// OnMouseClick.
        /// </summary>
        private PointF m_leftButtonMouseDownLocation = PointF.Empty;

        /// <summary>
        /// True between a click inside the text box and the next left mouse up. While it is set,
        /// left-drags and the release go to the box.
        /// </summary>
        private bool m_mouseClickOnTextBox = false;

        /// <summary>
        /// needed by designer.
        /// </summary>
        private IContainer components = null;

        #endregion Initial Settings
    }
}
