using System;
using System.Collections.Generic;

using System.Windows.Forms;

using PDFDocumentComponents;

namespace PDFMaker
{
	/// <summary>
	/// Changes toolbars according to the UIElement type.
	/// </summary>
	internal class ChangeableToolbar
	{
		#region Construction and destruction

		public ChangeableToolbar(MainForm form)
		{
			if (null == form) throw new ArgumentNullException("form");
			m_form = form;
		}

		#endregion

		#region Properties

		public FileToolbar FileToolbar
		{
			get
			{
				return m_fileToolbar;
			}
		}

		public EditToolbar EditToolbar
		{
			get
			{
				return m_editToolbar;
			}
		}

		public DocumentToolbar DocumentToolbar
		{
			get
			{
				return m_documentToolbar;
			}
		}

		public AddToolbar AddToolbar
		{
			get
			{
				return m_addToolbar;
			}
		}

		public UIElementToolbar UIElementToolbar
		{
			get
			{
				return m_uiElementToolbar;
			}
		}

		public UIElementsToolbar UIElementsToolbar
		{
			get
			{
				return m_uiElementsToolbar;
			}
		}

		public bool AllowEditDocument
		{
			get
			{
				return m_allowEditDocument;
			}
			set
			{
				m_allowEditDocument = value;
			}
		}

		#endregion

		#region Methods

		public void SetDisplayStyle(ToolStripItemDisplayStyle displayStyle)
		{
			m_displayStyle = displayStyle;

			UpdateDisplayStyle();
		}

		public void UpdateDisplayStyle()
		{
			if (null != m_fileToolbar) m_fileToolbar.DisplayStyle = m_displayStyle;
			if (null != m_editToolbar) m_editToolbar.DisplayStyle = m_displayStyle;
			if (null != m_documentToolbar) m_documentToolbar.DisplayStyle = m_displayStyle;
			if (null != m_addToolbar) m_addToolbar.DisplayStyle = m_displayStyle;
			if (null != m_uiElementToolbar) m_uiElementToolbar.DisplayStyle = m_displayStyle;
			if (null != m_uiElementsToolbar) m_uiElementsToolbar.DisplayStyle = m_displayStyle;
		}
		/// <summary>
		/// Create toolbars.
		/// </summary>
		public void CreateToolbar(bool app, bool doc, bool page, bool elem)
		{
			if (app)
			{
				createFileToolbar();
			}

			if (doc)
			{
				createEditToolbar();
				createDocumentToolbar();
				createAddToolbar();
			}

			if (page)
			{
			}

			if (elem)
			{
				createUIElementToolbar();
				createUIElementsToolbar();
			}
		}

		/// <summary>
		/// Update toolbars.
		/// </summary>
		public void UpdateToolbar(bool app, bool doc, bool page, bool elem)
		{
			if (app)
			{
				updateFileToolbar();
			}

			if (doc)
			{
				updateEditToolbar();
				updateDocumentToolbar();
				updateAddToolbar();
			}

			if (page)
			{
			}

			if (elem)
			{
				updateUIElementToolbar();
				updateUIElementsToolbar();
			}
		}

		#endregion

		#region Custom private methods

		/// <summary>
		/// Gets the document from document view or null.
		/// </summary>
		private GraphicsDocument getDocument()
		{
			if (null == m_form.DocumentView) return null;

			GraphicsDocument document = m_form.DocumentView.Document;

			return document;
		}

		/// <summary>
		/// Gets the active UIElement from document view or null.
		/// </summary>
		private UIElement getElement()
		{
			if (null == m_form.DocumentView) return null;
			if (null == m_form.DocumentView.SelectedPageView) return null;

			UIElement element = m_form.DocumentView.SelectedPageView.GetActiveElement();

			return element;
		}

		/// <summary>
		/// Gets the selected UIElements from document view or null.
		/// </summary>
		private List<UIElement> getElements()
		{
			if (null == m_form.DocumentView) return null;
			if (null == m_form.DocumentView.SelectedPageView) return null;

			List<UIElement> elems = m_form.DocumentView.SelectedPageView.GetSelectedElements();

			return elems;
		}

