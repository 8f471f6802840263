/*
 * Builds the context menu for a page, for one element, or for a group of elements on that page,
 * and keeps the last menu built of each kind. The menu object comes from the Instance method of
 * the matching menu class, given the main app presenter. The menu is then filled with the page's
 * document presenter and page, plus the element or element list. For elements, a fixed chain of
 * type checks picks the menu. The first check that succeeds wins, and a multi-element selection
 * falls back to a generic menu when no specific type matches.
 */
using System;
using System.Collections.Generic;

namespace PDFDocumentComponents
{
    public class ChangeableContextMenu
    {
        #region Constructors

        /// <summary>
        /// Throws when no page presenter is given. The main app presenter is read once here through
        /// the page's document presenter and cached, because every menu Instance call and both fill
        /// helpers use it.
        /// </summary>
        public ChangeableContextMenu(PagePresenter pagePresenter)
        {
            if (pagePresenter == null)
            {
                throw new ArgumentNullException("pagePresenter");
            }

            this.pagePresenter = pagePresenter;
            this.mainAppPresenter = this.pagePresenter.DocumentPresenter.MainAppPresenter;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Stays null until CreatePageContextMenu runs, and then holds the menu from the most
        /// recent call.
        /// </summary>
        public PageContextMenu PageContextMenu
        {
            get
            {
                return this.pageContextMenu;
            }
        }

        /// <summary>
        /// Null before the first CreateUIElementContextMenu call, and also after a call where no
        /// type check matched or the main app presenter was null.
        /// </summary>
        public UIElementContextMenu UIElementContextMenu
        {
            get
            {
                return this.uiElementContextMenu;
            }
        }

        /// <summary>
        /// Null before the first CreateUIElementsContextMenu call, and also after a call that ran
        /// while the main app presenter was null.
        /// </summary>
        public UIElementsContextMenu UIElementsContextMenu
        {
            get
            {
                return this.uiElementsContextMenu;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Unlike the element menus, this runs no type check and no main app presenter check. It
        /// fills the page menu with the document presenter and page, then stores it.
        /// </summary>
        public void CreatePageContextMenu()
        {
            PageContextMenu pageContextMenu = PageContextMenu.Instance(this.mainAppPresenter);
            pageContextMenu.DocumentPresenter = this.pagePresenter.DocumentPresenter;
            pageContextMenu.Page = this.pagePresenter.Page;
            this.pageContextMenu = pageContextMenu;
        }

        /// <summary>
        /// A null element returns before the stored menu is cleared, so the previous element menu
        /// stays available.
        /// </summary>
        public void CreateUIElementContextMenu(UIElement element)
        {
            if (element == null)
            {
                return;
            }

            // Cleared first so that an element matching no check below leaves the property null
            // rather than showing a stale menu for an earlier element.
            this.uiElementContextMenu = null;

            // Checks run in this order and stop at the first match. A body that would pass more
            // than one check gets the menu of the earliest one, so reordering these changes which
            // menu appears.
            if (this.CreateImageContextMenu(element))
            {
                return;
            }
            if (this.CreateTextContextMenu(element))
            {
                return;
            }
            if (this.CreateCheckBoxContextMenu(element))
            {
                return;
            }
            if (this.CreateRadioButtonContextMenu(element))
            {
                return;
            }
            if (this.CreateRectangleContextMenu(element))
            {
                return;
            }
            if (this.CreateLineContextMenu(element))
            {
                return;
            }
            if (this.CreateArrowContextMenu(element))
            {
                return;
            }
            if (this.CreateSizeArrowContextMenu(element))
            {
                return;
            }
            if (this.CreateBraceContextMenu(element))
            {
                return;
            }
            // When this last check also fails, nothing is assigned and the element menu remains
            // null.
            if (this.CreateSingleTableContextMenu(element))
            {
                return;
            }
        }

        /// <summary>
        /// Same pattern as the single-element version, but each test is a UIElementUtilities
        /// predicate over the whole list. A null list returns before clearing, so the previous
        /// group menu is kept.
        /// </summary>
        public void CreateUIElementsContextMenu(List<UIElement> elements)
        {
            if (elements == null)
            {
                return;
            }

            // Cleared first so that an early return inside a fill helper, when the main app
            // presenter is null, leaves no stale group menu.
            this.uiElementsContextMenu = null;

            if (this.CreateImagesContextMenu(elements))
            {
                return;
            }
            if (this.CreateTextsContextMenu(elements))
            {
                return;
            }
            if (this.CreateCheckBoxsContextMenu(elements))
            {
                return;
            }
            if (this.CreateRadioButtonsContextMenu(elements))
            {
                return;
            }
            if (this.CreateRectanglesContextMenu(elements))
            {
                return;
            }
            if (this.CreateLinesContextMenu(elements))
            {
                return;
            }
            if (this.CreateArrowsContextMenu(elements))
            {
                return;
            }
            if (this.CreateSizeArrowsContextMenu(elements))
            {
                return;
            }
            if (this.CreateBracesContextMenu(elements))
            {
                return;
            }
            if (this.CreateSingleTablesContextMenu(elements))
            {
                return;
            }
            // This fallback returns true unconditionally, so a non-null list that no specific
            // check accepts still gets the generic group menu.
            if (this.CreateDefaultElementsContextMenu(elements))
            {
                return;
            }
        }

        #endregion

        #region Private Methods

        #region UIElement

        /// <summary>
        /// Matches by the runtime type of the element's Body, not by the element itself. On a match
        /// it always returns true, even if the fill helper exits early.
        /// </summary>
        private bool CreateImageContextMenu(UIElement element)
        {
            if (!(element.Body is ImageBase))
            {
                return false;
            }

            UIElementContextMenu elementContextMenu = ImageContextMenu.Instance(this.mainAppPresenter);
            this.CreateUIElementContextMenu(elementContextMenu, element);
            return true;
        }
        /// <summary>
        /// Whether the list counts as images is decided entirely by UIElementUtilities.IsImages.
        /// The list is passed to the menu as the same reference.
        /// </summary>
        private bool CreateImagesContextMenu(List<UIElement> elements)
        {
            if (!UIElementUtilities.IsImages(elements))
            {
                return false;
            }

            UIElementsContextMenu elementsContextMenu = ImagesContextMenu.Instance(this.mainAppPresenter);
            this.CreateUIElementsContextMenu(elementsContextMenu, elements);
            return true;
        }

        private bool CreateTextContextMenu(UIElement element)
        {
            if (!(element.Body is TextBlockWithCarriage))
            {
                return false;
            }

            UIElementContextMenu elementContextMenu = TextContextMenu.Instance(this.mainAppPresenter);
            this.CreateUIElementContextMenu(elementContextMenu, element);
            return true;
        }

        private bool CreateTextsContextMenu(List<UIElement> elements)
        {
            if (!UIElementUtilities.IsTexts(elements))
            {
                return false;
            }

            UIElementsContextMenu elementsContextMenu = TextsContextMenu.Instance(this.mainAppPresenter);
            this.CreateUIElementsContextMenu(elementsContextMenu, elements);
            return true;
        }

        private bool CreateCheckBoxContextMenu(UIElement element)
        {
            if (!(element.Body is CheckBoxBase))
            {
                return false;
            }

            UIElementContextMenu elementContextMenu = CheckBoxContextMenu.Instance(this.mainAppPresenter);
            this.CreateUIElementContextMenu(elementContextMenu, element);
            return true;
        }

        private bool CreateCheckBoxsContextMenu(List<UIElement> elements)
        {
            if (!UIElementUtilities.IsCheckBoxs(elements))
            {
                return false;
            }

            UIElementsContextMenu elementsContextMenu = CheckBoxsContextMenu.Instance(this.mainAppPresenter);
            this.CreateUIElementsContextMenu(elementsContextMenu, elements);
            return true;
        }

        private bool CreateRadioButtonContextMenu(UIElement element)
        {
            if (!(element.Body is RadioButtonBase))
            {
                return false;
            }

            UIElementContextMenu elementContextMenu = RadioButtonContextMenu.Instance(this.mainAppPresenter);
            this.CreateUIElementContextMenu(elementContextMenu, element);
            return true;
        }

        private bool CreateRadioButtonsContextMenu(List<UIElement> elements)
        {
            if (!UIElementUtilities.IsRadioButtons(elements))
            {
                return false;
            }

            UIElementsContextMenu elementsContextMenu = RadioButtonsContextMenu.Instance(this.mainAppPresenter);
            this.CreateUIElementsContextMenu(elementsContextMenu, elements);
            return true;
        }

        /// <summary>
        /// Both rectangle and polygon bodies share the rectangle menu.
        /// </summary>
        private bool CreateRectangleContextMenu(UIElement element)
        {
            if (!(element.Body is RectangleBase) && !(element.Body is PolygonBase))
            {
                return false;
            }

            UIElementContextMenu elementContextMenu = RectangleContextMenu.Instance(this.mainAppPresenter);
            this.CreateUIElementContextMenu(elementContextMenu, element);
            return true;
        }

        /// <summary>
        /// UIElementUtilities.IsRectangles decides this, so whether it also accepts polygons
        /// depends on that method and not on the single-element check above.
        /// </summary>
        private bool CreateRectanglesContextMenu(List<UIElement> elements)
        {
            if (!UIElementUtilities.IsRectangles(elements))
            {
                return false;
            }

            UIElementsContextMenu elementsContextMenu = RectanglesContextMenu.Instance(this.mainAppPresenter);
            this.CreateUIElementsContextMenu(elementsContextMenu, elements);
            return true;
        }

        /// <summary>
        /// Straight and freehand line bodies both get the line menu.
        /// </summary>
        private bool CreateLineContextMenu(UIElement element)
        {
            if (!(element.Body is LineBase) && !(element.Body is FreehandLineBase))
            {
                return false;
            }

            UIElementContextMenu elementContextMenu = LineContextMenu.Instance(this.mainAppPresenter);
            this.CreateUIElementContextMenu(elementContextMenu, element);
            return true;
        }

        private bool CreateLinesContextMenu(List<UIElement> elements)
        {
            if (!UIElementUtilities.IsLines(elements))
            {
                return false;
            }

            UIElementsContextMenu elementsContextMenu = LinesContextMenu.Instance(this.mainAppPresenter);
            this.CreateUIElementsContextMenu(elementsContextMenu, elements);
            return true;
        }

        /// <summary>
        /// Checked after the line check, so an arrow body reaches this menu only if it failed the
        /// line test.
        /// </summary>
        private bool CreateArrowContextMenu(UIElement element)
        {
            if (!(element.Body is ArrowBase))
            {
                return false;
            }

            UIElementContextMenu elementContextMenu = ArrowContextMenu.Instance(this.mainAppPresenter);
            this.CreateUIElementContextMenu(elementContextMenu, element);
            return true;
        }

        private bool CreateArrowsContextMenu(List<UIElement> elements)
        {
            if (!UIElementUtilities.IsArrows(elements))
            {
                return false;
            }

            UIElementsContextMenu elementsContextMenu = ArrowsContextMenu.Instance(this.mainAppPresenter);
            this.CreateUIElementsContextMenu(elementsContextMenu, elements);
            return true;
        }

        private bool CreateSizeArrowContextMenu(UIElement element)
        {
            if (!(element.Body is SizeArrowBase))
            {
                return false;
            }

            UIElementContextMenu elementContextMenu = SizeArrowContextMenu.Instance(this.mainAppPresenter);
            this.CreateUIElementContextMenu(elementContextMenu, element);
            return true;
        }

        private bool CreateSizeArrowsContextMenu(List<UIElement> elements)
        {
            if (!UIElementUtilities.IsSizeArrows(elements))
            {
                return false;
            }

            UIElementsContextMenu elementsContextMenu = SizeArrowsContextMenu.Instance(this.mainAppPresenter);
            this.CreateUIElementsContextMenu(elementsContextMenu, elements);
            return true;
        }

        private bool CreateBraceContextMenu(UIElement element)
        {
            if (!(element.Body is BraceBase))
            {
                return false;
            }

            UIElementContextMenu elementContextMenu = BraceContextMenu.Instance(this.mainAppPresenter);
            this.CreateUIElementContextMenu(elementContextMenu, element);
            return true;
        }

        private bool CreateBracesContextMenu(List<UIElement> elements)
        {
            if (!UIElementUtilities.IsBraces(elements))
            {
                return false;
            }

            UIElementsContextMenu elementsContextMenu = BracesContextMenu.Instance(this.mainAppPresenter);
            this.CreateUIElementsContextMenu(elementsContextMenu, elements);
            return true;
        }

        /// <summary>
        /// Last specific check for a single element, and the only one that tests a concrete type
        /// name without a Base suffix.
        /// </summary>
        private bool CreateSingleTableContextMenu(UIElement element)
        {
            if (!(element.Body is SingleTable))
            {
                return false;
            }

            UIElementContextMenu elementContextMenu = SingleTableContextMenu.Instance(this.mainAppPresenter);
            this.CreateUIElementContextMenu(elementContextMenu, element);
            return true;
        }

        private bool CreateSingleTablesContextMenu(List<UIElement> elements)
        {
            if (!UIElementUtilities.IsSingleTables(elements))
            {
                return false;
            }

            UIElementsContextMenu elementsContextMenu = SingleTablesContextMenu.Instance(this.mainAppPresenter);
            this.CreateUIElementsContextMenu(elementsContextMenu, elements);
            return true;
        }

        /// <summary>
        /// No test is done here; the generic UIElementsContextMenu from its own Instance call is
        /// used for any list that reached this point.
        /// </summary>
        private bool CreateDefaultElementsContextMenu(List<UIElement> elements)
        {
            UIElementsContextMenu elementsContextMenu = UIElementsContextMenu.Instance(this.mainAppPresenter);
            this.CreateUIElementsContextMenu(elementsContextMenu, elements);
            return true;
        }

        #endregion

        #region CreateContextMenu

        //Create UIElementContextMenu
        private void CreateUIElementContextMenu(UIElementContextMenu elementContextMenu, UIElement element)
        {
            // With no main app presenter the method returns without touching the field. The caller
            // has already nulled it, so the property reads null even though the caller returned
            // true.
            if (this.mainAppPresenter == null)
            {
                return;
            }

            // A null menu is not filled but is still stored below, which makes the property null.
            if (elementContextMenu != null)
            {
                elementContextMenu.DocumentPresenter = this.pagePresenter.DocumentPresenter;
                elementContextMenu.Page = this.pagePresenter.Page;
                elementContextMenu.UIElement = element;
            }

            // Stored only after the menu holds the document presenter, page and element, so
            // readers of the property never see a half-filled menu from this path.
            this.uiElementContextMenu = elementContextMenu;
        }

        //Create UIElementsContextMenu
        private void CreateUIElementsContextMenu(UIElementsContextMenu elementsContextMenu, List<UIElement> elements)
        {
            // Mirrors the single-element helper. With no main app presenter the field keeps the
            // null set by the caller.
            if (this.mainAppPresenter == null)
            {
                return;
            }

            if (elementsContextMenu != null)
            {
                elementsContextMenu.DocumentPresenter = this.pagePresenter.DocumentPresenter;
                elementsContextMenu.Page = this.pagePresenter.Page;
                // The caller's list is assigned directly, so later changes to that list are
                // visible through the menu.
                elementsContextMenu.UIElements = elements;
            }

            // A null menu is stored as null here rather than skipped.
            this.uiElementsContextMenu = elementsContextMenu;
        }

        #endregion
        #endregion

        #region Private Members

        /// <summary>
        /// Set only by CreatePageContextMenu.
        /// </summary>
        private PageContextMenu pageContextMenu;

        /// <summary>
        /// Written by the reset in CreateUIElementContextMenu and by its fill helper.
        /// </summary>
        private UIElementContextMenu uiElementContextMenu;

        private UIElementsContextMenu uiElementsContextMenu;

        private PagePresenter pagePresenter;

        /// <summary>
        /// Copied from the page's document presenter in the constructor and never reassigned.
        /// </summary>
        private MainAppPresenter mainAppPresenter;

        #endregion
    }
}
