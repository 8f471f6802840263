/*
 * Builds the WinForms context-menu items for selections of page elements and keeps the commands
 * behind them pointed at the current selection. UIContextMenu fixes the construction order:
 * commands are created first, then the items that wrap them. UIElementsContextMenu supplies cut,
 * copy, paste, delete, freeze and layer ordering. ShapesContextMenu adds fill, stroke, line-width
 * and font-colour commands, and CheckBoxsContextMenu adds a check command and a colour submenu.
 * Each class keeps one shared instance, and setting Page or UIElements calls Update, which runs
 * down the override chain to hand the document, pages, elements and shapes to the commands.
 */
using System.Collections.Generic;

namespace PDFMaker
{
	using System.Windows.Forms;
	using System.Drawing;

	using PDFDocumentComponents;

	#region Abstract Classes

	/// <summary>
	/// Base for menus whose item array is built once, in the constructor, and whose commands are
	/// retargeted later through Update.
	/// </summary>
	abstract class UIContextMenu
	{
		/// <summary>
		/// Null until create() finishes. The Update overrides test it so they skip work while no
		/// items exist.
		/// </summary>
		protected ToolStripItem[] m_items;
		//---------------------------------------------------------

		public abstract void Update();

		protected abstract void createCommand();
		protected abstract void create();
		//---------------------------------------------------------

		protected UIContextMenu()
		{
			// Both are virtual calls from the base constructor, so the overrides run before any
			// derived constructor body and can rely only on fields they set themselves. Commands
			// must come first because create() passes the command objects into the items.
			// Reversed, the items would get null commands, and the freeze item's CheckedChanged
			// subscription would throw NullReferenceException.
			createCommand();
			create();
		}
		//---------------------------------------------------------

		public ToolStripItem[] Items
		{
			get
			{
				return m_items;
			}
		}
		//---------------------------------------------------------

		protected MyToolStripMenuItem createMyToolStripMenuItem(string text, Command command)
		{
			MyToolStripMenuItem myToolStripMenuItem = new MyToolStripMenuItem();
			myToolStripMenuItem.Text = text;
			myToolStripMenuItem.Command = command;

			return myToolStripMenuItem;
		}
		//---------------------------------------------------------

		protected MyToolStripMenuItem createMyToolStripMenuItem(string text, string imageName, Command command)
		{
			MyToolStripMenuItem myToolStripMenuItem = new MyToolStripMenuItem();
			myToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
			// ImageKey is looked up in the image list of the strip that shows the item, so the
			// file name must be a key there. Silver pixels of that image are drawn transparent.
			myToolStripMenuItem.ImageKey = imageName;
			myToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Silver;
			myToolStripMenuItem.Text = text;
			myToolStripMenuItem.Command = command;

			return myToolStripMenuItem;
		}
		//---------------------------------------------------------

		protected void setTextMyToolStripMenuItem(MyToolStripMenuItem myToolStripMenuItem, string text)
		{
			myToolStripMenuItem.Text = text;
		}
		//---------------------------------------------------------

		protected ToolStripSeparator createToolStripSeparator()
		{
			ToolStripSeparator toolStripSeparator = new ToolStripSeparator();
			return toolStripSeparator;
		}
	}
	#endregion

	#region  UIElements

	class UIElementsContextMenu : UIContextMenu
	{
		/// <summary>
		/// Each subclass declares its own m_instance, hiding this one, so every menu type gets a
		/// separate shared object.
		/// </summary>
		static UIElementsContextMenu m_instance;

		protected Database m_database;
		/// <summary>
		/// Page set by the caller through the Page setter. Cut, copy and delete take it directly,
		/// and paste takes its document.
		/// </summary>
		protected GraphicsPage m_page;
		/// <summary>
		/// Current selection. The same List reference is handed to the commands without copying.
		/// </summary>
		protected List<UIElement> m_elements;
			
