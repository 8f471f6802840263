/*
 * Picks and refreshes the toolbars that match the current selection in the main presenter, and
 * defines undoable commands that change a page's back color or a text block's char pitch.
 * ChangeableToolbar asks the selected document presenter for the active element or the selected
 * elements. It tests their body types in a fixed order and keeps the first matching shared toolbar
 * instance, then pushes the document presenter and element(s) into it. The commands capture the
 * old value, apply the new one from a dialog or from preset properties, and put a clone into the
 * document's CommandsHistory so the shared instance can be reused. ChangeCharPitchesCommand builds
 * one single-element pitch command per selected text block and runs them through a MacroCommand.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Changeable toolbar depending on current selected UIElement
    /// </summary>
    public class ChangeableToolbar
    {
        /// <summary>
        /// Each toolbar field holds whatever Instance(mMainPresenter) returned when it was last
        /// chosen; the field stays null until the matching create method runs.
        /// </summary>
        AppLayerToolbar mAppLayerToolbar;
        DocLayerToolbar mDocLayerToolbar;
        UIElementToolbar mUIElementToolbar;
        UIElementsToolbar mUIElementsToolbar;
        ImageLayerToolbar mImageLayerToolbar;
        /// <summary>
        /// Source of the project type, the selected document presenter and, through it, the current
        /// page's active and selected elements.
        /// </summary>
        MainAppPresenter mMainPresenter;
        /// <summary>
        /// Style last passed to SetDisplayStyle; UpdateDisplayStyle reapplies it to whichever
        /// toolbars exist.
        /// </summary>
        ToolStripItemDisplayStyle mDisplayStyle;

        /// <summary>
        /// The presenter is required because every create, update and lookup method reads it
        /// without a null check.
        /// </summary>
        public ChangeableToolbar(MainAppPresenter appPresenter)
        {
            if (appPresenter == null)
                throw new ArgumentNullException("appPresenter");
            mMainPresenter = appPresenter;
        }

        /// <summary>
        /// Static, so the flag is shared by every ChangeableToolbar. While it is true,
        /// createUIElementToolbar builds a text toolbar even with nothing selected, and
        /// updateUIElementToolbar does not push an element or call Update. Callers clear it through
        /// FirstCreation.
        /// </summary>
        static bool ms_firstCreation = true;

        #region Properties
        /// <summary>
        /// Gets ImageLayerToolbar
        /// </summary>
        public ImageLayerToolbar ImageLayerToolbar { get { return mImageLayerToolbar; } }
        /// <summary>
        /// Gets AppLayerToolbar
        /// </summary>
        public AppLayerToolbar AppLayerToolbar { get { return mAppLayerToolbar; } }
        /// <summary>
        /// Gets DocLayerToolbar
        /// </summary>
        public DocLayerToolbar DocLayerToolbar { get { return mDocLayerToolbar; } }
        /// <summary>
        /// Gets UIElementToolbar
        /// </summary>
        public UIElementToolbar UIElementToolbar { get { return mUIElementToolbar; } }
        /// <summary>
        /// Gets UIElementsToolbar
        /// </summary>
        public UIElementsToolbar UIElementsToolbar { get { return mUIElementsToolbar; } }

        /// <summary>
        /// Gets or sets flag indicates first creation of this class
        /// </summary>
        public static bool FirstCreation{
            // Reads and writes the shared static flag, so a change made here affects every
            // instance.
            get{ return ms_firstCreation; }
            set{ ms_firstCreation = value; }
        }
        #endregion

        /// <summary>
        /// Sets DisplayStyle for child toolbars
        /// </summary>
        /// <param name="displayStyle"></param>
        public void SetDisplayStyle(ToolStripItemDisplayStyle displayStyle)
        {
            // The style is stored first so that toolbars created later get the same style on the
            // next UpdateDisplayStyle call.
            mDisplayStyle = displayStyle;
            UpdateDisplayStyle();
        }

        /// <summary>
        /// Updates display style for child toolbars
        /// </summary>
        public void UpdateDisplayStyle()
        {
            // In the PhotoPilot project only the image layer toolbar is styled; the other four
            // fields are skipped even if they hold toolbars.
            if (mMainPresenter.Project == ProjectType.PhotoPilot)
            {
                if (mImageLayerToolbar != null)
                    mImageLayerToolbar.DisplayStyle = mDisplayStyle;
                return;
            }
            // Each toolbar is checked for null because only the toolbars requested through
            // CreateToolbar have been assigned.
            if (mAppLayerToolbar != null)
                mAppLayerToolbar.DisplayStyle = mDisplayStyle;
            if (mDocLayerToolbar != null)
                mDocLayerToolbar.DisplayStyle = mDisplayStyle;
            if (mUIElementToolbar != null)
                mUIElementToolbar.DisplayStyle = mDisplayStyle;
            if (mUIElementsToolbar != null)
                mUIElementsToolbar.DisplayStyle = mDisplayStyle;
        }

        /// <summary>
        /// Creates required toolbar
        /// </summary>
        /// <param name="app"></param>
        /// <param name="doc"></param>
        /// <param name="page"></param>
        /// <param name="elem"></param>
        public void CreateToolbar(bool app, bool doc, bool page, bool elem)
        {
            // For PhotoPilot the flags are ignored and only the image layer toolbar is created.
            if (mMainPresenter.Project == ProjectType.PhotoPilot)
            {
                createImageLayerToolbar();
                return;
            }
            // The flags pick which layers to build; for example CreateToolbar(true, false, false,
            // true) builds the app layer toolbar plus the single-element and multi-element
            // toolbars, and leaves the doc layer field as it was.
            if (app)
                createAppLayerToolbar();
            if (doc)
                createDocLayerToolbar();
            // Both element toolbars are created together: the single one handles an active element
            // and the multi one handles a selection with no active element, so at most one of them
            // is rebuilt per call.
            if (elem)
            {
                createUIElementToolbar();
                createUIElementsToolbar();
            }
        }

        /// <summary>
        /// Updates required toolbar
        /// </summary>
        /// <param name="app"></param>
        /// <param name="doc"></param>
        /// <param name="page"></param>
        /// <param name="elem"></param>
        public void UpdateToolbar(bool app, bool doc, bool page, bool elem)
        {
            // Mirrors CreateToolbar: the same flags pick which existing toolbars get the fresh
            // presenter and an Update call.
            if (mMainPresenter.Project == ProjectType.PhotoPilot)
            {
                updateImageLayerToolbar();
                return;
            }
            if (app)
                updateAppLayerToolbar();
            if (doc)
                updateDocLayerToolbar();
            if (elem)
            {
                updateUIElementToolbar();
                updateUIElementsToolbar();
            }
        }

        /// <summary>
        /// Сhecks each item's state of each toolstrip
        /// </summary>
        public void CheckItemsStates()
        {
            // Unlike UpdateDisplayStyle, this ignores the project type and checks every toolbar
            // that has been assigned.
            if (AppLayerToolbar != null)
                AppLayerToolbar.CheckItemsStates();
            if (DocLayerToolbar != null)
                DocLayerToolbar.CheckItemsStates();
            if (ImageLayerToolbar != null)
                ImageLayerToolbar.CheckItemsStates();
            if (UIElementToolbar != null)
                UIElementToolbar.CheckItemsStates();
            if (UIElementsToolbar != null)
                UIElementsToolbar.CheckItemsStates();
        }

        private DocumentPresenter getDocPresenter()
        {
            // May be null when no document is selected; callers decide whether null is passed on
            // or skipped.
            return mMainPresenter.SelectedDocumentPresenter;
        }

        private UIElement getCurrentElement()
        {
            // Returns null if there is no selected document or no current page, so callers treat
            // "nothing open" and "nothing active" the same way.
            if (mMainPresenter.SelectedDocumentPresenter == null)
                return null;
            if (mMainPresenter.SelectedDocumentPresenter.GetCurrentPagePresenter() == null)
                return null;
            // The active element comes from the current page presenter; a null result means no
            // single element is active.
            UIElement element = mMainPresenter.SelectedDocumentPresenter.GetCurrentPagePresenter().GetActiveElement();
            return element;
        }

        /// <summary>
        /// Same null guards as getCurrentElement; returns the page's selection list, which may hold
        /// several elements.
        /// </summary>
        private List<UIElement> geSelectedElements()
        {
            if (mMainPresenter.SelectedDocumentPresenter == null)
                return null;
            if (mMainPresenter.SelectedDocumentPresenter.GetCurrentPagePresenter() == null)
                return null;
            List<UIElement> elements = mMainPresenter.SelectedDocumentPresenter.GetCurrentPagePresenter().GetSelectedElements();
            return elements;
        }

        private void createImageLayerToolbar()
        {
            // The returned instance is cast to ImageLayerToolbar here, unlike the other layer
            // factories whose results are used directly.
            ImageLayerToolbar imageLayerToolbar = ImageLayerToolbar.Instance( mMainPresenter ) as ImageLayerToolbar;
            DocumentPresenter docPresenter = getDocPresenter();
            // The presenter is only assigned when one exists, so an image layer toolbar keeps its
            // earlier presenter while no document is selected.
            if (docPresenter != null)
                imageLayerToolbar.DocumentPresenter = docPresenter;
            mImageLayerToolbar = imageLayerToolbar;
        }

        private void createAppLayerToolbar()
        {
            // The app and doc layer toolbars always receive the current presenter, null included.
            AppLayerToolbar appLayerToolbar = AppLayerToolbar.Instance(mMainPresenter);
            DocumentPresenter docPresenter = getDocPresenter();
            appLayerToolbar.DocumentPresenter = docPresenter;
            mAppLayerToolbar = appLayerToolbar;
        }

        private void createDocLayerToolbar()
        {
            DocLayerToolbar docLayerToolbar = DocLayerToolbar.Instance(mMainPresenter);
            DocumentPresenter docPresenter = getDocPresenter();
            docLayerToolbar.DocumentPresenter = docPresenter;
            mDocLayerToolbar = docLayerToolbar;
        }

        private void createUIElementToolbar()
        {
            // With no active element the field is not cleared, so the previously chosen toolbar
            // stays in place, except on first creation.
            UIElement element = getCurrentElement();
            if (element == null)
            {
                // On first creation a text toolbar is still built, so a toolbar is available
                // before the user selects anything.
                if (ms_firstCreation)
                {
                    // A new element with an empty TextBlockWithCarriage body at PointF.Empty
                    // matches the text test in createTextBlockToolbar.
                    element = new UIElement( new TextBlockWithCarriage(), PointF.Empty );
                    createTextBlockToolbar( element );
                }
                return;
            }
            
            // Cleared before the type tests so that an element matching none of them leaves no
            // toolbar from an earlier selection.
            mUIElementToolbar = null;
            // The tests run in this order and the first match wins, so a body that passes more
            // than one test gets the toolbar of the earlier test.
            if( createImageToolbar( element ) == true )
                return;
            if (createTextBlockToolbar(element) == true)
                return;
            if (createCheckBoxToolbar(element) == true)
                return;
            if (createRadioButtonToolbar(element) == true)
                return;
            if (createRectangleToolbar(element) == true)
                return;
            if (createLineToolbar(element) == true)
                return;
            if (createArrowToolbar(element) == true)
                return;
            if (createSizeArrowToolbar(element) == true)
                return;
            if (createBraceToolbar(element) == true)
                return;
            if (createSingleTableToolbar(element) == true)
                return;
        }

        private void createUIElementsToolbar()
        {
            // The multi-element toolbar is only built when no single element is active; otherwise
            // the field keeps its previous value.
            UIElement element = getCurrentElement();
            if (element != null)
                return;
            // A null list means no document or page; an empty list still passes and goes through
            // the type tests below.
            List<UIElement> elements = geSelectedElements();
            if (elements == null)
                return;

            // Cleared before the tests; unlike the single-element chain, the fallback at the end
            // always assigns a toolbar.
            mUIElementsToolbar = null;
            if (createImagesToolbar(elements) == true)
                return;
            if (createTextBlocksToolbar(elements) == true)
                return;
            if (createCheckBoxsToolbar(elements) == true)
                return;
            if (createRadioButtonsToolbar(elements) == true)
                return;
            if (createRectanglesToolbar(elements) == true)
                return;
            if (createLinesToolbar(elements) == true)
                return;
            if (createArrowsToolbar(elements) == true)
                return;
            if (createSizeArrowsToolbar(elements) == true)
                return;
            if (createBracesToolbar( elements ) == true)
                return;
            if (createSingleTablesToolbar( elements ) == true)
                return;

            // When the selection is not all of one kind in the tests above, the generic
            // multi-element toolbar is used.
            createUIElementsToolbar(elements);
        }

        private bool createImageToolbar( UIElement element )
        {
            // Each single-element test checks the runtime type of the element's Body and returns
            // false so the caller tries the next type.
            if (!(element.Body is ImageBase))
                return false;
            UIElementToolbar tb = ImageToolbar.Instance(mMainPresenter);
            createUIElementToolbar(tb, element);
            return true;
        }

        private bool createImagesToolbar(List<UIElement> elements)
        {
            // Each multi-element test asks UIElementUtilities whether the whole list is of one
            // kind before choosing the matching shared toolbar.
            if (!UIElementUtilities.IsImages(elements))
                return false;
            UIElementsToolbar tb = ImagesToolbar.Instance(mMainPresenter);
            createUIElementsToolbar(tb, elements);
            return true;
        }

        private bool createTextBlockToolbar(UIElement element)
        {
            if (!(element.Body is TextBlockWithCarriage))
                return false;
            UIElementToolbar tb = TextToolbar.Instance(mMainPresenter);
            createUIElementToolbar(tb, element);
            return true;
        }

        private bool createTextBlocksToolbar(List<UIElement> elements)
        {
            if (!UIElementUtilities.IsTexts(elements))
                return false;
            UIElementsToolbar tb = TextsToolbar.Instance(mMainPresenter);
            createUIElementsToolbar(tb, elements);
            return true;
        }

        private bool createCheckBoxToolbar(UIElement element)
        {
            if (!(element.Body is CheckBoxBase))
                return false;
            UIElementToolbar tb = CheckBoxToolbar.Instance(mMainPresenter);
            createUIElementToolbar(tb, element);
            return true;
        }

        private bool createCheckBoxsToolbar(List<UIElement> elements)
        {
            if (!UIElementUtilities.IsCheckBoxs(elements))
                return false;
            UIElementsToolbar tb = CheckBoxsToolbar.Instance(mMainPresenter);
            createUIElementsToolbar(tb, elements);
            return true;
        }

        private bool createRadioButtonToolbar(UIElement element)
        {
            if (!(element.Body is RadioButtonBase))
                return false;
            UIElementToolbar tb = RadioButtonToolbar.Instance(mMainPresenter);
            createUIElementToolbar(tb, element);
            return true;
        }

        private bool createRadioButtonsToolbar(List<UIElement> elements)
        {
            if (!UIElementUtilities.IsRadioButtons(elements))
                return false;
            UIElementsToolbar tb = RadioButtonsToolbar.Instance(mMainPresenter);
            createUIElementsToolbar(tb, elements);
            return true;
        }

        private bool createRectangleToolbar(UIElement element)
        {
            // Rectangles and polygons share one toolbar.
            if ((!(element.Body is RectangleBase)) && (!(element.Body is PolygonBase)))
                return false;
            UIElementToolbar tb = RectangleToolbar.Instance(mMainPresenter);
            createUIElementToolbar(tb, element);
            return true;
        }

        private bool createRectanglesToolbar(List<UIElement> elements)
        {
            if (!UIElementUtilities.IsRectangles(elements))
                return false;
            UIElementsToolbar tb = RectanglesToolbar.Instance(mMainPresenter);
            createUIElementsToolbar(tb, elements);
            return true;
        }

        private bool createLineToolbar(UIElement element)
        {
            // Straight and freehand lines share one toolbar.
            if ((!(element.Body is LineBase)) && (!(element.Body is FreehandLineBase)))
                return false;
            UIElementToolbar tb = LineToolbar.Instance(mMainPresenter);
            createUIElementToolbar(tb, element);
            return true;
        }

        private bool createLinesToolbar(List<UIElement> elements)
        {
            if (!UIElementUtilities.IsLines(elements))
                return false;
            UIElementsToolbar tb = LinesToolbar.Instance(mMainPresenter);
            createUIElementsToolbar(tb, elements);
            return true;
        }

        private bool createArrowToolbar(UIElement element)
        {
            if (!(element.Body is ArrowBase))
                return false;
            UIElementToolbar tb = ArrowToolbar.Instance(mMainPresenter);
            createUIElementToolbar(tb, element);
            return true;
        }

        private bool createArrowsToolbar(List<UIElement> elements)
        {
            if (!UIElementUtilities.IsArrows(elements))
                return false;
            UIElementsToolbar tb = ArrowsToolbar.Instance(mMainPresenter);
            createUIElementsToolbar(tb, elements);
            return true;
        }

        private bool createSizeArrowToolbar(UIElement element)
        {
            if (!(element.Body is SizeArrowBase))
                return false;
            UIElementToolbar tb = SizeArrowToolbar.Instance(mMainPresenter);
            createUIElementToolbar(tb, element);
            return true;
        }

        private bool createSizeArrowsToolbar(List<UIElement> elements)
        {
            if (!UIElementUtilities.IsSizeArrows(elements))
                return false;
            UIElementsToolbar tb = SizeArrowsToolbar.Instance(mMainPresenter);
            createUIElementsToolbar(tb, elements);
            return true;
        }

        private bool createBraceToolbar(UIElement element)
        {
            if (!(element.Body is BraceBase))
                return false;
            UIElementToolbar tb = BraceToolbar.Instance(mMainPresenter);
            createUIElementToolbar(tb, element);
            return true;
        }

        private bool createBracesToolbar(List<UIElement> elements)
        {
            if (!UIElementUtilities.IsBraces(elements))
                return false;
            UIElementsToolbar tb = BracesToolbar.Instance(mMainPresenter);
            createUIElementsToolbar(tb, elements);
            return true;
        }

        private bool createSingleTableToolbar(UIElement element)
        {
            if (!(element.Body is SingleTable))
                return false;
            UIElementToolbar tb = SingleTableToolbar.Instance(mMainPresenter);
            createUIElementToolbar(tb, element);
            return true;
        }

        private bool createSingleTablesToolbar(List<UIElement> elements)
        {
            if (!UIElementUtilities.IsSingleTables(elements))
                return false;
            UIElementsToolbar tb = SingleTablesToolbar.Instance(mMainPresenter);
            createUIElementsToolbar(tb, elements);
            return true;
        }

        private bool createUIElementsToolbar(List<UIElement> elements)
        {
            // Reports true so it matches the other create methods, though the caller ignores the
            // result.
            UIElementsToolbar tb = UIElementsToolbar.Instance(mMainPresenter);
            createUIElementsToolbar(tb, elements);
            return true;
        }

        private void createUIElementToolbar(UIElementToolbar elementToolbar, UIElement element)
        {
            // A null toolbar is stored as null without touching the presenter or element.
            if (elementToolbar != null)
            {
                DocumentPresenter docPresenter = getDocPresenter();
                elementToolbar.DocumentPresenter = docPresenter;
                elementToolbar.UIElement = element;
            }
            // Stored even when null, so the field always reflects the last choice.
            mUIElementToolbar = elementToolbar;
        }

        private void createUIElementsToolbar(UIElementsToolbar elementsToolbar, List<UIElement> elements)
        {
            // Same shape as the single-element helper: the presenter and list are set only on a
            // non-null toolbar, and the field is always overwritten.
            if (elementsToolbar != null)
            {
                DocumentPresenter docPresenter = getDocPresenter();
                elementsToolbar.DocumentPresenter = docPresenter;
                elementsToolbar.UIElements = elements;
            }
            mUIElementsToolbar = elementsToolbar;
        }

        private void updateImageLayerToolbar()
        {
            // Update methods never create a toolbar; a toolbar that was never created is skipped.
            if (mImageLayerToolbar == null)
                return;
            DocumentPresenter docPresenter = getDocPresenter();
            // The presenter is replaced only when one is selected, so closing the document leaves
            // the old presenter on this toolbar.
            if (docPresenter != null)
                mImageLayerToolbar.DocumentPresenter = docPresenter;
            mImageLayerToolbar.Update();
        }

        private void updateAppLayerToolbar()
        {
            if (mAppLayerToolbar == null)
                return;
            DocumentPresenter docPresenter = getDocPresenter();
            // The app and doc layer toolbars get the presenter even when it is null, and then
            // Update.
            mAppLayerToolbar.DocumentPresenter = docPresenter;
            mAppLayerToolbar.Update();
        }

        private void updateDocLayerToolbar()
        {
            if (mDocLayerToolbar == null)
                return;
            DocumentPresenter docPresenter = getDocPresenter();
            mDocLayerToolbar.DocumentPresenter = docPresenter;
            mDocLayerToolbar.Update();
        }

        private void updateUIElementToolbar()
        {
            // The current element is re-read on every update, so the toolbar follows changes of
            // the active element without being rebuilt.
            if (mUIElementToolbar == null)
                return;
            DocumentPresenter docPresenter = getDocPresenter();
            if (docPresenter != null)
                mUIElementToolbar.DocumentPresenter = docPresenter;
            // Until FirstCreation is cleared, the toolbar keeps the element set at creation and
            // Update is not called.
            if (!ms_firstCreation)
            {
                UIElement element = getCurrentElement();
                mUIElementToolbar.UIElement = element;
                mUIElementToolbar.Update();
            }
        }

        private void updateUIElementsToolbar()
        {
            if (mUIElementsToolbar == null)
                return;
            DocumentPresenter docPresenter = getDocPresenter();
            if (docPresenter != null)
                mUIElementsToolbar.DocumentPresenter = docPresenter;
            // An active element takes priority: the multi-element toolbar then receives a null
            // list and only gets a selection when no single element is active.
            UIElement element = getCurrentElement();
            List<UIElement> elements = null;
            if (element == null)
                elements = geSelectedElements();
            mUIElementsToolbar.UIElements = elements;
            mUIElementsToolbar.Update();
        }
    }

    #region Commands
    /// <summary>
    /// Command for change back color
    /// </summary>
    public class  ChangeBackColorCommand : Command
    {
        /// <summary>
        /// Shared instance returned by Instance; each history entry is a Clone, so reusing this
        /// object does not change recorded steps.
        /// </summary>
        static ChangeBackColorCommand m_instance = null;

        /// <summary>
        /// m_oldColor and m_newColor are both set from the page by initPageColor, so until a new
        /// color is chosen they are equal and Execute reports no change.
        /// </summary>
        GraphicsPage m_page;
        Color m_oldColor;
        Color m_newColor;

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ChangeBackColorCommand()
        {
        }
        #endregion

        
        /// <summary>
        /// Instance
        /// </summary>
        /// <returns>Instance</returns>
        public static ChangeBackColorCommand Instance()
        {
            // Created lazily on first use and then reused for every later call.
            if (m_instance == null)
                m_instance = new ChangeBackColorCommand();
            return m_instance;
        }

        /// <summary>
        /// Sets selected page in Document
        /// </summary>
        public GraphicsPage Page
        {
            set
            {
                // Setting the page immediately captures its current back color as both old and
                // new.
                m_page = value;
                initPageColor();
            }
        }

        internal ChangeBackColorCommand Clone()
        {
            // The clone copies the presenter, page and both colors, so undo and redo work after
            // the shared instance has moved on to another page or color.
            ChangeBackColorCommand cmd = new ChangeBackColorCommand();

            cmd.m_docPresenter = m_docPresenter;
            cmd.m_page = m_page;
            cmd.m_oldColor = m_oldColor;
            cmd.m_newColor = m_newColor;
            return cmd;
        }

        #region Command's Methods
        /// <summary>
        /// Executes command
        /// </summary>
        /// <param name="addToHistory">true for add to command to commands history after executing</param>
        public override void Execute(bool addToHistory)
        {
            // canContinue comes from the base Command; when it refuses, nothing is changed or
            // recorded.
            if (!canContinue())
                return;
            if (addToHistory)
            {
                // The old color is re-read just before the dialog, so undo restores the color the
                // page had at execution time.
                initPageColor();
                // If the dialog is cancelled, m_newColor stays equal to m_oldColor, the assignment
                // below changes nothing and Executed ends up false.
                selectColor();
                m_page.BackColor = m_newColor;
                refreshPage();
                // Only a real change is recorded; for example white to red pushes a clone with old
                // white and new red, while white to white pushes nothing.
                if (m_oldColor == m_newColor)
                    Executed = false;
                else
                {
                    addCommandToHistory();
                    Executed = true;
                }
            }
            else
            {
                // Without history, the stored m_newColor is applied again; this is how a recorded
                // clone redoes its change.
                m_page.BackColor = m_newColor;
                refreshPage();
            }
        }

        /// <summary>
        /// Executes command
        /// </summary>
        /// <param name="addToHistory">true for add to command to commands history after executing</param>
        /// <param name="color"></param>
        public void Execute(bool addToHistory, Color color)
        {
            // Same flow as Execute(bool), but the color comes from the argument instead of a
            // dialog; the argument is only read when addToHistory is true.
            if (!canContinue())
                return;
            if (addToHistory)
            {
                initPageColor();
                // initPageColor sets m_newColor to the page color, so the argument must be
                // assigned after it.
                m_newColor = color;

                m_page.BackColor = m_newColor;
                refreshPage();
                if (m_oldColor == m_newColor)
                    Executed = false;
                else
                {
                    addCommandToHistory();
                    Executed = true;
                }
            }
            else
            {
                // Reapplies the stored m_newColor, as in the redo branch of Execute(bool).
                m_page.BackColor = m_newColor;
                refreshPage();
            }
        }

        /// <summary>
        /// Undoes command
        /// </summary>
        public override void UnExecute()
        {
            // Restores the color captured before the change; on a history clone this is the page's
            // color at execution time.
            m_page.BackColor = m_oldColor;
            refreshPage();
        }

        /// <summary>
        /// Indicates this command is Reversible
        /// Function always returns true since this command is Reversible
        /// </summary>
        /// <returns>true</returns>
        public override bool Reversible()
        {
            return true;
        }

        /// <summary>
        /// Checks whether this command is enabled and sets Enabled property state
        /// </summary>
        protected override void checkEnableState()
        {
            // Enabled needs a presenter with a document and a page set through Page.
            Enabled = 
                m_docPresenter != null && 
                m_docPresenter.Document != null && 
                m_page != null;
        }
        #endregion

        private void initPageColor()
        {
            // With no page, both colors keep their previous values.
            if (m_page != null)
                m_oldColor = m_newColor = m_page.BackColor;
        }

        private void selectColor()
        {
            // The dialog opens on the current page color, so pressing OK without picking anything
            // gives old equal to new and nothing is recorded.
            ColorDialog dialog = new ColorDialog();
            dialog.Color = m_oldColor;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                m_newColor = dialog.Color;
            }
        }

        private void addCommandToHistory()
        {
            // A presenter without a history silently skips recording; the change itself is already
            // applied.
            CommandsHistory history = m_docPresenter.CommandsHistory;
            if (history != null)
                history.AddCommand(Clone());
        }

        private void refreshPage()
        {
            // AllowUpdating is the base Command's flag and decides whether the view is redrawn.
            refreshPage( AllowUpdating );
        }

        private void refreshPage(bool allowUpdating)
        {
            if (m_page == null)
                return;
            // The page presenter is found for the stored page, so a clone refreshes the page it
            // changed even if another page is now selected.
            PagePresenter pagePresenter = m_docPresenter.GetPagePresenter(m_page);
            // The view is focused before the optional refresh, so it gets focus even when updating
            // is turned off.
            if (!pagePresenter.ContainsFocus)
                pagePresenter.FocusView();
            if( allowUpdating == true )
                pagePresenter.RefreshView();
        }
    }

    /// <summary>
    /// Represents change char properties command
    /// </summary>
    public class ChangeCharPitchCommand : ElementCommandWithSizeChanging
    {
        /// <summary>
        /// Old values are read from the text block by initCharPitch; new values come from the
        /// dialog or from the Stepped and CharStep setters.
        /// </summary>
        bool mOldStepped = false;
        bool mNewStepped = false;
        float mOldCharStep = 0;
        float mNewCharStep = 0;
        /// <summary>
        /// Set by the Stepped or CharStep setters so that the next Execute uses the preset values
        /// instead of showing the dialog; Execute clears it.
        /// </summary>
        bool mManualModificationStepped = false;

        /// <summary>
        /// Constructor
        /// </summary>
        public ChangeCharPitchCommand()
        {
        }

        internal ChangeCharPitchCommand Clone()
        {
            // The clone keeps AllowUpdating, both size and pitch pairs and both invalid
            // rectangles, so undo and redo rebuild the same layout and redraw the same areas.
            ChangeCharPitchCommand cmd = new ChangeCharPitchCommand();

            cmd.AllowUpdating = AllowUpdating;
            cmd.m_docPresenter = m_docPresenter;
            cmd.m_element = m_element;
            cmd.m_oldSize = m_oldSize;
            cmd.m_newSize = m_newSize;
            cmd.mOldStepped = mOldStepped;
            cmd.mNewStepped = mNewStepped;
            cmd.mOldCharStep = mOldCharStep;
            cmd.mNewCharStep = mNewCharStep;
            cmd.m_oldUnScaledInvalidRect = m_oldUnScaledInvalidRect;
            cmd.m_newUnScaledInvalidRect = m_newUnScaledInvalidRect;

            return cmd;
        }

        /// <summary>
        /// Sets text block UIElement
        /// </summary>
        public UIElement TextBlock
        {
            set
            {
                // Null is allowed; any other body type than TextBlockWithCarriage is rejected here
                // rather than failing later in textBlock.
                if ((value != null) && (!(value.Body is TextBlockWithCarriage)))
                    throw new ArgumentException("not valid type");
                m_element = value;
            }
        }

        /// <summary>
        /// Gets or sets value which indicates that char stepped printing of text block
        /// </summary>
        public bool Stepped
        {
            // The getter returns the old value captured from the text block, not the value just
            // set; the same holds for CharStep.
            get { return mOldStepped; }
            set
            {
                // Setting either property marks a manual change, so CreateCommand-built commands
                // run without a dialog.
                mNewStepped = value;
                mManualModificationStepped = true;
            }
        }

        /// <summary>
        /// Gets or sets char step
        /// </summary>
        public float CharStep
        {
            get { return mOldCharStep; }
            set
            {
                mNewCharStep = value;
                mManualModificationStepped = true;
            }
        }

        #region Protected
        /// <summary>
        /// Gets text block
        /// </summary>
        protected TextBlockWithCarriage textBlock
        {
            // Cast of the element body; the TextBlock setter keeps this non-null for any element
            // it accepted.
            get { return m_element.Body as TextBlockWithCarriage; }
        }
        #endregion

        #region Command's Method
        /// <summary>
        /// Executes command
        /// </summary>
        /// <param name="addToHistory">true for add to command to commands history after executing</param>
        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
                return;

            if (addToHistory)
            {
                // The current state is captured first, so the dialog and the change test compare
                // against what the text block holds right now.
                initCharPitch();
                // A preset change is used once and the flag is cleared; otherwise the dialog runs,
                // and Cancel returns before anything is changed or recorded.
                if( mManualModificationStepped == true )
                    mManualModificationStepped = false;
                else if (ChangeCharPitch( mOldStepped, ref mNewStepped, mOldCharStep, ref mNewCharStep) == false)
                    return;

                // Either value differing counts as a change; for example stepped false to true
                // with the same step is enough.
                Executed = (mOldStepped != mNewStepped) || (mOldCharStep != mNewCharStep);
                if (Executed == true)
                {
                    // The invalid rect and size are taken before and after the change, because
                    // changing stepped printing or the step can change the element's size and the
                    // area to redraw.
                    m_oldUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
                    m_oldSize = m_element.Body.Size;
                    textBlock.Stepped = mNewStepped;
                    textBlock.CharStep = mNewCharStep;
                    m_newUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
                    // The size is read back after the properties change, so redo can set it
                    // directly without recomputing the layout.
                    m_newSize = m_element.Body.Size;
                    updateParentPage();
                    addCommandToHistory();
                }
            }
            else
            {
                // Redo reapplies both values and then forces the recorded size, so the layout
                // matches the first execution.
                textBlock.Stepped = mNewStepped;
                textBlock.CharStep = mNewCharStep;
                m_element.Body.Size = m_newSize;
                updateParentPage();
            }
        }


        /// <summary>
        /// Undoes command
        /// </summary>
        public override void UnExecute()
        {
            // Undo restores both pitch values and then the recorded size before the page is
            // updated.
            textBlock.Stepped = mOldStepped;
            textBlock.CharStep = mOldCharStep;
            m_element.Body.Size = m_oldSize;
            updateParentPage();
        }

        /// <summary>
        /// Indicates this command is Reversible
        /// Function always returns true since this command is Reversible
        /// </summary>
        /// <returns>true</returns>
        public override bool Reversible()
        {
            return true;
        }

        /// <summary>
        /// Checks whether this command is enabled and sets Enabled property state
        /// </summary>
        protected override void checkEnableState()
        {
            Enabled = CheckEnabledState( m_element );
        }

        /// <summary>
        /// Checks whether this command is enabled
        /// </summary>
        /// <param name="element">element</param>
        /// <returns>true if element is not null</returns>
        public static bool CheckEnabledState(UIElement element)
        {
            // Only null disables the command; the body type is already enforced by the TextBlock
            // setter.
            if (element == null)
                return false;
            return true;
        }

        /// <summary>
        /// Checks checked state
        /// </summary>
        protected override void checkCheckState()
        {
            if (!Enabled)
                return;

            // Refreshes the old values when enabled, so the Stepped and CharStep getters report
            // the current text block's settings.
            initCharPitch();
        }
        #endregion

        /// <summary>
        /// Creates command for text block change char pitch 
        /// </summary>
        /// <param name="docPresenter">document presenter</param>
        /// <param name="element">text block element</param>
        /// <param name="stepped">stepped state</param>
        /// <param name="charStep">char step</param>
        /// <returns>created command</returns>
        public static Command CreateCommand(DocumentPresenter docPresenter,
            UIElement element, bool stepped, float charStep)
        {
            // The properties are set through their setters, so the command is marked as preset and
            // its Execute will not open the dialog.
            ChangeCharPitchCommand cmd = new ChangeCharPitchCommand();
            cmd.DocumentPresenter = docPresenter;
            cmd.TextBlock = element;
            cmd.Stepped = stepped;
            cmd.CharStep = charStep;
            return cmd;
        }

        private void initCharPitch()
        {
            // Both old values come straight from the text block; they are compared with the new
            // ones to decide whether anything changed.
            mOldStepped = textBlock.Stepped;
            mOldCharStep = textBlock.CharStep;
        }

        /// <summary>
        /// Shows dialog for change char pitch
        /// </summary>
        /// <param name="oldStepped">old stepped</param>
        /// <param name="newStepped">new stepped</param>
        /// <param name="oldCharStep">old char step</param>
        /// <param name="newCharStep">new char pitch</param>
        /// <returns>dialog result</returns>
        public static bool ChangeCharPitch( bool oldStepped, ref bool newStepped,
            float oldCharStep, ref float newCharStep)
        {
            // The dialog opens on the old values, so OK without edits gives new equal to old and
            // the caller records no change.
            CharPitchDialog dialog = new CharPitchDialog();
            dialog.SteppedValue = oldStepped;
            dialog.CharStepValue = oldCharStep;
            // The ref values are written only on OK; on Cancel they keep what the caller passed in
            // and false is returned.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                newStepped = dialog.SteppedValue;
                newCharStep = dialog.CharStepValue;
                return true;
            }
            return false;
        }

        private void addCommandToHistory()
        {
            // The clone, not this object, goes into history, so later edits to this command's
            // fields do not change the recorded step.
            CommandsHistory history = m_docPresenter.CommandsHistory;
            if (history != null)
                history.AddCommand(Clone());
        }
    }

    /// <summary>
    /// Represents change chars pitch command
    /// </summary>
    public class ChangeCharPitchesCommand : ElementsCommandWithoutSizeChanging
    {
        /// <summary>
        /// The macro command is tied to ChangeCharPitchCommand and makes one of those per text
        /// block in createAllCommand.
        /// </summary>
        MacroCommand mMacroCommand = new MacroCommand( typeof(ChangeCharPitchCommand) );

        /// <summary>
        /// Old values hold the setting shared by all selected blocks, or false and 0 when they
        /// differ.
        /// </summary>
        bool mOldStepped = false;
        bool mNewStepped = false;
        float mOldCharStep = 0;
        float mNewCharStep = 0;
        bool mManualModificationStepped = false;

        /// <summary>
        /// Constructor
        /// </summary>
        public ChangeCharPitchesCommand()
        {
        }

        /// <summary>
        /// Sets text block UIElements
        /// </summary>
        public List<UIElement> TextBlocks
        {
            set 
            {
                // Setting the same list object again is ignored, so its elements are not passed to
                // the macro command a second time.
                if (m_elements == value)
                    return;
                m_elements = value;
                // The macro command receives a new object list copied from the elements, or null
                // when the list is cleared.
                mMacroCommand.AddObjects(m_elements != null ?
                    new List<object>(m_elements.ToArray()) : null);            
            }
        }

        /// <summary>
        /// Gets or sets value which indicates that char stepped printing of text block
        /// </summary>
        public bool Stepped
        {
            // As in the single command, the getters return the shared old values and the setters
            // mark a preset change.
            get { return mOldStepped; }
            set
            {
                mNewStepped = value;
                mManualModificationStepped = true;
            }
        }

        /// <summary>
        /// Gets or sets char step
        /// </summary>
        public float CharStep
        {
            get { return mOldCharStep; }
            set
            {
                mNewCharStep = value;
                mManualModificationStepped = true;
            }
        }

        #region Command's Method
        /// <summary>
        /// Executes command
        /// </summary>
        /// <param name="addToHistory">true for add to command to commands history after executing</param>
        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
                return;

            // Called on every Execute, so the dialog opens on the values currently shared by the
            // selected blocks.
            initCharPitch();
            // A preset value is used once; otherwise the dialog runs and Cancel stops before any
            // command is created.
            if (mManualModificationStepped == true)
                mManualModificationStepped = false;
            else if (ChangeCharPitchCommand.ChangeCharPitch( mOldStepped, ref mNewStepped, mOldCharStep, ref mNewCharStep) == false)
                return;

            // One command is created per selected block, all with the same new values.
            List<Command> commands = createAllCommand();

            // The macro command is given the current presenter before it runs the commands.
            mMacroCommand.DocumentPresenter = m_docPresenter;
            // Each single command runs Execute() and records itself; ExecuteAllCommand chains them
            // into one undo step, which updateLastCommand runs right after to finish.
            mMacroCommand.ExecuteAllCommand(commands, false);
            updateLastCommand();
        }

        /// <summary>
        /// Checks whether this command is enabled and sets Enabled property state
        /// </summary>
        protected override void checkEnableState()
        {
            // Enabled comes from the macro command's check for its single-element command type.
            mMacroCommand.CheckEnabledStateForCommand();
            Enabled = mMacroCommand.Enabled;
        }

        /// <summary>
        /// Checks checked state
        /// </summary>
        protected override void checkCheckState()
        {
            if (!Enabled)
                return;

            // Refreshes the shared old values so the getters reflect the current selection.
            initCharPitch();
        }
        #endregion

        private void initCharPitch()
        {
            // Stepped is true only when every block is stepped; any difference makes it false.
            bool stepped = (m_elements[0].Body as TextBlockWithCarriage).Stepped;
            for (int i = 1; i < m_elements.Count; ++i)
            {
                if (stepped != (m_elements[i].Body as TextBlockWithCarriage).Stepped)
                {
                    stepped = false;
                    break;
                }
            }
            mOldStepped = stepped;

            // The step is kept only when every block has the same value; for example steps 2, 2
            // and 3.5 give 0.
            float charStep = (m_elements[0].Body as TextBlockWithCarriage).CharStep;
            for (int i = 1; i < m_elements.Count; ++i)
            {
                if (charStep != (m_elements[i].Body as TextBlockWithCarriage).CharStep)
                {
                    charStep = 0;
                    break;
                }
            }
            mOldCharStep = charStep;
        }

        #region Protected
        /// <summary>
        /// Creates list of single commands
        /// </summary>
        /// <returns>single commands</returns>
        protected List<Command> createAllCommand()
        {
            // The list is sized to the element count, with one command per element in selection
            // order.
            List<Command> commands = new List<Command>(m_elements.Count);
            for (int i = 0; i < m_elements.Count; i++)
            {
                // Each single command gets the presenter, its own element and the shared new
                // values from this command.
                Command command = mMacroCommand.CreateCommand( m_docPresenter,
                    m_elements[i], mNewStepped, mNewCharStep);
                // With several elements, each command has redrawing turned off so that no command
                // refreshes the view on its own; a single element keeps its own refresh.
                if (m_elements.Count != 1)
                    command.AllowUpdating = false;
                commands.Add(command);
            }
            return commands;
        }
        #endregion
    }
    #endregion
}
