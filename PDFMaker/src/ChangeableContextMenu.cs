/*
 * Picks and fills the context menu for what the user right-clicked in a page view: the page
 * itself, one element, or a list of elements. The single-element and list builders test element
 * kinds in a fixed order and stop at the first match. The chosen menu goes to a shared helper,
 * which gives it the form's database, the view's current page and the selection. The helpers do
 * nothing while no form is set, so Form must be assigned before any element Create call, or those
 * menus stay null. Callers read the result through the three getter properties after calling the
 * matching Create method.
 */
using System.Collections.Generic;

namespace PDFMaker
{
	using PDFDocumentComponents;

	/// <summary>
	/// Holds the last menu built for each of the three kinds of target. Each Create call replaces
	/// only its own kind, so the other two keep whatever earlier calls left there.
	/// </summary>
	class ChangeableContextMenu
	{
		PageContextMenu m_pageContextMenu;
		UIElementContextMenu m_uiElementContextMenu;
		UIElementsContextMenu m_uiElementsContextMenu;
		/// <summary>
		/// Source of the page handed to every menu. It is set once by the constructor and is never
		/// null.
		/// </summary>
		IGraphicsPageView m_pageView;

		/// <summary>
		/// Supplies the database for element menus. While it is null, the element and element-list
		/// menus are never made current.
		/// </summary>
		MainForm m_form;
		//---------------------------------------------------------

		public ChangeableContextMenu(IGraphicsPageView pageView)
		{
			// Checked up front because every Create method and both helpers read m_pageView.Page.
			if (null == pageView)
				throw new System.ArgumentNullException("pageView");

			m_pageView = pageView;
		}
		//---------------------------------------------------------

		public MainForm Form
		{
			// Write-only. Only the two makeCurrent helpers read m_form, and both give up when it
			// is null.
			set
			{
				m_form = value;
			}
		}
		//---------------------------------------------------------

		public PageContextMenu PageContextMenu
		{
			get
			{
				return m_pageContextMenu;
			}
		}
		//---------------------------------------------------------

		public UIElementContextMenu UIElementContextMenu
		{
			get
			{
				return m_uiElementContextMenu;
			}
		}
		//---------------------------------------------------------

		public UIElementsContextMenu UIElementsContextMenu
		{
			get
			{
				return m_uiElementsContextMenu;
			}
		}
		//---------------------------------------------------------

		public void CreatePageContextMenu()
		{
			// The type is named with its namespace because this class also has a property called
			// PageContextMenu. Unlike the element menus, this one is stored whether or not a form
			// has been set.
			PageContextMenu contextMenu = PDFMaker.PageContextMenu.Instance();
			contextMenu.Page = m_pageView.Page;

			m_pageContextMenu = contextMenu;
		}
		//---------------------------------------------------------

		public void CreateUIElementContextMenu(UIElement element)
		{
			// A null element returns before the reset below, so the previously built element menu
			// stays available.
			if (null == element)
				return;

			// Cleared first, so an element that matches none of the tests below leaves the
			// property null instead of still showing the menu of an earlier element.
			m_uiElementContextMenu = null;

			// The tests run in this order and the first that returns true ends the search. An
			// element whose Body would pass two tests gets the menu of the earlier one, so
			// reordering these calls changes which menu such an element receives.
			if (tryCreateImageUIElementContextMenu(element))
				return;

			if (tryCreateTextUIElementContextMenu(element))
				return;

			if (tryCreateCheckBoxUIElementContextMenu(element))
				return;

			if (tryCreateRadioButtonUIElementContextMenu(element))
				return;

			if (tryCreateRectangleUIElementContextMenu(element))
				return;

			if (tryCreateLineUIElementContextMenu(element))
				return;

			if (tryCreateArrowUIElementContextMenu(element))
				return;

			if (tryCreateSizeArrowUIElementContextMenu(element))
				return;

			if (tryCreateBraceUIElementContextMenu(element))
				return;

			if (tryCreateSingleTableUIElementContextMenu(element))
				return;
		}
		//---------------------------------------------------------

		public void CreateUIElementsContextMenu(List<UIElement> elements)
		{
			// A null list returns before the reset, so the previously built list menu stays
			// available.
			if (null == elements)
				return;

			// Cleared first for the same reason as the single-element case, although the final
			// fallback below fills it again whenever a form is set.
			m_uiElementsContextMenu = null;

			// Each kind test is delegated to UIElementUtilities, and the first test that accepts
			// the list decides the menu.
			if (tryCreateImagesUIElementsContextMenu(elements))
				return;

			if (tryCreateTextsUIElementsContextMenu(elements))
				return;

			if (tryCreateCheckBoxsUIElementsContextMenu(elements))
				return;

			if (tryCreateRadioButtonsUIElementsContextMenu(elements))
				return;

			if (tryCreateRectanglesUIElementsContextMenu(elements))
				return;

			if (tryCreateLinesUIElementsContextMenu(elements))
				return;

			if (tryCreateArrowsUIElementsContextMenu(elements))
				return;

			if (tryCreateSizeArrowsUIElementsContextMenu(elements))
				return;

			if (tryCreateBracesUIElementsContextMenu(elements))
				return;

			if (tryCreateSingleTablesUIElementsContextMenu(elements))
				return;

			// The fallback has no type test and always returns true. A selection that no earlier
			// test accepts, such as a mixed one, therefore gets the generic menu with only the
			// common commands.
			if (tryCreateUIElementsContextMenu(elements))
				return;
		}
		//---------------------------------------------------------