		/// <summary>
		/// Kept so the freeze command's CheckedChanged handler can relabel this item later.
		/// </summary>
		MyToolStripMenuItem m_freezeToolStripMenuItem;
		FreezeElementsCommand m_freezeElementsCommand;
		ToFrontElementsCommand m_toFrontElementsCommand;
		ForwardElementsCommand m_forwardElementsCommand;
		ToBackElementsCommand m_toBackElementsCommand;
		BackwardElementsCommand m_backwardElementsCommand;
		CutElementsCommand m_cutElementsCommand;
		CopyElementsCommand m_copyElementsCommand;
		PasteCommand m_pasteCommand;
		DeleteElementsCommand m_deleteElementsCommand;
		//---------------------------------------------------------

		public UIElementsContextMenu()
		{
		}
		//---------------------------------------------------------

		public Database Database
		{
			set
			{
				m_database = value;
			}
		}
		//---------------------------------------------------------

		public GraphicsPage Page
		{
			set
			{
				// An equal value returns before Update, so assigning the same page again does not
				// refresh the commands.
				if (m_page == value)
					return;

				m_page = value;

				Update();
			}
		}
		//---------------------------------------------------------

		public virtual List<UIElement> UIElements
		{
			get
			{
				return m_elements;
			}

			set
			{
				// Reference comparison: the same List object, even after its contents change, does
				// not trigger Update.
				if (m_elements == value)
					return;

				m_elements = value;

				Update();
			}
		}
		//---------------------------------------------------------

		public static UIElementsContextMenu Instance()
		{
			// Created on first use. Every later call returns the same object, whose page and
			// elements are replaced by the next selection.
			if (null == m_instance)
			{
				m_instance = new UIElementsContextMenu();
			}

			return m_instance;
		}
		//---------------------------------------------------------

		public override void Update()
		{
			// Skips refreshing when no items have been built yet.
			if (null == m_items)
				return;

			// Paste needs only the document from m_page, the layer commands need the first
			// element's page, and the remaining commands need the element list.
			setDocument();
			setPage();
			setElements();
		}
		//---------------------------------------------------------

		protected override void createCommand()
		{
			m_freezeElementsCommand = new FreezeElementsCommand();
			m_toFrontElementsCommand = new ToFrontElementsCommand();
			m_forwardElementsCommand = new ForwardElementsCommand();
			m_toBackElementsCommand = new ToBackElementsCommand();
			m_backwardElementsCommand = new BackwardElementsCommand();
			m_cutElementsCommand = new CutElementsCommand();
			m_copyElementsCommand = new CopyElementsCommand();
			m_pasteCommand = new PasteCommand();
			m_deleteElementsCommand = new DeleteElementsCommand();
		}
		//---------------------------------------------------------

		protected override void create()
		{
			// General items always come first, followed by whatever a subclass adds in
			// specialCreate.
			ToolStripItem[] generalItems = generalCreate();
			ToolStripItem[] specialItems = specialCreate();

			List<ToolStripItem>  items = new List<ToolStripItem>();
			
			items.AddRange(generalItems);
			items.AddRange(specialItems);

			m_items = items.ToArray();
		}
		//---------------------------------------------------------

		protected ToolStripItem[] generalCreate()
		{
			// Menu order: cut, copy, paste, delete, a separator, freeze or unfreeze, then the
			// Layer submenu.
			ToolStripItem[] generalItems =
			{
				createCutToolStripMenuItem(),
				createCopyToolStripMenuItem(),
				createPasteToolStripMenuItem(),
				createDeleteToolStripMenuItem(),
				createToolStripSeparator(),
				createFreezeToolStripMenuItem(),
				createLayerToolStripMenuItem()
			};

			return generalItems;
		}
		//---------------------------------------------------------

		protected virtual ToolStripItem[] specialCreate()
		{
			// Empty here, so the generic menu shows only the general items.
			ToolStripItem[] speciaItems =
			{
			};
				
			return speciaItems;
		}
		//---------------------------------------------------------

		void setElements()
		{
			// Paste is not given the elements; it receives only a document, in setDocument.
			m_freezeElementsCommand.Elements = m_elements;
			m_toFrontElementsCommand.Elements = m_elements;
			m_forwardElementsCommand.Elements = m_elements;
			m_toBackElementsCommand.Elements = m_elements;
			m_backwardElementsCommand.Elements = m_elements;
			m_cutElementsCommand.Elements = m_elements;
			m_copyElementsCommand.Elements = m_elements;
			m_deleteElementsCommand.Elements = m_elements;
		}
		//---------------------------------------------------------