		/// <summary>
		/// Create file toolbar.
		/// </summary>
		private void createFileToolbar()
		{
			FileToolbar fileToolbar = PDFMaker.FileToolbar.Instance();
			fileToolbar.Form = m_form;

			m_fileToolbar = fileToolbar;
		}

		/// <summary>
		/// Create edit toolbar.
		/// </summary>
		private void createEditToolbar()
		{
			EditToolbar editToolbar = PDFMaker.EditToolbar.Instance();
			editToolbar.Document = getDocument();
			m_editToolbar = editToolbar;
		}

		/// <summary>
		/// Create document toolbar.
		/// </summary>
		private void createDocumentToolbar()
		{
			DocumentToolbar documentToolbar = PDFMaker.DocumentToolbar.Instance();
			documentToolbar.Document = getDocument();
			m_documentToolbar = documentToolbar;
		}

		/// <summary>
		/// Create add toolbar.
		/// </summary>
		private void createAddToolbar()
		{
			AddToolbar addToolbar = PDFMaker.AddToolbar.Instance();
			addToolbar.Document = getDocument();
			m_addToolbar = addToolbar;
		}

		/// <summary>
		/// Creates UI element toolbar.
		/// </summary>
		private void createUIElementToolbar()
		{
			// With no active element the current single-element toolbar is left as it was.
			UIElement element = getElement();

			// No active element.
			if (null == element) return;

			// Cleared before the checks so that a body matching none of them leaves no toolbar
			// from the previous element.
			m_uiElementToolbar = null;

			// Checks run in this order and the first match wins; an element whose body fits more
			// than one type gets the earlier toolbar.
			if (tryCreateImageUIElementToolbar(element)) return;
			if (tryCreateTextUIElementToolbar(element)) return;
			if (tryCreateCheckBoxUIElementToolbar(element)) return;
			if (tryCreateRadioButtonUIElementToolbar(element)) return;
			if (tryCreateRectangleUIElementToolbar(element)) return;
			if (tryCreateLineUIElementToolbar(element)) return;
			if (tryCreateArrowUIElementToolbar(element)) return;
			if (tryCreateSizeArrowUIElementToolbar(element)) return;
			if (tryCreateBraceUIElementToolbar(element)) return;
			if (tryCreateSingleTableUIElementToolbar(element)) return;
		}

		/// <summary>
		/// Creates UI element toolbar.
		/// </summary>
		private void createUIElementsToolbar()
		{
			UIElement element = getElement();

			// Active element - no UIElementsToolbars
			if (null != element) return;

			List<UIElement> elements = getElements();

			// No selected elements - no UIElementsToolbars.
			if (null == elements) return;

			m_uiElementsToolbar = null;

			if (tryCreateImagesUIElementsToolbar(elements)) return;
			if (tryCreateTextsUIElementsToolbar(elements)) return;
			if (tryCreateCheckBoxsUIElementsToolbar(elements)) return;
			if (tryCreateRadioButtonsUIElementsToolbar(elements)) return;
			if (tryCreateRectanglesUIElementsToolbar(elements)) return;
			if (tryCreateLinesUIElementsToolbar(elements)) return;
			if (tryCreateArrowsUIElementsToolbar(elements)) return;
			if (tryCreateSizeArrowsUIElementsToolbar(elements)) return;
			if (tryCreateBracesUIElementsToolbar(elements)) return;
			if (tryCreateSingleTablesUIElementsToolbar(elements)) return;
			// Last fallback that always succeeds, so any selection not all of one kind gets the
			// generic toolbar.
			if (tryCreateUIElementsToolbar(elements)) return;
		}

		/// <summary>
		/// Tries to create image UI element toolbar.
		/// Only for the active element.
		/// </summary>
		private bool tryCreateImageUIElementToolbar(UIElement element)
		{
			// Only the runtime type of the body decides; toolbars come from Instance() and are
			// reused rather than built anew.
			if (!(element.Body is ImageBase)) return false;

			UIElementToolbar toolbar = ImageToolbar.Instance();
			makeCurrentUIElementToolbar(toolbar, element);

			return true;
		}