		bool tryCreateImageUIElementContextMenu(UIElement element)
		{
			// The test is on the element's Body, not the element. A null Body fails every is-test
			// here and falls through to the next method.
			if (!(element.Body is ImageBase))
				return false;

			UIElementContextMenu contextMenu = ImageContextMenu.Instance();
			makeCurrentUIElementContextMenu(contextMenu, element);

			return true;
		}
		//---------------------------------------------------------

		bool tryCreateImagesUIElementsContextMenu(List<UIElement> elements)
		{
			if (!UIElementUtilities.IsImages(elements))
				return false;

			UIElementsContextMenu contextMenu = ImagesContextMenu.Instance();
			makeCurrentUIElementsContextMenu(contextMenu, elements);

			return true;
		}
		//---------------------------------------------------------

		bool tryCreateTextUIElementContextMenu(UIElement element)
		{
			if (!(element.Body is TextBlockWithCarriage))
				return false;

			UIElementContextMenu contextMenu = TextContextMenu.Instance();
			makeCurrentUIElementContextMenu(contextMenu, element);

			return true;
		}
		//---------------------------------------------------------

		bool tryCreateTextsUIElementsContextMenu(List<UIElement> elements)
		{
			if (!UIElementUtilities.IsTexts(elements))
				return false;

			UIElementsContextMenu contextMenu = TextsContextMenu.Instance();
			makeCurrentUIElementsContextMenu(contextMenu, elements);

			return true;
		}
		//---------------------------------------------------------

		bool tryCreateCheckBoxUIElementContextMenu(UIElement element)
		{
			if (!(element.Body is CheckBoxBase))
				return false;

			UIElementContextMenu contextMenu = CheckBoxContextMenu.Instance();
			makeCurrentUIElementContextMenu(contextMenu, element);

			return true;
		}
		//---------------------------------------------------------

		bool tryCreateCheckBoxsUIElementsContextMenu(List<UIElement> elements)
		{
			if (!UIElementUtilities.IsCheckBoxs(elements))
				return false;

			// CheckBoxsContextMenu.Instance returns one shared object, so the settings made by the
			// helper overwrite those left by any earlier selection.
			UIElementsContextMenu contextMenu = CheckBoxsContextMenu.Instance();
			makeCurrentUIElementsContextMenu(contextMenu, elements);

			return true;
		}
		//---------------------------------------------------------

		bool tryCreateRadioButtonUIElementContextMenu(UIElement element)
		{
			if (!(element.Body is RadioButtonBase))
				return false;

			UIElementContextMenu contextMenu = RadioButtonContextMenu.Instance();
			makeCurrentUIElementContextMenu(contextMenu, element);

			return true;
		}
		//---------------------------------------------------------

		bool tryCreateRadioButtonsUIElementsContextMenu(List<UIElement> elements)
		{
			if (!UIElementUtilities.IsRadioButtons(elements))
				return false;

			UIElementsContextMenu contextMenu = RadioButtonsContextMenu.Instance();
			makeCurrentUIElementsContextMenu(contextMenu, elements);

			return true;
		}
		//---------------------------------------------------------

		bool tryCreateRectangleUIElementContextMenu(UIElement element)
		{
			// Polygons share the rectangle menu; a Body of either type is accepted.
			if (!(element.Body is RectangleBase) && !(element.Body is PolygonBase))
				return false;

			UIElementContextMenu contextMenu = RectangleContextMenu.Instance();
			makeCurrentUIElementContextMenu(contextMenu, element);

			return true;
		}
		//---------------------------------------------------------

		bool tryCreateRectanglesUIElementsContextMenu(List<UIElement> elements)
		{
			if (!UIElementUtilities.IsRectangles(elements))
				return false;

			UIElementsContextMenu contextMenu = RectanglesContextMenu.Instance();
			makeCurrentUIElementsContextMenu(contextMenu, elements);

			return true;
		}
		//---------------------------------------------------------

		bool tryCreateLineUIElementContextMenu(UIElement element)
		{
			// Freehand lines share the line menu with straight lines.
			if (!(element.Body is LineBase) && !(element.Body is FreehandLineBase))
				return false;

			UIElementContextMenu contextMenu = LineContextMenu.Instance();
			makeCurrentUIElementContextMenu(contextMenu, element);

			return true;
		}
		//---------------------------------------------------------

		bool tryCreateLinesUIElementsContextMenu(List<UIElement> elements)
		{
			if (!UIElementUtilities.IsLines(elements))
				return false;

			UIElementsContextMenu contextMenu = LinesContextMenu.Instance();
			makeCurrentUIElementsContextMenu(contextMenu, elements);

			return true;
		}
		//---------------------------------------------------------

