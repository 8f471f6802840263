/*
 * Hosts one GraphicsPage as an interactive WinForms editing surface. It paints the page, keeps the
 * selection as a list of border objects and turns mouse and keyboard input into moves, resizes,
 * inserts and edits, which it carries out through command objects. Painting has two layers: page
 * content is drawn into an offscreen bitmap, that bitmap is copied into a second one where
 * selection borders, the hover border and the grid are added, and this composite is blitted onto
 * the control. The mouse handlers share the Mode value, the border list with its main index, and
 * flags for polygon and freehand drawing, so each button's down, move and up handlers depend on
 * state the others leave behind. Text blocks and table cells are edited through a child
 * TransparentTextBox laid over the active block and removed again when the selection is reset.
 * Init must run before any drawing path that uses the offscreen graphics.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using PDFDocumentComponents;

namespace PDFMaker
{
    /// <summary>
    /// Implements IGraphicsPageView so that the page it shows, which receives this control as its
    /// View in the constructor, can call back into it.
    /// </summary>
    internal class PageControl : UserControl, IGraphicsPageView
    {
        /// <summary>
        /// Raised after the selection is set, extended or cleared by the paths that raise it, such
        /// as SelectAll, SetSelectedElements, the rubber band and ResetActiveBorder.
        /// </summary>
        public event EventHandler ActiveElementChanged;
        /// <summary>
        /// Raised by the Mode setter only when the value actually changes. saveMode and restoreMode
        /// write m_mode directly and raise nothing.
        /// </summary>
        public event EventHandler ModeChanged;
        /// <summary>
        /// Raised by the hiding Focus method just before focus is requested.
        /// </summary>
        public event EventHandler FocusInvoked;
        /// <summary>
        /// Raised each time drawOffscreen repaints the page content, which happens on every paint
        /// and in Init.
        /// </summary>
        public event EventHandler OffscreenBitmapChanged;

        /// <summary>
        /// Editing mode seen by the user. Each active and hover border is given this value, so the
        /// borders behave according to it.
        /// </summary>
        private PDFDocumentComponents.Mode m_mode = PDFDocumentComponents.Mode.General;
        /// <summary>
        /// Mode to return to after saveMode has dropped AddingElement to General while the pointer
        /// is over a border handle; restoreMode puts it back.
        /// </summary>
        private PDFDocumentComponents.Mode m_tempMode = PDFDocumentComponents.Mode.General;
        private GraphicsPage m_page = null;
        /// <summary>
        /// Current selection, one border per selected element; an empty list means nothing is
        /// selected. It is read together with m_mainActiveBorderIndex.
        /// </summary>
        private List<ActiveBorderBase> m_activeBorders = new List<ActiveBorderBase>();
        /// <summary>
        /// Index into m_activeBorders of the border under the pointer, which drives group moves and
        /// resizes; -1 means no border is hit. Hit tests overwrite it as a side effect, and
        /// addActiveBorder resets it to 0.
        /// </summary>
        private int m_mainActiveBorderIndex = -1;
        /// <summary>
        /// Rubber-band rectangle used in General mode while nothing is selected; on release it
        /// selects every element lying wholly inside it.
        /// </summary>
        private SelectBorder m_selectBorder = new SelectBorder();
        /// <summary>
        /// Holds the page content only: the white fill, the background element and the elements.
        /// drawOffscreen redraws it.
        /// </summary>
        private Bitmap m_offscreenBitmap = null;
        private Graphics m_offscreenGraphics = null;
        /// <summary>
        /// Composite frame: a copy of m_offscreenBitmap with the active borders, the hover border
        /// and the grid drawn on top. draw blits this bitmap to the screen.
        /// </summary>
        private Bitmap m_lookalikeOffscreenBitmap = null;
        private Graphics m_lookalikeOffscreenGraphics = null;
        /// <summary>
        /// Set once a drag carries the selection out of the control; passed to the borders on mouse
        /// up and cleared afterwards.
        /// </summary>
        private bool m_isDragAndDrop = false;
        /// <summary>
        /// Builds the single-element, multi-element and page menus shown on a right click.
        /// </summary>
        private ChangeableContextMenu m_contextMenu = null; 
        /// <summary>
        /// Hover highlight for an unselected element under the pointer; null when nothing is
        /// hovered.
        /// </summary>
        private ActiveBorderBase m_tempBorder = null;
        /// <summary>
        /// Element that m_tempBorder surrounds; compared on every hover move to avoid rebuilding
        /// the same border.
        /// </summary>
        private UIElement m_tempElement = null;
        /// <summary>
        /// Element waiting to be placed or being drawn as a polygon or freehand line. After a
        /// double click it also wraps the body of an existing polygon or line while that shape is
        /// edited again.
        /// </summary>
        private UIElement m_newElement = null; 
        private UIElement m_activeTable = null;  
        /// <summary>
        /// True while a left drag that started in a table cell's text box has left the box and is
        /// selecting a range of cells.
        /// </summary>
        private bool m_selectingCells = false; 
        private UIElement m_activeTextBlock = null;
        /// <summary>
        /// Cell where a table range selection started; (-1, -1) when no range selection is in
        /// progress.
        /// </summary>
        private Point m_startSelPosCell = new Point(-1, -1); 
        /// <summary>
        /// Editing overlay placed over the active text block. At most one exists, and createTextBox
        /// throws if asked for a second.
        /// </summary>
        private TransparentTextBox m_textBox = null;  
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Modifier state tracked from KeyDown and KeyUp, including keys forwarded from the text
        /// box. Shift or Ctrl makes a click add or remove an element from the selection.
        /// </summary>
        private bool m_isShiftPressed = false;
        private bool m_isControlPressed = false;
        private bool m_isEscPressed = false; 
        /// <summary>
        /// True while clicks are collecting polygon vertices; most mouse handlers bypass the
        /// selection logic while it is set.
        /// </summary>
        private bool m_isPolygon = false;
        /// <summary>
        /// True when the polygon being drawn replaces the points of an existing polygon instead of
        /// becoming a new element.
        /// </summary>
        private bool m_isPolygonChange = false;
        /// <summary>
        /// True while a freehand line is being drawn; m_isFreehandLinePaint below marks that the
        /// left button is down and points are being recorded.
        /// </summary>
        private bool m_isFreehandLine = false;
        /// <summary>
        /// True when strokes are being added to an existing freehand line instead of a new one.
        /// </summary>
        private bool m_isFreehandLineChange = false;
        private bool m_isFreehandLinePaint = false;
        

        /// <summary>
        /// Binds the control to one page and registers it as the page's view; a null page is
        /// rejected before any state is touched. The bitmaps are not created here, so Init,
        /// directly or through ThumbnailImage, must run before drawing.
        /// </summary>
        public PageControl(GraphicsPage page)
        {
            if (null == page) throw new ArgumentNullException("page");

            m_page = page;
            m_page.View = this;

            InitializeComponent();
            m_contextMenu = new ChangeableContextMenu(this);
            // Turns on double-buffered user painting before the control is shown.
            setControlStyles();
        }

        /// <summary>
        /// Explicit interface member that forwards to the control's own ContainsFocus.
        /// </summary>
        bool IGraphicsPageView.ContainsFocus { get { return this.ContainsFocus; } }

        public GraphicsPage Page { get { return m_page; } }
       
        /// <summary>
        /// Builds the bitmaps through Init on first use, then scales the content bitmap into a
        /// thumbnail; getThumbnail decides the size.
        /// </summary>
        public Image ThumbnailImage
        {
            get
            {
                if (null == m_offscreenBitmap)
                {
                    Init();
                }
                return getThumbnail(m_offscreenBitmap);
            }
        }
 
        /// <summary>
        /// Value by setting user mode.
        /// </summary>
        public PDFDocumentComponents.Mode Mode
        {
            get { return m_mode; }        
            // Setting the current value again does nothing and raises no event. A new value also
            // overwrites m_tempMode, so any mode saved during hovering is forgotten, and it is
            // pushed into every active border before ModeChanged is raised.
            set
            {   
                if (m_mode == value) return;

                m_mode = value;
                m_tempMode = m_mode;
                setActiveBordersMode();               
                
                // Rise event.
                if (null != this.ModeChanged) this.ModeChanged(this, new EventArgs());
            }
        }
           
        /// <summary>
        /// Element whose text-block body the text box edits. Only TextBlockWithCarriage bodies are
        /// accepted and anything else throws ArgumentException. Switching moves the SizeChanged
        /// subscription from the old body to the new one, so only the current block can trigger
        /// refreshes.
        /// </summary>
        private UIElement activeTextBlock
        {
            get { return m_activeTextBlock; }
            set
            {
                if (null != value && !(value.Body is TextBlockWithCarriage))
                    throw new ArgumentException("not valid type");

                if (m_activeTextBlock == value) return;

                if (null != m_activeTextBlock)
                {
                    TextBlockWithCarriage oldActiveTextBlock = m_activeTextBlock.Body as TextBlockWithCarriage;
                    // Removing with a freshly created delegate works because delegates compare
                    // equal when their target and method match.
                    oldActiveTextBlock.SizeChanged -= new EventHandler(m_textBlock_SizeChanged);
                }

                m_activeTextBlock = value;

                if (null != m_activeTextBlock)
                {
                    TextBlockWithCarriage newActiveTextBlock = m_activeTextBlock.Body as TextBlockWithCarriage;
                    newActiveTextBlock.SizeChanged += new EventHandler(m_textBlock_SizeChanged);
                }
            }
        }

        /// <summary>
        /// Table whose cell is being edited; only SingleTable bodies are accepted. Its location,
        /// size and cell-size events are all routed to m_activeTable_LocationChanged, so the
        /// wrapper of the edited cell follows the table.
        /// </summary>
        private UIElement activeTable
        {
            get { return m_activeTable; }
            set
            {
                if (null != value && !(value.Body is SingleTable))
                    throw new ArgumentException("not valid type");

                if (m_activeTable == value) return;

                if (null != m_activeTable)
                {
                    m_activeTable.LocationChanged -= new EventHandler(m_activeTable_LocationChanged);
                    (m_activeTable.Body as SingleTable).SizeChanged -= new EventHandler(m_activeTable_LocationChanged);
                    (m_activeTable.Body as SingleTable).CellsSizesChenged -= new EventHandler(m_activeTable_LocationChanged);
                }

                m_activeTable = value;

                if (null != m_activeTable)
                {
                    (m_activeTable.Body as SingleTable).CellsSizesChenged += new EventHandler(m_activeTable_LocationChanged);
                    (m_activeTable.Body as SingleTable).SizeChanged += new EventHandler(m_activeTable_LocationChanged);
                    m_activeTable.LocationChanged += new EventHandler(m_activeTable_LocationChanged);
                }
            }
        }

        /// <summary>
        /// Return active UIElement on page. If no active element return null.
        /// </summary>
        /// <returns>Active element.</returns>
        public UIElement GetActiveElement()
        {
            // Only a single selection counts as active. Zero or several selected borders give
            // null, as does a border type that getElement does not map.
            if (this.m_activeBorders.Count != 1) return null;
 
            UIElement element = getElement(this.m_activeBorders[0]);
            return element; 
        }        

        /// <summary>
        /// Return selected UIElements on page.
        /// </summary>
        /// <returns>Selected elements.</returns>
        public List<UIElement> GetSelectedElements()
        {
            // An empty selection yields null rather than an empty list; callers such as the
            // right-click menu test for null.
            if (this.m_activeBorders.Count == 0) return null;

            List<UIElement> elements = new List<UIElement>(this.m_activeBorders.Count);
            for (int i = 0; i < this.m_activeBorders.Count; i++)
            {
                // Borders that getElement cannot map are skipped, so the list can be shorter than
                // the selection.
                UIElement element = getElement(this.m_activeBorders[i]);
                if (null != element)
                {
                    elements.Add(element);
                }
            }
            return elements; 
        }

        /// <summary>
        /// Select all UIElements on Page.
        /// </summary>
        public void SelectAll()
        {
            // Rebuilds the selection from scratch. addBorderToActiveBorders skips frozen bodies
            // and the page background, and each border it adds moves the main index to 0.
            this.m_activeBorders.Clear();
            this.m_mainActiveBorderIndex = -1;
            
            for (int i = 0; i < this.m_page.ElementsCount; i++)
            {
                UIElement element = m_page.GetElement(i);
                addBorderToActiveBorders(element);
            }
          
            // Rise event.
            if (null != this.ActiveElementChanged) 
                this.ActiveElementChanged(this, new EventArgs());

            // Only requests a repaint; the new borders reach the screen when OnPaint rebuilds the
            // composite.
            this.Invalidate();
        }
        
        /// <summary>
        /// Sets the input focus to this control. Rise FocusInvoked event.
        /// </summary>
        public new bool Focus()
        {
            // Focus is hidden with new rather than overridden, so the event fires only when the
            // method is called through a PageControl reference, not through a Control reference.
            if (null != this.FocusInvoked) this.FocusInvoked(this, new EventArgs());
            return base.Focus(); 
        }

        /// <summary>
        /// Causes the control to redraw the invalidated regions within its client area.
        /// </summary>
        public override void Refresh()
        {
            // Each border refreshes its own state before the base refresh repaints, so the repaint
            // shows borders in step with their elements.
            if (0 != m_activeBorders.Count)
            {
                for (int i = 0; i < m_activeBorders.Count; i++)
                {
                    m_activeBorders[i].Refresh();
                }
            }
           
            if (null != m_tempBorder)
            {
                m_tempBorder.Refresh();
            }

            base.Refresh();
        }
        
        /// <summary>
        /// Causes the control to redraw the invalidated regions within its client area.
        /// </summary>
        public new void Update()
        {
            // Borders update first, and Invalidate runs before base.Update so that Update has a
            // pending region to paint at once.
            if (0 != m_activeBorders.Count)
            {
                for (int i = 0; i < m_activeBorders.Count; i++)
                {
                    m_activeBorders[i].Update();
                }
            }
            
            if (null != m_tempBorder)
            {
                m_tempBorder.Update();
            }

            this.Invalidate();  

            base.Update();
        }

        /// <summary>
        /// Process current element. 
        /// Reset active border. Reset Temp border. Reset Shift and Ctrl variables.
        /// </summary>    
        public void ProcessElements()
        {
            // Clears the selection and the hover border, forgets held modifiers and requests a
            // full repaint. The polygon and freehand edit paths use it to show the page without
            // borders.
            ResetActiveBorder();
            ResetTempBorder();
            m_isControlPressed = m_isShiftPressed = false;
            this.Invalidate();
        }
         
        /// <summary>
        /// Add background image to page.
        /// </summary>
        /// <param name="image">The background image.</param>
        public void AddBackground(GraphicsImage image)
        {
            // The background element is anchored at the page origin and added through
            // AddBackgroundCommand.
            UIElement element = new UIElement(image, PointF.Empty);

            AddBackgroundCommand command = new AddBackgroundCommand();
            command.Page = Page;
            command.Element = element;
            command.Execute();
        }

        /// <summary>
        /// Add one element on page.
        /// </summary>
        /// <param name="body">The element body.</param>
        public void AddElement(UIElementBase body)
        {
            // The location given to the constructor is replaced at once, so the element lands at
            // (30, 30) in page units.
            UIElement element = new UIElement(body, new PointF(50, 10));
            element.Location = new PointF(30, 30);

            AddElementCommand command = new AddElementCommand();
            command.Page = Page;
            command.Element = element;
            command.Execute();
        }

        /// <summary>
        /// Begin add element to UIElementPageControl on this Page to according with location by drag and drop.
        /// </summary>
        /// <param name="body">The element body.</param>
        public void AddElementAfterPositionLocation(UIElementBase body)
        {
            
            // Ignored while a previously placed element is still waiting in PositionLocation mode.
            if (Mode == Mode.PositionLocation) return;
            // A fresh UIElement at the origin with a 1×1 size is prepared. Its real location and
            // size come later, from a click or from the drawn points.
            body.UpdateDefaultOptions();
            m_newElement = new UIElement(body, Point.Empty);
            
            m_newElement.Body.Size = new SizeF(1,1);
            

            // Set m_isPolygon if need.
            if (m_newElement.Body is GraphicsPolygon) 
            {
                m_isPolygon = true;
                m_newElement.Body.Page = Page;
            }
            else
            {
                m_isPolygon = false;
            }

            // A freehand line is inserted at once. addFreehandLine adds it while
            // m_isFreehandLineChange is still false and switches to PositionLocation. The flags
            // are then set so that later strokes edit this element, FreehandLineChangeCommand
            // runs, and Mode is forced back to AddingElement so that mouse strokes are captured.
            m_isFreehandLine = m_newElement.Body is GraphicsFreehandLine;
            if (m_newElement.Body is GraphicsFreehandLine)
            {
                addFreehandLine();
                GraphicsFreehandLine element = m_newElement.Body as GraphicsFreehandLine;
                m_isFreehandLineChange = true;

                PDFDocumentComponents.Command command = new FreehandLineChangeCommand(element);
                command.Execute();
                element.IsMove = false;
                ResetActiveBorder();
                Mode = Mode.AddingElement;
            }
            else
            {
                // Any other element type ends a freehand paint that may still be in progress.
                m_isFreehandLinePaint = false;
            }             
        }       

        /// <summary>
        /// Begin add element to UIElementPageControl on this Page to default location by mouse click.
        /// </summary>
        public void ExecuteAddElementByDefault()
        {
            // Closes text editing before inserting, because the new element takes over the
            // selection.
            deleteTextBoxIfNeeded();
           
            // In AddingElement mode this places the pending element at the page origin and
            // switches to PositionLocation.
            addElementIfNeeded(Point.Empty);

            // The element at the origin is then selected, and a mouse down and up are replayed at
            // (0, 0) on its border, finishing the placement as if the user had clicked there.
            SetActiveBorder(Point.Empty);
            
            if (1 == m_activeBorders.Count)
            {
                m_activeBorders[0].SetCursor(Point.Empty);
                m_activeBorders[0].DoActionOnMouseDown(Point.Empty);
                
                // ChainPosition.No is the value used for a lone border outside a group release.
                ChainPosition chainPosition = ChainPosition.No;
                
                m_activeBorders[0].DoActionOnMouseUp(m_isDragAndDrop, ref chainPosition);
                this.Invalidate();
            }
            
            // Leaves PositionLocation, returns to General and drops m_newElement.
            setModeAfterPositionLocation();
        }

        /// <summary>
        /// Begin Crop Image.
        /// </summary>
        public void BeginCropImage()
        {
            // Cropping needs exactly one box-bordered element whose body is an image; anything
            // else is ignored.
            if (1 == m_activeBorders.Count && m_activeBorders[0] is BoxBorder)
            {
                UIElement element = (m_activeBorders[0] as BoxBorder).Element;
                if (element.Body is ImageBase)
                {
                    // The box border is swapped in place for a CropBorder on the same element.
                    // Setting Mode to CropImage afterwards pushes that mode into the new border
                    // through setActiveBordersMode and raises ModeChanged.
                    CropBorder cropBorder = new CropBorder(element);
                    cropBorder.Mode = Mode; 
                    cropBorder.LogZoom = Page.Document.LogZoom;
                    m_activeBorders[0] = cropBorder;
                    m_activeBorders[0].LogZoom = Page.Document.LogZoom;
                    this.Mode = PDFDocumentComponents.Mode.CropImage;
                    drawActiveBorders();
                }
            }
        }

        /// <summary>
        /// End Crop Image.
        /// </summary>
        public void EndCropImage()
        {
            // Reverses BeginCropImage: a lone CropBorder on an image becomes a BoxBorder again and
            // the mode returns to General.
            if (1 == m_activeBorders.Count && m_activeBorders[0] is CropBorder)
            {
                UIElement element = (m_activeBorders[0] as CropBorder).Element;
                if (element.Body is ImageBase)
                {
                    BoxBorder boxBorder = new BoxBorder(element);
                    boxBorder.Mode = Mode;
                    boxBorder.LogZoom = Page.Document.LogZoom;
                    m_activeBorders[0] = boxBorder;
                    m_activeBorders[0].LogZoom = Page.Document.LogZoom;
                    this.Mode = PDFDocumentComponents.Mode.General;
                    drawActiveBorders();
                }
            }
        }

        /// <summary>
        /// Select element on this Page.
        /// </summary>
        /// <param name="element">The UIElement.</param>
        public void SetActiveElement(UIElement element)
        {
            // resetActiveBorder reports whether anything was cleared; it also closes the text box,
            // leaves crop mode and redraws.
            bool hasActiveBorder = resetActiveBorder();
            // setActiveElement fails for null or frozen elements. On success it has already raised
            // ActiveElementChanged through setActiveBorder.
            if (setActiveElement(element))
            {
                // Text blocks open the editing overlay straight away.
                if (element.Body is TextBlockWithCarriage)
                    createTextBox(element);
            }
            else
            {
                // On failure the event is raised only if a previous selection was actually
                // removed, so listeners learn that the selection is now empty.
                if (hasActiveBorder)
                {
                    // Rise event.
                    if (null != this.ActiveElementChanged)
                        this.ActiveElementChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Select elements on this Page.
        /// </summary>
        /// <param name="elements">The UIElement list.</param>
        public void SetSelectedElements(List<UIElement> elements)
        {
            // Replaces the whole selection. Frozen elements and the background are skipped by
            // addBorderToActiveBorders, so the result may hold fewer borders than the list.
            this.m_activeBorders.Clear();
            this.m_mainActiveBorderIndex = -1;
            
            for (int i = 0; i < elements.Count; i++)
            {
                addBorderToActiveBorders(elements[i]);
            }

            // Rise event.
            if (null != this.ActiveElementChanged) 
                this.ActiveElementChanged(this, new EventArgs());

            this.Invalidate();
        }
        
        /// <summary>
        /// Set UIElement as TempBorder.
        /// </summary>
        /// <param name="realLocation">Location in page.</param>
        public void SetActiveBorder(PointF realLocation)
        {
            // Element under the point: the page background when no other element is there, or null
            // when the page reports no hit at all.
            UIElement element = getElement(realLocation);

            // if table
            if (1 == m_activeBorders.Count && 
                Placement.NotIn != m_activeBorders[0].GetPlacement(Point.Round(realLocation)))
            {
                if (m_activeBorders[0] is TableBorder && (m_activeBorders[0] as TableBorder).Element.Body is SingleTable)
                {
                    activateTableCell(realLocation, element);
                    return;                    
                }
            }
            
            // Any text box from the previous element is closed before the new selection opens its
            // own.
            deleteTextBoxIfNeeded();

            SetActiveElement(element);
        }

        /// <summary>
        /// Set border on UIElement for current point.
        /// </summary>
        /// <param name="realLocation">Location in real page (not zoomed).</param>
        public void SetTempBorder(PointF realLocation)
        {
            // With a selection present, a point on a selected border suppresses the hover border,
            // so the selected element's handles win. A true result from
            // IsTempElementInActiveBorders means the element under the pointer is not one of the
            // selected ones, and in that case the hover border is still shown.
            if (0 != m_activeBorders.Count)
            {
                if(!IsTempElementInActiveBorders(realLocation))
                {
                    // Computed here as well, because IsTempElementInActiveBorders returns early
                    // without setting it when no element is under the point.
                    m_mainActiveBorderIndex = getMainActiveBorderIndex(Point.Round(realLocation));
                    if (-1 != m_mainActiveBorderIndex)
                    {
                        ResetTempBorder();
                        return;
                    }
                } 
            }

            UIElement element = getElement(realLocation);
 
            // The hover border is rebuilt only when the element under the pointer changes, so
            // moves within the same element cause no redraw.
            if (m_tempElement != element)
            {
                ResetTempBorder();
                m_tempElement = element;
                setTempElement(m_tempElement);
            }
        }

        /// <summary>
        /// Check if temp element is in some active border.
        /// </summary>
        /// <param name="realLocation">Location in real page (not zoomed).</param>
        /// <returns>True if the element was in active border.</returns>
        private bool IsTempElementInActiveBorders(PointF realLocation)
        {
            // Returns true only when the point hits some active border and every border of the
            // four mapped kinds belongs to an element other than the one under the point. Example:
            // with borders for A and B and the pointer on A, count goes 2 to 1, giving false; with
            // the pointer on C lying within A's border area, count goes 2 to 0, giving true. It
            // sets m_mainActiveBorderIndex as a side effect.
            UIElement tempElement = getElement(realLocation);
            
            if (null == tempElement) return false;
                
            m_mainActiveBorderIndex = getMainActiveBorderIndex(Point.Round(realLocation));
            if (-1 != m_mainActiveBorderIndex)
            {
                int count = m_activeBorders.Count;
                for (int i = 0; i < m_activeBorders.Count; i++)
                {
                    if (m_activeBorders[i] is BoxBorder)
                    {
                        if ((m_activeBorders[i] as BoxBorder).Element != tempElement)
                            count--;
                    }
                    if (m_activeBorders[i] is LineBorder)
                    {
                        if ((m_activeBorders[i] as LineBorder).Element != tempElement)
                            count--;
                    }
                    if (m_activeBorders[i] is TextBorder)
                    {
                        if ((m_activeBorders[i] as TextBorder).Element != tempElement)
                            count--;
                    }
                    if (m_activeBorders[i] is TableBorder)
                    {
                        if ((m_activeBorders[i] as TableBorder).Element != tempElement)
                            count--;
                    }
                }
                if (0 == count) return true;
            }
            
            return false;
        }

        /// <summary>
        /// Reset active border. Delete all active borders. Restore mode if after cropping.
        /// </summary>
        public void ResetActiveBorder()
        {
            // Public wrapper that raises ActiveElementChanged only when something was actually
            // cleared; crop mode is left inside resetActiveBorder.
            if (resetActiveBorder()) 
            {
                // Rise event.
                if (null != this.ActiveElementChanged) this.ActiveElementChanged(this, new EventArgs());
            }
        }

       /// <summary>
        /// Reset temp border.
        /// </summary>
        public void ResetTempBorder()
        {
            // Nothing to do without a hover border. Otherwise the composite is rebuilt without it
            // and blitted at once rather than waiting for a paint.
            if (null == m_tempBorder) return;
            m_tempBorder = null;
            m_tempElement = null;
            drawLookalikeOffscreen();
            using (Graphics g = this.CreateGraphics()) draw(g);
        }

        /// <summary>
        /// Initialize page control fields.
        /// </summary>
        public void Init()
        {
            // Both bitmaps take the current client size, and a zero-width or zero-height client
            // area makes the Bitmap constructor throw. Calling Init again replaces them with
            // bitmaps of the new size.
            m_offscreenBitmap = new Bitmap(ClientSize.Width, ClientSize.Height);
            m_offscreenGraphics = Graphics.FromImage(m_offscreenBitmap);
      
            m_lookalikeOffscreenBitmap = new Bitmap(ClientSize.Width, ClientSize.Height);
            m_lookalikeOffscreenGraphics = Graphics.FromImage(m_lookalikeOffscreenBitmap);

            // Order matters: content first, then the composite copies it and adds the borders,
            // then the composite is blitted.
            drawOffscreen();
            drawLookalikeOffscreen();
            using (Graphics g = this.CreateGraphics()) draw(g);
        }

        /// <summary>
        /// Raises the Paint event.
        /// </summary>
        /// <param name="e">A PaintEventArgs that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {          
            // Every paint renders all page content and the composite again and draws the whole
            // composite at the origin; the paint clip limits what reaches the screen.
            drawOffscreen();
            drawLookalikeOffscreen();
            draw(e.Graphics);
        }

        /// <summary>
        /// Raises the MouseDown event.
        /// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>  
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Only the left and right buttons are handled here; every button still reaches the
            // base handler.
            switch (e.Button)
            {
                case MouseButtons.Left: OnMouseDownLeftButton(e); break;
                case MouseButtons.Right: OnMouseDownRightButton(e); break;
            }

            base.OnMouseDown(e);
        }

        /// <summary>
        /// Raises the MouseDownLeftButton event.
        /// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>  
        protected void OnMouseDownLeftButton(MouseEventArgs e)
        {
            // Get real mouse location.
            Point realLocation = getRealLocation(e.Location);
           
            // if Border Selecting in progress
            if (PDFDocumentComponents.Mode.General == this.Mode)
            {               
                // Starts the rubber band in General mode. The move and up handlers decide whether
                // it is used, and they draw it only while nothing is selected.
                m_selectBorder.DoActionOnMouseDown(realLocation);
            }

            // Selection handling is skipped while a polygon or freehand line is being drawn, so
            // the clicks go to the drawing path.
            if(!m_isPolygon && !this.m_isFreehandLine)
            {
                // A Shift or Ctrl click toggles membership in the selection; a true result means
                // the click is fully handled.
                if (tryExcludeBorderFromActiveBorders(realLocation)) return;

                // The hover border is tested before the active borders. Clicking a highlighted,
                // unselected element therefore selects it even where it overlaps a selected one,
                // except on that selection's handles.
                if (isHitInTempBorderArea(realLocation))
                {
                    OnMouseDownLeftButtonHitInTempBorderArea(e);
                    return;
                }

                // isHitInActiveBorderArea also stores the hit border in m_mainActiveBorderIndex,
                // which the next handler relies on.
                if (isHitInActiveBorderArea(realLocation))
                {
                    OnMouseDownLeftButtonHitInActiveBorderArea(e);
                    return;
                }
            }

            // if main activeBorderIndex == -1     
            ResetActiveBorder();
            // A click away from all borders clears the selection and is then treated as a possible
            // insert or a plain selection at the point.
            OnMouseDownLeftButtonAddNewElement(e);            
        }

        /// <summary>
        /// Raises the MouseDownLeftButtonHitInActiveBorderArea event.
        /// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>  
        protected void OnMouseDownLeftButtonHitInActiveBorderArea(MouseEventArgs e)
        {
            // Precondition: isHitInActiveBorderArea has just set m_mainActiveBorderIndex to a hit
            // border.
            Point realLocation = getRealLocation(e.Location);
         
            // if table
            if (1 == m_activeBorders.Count)
            {
                if (m_activeBorders[0] is TableBorder && (m_activeBorders[0] as TableBorder).Element.Body is SingleTable)
                {
                    UIElement element = getElement(realLocation);
                    activateTableCell(realLocation, element);
                }
            }
            
            // The text box is hidden during the move or resize and shown again on mouse up.
            if (null != m_textBox)
            {
                m_textBox.Visible = false;
            }

            // The placement (handle) hit on the main border is applied to every selected border,
            // each translating it into its own point, so the whole group starts the same move or
            // resize. Only the main border uses the real mouse point.
            Placement placement = m_activeBorders[m_mainActiveBorderIndex].GetPlacement(realLocation);
            for (int i = 0; i < m_activeBorders.Count; i++)
            {
                if (i != m_mainActiveBorderIndex)
                {
                    Point point = m_activeBorders[i].GetPoint(placement);
                    OnMouseDownLeftButtonInBorderArea(m_activeBorders[i], point, placement);
                }
                else
                {
                    Point point = realLocation;
                    OnMouseDownLeftButtonInBorderArea(m_activeBorders[i], point);
                }
            }
        }

        /// <summary>
        /// Raises the MouseDownLeftButtonHitInTempBorderArea event.
        /// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>  
        protected void OnMouseDownLeftButtonHitInTempBorderArea(MouseEventArgs e)
        {
            Point realLocation = getRealLocation(e.Location);
            // The hovered element becomes the only selection, so index 0 is its border.
            setTempActive();
            OnMouseDownLeftButtonInBorderArea(m_activeBorders[0], realLocation);
        }

        /// <summary>
        /// Raises the MouseDownLeftButtonInBorderArea event.
        /// </summary>
        /// <param name="activeBorder">The ActiveBorderBase.</param>
        /// <param name="location">The Location.</param>  
        protected void OnMouseDownLeftButtonInBorderArea(ActiveBorderBase activeBorder, Point location)
        {
            // SetCursor picks a cursor for the point. If the current cursor is then Default there
            // is no handle there, so the control's own cursor is restored and no action starts.
            activeBorder.SetCursor(location);
            if (Cursors.Default == Cursor.Current)
            {
                Cursor.Current = this.Cursor;
            }
            else
            {
                activeBorder.DoActionOnMouseDown(location);
            }
        }

        /// <summary>
        /// Raises the MouseDownLeftButtonInBorderArea event.
        /// </summary>
        /// <param name="activeBorder">The ActiveBorderBase.</param>
        /// <param name="location">The Location.</param>
        /// <param name="placement">The Placement.</param>
        protected void OnMouseDownLeftButtonInBorderArea(ActiveBorderBase activeBorder, Point location, Placement placement)
        {
            // Used for the non-main borders of a group: the placement is forced instead of being
            // derived from a point.
            activeBorder.SetPlacement(placement);
            activeBorder.DoActionOnMouseDown(location);
        } 

        /// <summary>
        /// Raises the MouseEventLeftButtonAddNewElement event.
        /// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>  
        protected void OnMouseDownLeftButtonAddNewElement(MouseEventArgs e)
        {
            // Takes up a pending element from the document view before deciding whether to place
            // it.
            Point realLocation = getRealLocation(e.Location);
            setNewElementForAdding();
            addElementIfNeeded(realLocation);          
            
            // Ordinary click: select what is under the point and, if the point lies inside the new
            // border, begin its action at once so that a press and drag can move it.
            if (!m_isPolygon && !m_isFreehandLine)
            {
                SetActiveBorder(realLocation);
                if (1 == this.m_activeBorders.Count &&
                    Placement.NotIn != this.m_activeBorders[0].GetPlacement(realLocation))
                {
                    OnMouseDownLeftButtonInBorderArea(this.m_activeBorders[0], realLocation);
                }
            }
            else if (m_isPolygon)
            {
                // Polygon: each left click clears the selection and appends one vertex in page
                // units, then redraws the preview.
                ResetActiveBorder();
                GraphicsPolygon element = m_newElement.Body as GraphicsPolygon;
                PointF p = new PointF(realLocation.X, realLocation.Y);
                element.PolygonPoints.Add(p);

                drawNewElement();
            }
            else if (m_isFreehandLine)
            {
                // Freehand: the press starts a stroke, and points are added on move while
                // m_isFreehandLinePaint is set.
                ResetActiveBorder();
                m_isFreehandLinePaint = true;
            }
        }

        /// <summary>
        /// Raises the MouseDownRightButtonEvent.
        /// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>  
        protected void OnMouseDownRightButton(MouseEventArgs e)
        {
            Point realLocation = getRealLocation(e.Location);

            // A right click while drawing a polygon or freehand line completes the shape instead
            // of opening a menu.
            if (!m_isPolygon && !m_isFreehandLine)
            {
                // A pending new element that this control is not holding is cancelled, and nothing
                // else happens.
                if (resetAddingNewElement()) return;

                if (tryExcludeBorderFromActiveBorders(realLocation)) return;

                // Right-clicking a hovered element selects it first, so the menu applies to it.
                if (isHitInTempBorderArea(realLocation))
                {
                    setTempActive();
                }

                // Any earlier menu is dropped; without a MainForm parent no menu is built.
                ContextMenuStrip = null;
                MainForm mainForm = this.ParentForm as MainForm;
                if (null == mainForm) return;

                m_contextMenu.Form = mainForm;
                // Inside a selected border or its rectangle: a lone move-resize border gets the
                // single-element menu, or the multi-element menu when the single one comes back
                // null; several borders get the multi-element menu.
                if (isHitInActiveBorderArea(realLocation) || isHitInCenterActiveBorderArea(realLocation))
                {
                    if (1 == m_activeBorders.Count && m_activeBorders[0] is MoveResizeActiveBorderBase)
                    {
                        MoveResizeActiveBorderBase activeBorder = m_activeBorders[0] as MoveResizeActiveBorderBase;
                        UIElement activeElement = activeBorder.Element;

                        m_contextMenu.CreateUIElementContextMenu(activeElement);

                        if (m_contextMenu.UIElementContextMenu != null)
                        {
                            ContextMenuStrip = createContextMenu(mainForm.SmallImageList, m_contextMenu.UIElementContextMenu.Items);
                        }
                        else
                        {
                            ContextMenuStrip = createContextMenu(mainForm.SmallImageList, m_contextMenu.UIElementsContextMenu.Items);
                        }
                    }
                    else
                    {
                        List<UIElement> selectedElements = GetSelectedElements();
                        if (null != selectedElements)
                        {
                            m_contextMenu.CreateUIElementsContextMenu(selectedElements);
                            ContextMenuStrip = createContextMenu(mainForm.SmallImageList, m_contextMenu.UIElementsContextMenu.Items);
                        }
                    }
                }
                else
                {
                    // Outside the selection, an element under the point, which may be the
                    // background, gets its own menu, and empty space gets the page menu.
                    UIElement element = getElement(realLocation);
                    if (null != element)
                    {
                        m_contextMenu.CreateUIElementContextMenu(element);

                        if (m_contextMenu.UIElementContextMenu != null)
                        {
                            ContextMenuStrip = createContextMenu(mainForm.SmallImageList, m_contextMenu.UIElementContextMenu.Items);
                        }
                        else
                        {
                            ContextMenuStrip = createContextMenu(mainForm.SmallImageList, m_contextMenu.UIElementsContextMenu.Items);
                        }
                    }
                    else
                    {
                        m_contextMenu.CreatePageContextMenu();
                        ContextMenuStrip = createContextMenu(mainForm.SmallImageList, m_contextMenu.PageContextMenu.Items);
                    }
                }
            }
            else
            {
                // Only the shape whose flag is set is affected; each call returns at once when its
                // flag is clear.
                completeAddingPolygon(realLocation);
                completeAddingFreehandLine(realLocation);
            }
        }

        /// <summary>
        /// Raises the MouseMove event.
        /// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>  
        protected override void OnMouseMove(MouseEventArgs e) 
        { 
            // Left drags and plain hovering are handled; moves with other buttons only reach the
            // base handler.
            switch (e.Button)
            {
                case MouseButtons.Left:OnMouseMoveLeftButton(e);break;
                case MouseButtons.None: OnMouseMoveNoneButton(e); break;
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Raises the MouseMoveLeftButton event.
        /// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>  
        protected void OnMouseMoveLeftButton(MouseEventArgs e)
        {
            // Get real mouse location (if zoom).
            Point realLocation = getRealLocation(e.Location);

            // Select borders.
            if (Mode == Mode.General && 0 == m_activeBorders.Count)
            {
                // Rubber-band drag: the composite is rebuilt, the rectangle is drawn into it with
                // the Shift state passed along, and the result is blitted straight to the screen.
                // Nothing is drawn before Init has created the bitmaps.
                if (m_selectBorder.IsSelecting)
                {
                    if (null != m_offscreenBitmap)
                    {
                        drawLookalikeOffscreen();
                        m_selectBorder.LogZoom = Page.Document.LogZoom;
                        PointF p = m_selectBorder.GetOffset(realLocation);
                        m_selectBorder.DoActionOnMouseMove(p, m_isShiftPressed, m_lookalikeOffscreenGraphics);
                        using (Graphics g = this.CreateGraphics()) draw(g);
                        return;
                    }
                }
            }

            // A drag of the selected borders takes precedence unless a shape is being drawn.
            if (!m_isPolygon && !this.m_isFreehandLine)
            {
                if(OnMouseMoveLeftButtonInActiveBorderArea(e)) return;               
            }

            OnMouseMoveLeftButtonAddNewElement(e);
        }
       
        /// <summary>
        /// Raises the MouseMoveLeftButtonActiveBorderArea event.
        /// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>  
        protected bool OnMouseMoveLeftButtonInActiveBorderArea(MouseEventArgs e)
        {
            // Returns false, handing the move to the adding path, when nothing is selected or no
            // border was hit.
            if (0 == m_activeBorders.Count) return false;
            if (-1 == m_mainActiveBorderIndex) return false;

            Point realLocation = getRealLocation(e.Location);

            if (null != m_offscreenBitmap)
            {
                drawLookalikeOffscreen();
                // The offset is taken once from the main border and applied to every border, so a
                // multi-selection moves or resizes together.
                PointF p = m_activeBorders[m_mainActiveBorderIndex].GetOffset(realLocation);
                for (int i = 0; i < m_activeBorders.Count; i++)
                {
                    m_activeBorders[i].DoActionOnMouseMove(p, m_isShiftPressed, m_lookalikeOffscreenGraphics);
                }
                using (Graphics g = this.CreateGraphics()) draw(g);
            }

            // While a new element is being positioned, the drag never turns into drag-and-drop.
            if (PDFDocumentComponents.Mode.PositionLocation != this.Mode)
            {
                checkDragAndDrop(e);
            }
            // True even when the bitmaps are missing, so the adding path is skipped for this move.
            return true;
        }

        /// <summary>
        /// Raises the MouseMoveLeftButton event.
        /// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>  
        protected void OnMouseMoveLeftButtonAddNewElement(MouseEventArgs e)
        {
            Point realLocation = getRealLocation(e.Location);

            if (!m_isPolygon && !this.m_isFreehandLine) return;
            
            // Polygon: the rubber edge follows the mouse. While an existing polygon is being
            // edited, ProcessElements repaints the page and clears the selection instead of
            // drawing the preview.
            if (m_isPolygon)
            {
                GraphicsPolygon element = m_newElement.Body as GraphicsPolygon;
                element.MouseLocation = realLocation;
                if (!m_isPolygonChange)
                {
                    drawNewElement();
                }
                else
                {
                    ProcessElements();
                }
            }
            else if (m_isFreehandLine && m_isFreehandLinePaint)
            {
                // Freehand: each move while the button is held adds a point and draws only the
                // newest segment.
                GraphicsFreehandLine element = m_newElement.Body as GraphicsFreehandLine;
                PointF p = new PointF(realLocation.X, realLocation.Y);
                element.FreehandLinePoints.Add(p);
                drawNewElement();
            }
        }

        /// <summary>
        /// Raises the MouseMoveNoneButton event.
        /// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>  
        protected void OnMouseMoveNoneButton(MouseEventArgs e)
        {
            Point realLocation = getRealLocation(e.Location);

            // Hover logic. While a shape is being drawn, only the polygon preview follows the
            // pointer.
            if (!m_isPolygon && !this.m_isFreehandLine) 
            {
                if (0 != m_activeBorders.Count)
                {
                    // Over a selected border, that border sets the cursor and the hover border is
                    // left alone.
                    m_mainActiveBorderIndex = getMainActiveBorderIndex(realLocation);
                    if (-1 != m_mainActiveBorderIndex)
                    {
                        // With a text box open, the centre of the text block belongs to the box,
                        // so that area falls through to the hover logic. Handles, and areas
                        // outside the block's rectangle, still get the border cursor.
                        if (null != m_textBox)
                        {
                            Placement placement = m_activeBorders[m_mainActiveBorderIndex].GetPlacement(realLocation);
                            RectangleF r = activeTextBlock.BorderingRect();
                            if ((Placement.Center != placement) || (!r.Contains(realLocation)))
                            {
                                m_activeBorders[m_mainActiveBorderIndex].SetCursor(realLocation);
                                // saveMode may drop AddingElement to General while a handle cursor
                                // is shown, so the border can be used.
                                saveMode();
                                return;
                            }
                        }
                        else
                        {
                            m_activeBorders[m_mainActiveBorderIndex].SetCursor(realLocation);
                            saveMode();
                            return;
                        }
                    }
                }
                // Otherwise the element under the pointer gets a hover border. When there is none,
                // a saved AddingElement mode is restored.
                SetTempBorder(realLocation);
                if (null != m_tempBorder)
                {
                    m_tempBorder.SetCursor(realLocation);
                    saveMode();
                }
                else restoreMode();
            }
            else OnMouseMoveNoneButtonAddNewElement(e);
        }

        /// <summary>
        /// Raises the MouseMoveLeftButton event.
        /// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>  
        protected void OnMouseMoveNoneButtonAddNewElement(MouseEventArgs e)
        {
            Point realLocation = getRealLocation(e.Location);
            
            // The polygon's rubber edge follows the pointer with no button held, the same as
            // during a left drag.
            if (m_isPolygon)
            {
                GraphicsPolygon element = m_newElement.Body as GraphicsPolygon;
                element.MouseLocation = realLocation;
                if (!m_isPolygonChange)
                {
                    drawNewElement();
                }
                else
                {
                    ProcessElements();
                }
            }
        }

        /// <summary>
        /// Raises the MouseUp event.
        /// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>  
        protected override void OnMouseUp(MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left: OnMouseUpLeftButton(e); break;
                case MouseButtons.Right: OnMouseUpRightButton(e); break;
            }
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Raises the MouseUpLeftButton event.
        /// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>  
        protected void OnMouseUpLeftButton(MouseEventArgs e)
        {
            // Get real mouse location (if zoom).
            Point realLocation = getRealLocation(e.Location);

            // Select borders.
            if (Mode == Mode.General && 0 == m_activeBorders.Count)
            {
                // Ending a rubber band: elements wholly inside the rectangle become the selection,
                // the composite is rebuilt with their borders, the select border finishes, and the
                // result is blitted.
                if (m_selectBorder.IsSelecting)
                {
                    if (null != m_offscreenBitmap)
                    {
                        setActiveBorders();
                        drawLookalikeOffscreen();
                        ChainPosition chainPosition = ChainPosition.No;
                        m_selectBorder.DoActionOnMouseUp(m_isDragAndDrop, ref chainPosition);
                        using (Graphics g = this.CreateGraphics()) draw(g);
                        return;
                    }
                }
            }

            // Otherwise both the border action and the adding path get the mouse up; each returns
            // early when it has nothing to do.
            OnMouseUpLeftButtonInBorderArea(e);
            OnMouseUpLeftButtonAddNewElement(e);
        }

        /// <summary>
        /// Raises the MouseUpLeftButton in border area event.
        /// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>  
        protected void OnMouseUpLeftButtonInBorderArea(MouseEventArgs e)
        {
            // There is nothing to finish when no border was hit.
            if (0 == m_activeBorders.Count) return;
            if (-1 == m_mainActiveBorderIndex) return;

            // Chain values pass through the ref parameter. The first border is told Begin; the
            // last is told End only if the call before it left No, and otherwise No; middle
            // borders get whatever the previous call wrote back. With one border the value becomes
            // Begin and then at once No. If End is what remains after the loop, the first border
            // is told so.
            ChainPosition chainPosition = ChainPosition.No;
            for (int i = 0; i < m_activeBorders.Count; i++)
            {
                if (0 == i)
                {
                    chainPosition = ChainPosition.Begin;
                }
                if ((m_activeBorders.Count - 1) == i)
                {
                    if (ChainPosition.No == chainPosition)
                    {
                        chainPosition = ChainPosition.End;
                    }
                    else
                    {
                        chainPosition = ChainPosition.No;
                    }
                }
                m_activeBorders[i].DoActionOnMouseUp(m_isDragAndDrop, ref chainPosition);
            }

            if (ChainPosition.End == chainPosition)
            {
                (m_activeBorders[0] as MoveResizeActiveBorderBase).SetChainPosition(chainPosition);
            }    
 
            // The text box hidden on mouse down is moved to the block's new bounds and shown
            // again.
            if (null != m_textBox)
            {
                setLocationAndSizeTextBox();
                m_textBox.Visible = true;
            }   
            
            // The drag state is cleared for the next gesture, and a repaint picks up the moved
            // elements.
            m_isDragAndDrop = false;
            this.Invalidate();
        }

        /// <summary>
        /// Raises the MouseUpLeftButton event.
        /// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>  
        protected void OnMouseUpLeftButtonAddNewElement(MouseEventArgs e)
        {
            // Ordinary insert: an element that has been placed leaves PositionLocation and the
            // mode returns to General.
            if (!m_isPolygon && !this.m_isFreehandLine) 
            {
                setModeAfterPositionLocation();
            }
            else if (m_isFreehandLine)
            {
                GraphicsFreehandLine element = m_newElement.Body as GraphicsFreehandLine;
                // Appends a point with X of -1000 to end the stroke; the Escape handling in
                // OnKeyDown uses these points to find where the last stroke began.
                PointF p = new PointF(-1000, -1000);
                element.FreehandLinePoints.Add(p);
                m_isFreehandLinePaint = false;
            }
        }

        /// <summary>
        /// Raises the MouseUpRightButton event.
        /// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>  
        protected void OnMouseUpRightButton(MouseEventArgs e)
        {
            // Drops the menu assigned on right mouse down so that it does not stay attached for
            // later right clicks.
            this.ContextMenuStrip = null;     
        }

        /// <summary>
        /// Raises the MouseClick event.
        /// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>  
        protected override void OnMouseClick(MouseEventArgs e)
        {
            // Only left clicks are forwarded to text editing.
            if (e.Button != MouseButtons.Left)
            {
                base.OnMouseClick(e);
                return;
            }

            // A single selected text block gets a text box if it has none, and the click is passed
            // on so the box can place the caret.
            if (1 == m_activeBorders.Count)
            {
                if (m_activeBorders[0] is TextBorder)
                {
                    TextBorder textBorder = m_activeBorders[0] as TextBorder;
                    if (textBorder.Element.Body is TextBlockWithCarriage)
                    {
                        if (null == m_textBox)
                        {
                            createTextBox(textBorder.Element);
                        }

                        if (null != m_textBox && m_textBox.Visible)
                        {
                            // Converts to the text box's own coordinates: page units relative to
                            // the block, scaled back up by zoom. Example: at zoom 2, a click at
                            // (250, 130) gives page point (125, 65); with the block at (100, 50)
                            // that is (25, 15), and times 2 gives (50, 30).
                            PointF realLocation = getRealLocation(e.Location);                            
                            realLocation -= new SizeF(activeTextBlock.Location);  // Convert to TextBlock location.                            
                            float zoom = Page.Document.LogZoom;
                            realLocation.X *= zoom;
                            realLocation.Y *= zoom;
                            MouseEventArgs textBoxEventArgs = new MouseEventArgs(
                                e.Button, e.Clicks, (int)realLocation.X, (int)realLocation.Y, e.Delta);
                            m_textBox.RaiseMouseClickEvent(textBoxEventArgs);
                        }
                    }
                }
            }

            base.OnMouseClick(e);
        }

        /// <summary>
        /// Raises the MouseDoubleClick event.
        /// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>  
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {                 
            if (e.Button != MouseButtons.Left)
            {
                base.OnMouseDoubleClick(e);
                return;
            }

            // A double click on a single box-bordered element runs a command for its body type:
            // toggle a check box or radio button, rotate a brace or size arrow, or start point
            // editing for a polygon or freehand line. The type tests are independent of one
            // another, so a body matching several of them runs several commands.
            if (1 == m_activeBorders.Count)
            {
                if (m_activeBorders[0] is BoxBorder)
                {
                    BoxBorder boxBorder = m_activeBorders[0] as BoxBorder;
                    if (boxBorder.Element.Body is GraphicsCheckBox)
                    {
                        ChangeCheckBoxCheckedStateCommand command = new ChangeCheckBoxCheckedStateCommand();
                        command.CheckBox = boxBorder.Element.Body as CheckBoxBase;                        
                        command.Execute();
                    }
                    if (boxBorder.Element.Body is GraphicsRadioButton)
                    {
                        ChangeRadioButtonCheckedStateCommand command = new ChangeRadioButtonCheckedStateCommand();
                        command.RadioButton = boxBorder.Element.Body as RadioButtonBase;
                        command.Execute();
                    }

                    if (boxBorder.Element.Body is GraphicsBrace)
                    {
                        GraphicsBrace brace = boxBorder.Element.Body as GraphicsBrace;

                        ChangeRotationBraceCommand command = new ChangeRotationBraceCommand();

                        command.Brace = brace;
                        command.Execute();

                    }
                    if (boxBorder.Element.Body is GraphicsSizeArrow)
                    {
                        GraphicsSizeArrow sArrow = boxBorder.Element.Body as GraphicsSizeArrow;

                        ChangeRotationSizeArrowCommand command = new ChangeRotationSizeArrowCommand();

                        command.SArrow = sArrow;
                        command.Execute();

                    }

                    // Polygon editing: the existing body is wrapped in m_newElement so the drawing
                    // path works on it, and the change flag makes addPolygon update the element
                    // instead of adding one. The selection is cleared, and AddingElement mode with
                    // a cross cursor lets clicks collect the new vertices.
                    if (boxBorder.Element.Body is GraphicsPolygon)
                    {
                        GraphicsPolygon element = boxBorder.Element.Body as GraphicsPolygon;
                        this.m_newElement = new UIElement(boxBorder.Element.Body, PointF.Empty);
                        m_isPolygon = true;
                        m_isPolygonChange = true;
                        
                        PolygonChangeCommand command = new PolygonChangeCommand(element);
                        command.Execute();
                        element.IsMove = false;
                        ResetActiveBorder();
                        Mode = PDFDocumentComponents.Mode.AddingElement;
                        Cursor.Current = Cursors.Cross;                         
                    }
                    // Freehand equivalent: further strokes are added to the existing line's
                    // points.
                    if (boxBorder.Element.Body is GraphicsFreehandLine)
                    {
                        GraphicsFreehandLine element = boxBorder.Element.Body as GraphicsFreehandLine;
                        this.m_newElement = new UIElement(boxBorder.Element.Body, PointF.Empty);
                        m_isFreehandLine = true;
                        m_isFreehandLineChange = true;

                        PDFDocumentComponents.Command command = new FreehandLineChangeCommand(element);
                        command.Execute();
                        element.IsMove = false;
                        ResetActiveBorder();
                        Mode = PDFDocumentComponents.Mode.AddingElement;
                        Cursor.Current = Cursors.Cross; 
                    }
                }
            }

            base.OnMouseDoubleClick(e);
        }

        /// <summary>
        /// Raises the LostFocus event.
        /// </summary>
        /// <param name="e">A EventArgs that contains the event data.</param>  
        protected override void OnLostFocus(EventArgs e)
        {
            // Losing focus abandons any shape being drawn without adding it; m_newElement and the
            // mode are left as they are.
            m_isPolygon = false;
            m_isFreehandLine = false;
            m_isFreehandLinePaint = false;
            base.OnLostFocus(e);
        }

        /// <summary>
        /// Raises the KeyDown event.
        /// </summary>
        /// <param name="e">A KeyEventArgs that contains the event data.</param>  
        protected override void OnKeyDown(KeyEventArgs e)
        {

            // Modifier flags are tracked here so the mouse handlers can read them without polling
            // the keyboard.
            if (Keys.ShiftKey == e.KeyCode)
            {
                m_isShiftPressed = true;
            }
            if (Keys.ControlKey == e.KeyCode)
            {
                m_isControlPressed = true;
            }

            if (Keys.Escape == e.KeyCode)
            {
                m_isEscPressed = true;
            }

            // Escape while drawing a polygon removes the newest vertex, then redraws the preview
            // or, when an existing polygon is being edited, repaints the page.
            if (Keys.Escape == e.KeyCode && m_isPolygon)
            {
                GraphicsPolygon element = m_newElement.Body as GraphicsPolygon;
                int pointsCount = element.PointsCount;
                if (pointsCount > 0)
                {
                    element.PolygonPoints.RemoveAt(pointsCount - 1);
                }
                if (!m_isPolygonChange)
                {
                    drawNewElement();
                }
                else
                {
                    ProcessElements();
                }
            }
            // Escape while drawing freehand removes the whole last stroke. A trailing end marker
            // (X of -1000) is dropped first, then points are removed back to the previous marker.
            // Example: [a, b, M, c, d, M] becomes [a, b, M].
            if (Keys.Escape == e.KeyCode && m_isFreehandLine)
            {
                GraphicsFreehandLine element = m_newElement.Body as GraphicsFreehandLine;
                int pointsCount = element.PointsCount;
                if (pointsCount > 0)
                {
                    if (element.FreehandLinePoints[pointsCount - 1].X == -1000)
                    {
                        element.FreehandLinePoints.RemoveAt(pointsCount - 1);
                        pointsCount--;
                    }
                    while (pointsCount > 0 && element.FreehandLinePoints[pointsCount - 1].X != -1000)
                    {
                        element.FreehandLinePoints.RemoveAt(pointsCount - 1);
                        pointsCount--;
                        if (pointsCount == 0)
                        {
                            break;
                        }
                    }
                }
                drawNewElement();
                if (m_isFreehandLineChange)
                {
                    ProcessElements();
                }
            }
            // Otherwise Escape cancels a pending new element that this control is not holding.
            if (Keys.Escape == e.KeyCode && !m_isFreehandLine && !m_isPolygon)
            {
                resetAddingNewElement();
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Raises the KeyPress event.
        /// </summary>
        /// <param name="e">A KeyPressEventArgs that contains the event data.</param>  
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Keys typed while Ctrl or Escape is held are not turned into text.
            if (m_isControlPressed) return;

            if (m_isEscPressed) return;

            // Typing with nothing selected, or with a single non-text element selected, creates a
            // text block under the mouse in page units, or at (30, 30) when the pointer is outside
            // the control.
            if (0 == m_activeBorders.Count ||
                (1 == m_activeBorders.Count && !(m_activeBorders[0] is TextBorder)))
            {
                Point lm = Cursor.Position;
                Point cm = this.PointToClient(lm);
                if (!this.ClientRectangle.Contains(cm))
                { 
                    cm = new Point(30, 30); 
                }
                else
                {
                    cm = getRealLocation(cm);
                }
                addDefaultTextBox(cm);
            }
            // The keystroke is then handed to the text box if one exists at this point.
            if (null != m_textBox)
            {
                m_isShiftPressed = false;
                m_textBox.KeyPressed(e);
            }

            base.OnKeyPress(e);
        }

        /// <summary>
        /// Raises the KeyUp event.
        /// </summary>
        /// <param name="e">A KeyEventArgs that contains the event data.</param>  
        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Clearing the flags here keeps the next click from being treated as a Shift or Ctrl
            // click.
            if (Keys.ShiftKey == e.KeyCode)
            {
                m_isShiftPressed = false;
            }
            if (Keys.ControlKey == e.KeyCode)
            {
                m_isControlPressed = false;
            }

            if (Keys.Escape == e.KeyCode)
            {
                m_isEscPressed = false;
            }
            
            base.OnKeyUp(e);
        }

        /// <summary>
        /// Determines whether the specified key is a regular input key or a special key that requires preprocessing.
        /// </summary>
        /// <param name="keyData">One of the System.Windows.Forms.Keys values.</param>  
        /// <returns>true if the specified key is a regular input key; otherwise,
        ///  false.</returns>
        protected override bool IsInputKey(Keys keyData)
        {
            // Tab is declared an input key so it reaches this control instead of moving focus;
            // every other key keeps the default rule.
            switch (keyData)
            {
                case Keys.Tab: break;
                default: return base.IsInputKey(keyData);
            }
            return true;
        }

        /// <summary>
        /// Processes a command key.
        /// </summary>
        /// <param name="msg">A Message, passed by reference, that represents the Win32 message to process. 
        ///  key to process.</param>
        /// <param name="keyData">One of the System.Windows.Forms.Keys values that represents the
        ///  key to process.</param>
        /// <returns> true if the keystroke was processed and consumed
        ///  by the control; otherwise, false to allow further processing.</returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // On an empty page, Tab and every other key fall through to the default handling.
            if (0 == m_page.ElementsCount) return base.ProcessCmdKey(ref msg, keyData);

            switch (keyData)
            {
                case Keys.Tab:
                // Tab cycles the selection. With nothing selected it starts at the highest index;
                // with one element selected it moves to the previous index or the next table cell;
                // with several selected it collapses to the highest index.
                switch (m_activeBorders.Count)
                {
                    case 0: makeActiveFirstElement(); break;
                    case 1: makeActiveNextElement(); break;
                    default: ResetActiveBorder(); makeActiveFirstElement();break;
                }
                break;
                default: return base.ProcessCmdKey(ref msg, keyData);
            }
            
            this.Invalidate(); 
            return true;
        }

        /// <summary>
        /// Selects the rectangle of cells between m_startSelPosCell and the cell under the point,
        /// with its corners put in order. Example: a start of (3, 1) and the pointer over (1, 4)
        /// give min (1, 1) and max (3, 4). A point outside every cell leaves the selection as it
        /// was.
        /// </summary>
        private void setSelCells(PointF realLocation)
        {
            // The table has to be the only selected element.
            UIElement tableElement = GetActiveElement();

            if (null == tableElement) return;

            SingleTable table = tableElement.Body as SingleTable;
            if (null == table) return;

            Point min = m_startSelPosCell;

            // GetElementPosition expects coordinates relative to the table.
            PointF loc = realLocation - new SizeF(tableElement.Location);
            Point max = table.GetElementPosition(loc);

            if (max == new Point(-1, -1)) return;

            int x1 = Math.Min(min.X, max.X);
            int x2 = Math.Max(min.X, max.X);
            int y1 = Math.Min(min.Y, max.Y);
            int y2 = Math.Max(min.Y, max.Y);

            min.X = x1;
            min.Y = y1;

            max.X = x2;
            max.Y = y2;

            table.SetSelectedPositions(min, max);
        }

        /// <summary>
        /// Converts a page point to table-relative coordinates, finds the cell and activates it;
        /// does nothing when the element is not a table.
        /// </summary>
        private void activateTableCell(PointF realLocation, UIElement tableElement)
        {
            if (null == tableElement || !(tableElement.Body is SingleTable)) return;

            SingleTable table = tableElement.Body as SingleTable;
            PointF p = realLocation - new SizeF(tableElement.Location);
            Point pos = table.GetElementPosition(p);

            activateTableCell(tableElement, pos);
        }

        /// <summary>
        /// Tab inside a table. With a cell already being edited it moves to the next cell, and
        /// returns false when GetNextPosition comes back to (0, 0), which lets Tab leave the table.
        /// With no cell being edited, editing starts at cell (0, 0).
        /// </summary>
        private bool activateNextTableCell(UIElement tableElement)
        {
            if (null != activeTable && null != activeTextBlock)
            {
                SingleTable table = activeTable.Body as SingleTable;
                TextBlockWithCarriage tb = activeTextBlock.Body as TextBlockWithCarriage;
                Point pos = table.GetElementPosition(tb);
                pos = table.GetNextPosition(pos);
                if (!pos.Equals(new Point(0, 0)))
                {
                    activateTableCell(activeTable, pos);
                    return true;
                }
            }
            else
            {
                activateTableCell(tableElement, new Point(0, 0));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Opens the text box on the cell at pos. The cell's body is wrapped in a new UIElement at
        /// page coordinates (cell offset plus table location), and the range selection starts and
        /// ends at this cell.
        /// </summary>
        private void activateTableCell(UIElement tableElement, Point pos)
        {
            if (null != tableElement && tableElement.Body is SingleTable)
            {
                SingleTable table = tableElement.Body as SingleTable;

                UIElementBase elem = table.GetElement(pos.X, pos.Y);
                PointF loc = table.GetElementLocation(pos.X, pos.Y) + new SizeF(tableElement.Location);

                UIElement newActiveTextBlock = new UIElement(elem, loc);
                if (newActiveTextBlock != activeTextBlock)
                {
                    // The previous text box must be closed first, because createTextBox throws if
                    // one exists.
                    deleteTextBoxIfNeeded();
                    createTextBox(newActiveTextBlock);
                }

                // Assigned after the old text box is deleted, because deleteTextBox sets
                // activeTable to null.
                activeTable = tableElement;
                m_startSelPosCell = pos;
                table.SetSelectedPositions(pos, pos);
            }
        }

        /// <summary>
        /// Keeps the edited cell's wrapper element at the cell's page position when the table
        /// moves, resizes or changes its cell sizes.
        /// </summary>
        private void m_activeTable_LocationChanged(object sender, EventArgs e)
        {
            if (null != activeTextBlock)
            {
                SingleTable table = activeTable.Body as SingleTable;
                Point pos = table.GetElementPosition(activeTextBlock.Body as TextBlockWithCarriage);
                PointF loc = table.GetElementLocation(pos.X, pos.Y) + new SizeF(activeTable.Location);
                activeTextBlock.Location = loc;
            }
        }

        /// <summary>
        /// Makes active the last UIElement.
        /// </summary>
        private void makeActiveFirstElement()
        {
            // Tab order runs from the highest element index downward, so it starts at the last
            // index.
            int previousIndex = m_page.ElementsCount - 1;
            makeActiveElement(previousIndex);
        }

        /// <summary>
        /// Makes active the next UIElement.
        /// </summary>
        private void makeActiveNextElement()
        {
            // Only a single move-resize selection can be advanced.
            if (1 != m_activeBorders.Count) return;
            if (!(m_activeBorders[0] is MoveResizeActiveBorderBase)) return;
            
            UIElement element = (m_activeBorders[0] as MoveResizeActiveBorderBase).Element;

            if (element.Body is SingleTable)
            {
                if (activateNextTableCell(element))
                    return;
            }

            // Steps to the previous index and wraps from 0 to the last element. Example: with 5
            // elements and element 0 selected, Tab goes to index 4.
            int index = m_page.GetElementNumber(element);
            int previousIndex = index - 1;
            if (-1 == previousIndex)
            {
                previousIndex = m_page.ElementsCount - 1;
            }
            makeActiveElement(previousIndex);
        }

        /// <summary>
        /// Makes active the UIElement at the given index.
        /// </summary>
        private void makeActiveElement(int index)
        {
            UIElement element = m_page.GetElement(index);
            // A frozen element cannot be selected, so Tab then leaves nothing selected.
            SetActiveElement(element); 
        }

        /// <summary>
        /// Determines if zoomedLocation was in area around active border.
        /// </summary>
        /// <param name="realLocation">Location in real page size.</param>
        /// <returns>Return if point was hitted in area around active border.</returns>
        private bool isHitInActiveBorderArea(Point realLocation)
        {
            // Side effect: stores the hit index in m_mainActiveBorderIndex, which later handlers
            // read directly.
            m_mainActiveBorderIndex = getMainActiveBorderIndex(realLocation);
            if (-1 == m_mainActiveBorderIndex) return false;
            else return true;
        }

        /// <summary>
        /// Determines if zoomedLocation was in area around temp border.
        /// </summary>
        /// <param name="realLocation">Location in real page size.</param>
        /// <returns>Return if point was hitted in area around temp border.</returns>
        private bool isHitInTempBorderArea(Point realLocation)
        {
            // The hover border counts as hit only when the point is inside it and not on a
            // selected border's handles; the centre of a selected border still lets the hover
            // border win.
            if (null == m_tempBorder) return false;
             if  (Placement.NotIn == m_tempBorder.GetPlacement(realLocation))
            {
                return false;
            }
            if (isHitInActiveBorderArea(realLocation))
            {
                Placement p = m_activeBorders[m_mainActiveBorderIndex].GetPlacement(realLocation);

                if (p != Placement.Center) return false;
            }
            return true;
        }

        /// <summary>
        /// Exclude border from ActiveBorders.
        /// </summary>
        /// <param name="realLocation">The location in real size.</param>
        /// <returns>True if real location in active border and we can excluded border form activeborders.</returns>
        private bool tryExcludeBorderFromActiveBorders(Point realLocation)
        {
            // Shift or Ctrl click. On a selected border, where the element under the pointer is
            // one of the selection, that border is removed from a multi-selection; a lone border
            // is kept and the click goes on normally. Elsewhere the element under the pointer is
            // added; a frozen element or the background cannot be added, and the click is
            // swallowed.
            if (m_isShiftPressed || m_isControlPressed)
            {
                if (isHitInActiveBorderArea(realLocation) && !IsTempElementInActiveBorders(realLocation))
                {    //deleteBorder from active borders
                    if (1 < m_activeBorders.Count)
                    {
                        deleteBorderFromActiveBorders(m_mainActiveBorderIndex);
                        return true;
                    }
                }
                else 
                {
                    UIElement element = getElement(realLocation);
                    if (null != element)
                    {
                        if (!addBorderToActiveBorders(element)) return true;

                        // Rise event.
                        if (null != this.ActiveElementChanged)
                            this.ActiveElementChanged(this, new EventArgs());
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Initialize and get context menu.
        /// </summary>
        /// <param name="imageList">List of images to use in a context menu.</param>
        /// <param name="items">Items of context menu.</param>
        /// <returns>ContextMenuStrip element.</returns>
        private ContextMenuStrip createContextMenu(ImageList imageList, ToolStripItem[] items)
        {
            // The menu is built with its layout suspended, and each item gets its image from the
            // main form's small image list.
            ContextMenuStrip contextMenu = new ContextMenuStrip();
            contextMenu.SuspendLayout();
            contextMenu.ImageList = imageList;
            contextMenu.Items.AddRange(items);

            // Set images in menu files.
            foreach (ToolStripItem item in contextMenu.Items)
            {
                MyToolStripMenuItem.SetImage(contextMenu.ImageList, item);
            }
            contextMenu.ResumeLayout(false);
            return contextMenu;
        }

        /// <summary>
        /// Get UIElement from ActiveBorder.
        /// </summary>
        /// <param name="border">The ActiveBorder.</param>
        /// <returns>Element if it is MoveResizeActiveBorderBase otherwise null.</returns>
        private UIElement getElement(ActiveBorderBase border)
        {
            // Maps the four element border types to their element; any other border gives null.
            if (border is BoxBorder) 
            {
                return (border as BoxBorder).Element;
            }
            if(border is LineBorder) 
            {
                return (border as LineBorder).Element;
            }
            if(border is TextBorder) 
            {
                return (border as TextBorder).Element;
            }
            if (border is TableBorder)
            {
                return (border as TableBorder).Element;
            }
            
            return null;
        }

        /// <summary>
        /// Save current mode to m_tempMode.
        /// </summary>
        private void saveMode()
        {
            // Acts only while a handle cursor is shown in AddingElement mode: the mode drops to
            // General so the border can be used, and AddingElement is remembered in m_tempMode.
            // The property setter is bypassed, so no ModeChanged is raised.
            if (Cursors.Default != Cursor.Current)
            {
                if(Mode.AddingElement == m_mode)
                {
                        m_tempMode = m_mode;
                        m_mode = Mode.General;
                        setActiveBordersMode();
                }
            }
        }

        /// <summary>
        /// Restore current mode from m_tempMode.
        /// </summary>
        private void restoreMode()
        {
            // Once the cursor is Default again, a remembered AddingElement is restored and the
            // cross cursor is shown.
            if (Cursors.Default == Cursor.Current)
            {
                if (Mode.AddingElement == m_tempMode)
                {
                    m_mode = m_tempMode;
                    m_tempMode = Mode.General;
                    setActiveBordersMode();
                }
                if (Mode.AddingElement == m_mode)
                {
                    Cursor.Current = Cursors.Cross;
                }
            }
        }

        /// <summary>
        /// Set active borders mode.
        /// </summary>
        private void setActiveBordersMode()
        {
            for (int i = 0; i < this.m_activeBorders.Count; i++)
            {
                this.m_activeBorders[i].Mode = this.m_mode;
            }
        }

        /// <summary>
        /// Get index of Active border that contains given location.
        /// </summary>
        /// <param name="realLocation">Location in real page size.</param> 
        /// <returns>Index of activeBorder that contains given location.</returns>
        private int getMainActiveBorderIndex(Point realLocation)
        {
            // The first border in list order whose placement is not NotIn wins; -1 when there is
            // none.
            int mainActiveBorderIndex = -1;
            for (int i = 0; i < m_activeBorders.Count; i++)
            {
                if (Placement.NotIn != m_activeBorders[i].GetPlacement(realLocation))
                {
                    mainActiveBorderIndex = i;
                    break;
                }
            }
            return mainActiveBorderIndex;
        }

        /// <summary>
        /// Tests the plain rectangles of non-line borders, so the selection menu also opens for
        /// clicks inside such a rectangle.
        /// </summary>
        private bool isHitInCenterActiveBorderArea(Point realLocation)
        {
            for (int i = 0; i < m_activeBorders.Count; i++)
            {
                if (!(m_activeBorders[i] is LineBorder))
                {
                    if(m_activeBorders[i].Rect.Contains(realLocation))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Set ActiveBorders using selectBorder.
        /// </summary>
        private void setActiveBorders()
        {
            // Only elements whose whole bordering rectangle lies inside the rubber band are
            // selected; partial overlaps are left out.
            RectangleF selectRect = m_selectBorder.Rect;
            m_activeBorders.Clear();
            m_mainActiveBorderIndex = -1;

            for (int i = 0; i < m_page.ElementsCount; i++)
            {
                UIElement element = m_page.GetElement(i);
                bool inRectangle = false;
                inRectangle = (selectRect.Contains(element.BorderingRect()));
                if (inRectangle)
                {
                    addBorderToActiveBorders(element);
                }
            }

            // Rise event.
            if (null != this.ActiveElementChanged) this.ActiveElementChanged(this, new EventArgs());
        }
        
        /// <summary>
        /// Reset active border. 
        /// </summary>
        /// <returns>True if active borders was erased.</returns>
        private bool resetActiveBorder()
        {
            // Returns false with no side effects when the selection is empty. Otherwise crop mode
            // is ended, the text box closed, the selection emptied and the frame redrawn at once.
            if (0 == m_activeBorders.Count) return false;
            if (PDFDocumentComponents.Mode.CropImage == this.m_mode)
            {
                Mode = PDFDocumentComponents.Mode.General;
            }
            deleteTextBoxIfNeeded();
            m_activeBorders.Clear();
            m_mainActiveBorderIndex = -1;
            drawLookalikeOffscreen();
            using (Graphics g = this.CreateGraphics()) draw(g);
            return true;
        }

        /// <summary>
        /// Add border to ActiveBorders according to the element type.
        /// </summary>
        /// <param name="element">The UIElement in PageControl.</param>
        private bool addBorderToActiveBorders(UIElement element)
        {
            // Frozen bodies and the page background are never added here.
            if (element.Body.IsFreezed) return false;

            if (element == m_page.Background) return false;

            // An element that becomes selected loses its hover border.
            if (m_tempElement == element)
            {
                ResetTempBorder();
            }
            // The border kind follows the body: tables, text blocks, and lines or arrows each get
            // their own border type, and every other body gets a BoxBorder.
            bool isSpecific = false;
            if (element.Body is SingleTable)
            {
                TableBorder tableBorder = new TableBorder(element);
                addActiveBorder(tableBorder);
                isSpecific = true;
            }
            if (element.Body is TextBlockWithCarriage)
            {
                TextBorder textBorder = new TextBorder(element);
                addActiveBorder(textBorder);
                isSpecific = true;
            }
            if (element.Body is GraphicsLine || element.Body is GraphicsArrow)
            {
                LineBorder lineBorder = new LineBorder(element);
                addActiveBorder(lineBorder);
                isSpecific = true;
            }
            if (!isSpecific)
            {
                BoxBorder boxBorder = new BoxBorder(element);
                addActiveBorder(boxBorder);
            }

            return true;
        }

        /// <summary>
        /// Delete border from ActiveBorders by index.
        /// </summary>
        /// <param name="index">The index of deleted border.</param>
        private void deleteBorderFromActiveBorders(int index)
        {
            // The text box is closed because the removed border may have been the one being
            // edited.
            m_activeBorders.RemoveAt(index);
            m_mainActiveBorderIndex = -1;
            deleteTextBoxIfNeeded();
        }

        /// <summary>
        /// Set tempElement to Active.
        /// </summary>
        private void setTempActive()
        {
            // Makes the hovered element the only selection and clears the hover state.
            deleteTextBoxIfNeeded();
            setActiveElement(m_tempElement);
            m_tempBorder = null;
            m_tempElement = null;
        }

        /// <summary>
        /// Refreshes the borders and repaints when the edited text grows or shrinks, but only while
        /// the text box is visible.
        /// </summary>
        private void m_textBlock_SizeChanged(object sender, EventArgs e)
        {
            if (m_textBox.Visible) Refresh();
        }
        
        /// <summary>
        /// Set UIElement as ActiveBorder.
        /// </summary>
        /// <param name="element">The UIElement in PageControl.</param>
        private bool setActiveElement(UIElement element)
        {
            // Same border choice as addBorderToActiveBorders, but it replaces the selection and
            // does not check for the page background.
            if (null == element) return false;
            if (element.Body.IsFreezed) return false;
            bool isSpecific = false;
            if (element.Body is GraphicsLine || element.Body is GraphicsArrow)
            {
                LineBorder lineBorder = new LineBorder(element);
                setActiveBorder(lineBorder);
                isSpecific = true;
            }
            if (element.Body is TextBlockWithCarriage)
            {
                TextBorder textBorder = new TextBorder(element);
                setActiveBorder(textBorder);
                isSpecific = true;
            }
            if (element.Body is SingleTable)
            {
                TableBorder tableBorder = new TableBorder(element);
                setActiveBorder(tableBorder);
                isSpecific = true;
            }
            if (!isSpecific)
            {
                BoxBorder boxBorder = new BoxBorder(element);
                setActiveBorder(boxBorder);
            }
            // Rebuilds the composite so that the new border is in it; the screen is updated by a
            // later paint.
            drawLookalikeOffscreen();

            return true;
        }

        /// <summary>
        /// Add border.
        /// </summary>
        /// <param name="border">The ActiveBorder.</param>
        private void addActiveBorder(MoveResizeActiveBorderBase border)
        {
            // Each new border gets the current mode, the document grid when the document is a
            // GraphicsDocument, and the zoom. The main index becomes 0 on every add, so after a
            // multi-add it points at the first border.
            border.Mode = Mode;
            GraphicsDocument document = Page.Document as GraphicsDocument;
            if (null != document)
            {
                Grid grid = document.Grid;
                border.Grid = grid;
            }
            border.LogZoom = Page.Document.LogZoom;
            m_activeBorders.Add(border);
            m_mainActiveBorderIndex = 0;
        }

        /// <summary>
        /// Set border on UIElement.
        /// </summary>
        /// <param name="border">The ActiveBorder.</param>
        private void setActiveBorder(MoveResizeActiveBorderBase border)
        {
            // Single selection: the list is cleared first, then ActiveElementChanged is raised.
            m_activeBorders.Clear();
            m_mainActiveBorderIndex = -1;

            addActiveBorder(border);

            // Rise event.
            if (null != this.ActiveElementChanged) this.ActiveElementChanged(this, new EventArgs());
        }

        /// <summary>
        /// Set border on UIElement.
        /// </summary>
        /// <param name="element">The UIElement in PageControl.</param>
        private void setTempElement(UIElement element)
        {
            // No hover border is shown for nothing or for a frozen element.
            if (null == element) return;
            if (element.Body.IsFreezed) return;

            bool isSpecific = false;
            if (element.Body is GraphicsLine || element.Body is GraphicsArrow)
            {
                LineBorder lineBorder = new LineBorder(element);
                setTempBorder(lineBorder);
                isSpecific = true;
            }
            if (element.Body is TextBlockWithCarriage)
            {
                TextBorder textBorder = new TextBorder(element);
                setTempBorder(textBorder);
                isSpecific = true;
            }
            if (element.Body is SingleTable)
            {
                TableBorder tableBorder = new TableBorder(element);
                setTempBorder(tableBorder);
                isSpecific = true;
            }
            if (!isSpecific)
            {
                BoxBorder boxBorder = new BoxBorder(element);
                setTempBorder(boxBorder);
            }
            drawLookalikeOffscreen();
            this.Invalidate();
        }

        /// <summary>
        /// Set border on UIElement.
        /// </summary>
        /// <param name="border">The ActiveBorder.</param>
        private void setTempBorder(MoveResizeActiveBorderBase border)
        {
            // Hover borders get the mode and the zoom but no grid.
            border.Mode = Mode;
            border.LogZoom = Page.Document.LogZoom;
            m_tempBorder = border;
        }

        /// <summary>
        /// Check if m_newElement and GraphicsDocument AddingElement are same.
        /// </summary>
        private bool resetAddingNewElement()
        {
            // Returns true after cancelling the pending element and returning to General when the
            // document view holds a new element that this control is not holding in m_newElement.
            // Returns false when nothing is pending or when the pending element is this control's
            // own.
            GraphicsDocument document = Page.Document as GraphicsDocument;
            if (null == document || null == document.View || null == document.View.NewElement) return false;

            if (null == m_newElement || m_newElement.Body != document.View.NewElement)
            {
                document.View.NewElement = null;
                Mode = PDFDocumentComponents.Mode.General;

                return true;
            }
            return false;
        }

        /// <summary>
        /// Starts drag-and-drop when the pointer leaves the parent's client area, or when every
        /// selected element has been dragged out of the control's visible area.
        /// </summary>
        private void checkDragAndDrop(MouseEventArgs e)
        {
            List<UIElement> elements = GetSelectedElements();

            if (0 == elements.Count) return;

            Point realLocation = getRealLocation(e.Location);

            if (mouseLeaveClientRectangle(e.Location))
            {
                m_isDragAndDrop = true;
            }
            else
            {
                m_isDragAndDrop = true;
                for (int i = 0; i < elements.Count; i++)
                {
                    if (!elementLeaveClientRectangle(elements[i]))
                    {
                        m_isDragAndDrop = false;
                        break;
                    }
                }
            }

            if (m_isDragAndDrop)
            {
                beginDragAndDrop(elements, e);
            }
        }

        /// <summary>
        /// Check if element moved from client rectangle.
        /// </summary>
        /// <param name="element">Element to check.</param>
        /// <returns>True if UIElement has moved from client rectangle.</returns>
        private bool elementLeaveClientRectangle(UIElement element)
        {
            // Scales the element's bounds by zoom and intersects them with the client area; an
            // overlap of at most one pixel in each direction counts as out. Example: at zoom 2,
            // bounds (400, 10, 50, 50) become (800, 20, 100, 100); with a 600-wide client area
            // nothing overlaps, so the result is true. Zero-sized bounds return false.
            RectangleF r = element.BorderingRect();
            if (0 >= r.Width && 0 >= r.Height)
            {
                return false;
            }
            r.Width *= Page.Document.LogZoom;
            r.Height *= Page.Document.LogZoom;
            r.X *= Page.Document.LogZoom;
            r.Y *= Page.Document.LogZoom;
            RectangleF rClient = this.ClientRectangle;
            rClient.Intersect(r);
            bool isUIElementOut = (1 >= rClient.Width && 1 >= rClient.Height);

            if (isUIElementOut)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Check if mouse leave client rectangle.
        /// </summary>
        /// <param name="mouseLocation">Location of mouse in Real size.</param>
        /// <returns>True if mouse has moved from client rectangle.</returns>
        private bool mouseLeaveClientRectangle(Point mouseLocation)
        {
            // Tests against the parent's client area, so the pointer counts as outside only once
            // it leaves the parent; without a parent the result is false.
            Point pointScreen = this.PointToScreen(mouseLocation);
            Control parent = this.Parent;
            if (null == parent) return false;
            Point pointParentClient = parent.PointToClient(pointScreen);
            bool isMouseOut = !parent.ClientRectangle.Contains(pointParentClient);

            if (isMouseOut)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Begin drag and drop process in PageControl.
        /// </summary>
        /// <param name="elements">UIElement collection.</param>
        /// <param name="e">Mouse event argument.</param>
        private void beginDragAndDrop(List<UIElement> elements, MouseEventArgs e)
        {
            // The current move is finished first as if the button had been released. The elements
            // are then sorted by the page and handed to DoDragDrop as a copy, and DoDragDrop
            // blocks until the drop ends.
            OnMouseUp(e);
            elements = Page.SortElements(elements);
            this.DoDragDrop(elements, DragDropEffects.Copy);
        }

        /// <summary>
        /// Add TextBlock at 30,30 location.
        /// </summary>
        private void addDefaultTextBox()
        {
            addDefaultTextBox(new PointF(30, 30)); 
        }

        /// <summary>
        /// Add TextBlock at specific location.
        /// </summary>
        /// <param name="location">Location to add TextBlock.</param>
        private void addDefaultTextBox(PointF location)
        {
            // Clears the selection and inserts an empty text block at its default size through
            // AddElementCommand.
            ResetActiveBorder();
            TextBlockWithCarriage tb = new TextBlockWithCarriage();

            UIElement element = new UIElement(tb, location);
            element.Body.Size = element.Body.GetDefaultSize();

            AddElementCommand command = new AddElementCommand();
            command.Page = Page;
            command.Element = element;
            command.Execute();
        }

        /// <summary>
        /// Draw Offscreen image.
        /// </summary>
        private void drawOffscreen()
        {
            // White fill first, then the content; both the thumbnail and the composite read from
            // this bitmap.
            drawClearPage(m_offscreenGraphics);
            drawPageContent(m_offscreenGraphics);
            
            Demo.DrawRegLine(this.m_offscreenGraphics, this.Page.Document as GraphicsDocument);

            // Rise event.
            if (null != this.OffscreenBitmapChanged) this.OffscreenBitmapChanged(this, new EventArgs());
        }

        /// <summary>
        /// Copies the content bitmap, then paints the active borders, the hover border and the grid
        /// over it in that order, so the grid lies on top.
        /// </summary>
        private void drawLookalikeOffscreen()
        {           
            m_lookalikeOffscreenGraphics.DrawImage(this.m_offscreenBitmap, Point.Empty);
            drawActiveBorders(m_lookalikeOffscreenGraphics);
            drawTempBorder(m_lookalikeOffscreenGraphics);
            drawGrid(m_lookalikeOffscreenGraphics);
        }

        private void draw(Graphics graphics)
        {
            graphics.DrawImage(this.m_lookalikeOffscreenBitmap, Point.Empty);
        }

        /// <summary>
        /// Get thumbnail size fit in 120 x 120 square.
        /// </summary>
        /// <param name="bitmap">Bitmap that uses for thumbnail.</param>
        /// <returns>Thumbnail image.</returns>
        private Image getThumbnail(Bitmap bitmap)
        {
            // Fits the control's aspect ratio into 120 × 120. Example: an 800 × 600 control gives
            // factor 1.333 and a 120 × 90 thumbnail; 600 × 800 gives factor 0.75 and 90 × 120. A
            // zero width or height returns null.
            if (null == bitmap) return null;

            if (this.Width == 0 || this.Height == 0) return null;

            float factor = (float)this.Width/(float)this.Height;
            int tWidth = 120;
            int tHeight = 120;
            if (factor < 1)
            {
                tWidth = (int)(tHeight * factor);
            }
            else
            {
                tHeight = (int)(tWidth / factor);
            }
            // ThumbnailCallback never asks the thumbnail call to abort.
            Image.GetThumbnailImageAbort myCallback = new Image.GetThumbnailImageAbort(ThumbnailCallback);
            Image imageContent = bitmap.GetThumbnailImage(tWidth, tHeight, myCallback, IntPtr.Zero);

            return imageContent;
        }

        /// <summary>
        /// Callback method to use when creating a thumbnail image. 
        /// This method always returns false, because the Image.GetThumbnailImage
        /// method does not need to abort.
        /// </summary>
        /// <returns>False.</returns>
        private bool ThumbnailCallback()
        {
            return false;
        }

        /// <summary>
        /// A polygon preview rebuilds the whole composite and draws the polygon with its rubber
        /// edge on it. A freehand preview draws only the newest segment straight onto the control,
        /// so it is not in the composite until the next paint.
        /// </summary>
        private void drawNewElement()
        {
            if (!m_isPolygon && !this.m_isFreehandLine) return;
            if (m_isPolygon)
            {
                drawLookalikeOffscreen();
                GraphicsPolygon element = m_newElement.Body as GraphicsPolygon;
                element.Graphics = m_lookalikeOffscreenGraphics;
                element.Draw(-1, -1, false);
                using (Graphics g = this.CreateGraphics()) draw(g);
            }
            if (m_isFreehandLine)
            {
                GraphicsFreehandLine element = m_newElement.Body as GraphicsFreehandLine;
                using (Graphics g = this.CreateGraphics())
                {
                    element.Graphics = g;
                    element.DrawLastSegment(1, 1, false);
                }
            }
        }

        /// <summary>
        /// Leaves PositionLocation for General and forgets m_newElement; in any other mode nothing
        /// changes.
        /// </summary>
        private void setModeAfterPositionLocation()
        {
            if (Mode == Mode.PositionLocation)
            {
                Mode = PDFDocumentComponents.Mode.General;
                GraphicsDocument document = Page.Document as GraphicsDocument;
                if (null != document && null != document.View && null != document.View.NewElement)
                {
                    document.View.NewElement = document.View.NewElement;
                }
                m_newElement = null;
            }
        }

        /// <summary>
        /// Sets the new element for drag and drop.
        /// </summary>
        private void setNewElementForAdding()
        {
            // Takes up the document view's pending element when this control is not already
            // holding it, unless a shape is being drawn.
            GraphicsDocument document = Page.Document as GraphicsDocument;
            if (null == document || null == document.View || null == document.View.NewElement) return;
            if (!m_isPolygon && !m_isFreehandLine) 
            {
                if (null == m_newElement || m_newElement.Body != document.View.NewElement)
                {

                    AddElementAfterPositionLocation(document.View.NewElement);
                }
            }
        }

       /// <summary>
       /// Acts only in AddingElement mode. Ordinary elements are placed at the point, the mode
       /// becomes PositionLocation and AddElementCommand inserts them. Polygons and freehand lines
       /// are added only once their drawing flag has been cleared, as the completeAdding methods do
       /// before calling here.
       /// </summary>
       private void addElementIfNeeded(PointF realLocation)
        {
            if (PDFDocumentComponents.Mode.AddingElement == this.Mode)
            {
                if (this.m_newElement.Body is GraphicsPolygon || this.m_newElement.Body is GraphicsFreehandLine)
                {
                    if (!m_isPolygon && (this.m_newElement.Body is GraphicsPolygon))
                    {
                        addPolygon();
                    }
                    if (!m_isFreehandLine && (this.m_newElement.Body is GraphicsFreehandLine))
                    {
                        addFreehandLine();
                    }
                }
                else
                {
                    this.Mode = PDFDocumentComponents.Mode.PositionLocation;
                    this.m_newElement.Location = realLocation;

                    AddElementCommand command = new AddElementCommand();
                    command.Page = Page;
                    command.Element = m_newElement;
                    command.Execute();
                }
            }
        }

       /// <summary>
       /// Fits the element to its points, with the bounding size and location from
       /// UIutility.GetSizeAndLocation. A new polygon is inserted and the mode set to
       /// PositionLocation, so the following mouse up returns to General. When editing, the
       /// existing element is found by selecting at its old position, moved to the new location,
       /// and the page is repainted.
       /// </summary>
       private void addPolygon()
       {
           GraphicsPolygon element = m_newElement.Body as GraphicsPolygon;
           PointF location = new PointF();
           SizeF size = new SizeF();
           UIutility.GetSizeAndLocation(element.PolygonPoints, out size, out location);
           m_newElement.Location = location;
           PointF oldPosition = element.OldPosition;
           element.OldPosition = location;
           element.IsMove = true;
           m_newElement.Body.Size = size;
           element.OldSize = size;

           if (!m_isPolygonChange)
           {
               AddElementCommand command = new AddElementCommand();
               command.Page = Page;
               command.Element = m_newElement;
               command.Execute();
               ResetActiveBorder();
               this.Mode = PDFDocumentComponents.Mode.PositionLocation;
               
           }
           else
           {
               
               // Relies on SetActiveBorder selecting the edited polygon at its old position; the
               // border is read before the selection is cleared.
               SetActiveBorder(oldPosition); 
               BoxBorder boxBorder = m_activeBorders[0] as BoxBorder;
               ResetActiveBorder();
               boxBorder.Element.Location = location;
               
               ProcessElements();
               this.Mode = PDFDocumentComponents.Mode.PositionLocation;
               m_isPolygonChange = false;
           }
           Cursor.Current = Cursors.Cross;
       }

       /// <summary>
       /// Same flow as addPolygon for freehand lines, except the insert calls Execute(false). An
       /// old position of (0, 0) is treated as unset, so the element's new location is used to
       /// select it instead, and the cross cursor is set only when an old position exists.
       /// </summary>
       private void addFreehandLine()
       {
           GraphicsFreehandLine element = m_newElement.Body as GraphicsFreehandLine;
           PointF location = new PointF();
           SizeF size = new SizeF();
           UIutility.GetSizeAndLocation(element.FreehandLinePoints, out size, out location);
           m_newElement.Location = location;
           PointF oldPosition = element.OldPosition;
           element.OldPosition = location;
           element.IsMove = true;
           m_newElement.Body.Size = size;
           element.OldSize = size;

           if (!m_isFreehandLineChange)
           {
               AddElementCommand command = new AddElementCommand();
               command.Page = Page;
               command.Element = m_newElement;
               command.Execute(false);
               ResetActiveBorder();
               this.Mode = PDFDocumentComponents.Mode.PositionLocation;

           }
           else
           {
               if (oldPosition.X == 0 && oldPosition.Y == 0)
               {
                   SetActiveBorder(m_newElement.Location);
               }
               else
               {
                   SetActiveBorder(oldPosition);
               }
               BoxBorder boxBorder = m_activeBorders[0] as BoxBorder;
               ResetActiveBorder();
               boxBorder.Element.Location = location;

               ProcessElements();
               this.Mode = PDFDocumentComponents.Mode.PositionLocation;
               m_isFreehandLineChange = false;
           }
           if (oldPosition.X != 0 || oldPosition.Y != 0)
           {
               Cursor.Current = Cursors.Cross;
           }
       }

        /// <summary>
        /// Acts only while a text block is being edited.
        /// </summary>
        private void deleteTextBoxIfNeeded()
        {
            if (null != activeTextBlock)
            {
                deleteTextBox();                             
                this.Invalidate();
            }
        }

        /// <summary>
        /// GetElement codes: -3 means nothing is hit and gives null, -1 means only the background
        /// is there, and any other value indexes the page's elements.
        /// </summary>
        private UIElement getElement(PointF realLocation)
        {
            UIElement element = null;
            int subscript = m_page.GetElement(realLocation);
            if (-3 == subscript) return element;
            if (-1 == subscript)
            {
                element = m_page.Background;
            }
            else
            {
                element = m_page.GetElement(subscript);
            }
            return element;
        }

        /// <summary>
        /// Precondition: no text box exists. It also needs exactly one selected border and a
        /// MainForm parent, otherwise null is returned; activeTextBlock may already have been
        /// switched by then.
        /// </summary>
        private TransparentTextBox createTextBox(UIElement element)
        {
            if (null != m_textBox)
            {
                throw new ArgumentException("creating another TextBox");
            }

            if (1 != m_activeBorders.Count) return null;
            if (activeTextBlock != element)
            {
                activeTextBlock = element;
            }

            if (null == activeTextBlock) return null;

            MainForm form = this.ParentForm as MainForm;
            if (null == form) return null;

            m_textBox = new TransparentTextBox();

            // The box follows the block's moves through activeTextBlock_LocationChanged.
            activeTextBlock.LocationChanged += new EventHandler(activeTextBlock_LocationChanged);
            setLocationAndSizeTextBox();
          
            m_textBox.TextBlockWithCarriage = activeTextBlock.Body as TextBlockWithCarriage;
            this.Controls.Add(m_textBox);
            // The box's keyboard and mouse events are forwarded, so modifiers, hovering and table
            // cell selection keep working while the box has focus.
            m_textBox.KeyDown += new KeyEventHandler(m_textBox_KeyDown);
            m_textBox.KeyUp += new KeyEventHandler(m_textBox_KeyUp);
            m_textBox.MouseDown += new MouseEventHandler(m_textBox_MouseDown);
            m_textBox.MouseMove += new MouseEventHandler(m_textBox_MouseMove);
            m_textBox.MouseUp += new MouseEventHandler(m_textBox_MouseUp);
            
            m_textBox.Focus();           
           
            return m_textBox;
        }

        private void setLocationAndSizeTextBox()
        {
            // Inflates the block's rectangle by the box border, rounds it, nudges it and scales it
            // by zoom. Example: rect (10, 20, 100, 30) with BorderOffset 4 becomes (6, 16, 108,
            // 38), giving size 109 × 39 and location (7, 17) minus (2, 2) = (5, 15); at zoom 1.5
            // the box is 163 × 58 at (7, 22).
            RectangleF rect = activeTextBlock.BorderingRect();
            rect.Inflate(m_textBox.BorderOffset, m_textBox.BorderOffset);
            Size newSize = Size.Round(rect.Size) + new Size(1, 1);
            Point newLocation = Point.Round(rect.Location) + new Size(1, 1);
            newLocation -= new Size(m_textBox.BorderOffset / 2, m_textBox.BorderOffset / 2);
            float zoom = Page.Document.LogZoom;
            newSize.Height = (int)(newSize.Height * zoom);
            newSize.Width = (int)(newSize.Width * zoom);
            newLocation.X = (int)(newLocation.X * zoom);            
            newLocation.Y = (int)(newLocation.Y * zoom);            
            
            m_textBox.Size = newSize;
            m_textBox.Location = newLocation;
        }

        private void activeTextBlock_LocationChanged(object sender, EventArgs e)
        {
            setLocationAndSizeTextBox();
        }

        private void deleteTextBox()
        {
            // Focus goes back to the control before the box is disposed, so keyboard input keeps
            // arriving here.
            if (null == m_textBox) return;

            this.Focus();

            m_textBox.MouseUp -= new MouseEventHandler(m_textBox_MouseUp);
            m_textBox.MouseMove -= new MouseEventHandler(m_textBox_MouseMove);
            m_textBox.MouseDown -= new MouseEventHandler(m_textBox_MouseDown);
            m_textBox.KeyUp -= new KeyEventHandler(m_textBox_KeyUp);
            m_textBox.KeyDown -= new KeyEventHandler(m_textBox_KeyDown);


            this.Controls.Remove(m_textBox);
            m_textBox.Dispose();
            m_textBox = null;

            // A single selected cell of the edited table is deselected and the table is released;
            // selections of several cells are kept.
            if (null != activeTable)
            {
                SingleTable t = activeTable.Body as SingleTable;
                if (1 == t.SelectedCount)
                    t.SetSelectedPositions(new Point(-1, -1), new Point(-1, -1));
                activeTable = null;
            }

            // Unsubscribes from and deactivates the block; activeTextBlock must still be set at
            // this point.
            activeTextBlock.LocationChanged -= new EventHandler(activeTextBlock_LocationChanged);
            (activeTextBlock.Body as TextBlockWithCarriage).SetActiveState(false);
                    
            activeTextBlock = null;
        }

        /// <summary>
        /// Only modifier keys and Escape are forwarded, which keeps the control's flags in step;
        /// other keys stay with the box.
        /// </summary>
        private void m_textBox_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.ShiftKey: OnKeyDown(e); break;
                case Keys.ControlKey: OnKeyDown(e); break;
                case Keys.Escape: OnKeyDown(e); break;
            }
        }

        private void m_textBox_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.ShiftKey: OnKeyUp(e); break;
                case Keys.ControlKey: OnKeyUp(e); break;
                case Keys.Escape: OnKeyUp(e); break;
            }
        }

        /// <summary>
        /// A right press builds the box's own context menu. A left press is translated into control
        /// coordinates and, over a hover border, selects the hovered element.
        /// </summary>
        private void m_textBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (MouseButtons.Right == e.Button)
            {
                m_textBox_OnMouseDownRightButton(e);
            }

            if (MouseButtons.Left == e.Button)
            {
                Point realLocation = e.Location;
                realLocation += new Size(m_textBox.Location);
                realLocation = getRealLocation(realLocation);

                // Adding the box's location converts from box coordinates to control coordinates.
                int x = e.X + m_textBox.Location.X;
                int y = e.Y + m_textBox.Location.Y;
                MouseEventArgs args = new MouseEventArgs(e.Button, e.Clicks, x, y, e.Delta); 
                if (isHitInTempBorderArea(realLocation))
                {
                    OnMouseDownLeftButtonHitInTempBorderArea(args);
                }
            }
        }

        /// <summary>
        /// The menu targets the table when a cell is being edited, otherwise the text block.
        /// </summary>
        private void m_textBox_OnMouseDownRightButton(MouseEventArgs e)
        {
            if (null == activeTextBlock) return;

            MainForm form = this.ParentForm as MainForm;
            if (null == form) return;

                m_contextMenu.Form = form;
            TextBlockWithCarriage textBlock = m_textBox.TextBlockWithCarriage;
            
            UIElement activeElement = null;
            if (null != activeTable)
            {
                activeElement = activeTable;
            }
            else
            {
                if (null != activeTextBlock)
                {
                    activeElement = activeTextBlock;
                }
            }

            m_contextMenu.CreateUIElementContextMenu(activeElement);

            if (m_contextMenu.UIElementContextMenu != null)
            {
                m_textBox.ContextMenuStrip = createContextMenu(form.SmallImageList, m_contextMenu.UIElementContextMenu.Items);
            }
            else
            {
                m_textBox.ContextMenuStrip = createContextMenu(form.SmallImageList, m_contextMenu.UIElementsContextMenu.Items);
            }
        }

        /// <summary>
        /// A left drag may start a cell range. Plain moves are translated into control coordinates
        /// and treated as hovering. Other buttons are ignored.
        /// </summary>
        private void m_textBox_MouseMove(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left: m_textBox_OnMouseMoveLeftButton(e); return;
                case MouseButtons.None: break;
                default: return;
            }

            int x = e.X + m_textBox.Location.X;
            int y = e.Y + m_textBox.Location.Y;
            MouseEventArgs args = new MouseEventArgs(e.Button, e.Clicks, x, y, e.Delta);
            OnMouseMoveNoneButton(args);
        }

        /// <summary>
        /// Table cells only. A drag that stays inside the box is left to the box; once it leaves
        /// the box, range selection starts, the box is hidden and the range follows the pointer.
        /// </summary>
        private void m_textBox_OnMouseMoveLeftButton(MouseEventArgs e)
        {
            if (null == activeTable) return;

            if (!m_selectingCells)
            {
                bool inX = 0 <= e.Location.X && e.Location.X <= m_textBox.Width;
                bool inY = 0 <= e.Location.Y && e.Location.Y <= m_textBox.Height;

                if (inX && inY) return;

                m_selectingCells = true;
            }
            m_textBox.Visible = false;
            Point realLocation = e.Location + new Size(m_textBox.Location);
            realLocation = getRealLocation(realLocation);

            setSelCells(realLocation);
            Refresh();
        }

        /// <summary>
        /// Ends a range drag: the text box is removed, the final range is set, and the start cell
        /// and the flag are reset.
        /// </summary>
        private void m_textBox_MouseUp(object sender, MouseEventArgs e)
        {
            if (MouseButtons.Left == e.Button)
            {
                if (!m_selectingCells) return;
                Point realLocation = e.Location + new Size(m_textBox.Location);
                realLocation = getRealLocation(realLocation);

                deleteTextBoxIfNeeded();
                setSelCells(realLocation);
                Refresh();

                m_startSelPosCell = new Point(-1, -1);
                m_selectingCells = false;
            }
        }

        private void drawClearPage(Graphics graphics)
        {
            Rectangle pageRect = new Rectangle(Point.Empty, ClientSize);
            graphics.FillRectangle(new SolidBrush(Color.White), pageRect);
        }

        /// <summary>
        /// The background is drawn first, then elements from the highest index down, so element 0
        /// is painted last and appears on top.
        /// </summary>
        private void drawPageContent(Graphics graphics)
        {
            if (null != m_page.Background)
            {
                drawUIElement(graphics, m_page.Background);
            }

            for (int i = m_page.ElementsCount - 1; 0 <= i; i--)
            {
                drawUIElement(graphics, m_page.GetElement(i));
            }
        }

        private void drawActiveBorders(Graphics graphics)
        {
            for (int i = 0; i < m_activeBorders.Count; i++)
            {
                m_activeBorders[i].Draw(graphics, false);
            }
        }

        private void drawTempBorder(Graphics graphics)
        {
            if (null != m_tempBorder)
            {
                m_tempBorder.Draw(graphics, false);
            }
        }

        /// <summary>
        /// Used after the crop border swaps: rebuilds the composite, draws the active borders onto
        /// it once more and blits it.
        /// </summary>
        private void drawActiveBorders()
        {
            if (null != m_offscreenBitmap)
            {
                drawLookalikeOffscreen();
                for (int i = 0; i < m_activeBorders.Count; i++)
                {
                    m_activeBorders[i].Draw(m_lookalikeOffscreenGraphics, false);
                }
                using (Graphics g = this.CreateGraphics()) draw(g);
            }
        }

        /// <summary>
        /// Only bodies implementing IGraphicsUIElement are drawn; the target graphics is handed to
        /// the body before Draw.
        /// </summary>
        private void drawUIElement(Graphics graphics, UIElement element)
        {
            if (null == element) return;
            if (element.Body is IGraphicsUIElement)
            {
                IGraphicsUIElement gElement = element.Body as IGraphicsUIElement;
                
                gElement.Graphics = graphics;
                
                element.Body.Draw(element.Location.X, element.Location.Y, false);
            }
        }

        /// <summary>
        /// Draw grid.
        /// </summary>
        /// <param name="graphics"></param>
        private void drawGrid(Graphics graphics)
        {
            // The grid comes from the GraphicsDocument; other document types draw none.
            GraphicsDocument doc = Page.Document as GraphicsDocument;
            if (null != doc)
            {
                Grid grid = doc.Grid;
                grid.Draw(graphics, this.ClientSize);
            }
        }

        /// <summary>
        /// Convert from mouse location to real mouse location (by zoom).
        /// </summary>
        /// <param name="mouseLocation">Mouse location in client.</param>
        /// <returns>Mouse location fit in real size.</returns>
        private Point getRealLocation(Point mouseLocation)
        {
            // Divides by zoom and truncates. Example: at zoom 2, mouse point (301, 150) becomes
            // (150, 75).
            float zoom = Page.Document.LogZoom;
            Point realLocation = mouseLocation;
            
            realLocation.X = (int)(realLocation.X / zoom);
            realLocation.Y = (int)(realLocation.Y / zoom);

            return realLocation;
        }

        /// <summary>
        /// Set control flags.
        /// </summary>
        private void setControlStyles()
        {
            // Double-buffered user painting; with AllPaintingInWmPaint set, the separate
            // background erase is skipped.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.UpdateStyles();
        }

        private void PageControl_DragEnter(object sender, DragEventArgs e)
        {          
            // Accepts any effect offered; DragOver then narrows it to None for data that is not
            // elements.
            e.Effect = e.AllowedEffect;
        }

        private void PageControl_DragOver(object sender, DragEventArgs e)
        {
            bool isUIElement = e.Data.GetDataPresent(typeof(UIElement));
            bool isListUIElement = e.Data.GetDataPresent(typeof(List<UIElement>));
            if (!isUIElement && !isListUIElement)
            {
                e.Effect = DragDropEffects.None;
            }            
        }

        private void PageControl_DragDrop(object sender, DragEventArgs e)
        {
            bool isUIElement = e.Data.GetDataPresent(typeof(UIElement));
            bool isListUIElement = e.Data.GetDataPresent(typeof(List<UIElement>));

            if (!isUIElement && !isListUIElement) return;
            // Only copy drops are handled.
            if (DragDropEffects.Copy == e.Effect)
            {
                if(isUIElement)
                {
                    onDragDropElement(sender, e);
                }
                if(isListUIElement)
                {
                    onDragDropElements(sender, e);                
                }
            }      
        }

        /// <summary>
        /// The handler is wired to this control's own DragDrop event, so sender is this
        /// PageControl, and the data is passed through CheckClipboard.SetData and GetData first. A
        /// failure reported by either call, or a null result, cancels the drop. The element is then
        /// placed at the drop point in page units.
        /// </summary>
        private void onDragDropElement(object sender, DragEventArgs e)
        {
            UIElement element = (UIElement)e.Data.GetData(typeof(UIElement));
            if (null == element) return;

            bool success;
            if (sender is PageControl)
            {               
                success = true;
                CheckClipboard.SetData(typeof(UIElement).Name, element, ref success);
                if (!success) return;
                element = (UIElement)CheckClipboard.GetData(typeof(UIElement).Name, ref success);
                if (!success) return;
                if (null == element) return;
            }
            Point location = this.PointToClient(new Point(e.X, e.Y));
            location = getRealLocation(location);
            element.Location = location;

            AddElementCommand command = new AddElementCommand();
            command.Page = Page;
            command.Element = element;
            command.Execute();   
        }

        /// <summary>
        /// Elements keep their layout relative to one another: setNewOffsetLocation moves the
        /// group's top-left corner to the origin, and each element is then shifted by the drop
        /// point.
        /// </summary>
        private void onDragDropElements(object sender, DragEventArgs e)
        {
            List<UIElement> elements = (List<UIElement>)e.Data.GetData(typeof(List<UIElement>));
            if (null == elements) return;

            bool success; 

            if (sender is PageControl)
            {               
                success = true;
                CheckClipboard.SetData(typeof(List<UIElement>).Name, elements, ref success);
                if (!success) return;
                elements = (List<UIElement>)CheckClipboard.GetData(typeof(List<UIElement>).Name, ref success);
                if (!success) return;
                if (null == elements) return;
            }

            setNewOffsetLocation(elements);
            for (int i = elements.Count - 1; i >= 0; i--)
            {
                Point location = this.PointToClient(new Point(e.X, e.Y));
                location = getRealLocation(location);
                elements[i].Location += new SizeF(location);
            }

            AddElementsCommand command = new AddElementsCommand();
            command.Page = Page;
            command.Elements = elements;
            command.Execute();
        }

        /// <summary>
        /// Example: bordering rectangles starting at (40, 60) and (100, 80) have their union at
        /// (40, 60), so the element locations become (0, 0) and (60, 20); a drop at page point
        /// (200, 100) then puts them at (200, 100) and (260, 120).
        /// </summary>
        private void setNewOffsetLocation(List<UIElement> elements)
        {
            if (elements == null || 0 == elements.Count) return;

            RectangleF r = elements[0].BorderingRect();

            for (int i = 1; i < elements.Count; i++)
            {
                r = RectangleF.Union(r, elements[i].BorderingRect());
            }

            PointF p = r.Location;

            for (int i = 0; i < elements.Count; i++)
            {
                elements[i].Location -= new SizeF(p);
            }
        }

        /// <summary>
        /// Leaving the control finishes any shape being drawn; addElementIfNeeded does not use the
        /// point for polygons or freehand lines.
        /// </summary>
        private void PageControl_MouseLeave(object sender, EventArgs e)
        {
            completeAddingPolygon(Point.Empty);
            completeAddingFreehandLine(Point.Empty);
        }


        /// <summary>
        /// One vertex or none gives no element: switching to PositionLocation lets
        /// setModeAfterPositionLocation return to General and drop m_newElement. Otherwise the flag
        /// is cleared first, so addElementIfNeeded treats drawing as finished and calls addPolygon.
        /// </summary>
        private void completeAddingPolygon(Point realLocation)
        {
            if (!m_isPolygon) return;

            m_isPolygon = false;
            GraphicsPolygon element = m_newElement.Body as GraphicsPolygon;
            if (element.PolygonPoints.Count <= 1)
            {
                this.Mode = PDFDocumentComponents.Mode.PositionLocation;
            }
            else
            {
                addElementIfNeeded(realLocation);
            }
            
            setModeAfterPositionLocation();
        }

        /// <summary>
        /// Same as completeAddingPolygon for freehand lines; the point count includes the
        /// end-of-stroke marker points.
        /// </summary>
        private void completeAddingFreehandLine(Point realLocation)
        {
            if (!m_isFreehandLine) return;

            m_isFreehandLine = false;
            GraphicsFreehandLine element = m_newElement.Body as GraphicsFreehandLine;
            if (element.FreehandLinePoints.Count <= 1)
            {
                this.Mode = PDFDocumentComponents.Mode.PositionLocation;
            }
            else
            {
                addElementIfNeeded(realLocation);
            }
            

            setModeAfterPositionLocation();
        }

        /// <summary>
        /// Removal from the parent drops the selection and the text box.
        /// </summary>
        private void PageControl_ParentChanged(object sender, EventArgs e)
        {
            if (null == this.Parent)
            {
                ResetActiveBorder();
            }
        }

        /// <summary>
        /// Disposes the designer components container before the base dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: enables dropping and wires the drag, mouse-leave and parent-change
        /// handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PageControl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Margin = new System.Windows.Forms.Padding(30, 10, 15, 5);
            this.Name = "PageControl";
            this.MouseLeave += new System.EventHandler(this.PageControl_MouseLeave);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.PageControl_DragOver);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.PageControl_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.PageControl_DragEnter);
            this.ParentChanged += new System.EventHandler(this.PageControl_ParentChanged);
            this.ResumeLayout(false);

        }
    }
}