		void setPage()
		{
			GraphicsPage graphicsPage = null;

			// Layer commands use the page of the first element's Body, which can differ from
			// m_page. For a null or empty list, or a page that is not a GraphicsPage, they get
			// null. Example: for a list of three elements, all four layer commands get
			// elements[0].Body.Page.
			if ((null != m_elements) && (0 != m_elements.Count))
			{
				graphicsPage = m_elements[0].Body.Page as GraphicsPage;
			}

			m_toFrontElementsCommand.Page = graphicsPage;
			m_forwardElementsCommand.Page = graphicsPage;
			m_toBackElementsCommand.Page = graphicsPage;
			m_backwardElementsCommand.Page = graphicsPage;

			// Cut, copy and delete use the page passed in through the Page setter instead of the
			// element's page.
			m_cutElementsCommand.Page = m_page;
			m_copyElementsCommand.Page = m_page;
			m_deleteElementsCommand.Page = m_page;
		}
		//---------------------------------------------------------

		void setDocument()
		{
			GraphicsDocument graphicsDocument = null;

			// With no page, paste gets a null document. Its document does not depend on any
			// element being selected.
			if (null != m_page)
			{
				graphicsDocument = m_page.Document as GraphicsDocument;
			}
                
			m_pasteCommand.Document = graphicsDocument;
		}
		//---------------------------------------------------------

		MyToolStripMenuItem createFreezeToolStripMenuItem()
		{
			// The label comes from the command's current Checked state and is kept in step
			// afterwards by the CheckedChanged handler.
			string text = getTextFreeze();
			m_freezeToolStripMenuItem = createMyToolStripMenuItem(text, @"fix.png", m_freezeElementsCommand);
			m_freezeElementsCommand.CheckedChanged += new System.EventHandler(m_freezeElementsCommand_CheckedChanged);

			return m_freezeToolStripMenuItem;
		}
		//---------------------------------------------------------

		void m_freezeElementsCommand_CheckedChanged(object sender, System.EventArgs e)
		{
			string text = getTextFreeze();
			setTextMyToolStripMenuItem(m_freezeToolStripMenuItem, text);
		}
		//---------------------------------------------------------

		string getTextFreeze()
		{
			// When the command reports Checked, the item reads UNFREEZE; otherwise it reads
			// FREEZE.
			if (m_freezeElementsCommand.Checked)
			{
				return PDFMaker.Properties.Resource.UNFREEZE;
			}
			else
			{
				return PDFMaker.Properties.Resource.FREEZE;
			}
		}
		//---------------------------------------------------------

		MyToolStripMenuItem createLayerToolStripMenuItem()
		{
			MyToolStripMenuItem layerToolStripMenuItem = new MyToolStripMenuItem();
			// Submenu order runs from the back-most move to the front-most: to back, backward,
			// forward, to front.
			layerToolStripMenuItem.DropDownItems.AddRange
			(
				new ToolStripItem[]
				{
					createToBackToolStripMenuItem(),
					createBackwardToolStripMenuItem(),
					createForwardToolStripMenuItem(),
					createToFrontToolStripMenuItem()
				}
			);

            // The Layer parent has no command or image and only opens the submenu.
            layerToolStripMenuItem.Text = PDFMaker.Properties.Resource.LAYER;

			return layerToolStripMenuItem;
		}
		//---------------------------------------------------------

		MyToolStripMenuItem createToFrontToolStripMenuItem()
		{
            MyToolStripMenuItem toFrontToolStripMenuItem = createMyToolStripMenuItem(PDFMaker.Properties.Resource.BRINGFRONT, @"bring_to_front.png", m_toFrontElementsCommand);
			return toFrontToolStripMenuItem;
		}
		//---------------------------------------------------------

		MyToolStripMenuItem createForwardToolStripMenuItem()
		{
            MyToolStripMenuItem forwardToolStripMenuItem = createMyToolStripMenuItem(PDFMaker.Properties.Resource.BRINGFORWARD, @"bring_forward.png", m_forwardElementsCommand);
			return forwardToolStripMenuItem;
		}
		//---------------------------------------------------------