		/// <summary>
		/// Tries to create image UI elements toolbar.
		/// Only for the multiple elements.
		/// </summary>
		private bool tryCreateImagesUIElementsToolbar(List<UIElement> elements)
		{
			if (!elements.IsImages()) return false;

			UIElementsToolbar toolbar = ImagesToolbar.Instance();
			makeCurrentUIElementsToolbar(toolbar, elements);

			return true;
		}

		/// <summary>
		/// Tries to create text UI element toolbar.
		/// Only for the active element.
		/// </summary>
		private bool tryCreateTextUIElementToolbar(UIElement element)
		{
			if (!(element.Body is TextBlockWithCarriage)) return false;

			UIElementToolbar toolbar = TextToolbar.Instance();
			makeCurrentUIElementToolbar(toolbar, element);

			return true;
		}

		/// <summary>
		/// Tries to create text UI element toolbar.
		/// Only for the multiple elements.
		/// </summary>
		private bool tryCreateTextsUIElementsToolbar(List<UIElement> elements)
		{
			if (!elements.IsTexts()) return false;

			UIElementsToolbar toolbar = TextsToolbar.Instance();
			makeCurrentUIElementsToolbar(toolbar, elements);

			return true;
		}

		/// <summary>
		/// Tries to create check box UI element toolbar.
		/// Only for the active element.
		/// </summary>
		private bool tryCreateCheckBoxUIElementToolbar(UIElement element)
		{
			if (!(element.Body is CheckBoxBase)) return false;

			UIElementToolbar toolbar = CheckBoxToolbar.Instance();
			makeCurrentUIElementToolbar(toolbar, element);

			return true;
		}

		/// <summary>
		/// Tries to create check box UI element toolbar.
		/// Only for the multiple elements.
		/// </summary>
		private bool tryCreateCheckBoxsUIElementsToolbar(List<UIElement> elements)
		{
			if (!elements.IsCheckBoxs()) return false;

			UIElementsToolbar toolbar = CheckBoxsToolbar.Instance();
			makeCurrentUIElementsToolbar(toolbar, elements);

			return true;
		}

		/// <summary>
		/// Tries to create radio button UI element toolbar.
		/// Only for the active element.
		/// </summary>
		private bool tryCreateRadioButtonUIElementToolbar(UIElement element)
		{
			if (!(element.Body is RadioButtonBase)) return false;

			UIElementToolbar toolbar = RadioButtonToolbar.Instance();
			makeCurrentUIElementToolbar(toolbar, element);

			return true;
		}

		/// <summary>
		/// Tries to create radio button UI element toolbar.
		/// Only for the multiple elements.
		/// </summary>
		private bool tryCreateRadioButtonsUIElementsToolbar(List<UIElement> elements)
		{
			if (!elements.IsRadioButtons()) return false;

			UIElementsToolbar toolbar = RadioButtonsToolbar.Instance();
			makeCurrentUIElementsToolbar(toolbar, elements);

			return true;
		}

		/// <summary>
		/// Tries to create rectangle UI element toolbar.
		/// Only for the active element.
		/// </summary>
		private bool tryCreateRectangleUIElementToolbar(UIElement element)
		{
			// Polygons share the rectangle toolbar.
			if (!(element.Body is RectangleBase) && !(element.Body is PolygonBase)) return false;

			UIElementToolbar toolbar = RectangleToolbar.Instance();
			makeCurrentUIElementToolbar(toolbar, element);

			return true;
		}

		/// <summary>
		/// Tries to create rectangle UI element toolbar.
		/// Only for the multiple elements.
		/// </summary>
		private bool tryCreateRectanglesUIElementsToolbar(List<UIElement> elements)
		{
			if (!elements.IsRectangles()) return false;

			UIElementsToolbar toolbar = RectanglesToolbar.Instance();
			makeCurrentUIElementsToolbar(toolbar, elements);

			return true;
		}

