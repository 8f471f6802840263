/*
 * Turns mouse, keyboard and drag-drop input on one GraphicsPage into selection, editing and
 * drawing actions, and paints that page for its IGraphicsPageView. Client points become page
 * points by dividing by the document's LogZoom. The selection lives in activeBorders (one or more
 * ActiveBorderBase objects) or in the single _PassiveBorder, while the border under a hovering
 * pointer is kept apart in _ActiveBorder or _TempBorder. The mode, the polygon, freehand and
 * eraser flags and the key flags are shared by all handlers, and model changes go through Command
 * objects. DocumentPresenter and PageView must be set before input arrives, because many paths
 * dereference both.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Built around one page; the document presenter and the view are attached later through
	/// properties, and most methods need both.
	/// </summary>
	public class PagePresenter
	{
        // constants
        const bool checkIntersection = true;

        //events
        public event EventHandler ViewChanged = null;
        /// <summary>
        /// Raised by the selection paths after the selected set changes. JustResetActiveBorder does
        /// not raise it, so its public wrappers raise it themselves.
        /// </summary>
        public event EventHandler ActiveElementChanged = null;
        public event EventHandler ModeChanged = null;
        /// <summary>
        /// Re-raised from the SizeChanged event of the body of whatever ActiveTextBlock currently
        /// holds.
        /// </summary>
        public event EventHandler TextBlockSizeChanged = null;
        /// <summary>
        /// Forwarded from the attached view's event, with this presenter as the sender.
        /// </summary>
        public event EventHandler OffscreenBitmapChanged = null;

        //private fields
        private DocumentPresenter documentPresenter = null;
        private GraphicsPage graphicsPage = null;
        private IGraphicsPageView pageView = null;
        /// <summary>
        /// The real selection. An empty list means no active selection, one entry means a single
        /// selected element, and more than one entry means a multiple selection.
        /// </summary>
        private List<ActiveBorderBase> activeBorders = new List<ActiveBorderBase>();
        /// <summary>
        /// Index into activeBorders of the border under the pointer. The value -1 means none.
        /// SetActiveBorder(ActiveBorderBase) resets it to 0, and SetActiveBorderIndex recomputes it
        /// from a point.
        /// </summary>
        private int activeBorderIndex = -1;
        /// <summary>
        /// The mode that borders and handlers act on. CheckModeToSetOldCursor and
        /// CheckCursorToCorrectMode write it directly, without going through the Mode setter.
        /// </summary>
        private Mode mode;
        /// <summary>
        /// Holds the mode to return to after a hover over a border has temporarily switched
        /// PositionLocation to General.
        /// </summary>
        private Mode oldMode;

        /// <summary>
        /// Rubber-band rectangle used for drag selection and snapshots. It is created only in the
        /// DocumentPresenter setter, so the left-button handlers need that property set first.
        /// </summary>
        private SelectBorder selectBorder = null;
        /// <summary>
        /// Hover border of the ActiveBorderBase kind, shown while the pointer rests over an
        /// unselected element. It is not part of the selection despite its name.
        /// </summary>
        private ActiveBorderBase _ActiveBorder = null;
        /// <summary>
        /// The table cell or text block that currently has an on-screen text box. Its setter moves
        /// the SizeChanged subscription.
        /// </summary>
        private UIElement _ActiveTextBlock = null;

        /// <summary>
        /// Selection border for filler controls and editable table cells. When set, it counts as a
        /// single selection in SingleActiveBorder and GetBorder.
        /// </summary>
        private PassiveBorder _PassiveBorder = null;
        /// <summary>
        /// Hover border of the PassiveBorder kind; GetTempBorder returns it only when _ActiveBorder
        /// is null.
        /// </summary>
        private PassiveBorder _TempBorder = null;
        /// <summary>
        /// The element being placed or redrawn (any body type, not only text).
        /// AddElementAfterPositionLocation creates it for a pending NewElement, and polygon or
        /// freehand editing wraps an existing body in it.
        /// </summary>
        private UIElement _TempTextBlock = null;

        /// <summary>
        /// Set by UpdateOldSelection during a left drag and handed to each border's
        /// DoActionOnMouseUp; the mouse-up paths clear it afterwards.
        /// </summary>
        private bool oldSelection = false;
        /// <summary>
        /// Table whose cell is being edited. Its setter wires three table events so the cell text
        /// box follows the table.
        /// </summary>
        private UIElement _ActiveTable = null;

        /// <summary>
        /// Anchor cell (column, row) of a table range selection; (-1,-1) means no anchor.
        /// </summary>
        private Point clickPosition = new Point(-1,-1);
        /// <summary>
        /// Page-space rectangle of the eraser outline last drawn straight on the control, so the
        /// next hover can repaint over it.
        /// </summary>
        private Rectangle oldMouseRect = Rectangle.Empty; 
        /// <summary>
        /// Becomes true once a left drag that started inside the text box leaves the box's
        /// rectangle; from then on the drag changes the table cell range.
        /// </summary>
        private bool alreadyMovedMouse;

        /// <summary>
        /// True while polygon points are being collected. Most selection and border handling is
        /// skipped while it is set.
        /// </summary>
        private bool stateAddingPolygon = false;
        /// <summary>
        /// Set once the polygon is on the page and its change is recorded, so BeginAddingPolygon
        /// does not add it a second time on later clicks.
        /// </summary>
        private bool isAddingPolygonBegin = false;

        /// <summary>
        /// Freehand counterpart of stateAddingPolygon.
        /// </summary>
        private bool stateAddingFreehandLine = false;
        /// <summary>
        /// Freehand counterpart of isAddingPolygonBegin.
        /// </summary>
        private bool isAddingFreehandLineBegin = false;

        /// <summary>
        /// Tracks modifier and Escape keys between OnKeyDown and OnKeyUp. Shift makes clicks extend
        /// or toggle the selection and is also passed to border moves.
        /// </summary>
        private bool isShiftKeyPressed = false;
        private bool isControlKeyPressed = false;
        private bool isEscapeKeyPressed = false;

        /// <summary>
        /// While true, a left drag draws a rectangle whose content becomes a snapshot image instead
        /// of selecting elements.
        /// </summary>
        private bool selectForSnapshotState = false;

        /// <summary>
        /// Crop rectangle created on mouse up for the PhotoPilot project when CropImageCommand asks
        /// for one.
        /// </summary>
        private CropingControl cropingControl = null;
        /// <summary>
        /// Page point of the last left mouse down. It is stored only for PhotoPilot and serves as
        /// one corner for CreateCropingControl.
        /// </summary>
        private Point mouseDownPosition;

		#region public properties
        /// <summary>
        /// A null page is rejected here; everything else is wired later through the
        /// DocumentPresenter and PageView properties.
        /// </summary>
        public PagePresenter(GraphicsPage page)
        {
            if (page == null)
            {
                throw new ArgumentNullException("page");
            }
            graphicsPage = page;
        }

        public GraphicsPage Page
        {
            get
            {
                return graphicsPage;
            }
        }

        public Image ThumbnailImage
        {
            get
            {
                // Reads the pageView field rather than the PageView property, so it skips that
                // getter's check.
                return this.pageView.ThumbnailImage;
            }
        }

        public Point PageScrollPosition
        {
            get
            {
                return this.pageView.PageScrollPosition;
            }
        }

        public bool IsSelectForSnapshotState
        {
            // Write-only. Turning the state on clears both the selection and the hover border, so
            // the snapshot drag begins with nothing selected.
            set
            {
                selectForSnapshotState = value;

                if (selectForSnapshotState)
                {
                    ResetActiveBorder();
                    ResetTempBorder();
                }
            }
        }

        public Bitmap SnapshotImage
        {
            get
            {
                // Each read renders the whole page into a new Bitmap through MakeSnapshotImage.
                return this.MakeSnapshotImage();
            }
        }

        public DocumentPresenter DocumentPresenter
        {
            // Replacing the presenter also replaces selectBorder, so any rubber band in progress
            // is discarded.
            set
            {
                this.documentPresenter = value;
                this.selectBorder = new SelectBorder(this.documentPresenter);
            }
            get
            {
                return this.documentPresenter;
            }
        }

        public UIElementBase NewElement
        {
            set
            {
                // Stored on the DocumentPresenter, not here. Without a presenter, writes are
                // ignored and reads give null.
                if (this.DocumentPresenter != null)
                {
                    this.DocumentPresenter.NewElement = value;
                }
            }
            get
            {
                if (this.DocumentPresenter != null)
                {
                    return this.DocumentPresenter.NewElement;
                }

                return null;
            }
        }

        public bool EraserState
        {
            get
            {
                return this.DocumentPresenter != null && this.DocumentPresenter.EraserState;
            }
        }

        private bool isFiller
        {
            get
            {
                // True only for the PDFFiller and FillerPilot projects with a presenter and main
                // app presenter present. In this mode, controls and tables with edit blocks get
                // passive or cell borders, and other elements are pickable only when
                // IsInFillerChangeable.
                return this.documentPresenter != null && this.documentPresenter.MainAppPresenter != null &&
                    (this.Project == ProjectType.PDFFiller || this.Project == ProjectType.FillerPilot);
            }
        }

        public CommandsHistory CommandsHistory
        {
            get
            {
                if (this.documentPresenter != null)
                {
                    return this.documentPresenter.CommandsHistory;
                }

                return null;
            }
        }

        public ProjectType Project
        {
            get
            {
                // Dereferences documentPresenter directly, so this needs the DocumentPresenter
                // property set.
                return this.documentPresenter.Project;
            }
        }

        public IGraphicsPageView PageView
        {
            // The getter is private and throws when no view is attached, which makes a missing
            // view fail with a named exception on every internal use.
            private get
            {
                if (this.pageView == null)
                {
                    throw new NullReferenceException("PageView");
                }

                return this.pageView;
            }

            set
            {
                // Assigning the same view again returns early, so the handler is not attached
                // twice and ViewChanged is not raised.
                if (object.ReferenceEquals(this.pageView, value))
                {
                    return;
                }

                // disconnect the event handler
                if (this.pageView != null)
                {
                    this.pageView.OffscreenBitmapChanged -= PageView_OffscreenBitmapChanged;
                }

                this.pageView = value;

                // attach the event handler
                if (this.pageView != null)
                {
                    this.pageView.OffscreenBitmapChanged += PageView_OffscreenBitmapChanged;
                }

                // raise an event
                if (ViewChanged != null)
                {
                    ViewChanged(this, new EventArgs());
                }
            }
        }

		public bool ContainsFocus
		{
			get
			{
				return this.PageView.ContainsFocus;
			}
		}

        public Mode Mode
        {
            set
            {
                // Both fields get the new value, so an explicit mode, even the one a hover has
                // already put the page in, clears the pending PositionLocation restore used by
                // CheckCursorToCorrectMode.
                this.oldMode = value;
                // When the mode is unchanged, the method returns after the oldMode write, so the
                // borders are not updated and ModeChanged is not raised.
                if (this.mode == value)
                {
                    return;
                }

                this.mode = value;
                // Pushes the new mode to every selected border before listeners hear of the
                // change.
                UpdateBorderMode();
                if (ModeChanged != null)
                {
                    ModeChanged(this, new EventArgs());
                }
            }
            get
            {
                return this.mode;
            }
        }

        public bool ContainsFormulas
        {
            get
            {
                return this.Page.ContainsFormulas();
            }
        }

        public UIElement ActiveTextBlock
        {
            get
            {
                return this._ActiveTextBlock;
            }

            set
            {
                // Only elements whose body is TextBlockWithCarriage are accepted; null clears the
                // field.
                if ((value != null) && !(value.Body is TextBlockWithCarriage))
                {
                    throw new ArgumentException("not valid type");
                }

                if (object.ReferenceEquals(this._ActiveTextBlock, value))
                {
                    return;
                }

                // disconnect the event handler
                if (this._ActiveTextBlock != null)
                {
                    TextBlockWithCarriage textBlock = this._ActiveTextBlock.Body as TextBlockWithCarriage;
                    textBlock.SizeChanged -= textBlock_SizeChanged;
                }

                this._ActiveTextBlock = value;

                // attach the event handler
                if (this._ActiveTextBlock != null)
                {
                    TextBlockWithCarriage textBlock = this._ActiveTextBlock.Body as TextBlockWithCarriage;
                    textBlock.SizeChanged += textBlock_SizeChanged;
                }
            }
        }

        private UIElement activeTable
        {
            get
            {
                return this._ActiveTable;
            }

            set
            {
                // Only SingleTable bodies are accepted. One handler listens to location, size and
                // cell-size changes, so the cell text box is repositioned after any of them.
                if ((value != null) && !(value.Body is SingleTable))
                {
                    throw new ArgumentException("not valid type");
                }

                if (object.ReferenceEquals(this._ActiveTable, value))
                {
                    return;
                }

                // disconnect the event handler
                if (this._ActiveTable != null)
                {
                    this._ActiveTable.LocationChanged -= new EventHandler(activeTable_LocationChanged);
                    (this._ActiveTable.Body as SingleTable).SizeChanged -= new EventHandler(activeTable_LocationChanged);
                    (this._ActiveTable.Body as SingleTable).CellsSizesChenged -= new EventHandler(activeTable_LocationChanged);
                }

                this._ActiveTable = value;

                // attach the event handler
                if (this._ActiveTable != null)
                {
                    (this._ActiveTable.Body as SingleTable).CellsSizesChenged += new EventHandler(activeTable_LocationChanged);
                    (this._ActiveTable.Body as SingleTable).SizeChanged += new EventHandler(activeTable_LocationChanged);
                    this._ActiveTable.LocationChanged += new EventHandler(activeTable_LocationChanged);
                }
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// True when activeBorders has any entry or a passive border exists.
        /// </summary>
        public bool IsThereSelectedElements()
        {
            if (isAllBordersNull())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null unless exactly one element is selected; a multiple selection gives null as
        /// well.
        /// </summary>
        public UIElement GetActiveElement()
        {
            if (!SingleActiveBorder())
            {
                return null;
            }

            UIElement activeElement = GetActiveElementWithoutChecking();

            return activeElement;
        }

        // произошло изменение 1-го активного элемента и нужно вернуть этот активный объект (не ActiveBorder)
        private UIElement GetActiveElementWithoutChecking()
        {
            // A single entry in activeBorders takes priority over the passive border.
            if (this.activeBorders.Count == 1)
            {
                UIElement activeElement = this.GetTempElementFromBorder(this.activeBorders[0]);
                return activeElement;
            }

            if (this._PassiveBorder != null)
            {
                return this._PassiveBorder.Element;
            }

            return null;
        }

        //реальное выделение нескольких объектов
        public List<UIElement> GetSelectedElements()
        {
            if (this.isAllBordersNull())
            {
                return null;
            }

            if (this.SingleActiveBorder())
            {
                List<UIElement> resultList = new List<UIElement>();

                UIElement activeElement = this.GetActiveElementWithoutChecking();
                if (activeElement != null)
                {
                    resultList.Add(activeElement);
                }

                return resultList;
            }

            if (this.SeveralActiveBorders())
            {
                List<UIElement> resultList = this.GetSelectedElementsWithoutChecking();
                return resultList;
            }

            return null;
        }

        private List<UIElement> GetSelectedElementsWithoutChecking()
        {
            // Elements come back in activeBorders order, which is the order they were selected in.
            List<UIElement> resultList = new List<UIElement>(this.activeBorders.Count);
            for (int i = 0; i < this.activeBorders.Count; i++)
            {
                ActiveBorderBase border = this.activeBorders[i];
                UIElement activeElement = this.GetTempElementFromBorder(border);
                if (activeElement != null)
                {
                    resultList.Add(activeElement);
                }
            }

            return resultList;
        }
        
        //выделение одного элемента
        public void SetActiveElement(UIElement element)
        {
            SetActiveElement(element, true);
        }

        public void SetActiveElementWithoutUpdate(UIElement element)
        {
            SetActiveElement(element, false);
        }

        /// <summary>
        /// Re-selecting the body that is already active returns at once. Outside filler mode, a
        /// table cell text block is also refused here, because cells are reached through the table
        /// border instead.
        /// </summary>
        public void SetActiveElement(UIElement element, bool withUpdateView)
        {
            UIElement activeElement = this.GetActiveElement();
            if (activeElement != null)
            {
                if (object.ReferenceEquals(element.Body, activeElement.Body)
                    || ((!isFiller) && element.Body is TextBlockWithCarriage && (element.Body as TextBlockWithCarriage).IsTableCell))
                {
                    return;
                }
            }

            // Clears the previous selection first; the result tells whether anything was cleared
            // and the view therefore needs a repaint.
            bool updateView = this.JustResetActiveBorder();

            if (this.JustSetActiveBorder(element))
            {
                // GetBorder now returns the border just created for element, since the selection
                // was replaced above.
                IBorder oldTempBorder = this.GetBorder();
                if (element.Body is TextBlockWithCarriage)
                {
                    if (oldTempBorder is ActiveBorderBase)
                    {
                        // The text box can change the block's size, so the border is measured
                        // before and after and the union of both rectangles is repainted. For
                        // example, a border growing from 100x20 to 100x40 at the same place
                        // repaints the 100x40 area.
                        RectangleF invalidRectOld1 = (oldTempBorder as TextBorder).GetUnScaledInvalidRectForBorder();
                        this.PageView.CreateTextBox(element);

                        (oldTempBorder as TextBorder).Update();
                        RectangleF invalidRectNew1 = (oldTempBorder as TextBorder).GetUnScaledInvalidRectForBorder();

                        this.UnScaledInvalidateView(RectangleF.Union(invalidRectOld1, invalidRectNew1));
                        this.UpdateView();
                    }
                    else
                    {
                        RectangleF invalidRectOld2 = (oldTempBorder as PassiveBorder).GetUnScaledInvalidRectForBorder();
                        this.PageView.CreateTextBox(element);

                        (oldTempBorder as PassiveBorder).Update();
                        RectangleF invalidRectNew2 = (oldTempBorder as PassiveBorder).GetUnScaledInvalidRectForBorder();

                        this.UnScaledInvalidateView(RectangleF.Union(invalidRectOld2, invalidRectNew2));
                        this.UpdateView();
                    }
                }
            }
            // Repaints only if something was selected before; the new border was already painted
            // above.
            if (updateView)
            {
                this.PageView.Update();
            }
        }

        /// <summary>
        /// An empty list changes nothing. A single element goes through SetActiveElement, which can
        /// open a text box, while several elements are added as plain borders.
        /// </summary>
        public void SetSelectedElements(List<UIElement> elements)
        {
            if (elements.Count == 0)
            {
                return;
            }

            if (1 == elements.Count)
            {
                SetActiveElement(elements[0]);
            }
            else
            {
                this.JustSetActiveBorders(elements);
            }

            this.PageView.Update();
        }

        // метод выполняет все содержимое метода SetActiveBorder, но не создает TextBox, не вызывает события выделения и не синхронизирует вкладки  
        private bool JustSetActiveBorder(UIElement element)
        {
            // Null and frozen elements are refused, and the caller sees false.
            if (element == null || this.UIElementIsFreezed(element))
            {
                return false;
            }

            // In filler mode, controls and tables with edit blocks go to SetControlActiveBorder;
            // every other element gets a normal active border.
            if (isFiller)
            {
                if (this.UIElementIsFillerEditable(element))
                {
                    this.SetControlActiveBorder(element);
                }
                else
                {
                    this.SetActiveBorder(element);
                }
            }
            else
            {
                this.SetActiveBorder(element);
            }

            // raise an event
            if (this.ActiveElementChanged != null)
            {
                this.ActiveElementChanged(this, new EventArgs());
            }

            // Repaints the element's area so the new border shows even when no other redraw
            // follows.
            this.UnScaledInvalidateView(element.GetUnScaledInvalidRectForElement());
            return true;
        }

        /// <summary>
        /// An element counts as frozen when its body is marked frozen, or, in filler mode, when it
        /// is neither filler-editable nor IsInFillerChangeable.
        /// </summary>
        private bool UIElementIsFreezed(UIElement element)
        {
            if (element.Body.IsFreezed)
            {
                return true;
            }

            if (isFiller && !this.UIElementIsFillerEditable(element) && !element.Body.IsInFillerChangeable)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A control, or a table holding at least one edit block, counts as filler-editable.
        /// </summary>
        private bool UIElementIsFillerEditable(UIElement element)
        {
            if (UIElementUtilities.IsControl(element))
            {
                return true;
            }

            if (element.Body is SingleTable)
            {
                SingleTable singleTable = element.Body as SingleTable;
                if (singleTable.ContainsEditBlock())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Picks the border type from the body: lines and arrows get a LineBorder, text blocks a
        /// TextBorder, tables a TableBorder, and anything else a BoxBorder. The set flag makes
        /// BoxBorder the fallback, and JustSetTempBorder replaces the whole selection with the
        /// result.
        /// </summary>
        private void SetActiveBorder(UIElement element)
        {
            bool set = false;
            if ((element.Body is GraphicsLine) || (element.Body is GraphicsArrow))
            {
                LineBorder lineBorder = new LineBorder(this.documentPresenter, element);
                this.JustSetTempBorder((IBorder)lineBorder);
                set = true;
            }

            if (element.Body is TextBlockWithCarriage)
            {
                TextBorder textBorder = new TextBorder(this.documentPresenter, element);
                this.JustSetTempBorder((IBorder)textBorder);
                set = true;
            }

            if (element.Body is SingleTable)
            {
                TableBorder tableBorder = new TableBorder(this.documentPresenter, element);
                this.JustSetTempBorder((IBorder)tableBorder);
                set = true;
            }

            if (!set)
            {
                BoxBorder boxBorder = new BoxBorder(this.documentPresenter, element);
                this.JustSetTempBorder((IBorder)boxBorder);
            }
        }

        // метод выполняет все содержимое метода SetActiveBorders, но не создает TextBox, не вызывает события выделения и не синхронизирует вкладки  
        private void JustSetActiveBorders(List<UIElement> elements)
        {
            //reset all
            activeBorders.Clear();
            activeBorderIndex = -1;

            // set a new activeBorders
            for (int i = 0; i < elements.Count; i++)
            {
                this.SetElementInd(elements[i]);
            }

            // raise an event
            if (this.ActiveElementChanged != null)
            {
                this.ActiveElementChanged(this, new EventArgs());
            }
        }

        public void UnFreezeAll()
        {
            this.UnFreezeAll(false, null);
        }

        /// <summary>
        /// With checkType set, only bodies whose runtime type equals type exactly are unfrozen
        /// (subclasses do not match), so type must not be null then.
        /// </summary>
        public void UnFreezeAll(bool checkType, Type type)
        {
            if (this.isFiller)
            {
                this.UnFreezeAllForFiller(checkType, type);
            }
            else
            {
                this.UnFreezeAllWithoutCheckingForFiller(checkType, type);
            }
        }

        //выделить все в редакторе
        public void SelectAll()
        {
            this.SelectAll(false, null);
        }

        //выделить все в редакторе
        public void SelectAll(bool checkType, Type type)
        {
            if (this.isFiller)
            {
                this.SelectAllForFiller(checkType, type);
            }
            else
            {
                this.SelectAllWithoutCheckingForFiller(checkType, type);
            }
        }

        /// <summary>
        /// In filler mode, controls stay frozen, and only bodies marked IsInFillerChangeable are
        /// released.
        /// </summary>
        private void UnFreezeAllForFiller(bool checkType, Type type)
        {
            for (int i = 0; i < this.graphicsPage.ElementsCount; i++)
            {
                UIElement element = this.graphicsPage.GetElement(i);
                if (false == UIElementUtilities.IsControl(element))
                {
                    if (element.Body.IsInFillerChangeable)
                    {
                        if (!checkType || type.Equals(element.Body.GetType()))
                        {
                            element.Body.IsFreezed = false;
                        }
                    }
                }
            }

            this.PageView.Update();
        }

        /// <summary>
        /// Outside filler mode, every element is released, or every element of the given type.
        /// </summary>
        private void UnFreezeAllWithoutCheckingForFiller(bool checkType, Type type)
        {
            for (int i = 0; i < this.graphicsPage.ElementsCount; i++)
            {
                UIElement element = this.graphicsPage.GetElement(i);
                if (!checkType || type.Equals(element.Body.GetType()))
                {
                    element.Body.IsFreezed = false;
                }
            }

            this.PageView.Update();
        }

        //выделить все в редакторе
        private void SelectAllForFiller(bool checkType, Type type)
        {
            // Controls are left out. Frozen elements and the background are filtered later by
            // SetElementInd through JustSetActiveBorders.
            List<UIElement> selectedElements = new List<UIElement>(this.graphicsPage.ElementsCount);
            for (int i = 0; i < this.graphicsPage.ElementsCount; i++)
            {
                UIElement element = this.graphicsPage.GetElement(i);
                if (false == UIElementUtilities.IsControl(element))
                {
                    if (!checkType || type.Equals(element.Body.GetType()))
                    {
                        selectedElements.Add(element);
                    }
                }
            }

            this.JustSetActiveBorders(selectedElements);

            this.PageView.Update();
        }

        /// <summary>
        /// Collects every element, or every element of the exact given type; SetElementInd still
        /// drops frozen ones.
        /// </summary>
        private void SelectAllWithoutCheckingForFiller(bool checkType, Type type)
        {
            List<UIElement> selectedElements = new List<UIElement>(this.graphicsPage.ElementsCount);
            for (int i = 0; i < this.graphicsPage.ElementsCount; i++)
            {
                UIElement element = this.graphicsPage.GetElement(i);
                if (!checkType || type.Equals(element.Body.GetType()))
                {
                    selectedElements.Add(element);
                }
            }

            this.JustSetActiveBorders(selectedElements);

            this.PageView.Update();
        }

        public bool FocusView()
        {
            return this.PageView.Focus();
        }

        /// <summary>
        /// Takes a rectangle in page units. The view does the scaling, as opposed to
        /// ScaledInvalidateView, which takes an already scaled rectangle.
        /// </summary>
        public void UnScaledInvalidateView(RectangleF invalidRect)
        {
            this.PageView.UnScaledInvalidate(invalidRect);
        }

        public void ScaledInvalidateView(RectangleF invalidRect)
        {
            this.PageView.ScaledInvalidate(invalidRect);
        }

        public Size GetVisibleClientSize()
        {
            return this.PageView.GetVisibleClientSize();
        }

        //получение курсора
        public Cursor GetCursorView()
        {
            return this.PageView.GetCursor();
        }

        //установить курсор
        public void SetCursorView(Cursor cursor)
        {
            this.PageView.SetCursor(cursor);
        }

        //обновиить рамки
        public void RefreshBorder()
        {
            // Refreshes every selected border, then the hover border if it is an active-style
            // border; passive hover borders are left alone.
            if (!this.isAllBordersNull())
            {
                for (int i = 0; i < this.activeBorders.Count; i++)
                {
                    ActiveBorderBase border = this.activeBorders[i];
                    border.Refresh();
                }
            }

            IBorder tempBorder = this.GetTempBorder();
            if (tempBorder != null && tempBorder is ActiveBorderBase)
            {
                (tempBorder as ActiveBorderBase).Refresh();
            }
        }

        //обновиить экран
        public void RefreshView()
        {
            // Gives the view focus first, so keyboard input goes to the page after the refresh.
            if (!this.ContainsFocus)
            {
                FocusView();
            }

            this.PageView.Refresh();
        }

        //обновиить рамки
        public void UpdateBorder()
        {
            // Recomputes each border from its element and invalidates its new area, then repaints
            // once at the end instead of once per border.
            if (!this.isAllBordersNull())
            {
                for (int i = 0; i < this.activeBorders.Count; i++)
                {
                    this.activeBorders[i].Update();
                    this.PageView.UnScaledInvalidate(this.activeBorders[i].GetUnScaledInvalidRectForBorder());
                }
            }

            IBorder tempBorder = this.GetTempBorder();
            if (tempBorder != null && tempBorder is ActiveBorderBase)
            {
                (tempBorder as ActiveBorderBase).Update();
                this.PageView.UnScaledInvalidate((tempBorder as ActiveBorderBase).GetUnScaledInvalidRectForBorder());
            }
            this.PageView.Update();
        }

        //обновиить экран
        public void UpdateView()
        {
            if (!this.ContainsFocus)
            {
                FocusView();
            }

            this.PageView.Update();
        }

        public void ProcessElements()
        {
            // Drops the selection and the hover border and forgets Shift and Control, so a later
            // click does not extend a selection that is gone.
            this.ResetActiveBorder();
            this.ResetTempBorder();
            this.isControlKeyPressed = this.isShiftKeyPressed = false;
        }

        /// <summary>
        /// Does nothing without a selection. One element uses the single-element step command;
        /// several use the multi-element command with the same offset.
        /// </summary>
        public void MakeStepForActiveElements(Point offset)
        {
            List<UIElement> elements = this.GetSelectedElements();
            if (elements == null || elements.Count == 0)
            {
                return;
            }

            if (elements.Count != 1)
            {
                MakeStepForElementsCommand command = new MakeStepForElementsCommand();
                command.DocumentPresenter = this.DocumentPresenter;
                command.Elements = elements;
                command.Offset = offset;
                command.Execute();
            }
            else
            {
                MakeStepForElementCommand command = new MakeStepForElementCommand();
                command.DocumentPresenter = this.DocumentPresenter;
                command.Element = elements[0];
                command.Offset = offset;
                command.Execute();
            }
        }

        /// <summary>
        /// The page's paper kind is picked from the image size (truncated to whole units) and the
        /// pages are reprocessed before the image is added. The image is frozen first, so selection
        /// and select-all skip it.
        /// </summary>
        public void AddBackground(GraphicsImage image)
        {
            int width = (int)image.Size.Width;
            int height = (int)image.Size.Height;
            this.graphicsPage.SetNearestPaperKind(width, height);
            this.documentPresenter.ProcessPages();

            image.IsFreezed = true;
            UIElement element = new UIElement(image, PointF.Empty);

            AddDeleteItemCommandBase command = new AddDeleteItemCommandBase(AddDeleteItemCommandType.AddBackground);
            command.DocumentPresenter = this.documentPresenter;
            command.Page = this.Page;
            command.Element = element;
            command.Execute();
        }

        /// <summary>
        /// Assigns the page background directly at the origin, then runs the add-background command
        /// with that same element.
        /// </summary>
        public void SelectBackground(GraphicsImage image)
        {
            int width = (int)image.Size.Width;
            int height = (int)image.Size.Height;
            this.documentPresenter.ProcessPages();

            this.Page.Background = new UIElement(image, PointF.Empty);

            AddDeleteItemCommandBase command = new AddDeleteItemCommandBase(AddDeleteItemCommandType.AddBackground);
            command.DocumentPresenter = this.documentPresenter;
            command.Page = this.Page;
            command.Element = this.Page.Background;
            command.Execute();
        }

        /// <summary>
        /// Elements are placed at the mouse, which GetMouseLocation moves to (15,15) when off the
        /// page. Images and tables go instead to the page point of client (-PageScrollPosition).
        /// For example, scroll (-200,-300) at LogZoom 2 gives (100,150), and a table then lands at
        /// (115,165).
        /// </summary>
        public void AddElement(UIElementBase body)
        {
            PointF mouseLocation = this.GetMouseLocation();
            if (body is ImageBase || body is SingleTable)
            {
                mouseLocation = ConvertFromClientToReal(new Point(-this.PageScrollPosition.X, -this.PageScrollPosition.Y));
            }

            if (body is SingleTable)
            {
                mouseLocation = mouseLocation + new SizeF(15, 15);
            }

            UIElement element = new UIElement(body, mouseLocation);

            AddDeleteItemCommandBase command = new AddDeleteItemCommandBase(AddDeleteItemCommandType.AddElement);
            command.DocumentPresenter = this.documentPresenter;
            command.Page = this.Page;
            command.Element = element;
            command.Execute();
        }

        /// <summary>
        /// Ignored while a placed element is still being added. Otherwise it prepares a 1x1
        /// placeholder at the origin that the next click positions.
        /// </summary>
        public void AddElementAfterPositionLocation(UIElementBase body)
        {
            if (Mode.AddingNewElement == this.Mode)
            {
                return;
            }
            
            body.UpdateDefaultOptions();

            this._TempTextBlock = new UIElement(body, Point.Empty);
            this._TempTextBlock.Body.Size = new SizeF(1f, 1f);

            // Polygon and freehand bodies need their page before points are collected.
            if (this._TempTextBlock.Body is GraphicsPolygon)
            {
                this._TempTextBlock.Body.Page = this.Page;
            }

            if (this._TempTextBlock.Body is GraphicsFreehandLine)
            {
                this._TempTextBlock.Body.Page = this.Page;
            }
        }

        /// <summary>
        /// Acts like a click at the page origin: the pending element is added at (0,0), the element
        /// there is selected, and its border gets a press and release so it settles as after a real
        /// click. The mode is then returned from AddingNewElement to General.
        /// </summary>
        public void ExecuteAddElementByDefault()
        {
            this.PageView.DeleteTextBoxIfNeeded();
            this.AddElementIfNeeded(Point.Empty);
            this.SetActiveBorder(PointF.Empty);

            if (this.SingleActiveBorder())
            {
                IBorder border = this.GetBorder();
                border.SetCursor(Point.Empty);
                if (border is ActiveBorderBase)
                {
                    (border as ActiveBorderBase).DoActionOnMouseDown(Point.Empty);
                    ChainPosition chainPosition = ChainPosition.None;
                    (border as ActiveBorderBase).DoActionOnMouseUp(this.oldSelection, ref chainPosition, this.CommandsHistory);
                }

                this.PageView.Update();
            }

            this.SetModeAfterPositionLocation();
        }

        //получение активной рамки
        private IBorder GetBorder()
        {
            if (1 == this.activeBorders.Count)
            {
                return this.activeBorders[0];
            }

            if (this._PassiveBorder != null)
            {
                return this._PassiveBorder;
            }

            return null;
        }

        //получение активной рамки
        private ActiveBorderBase GetActiveBorder(int number)
        {
            if (this.isAllBordersNull())
            {
                return null;
            }

            return this.activeBorders[number];
        }

        // возращает временную рамку - также как и GetActiveBorder, только не активную рамку
        private IBorder GetTempBorder()
        {
            if (this._ActiveBorder != null)
            {
                return this._ActiveBorder;
            }

            if (this._TempBorder != null)
            {
                return this._TempBorder;
            }

            return null;
        }

        // inner mode is Cropping
        public void BeginCropImage()
        {
            // Works only for a single BoxBorder on an image. The selection is replaced by a
            // CropBorder carrying the current mode, then Mode becomes Cropping, which also pushes
            // that mode to the new border.
            if (!this.SingleActiveBorder())
            {
                return;
            }

            IBorder border = this.GetBorder();
            if (!(border is BoxBorder))
            {
                return;
            }

            UIElement activeElement = this.GetActiveElement();
            if (activeElement.Body is ImageBase)
            {
                CropBorder cropBorder = new CropBorder(this.documentPresenter, activeElement);
                cropBorder.Mode = this.Mode;
                cropBorder.Page = this.Page; 
                this.JustSetTempBorder((IBorder)cropBorder);
                this.Mode = Mode.Cropping;
            }
        }

        /// <summary>
        /// Turns a single CropBorder back into a BoxBorder on the same element and returns to
        /// General mode; any other selection is left as it is.
        /// </summary>
        public void EndCropImage()
        {
            if (!this.SingleActiveBorder())
            {
                return;
            }

            IBorder border = this.GetBorder();
            if (!(border is CropBorder))
            {
                return;
            }

            UIElement activeElement = (border as CropBorder).Element;
            if (activeElement.Body is ImageBase)
            {
                BoxBorder boxBorder = new BoxBorder(this.documentPresenter, activeElement);
                boxBorder.Mode = this.Mode;
                boxBorder.Page = this.Page;
                this.JustSetTempBorder((IBorder)boxBorder);
                this.Mode = Mode.General;
            }
        }

        /// <summary>
        /// Each call adds a LocationChanged subscription so the text box follows the block;
        /// DeleteActiveTextBlock removes one.
        /// </summary>
        public void CreateActiveTextBlock(UIElement element)
        {
            if (!object.ReferenceEquals(this.ActiveTextBlock, element))
            {
                this.ActiveTextBlock = element;
            }

            ActiveTextBlock.LocationChanged += new EventHandler(ActiveTextBlock_LocationChanged);
        }

        /// <summary>
        /// Does nothing without an active text block. Unless told otherwise, it also releases the
        /// active table, clearing a single-cell selection with (-1,-1) so no cell stays marked.
        /// </summary>
        public void DeleteActiveTextBlock(bool withoutDeletingActiveTable)
        {
            if (this.ActiveTextBlock == null)
            {
                return;
            }

            if (this.activeTable != null && !withoutDeletingActiveTable)
            {
                SingleTable singleTable = this.activeTable.Body as SingleTable;
                if (1 == singleTable.SelectedCount)
                {
                    singleTable.SetSelectedPositions(new Point(-1, -1), new Point(-1, -1));
                }

                this.activeTable = null;
            }
            ActiveTextBlock.LocationChanged -= new EventHandler(ActiveTextBlock_LocationChanged);
            (this.ActiveTextBlock.Body as TextBlockWithCarriage).SetActiveState(false);
            this.ActiveTextBlock = null;
        }

        /// <summary>
        /// When a single table is selected and the point lies inside its border, the click selects
        /// a cell of that table instead of reselecting the table.
        /// </summary>
        public void SetActiveBorder(PointF realLocation)
        {
            UIElement element = this.GetElement(realLocation);
            if (this.SingleActiveBorder())
            {
                IBorder border = this.GetBorder();
                if (border is ActiveBorderBase)
                {
                    ActiveBorderBase activeBorder = border as ActiveBorderBase;
                    if (Placement.NotIn != activeBorder.GetPlacement(Point.Round(realLocation)))
                    {
                        if (border is TableBorder && (border as TableBorder).Element.Body is SingleTable)
                        {
                            JustSetActiveBorderForActiveTable(realLocation, element);
                            return;
                        }
                    }
                }
            }

            // Any open text box is closed before the element under the point is selected; a null
            // element leaves nothing selected.
            this.PageView.DeleteTextBoxIfNeeded();
            this.SetActiveElement(element);
        }

        /// <summary>
        /// Updates the hover border for a pointer position. Over a selected element nothing
        /// changes, because the selection already shows there.
        /// </summary>
        public void SetTempBorder(PointF realLocation)
        {
            if (!this.isAllBordersNull())
            {
                if (!this.IsNotTempElementInActiveBorders(realLocation))
                {
                    if (this.SingleActiveBorder())
                    {
                        return;
                    }

                    // set new activeBorderIndex
                    this.SetActiveBorderIndex(Point.Round(realLocation));
                    // With several selected borders, being inside any of them also counts as being
                    // over the selection.
                    if (this.IsActiveBorderIndexNormal())
                    {
                        return;
                    }
                }
            }
            IBorder oldTempBorder = this.GetTempBorder();
            UIElement oldElement = this.GetTempElementFromBorder(oldTempBorder);
            // Frozen elements are left out here, so they never get a hover border.
            UIElement newElement = this.GetElement(realLocation, false);
            // The hover border is rebuilt only when the element under the pointer has changed,
            // which avoids redrawing on every mouse move.
            if (!object.ReferenceEquals(oldElement, newElement))
            {
                this.ResetTempBorder();
                oldElement = newElement;
                this.JustSetActiveBorder(oldElement, realLocation);
            }
        }

        /// <summary>
        /// Repaints and notifies only if a selection existed.
        /// </summary>
        public void ResetActiveBorder()
        {
            bool update = this.JustResetActiveBorder();
            if (update)
            {
                this.PageView.Update();

                // raise an event
                if (this.ActiveElementChanged != null)
                {
                    this.ActiveElementChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Same as ResetActiveBorder but leaves the repaint to the caller.
        /// </summary>
        public void ResetActiveBorderWithoutUpdate()
        {
            bool update = this.JustResetActiveBorder();
            if (update)
            {
                // raise an event
                if (this.ActiveElementChanged != null)
                {
                    this.ActiveElementChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Invalidates the hover border's area, clears both hover fields, then repaints.
        /// </summary>
        public void ResetTempBorder()
        {
            IBorder tempBorder = this.GetTempBorder();
            if (tempBorder == null)
            {
                return;
            }

            this.PageView.UnScaledInvalidate(tempBorder.GetUnScaledInvalidRectForBorder());

            this.JustSetActiveBorder((IBorder)null);

            this.PageView.Update();
        }

        /// <summary>
        /// Returns false when nothing is selected. Otherwise it leaves Cropping mode, closes any
        /// text box, invalidates the union of all selected borders, empties the list and drops the
        /// passive border. It neither repaints nor raises ActiveElementChanged; its callers do
        /// that.
        /// </summary>
        public bool JustResetActiveBorder()
        {
            if (this.isAllBordersNull())
            {
                return false;
            }

            if (Mode.Cropping == this.mode)
            {
                this.Mode = Mode.General;
            }
            this.PageView.DeleteTextBoxIfNeeded();

            // The union is built so one invalidation covers every border; with three borders the
            // result spans all three rectangles.
            if (this.activeBorders.Count != 0)
            {
                RectangleF temp = this.GetActiveBorder(0).GetUnScaledInvalidRectForBorder();
                for (int i = 1; i < this.activeBorders.Count; i++)
                {
                    temp = RectangleF.Union(temp, this.GetActiveBorder(i).GetUnScaledInvalidRectForBorder());
                }
                this.UnScaledInvalidateView(temp);

                this.activeBorders.Clear();
                this.activeBorderIndex = -1;
            }

            this.JustResetPassiveBorder();

            return true;
        }

        //установить активную рамку
        private void JustSetActiveBorder(IBorder border)
        {
            // Stores a hover border. Active-style borders get the current mode and page and go to
            // _ActiveBorder, passive borders go to _TempBorder, and null clears both fields.
            if (border is ActiveBorderBase)
            {
                MoveResizeActiveBorderBase activeBorder = border as MoveResizeActiveBorderBase;
                activeBorder.Mode = this.Mode;
                activeBorder.Page = this.Page;

                this._ActiveBorder = activeBorder;
            }
            else if (border is PassiveBorder)
            {
                PassiveBorder passiveBorder = border as PassiveBorder;
                passiveBorder.Page = this.Page;

                this._TempBorder = passiveBorder;
            }
            else if (border == null)
            {
                if (this._ActiveBorder != null)
                {
                    this._ActiveBorder = null;
                }

                if (this._TempBorder != null)
                {
                    this._TempBorder = null;
                }
            }
        }

        /// <summary>
        /// Only controls get a passive selection border. Their own highlight is turned off while
        /// the border shows, and JustResetPassiveBorder turns it back on.
        /// </summary>
        private void SetControlActiveBorder(UIElement element)
        {
            if (!UIElementUtilities.IsControl(element))
            {
                return;
            }

            UIElementUtilities.SetAllowHighlight(element, false);

            PassiveBorder passiveBorder = new PassiveBorder(element, this);

            this.JustSetTempBorder(passiveBorder);
        }

        // удаление PassiveBorder!
        private void JustResetPassiveBorder()
        {
            if (this._PassiveBorder == null)
            {
                return;
            }

            RectangleF invalidRect = this._PassiveBorder.GetUnScaledInvalidRectForBorder();
            this.UnScaledInvalidateView(invalidRect);
            
            UIElement element = this._PassiveBorder.Element;
            UIElementUtilities.SetAllowHighlight(element, true);
            this.JustResetPassiveBorder2();
        }

        /// <summary>
        /// True when the point is not over a selected element. Side effect: with several borders,
        /// activeBorderIndex is recomputed for the point.
        /// </summary>
        public bool IsNotTempElementInActiveBorders(PointF realLocation)
        {
            if (this.isAllBordersNull())
            {
                return true;
            }

            // No element at the point counts as not over the selection.
            UIElement element = this.GetElement(realLocation);
            if (element == null)
            {
                return true;
            }

            // there is only one Active Border
            if (this.SingleActiveBorder())
            {
                IBorder border = this.GetBorder();
                UIElement activeElement = this.GetTempElementFromBorder(border);
                if (!object.ReferenceEquals(activeElement, element))
                {
                    return true;
                }

                return false;
            } 
            
            // there are several Active Borders
            if (this.SeveralActiveBorders())
            {
                this.SetActiveBorderIndex(Point.Round(realLocation));
                if (this.IsActiveBorderIndexNormal())
                {
                    // Starts from the number of borders and subtracts one for each border whose
                    // element has a different body; reaching 0 means the element under the pointer
                    // is not selected. For example, with three boxes selected and the pointer over
                    // the second, 3 - 2 = 1, so the result is false.
                    int count = this.SizeActiveBorders();
                    int countCheckElement = count;
                    for (int i = 0; i < count; i++)
                    {
                        ActiveBorderBase activeBorder = this.GetActiveBorder(i);

                        if ((activeBorder is BoxBorder) &&
                            !object.ReferenceEquals((activeBorder as BoxBorder).Element.Body, element.Body))
                        {
                            countCheckElement--;
                        }
                        if ((activeBorder is LineBorder) && 
                            !object.ReferenceEquals((activeBorder as LineBorder).Element.Body, element.Body))
                        {
                            countCheckElement--;
                        }
                        if ((activeBorder is TextBorder) && 
                            !object.ReferenceEquals((activeBorder as TextBorder).Element.Body, element.Body))
                        {
                            countCheckElement--;
                        }
                        if ((activeBorder is TableBorder) && 
                            !object.ReferenceEquals((activeBorder as TableBorder).Element.Body, element.Body))
                        {
                            countCheckElement--;
                        }
                    }

                    if (countCheckElement == 0)
                    {
                        return true;
                    }

                    return false;
                }

                // The pointer lies outside every selected border.
                return true;
            }
            
            return true;
        }

        public UIElement GetElement(PointF realLocation)
        {
            return GetElement(realLocation, true);
        }

        public UIElement GetElement(PointF realLocation, bool returnIfFreezed)
        {
            UIElement element = null;
            // The page answers with an index. -3 gives null; -1 falls back to the background when
            // there is one and it is not Changeless; any other value is an element index.
            int index = this.graphicsPage.GetElement(realLocation, returnIfFreezed, this.isFiller);
            if (-3 == index)
            {
                return element;
            }

            if (-1 == index)
            {
                if ((this.graphicsPage.Background != null) && !(this.graphicsPage.Background.Body as GraphicsImage).Changeless)
                {
                    element = this.graphicsPage.Background;
                }
            }
            else
            {
                element = this.graphicsPage.GetElement(index);
            }

            return element;
        }

        // returns true if element is added
        public bool AddElementIfNeeded(PointF realLocation)
        {
            // In PositionLocation mode a click places the pending element and the method returns
            // true. Polygon and freehand bodies start point collection instead of being added at
            // once.
            if (Mode.PositionLocation == this.Mode)
            {
                if (this._TempTextBlock.Body is GraphicsPolygon || this._TempTextBlock.Body is GraphicsFreehandLine)
                {
                    if (this._TempTextBlock.Body is GraphicsPolygon)
                    {
                        this.BeginAddingPolygon(realLocation);
                    }
                    if (this._TempTextBlock.Body is GraphicsFreehandLine)
                    {
                        this.BeginAddingFreehandLine(realLocation);
                    }
                }
                else
                {
                    // The mode is switched before the add command runs, so handlers reacting to
                    // the add already see AddingNewElement.
                    this.Mode = Mode.AddingNewElement;
                    this._TempTextBlock.Location = realLocation;
                    // A text block is moved up by its height so its bottom edge sits at the click.
                    // For example, a click at (100,200) with height 20 gives location (100,180).
                    if (this._TempTextBlock.Body is TextBlockWithCarriage)
                    {
                        PointF textBlockLocation = this._TempTextBlock.Location;
                        textBlockLocation.Y = textBlockLocation.Y - this._TempTextBlock.Body.Size.Height;
                        this._TempTextBlock.Location = textBlockLocation;
                    }
                    AddDeleteItemCommandBase command = new AddDeleteItemCommandBase(AddDeleteItemCommandType.AddElement);
                    command.DocumentPresenter = this.documentPresenter;
                    command.Page = this.Page;
                    command.Element = this._TempTextBlock;
                    command.Execute();
                    // Clears the view's stored mouse-down point after the add.
                    this.pageView.LeftButtonMouseDownLocation = PointF.Empty;
                }

                return true;
            }

            // Outside placement, an eraser click makes sure the page has an eraser region to draw
            // into.
            if (this.EraserState)
            {
                this.CreateEraserRegionIfNeeded(realLocation);
            }

            return false;
        }

        //установка активной рамки на последний элемент (согласно реальному положению)
        public void MakeActiveFirstElement()
        {
            // Starts from the last element and walks down past frozen ones. It stops at index 0
            // even if that one is frozen, and SetActiveElement then refuses it.
            int i = this.graphicsPage.ElementsCount - 1;

            for (; this.UIElementIsFreezed(this.graphicsPage.GetElement(i)) && 0 < i; i--)
            {
            }

            this.SetActiveIndexElement(i);
        }

        //установка активной рамки на последний элемент (согласно реальному положению)
        public void MakeActiveNextElement()
        {
            // Tab navigation. A selected table moves into its next cell, and a selected passive
            // table cell moves to the next editable cell. Otherwise the selection moves to the
            // element with the next lower index that is not frozen, wrapping to the last element.
            if (!this.SingleActiveBorder())
            {
                return;
            }

            IBorder border = this.GetBorder();
            UIElement activeElement = null;

            if (border is MoveResizeActiveBorderBase)
            {
                activeElement = (border as MoveResizeActiveBorderBase).Element;
                if (activeElement.Body is SingleTable)
                {
                    if (this.SetElementFromTextBlock(activeElement))
                    {
                        return;
                    }
                }
            }

            if (border is PassiveBorder)
            {
                activeElement = (border as PassiveBorder).Element;
                if ((activeElement.Body is TextBlockWithCarriage) &&
                    ((activeElement.Body as TextBlockWithCarriage).IsTableCell))
                {
                    TextBlockWithCarriage textBlock = activeElement.Body as TextBlockWithCarriage;
                    // The index of the element at the cell's location, which is the table that
                    // holds the cell.
                    int index = graphicsPage.GetElement(activeElement.Location);
                    UIElement activeElement2 = this.graphicsPage.GetElement(index);
                    UIElement nextElement = FindNextEditableTextBlock(activeElement2, textBlock);
                    if (nextElement != null)
                    {
                        SetActiveElement(nextElement);
                        return;
                    }
                }
            }

            // search of the index of the previous element
            int count = this.graphicsPage.GetElementNumber(activeElement);
            // GetElementNumber gives -1 when the element is not on the page, so the search then
            // starts from the last element. For example, with element 3 selected, element 2 frozen
            // and element 1 free, element 1 becomes selected.
            int i = count - 1;
            if (-1 == i)
            {
                i = graphicsPage.ElementsCount - 1;
            }
            for (; this.UIElementIsFreezed(this.graphicsPage.GetElement(i)) && 0 < i; i--)
            {
            }

            // When the walk reaches index 0 and that element is frozen, the search wraps to the
            // last element without checking it.
            if (this.UIElementIsFreezed(this.graphicsPage.GetElement(i)) && 0 == i)
            {
                i = graphicsPage.ElementsCount - 1;
            }
            this.SetActiveIndexElement(i);
        }

        public void SetModeAfterPositionLocation()
        {
            // Only after an element has just been placed: back to General and clear the
            // placeholder, so the next click does not place it again.
            if (this.mode == Mode.AddingNewElement)
            {
                this.Mode = Mode.General;
                if (NewElement != null)
                {
                    NewElement = NewElement; //update of the DocumentPresenter.NewElement 
                }
                this._TempTextBlock = null;
            }
        }

        /// <summary>
        /// A left press is routed in order: the rubber band starts (and is all that happens in
        /// snapshot state), then Shift or Control toggles the selection, then a hover border is
        /// promoted, then a selected border gets the press. Anything else clears the selection and
        /// may place a new element.
        /// </summary>
        public void OnMouseDownLeftButton(Point mouseLocation)
        {
            Point realLocation = this.ConvertFromClientToReal(mouseLocation);
            // Only PhotoPilot keeps this point, because its crop control is spanned from press to
            // release.
            if (this.Project == ProjectType.PhotoPilot)
            {
                this.mouseDownPosition = realLocation;
            }

            if (Mode.General == this.Mode || this.selectForSnapshotState)
            {
                this.selectBorder.DoActionOnMouseDown(realLocation);
                if (this.selectForSnapshotState)
                {
                    return;
                }
            }

            // While drawing a polygon, a freehand line or an eraser stroke, selection handling is
            // skipped so the press only adds a point.
            if (!this.stateAddingPolygon && !this.stateAddingFreehandLine && !EraserState)
            {
                if (this.OnMouseDownLButtonWithControlNotAddingNewBorder(realLocation))
                {
                    return;
                }

                if (this.IsMouseInTempBorder(realLocation))
                {
                    this.OnMouseDownLeftButtonHitInTempBorderArea(realLocation, mouseLocation);
                    return;
                }

                if (this.IsMouseInActiveBorders(realLocation))
                {
                    this.OnMouseDownLeftButtonHitInActiveBorderArea(realLocation);
                    return;
                }
            }

            // The press missed the selection, so the selection is cleared before a new element is
            // considered.
            this.ResetActiveBorder();
            this.OnMouseDownLeftButtonAddNewElement(realLocation);
        }

        /// <summary>
        /// A right press first cancels a pending new element, then handles Shift or Control
        /// toggling, then promotes any hover border and builds the matching context menu. During
        /// polygon, freehand or eraser work it ends that work instead.
        /// </summary>
        public void OnMouseDownRightButton(Point mouseLocation)
        {
            Point realLocation = this.ConvertFromClientToReal(mouseLocation);
            if (!this.stateAddingPolygon && !this.stateAddingFreehandLine && !EraserState)
            {
                if (this.UndoChangesMadeInNewElement())
                {
                    return;
                }

                if (this.OnMouseDownLButtonWithControlNotAddingNewBorder(realLocation))
                {
                    return;
                }

                if (this.IsMouseInTempBorder(realLocation))
                {
                    this.RemoveTempBorder();
                }
                // The old menu is dropped so each right press builds a fresh one for what lies
                // under the pointer.
                this.PageView.ContextMenuStrip = null;
                if (this.IsMouseInActiveBorders(realLocation) || this.IfOnActiveBordersArea(realLocation))
                {
                    IBorder border = null;
                    if (this.SingleActiveBorder())
                    {
                        border = this.GetBorder();
                    }

                    // A single move-resize border gets the element menu; several borders, or a
                    // single passive border, get the multi-element menu built from
                    // GetSelectedElements.
                    if (border != null && border is MoveResizeActiveBorderBase)
                    {
                        MoveResizeActiveBorderBase activeBorder = border as MoveResizeActiveBorderBase;
                        UIElement activeElement = activeBorder.Element;
                        this.PageView.CreateUIElementContextMenu(activeElement);
                    }
                    else
                    {
                        List<UIElement> activeElements = this.GetSelectedElements();
                        this.PageView.CreateUIElementsContextMenu(activeElements);
                    }
                    return;
                }

                UIElement element = this.GetElement(realLocation);
                if (element != null)
                {
                    PageView.CreateUIElementContextMenu(element);
                    return;
                }

                PageView.CreatePageContextMenu();
                return;
            }

            // Each leave routine checks its own state, so only the work in progress is finished.
            this.MouseLeaveElement(realLocation);
            this.MouseLeaveFreehandLine(realLocation);
            this.MouseLeaveEraserRegionElement(realLocation);
        }

        /// <summary>
        /// A left drag either extends an eraser stroke, stretches the rubber band while nothing is
        /// selected, moves or resizes the selected borders, or adds points to a polygon or freehand
        /// line.
        /// </summary>
        public void OnMouseMoveLeftButton(Point mouseLocation)
        {
            Point realLocation = this.ConvertFromClientToReal(mouseLocation);
            if (this.EraserState)
            {
                this.MouseMoveLeftButtonEraserRegion(realLocation);
                this.MouseMoveNoneButtonEraserRegion(realLocation);
                return;
            }

            // The rubber band is used only in General mode with no selection, or in snapshot
            // state.
            if ((Mode.General == this.Mode && this.isAllBordersNull()) || this.selectForSnapshotState)
            {
                if (this.selectBorder.IsSelecting && this.PageView != null)
                {
                    this.selectBorder.Page = this.Page;
                    PointF offset = this.selectBorder.GetOffset(realLocation);
                    this.UpdateActiveBorder(this.selectBorder, offset);
                    return;
                }
            }

			if (!this.stateAddingPolygon && !this.stateAddingFreehandLine && this.OnMouseMoveLeftButtonInActiveBorderArea(realLocation))
			{
				// After a move outside placement, a drag that has left the view turns into
				// drag-and-drop of the selection.
				if (Mode.AddingNewElement != this.Mode)
				{
                    this.UpdateOldSelection(mouseLocation);
                    if (this.oldSelection)
                    {
                        List<UIElement> elements = this.GetSelectedElements();
                        this.OnMouseMoveLeftButtonElements(elements, mouseLocation);
                    }
				}
                return;
			}

            this.OnMouseMoveLeftButtonAddNewElement(realLocation);
        }

        /// <summary>
        /// Moves or resizes a border by an offset and repaints only around it. The old rectangle is
        /// taken before the move, the offscreen bitmap is restored over it, the contour is drawn,
        /// and the union of old and new areas is shown.
        /// </summary>
        private void UpdateActiveBorder(ActiveBorderBase border, PointF offset)
        {
            // calculate a personally Invalid Rectangle!!!
            RectangleF oldRect = border.GetUnScaledInvalidRectForBorder();

            border.DoActionOnMouseMove(offset, this.isShiftKeyPressed);
            this.PageView.UpdateOffscreenUnScaledInvalidate(oldRect);

            // draw a personally Invalid Rectangle!!!
            if (border is MoveResizeActiveBorderBase)
            {
                (border as MoveResizeActiveBorderBase).DrawElementContour(this.PageView.OffscreenGraphics);
            }
            else if (border is SelectBorder || border is CropBorder)
            {
                border.Draw(this.PageView.OffscreenGraphics, true);
            }

            RectangleF newRect = border.GetUnScaledInvalidRectForBorder();
            this.PageView.DrawOffscreenUnScaledInvalidate(RectangleF.Union(oldRect, newRect));
        }

        /// <summary>
        /// Commits a border on mouse up. The element's own rectangle is added to both the old and
        /// new areas, because the commit can change the element as well as the border.
        /// </summary>
        private void UpdateActiveBorder(ActiveBorderBase border, ref ChainPosition chainPosition)
        {
            // correct a personally Invalid Rectangle!!!
            RectangleF oldRect = border.GetUnScaledInvalidRectForBorder();
            
            if (border is MoveResizeActiveBorderBase)
            {
                oldRect = RectangleF.Union(oldRect, (border as MoveResizeActiveBorderBase).Element.GetUnScaledInvalidRectForElement());
            }
            else if (border is CropBorder)
            {
                oldRect = RectangleF.Union(oldRect, (border as CropBorder).Element.GetUnScaledInvalidRectForElement());
            }

            // AllowUpdatingCommand is switched off only for the duration of the DoActionOnMouseUp
            // call and restored right after it.
            border.AllowUpdatingCommand = false;
            border.DoActionOnMouseUp(this.oldSelection, ref chainPosition, this.CommandsHistory);
            border.AllowUpdatingCommand = true;

            // draw a personally Invalid Rectangle!!!
            RectangleF newRect = border.GetUnScaledInvalidRectForBorder();

            if (border is MoveResizeActiveBorderBase)
            {
                newRect = RectangleF.Union(newRect, (border as MoveResizeActiveBorderBase).Element.GetUnScaledInvalidRectForElement());
            }
            else if (border is CropBorder)
            {
                newRect = RectangleF.Union(newRect, (border as CropBorder).Element.GetUnScaledInvalidRectForElement());
            }

            this.PageView.UpdateOffscreenUnScaledInvalidate(RectangleF.Union(oldRect, newRect));
            this.PageView.DrawOffscreenUnScaledInvalidate(RectangleF.Union(oldRect, newRect));
        }

        /// <summary>
        /// Hover handling without buttons. It does nothing in snapshot state. Over a selected
        /// border it sets that border's cursor, over another element it shows a hover border, and
        /// elsewhere it restores the default or placement cursor.
        /// </summary>
        public void OnMouseMoveNoneButton(Point mouseLocation)
        {
            if (this.selectForSnapshotState)
            {
                return;
            }

            Point realLocation = this.ConvertFromClientToReal(mouseLocation);
            // The eraser outline is redrawn or cleared on every hover, whatever else happens.
            this.MouseMoveNoneButtonEraserRegion(realLocation);

            if (!this.stateAddingPolygon && !this.stateAddingFreehandLine)
            {
                if (!this.isAllBordersNull())
                {
                    // checking the indexActiveBorder for a new value
                    this.SetActiveBorderIndex(realLocation);
                    if (this.IsActiveBorderIndexNormal())
                    {
                        if (this.ActiveTextBlock != null)
                        {
                            // есть активная рамка => посмотрим какую из них MovingState!
                            ActiveBorderBase activeBorder = this.GetActiveBorder2();
                            Placement placement = activeBorder.GetPlacement(realLocation);
                            // With an open text box, the cursor is left to the text box while the
                            // pointer is in the center of the border and inside the text block.
                            if (placement != Placement.Center
                                || !this.ActiveTextBlock.BorderingRect().Contains(realLocation))
                            {
                                activeBorder.SetCursor(realLocation);
                                this.CheckModeToSetOldCursor();
                            }
                            return;
                        }

                        // есть активная рамка => посмотрим какую из них MovingState!
                        ActiveBorderBase border = this.GetActiveBorder2();
                        border.SetCursor(realLocation);
                        this.CheckModeToSetOldCursor();
                        return;
                    }
                }

                // searching of the temp border
                this.SetTempBorder(realLocation);
                // SetTempBorder may have just created this border, so it is read back afterwards.
                IBorder tempBorder = this.GetTempBorder();
                if (tempBorder != null)
                {
                    tempBorder.SetCursor(realLocation);
                    this.CheckModeToSetOldCursor();
                    return;
                }

                this.SetCursorView(Cursors.Default);
                this.CheckCursorToCorrectMode();

                // inactive mouse hover
                return;
            }
            
            this.OnMouseMoveNoneButtonAddNewElement(realLocation);
        }

        /// <summary>
        /// Returns the selected border under the pointer, or null when activeBorderIndex is -1.
        /// </summary>
        private ActiveBorderBase GetActiveBorder2()
        {
            if (this.IsActiveBorderIndexNormal())
            {
                return this.activeBorders[this.activeBorderIndex];
            }

            return null;
        }
        
        /// <summary>
        /// A left release closes an eraser stroke, finishes a snapshot or rubber-band selection,
        /// commits border moves, or ends a freehand stroke. The order follows the press handler.
        /// </summary>
        public void OnMouseUpLeftButton(Point mouseLocation)
        {
			Point realLocation = this.ConvertFromClientToReal(mouseLocation);
            if (this.EraserState)
            {
                GraphicsEraserRegion eraserRegion = this.graphicsPage.EraserRegion.Body as GraphicsEraserRegion;
                int size = eraserRegion.RectsCount;
                // A stroke ends with the release point and a (-1000,-1000) marker, unless the last
                // part already is that marker.
                if (size != 0)
                {
                    RectangleF tempEraserRegionPart = eraserRegion.EraseRegionRects[size - 1];
                    if (tempEraserRegionPart.Location != new PointF(-1000, -1000))
                    {
                        eraserRegion.AddNewPart(new PointF(realLocation.X, realLocation.Y));
                        eraserRegion.AddNewPart(new PointF(-1000, -1000));
                        this.PageView.UpdateUnScaledOffscreen(this.graphicsPage.EraserRegion.GetUnScaledInvalidRectForElement());
                    }
                }

                if (EraserState)
                {
                    this.graphicsPage.SetSizeForEraserRegion();
                }
                return;
            }

            if ((Mode.General == this.Mode && this.isAllBordersNull()) || this.selectForSnapshotState)
            {
                // end of making snapshot
                if (this.selectBorder.IsSelecting && this.PageView != null)
                {
                    if (this.selectForSnapshotState)
                    {
                        RectangleF rect = this.selectBorder.Rect;
                        // A rectangle with zero width or height produces no snapshot.
                        if (rect.Height == 0 || this.selectBorder.Rect.Width == 0)
                        {
                            return;
                        }

                        RectangleF invalidRect = this.selectBorder.GetUnScaledInvalidRectForBorder();
                        this.PageView.UpdateOffscreenUnScaledInvalidate(invalidRect);

                        // The rectangle is redrawn without its fill, so the fill does not show in
                        // the captured pixels; Fill is turned back on right after.
                        this.selectBorder.Fill = false;
                        this.selectBorder.Draw(this.PageView.OffscreenGraphics, true);
						this.selectBorder.Fill = true;

                        this.PageView.DrawOffscreenUnScaledInvalidate(invalidRect);

                        RectangleF invalidRect2 = this.selectBorder.Rect;
                        // Shrinks the rectangle by 1 on each side so its outline is left out. For
                        // example, (10,10,100,50) becomes (11,11,98,48) before scaling by LogZoom.
                        invalidRect2.Inflate(-1, -1);
                        float logZoom = this.Page.Document.LogZoom;
                        invalidRect2 = UIutility.ScaleRect(invalidRect2, logZoom);
                        Bitmap snapImage = this.CreateSnapshotImage(invalidRect2);
                        if (snapImage == null)
                        {
                            return;
                        }

                        bool ok = MakeSnapshotCommand.Instance().Execute(snapImage);
                        if (ok)
                        {
                            string appName = this.documentPresenter.MainAppPresenter.AboutProgram.AssemblyProduct;
                            MessageBox.Show(Resource.SNAPSHOT_IS_MAKED,
                                appName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        // The bitmap is disposed once the snapshot command has run.
                        snapImage.Dispose();

                        return;
                    }
                    else
                    {
                        // highlighting the elements brought in rectangle
                        this.HighlighteElements();

                        if (Project == ProjectType.PhotoPilot)
                        {
                            if (CropImageCommand.Instance().IsAddCropControl)
                            {
                                this.CreateCropingControl(realLocation);
                            }
                        }
                        
                        // selection of the border!
                        ChainPosition chainPosition = ChainPosition.None;
                        this.UpdateActiveBorder(this.selectBorder, ref chainPosition);
                        return;
                    }
                }
            }

            if (!this.stateAddingPolygon && !this.stateAddingFreehandLine)
            {
                this.OnMouseUpLeftButtonInBorderArea();
            }

            this.OnMouseUpLeftButtonAddNewElement(realLocation);
        }

        /// <summary>
        /// Returns the pointer as a page point; outside the page it falls back to (15,15).
        /// </summary>
        public Point GetMouseLocation()
        {
            Point mouseLocation = this.PageView.GetMouseLocation();
			mouseLocation = this.ConvertFromClientToReal(mouseLocation);
			SizeF size = new SizeF(graphicsPage.PageWidth, graphicsPage.PageHeight);
			RectangleF realPageRect = new RectangleF(PointF.Empty, size);
            if(!realPageRect.Contains(mouseLocation))
			{
				mouseLocation = new Point(15, 15);
			}
            return mouseLocation;
        }

        /// <summary>
        /// Covers the whole page, scaled to the current zoom.
        /// </summary>
        private Bitmap MakeSnapshotImage()
        {
            SizeF pageSize = new SizeF(
                this.graphicsPage.PageWidth, this.graphicsPage.PageHeight);
            RectangleF snapRect = new RectangleF(PointF.Empty, pageSize);
            float logZoom = this.Page.Document.LogZoom;
            snapRect = UIutility.ScaleRect(snapRect, logZoom);
            Bitmap snapBitmap = this.CreateSnapshotImage(snapRect);
            return snapBitmap;
        }

        /// <summary>
        /// When the background is a metafile, the snapshot is rendered at the image's horizontal
        /// resolution. The coefficient is HorizontalResolution / PageResolution; for example, 300 /
        /// 100 = 3 triples the rectangle and the zoom during drawing, and the result is scaled back
        /// to the requested size. Returns null if no bitmap could be created.
        /// </summary>
        private Bitmap CreateSnapshotImage(RectangleF snapRect)
        {
            Bitmap image = null;
            float coefSnapshotResolution = 1f;

            float oldLogZoom = Page.Document.LogZoom;
            if (this.Page.Background != null && (this.Page.Background.Body as GraphicsImage).IsMetafile)
            {
                Image origImage = (this.Page.Background.Body as GraphicsImage).Image;
                coefSnapshotResolution = origImage.HorizontalResolution / this.Page.PageResolution;

                snapRect.X *= coefSnapshotResolution;
                snapRect.Y *= coefSnapshotResolution;
                snapRect.Width *= coefSnapshotResolution;
                snapRect.Height *= coefSnapshotResolution;

                image = UIutility.CreateBitmap((int)snapRect.Width, (int)snapRect.Height);
                image.SetResolution(origImage.HorizontalResolution, origImage.HorizontalResolution);
            }
            else
            {
                image = UIutility.CreateBitmap((int)snapRect.Width, (int)snapRect.Height);
            }
            if (image == null)
            {
                return null;
            }

            // The zoom is changed without raising events, so listeners do not react to this
            // temporary value.
            if (coefSnapshotResolution != 1)
            {
                (this.Page.Document as GraphicsDocument).SetLogZoomWithoutEventRaising(oldLogZoom * coefSnapshotResolution);
            }

            using (Graphics graphics = Graphics.FromImage(image))
            {
                graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
                // Shifts drawing so the snapshot rectangle's corner becomes the bitmap origin.
                graphics.TranslateTransform(-snapRect.X, -snapRect.Y);
                // The layers are drawn back to front, with borders and grid on top, mirroring the
                // screen.
                this.DrawClearPage(graphics, snapRect, checkIntersection, this.graphicsPage.BackColor);
                this.DrawBackground(graphics, snapRect, checkIntersection);
                this.DrawEraserRegion(graphics, snapRect, checkIntersection);
                this.DrawPageContent(graphics, snapRect, checkIntersection);
                this.DrawDemoText(graphics, snapRect, checkIntersection);
                this.DrawActiveBorders(graphics, snapRect, checkIntersection);
                this.DrawTempBorder(graphics, snapRect, checkIntersection);
                this.DrawGrid(graphics, snapRect, checkIntersection);
            }

            if (coefSnapshotResolution != 1)
            {
                (this.Page.Document as GraphicsDocument).SetLogZoomWithoutEventRaising(oldLogZoom);
            }

            if (coefSnapshotResolution != 1)
            {
                snapRect.X /= coefSnapshotResolution;
                snapRect.Y /= coefSnapshotResolution;
                snapRect.Width /= coefSnapshotResolution;
                snapRect.Height /= coefSnapshotResolution;
    
                // The high-resolution bitmap is resampled to the original size and disposed, so
                // only the smaller image survives.
                Bitmap imageNew = new Bitmap(image, (int)snapRect.Width, (int)snapRect.Height);
                Bitmap temp = image;
                image = imageNew;
                temp.Dispose();
            }

            return image;
        }

        public void OnMouseUpRightButton(Point mouseLocation)
        {
			// Clears the context menu that the right press may have set.
			this.ConvertFromClientToReal(mouseLocation);
			this.PageView.ContextMenuStrip = null;
        }

        /// <summary>
        /// True for a single TextBorder, or a single passive border on a text block; false for
        /// other selections and for none.
        /// </summary>
        public bool IsMouseClickedLeftButtonOnTextBlockArea()
        {
            if (!SingleActiveBorder())
            {
                return false;
            }

            IBorder border = this.GetBorder();
            if (border is ActiveBorderBase && !(border is TextBorder))
            {
                return false;
            }

            if (border is PassiveBorder)
            {
                PassiveBorder passiveBorder = border as PassiveBorder;
                if (!(passiveBorder.Element.Body is TextBlockWithCarriage))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A left click on a single selected element acts on it: check boxes and radio buttons
        /// toggle, braces and size arrows rotate, and polygons and freehand lines switch to point
        /// editing.
        /// </summary>
        public void OnMouseClickLeftButton(Point mouseLocation)
        {
            if (!SingleActiveBorder())
            {
                return;
            }

            IBorder border = this.GetBorder();
            
            UIElement element = null;
            if (border is PassiveBorder)
            {
                PassiveBorder passiveBorder = border as PassiveBorder;
                element = passiveBorder.Element;
            }
            if (border is BoxBorder)
            {
                BoxBorder boxBorder = border as BoxBorder;
                element = boxBorder.Element;
            }

            if (element != null)
            {
                if (element.Body is GraphicsCheckBox)
                {
                    ChangeCheckBoxCheckedStateCommand command = new ChangeCheckBoxCheckedStateCommand();
                    command.DocumentPresenter = this.documentPresenter;
                    command.CheckBox = element;
                    command.Execute();
                }
                if (element.Body is GraphicsRadioButton)
                {
                    ChangeRadioButtonCheckedStateCommand command = new ChangeRadioButtonCheckedStateCommand();
                    command.DocumentPresenter = this.documentPresenter;
                    command.RadioButton = element;
                    command.Execute();
                }
                if (element.Body is GraphicsBrace)
                {
                    ChangeRotationBraceCommand command = new ChangeRotationBraceCommand();
                    command.DocumentPresenter = this.documentPresenter;
                    command.Brace = element;
                    command.Execute();
                }
                if (element.Body is GraphicsSizeArrow)
                {
                    ChangeRotationSizeArrowCommand command = new ChangeRotationSizeArrowCommand();
                    command.DocumentPresenter = this.documentPresenter;
                    command.SArrow = element;
                    command.Execute();
                }
                if (element.Body is GraphicsPolygon)
                {
                    AddPolygonChanges(element);
                }
                if (element.Body is GraphicsFreehandLine)
                {
                    AddFreehandLineChanges(element);
                }
            }
        }

        /// <summary>
        /// Wraps the existing polygon body in a fresh placeholder at the origin and records its
        /// prior state. Both flags are set so BeginAddingPolygon does not add it again. The mode
        /// becomes PositionLocation, so further clicks add points.
        /// </summary>
        private void AddPolygonChanges(UIElement element)
        {
            this._TempTextBlock = new UIElement(element.Body, PointF.Empty);
			this.stateAddingPolygon = true;
            this.isAddingPolygonBegin = true;
            Command command = new PolygonChangeCommand(this._TempTextBlock);
            command.DocumentPresenter = this.documentPresenter;
            command.Execute();
            (this._TempTextBlock.Body as GraphicsPolygon).IsNoMove = false;
            this.Mode = Mode.PositionLocation;
            
            this.PageView.SetCursor(Cursors.Cross);
            this.ResetActiveBorder();
            this.PageView.UnScaledInvalidate(this._TempTextBlock.GetUnScaledInvalidRectForElement());
            this.PageView.Update();
        }

        /// <summary>
        /// Freehand counterpart of AddPolygonChanges: records the line's state and resumes stroke
        /// collection on the same body.
        /// </summary>
        private void AddFreehandLineChanges(UIElement element)
        {
            this._TempTextBlock = new UIElement(element.Body, PointF.Empty);
            this.stateAddingFreehandLine = true;
            this.isAddingFreehandLineBegin = true;
            Command command = new FreehandLineChangeCommand(this._TempTextBlock);
            command.DocumentPresenter = this.documentPresenter;
            command.Execute();
            (this._TempTextBlock.Body as GraphicsFreehandLine).IsNoMove = false;
            this.Mode = Mode.PositionLocation;

            this.PageView.SetCursor(Cursors.Cross);
            this.ResetActiveBorder();
            this.PageView.UnScaledInvalidate(this._TempTextBlock.GetUnScaledInvalidRectForElement());
            this.PageView.Update();
        }

        /// <summary>
        /// Records the eraser region's state before a new stroke is added, without updating the
        /// view through the command; the method repaints by itself.
        /// </summary>
        private void AddEraserRegionChanges()
        {
            if (this.graphicsPage.EraserRegion == null)
            {
                return;
            }

            Command command = new EraserRegionChangeCommand(this.graphicsPage.EraserRegion);
            command.AllowUpdating = false;
            command.DocumentPresenter = this.documentPresenter;
            command.Execute();
            (this.graphicsPage.EraserRegion.Body as GraphicsEraserRegion).IsNoMove = false;

            this.ResetActiveBorder();
            this.PageView.UnScaledInvalidate(this.graphicsPage.EraserRegion.GetUnScaledInvalidRectForElement());
            this.PageView.Update();
        }

        /// <summary>
        /// Leaving the view ends polygon and freehand work; eraser strokes are not ended here.
        /// </summary>
        public void OnMouseLeave()
        {
            this.MouseLeaveElement(Point.Empty);

            // reset the oldMousePosition
            this.MouseLeaveFreehandLine(Point.Empty);
        }
        public void OnParentChanged()
        {
            ResetActiveBorder();
        }

        /// <summary>
        /// Only records key state; actions happen on key up or in other handlers.
        /// </summary>
        public void OnKeyDown(KeyEventArgs e)
        {
            if (Keys.ShiftKey == e.KeyCode)
            {
                this.isShiftKeyPressed = true;
            }
            if (Keys.ControlKey == e.KeyCode)
            {
                this.isControlKeyPressed = true;
            }
            if (Keys.Escape == e.KeyCode)
            {
                this.isEscapeKeyPressed = true;
            }
        }

        // return true if process is not necessary to continue
        public bool OnBeforeKeyPressText()
        {
            if (this.isFiller)
            {
                return false;
            }

            if (this.isControlKeyPressed)
            {
                return false;
            }

            if (this.isEscapeKeyPressed)
            {
                return false;
            }

            return true;
        }

        // return true if process is not necessary to continue
        public bool OnKeyPressText()
        {
            if (this.isAllBordersNull())
            {
                return true;
            }

            IBorder border = null;
            if (this.SingleActiveBorder())
            {
                border = this.GetBorder();
            }
            if (border != null && !(border is TextBorder))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Shift is dropped after typed text so a later click does not extend the selection.
        /// </summary>
        public void OnAfterKeyPressText()
        {
            this.isShiftKeyPressed = false;
        }

        public void OnKeyUp(KeyEventArgs e)
        {
            if (Keys.ShiftKey == e.KeyCode)
            {
                this.isShiftKeyPressed = false;
            }
            if (Keys.ControlKey == e.KeyCode)
            {
                this.isControlKeyPressed = false;
            }
            if (Keys.Escape == e.KeyCode)
            {
                this.isEscapeKeyPressed = false;
            }

            // Escape acts on release, after its flag is cleared.
            if (Keys.Escape == e.KeyCode)
            {
                this.OnEscapeKeyDown();
            }
        }

        // process commands like Ctrl + A, Ctrl + C, etc using ContextMenu
        public bool IsNeedProcessCmdKey(Keys keyData)
        {
            if (graphicsPage.ElementsCount == 0)
            {
                return false;
            }

            if (keyData == Keys.Return)
            {
                if (!SingleActiveBorder())
                {
                    return false;
                }

                UIElement element2 = GetActiveElement();
                if (!(element2.Body is GraphicsCheckBox) && !(element2.Body is GraphicsRadioButton))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// With nothing selected, Tab picks the first free element from the end. A single selection
        /// moves on, except in Cropping mode. A multiple selection is dropped and restarted.
        /// </summary>
        public void ProcessTabKey()
        {
            if (this.isAllBordersNull())
            {
                this.MakeActiveFirstElement();
            }
            else if (this.SingleActiveBorder())
            {
                if (this.mode != Mode.Cropping)
                {
                    this.MakeActiveNextElement();
                }
            }
            else
            {
                this.ResetActiveBorder();
                this.MakeActiveFirstElement();
            }
        }

        /// <summary>
        /// Enter toggles only a single selected check box or radio button.
        /// </summary>
        public void ProcessEnterKey()
        {
            if (this.SingleActiveBorder())
            {
                UIElement activeElement = this.GetActiveElement();
                if (!(activeElement.Body is GraphicsCheckBox) && !(activeElement.Body is GraphicsRadioButton))
                {
                    return;
                }

                if (activeElement.Body is GraphicsCheckBox)
                {
                    ChangeCheckBoxCheckedStateCommand command = new ChangeCheckBoxCheckedStateCommand();
                    command.DocumentPresenter = this.documentPresenter;
                    command.CheckBox = activeElement;
                    command.Execute();
                }
                if (activeElement.Body is GraphicsRadioButton)
                {
                    ChangeRadioButtonCheckedStateCommand command = new ChangeRadioButtonCheckedStateCommand();
                    command.DocumentPresenter = this.documentPresenter;
                    command.RadioButton = activeElement;
                    command.Execute();
                }
            }
        }
        #endregion

        #region public methods for textbox
        /// <summary>
        /// A press inside the text box can still promote a hover border or start a table border
        /// action such as resizing.
        /// </summary>
        public void OnTextBox_MouseDownLeftButton(Point mouseLocation)
        {
            Point realLocation = this.ConvertFromClientToReal(mouseLocation);
            
            if (this.IsMouseInTempBorder(realLocation))
            {
                this.OnMouseDownLeftButtonHitInTempBorderArea(realLocation, mouseLocation);
                return;
            }
            if (this.IsMouseInActiveBorders(realLocation) && this.SingleActiveBorder())
            {
                IBorder border = this.GetBorder();
                if (border is TableBorder)
                {
                    TableBorder tableBorder = border as TableBorder;
                    if (tableBorder.IsBorderAction())
                    {
                        Point mouseLocation2 = realLocation;
                        this.OnMouseDownLeftButtonInBorderArea(tableBorder, mouseLocation2);
                        this.PageView.AfterMouseDownOnTextBlock();

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// The table's menu is preferred over the cell's when a table is being edited.
        /// </summary>
        public void OnTextBox_MouseDownRightButton(Point mouseLocation)
        {
            if (this.ActiveTextBlock == null)
            {
                return;
            }

            TextBlockWithCarriage textBlock = this.ActiveTextBlock.Body as TextBlockWithCarriage;

            UIElement activeElement = null;
            if (activeTable != null)
            {
                activeElement = activeTable;
            }
            else if (this.ActiveTextBlock != null)
            {
                activeElement = ActiveTextBlock;
            }

            this.PageView.CreateUIElementContextMenu(activeElement);
        }

        /// <summary>
        /// A drag in the text box either drives a table border action or, once it leaves the text
        /// box rectangle, extends the cell range from the anchor.
        /// </summary>
        public void OnTextBox_MouseMoveLeftButton(Point mouseLocation, RectangleF rect)
        {
            Point realLocation = this.ConvertFromClientToReal(mouseLocation);
            if (this.IsMouseInActiveBorders(realLocation) && this.SingleActiveBorder())
            {
                IBorder border = this.GetBorder();
                if (border is TableBorder)
                {
                    TableBorder tableBorder = border as TableBorder;
                    if (tableBorder.IsBorderAction())
                    {
                        PointF offset = tableBorder.GetOffset(realLocation);
                        this.UpdateActiveBorder(tableBorder, offset);
                        return;
                    }
                }
            }
            
            if (this.activeTable == null)
            {
                return;
            }
            // Small moves inside the text box are ignored until the pointer first leaves its
            // rectangle.
            if (!this.alreadyMovedMouse)
            {
                if (rect.Contains(mouseLocation))
                {
                    return;
                }
                this.alreadyMovedMouse = true;
            }

            this.JustChangeSelectedPositions(realLocation);
        }

        public void OnTextBox_MouseMoveNoneButton(Point mouseLocation)
        {
            this.OnMouseMoveNoneButton(mouseLocation);
        }

        /// <summary>
        /// Without clipping, the whole visible client area is filled; with clipping, only clipRect.
        /// </summary>
        public void DrawClearPage(Graphics graphics, RectangleF clipRect, bool checkIntersection, Color backColor)
        {
            RectangleF invalidRect = RectangleF.Empty;
            if (!checkIntersection)
            {
                invalidRect = new RectangleF(PointF.Empty, (SizeF)this.PageView.GetVisibleClientSize());
            }
            else
            {
                invalidRect = clipRect;
            }
            graphics.FillRectangle(new SolidBrush(backColor), invalidRect);
        }
        
        /// <summary>
        /// Draws nothing in print state. Otherwise it draws a non-metafile background, then the
        /// eraser region, then the elements from the last index down, so element 0 ends up on top.
        /// </summary>
        public void DrawPageContent(Graphics graphics, RectangleF clipRect, bool checkIntersection)
        {
            if (this.documentPresenter.Document.DocState == DocState.Print)
            {
                return;
            }

            if (this.graphicsPage.Background != null && !(this.graphicsPage.Background.Body as GraphicsImage).IsMetafile)
            {
                if (checkIntersection)
                {
                    this.graphicsPage.Background.Draw(graphics, clipRect);
                }
                else
                {
                    this.graphicsPage.Background.Draw(graphics);
                }
            }

            if (this.graphicsPage.EraserRegion != null)
            {
                if (checkIntersection)
                {
                    this.graphicsPage.EraserRegion.Draw(graphics, clipRect);
                }
                else
                {
                    this.graphicsPage.EraserRegion.Draw(graphics);
                }
            }

            for (int i = this.graphicsPage.ElementsCount - 1; i >= 0; i--)
            {
                if (checkIntersection)
                {
                    this.graphicsPage.GetElement(i).Draw(graphics, clipRect);
                }
                else
                {
                    this.graphicsPage.GetElement(i).Draw(graphics);
                }
            }
        }

        /// <summary>
        /// Only a metafile background is drawn here; raster backgrounds are drawn in
        /// DrawPageContent.
        /// </summary>
        public void DrawBackground(Graphics graphics, RectangleF clipRect, bool checkIntersection)
        {
            if (this.documentPresenter.Document.DocState == DocState.Print)
            {
                return;
            }

            if (this.graphicsPage.Background != null && (this.graphicsPage.Background.Body as GraphicsImage).IsMetafile)
            {
                if (checkIntersection)
                {
                    this.graphicsPage.Background.Draw(graphics, clipRect);
                }
                else
                {
                    this.graphicsPage.Background.Draw(graphics);
                }
            }
        }

        public void DrawEraserRegion(Graphics graphics, RectangleF clipRect, bool checkIntersection)
        {
            if (this.graphicsPage.EraserRegion != null)
            {
                if (checkIntersection)
                {
                    this.graphicsPage.EraserRegion.Draw(graphics, clipRect);
                }
                else
                {
                    this.graphicsPage.EraserRegion.Draw(graphics);
                }
            }
        }

        public void DrawDemoText(Graphics graphics, RectangleF clipRect, bool checkIntersection)
        {
            GraphicsDocument graphicsDoc = this.Page.Document as GraphicsDocument;
            if (graphicsDoc != null && graphicsDoc.DrawDemoText)
            {
                GraphicsDemo.DrawRegLine(graphics, this.Page);
            }
        }

        /// <summary>
        /// A single selection is drawn through GetBorder, so a passive border is included; several
        /// selections draw every active border.
        /// </summary>
        public void DrawActiveBorders(Graphics graphics, RectangleF clipRect, bool checkIntersection)
        {
            if (this.isAllBordersNull())
            {
                return;
            }

            if (this.SingleActiveBorder())
            {
                IBorder border = this.GetBorder();
                if (checkIntersection)
                {
                    border.Draw(graphics, false, clipRect);
                }
                else
                {
                    border.Draw(graphics, false);
                }
            }
            if (SeveralActiveBorders())
            {
                int count = SizeActiveBorders();
                for (int i = 0; i < count; i++)
                {
                    ActiveBorderBase border = this.GetActiveBorder(i);
                    if (checkIntersection)
                    {
                        border.Draw(graphics, false, clipRect);
                    }
                    else
                    {
                        border.Draw(graphics, false);
                    }
                }
            }
        }

        public void DrawTempBorder(Graphics graphics, RectangleF clipRect, bool checkIntersection)
        {
            IBorder tempBorder = this.GetTempBorder();

            // Draw
            if (tempBorder != null)
            {
                if (checkIntersection)
                {
                    tempBorder.Draw(graphics, false, clipRect);
                }
                else
                {
                    tempBorder.Draw(graphics, false);
                }
            }
        }

        /// <summary>
        /// The grid needs the client rectangle to know which lines are visible, with or without
        /// clipping.
        /// </summary>
        public void DrawGrid(Graphics graphics, RectangleF clipRect, bool checkIntersection)
        {
            GraphicsDocument graphicsDoc = this.Page.Document as GraphicsDocument;
            if (graphicsDoc != null)
            {
                if (!checkIntersection)
                {
                    graphicsDoc.Grid.Draw(graphics, this.PageView.ClientRectangle);
                }
                else
                {
                    graphicsDoc.Grid.Draw(graphics, this.PageView.ClientRectangle, clipRect);
                }
            }
        }

        /// <summary>
        /// A point outside the client area falls back to page point (30,30). The new block gets its
        /// default size before it is added.
        /// </summary>
        public void AddDefaultTextBlock(Point mouseLocation)
        {
            PointF realLocation = PointF.Empty;
            if (!this.PageView.ClientRectangle.Contains(mouseLocation))
            {
                realLocation = new PointF(30, 30);
            }
            else
            {
                realLocation = ConvertFromClientToReal(mouseLocation);
            }
            this.ResetActiveBorder();

            TextBlockWithCarriage textBlock = new TextBlockWithCarriage();
            UIElement element = new UIElement(textBlock, realLocation);
            element.Body.Size = element.Body.GetDefaultSize();

            AddDeleteItemCommandBase command = new
                AddDeleteItemCommandBase(AddDeleteItemCommandType.AddElement);
            command.DocumentPresenter = this.documentPresenter;
            command.Page = this.Page;
            command.Element = element;
            command.Execute();
        }

        /// <summary>
        /// Commits a table border action, or ends a cell range drag: the text box closes, the final
        /// range is set, and the anchor and drag flag are reset.
        /// </summary>
        public void OnTextBox_MouseUpLeftButton(Point mouseLocation)
        {
            Point realLocation = this.ConvertFromClientToReal(mouseLocation);
            if (this.IsMouseInActiveBorders(realLocation) && this.SingleActiveBorder())
            {
                IBorder border = this.GetBorder();
                if (border is TableBorder)
                {
                    TableBorder tableBorder = border as TableBorder;
                    if (tableBorder.IsBorderAction())
                    {
                        ChainPosition chainPosition = ChainPosition.None;
                        tableBorder.DoActionOnMouseUp(this.oldSelection, ref chainPosition, this.CommandsHistory);
                        this.oldSelection = false;
                        this.PageView.AfterMouseUpOnTextBlock();
                        return;
                    }
                }
            }
            
            // A release without a range drag leaves the selection untouched.
            if (!alreadyMovedMouse)
            {
                return;
            }
            this.PageView.DeleteTextBoxIfNeeded();
            this.JustChangeSelectedPositions(realLocation);
            this.RefreshView();
            this.clickPosition = new Point(-1,-1);
            this.alreadyMovedMouse = false;
        }

        /// <summary>
        /// The dropped element is placed at the drop point in page units and added through the add
        /// command.
        /// </summary>
        public void OnDragDropElement(UIElement element, Point dropPoint)
        {
            Point realLocation = this.ConvertFromClientToReal(dropPoint);
            element.Location = realLocation;

            AddDeleteItemCommandBase command = new AddDeleteItemCommandBase(
                AddDeleteItemCommandType.AddElement);
            command.DocumentPresenter = this.documentPresenter;
            command.Page = this.graphicsPage;
            command.Element = element;
            command.Execute();
        }

        /// <summary>
        /// After SetNewOffsetLocation, each element is shifted by the drop point, so the group
        /// keeps its layout; all are added through one command.
        /// </summary>
        public void OnDragDropElements(List<UIElement> elements, Point dropPoint)
        {
            UIElementUtilities.SetNewOffsetLocation(elements);
            Point realLocation = this.ConvertFromClientToReal(dropPoint);
            for (int i = elements.Count - 1; i >= 0; i--)
            {
                elements[i].Location += new SizeF(realLocation);
            }

			AddDeleteItemsCommandBase command = new AddDeleteItemsCommandBase(
				AddDeleteItemCommandType.AddElement);
			command.DocumentPresenter = this.documentPresenter;
			command.Page = this.graphicsPage;
			command.Elements = elements;
			command.Execute();
        }

        /// <summary>
        /// Gives the page size in client pixels. Landscape swaps width and height, and one pixel is
        /// added. For example, 600x800 landscape at zoom 1.5 gives 1201x901.
        /// </summary>
        public Size GetPageSize()
        {
            float logZoom = this.documentPresenter.Document.LogZoom;
            int width;
            int height;
            if (this.graphicsPage.Landscape)
            {
                width = this.graphicsPage.PageHeight;
                height = this.graphicsPage.PageWidth;
            }
            else
            {
                width = this.graphicsPage.PageWidth;
                height = this.graphicsPage.PageHeight;
            }
            Size size = new Size((int)(width * logZoom), (int)(height * logZoom));
            size = size + new Size(1, 1);
            return size;
        }
        #endregion

        #region protected methods
        /// <summary>
        /// A table selection first selects the cell under the press. A single active border then
        /// gets the press directly. With several borders, the border under the pointer uses the
        /// real point, and each other border gets its own handle point for the same placement, so
        /// all resize together.
        /// </summary>
        protected void OnMouseDownLeftButtonHitInActiveBorderArea(Point realLocation)
        {
            if (this.SingleActiveBorder())
            {
                IBorder border = this.GetBorder();
                if (border is TableBorder && (border as TableBorder).Element.Body is SingleTable)
                {
                    UIElement element = this.GetElement(realLocation);
                    JustSetActiveBorderForActiveTable(realLocation, element);
                }
            }
            
            this.PageView.AfterMouseDownOnTextBlock();

            //если выделен 1 элемент
            if (this.SingleActiveBorder())
            {
                IBorder border = this.GetBorder();
                if (border is ActiveBorderBase)
                {
                    ActiveBorderBase activeBorder = border as ActiveBorderBase;
                    Point mouseLocation = realLocation;
                    this.OnMouseDownLeftButtonInBorderArea(activeBorder, mouseLocation);
                    return;
                }
            }

            //если выделено несколько 
            if (SeveralActiveBorders())
            {
                ActiveBorderBase border = this.GetActiveBorder2();
                Placement placement = border.GetPlacement(realLocation);
                int count = SizeActiveBorders();
                for (int i = 0; i < count; i++)
                {
                    ActiveBorderBase activeBorder = this.GetActiveBorder(i);
                    if (i != this.activeBorderIndex)
                    {
                        Point mouseLocation = activeBorder.GetPoint(placement);
                        this.OnMouseDownLeftButtonInBorderArea(activeBorder, mouseLocation, placement);
                    }
                    else
                    {
                        Point mouseLocation = realLocation;
                        this.OnMouseDownLeftButtonInBorderArea(activeBorder, mouseLocation);
                    }
                }
            }
        }

        /// <summary>
        /// In PhotoPilot, a hover border is promoted only while no crop control is being added. A
        /// text border then receives the press in its center as a click on the view, and other
        /// active borders get it as a border press.
        /// </summary>
        protected void OnMouseDownLeftButtonHitInTempBorderArea(Point realLocation, Point mouseLocation)
        {
            if (this.Project == ProjectType.PhotoPilot)
            {
                if (!CropImageCommand.Instance().IsAddCropControl)
                {
                    this.RemoveTempBorder();
                }
            }
            else
            {
                this.RemoveTempBorder();
            }

            IBorder border = null;
            if (this.SingleActiveBorder())
            {
                border = this.GetBorder();
            }

            if (border is ActiveBorderBase)
            {
                ActiveBorderBase activeBorder = border as ActiveBorderBase;

                if ((activeBorder is TextBorder) && (activeBorder as TextBorder).GetPlacement(realLocation) == Placement.Center)
                {
                    MouseEventArgs mouseArgs = new MouseEventArgs(MouseButtons.Left, 1, mouseLocation.X, mouseLocation.Y, 0);
                    this.pageView.RaiseOnMouseClick(mouseArgs);
                }
                else
                {
                    this.OnMouseDownLeftButtonInBorderArea(activeBorder, realLocation);
                }
            }
            if (border is PassiveBorder)
            {
                (border as PassiveBorder).Update();
            }
        }

        /// <summary>
        /// The border sets the cursor for the point. If the cursor stays Default, the point holds
        /// no action, so the view's cursor is restored and nothing starts.
        /// </summary>
        protected void OnMouseDownLeftButtonInBorderArea(ActiveBorderBase activeBorder, Point location)
        {
            // call in setting of active state
            activeBorder.SetCursor(location);

            if (Cursors.Default == this.PageView.GetCursor())
            {
                this.PageView.SetCursor(this.PageView.Cursor);
                return;
            }
            activeBorder.DoActionOnMouseDown(location);
        }

        /// <summary>
        /// Used for the non-pointer borders of a group: their placement is forced to match the
        /// border under the pointer.
        /// </summary>
        protected void OnMouseDownLeftButtonInBorderArea(ActiveBorderBase activeBorder, Point location, Placement placement)
        {
            activeBorder.SetPlacement(placement);
            activeBorder.DoActionOnMouseDown(location);
        }

        /// <summary>
        /// Prepares and places any pending element. In normal state, a press on the single selected
        /// border starts its action. While drawing, it adds a polygon point, a freehand point or an
        /// eraser part.
        /// </summary>
        protected void OnMouseDownLeftButtonAddNewElement(Point realLocation)
        {
            this.AddNewElementAfterPositionLocation();
            this.AddElementIfNeeded(realLocation);
            if (!this.stateAddingPolygon && !this.stateAddingFreehandLine && !EraserState)
            {
                if (this.SingleActiveBorder())
                {
                    IBorder border = this.GetBorder();
                    if (border is ActiveBorderBase)
                    {
                        ActiveBorderBase activeBorder = border as ActiveBorderBase;
                        if (Placement.NotIn != activeBorder.GetPlacement(realLocation))
                        {
                            this.OnMouseDownLeftButtonInBorderArea(activeBorder, realLocation);
                        }
                    }
                }

                return;
            }

            if (this.stateAddingPolygon)
            {
                GraphicsPolygon polygon = this._TempTextBlock.Body as GraphicsPolygon;
                // Only the area of the previous last point is repainted; if that rectangle is
                // empty, nothing is repainted.
                RectangleF oldPointRect = polygon.GetUnScaledOneLastPointRect();
                polygon.PolygonPoints.Add(new PointF(realLocation.X, realLocation.Y));
                if (!oldPointRect.IsEmpty)
                {
                    this.PageView.UnScaledInvalidate(oldPointRect);
                    this.PageView.Update();
                }
                return;
            }
            if (this.stateAddingFreehandLine)
            {
                GraphicsFreehandLine freehandLine = this._TempTextBlock.Body as GraphicsFreehandLine;
                freehandLine.FreehandLinePoints.Add(new PointF(realLocation.X, realLocation.Y));
                PageView.DrawNewElement(this._TempTextBlock, stateAddingPolygon, stateAddingFreehandLine);
                return;
            }

            if (this.EraserState)
            {
                this.AddEraserRegionChanges();
                GraphicsEraserRegion eraserRegion = this.graphicsPage.EraserRegion.Body as GraphicsEraserRegion;
                eraserRegion.AddNewPart(new PointF(realLocation.X, realLocation.Y));

                this.PageView.UpdateUnScaledOffscreen(this.graphicsPage.EraserRegion.GetUnScaledInvalidRectForElement());
            }
        }

        /// <summary>
        /// Returns false unless the pointer is over a selected border. The offset is computed from
        /// the border under the pointer and applied to every selected border.
        /// </summary>
        protected bool OnMouseMoveLeftButtonInActiveBorderArea(Point realLocation)
        {
            if (this.isAllBordersNull())
            {
                return false;
            }

            if (!this.IsActiveBorderIndexNormal())
            {
                return false;
            }

            if (this.PageView != null)
            {
                ActiveBorderBase border = this.GetActiveBorder2();
                PointF offset = border.GetOffset(realLocation);

                int borderCount = this.SizeActiveBorders();
                for (int i = 0; i < borderCount; i++)
                {
                    ActiveBorderBase activeBorder = this.GetActiveBorder(i);
					this.UpdateActiveBorder(activeBorder, offset);
                }
            }

            return true;
        }

        /// <summary>
        /// A left drag adds freehand points but only moves the rubber edge of a polygon.
        /// </summary>
        protected void OnMouseMoveLeftButtonAddNewElement(Point realLocation)
        {
            if (this.stateAddingPolygon)
            {
                MouseMoveNewPolygon(realLocation);
            }
            else if (this.stateAddingFreehandLine)
            {
                MouseMoveLeftButtonNewFreehandLine(realLocation);
            }
        }

        protected void OnMouseMoveNoneButtonAddNewElement(Point realLocation)
        {
            if (this.stateAddingPolygon)
            {
                MouseMoveNewPolygon(realLocation);
            }
        }

        /// <summary>
        /// Moves the polygon's rubber edge to the pointer: the area of the old edge is restored
        /// from the offscreen bitmap, then the element is redrawn.
        /// </summary>
        private void MouseMoveNewPolygon(Point realLocation)
        {
            GraphicsPolygon polygon = this._TempTextBlock.Body as GraphicsPolygon;
            
            RectangleF invalidRect = polygon.GetUnScaledOneLastPointRect();
            // поставить координаты мыши
            polygon.MouseLocation = new PointF(realLocation.X, realLocation.Y);
            this.PageView.UpdateOffscreenUnScaledInvalidate(invalidRect);
            this.PageView.DrawOffscreenUnScaledInvalidate(invalidRect);

            this.PageView.DrawNewElement(this._TempTextBlock, stateAddingPolygon, stateAddingFreehandLine);
        }

        /// <summary>
        /// Every drag position becomes a point of the current stroke.
        /// </summary>
        private void MouseMoveLeftButtonNewFreehandLine(Point realLocation)
        {
            GraphicsFreehandLine freehandLine = this._TempTextBlock.Body as GraphicsFreehandLine;

            freehandLine.FreehandLinePoints.Add(new PointF(realLocation.X, realLocation.Y));

            this.PageView.DrawNewElement(this._TempTextBlock, stateAddingPolygon, stateAddingFreehandLine);
        }

        /// <summary>
        /// Adds the pointer as a new eraser part and updates the offscreen bitmap over the region.
        /// </summary>
        private void MouseMoveLeftButtonEraserRegion(Point realLocation)
        {
            GraphicsEraserRegion eraserRegion = this.graphicsPage.EraserRegion.Body as GraphicsEraserRegion;

            eraserRegion.AddNewPart(new PointF(realLocation.X, realLocation.Y));

            this.PageView.UpdateUnScaledOffscreen(this.graphicsPage.EraserRegion.GetUnScaledInvalidRectForElement());
        }

        /// <summary>
        /// In eraser state, the outline is drawn straight on the control at the scaled rectangle,
        /// and the previous outline is wiped from the offscreen copy first. Outside eraser state,
        /// only the wipe happens.
        /// </summary>
        private void MouseMoveNoneButtonEraserRegion(Point realLocation)
        {
            if (EraserState)  // inactive mouse hover
            {
                if (!this.oldMouseRect.IsEmpty)
                {
                    this.PageView.UpdateOffscreenUnScaledInvalidate(this.oldMouseRect);
                    this.PageView.DrawOffscreenUnScaledInvalidate(this.oldMouseRect);
                }
                this.oldMouseRect = EraserRegionBase.GetEraserRect(realLocation);
                RectangleF scaledRect = UIutility.ScaleRect(this.oldMouseRect, this.documentPresenter.Document.LogZoom);

                // Draws the eraser outline straight on the control, so it shows without a full
                // repaint.
                using (Graphics g = ((Control)this.PageView).CreateGraphics())
                using (SolidBrush brush = new SolidBrush(Color.Black))
                using (Pen pen = new Pen(brush))
                {
                    g.DrawRectangle(pen, scaledRect.X, scaledRect.Y, scaledRect.Width, scaledRect.Height);
                }
            }
            else
            {
                if (!this.oldMouseRect.IsEmpty)
                {
                    this.PageView.UpdateOffscreenUnScaledInvalidate(this.oldMouseRect);
                    this.PageView.DrawOffscreenUnScaledInvalidate(this.oldMouseRect);
                }
            }
        }

        /// <summary>
        /// Commits every selected border after a press. Chain positions let the borders' commands
        /// group. The first border starts with Begin; at the last border, End is set only if the
        /// value came back as None, otherwise None. A single border therefore gets None, since
        /// index 0 is also last.
        /// </summary>
        protected void OnMouseUpLeftButtonInBorderArea()
        {
            if (this.isAllBordersNull())
            {
                return;
            }

            if (SeveralActiveBorders() ||(this.SingleActiveBorder() && this.GetBorder() is ActiveBorderBase))
            {
                if (!this.IsActiveBorderIndexNormal())
                {
                    return;
                }

                int borderCount = this.SizeActiveBorders();
                ChainPosition chainPosition = ChainPosition.None;
                for (int i = 0; i < borderCount; i++)
                {
                    if (i == 0) // First
                    {
                        chainPosition = ChainPosition.Begin;
                    }
                    if ((borderCount - 1) == i) // Last
                    {
                        if (chainPosition == ChainPosition.None)
                        {
                            chainPosition = ChainPosition.End;
                        }
                        else
                        {
                            chainPosition = ChainPosition.None; 
                        }
                    }

                    ActiveBorderBase border = this.GetActiveBorder(i);
                    // chainPosition is passed by reference, so each border can change the value
                    // the next one receives.
                    this.UpdateActiveBorder(border, ref chainPosition);
                }

                // An End left after the loop is applied through the first border to close the
                // chain in the history.
                if (ChainPosition.End == chainPosition)
                {
                    ActiveBorderBase border = this.GetActiveBorder(0);
                    (border as MoveResizeActiveBorderBase).SetChainPosition(chainPosition, this.CommandsHistory);
                    chainPosition = ChainPosition.None;
                }
            }

            this.oldSelection = false;
            this.PageView.AfterMouseUpOnTextBlock();
        }

        /// <summary>
        /// When not drawing, a release ends placement. During freehand drawing, the stroke ends
        /// with the release point and a (-1000,-1000) marker, unless the last point already is that
        /// marker.
        /// </summary>
        protected void OnMouseUpLeftButtonAddNewElement(Point realLocation)
        {
            if (!this.stateAddingPolygon && !this.stateAddingFreehandLine)
            {
                this.SetModeAfterPositionLocation();
                return;
            }

            if (this.stateAddingFreehandLine)
            {
                GraphicsFreehandLine freehandLine = this._TempTextBlock.Body as GraphicsFreehandLine;
                int size = freehandLine.FreehandLinePoints.Count;
                if (size != 0)
                {
                    if (freehandLine.FreehandLinePoints[size - 1] != new PointF(-1000, -1000))
                    {
                        freehandLine.FreehandLinePoints.Add(new PointF(realLocation.X, realLocation.Y));
                        freehandLine.FreehandLinePoints.Add(new PointF(-1000, -1000));
                        this.PageView.DrawNewElement(this._TempTextBlock, stateAddingPolygon, stateAddingFreehandLine);
                    }
                }
            }
        }

        /// <summary>
        /// Escape undoes the latest step: the last polygon point, the last freehand stroke or the
        /// last eraser stroke. Outside drawing, it cancels a pending new element.
        /// </summary>
        protected void OnEscapeKeyDown()
        {
            if (stateAddingPolygon)
            {
                GraphicsPolygon polygon = this._TempTextBlock.Body as GraphicsPolygon;
                RectangleF oldPointRect = polygon.GetUnScaledTwoLastPointRect();

                int size = polygon.PointsCount;
                if (size > 0)
                {
                    polygon.PolygonPoints.RemoveAt(size - 1);
                }

                this.PageView.UnScaledInvalidate(oldPointRect);
                this.PageView.Update();

                this.PageView.DrawNewElement(this._TempTextBlock, stateAddingPolygon, stateAddingFreehandLine);
            }
            if (stateAddingFreehandLine)
            {
                GraphicsFreehandLine freehandLine = this._TempTextBlock.Body as GraphicsFreehandLine;
                RectangleF oldPointRect = freehandLine.GetUnScaledOneLastPointRect();

                int size = freehandLine.PointsCount;
                if (size > 0)
                {
                    // A trailing marker is removed first, then points back to the previous marker.
                    // For example, [a, b, M, c, d, M] becomes [a, b, M].
                    if (freehandLine.FreehandLinePoints[size - 1].X == -1000)
                    {
                        freehandLine.FreehandLinePoints.RemoveAt(size - 1);
                        size--;
                    }

                    while (size != 0 && freehandLine.FreehandLinePoints[size - 1].X != -1000)
                    {
                        freehandLine.FreehandLinePoints.RemoveAt(size - 1);
                        size--;
                    }
                }

                this.PageView.UnScaledInvalidate(oldPointRect);
                this.PageView.Update();

                this.PageView.DrawNewElement(this._TempTextBlock, stateAddingPolygon, stateAddingFreehandLine);
            }
            if (EraserState && this.graphicsPage.EraserRegion != null)
            {
                GraphicsEraserRegion eraserRegion = this.graphicsPage.EraserRegion.Body as GraphicsEraserRegion;
                RectangleF oldPointRect = eraserRegion.GetUnScaledOneLastPointRect();

                int size = eraserRegion.RectsCount;
                if (size > 0)
                {
                    RectangleF eraserRect = eraserRegion.EraseRegionRects[size - 1];
                    // Eraser parts use the same marker scheme, checked by the X value -1000.
                    if (eraserRect.X == -1000)
                    {
                        eraserRegion.EraseRegionRects.RemoveAt(size - 1);
                        size--;
                    }

                    while (size != 0 && eraserRegion.EraseRegionRects[size - 1].X != -1000)
                    {
                        eraserRegion.EraseRegionRects.RemoveAt(size - 1);
                        size--;
                    }
                }

                this.PageView.UnScaledInvalidate(oldPointRect);
                this.PageView.Update();

                this.PageView.UpdateUnScaledOffscreen(this.graphicsPage.EraserRegion.GetUnScaledInvalidRectForElement());
            }
            if (!stateAddingFreehandLine && !stateAddingPolygon)
            {
                this.UndoChangesMadeInNewElement();
            }
        }

        private int SizeActiveBorders()
        {
            return this.activeBorders.Count;
        }

        private bool isAllBordersNull()
        {
            if (this.activeBorders.Count == 0 && this._PassiveBorder == null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True for one active border or for any passive border, regardless of the list.
        /// </summary>
        public bool SingleActiveBorder()
        {
            if (1 == this.activeBorders.Count)
            {
                return true;
            }
            if (this._PassiveBorder != null)
            {
                return true;
            }

            return false;
        }

        public bool SeveralActiveBorders()
        {
            return 1 < this.activeBorders.Count;
        }

        #endregion

        #region private methods
        void PageView_OffscreenBitmapChanged(object sender, EventArgs e)
        {
            if (this.OffscreenBitmapChanged != null)
            {
                this.OffscreenBitmapChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Divides by LogZoom and truncates toward zero. For example, (251,125) at zoom 2.5 gives
        /// (100,50).
        /// </summary>
        private Point ConvertFromClientToReal(Point mouseLocation)
        {
            float logZoom = this.Page.Document.LogZoom;
            Point realLocation = mouseLocation;
            realLocation.X = (int)(realLocation.X / logZoom);
            realLocation.Y = (int)(realLocation.Y / logZoom);

            return realLocation;
        }

		private void ActiveTextBlock_LocationChanged(object sender, EventArgs e)
        {
            this.PageView.SetLocationAndSizeTextBox();
        }

        /// <summary>
        /// With Shift or Control held, a press on a selected element deselects it (the whole single
        /// selection, or just that border in a group), and a press on another element adds it. The
        /// return value tells the caller the press is consumed.
        /// </summary>
        private bool OnMouseDownLButtonWithControlNotAddingNewBorder(Point realLocation)
        {
            if (this.isShiftKeyPressed || this.isControlKeyPressed)
            {
                if (this.IsMouseInActiveBorders(realLocation) && !this.IsNotTempElementInActiveBorders(realLocation))
                {
                    if (this.SingleActiveBorder())
                    {
                        this.JustResetActiveBorder();
                        this.PageView.Update();
                        return true;
                    }
                    if (this.SeveralActiveBorders())
                    {
                        this.RemoveActiveBorderFromActiveBorders(this.activeBorderIndex);

                        // raise an event
                        if (this.ActiveElementChanged != null)
                        {
                            this.ActiveElementChanged(this, new EventArgs());
                        }

                        return true;
                    }
                }
                else  // новый элемент 
                {
                    UIElement element = this.GetElement(realLocation);
                    if (element != null)
                    {
                        // An element that SetElementInd refuses ends the press without raising the
                        // event.
                        if (!this.SetElementInd(element))
                        {
                            return true;
                        }

                        // raise an event
                        if (this.ActiveElementChanged != null)
                        {
                            this.ActiveElementChanged(this, new EventArgs());
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// True when the point lies inside any selected border's rectangle. Line borders are
        /// skipped because their rectangle covers more than the line.
        /// </summary>
        private bool IfOnActiveBordersArea(Point realLocation)
        {
            for (int i = 0; i < this.SizeActiveBorders(); i++)
            {
                ActiveBorderBase activeBorder = this.GetActiveBorder(i);
                if (activeBorder is LineBorder)
                {
                    continue;
                }
                if (activeBorder.Rect.Contains(realLocation))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The crop control spans from the stored press point to the release point and is added to
        /// activeBorders.
        /// </summary>
        private void CreateCropingControl(Point realLocation)
        {
            this.cropingControl = new CropingControl(this.documentPresenter, this.mouseDownPosition, realLocation); 
            this.SetActiveBorder(this.cropingControl);
            this.PageView.UnScaledInvalidate(this.cropingControl.GetUnScaledInvalidRectForBorder());
            this.PageView.Update();
        }

        /// <summary>
        /// Index -1 forces the next hit test to recompute which border is under the pointer.
        /// </summary>
        private void RemoveActiveBorderFromActiveBorders(int index)
        {
            this.activeBorders.RemoveAt(index);
            this.activeBorderIndex = -1;

            this.PageView.DeleteTextBoxIfNeeded();
        }

        /// <summary>
        /// Promotes the hover element to the selection: the hover border is cleared, the old
        /// selection dropped, and the element selected, with a text box for text blocks.
        /// </summary>
        private void RemoveTempBorder()
        {
            this.PageView.DeleteTextBoxIfNeeded();
            IBorder temp = this.GetTempBorder();
            UIElement oldElement = this.GetTempElementFromBorder(temp);

            this.JustSetActiveBorder((IBorder)null);

            this.PageView.UnScaledInvalidate(temp.GetUnScaledInvalidRectForBorder());

            bool ok = this.JustResetActiveBorder();

            if (this.JustSetActiveBorder(oldElement))
            {
                if (oldElement.Body is TextBlockWithCarriage)
                {
                    this.PageView.CreateTextBox(oldElement);
                }
            }
            else if (ok)
            {
                this.PageView.Update();
            }
        }

        /// <summary>
        /// Replaces the selection. An active border replaces all entries of activeBorders, and a
        /// passive border becomes the passive selection. Null clears everything, and the event is
        /// raised in every case.
        /// </summary>
        private void JustSetTempBorder(IBorder border)
        {
            if (border != null)
            {
                if (border is ActiveBorderBase)
                {
                    this.activeBorders.Clear();
                    this.activeBorderIndex = -1;
                    this.SetActiveBorder(border as ActiveBorderBase);
                }

                if (border is PassiveBorder)
                {
                    this.SetPassiveBorder(border as PassiveBorder);
                }

                this.PageView.UnScaledInvalidate(border.GetUnScaledInvalidRectForBorder());
                this.PageView.Update();
            }
            else
            {
                this.ResetActiveBorder();
            }
            
            // raise an event
            if (this.ActiveElementChanged != null)
            {
                this.ActiveElementChanged(this, new EventArgs());
            }
        }

        // true - TempElement! либо false - Null или freezed
        private bool JustSetActiveBorder(UIElement element, PointF realLocation)
        {
            if (-1 == this.Page.GetElementNumber(element) && !object.ReferenceEquals(this.Page.Background, element))
            {
                return false;
            }

            if (element == null)
            {
                return false;
            }

            if (this.UIElementIsFreezed(element))
            {
                return false;
            }

            if (isFiller && (this.UIElementIsFillerEditable(element)))
            {
                if (UIElementUtilities.IsControl(element))
                {
                    this.JustSetControlTempBorder(element);
                }
                else
                {
                    UIElement element2 = GetElementFromTableCell(element, realLocation);
                    if (element2 != null)
                    {
                        this.JustSetControlTempBorder(element2);
                        return true;
                    }
                }

                return true;
            }

            this.JustSetTempBorder(element);
            return true;
        }

        /// <summary>
        /// Turns a point inside a table into that cell's element at its page location. Only edit
        /// blocks are returned; anything else gives null.
        /// </summary>
        private UIElement GetElementFromTableCell(UIElement element, PointF realLocation)
        {
            if (element.Body is SingleTable)
            {
                SingleTable singleTable = element.Body as SingleTable;
                PointF shift = realLocation - new SizeF(element.Location);
                Point position = singleTable.GetElementPosition(shift);
                PointF realLocation2 = singleTable.GetElementLocation(position.X, position.Y) + new SizeF(element.Location);

                UIElement element2 = new UIElement(singleTable.GetElement(position.X, position.Y), realLocation2);
                if ((element2.Body as TextBlockWithCarriage).IsEditBlock)
                {
                    return element2;
                }
            }
            return null;
        }

        /// <summary>
        /// Steps from the given cell through GetNextPosition until it finds an edit block. A
        /// position equal to (0,0) ends the search with null.
        /// </summary>
        private UIElement FindNextEditableTextBlock(UIElement element, TextBlockWithCarriage textBlock)
        {
            if (element.Body is SingleTable)
            {
                SingleTable singleTable = element.Body as SingleTable;
                Point position = singleTable.GetElementPosition(textBlock);
                PointF position2;
                UIElement element2;
                do
                {
                    position = singleTable.GetNextPosition(position);
                    if (position == PointF.Empty)
                    {
                        return null;
                    }

                    position2 = singleTable.GetElementLocation(position.X, position.Y) + new SizeF(element.Location);

                    element2 = new UIElement(singleTable.GetElement(position.X, position.Y), position2);
                } while (!(element2.Body as TextBlockWithCarriage).IsEditBlock);
                
                return element2;
            }

            return null;
        }

        /// <summary>
        /// Same type choice as SetActiveBorder(UIElement), but the border becomes the hover border
        /// and is painted at once.
        /// </summary>
        private void JustSetTempBorder(UIElement element)
        {
            bool set = false;
            if ((element.Body is GraphicsLine) || (element.Body is GraphicsArrow))
            {
                LineBorder lineBorder = new LineBorder(this.documentPresenter, element);
                this.JustSetActiveBorder((IBorder)lineBorder);
                this.PageView.UnScaledInvalidate(lineBorder.GetUnScaledInvalidRectForBorder());
                this.PageView.Update();
                set = true;
            }

            if (element.Body is TextBlockWithCarriage)
            {
                TextBorder textBorder = new TextBorder(this.documentPresenter, element);
                this.JustSetActiveBorder((IBorder)textBorder);
                this.PageView.UnScaledInvalidate(textBorder.GetUnScaledInvalidRectForBorder());
                this.PageView.Update();
                set = true;
            }

            if (element.Body is SingleTable)
            {
                TableBorder tableBorder = new TableBorder(this.documentPresenter, element);
                this.JustSetActiveBorder((IBorder)tableBorder);
                this.PageView.UnScaledInvalidate(tableBorder.GetUnScaledInvalidRectForBorder());
                this.PageView.Update();
                set = true;
            }
            if (!set)
            {
                BoxBorder boxBorder = new BoxBorder(this.documentPresenter, element);
                this.JustSetActiveBorder((IBorder)boxBorder);
                this.PageView.UnScaledInvalidate(boxBorder.GetUnScaledInvalidRectForBorder());
                this.PageView.Update();
            }
        }

        /// <summary>
        /// Controls in filler mode hover with a passive border.
        /// </summary>
        private void JustSetControlTempBorder(UIElement element)
        {
            PassiveBorder passiveBorder = new PassiveBorder(element, this);
            this.JustSetActiveBorder((IBorder)passiveBorder);
            this.PageView.UnScaledInvalidate(passiveBorder.GetUnScaledInvalidRectForBorder());
            this.PageView.Update();
        }

        /// <summary>
        /// Replaces the passive selection, restoring the previous control's highlight first.
        /// </summary>
        private void JustSetTempBorder(PassiveBorder border)
        {
            this.JustResetPassiveBorder();

            this.SetPassiveBorder(border);

            // raise an event
            if (this.ActiveElementChanged != null)
            {
                this.ActiveElementChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Refreshes only the first border whose element shares the body; a matching crop border
        /// instead ends cropping.
        /// </summary>
        public void UpdateBorder(UIElement element)
        {
            foreach (ActiveBorderBase border in this.activeBorders)
            {
                if (border is MoveResizeActiveBorderBase)
                {
                    if (!object.ReferenceEquals((border as MoveResizeActiveBorderBase).Element.Body, element.Body))
                    {
                        continue;
                    }

                    border.Update();
                    this.PageView.UnScaledInvalidate(border.GetUnScaledInvalidRectForBorder());
                    this.PageView.Update();
                    break;
                }
                else if (border is CropBorder)
                {
                    if (object.ReferenceEquals((border as CropBorder).Element, element))
                    {
                        this.EndCropImage();
                        break;
                    }
                }
            }
        }

        public void SetCropTypeControl(CropingControlType type)
        {
            // CropType is set on the CropingControl class, so the change applies to every crop
            // control.
            CropingControl.CropType = type;
            if (this.cropingControl != null)
            {
                RectangleF oldInvalidRect = this.cropingControl.GetUnScaledInvalidRectForBorder();
                this.PageView.UpdateOffscreenUnScaledInvalidate(oldInvalidRect);

                RectangleF newInvalidRect = this.cropingControl.GetUnScaledInvalidRectForBorder();
                this.PageView.DrawOffscreenUnScaledInvalidate(RectangleF.Union(oldInvalidRect, newInvalidRect));
            }
        }

        /// <summary>
        /// When a new element is pending but no placeholder for it exists, it is cancelled and the
        /// mode returns to General. True tells the right-press handler to stop there.
        /// </summary>
        private bool UndoChangesMadeInNewElement()
        {
            if (this.NewElement == null)
            {
                return false;
            }

            if (this._TempTextBlock == null || !object.ReferenceEquals(this._TempTextBlock.Body, this.NewElement))
            {
                this.NewElement = null; 
                this.Mode = Mode.General;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the element behind any known border type, or null for null and unknown borders.
        /// </summary>
        private UIElement GetTempElementFromBorder(IBorder border)
        {
            if (border is ActiveBorderBase)
            {
                if (border is BoxBorder)
                {
                    return (border as BoxBorder).Element;
                }

                if (border is LineBorder)
                {
                    return (border as LineBorder).Element;
                }

                if (border is TextBorder)
                {
                    return (border as TextBorder).Element;
                }

                if (border is TableBorder)
                {
                    return (border as TableBorder).Element;
                }

                if (border is CropBorder)
                {
                    return (border as CropBorder).Element;
                }
            }

            if (border is PassiveBorder)
            {
                PassiveBorder passiveBorder = border as PassiveBorder;
                return passiveBorder.Element;
            }

            return null;
        }

        /// <summary>
        /// Adds an element to the selection without clearing it. Frozen elements, the background
        /// and filler-editable elements are refused. If the element has the hover border, that
        /// border is removed first so it is not drawn twice.
        /// </summary>
        private bool SetElementInd(UIElement element)
        {
            if (this.UIElementIsFreezed(element))
            {
                return false;
            }

            if (object.ReferenceEquals(element, this.graphicsPage.Background))
            {
                return false;
            }

            if (isFiller && this.UIElementIsFillerEditable(element))
            {
                return false;
            }

            IBorder temp = this.GetTempBorder();
            UIElement oldElement = this.GetTempElementFromBorder(temp);
            if (object.ReferenceEquals(oldElement, element))
            {
                this.ResetTempBorder();
            }

            bool set = false;
            if (element.Body is SingleTable)
            {
                TableBorder tableBorder = new TableBorder(this.documentPresenter, element);
                this.SetActiveBorder(tableBorder);
                this.PageView.UnScaledInvalidate(tableBorder.GetUnScaledInvalidRectForBorder());
                this.PageView.Update();
                set = true;
            }

            if (element.Body is TextBlockWithCarriage)
            {
                TextBorder textBorder = new TextBorder(this.documentPresenter, element);
                this.SetActiveBorder(textBorder);
                this.PageView.UnScaledInvalidate(textBorder.GetUnScaledInvalidRectForBorder());
                this.PageView.Update();
                set = true;
            }

            if ((element.Body is GraphicsLine) || (element.Body is GraphicsArrow))
            {
                LineBorder lineBorder = new LineBorder(this.documentPresenter, element);
                this.SetActiveBorder(lineBorder);
                this.PageView.UnScaledInvalidate(lineBorder.GetUnScaledInvalidRectForBorder());
                this.PageView.Update();
                set = true;
            }

            if (!set)
            {
                BoxBorder boxBorder = new BoxBorder(this.documentPresenter, element);
                this.SetActiveBorder(boxBorder);
                this.PageView.UnScaledInvalidate(boxBorder.GetUnScaledInvalidRectForBorder());
                this.PageView.Update();
            }

            return true;
        }

        /// <summary>
        /// Appends to activeBorders, giving the border the mode, page and, for a GraphicsDocument,
        /// the grid for snapping. activeBorderIndex is set to 0.
        /// </summary>
        private void SetActiveBorder(ActiveBorderBase border)
        {
            border.Mode = this.Mode;

            GraphicsDocument graphicsDocument = this.graphicsPage.Document as GraphicsDocument;
            if (graphicsDocument != null)
            {
                Grid grid = graphicsDocument.Grid;
                border.Grid = grid;
            }

            border.Page = this.Page;
            this.activeBorders.Add(border);
            this.activeBorderIndex = 0;
        }

        private void SetPassiveBorder(PassiveBorder border)
        {
            border.Page = this.Page;
            this._PassiveBorder = border;
        }

        private void JustResetPassiveBorder2()
        {
            this._PassiveBorder = null;
        }

        /// <summary>
        /// Keeps every selected border's mode equal to the presenter's.
        /// </summary>
        private void UpdateBorderMode()
        {
            for (int i = 0; i < this.activeBorders.Count; i++)
            {
                ActiveBorderBase border = this.activeBorders[i];
				border.Mode = this.mode;
            }
        }

        private void textBlock_SizeChanged(object sender, EventArgs e)
        {
            if (this.TextBlockSizeChanged != null)
            {
                this.TextBlockSizeChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Keeps the cell text block at the cell's page location, which is the cell's offset in the
        /// table plus the table's location.
        /// </summary>
        private void activeTable_LocationChanged(object sender, EventArgs e)
        {
            if (this.ActiveTextBlock != null)
            {
                SingleTable singleTable = this.activeTable.Body as SingleTable;
                Point position = singleTable.GetElementPosition(this.ActiveTextBlock.Body as TextBlockWithCarriage);
                PointF realLocation = singleTable.GetElementLocation(position.X, position.Y) + new SizeF(this.activeTable.Location);
                this.ActiveTextBlock.Location = realLocation;
            }
        }

        /// <summary>
        /// Creates the placeholder for the pending NewElement unless a polygon or freehand line is
        /// in progress or a placeholder for that same body exists.
        /// </summary>
        private void AddNewElementAfterPositionLocation()
        {
            if (NewElement == null)
            {
                return;
            }

            if (!this.stateAddingPolygon && !this.stateAddingFreehandLine)
            {
                if (this._TempTextBlock == null || !object.ReferenceEquals(this._TempTextBlock.Body, this.NewElement))
                {
                    this.AddElementAfterPositionLocation(this.NewElement);
                }
            }
        }

        /// <summary>
        /// Only elements whose bordering rectangle lies wholly inside the band are picked; partly
        /// covered ones are left out.
        /// </summary>
        private void HighlighteElements()
        {
            RectangleF elementAreaRect = this.selectBorder.Rect;

            // highlighting the elements brought in rectangle
            List<UIElement> selectedElements = new List<UIElement>();
            for (int i = 0; i < this.graphicsPage.ElementsCount; i++)
            {
                UIElement element = this.graphicsPage.GetElement(i);
                bool contains = elementAreaRect.Contains(element.BorderingRect());
                if (contains)
                {
                    selectedElements.Add(element);
                }
            }
            this.JustSetActiveBorders(selectedElements);
        }

        /// <summary>
        /// Selects the cell range between the anchor and the cell under the point, ordered so the
        /// first corner is smallest. For example, anchor (3,1) and pointer cell (1,4) give (1,1) to
        /// (3,4). A point outside the cells, reported as (-1,-1), changes nothing.
        /// </summary>
        private void JustChangeSelectedPositions(PointF realLocation)
        {
            UIElement element = this.GetActiveElement();
            if (element == null)
            {
                return;
            }

            SingleTable singleTable = element.Body as SingleTable;
            if (singleTable == null)
            {
                return;
            }

            Point old = this.clickPosition;

            PointF location = realLocation - new SizeF(element.Location);
            Point newPosition = singleTable.GetElementPosition(location);
            if (newPosition == new Point(-1, -1))
            {
                return;
            }

            int minX = Math.Min(old.X, newPosition.X);
            int maxX = Math.Max(old.X, newPosition.X);
            int minY = Math.Min(old.Y, newPosition.Y);
            int maxY = Math.Max(old.Y, newPosition.Y);
            old.X = minX;
            old.Y = minY;
            newPosition.X = maxX;
            newPosition.Y = maxY;

            singleTable.SetSelectedPositions(old, newPosition);

            this.PageView.UnScaledInvalidate(element.GetUnScaledInvalidRectForElement());
            this.PageView.Update();
        }

        /// <summary>
        /// Converts the point into a cell position of the table, then selects that cell; non-table
        /// elements are ignored.
        /// </summary>
        private void JustSetActiveBorderForActiveTable(PointF realLocation, UIElement tableElement)
        {
            if (tableElement == null || !(tableElement.Body is SingleTable))
            {
                return;
            }

            SingleTable singleTable = tableElement.Body as SingleTable;
            PointF location = realLocation - new SizeF(tableElement.Location);
            Point position = singleTable.GetElementPosition(location);
            
            JustSetActiveBorderForActiveTable(tableElement, position);
        }

        /// <summary>
        /// With a cell already open, it moves to the next cell and returns false when
        /// GetNextPosition returns (0,0), so Tab falls through to element navigation. Without an
        /// open cell, it opens cell (0,0).
        /// </summary>
        private bool SetElementFromTextBlock(UIElement tableElement)
        {
            if (this.activeTable != null && this.ActiveTextBlock != null)
            {
                SingleTable table = this.activeTable.Body as SingleTable;
                TextBlockWithCarriage textBlock = this.ActiveTextBlock.Body as TextBlockWithCarriage;
                Point position = table.GetElementPosition(textBlock);
                position = table.GetNextPosition(position);
                if (!position.Equals(new Point(0, 0)))
                {
                    JustSetActiveBorderForActiveTable(this.activeTable, position);
                    return true;
                }
            }
            else
            {
                JustSetActiveBorderForActiveTable(tableElement, new Point(0, 0));

                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Opens the text box on cell pos, makes it the single selected cell and the range anchor,
        /// and records the table as active.
        /// </summary>
        private void JustSetActiveBorderForActiveTable(UIElement tableElement, Point pos)
        {
            if (tableElement != null)
            {
                if (tableElement.Body is SingleTable)
                {
                    SingleTable singleTable = tableElement.Body as SingleTable;

                    UIElementBase body = singleTable.GetElement(pos.X, pos.Y);
                    PointF realLocation = singleTable.GetElementLocation(pos.X, pos.Y) + new SizeF(tableElement.Location);
                    UIElement textBlock = new UIElement(body, realLocation);

                    if (!object.ReferenceEquals(textBlock, this.ActiveTextBlock))
                    {
                        this.PageView.DeleteTextBoxIfNeeded();
                        this.PageView.CreateTextBox(textBlock);
                    }

                    this.activeTable = tableElement;
                    this.clickPosition = pos;
                    singleTable.SetSelectedPositions(pos, pos); 
                }
            }
        }

        /// <summary>
        /// In filler mode, a non-control element is replaced by the editable cell at its own
        /// location, the table's first cell; if there is none, nothing is selected.
        /// </summary>
        private void SetActiveIndexElement(int index)
        {
            UIElement element = this.graphicsPage.GetElement(index);
            if (this.isFiller && !UIElementUtilities.IsControl(element))
            {
                element = this.GetElementFromTableCell(element, element.Location);
                if (element == null)
                {
                    return;
                }
            }
            this.SetActiveElement(element);
        }

        /// <summary>
        /// Besides answering, with several borders this recomputes activeBorderIndex for the point.
        /// </summary>
        private bool IsMouseInActiveBorders(Point realLocation)
        {
            if (this.isAllBordersNull())
            {
                return false;
            }

            if (this.SingleActiveBorder())
            {
                IBorder border = GetBorder();
                if (Placement.NotIn == border.GetPlacement(realLocation))
                {
                    return false;
                }
            }
           
            if (this.SeveralActiveBorders())
            {
                // set new activeBorderIndex
                this.SetActiveBorderIndex(realLocation);
                if (!this.IsActiveBorderIndexNormal())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A hover border counts only when the pointer is not on a selected border's handle or
        /// edge; over the center of a selected border it still counts.
        /// </summary>
        private bool IsMouseInTempBorder(Point realLocation)
        {
            IBorder tempBorder = this.GetTempBorder();
            if (tempBorder == null)
            {
                return false;
            }
            if (Placement.NotIn == tempBorder.GetPlacement(realLocation))
            {
                return false;
            }

            if (this.IsMouseInActiveBorders(realLocation))
            {
                if (this.SingleActiveBorder())
                {
                    IBorder border = this.GetBorder();
                    if (border.GetPlacement(realLocation) != Placement.Center)
                    {
                        return false;
                    }
                }

                if (this.SeveralActiveBorders())
                {
                    ActiveBorderBase border = this.GetActiveBorder2();
                    if (border.GetPlacement(realLocation) != Placement.Center)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// While placing an element, a non-default cursor over a border means the border should
        /// act, so the mode drops to General and the old mode is kept in oldMode. The direct field
        /// write skips ModeChanged.
        /// </summary>
        private void CheckModeToSetOldCursor()
        {
            // to save time
            if (Cursors.Default == this.PageView.GetCursor())
            {
                return;
            }

            if (Mode.PositionLocation == this.mode)
            {
                this.oldMode = this.mode;
                this.mode = Mode.General;
                this.UpdateBorderMode();
            }
        }

        /// <summary>
        /// Back on a default cursor, PositionLocation is restored if an element is still pending,
        /// and the cross cursor is shown again.
        /// </summary>
        private void CheckCursorToCorrectMode()
        {
            if (Cursors.Default != this.PageView.GetCursor())
            {
                return;
            }

            if (Mode.PositionLocation == this.oldMode && this.NewElement != null)
            {
                this.mode = this.oldMode;
                this.oldMode = Mode.General;
                this.UpdateBorderMode();
            }

            if (Mode.PositionLocation == this.mode)
            {
                this.PageView.SetCursor(Cursors.Cross);
            }
        }

        /// <summary>
        /// The first border in list order that contains the point wins; overlapping borders further
        /// on are not considered.
        /// </summary>
        private void SetActiveBorderIndex(Point realLocation)
        {
            this.activeBorderIndex = -1;
            for (int i = 0; i < this.activeBorders.Count; i++)
            {
                ActiveBorderBase border = this.activeBorders[i];
                if (Placement.NotIn != border.GetPlacement(realLocation))
                {
                    this.activeBorderIndex = i;
                    break;
                }
            }
        }

        private bool IsActiveBorderIndexNormal()
        {
            if (-1 != this.activeBorderIndex)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// On the first click, the polygon is added at that point and its change recorded, both
        /// without view updates, and the mode switches to PositionLocation. Later clicks only keep
        /// the cross cursor.
        /// </summary>
        private void BeginAddingPolygon(PointF realLocation)
        {
            if (!this.isAddingPolygonBegin)
            {
                this._TempTextBlock.Location = realLocation;
                AddDeleteItemCommandBase addCommand = new AddDeleteItemCommandBase(AddDeleteItemCommandType.AddElement);
                addCommand.DocumentPresenter = this.documentPresenter;
                addCommand.AllowUpdating = false;
                addCommand.Page = this.Page;
                addCommand.Element = this._TempTextBlock;
                addCommand.Execute();

                this.stateAddingPolygon = true;
                this.isAddingPolygonBegin = true;
                Command command = new PolygonChangeCommand(this._TempTextBlock);
                command.DocumentPresenter = this.documentPresenter;
                command.AllowUpdating = false;
                command.Execute();
                (this._TempTextBlock.Body as GraphicsPolygon).IsNoMove = false;
                this.Mode = Mode.PositionLocation;
            }

            this.PageView.SetCursor(Cursors.Cross);
        }

        /// <summary>
        /// Freehand counterpart of BeginAddingPolygon.
        /// </summary>
        private void BeginAddingFreehandLine(PointF realLocation)
        {
            if (!this.isAddingFreehandLineBegin)
            {
                this._TempTextBlock.Location = realLocation;
                AddDeleteItemCommandBase addCommand = new AddDeleteItemCommandBase(AddDeleteItemCommandType.AddElement);
                addCommand.DocumentPresenter = this.documentPresenter;
                addCommand.AllowUpdating = false;
                addCommand.Page = this.Page;
                addCommand.Element = this._TempTextBlock;
                addCommand.Execute();

                this.stateAddingFreehandLine = true;
                this.isAddingFreehandLineBegin = true;
                Command command = new FreehandLineChangeCommand(this._TempTextBlock);
                command.DocumentPresenter = this.documentPresenter;
                command.AllowUpdating = false;
                command.Execute();
                (this._TempTextBlock.Body as GraphicsFreehandLine).IsNoMove = false;
                this.Mode = Mode.PositionLocation;
            }

            this.PageView.SetCursor(Cursors.Cross);
        }

        /// <summary>
        /// The region is created once per page at the first eraser click, and its state recorded
        /// without a view update.
        /// </summary>
        private void CreateEraserRegionIfNeeded(PointF realLocation)
        {
            if (this.graphicsPage.EraserRegion == null)
            {
                this.graphicsPage.EraserRegion = new UIElement(new GraphicsEraserRegion(), realLocation);
                Command command = new EraserRegionChangeCommand(this.graphicsPage.EraserRegion);
                command.AllowUpdating = false;
                command.DocumentPresenter = this.documentPresenter;
                command.Execute();
                (this.graphicsPage.EraserRegion.Body as GraphicsEraserRegion).IsNoMove = false;
            }
        }

        /// <summary>
        /// Ends polygon input. With at most one point, the polygon is only taken out of placement.
        /// Otherwise its location and size become the points' bounding box, and the element is
        /// selected at its previous position when that is non-zero, else at the new location. The
        /// flags are cleared last.
        /// </summary>
        private void MouseLeaveElement(Point realLocation)
        {
            if (!stateAddingPolygon)
            {
                return;
            }

            GraphicsPolygon polygon = this._TempTextBlock.Body as GraphicsPolygon;
            if (polygon.PolygonPoints.Count <= 1)
            {
                this.Mode = Mode.AddingNewElement;
            }
            else
            {
                PointF location = PointF.Empty;
                SizeF size = SizeF.Empty;
                UIutility.GetSizeAndLocation(polygon.PolygonPoints, out size, out location);
                this._TempTextBlock.Location = location;
                PointF lastPosition = polygon.OldPosition;
                polygon.OldPosition = location;
                polygon.IsNoMove = true;
                this._TempTextBlock.Body.Size = size;
                polygon.OldSize = size;
   
                if (lastPosition.X != 0 || lastPosition.Y != 0)
                {
                    this.SetActiveBorder(lastPosition);
                }
                else
                {
                    this.SetActiveBorder(location);                    
                }

                this.Mode = Mode.AddingNewElement;
            }
            this.SetModeAfterPositionLocation();
            this.stateAddingPolygon = false;
            this.isAddingPolygonBegin = false;
        }

        /// <summary>
        /// Freehand counterpart of MouseLeaveElement, using the line's points for the bounding box.
        /// </summary>
        private void MouseLeaveFreehandLine(Point realLocation)
        {
            if (!stateAddingFreehandLine)
            {
                return;
            }

            GraphicsFreehandLine freehandLine = this._TempTextBlock.Body as GraphicsFreehandLine;
            if (freehandLine.FreehandLinePoints.Count <= 1)
            {
                this.Mode = Mode.AddingNewElement;
            }
            else
            {
                PointF location = PointF.Empty;
                SizeF size = SizeF.Empty;
                UIutility.GetSizeAndLocation(freehandLine.FreehandLinePoints, out size, out location);
                this._TempTextBlock.Location = location;
                PointF lastPosition = freehandLine.OldPosition;
                freehandLine.OldPosition = location;
                freehandLine.IsNoMove = true;
                this._TempTextBlock.Body.Size = size;
                freehandLine.OldSize = size;

                if (lastPosition.X != 0 || lastPosition.Y != 0)
                {
                    this.SetActiveBorder(lastPosition);
                }
                else
                {
                    this.SetActiveBorder(location);
                }

                this.Mode = Mode.AddingNewElement;
            }
            this.SetModeAfterPositionLocation();
            this.stateAddingFreehandLine = false;
            this.isAddingFreehandLineBegin = false;
        }

        /// <summary>
        /// Fits the eraser region's location and size to its parts when it has more than one. The
        /// checked eraser or uneraser command is then executed again, which ends the eraser state.
        /// </summary>
        private void MouseLeaveEraserRegionElement(Point realLocation)
        {
            if (!EraserState)
            {
                return;
            }

            if (this.graphicsPage.EraserRegion != null)
            {
                GraphicsEraserRegion eraserRegion = this.graphicsPage.EraserRegion.Body as GraphicsEraserRegion;
                if (eraserRegion.EraseRegionRects.Count > 1)
                {
                    PointF location = PointF.Empty;
                    SizeF size = SizeF.Empty;
                    UIutility.GetSizeAndLocation(eraserRegion.EraseRegionRects, out size, out location);
                    this.graphicsPage.EraserRegion.Location = location;
                    PointF lastPosition = eraserRegion.OldPosition;
                    eraserRegion.OldPosition = location;
                    eraserRegion.IsNoMove = true;
                    this.graphicsPage.EraserRegion.Body.Size = size;
                    eraserRegion.OldSize = size;
                }
            }

            if (EraserCommand.Instance().Checked)
            {
                EraserCommand.Instance().Execute();
            }
            if (UneraserCommand.Instance().Checked)
            {
                UneraserCommand.Instance().Execute();
            }
        }

        /// <summary>
        /// Sets oldSelection when the pointer has left the client area, or when every selected
        /// element has dropped out of the visible client rectangle. Otherwise it clears it.
        /// </summary>
        private void UpdateOldSelection(Point mouseLocation)
        {
            List<UIElement> elements = this.GetSelectedElements();
            if (elements.Count == 0)
            {
                return;
            }

            this.ConvertFromClientToReal(mouseLocation);
            if (this.PageView.MouseLeaveClientRectangle(mouseLocation))
            {
                this.oldSelection = true;
                return;
            }

            this.oldSelection = true;
            for (int i = 0; i < elements.Count; i++)
            {
                if (!this.MouseInBounds(elements[i]))
                {
                    this.oldSelection = false;
                    return;
                }
            }
        }

        /// <summary>
        /// Despite its name, it returns true when the element's scaled bounds overlap the client
        /// rectangle by at most 1x1 pixel. Elements with no width and no height give false.
        /// </summary>
        private bool MouseInBounds(UIElement element)
        {
            RectangleF boundsRect = element.BorderingRect();
            if (boundsRect.Width <= 0 && boundsRect.Height <= 0)
            {
                return false;
            }
            boundsRect.Width *= this.Page.Document.LogZoom;
            boundsRect.Height *= this.Page.Document.LogZoom;
            boundsRect.X *= this.Page.Document.LogZoom;
            boundsRect.Y *= this.Page.Document.LogZoom;

            RectangleF visibleRect = this.PageView.ClientRectangle;
            visibleRect.Intersect(boundsRect);

            bool left = (visibleRect.Width <= 1 && visibleRect.Height <= 1);
            if (left)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The current drag is finished as a left release first, so borders are committed. The
        /// elements are then sorted by the page and handed to a copy drag-and-drop.
        /// </summary>
        private void OnMouseMoveLeftButtonElements(List<UIElement> elements, Point mouseLocation)
        {
            this.OnMouseUpLeftButton(mouseLocation);
            elements = this.graphicsPage.SortElements(elements);
            this.PageView.DoDragDrop(elements, DragDropEffects.Copy);
        }
        #endregion
    }
}