		MyToolStripMenuItem createToBackToolStripMenuItem()		
		{
            MyToolStripMenuItem toBackToolStripMenuItem = createMyToolStripMenuItem(PDFMaker.Properties.Resource.SENDBACK, @"send_to_back.png", m_toBackElementsCommand);
			return toBackToolStripMenuItem;
		}
		//---------------------------------------------------------

		MyToolStripMenuItem createBackwardToolStripMenuItem()
		{
            MyToolStripMenuItem backwardToolStripMenuItem = createMyToolStripMenuItem(PDFMaker.Properties.Resource.SENDBACKWARD, @"send_backward.png", m_backwardElementsCommand);
			return backwardToolStripMenuItem;
		}
		//---------------------------------------------------------

        protected virtual MyToolStripMenuItem createCutToolStripMenuItem()
		{
            // Cut, copy and delete are virtual so a subclass can build them differently; paste,
            // freeze and the layer items are fixed.
            MyToolStripMenuItem cutToolStripMenuItem = createMyToolStripMenuItem(PDFMaker.Properties.Resource.CUT, @"cut.png", m_cutElementsCommand);
			return cutToolStripMenuItem;
		}
		//---------------------------------------------------------

        protected virtual MyToolStripMenuItem createCopyToolStripMenuItem()
		{
            MyToolStripMenuItem copyToolStripMenuItem = createMyToolStripMenuItem(PDFMaker.Properties.Resource.COPY, @"copy.png", m_copyElementsCommand);
			return copyToolStripMenuItem;
		}
		//---------------------------------------------------------

        MyToolStripMenuItem createPasteToolStripMenuItem()
		{
            MyToolStripMenuItem pasteToolStripMenuItem = createMyToolStripMenuItem(PDFMaker.Properties.Resource.PASTE, @"paste.png", m_pasteCommand);
			return pasteToolStripMenuItem;
		}
		//---------------------------------------------------------

        protected virtual MyToolStripMenuItem createDeleteToolStripMenuItem()
		{
            MyToolStripMenuItem deleteToolStripMenuItem = createMyToolStripMenuItem(PDFMaker.Properties.Resource.DELETE, @"delete.png", m_deleteElementsCommand);
			return deleteToolStripMenuItem;
		}
		//---------------------------------------------------------
	}
	#endregion

	#region  Shapes

	/// <summary>
	/// Adds shape-property commands. It does not override specialCreate, so its own menu shows only
	/// the general items, and the protected builders below are left for subclasses to place.
	/// </summary>
	class ShapesContextMenu : UIElementsContextMenu
	{
		static ShapesContextMenu m_instance;

		ChangeFillColorsCommand m_changeFillColorsCommand;
		ChangeIsFillsCommand m_changeIsFillsCommand;
			
		ChangeStrokeColorsCommand m_changeStrokeColorsCommand;
		ChangeIsStrokesCommand m_changeIsStrokesCommand;
					
		ChangeLineWidthsCommand m_changeLineWidthsCommand;
					
		ChangeFontColorsCommand m_changeFontColorsCommand;
		//---------------------------------------------------------

		public ShapesContextMenu()
		{
		}
		//---------------------------------------------------------

		public override List<UIElement> UIElements
		{
			get
			{
				return base.UIElements;
			}

			set
			{
				// Every Body must be a Shape, or ArgumentException is thrown before the base
				// setter runs, leaving the old list and commands unchanged. A null list passes and
				// clears the selection.
				if (null != value)
					for (int i = 0; i < value.Count; i++)
					{
						if (!(value[i].Body is Shape))
							throw new System.ArgumentException("not valid type");
					}

				base.UIElements = value;
			}
		}
		//---------------------------------------------------------

		public static new UIElementsContextMenu Instance()
		{
			// new hides the base Instance. The return type stays UIElementsContextMenu, so callers
			// can treat every shared menu alike.
			if (null == m_instance)
			{
				m_instance = new ShapesContextMenu();
			}

			return m_instance;
		}
		//---------------------------------------------------------