		/// <summary>
		/// Tries to create line UI element toolbar.
		/// Only for the active element.
		/// </summary>
		private bool tryCreateLineUIElementToolbar(UIElement element)
		{
			// Freehand lines share the line toolbar.
			if (!(element.Body is LineBase) && !(element.Body is FreehandLineBase)) return false;

			UIElementToolbar toolbar = LineToolbar.Instance();
			makeCurrentUIElementToolbar(toolbar, element);

			return true;
		}

		/// <summary>
		/// Tries to create line UI element toolbar.
		/// Only for the multiple elements.
		/// </summary>
		private bool tryCreateLinesUIElementsToolbar(List<UIElement> elements)
		{
			if (!elements.IsLines()) return false;

			UIElementsToolbar toolbar = LinesToolbar.Instance();
			makeCurrentUIElementsToolbar(toolbar, elements);

			return true;
		}

		/// <summary>
		/// Tries to create arrow UI element toolbar.
		/// Only for the active element.
		/// </summary>
		private bool tryCreateArrowUIElementToolbar(UIElement element)
		{
			if (!(element.Body is ArrowBase)) return false;

			UIElementToolbar toolbar = ArrowToolbar.Instance();
			makeCurrentUIElementToolbar(toolbar, element);

			return true;
		}

		/// <summary>
		/// Tries to create arrow UI element toolbar.
		/// Only for the multiple elements.
		/// </summary>
		private bool tryCreateArrowsUIElementsToolbar(List<UIElement> elements)
		{
			if (!elements.IsArrows()) return false;

			UIElementsToolbar toolbar = ArrowsToolbar.Instance();
			makeCurrentUIElementsToolbar(toolbar, elements);

			return true;
		}

		/// <summary>
		/// Tries to create size arrow UI element toolbar.
		/// Only for the active element.
		/// </summary>
		private bool tryCreateSizeArrowUIElementToolbar(UIElement element)
		{
			if (!(element.Body is SizeArrowBase)) return false;

			UIElementToolbar toolbar = SizeArrowToolbar.Instance();
			makeCurrentUIElementToolbar(toolbar, element);

			return true;
		}

		/// <summary>
		/// Tries to create size arrow UI element toolbar.
		/// Only for the multiple elements.
		/// </summary>
		private bool tryCreateSizeArrowsUIElementsToolbar(List<UIElement> elements)
		{
			if (!elements.IsSizeArrows()) return false;

			UIElementsToolbar toolbar = SizeArrowsToolbar.Instance();
			makeCurrentUIElementsToolbar(toolbar, elements);

			return true;
		}

		/// <summary>
		/// Tries to create brace UI element toolbar.
		/// Only for the active element.
		/// </summary>
		private bool tryCreateBraceUIElementToolbar(UIElement element)
		{
			if (!(element.Body is BraceBase)) return false;

			UIElementToolbar toolbar = BraceToolbar.Instance();
			makeCurrentUIElementToolbar(toolbar, element);

			return true;
		}

		/// <summary>
		/// Tries to create brace UI element toolbar.
		/// Only for the multiple elements.
		/// </summary>
		private bool tryCreateBracesUIElementsToolbar(List<UIElement> elements)
		{
			if (!elements.IsBraces()) return false;

			UIElementsToolbar toolbar = BracesToolbar.Instance();
			makeCurrentUIElementsToolbar(toolbar, elements);

			return true;
		}

		/// <summary>
		/// Tries to create SingleTable UI element toolbar.
		/// Only for the active element.
		/// </summary>
		private bool tryCreateSingleTableUIElementToolbar(UIElement element)
		{
			if (!(element.Body is SingleTable)) return false;

			UIElementToolbar toolbar = SingleTableToolbar.Instance();
			makeCurrentUIElementToolbar(toolbar, element);

			return true;
		}

