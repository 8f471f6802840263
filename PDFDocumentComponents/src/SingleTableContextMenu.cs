/*
 * Builds and maintains the right-click menu for a single table: it creates one command object per
 * table action, lays out menu items bound to those commands, and keeps the commands aimed at the
 * current table and its selected cells. Assigning UIElement checks that the body is a SingleTable
 * and moves a selection-changed subscription onto the new table. Update and the selection handler
 * then push the document presenter, page, selected text blocks and derived border shapes into the
 * commands. One shared instance comes from Instance, so every table reuses the same menu and
 * command objects.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
	public class SingleTableContextMenu : UIElementContextMenu
	{
		/// <summary>
		/// Shared instance created lazily by Instance; every later call returns this object.
		/// </summary>
		private static SingleTableContextMenu instance;

		/// <summary>
		/// Set when the show-borders item is built, so it refers to the item from the most recent
		/// build.
		/// </summary>
		private MyToolStripMenuItem showBordersMenuItem;

		private MyToolStripMenuItem textStateMenuItem;

		/// <summary>
		/// The command fields below are created once in createCommand and reused by every menu item
		/// built afterwards; the update methods only retarget them.
		/// </summary>
		private ChangeFontsCommand changeFontsCommand;

		private ChangeTextAlignsCommand changeTextAlignsCommandLeft;

		private ChangeTextAlignsCommand changeTextAlignsCommandCenter;

		private ChangeTextAlignsCommand changeTextAlignsCommandRight;

		private ChangeShowBordersCommand changeShowBordersCommand;

		private ChangeTextsStatesCommand changeTextsStatesCommand;

		private ChangeFillColorsCommand changeFillColorsCommand;

		private ChangeIsFillsCommand changeIsFillsCommand;

		private ChangeStrokeColorsCommand changeStrokeColorsCommand;

		private ChangeIsStrokesCommand changeIsStrokesCommand;

		private ChangeLineWidthsCommand changeLineWidthsCommand;

		private ChangeMultilinesCommand changeMultilinesCommand;

		private ChangeMaxLengthsCommand changeMaxLengthsCommand;

		private ChangeWordwrapsCommand changeWordwrapsCommand;

		private ChangeLineSpacingsCommand changeLineSpacingsCommand;

		private ChangeCharPitchesCommand changeCharPitchesCommand;

		private ChangeRightToLeftsCommand changeRightToLeftsCommand;

		private ChangeRequiredForFillingsCommand changeRequiredForFillingsCommand;

		/// <summary>
		/// Row and column commands are configured with the whole table element and page rather than
		/// with the list of selected text blocks.
		/// </summary>
		private AddDeleteRowsCommandBase addRowsAboveCommand;

		private AddDeleteRowsCommandBase addRowsBelowCommand;

		private AddDeleteRowsCommandBase deleteRowsCommand;

		private AddDeleteColumnsCommandBase addColumnsLeftCommand;

		private AddDeleteColumnsCommandBase addColumnsRightCommand;

		private AddDeleteColumnsCommandBase deleteColumnsCommand;

		/// <summary>
		/// The three orientation commands differ only in the Rotation passed to their constructor.
		/// </summary>
		private ChangeTextOrientationsCommand changeTextOrientationsCommandHorizontal;

		private ChangeTextOrientationsCommand changeTextOrientationsCommandVerticalTopDown;

		private ChangeTextOrientationsCommand changeTextOrientationsCommandVerticalBottomUp;

		#region constructors

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="appPresenter"></param>
		public SingleTableContextMenu(MainAppPresenter appPresenter)
			: base(appPresenter)
		{
		}

		#endregion

		#region public properties

		/// <summary>
		/// Задает или возвращает ссылку на View панели
		/// </summary>
		public override UIElement UIElement
		{
			get
			{
				return base.UIElement;
			}
			set
			{
				// The double check passes only when Body is a non-null SingleTable; a null value
				// is allowed and detaches the menu from any table.
				if (value != null && !(value.Body as SingleTable is SingleTable))
				{
					throw new System.ArgumentException("not valid type");
				}

				// The handler is removed from the outgoing table before the base setter replaces
				// it. Without this, the old table would keep calling into the shared menu and
				// overwrite the commands' targets.
				if (m_element != null)
				{
					(m_element.Body as SingleTable).SelectedElementsChanged -= OnElementBodySelectedElementsChanged;
				}

				base.UIElement = value;

				// m_element is read again after the base setter, so the handler is attached to
				// whatever element the base stored.
				if (m_element != null)
				{
					(m_element.Body as SingleTable).SelectedElementsChanged += OnElementBodySelectedElementsChanged;
				}
			}
		}

		#endregion

		/// <summary>
		/// The appPresenter argument is used only on the first call. Later calls return the
		/// existing menu even if they pass a different presenter.
		/// </summary>
		public static UIElementContextMenu Instance(MainAppPresenter appPresenter)
		{
			if (instance == null)
			{
				instance = new SingleTableContextMenu(appPresenter);
			}

			return instance;
		}

		#region public methods

		/// <summary>
		/// Обновляет контекстное меню
		/// </summary>
		public override void Update()
		{
			// m_items null means the menu items have not been built yet, so there is nothing to
			// update.
			if (m_items == null)
			{
				return;
			}

			base.Update();

			// The full refresh also reassigns the document presenter, which the selection-changed
			// handler does not touch.
			updateCommandPresenters();

			updateRowColumnCommandPresenters();

			updateTextBlockPresenter();

			updateShapePresenter();
		}

		#endregion

		#region protected methods

		// Метод создает все команды, привязанные к меню.
		protected override void createCommand()
		{
			// The base class creates its own commands first; the table-specific ones are added
			// after them.
			base.createCommand();

			changeFontsCommand = new ChangeFontsCommand();

			changeTextAlignsCommandLeft = new ChangeTextAlignsCommand(HorizontalAlignment.Left);

			changeTextAlignsCommandCenter = new ChangeTextAlignsCommand(HorizontalAlignment.Center);

			changeTextAlignsCommandRight = new ChangeTextAlignsCommand(HorizontalAlignment.Right);

			changeShowBordersCommand = new ChangeShowBordersCommand();

			changeTextsStatesCommand = new ChangeTextsStatesCommand();

			changeFillColorsCommand = new ChangeFillColorsCommand();

			changeIsFillsCommand = new ChangeIsFillsCommand();

			changeStrokeColorsCommand = new ChangeStrokeColorsCommand();

			changeIsStrokesCommand = new ChangeIsStrokesCommand();

			changeLineWidthsCommand = new ChangeLineWidthsCommand();

			changeMultilinesCommand = new ChangeMultilinesCommand();

			changeMaxLengthsCommand = new ChangeMaxLengthsCommand();

			changeWordwrapsCommand = new ChangeWordwrapsCommand();

			changeLineSpacingsCommand = new ChangeLineSpacingsCommand();

			changeCharPitchesCommand = new ChangeCharPitchesCommand();

			changeRightToLeftsCommand = new ChangeRightToLeftsCommand();

			changeRequiredForFillingsCommand = new ChangeRequiredForFillingsCommand();

			// The boolean picks the side of the insertion: true inserts above or to the left,
			// false below or to the right. Delete commands take no side flag.
			addRowsAboveCommand = new AddDeleteRowsCommandBase(AddDeleteRowsCommandType.AddRows, true);

			addRowsBelowCommand = new AddDeleteRowsCommandBase(AddDeleteRowsCommandType.AddRows, false);

			deleteRowsCommand = new AddDeleteRowsCommandBase(AddDeleteRowsCommandType.DeleteRows);

			addColumnsLeftCommand = new AddDeleteColumnsCommandBase(AddDeleteColumnsCommandType.AddColumns, true);

			addColumnsRightCommand = new AddDeleteColumnsCommandBase(AddDeleteColumnsCommandType.AddColumns, false);

			deleteColumnsCommand = new AddDeleteColumnsCommandBase(AddDeleteColumnsCommandType.DeleteColumns);

			changeTextOrientationsCommandHorizontal = new ChangeTextOrientationsCommand(Rotation.Rotate_0, false);

			changeTextOrientationsCommandVerticalTopDown = new ChangeTextOrientationsCommand(Rotation.Rotate_90, false);

			changeTextOrientationsCommandVerticalBottomUp = new ChangeTextOrientationsCommand(Rotation.Rotate_270, false);
		}

		#endregion

		/// <summary>
		/// Builds the full editing menu as groups split by separators: text formatting, the color
		/// submenu, text layout options, then row and column insertion and deletion.
		/// </summary>
		protected override ToolStripItem[] specialCreate()
		{
			ToolStripItem[] items = null;
			List<ToolStripItem> lst = new List<ToolStripItem>();

			lst.Add(createToolStripSeparator());
			lst.Add(createChangeFontsMenu());
			lst.Add(createChangeAlignMenu());
			lst.Add(createChangeShowBordersMenu());
			lst.Add(createChangeTextState());
			lst.Add(createToolStripSeparator());

			lst.Add(createColorMenu());

			lst.Add(createToolStripSeparator());

			lst.Add(createChangeOrientationMenu());
			lst.Add(createChangeRightToLeftMenu());
			lst.Add(createChangeCharPitchMenu());
			lst.Add(createChangeLineSpacingMenu());
			lst.Add(createChangeWordwrapMenu());
			lst.Add(createChangeMultilineMenu());
			lst.Add(createChangeMaxLengthMenu());
			// The required-for-filling item is added only for these three project types. For other
			// projects its command is still created and updated but has no menu item.
			if (m_appPresenter.Project == ProjectType.FormPilotHome
				|| m_appPresenter.Project == ProjectType.FormPilotOffice
				|| m_appPresenter.Project == ProjectType.FormPilotPro)
			{
				lst.Add(createChangeRequiredForFillingMenu());
			}

			lst.Add(createToolStripSeparator());

			lst.Add(createInsertMenu());
			lst.Add(deleteRowsMenu());
			lst.Add(deleteColumnsMenu());

			items = lst.ToArray();

			return items;
		}

		/// <summary>
		/// Builds a reduced menu with only the separator, font and alignment entries. Each call
		/// creates fresh items that still share the command objects with the full menu.
		/// </summary>
		protected override ToolStripItem[] specialCreateForFiller()
		{
			ToolStripItem[] items;

			items = new ToolStripItem[]
			{
				createToolStripSeparator(),
				createChangeFontsMenu(),
				createChangeAlignMenu(),
			};

			return items;
		}

		#region private methods

		/// <summary>
		/// Groups the fill and stroke switches, their colors and the line width under one Color
		/// item. These five commands act on shapes built in updateShapePresenter, not on the text
		/// blocks.
		/// </summary>
		private MyToolStripMenuItem createColorMenu()
		{
			MyToolStripMenuItem item = new MyToolStripMenuItem();

			item.DropDownItems.AddRange(new ToolStripItem[]
			{
				createWithFillMenu(),
				createWithStrokeMenu(),
				createFillColorMenu(),
				createStrokeColorMenu(),
				createChangeLineWidthMenu(),
			});

			item.Text = Resource.COLOR;

			return item;
		}

		private MyToolStripMenuItem createChangeFontsMenu()
		{
			return createMyToolStripMenuItem(Resource.FONT, changeFontsCommand);
		}

		private MyToolStripMenuItem createChangeAlignMenu()
		{
			MyToolStripMenuItem item = new MyToolStripMenuItem();

			item.DropDownItems.Add(createAlignLeftMenu());
			item.DropDownItems.Add(createAlignCenterMenu());
			item.DropDownItems.Add(createAlignRightMenu());

			item.Text = Resource.ALIGN;

			return item;
		}

		private MyToolStripMenuItem createAlignLeftMenu()
		{
			return createMyToolStripMenuItem(Resource.LEFT, "align_left.png", changeTextAlignsCommandLeft);
		}

		private MyToolStripMenuItem createAlignCenterMenu()
		{
			return createMyToolStripMenuItem(Resource.CENTER, "align_center.png", changeTextAlignsCommandCenter);
		}

		private MyToolStripMenuItem createAlignRightMenu()
		{
			return createMyToolStripMenuItem(Resource.RIGHT, "align_right.png", changeTextAlignsCommandRight);
		}

		private MyToolStripMenuItem createChangeOrientationMenu()
		{
			MyToolStripMenuItem item = new MyToolStripMenuItem();

			item.DropDownItems.Add(createOrientationHorizontalMenu());
			item.DropDownItems.Add(createOrientationVerticalTopDownMenu());
			item.DropDownItems.Add(createOrientationVerticalBottomUpMenu());

			item.Text = Resource.ORIENTATION;

			return item;
		}

		private MyToolStripMenuItem createOrientationHorizontalMenu()
		{
			return createMyToolStripMenuItem(Resource.HORIZONTALLEFTRIGTH, changeTextOrientationsCommandHorizontal);
		}

		private MyToolStripMenuItem createOrientationVerticalTopDownMenu()
		{
			return createMyToolStripMenuItem(Resource.VERTICALTOPDOWN, changeTextOrientationsCommandVerticalTopDown);
		}

		private MyToolStripMenuItem createOrientationVerticalBottomUpMenu()
		{
			return createMyToolStripMenuItem(Resource.VERTICALBOTTOMUP, changeTextOrientationsCommandVerticalBottomUp);
		}

		private MyToolStripMenuItem createChangeShowBordersMenu()
		{
			// The item is kept in a field as well as returned; each rebuild replaces the stored
			// reference.
			showBordersMenuItem = createMyToolStripMenuItem(Resource.SHOWBORDER, changeShowBordersCommand);

			return showBordersMenuItem;
		}

		private MyToolStripMenuItem createChangeTextState()
		{
			// Keeps a reference to the edit-box state item, which is replaced on each rebuild like
			// the borders item.
			textStateMenuItem = createMyToolStripMenuItem(Resource.ISEDITBOX, changeTextsStatesCommand);

			return textStateMenuItem;
		}

		private MyToolStripMenuItem createFillColorMenu()
		{
			return createMyToolStripMenuItem(Resource.FILLCOLOR, "fill_color.png", changeFillColorsCommand);
		}

		private MyToolStripMenuItem createWithFillMenu()
		{
			return createMyToolStripMenuItem(Resource.WITHFILL, "fill.png", changeIsFillsCommand);
		}

		private MyToolStripMenuItem createStrokeColorMenu()
		{
			return createMyToolStripMenuItem(Resource.STROKECOLOR, "stroke_color.png", changeStrokeColorsCommand);
		}

		private MyToolStripMenuItem createWithStrokeMenu()
		{
			return createMyToolStripMenuItem(Resource.WITHSTROKE, "stroke.png", changeIsStrokesCommand);
		}

		private MyToolStripMenuItem createChangeLineWidthMenu()
		{
			return createMyToolStripMenuItem(Resource.LINEWIDTH, changeLineWidthsCommand);
		}

		private MyToolStripMenuItem createChangeMultilineMenu()
		{
			return createMyToolStripMenuItem(Resource.MULTILINE, changeMultilinesCommand);
		}

		private MyToolStripMenuItem createChangeMaxLengthMenu()
		{
			return createMyToolStripMenuItem(Resource.MAXLENGTH, changeMaxLengthsCommand);
		}

		private MyToolStripMenuItem createChangeWordwrapMenu()
		{
			return createMyToolStripMenuItem(Resource.WORDWRAP, changeWordwrapsCommand);
		}

		private MyToolStripMenuItem createChangeLineSpacingMenu()
		{
			return createMyToolStripMenuItem(Resource.LINESPACING, changeLineSpacingsCommand);
		}

		private MyToolStripMenuItem createChangeCharPitchMenu()
		{
			return createMyToolStripMenuItem(Resource.CHARPITCH, changeCharPitchesCommand);
		}

		private MyToolStripMenuItem createChangeRightToLeftMenu()
		{
			return createMyToolStripMenuItem(Resource.RIGHTTOLEFT, changeRightToLeftsCommand);
		}

		private MyToolStripMenuItem createChangeRequiredForFillingMenu()
		{
			return createMyToolStripMenuItem(Resource.REQUIREDFORFILLING, changeRequiredForFillingsCommand);
		}

		/// <summary>
		/// Column insertions are listed before row insertions. Deletions get their own top-level
		/// items in specialCreate instead of sitting in this submenu.
		/// </summary>
		private MyToolStripMenuItem createInsertMenu()
		{
			MyToolStripMenuItem item = new MyToolStripMenuItem();

			item.DropDownItems.Add(addColumnsLeftMenu());
			item.DropDownItems.Add(addColumnsRightMenu());
			item.DropDownItems.Add(addRowsAboveMenu());
			item.DropDownItems.Add(addRowsBelowMenu());

			item.Text = Resource.INSERT;

			return item;
		}

		private MyToolStripMenuItem addRowsAboveMenu()
		{
			return createMyToolStripMenuItem(Resource.ADDROWSABOVE, addRowsAboveCommand);
		}

		private MyToolStripMenuItem addRowsBelowMenu()
		{
			return createMyToolStripMenuItem(Resource.ADDROWSBELOW, addRowsBelowCommand);
		}

		private MyToolStripMenuItem deleteRowsMenu()
		{
			return createMyToolStripMenuItem(Resource.DELETEROWS, deleteRowsCommand);
		}

		private MyToolStripMenuItem addColumnsLeftMenu()
		{
			return createMyToolStripMenuItem(Resource.ADDCOLUMNSLEFT, addColumnsLeftCommand);
		}

		private MyToolStripMenuItem addColumnsRightMenu()
		{
			return createMyToolStripMenuItem(Resource.ADDCOLUMNSRIGHT, addColumnsRightCommand);
		}

		private MyToolStripMenuItem deleteColumnsMenu()
		{
			return createMyToolStripMenuItem(Resource.DELETECOLUMNS, deleteColumnsCommand);
		}

		/// <summary>
		/// Runs when the table's cell selection changes. It refreshes everything that depends on
		/// the selection but leaves the document presenter alone, because a selection change does
		/// not change the document.
		/// </summary>
		private void OnElementBodySelectedElementsChanged(object sender, System.EventArgs e)
		{
			updateRowColumnCommandPresenters();

			updateTextBlockPresenter();

			updateShapePresenter();
		}

		private void updateCommandPresenters()
		{
			// Every command, including the row, column and shape commands, receives the same
			// document presenter reference.
			changeFontsCommand.DocumentPresenter = m_docPresenter;
			changeTextAlignsCommandLeft.DocumentPresenter = m_docPresenter;
			changeTextAlignsCommandCenter.DocumentPresenter = m_docPresenter;
			changeTextAlignsCommandRight.DocumentPresenter = m_docPresenter;
			changeShowBordersCommand.DocumentPresenter = m_docPresenter;
			changeTextsStatesCommand.DocumentPresenter = m_docPresenter;
			changeFillColorsCommand.DocumentPresenter = m_docPresenter;
			changeIsFillsCommand.DocumentPresenter = m_docPresenter;
			changeStrokeColorsCommand.DocumentPresenter = m_docPresenter;
			changeIsStrokesCommand.DocumentPresenter = m_docPresenter;
			changeLineWidthsCommand.DocumentPresenter = m_docPresenter;
			changeMultilinesCommand.DocumentPresenter = m_docPresenter;
			changeMaxLengthsCommand.DocumentPresenter = m_docPresenter;
			changeWordwrapsCommand.DocumentPresenter = m_docPresenter;
			changeLineSpacingsCommand.DocumentPresenter = m_docPresenter;
			changeCharPitchesCommand.DocumentPresenter = m_docPresenter;
			changeRightToLeftsCommand.DocumentPresenter = m_docPresenter;
			changeRequiredForFillingsCommand.DocumentPresenter = m_docPresenter;
			addRowsAboveCommand.DocumentPresenter = m_docPresenter;
			addRowsBelowCommand.DocumentPresenter = m_docPresenter;
			deleteRowsCommand.DocumentPresenter = m_docPresenter;
			addColumnsLeftCommand.DocumentPresenter = m_docPresenter;
			addColumnsRightCommand.DocumentPresenter = m_docPresenter;
			deleteColumnsCommand.DocumentPresenter = m_docPresenter;
			changeTextOrientationsCommandHorizontal.DocumentPresenter = m_docPresenter;
			changeTextOrientationsCommandVerticalTopDown.DocumentPresenter = m_docPresenter;
			changeTextOrientationsCommandVerticalBottomUp.DocumentPresenter = m_docPresenter;
		}

		/// <summary>
		/// Row and column commands are given the page of the table. The page is null when no table
		/// is attached, or when the body's page is not a GraphicsPage.
		/// </summary>
		private void updateRowColumnCommandPresenters()
		{
			GraphicsPage page = null;

			if (m_element != null)
			{
				page = m_element.Body.Page as GraphicsPage;
			}

			addRowsAboveCommand.Page = page;
			addRowsBelowCommand.Page = page;
			deleteRowsCommand.Page = page;
			addColumnsLeftCommand.Page = page;
			addColumnsRightCommand.Page = page;
			deleteColumnsCommand.Page = page;
		}

		/// <summary>
		/// All text commands receive the same list instance taken from the table's current
		/// selection. A null list means no table is attached; an empty list means a table with no
		/// selected cells.
		/// </summary>
		private void updateTextBlockPresenter()
		{
			List<UIElement> textBlocks = null;

			if (m_element != null)
			{
				textBlocks = (m_element.Body as SingleTable).GetSelectedUIElements();
			}

			changeFontsCommand.TextBlocks = textBlocks;
			changeTextAlignsCommandLeft.TextBlocks = textBlocks;
			changeTextAlignsCommandCenter.TextBlocks = textBlocks;
			changeTextAlignsCommandRight.TextBlocks = textBlocks;
			changeShowBordersCommand.TextBlocks = textBlocks;
			changeTextsStatesCommand.TextBlocks = textBlocks;
			changeMultilinesCommand.TextBlocks = textBlocks;
			changeMaxLengthsCommand.TextBlocks = textBlocks;
			changeWordwrapsCommand.TextBlocks = textBlocks;
			changeLineSpacingsCommand.TextBlocks = textBlocks;
			changeCharPitchesCommand.TextBlocks = textBlocks;
			changeRightToLeftsCommand.TextBlocks = textBlocks;
			changeRequiredForFillingsCommand.TextBlocks = textBlocks;
			// Row and column commands get the table element itself so they can work out which rows
			// or columns the selection covers.
			addRowsAboveCommand.Element = m_element;
			addRowsBelowCommand.Element = m_element;
			deleteRowsCommand.Element = m_element;
			addColumnsLeftCommand.Element = m_element;
			addColumnsRightCommand.Element = m_element;
			deleteColumnsCommand.Element = m_element;
			changeTextOrientationsCommandHorizontal.TextBlocks = textBlocks;
			changeTextOrientationsCommandVerticalTopDown.TextBlocks = textBlocks;
			changeTextOrientationsCommandVerticalBottomUp.TextBlocks = textBlocks;
		}

		/// <summary>
		/// Wraps each selected cell's bordered rectangle in a new UIElement so that the fill and
		/// stroke commands can treat cell borders as shapes. It queries the selection again instead
		/// of reusing the list from updateTextBlockPresenter.
		/// </summary>
		private void updateShapePresenter()
		{
			List<UIElement> textBlocks = null;

			if (m_element != null)
			{
				textBlocks = (m_element.Body as SingleTable).GetSelectedUIElements();
			}

			List<UIElement> shapes = null;

			if (textBlocks != null)
			{
				// The capacity matches the selection size. For example, three selected cells
				// produce three shapes in the same order, and an empty selection gives an empty
				// list rather than null.
				shapes = new List<UIElement>(textBlocks.Count);

				for (int i = 0; i < textBlocks.Count; i++)
				{
					// Every selected element's body must be a TextBlockWithCarriage. Otherwise the
					// as-cast yields null and reading BorderedRect throws NullReferenceException.
					UIElementBase rect = (textBlocks[i].Body as TextBlockWithCarriage).BorderedRect;
					UIElement shape = new UIElement(rect, textBlocks[i].Location);
					// The wrapper is built fresh, so it gets the cell's page copied over to be
					// placed on the same page as the cell.
					shape.Body.Page = textBlocks[i].Body.Page;
					// Inserting at index i equals appending here, since the list holds exactly i
					// items at that point.
					shapes.Insert(i, shape);
				}
			}

			// Only the five shape commands get the wrappers. The text commands keep operating on
			// the original cells.
			changeFillColorsCommand.Shapes = shapes;
			changeIsFillsCommand.Shapes = shapes;
			changeStrokeColorsCommand.Shapes = shapes;
			changeIsStrokesCommand.Shapes = shapes;
			changeLineWidthsCommand.Shapes = shapes;
		}

		#endregion
	}
}