		public override void Update()
		{
			// base.Update repeats this check, but it is needed here too so that setShapes is
			// skipped while no items exist.
			if (null == m_items)
				return;

			// Runs the general retargeting first, then hands the same selection, as shapes, to the
			// shape commands.
			base.Update();

			setShapes();
		}
		//---------------------------------------------------------

		protected override void createCommand()
		{
			// Base commands are created first, so the general commands exist before the shape ones
			// and before create() builds any item.
			base.createCommand();

			m_changeFillColorsCommand = new ChangeFillColorsCommand();
			m_changeIsFillsCommand = new ChangeIsFillsCommand();
			m_changeStrokeColorsCommand = new ChangeStrokeColorsCommand();
			m_changeIsStrokesCommand = new ChangeIsStrokesCommand();
			m_changeLineWidthsCommand = new ChangeLineWidthsCommand();
			m_changeFontColorsCommand = new ChangeFontColorsCommand();
		}
		//---------------------------------------------------------

		protected MyToolStripMenuItem createFillColorToolStripMenuItem()
		{
            MyToolStripMenuItem fillColorToolStripMenuItem = createMyToolStripMenuItem(PDFMaker.Properties.Resource.FILLCOLOR, @"fill_color.png", m_changeFillColorsCommand);
			return fillColorToolStripMenuItem;
		}
		//---------------------------------------------------------

		protected MyToolStripMenuItem createIsFillToolStripMenuItem()
		{
            MyToolStripMenuItem isFillToolStripMenuItem = createMyToolStripMenuItem(PDFMaker.Properties.Resource.WITHFILL, @"fill.png", m_changeIsFillsCommand);
			return isFillToolStripMenuItem;
		}
		//---------------------------------------------------------

		protected MyToolStripMenuItem createStrokeColorToolStripMenuItem()
		{
            MyToolStripMenuItem fillColorToolStripMenuItem = createMyToolStripMenuItem(PDFMaker.Properties.Resource.STROKECOLOR, @"stroke_color.png", m_changeStrokeColorsCommand);
			return fillColorToolStripMenuItem;
		}
		//---------------------------------------------------------

		protected MyToolStripMenuItem createIsStrokeToolStripMenuItem()
		{
            MyToolStripMenuItem isFillToolStripMenuItem = createMyToolStripMenuItem(PDFMaker.Properties.Resource.WITHSTROKE, @"stroke.png", m_changeIsStrokesCommand);
			return isFillToolStripMenuItem;
		}
		//---------------------------------------------------------

		protected MyToolStripMenuItem createLineWidthToolStripMenuItem()
		{
            // Uses the overload without an image, so this item shows text only.
            MyToolStripMenuItem lineWidthToolStripMenuItem = createMyToolStripMenuItem(PDFMaker.Properties.Resource.LINEWIDTH, m_changeLineWidthsCommand);
			return lineWidthToolStripMenuItem;
		}
		//---------------------------------------------------------

		protected MyToolStripMenuItem createFontColorToolStripMenuItem()
		{
            MyToolStripMenuItem fontColorToolStripMenuItem = createMyToolStripMenuItem(PDFMaker.Properties.Resource.FONTCOLOR, @"font_color.png", m_changeFontColorsCommand);
			return fontColorToolStripMenuItem;
		}
		//---------------------------------------------------------

		void setShapes()
		{
			List<Shape> shapes = null;

			// Null, not an empty list, when nothing is selected. For three elements the result is
			// a three-item list holding each Body cast to Shape in the same order; Insert at index
			// i appends here, because i always equals the current count.
			if ((null != m_elements) && (0 != m_elements.Count))
			{
				shapes = new List<Shape>(m_elements.Count);

				for (int i = 0; i < m_elements.Count; i++)
				{
					shapes.Insert(i, m_elements[i].Body as Shape);
				}
			}

			m_changeFillColorsCommand.Shapes = shapes;
			m_changeIsFillsCommand.Shapes = shapes;
			m_changeStrokeColorsCommand.Shapes = shapes;
			m_changeIsStrokesCommand.Shapes = shapes;
			m_changeLineWidthsCommand.Shapes = shapes;
			m_changeFontColorsCommand.Shapes = shapes;
		}
		//---------------------------------------------------------
	}
	#endregion