		/// <summary>
		/// Tries to create SingleTable UI element toolbar.
		/// Only for the multiple elements.
		/// </summary>
		private bool tryCreateSingleTablesUIElementsToolbar(List<UIElement> elements)
		{
			if (!elements.IsSingleTables()) return false;

			UIElementsToolbar toolbar = SingleTablesToolbar.Instance();
			makeCurrentUIElementsToolbar(toolbar, elements);

			return true;
		}

		/// <summary>
		/// Tries to create UI element toolbar.
		/// Only for the multiple elements.
		/// </summary>
		private bool tryCreateUIElementsToolbar(List<UIElement> elements)
		{
			UIElementsToolbar toolbar = PDFMaker.UIElementsToolbar.Instance();
			makeCurrentUIElementsToolbar(toolbar, elements);

			return true;
		}

		/// <summary>
		/// Instead of creating create element toolbar, makes a toolbar current.
		/// </summary>
		private void makeCurrentUIElementToolbar(UIElementToolbar elementToolbar, UIElement element)
		{
			// Refresh.
			if (null != elementToolbar)
			{
				// The reused toolbar is pointed at the current element so it shows that element's
				// values.
				elementToolbar.UIElement = element;
			}

			m_uiElementToolbar = elementToolbar;
		}

		/// <summary>
		/// Instead of creating create element toolbar, makes a toolbar current.
		/// </summary>
		private void makeCurrentUIElementsToolbar(UIElementsToolbar elementsToolbar, List<UIElement> elements)
		{
			// Refresh.
			if (null != elementsToolbar)
			{
				elementsToolbar.UIElements = elements;
			}

			m_uiElementsToolbar = elementsToolbar;
		}

		/// <summary>
		/// Updates the file toolbar.
		/// </summary>
		private void updateFileToolbar()
		{
			if (null == m_fileToolbar) return;
			
			m_fileToolbar.Form = m_form;
			m_fileToolbar.Update();
		}

		/// <summary>
		/// Updates the edit toolbar.
		/// </summary>
		private void updateEditToolbar()
		{
			if (null == m_editToolbar) return;
			
			m_editToolbar.Document = getDocument();
			m_editToolbar.Update();
		}

		/// <summary>
		/// Updates the document toolbar.
		/// </summary>
		private void updateDocumentToolbar()
		{
			if (null == m_documentToolbar) return;
			
			m_documentToolbar.Document = getDocument();
			m_documentToolbar.Update();
		}

		/// <summary>
		/// Updates the add toolbar.
		/// </summary>
		private void updateAddToolbar()
		{
			if (null == m_addToolbar) return;
			
			m_addToolbar.Document = getDocument();
			m_addToolbar.Update();
		}

		/// <summary>
		/// Updates the UI element toolbar.
		/// </summary>
		private void updateUIElementToolbar()
		{
			if (null == m_uiElementToolbar) return;
			
			UIElement element = getElement();
			m_uiElementToolbar.UIElement = element;
			m_uiElementToolbar.Update();
		}

		/// <summary>
		/// Updates the UI element toolbar.
		/// </summary>
		private void updateUIElementsToolbar()
		{
			// Does nothing if no multi-element toolbar was ever created; CreateToolbar must run
			// first.
			if (null == m_uiElementsToolbar) return;
			
			UIElement element = getElement();
			// When an element is active the toolbar gets null instead of the selection, matching
			// the rule that it is for multiple elements only.
			List<UIElement> elements = null;
			if (null == element)
			{
				// Multiple elements selected.
				elements = getElements();
			}
			m_uiElementsToolbar.UIElements = elements;
			m_uiElementsToolbar.Update();
		}

		#endregion
		#region Fields

		private FileToolbar m_fileToolbar;
		private EditToolbar m_editToolbar;
		private DocumentToolbar m_documentToolbar;
		private AddToolbar m_addToolbar;
		private UIElementToolbar m_uiElementToolbar;
		private UIElementsToolbar m_uiElementsToolbar;
		private MainForm m_form;
		private bool m_allowEditDocument;
		private ToolStripItemDisplayStyle m_displayStyle;

		#endregion
	}
}