		bool tryCreateArrowUIElementContextMenu(UIElement element)
		{
			if (!(element.Body is ArrowBase))
				return false;

			UIElementContextMenu contextMenu = ArrowContextMenu.Instance();
			makeCurrentUIElementContextMenu(contextMenu, element);

			return true;
		}
		//---------------------------------------------------------

		bool tryCreateArrowsUIElementsContextMenu(List<UIElement> elements)
		{
			if (!UIElementUtilities.IsArrows(elements))
				return false;

			UIElementsContextMenu contextMenu = ArrowsContextMenu.Instance();
			makeCurrentUIElementsContextMenu(contextMenu, elements);

			return true;
		}
		//---------------------------------------------------------

		bool tryCreateSizeArrowUIElementContextMenu(UIElement element)
		{
			if (!(element.Body is SizeArrowBase))
				return false;

			UIElementContextMenu contextMenu = SizeArrowContextMenu.Instance();
			makeCurrentUIElementContextMenu(contextMenu, element);

			return true;
		}
		//---------------------------------------------------------

		bool tryCreateSizeArrowsUIElementsContextMenu(List<UIElement> elements)
		{
			if (!UIElementUtilities.IsSizeArrows(elements))
				return false;

			UIElementsContextMenu contextMenu = SizeArrowsContextMenu.Instance();
			makeCurrentUIElementsContextMenu(contextMenu, elements);

			return true;
		}
		//---------------------------------------------------------

		bool tryCreateBraceUIElementContextMenu(UIElement element)
		{
			if (!(element.Body is BraceBase))
				return false;

			UIElementContextMenu contextMenu = BraceContextMenu.Instance();
			makeCurrentUIElementContextMenu(contextMenu, element);

			return true;
		}
		//---------------------------------------------------------

		bool tryCreateBracesUIElementsContextMenu(List<UIElement> elements)
		{
			if (!UIElementUtilities.IsBraces(elements))
				return false;

			UIElementsContextMenu contextMenu = BracesContextMenu.Instance();
			makeCurrentUIElementsContextMenu(contextMenu, elements);

			return true;
		}
		//---------------------------------------------------------

		bool tryCreateSingleTableUIElementContextMenu(UIElement element)
		{
			if (!(element.Body is SingleTable))
				return false;

			UIElementContextMenu contextMenu = SingleTableContextMenu.Instance();
			makeCurrentUIElementContextMenu(contextMenu, element);

			return true;
		}
		//---------------------------------------------------------

		bool tryCreateSingleTablesUIElementsContextMenu(List<UIElement> elements)
		{
			if (!UIElementUtilities.IsSingleTables(elements))
				return false;

			UIElementsContextMenu contextMenu = SingleTablesContextMenu.Instance();
			makeCurrentUIElementsContextMenu(contextMenu, elements);

			return true;
		}
		//---------------------------------------------------------

		bool tryCreateUIElementsContextMenu(List<UIElement> elements)
		{
			// UIElementsContextMenu.Instance creates the generic menu once and returns that same
			// object on later calls.
			UIElementsContextMenu contextMenu = UIElementsContextMenu.Instance();
			makeCurrentUIElementsContextMenu(contextMenu, elements);

			return true;
		}
		//---------------------------------------------------------

		void makeCurrentUIElementContextMenu(UIElementContextMenu elementContextMenu, UIElement element)
		{
			// Returning here leaves m_uiElementContextMenu at the null the caller set, so no
			// element menu is shown.
			if (null == m_form)
				return;

			// A null menu skips the setters but is still stored below, which leaves the property
			// null.
			if (null != elementContextMenu)
			{
				elementContextMenu.Database = m_form.Database;
				elementContextMenu.Page = m_pageView.Page;
				elementContextMenu.UIElement = element;
			}

			m_uiElementContextMenu = elementContextMenu;
		}
		//---------------------------------------------------------

		void makeCurrentUIElementsContextMenu(UIElementsContextMenu elementsContextMenu, List<UIElement> elements)
		{
			// Returning here leaves m_uiElementsContextMenu null, even though the fallback
			// reported success.
			if (null == m_form)
				return;

			// On UIElementsContextMenu, the Database setter only stores its value, while Page and
			// UIElements each call Update when the value differs. Setting the elements last means
			// the final refresh sees the new page and the new list. Passing the same List object
			// again triggers no refresh from UIElements.
			if (null != elementsContextMenu)
			{
				elementsContextMenu.Database = m_form.Database;
				elementsContextMenu.Page = m_pageView.Page;
				// On CheckBoxsContextMenu and ShapesContextMenu, this setter throws
				// ArgumentException if any Body has the wrong type. The assignment below is then
				// never reached.
				elementsContextMenu.UIElements = elements;
			}

			// Stored even when elementsContextMenu is null, which clears the current list menu.
			m_uiElementsContextMenu = elementsContextMenu;
		}
	}
}