	#region  CheckBoxs

	/// <summary>
	/// For check-box selections, the Shape test and the CheckBoxBase test both apply.
	/// </summary>
	class CheckBoxsContextMenu : ShapesContextMenu
	{
		static CheckBoxsContextMenu m_instance;

		ChangeCheckBoxsCheckedStatesCommand m_changeCheckedStatesCommand;
		//---------------------------------------------------------

		public CheckBoxsContextMenu()
		{
		}
		//---------------------------------------------------------

		public override List<UIElement> UIElements
		{
			get
			{
				return base.UIElements;
			}

			set
			{
				// Checked before base.UIElements, which then repeats the Shape test. A list passes
				// only if every Body is both a CheckBoxBase and a Shape.
				if (null != value)
					for (int i = 0; i < value.Count; i++)
					{
						if (!(value[i].Body is CheckBoxBase))
							throw new System.ArgumentException("not valid type");
					}
				base.UIElements = value;
			}
		}
		//---------------------------------------------------------

		new public static UIElementsContextMenu Instance()
		{
			if (null == m_instance)
			{
				m_instance = new CheckBoxsContextMenu();
			}

			return m_instance;
		}
		//---------------------------------------------------------

		public override void Update()
		{
			if (null == m_items)
				return;

			// Chain: UIElementsContextMenu.Update, then setShapes, then setCheckBoxs, so the check
			// command sees the same selection as the shape commands.
			base.Update();
                
			setCheckBoxs();
		}
		//---------------------------------------------------------

		protected override void createCommand()
		{
			base.createCommand();

			// The base call above already created the general and shape commands, which
			// createColorToolStripMenuItem needs when create() runs.
			m_changeCheckedStatesCommand = new ChangeCheckBoxsCheckedStatesCommand();
		}
		//---------------------------------------------------------

		protected override ToolStripItem[] specialCreate()
		{
			// Added after the general items: a separator, the check item and a Color submenu.
			ToolStripItem[] speciaItems =
			{
				createToolStripSeparator(),
				createCheckedToolStripMenuItem(),
				createColorToolStripMenuItem()
			};

			return speciaItems;
		}
		//---------------------------------------------------------

		void setCheckBoxs()
		{
			List<CheckBoxBase> checkedBoxs = null;

			// Same mapping as setShapes: null for an empty selection, otherwise a parallel list of
			// CheckBoxBase bodies.
			if ((null != m_elements) && (0 != m_elements.Count))
			{
				checkedBoxs = new List<CheckBoxBase>(m_elements.Count);

				for (int i = 0; i < m_elements.Count; i++)
				{
					checkedBoxs.Insert(i, m_elements[i].Body as CheckBoxBase);
				}
			}

			m_changeCheckedStatesCommand.CheckBoxs = checkedBoxs;
		}
		//---------------------------------------------------------

		MyToolStripMenuItem createCheckedToolStripMenuItem()
		{
            // Text-only item bound to the command that changes the checked state of the selected
            // boxes.
            MyToolStripMenuItem checkedToolStripMenuItem = createMyToolStripMenuItem(PDFMaker.Properties.Resource.CHECK, m_changeCheckedStatesCommand);
			return checkedToolStripMenuItem;
		}
		//---------------------------------------------------------
			
		MyToolStripMenuItem createColorToolStripMenuItem()
		{
			MyToolStripMenuItem colorToolStripMenuItem = new MyToolStripMenuItem();
			// Builds fresh fill, stroke and font colour items bound to the shared shape commands.
			// Line width and the fill and stroke toggles are not placed in this menu.
			colorToolStripMenuItem.DropDownItems.AddRange
			(
				new ToolStripItem[]
				{
					createFillColorToolStripMenuItem(),
					createStrokeColorToolStripMenuItem(),
					createFontColorToolStripMenuItem()
				}
			);

            colorToolStripMenuItem.Text = PDFMaker.Properties.Resource.COLOR;

			return colorToolStripMenuItem;
		}
		//---------------------------------------------------------
	}
	#endregion
}
