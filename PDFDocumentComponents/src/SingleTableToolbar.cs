/*
 * Builds and keeps in sync the toolbar shown for one table element, whose body must be a
 * SingleTable. createCommand makes one command object per action. specialCreate and
 * specialCreateForFiller bind new toolstrip controls to those shared commands. Update pushes the
 * document presenter and the table's currently selected cells into the commands. Text commands
 * receive the selected cells directly, while fill, stroke, dash and width commands receive
 * wrappers around each cell's bordered rectangle. The SelectedElementsChanged subscription made in
 * the UIElement setter refreshes both target lists whenever the cell selection changes between
 * Updates.
 */
using System.Windows.Forms;
using System.Drawing;

namespace PDFDocumentComponents
{
	public class SingleTableToolbar :
		UIElementToolbar
	{
		/// <summary>
		/// Shared instance, created lazily by Instance; every caller gets the same toolbar and the
		/// same command objects.
		/// </summary>
		private static SingleTableToolbar instance;

		/// <summary>
		/// Each command field is created once in createCommand and reused by every control built
		/// afterwards, so controls from both item lists act on the same targets.
		/// </summary>
		private ChangeTextFontStylesCommand cmdBold;
		private ChangeTextFontStylesCommand cmdItalic;
		private ChangeTextFontStylesCommand cmdUnderline;
		private ChangeTextFontStylesCommand cmdStrikeout;
		private FontFamiliesChangedCommand cmdFontFamily;
		private FontSizesChangedCommand cmdFontSize;
		private FontColorsChangedCommand cmdForeColor;
		private ChangeTextAlignsCommand cmdLeft;
		private ChangeTextAlignsCommand cmdCenter;
		private ChangeTextAlignsCommand cmdRight;
		/// <summary>
		/// The fill, stroke, dash style and line width commands act on the cells' border rectangles
		/// rather than on the text blocks; upDateShapes gives them their targets.
		/// </summary>
		private ChangeFillColorsCommand cmdFillColor;
		private ChangeIsFillsCommand cmdIsFill;
		private ChangeStrokeColorsCommand cmdStrokeColor;
		private ChangeIsStrokesCommand cmdIsStroke;
		private DashStylesChangedCommand cmdDashStyle;
		private LineWidthsChangedCommand cmdLineWidth;


		public SingleTableToolbar(MainAppPresenter appPresenter)
			: base(appPresenter) { }

		public override UIElement UIElement
		{
			get
			{
				return base.UIElement;
			}
			set
			{
				// Null is accepted and clears the toolbar's element. Any non-null element whose
				// body is not a SingleTable is rejected before any subscription changes.
				if ((value != null) && (!(value.Body is SingleTable)))
				{
					throw new System.ArgumentException("not valid type");
				}
				// Detach from the element held before the base setter runs, so a table that is no
				// longer shown stops refreshing this toolbar.
				if (m_element != null)
				{
					(m_element.Body as SingleTable).SelectedElementsChanged -= new System.EventHandler(SingleTableToolbar_SelectedElementsChanged);
				}

				base.UIElement = value;

				// Attach to whatever element the base setter left in m_element, so later cell
				// selection changes refresh the command targets.
				if (m_element != null)
				{
					(m_element.Body as SingleTable).SelectedElementsChanged += new System.EventHandler(SingleTableToolbar_SelectedElementsChanged);
				}
			}
		}

		/// <summary>
		/// The appPresenter argument is used only on the first call; later calls return the
		/// existing instance unchanged.
		/// </summary>
		public static UIElementToolbar Instance(MainAppPresenter appPresenter)
		{
			if (instance == null)
			{
				instance = new SingleTableToolbar(appPresenter);
			}
			return instance;
		}

		public override void Update()
		{
			// Nothing to update until m_items holds the toolbar items.
			if (m_items == null) { return; }

			// The base update runs first; the three steps after it copy m_docPresenter and the
			// current cell selection into this class's commands.
			base.Update();
			upDateDocumentPresenter();
			upDateTextBlocks();
			upDateShapes();
		}

		protected override void createCommand()
		{
			base.createCommand();

			cmdBold = new ChangeTextFontStylesCommand(System.Drawing.FontStyle.Bold);
			cmdItalic = new ChangeTextFontStylesCommand(System.Drawing.FontStyle.Italic);
			cmdUnderline = new ChangeTextFontStylesCommand(System.Drawing.FontStyle.Underline);
			cmdStrikeout = new ChangeTextFontStylesCommand(System.Drawing.FontStyle.Strikeout);
			cmdFontFamily = new FontFamiliesChangedCommand();
			cmdFontSize = new FontSizesChangedCommand();
			cmdForeColor = new FontColorsChangedCommand();
			cmdLeft = new ChangeTextAlignsCommand(System.Windows.Forms.HorizontalAlignment.Left);
			cmdCenter = new ChangeTextAlignsCommand(System.Windows.Forms.HorizontalAlignment.Center);
			cmdRight = new ChangeTextAlignsCommand(System.Windows.Forms.HorizontalAlignment.Right);
			cmdFillColor = new ChangeFillColorsCommand();
			cmdIsFill = new ChangeIsFillsCommand();
			cmdStrokeColor = new ChangeStrokeColorsCommand();
			cmdIsStroke = new ChangeIsStrokesCommand();
			cmdDashStyle = new DashStylesChangedCommand(true);
			cmdLineWidth = new LineWidthsChangedCommand();
		}
		/// <summary>
		/// Full item list: shape controls for the cell borders first, then the text formatting
		/// controls. Each call makes new controls, but they bind to the same command fields.
		/// </summary>
		protected override System.Windows.Forms.ToolStripItem[] specialCreate()
		{
			return new System.Windows.Forms.ToolStripItem[] {
				createToolStripSeparator(),
				this.createIsFillToolStripButton(),
				this.createIsStrokeToolStripButton(),
				this.createFillColorToolStripButton(),
				this.createStrokeColorToolStripButton(),
				this.createDashStyleToolStripComboBox(),
				this.createLineWidthToolStripComboBox(),
				createToolStripSeparator(),
				this.createFontFamilyToolStripComboBox(),

				this.createBoldToolStripButton(),
				this.createItalicToolStripButton(),
				this.createUnderlineToolStripButton(),
				this.createStrikeoutToolStripButton(),
				this.createFontSizeToolStripComboBox(),
				this.createAlignLeftToolStripButton(),
				this.createAlignCenterToolStripButton(),
				this.createAlignRightToolStripButton(),
				this.createForeColorToolStripComboBox()
			};
		}
		/// <summary>
		/// The same text formatting controls as specialCreate, without the fill, stroke, dash style
		/// and line width controls.
		/// </summary>
		protected override System.Windows.Forms.ToolStripItem[] specialCreateForFiller()
		{
			return new System.Windows.Forms.ToolStripItem[] {
				createToolStripSeparator(),
				this.createFontFamilyToolStripComboBox(),
				this.createBoldToolStripButton(),
				this.createItalicToolStripButton(),
				this.createUnderlineToolStripButton(),
				this.createStrikeoutToolStripButton(),
				this.createFontSizeToolStripComboBox(),
				this.createAlignLeftToolStripButton(),
				this.createAlignCenterToolStripButton(),
				this.createAlignRightToolStripButton(),
				this.createForeColorToolStripComboBox()
			};
		}
		/// <summary>
		/// Each create method pairs a resource label and an image with its command. Bold, italic,
		/// underline and the three alignments also get a shortcut text through addShortcutKeyData;
		/// strikeout does not.
		/// </summary>
		private MyToolStripButton createBoldToolStripButton()
		{
			MyToolStripButton toolBlock = createMyToolStripButton(Properties.Resource.BOLD, "bold.png", cmdBold);
			addShortcutKeyData(toolBlock, "Ctrl+B");
			return toolBlock;
		}
		private MyToolStripButton createItalicToolStripButton()
		{
			MyToolStripButton toolBlock = createMyToolStripButton(Properties.Resource.ITALIC, "italic.png", cmdItalic);
			addShortcutKeyData(toolBlock, "Ctrl+I");
			return toolBlock;
		}
		private MyToolStripButton createUnderlineToolStripButton()
		{
			MyToolStripButton toolBlock = createMyToolStripButton(Properties.Resource.UNDERLINE, "underline.png", cmdUnderline);
			addShortcutKeyData(toolBlock, "Ctrl+U");
			return toolBlock;
		}
		private MyToolStripButton createStrikeoutToolStripButton()
		{
			MyToolStripButton toolBlock = createMyToolStripButton(Properties.Resource.STRIKEOUT, "strikethrough.png", cmdStrikeout);
			return toolBlock;
		}
		private MyToolStripComboBox createFontFamilyToolStripComboBox()
		{
			MyToolStripComboBox toolBlock = createMyToolStripComboBox(
				Properties.Resource.FONTFAM, cmdFontFamily);
			return toolBlock;
		}
		private MyToolStripComboBox createFontSizeToolStripComboBox()
		{
			MyToolStripComboBoxForFontSize toolBlock = createMyToolStripComboBoxForFontSize
				(Properties.Resource.FONTSIZE, cmdFontSize);
			return toolBlock;
		}
		private MyToolStripComboBox createForeColorToolStripComboBox()
		{
			MyToolStripComboBox toolBlock = createMyToolStripComboBox(
				Properties.Resource.FONTCOLOR, cmdForeColor);
			return toolBlock;
		}

		private MyToolStripButton createAlignLeftToolStripButton()
		{
			MyToolStripButton toolBlock = createMyToolStripButton(Properties.Resource.ALLEFT, "align_left.png", cmdLeft);
			addShortcutKeyData(toolBlock, "Ctrl+L");
			return toolBlock;
		}
		/// <summary>
		/// Centre alignment uses Ctrl+E as its shortcut text, while left and right use Ctrl+L and
		/// Ctrl+R.
		/// </summary>
		private MyToolStripButton createAlignCenterToolStripButton()
		{
			MyToolStripButton toolBlock = createMyToolStripButton(Properties.Resource.ALCENTER, "align_center.png", cmdCenter);
			addShortcutKeyData(toolBlock, "Ctrl+E");
			return toolBlock;
		}
		private MyToolStripButton createAlignRightToolStripButton()
		{
			MyToolStripButton toolBlock = createMyToolStripButton(Properties.Resource.ALRIGHT, "align_right.png", cmdRight);
			addShortcutKeyData(toolBlock, "Ctrl+R");
			return toolBlock;
		}

		private MyToolStripButton createFillColorToolStripButton()
		{
			MyToolStripButton toolBlock = createMyToolStripButton(Properties.Resource.FILLCOLOR, "fill_color.png", cmdFillColor);
			return toolBlock;
		}
		private MyToolStripButton createIsFillToolStripButton()
		{
			MyToolStripButton toolBlock = createMyToolStripButton(Properties.Resource.WITHFILL, "fill.png", cmdIsFill);
			return toolBlock;
		}
		private MyToolStripButton createStrokeColorToolStripButton()
		{
			MyToolStripButton toolBlock = createMyToolStripButton(Properties.Resource.STROKECOLOR, "stroke_color.png", cmdStrokeColor);
			return toolBlock;
		}
		private MyToolStripButton createIsStrokeToolStripButton()
		{
			MyToolStripButton toolBlock = createMyToolStripButton(Properties.Resource.WITHSTROKE, "stroke.png", cmdIsStroke);
			return toolBlock;
		}
		protected MyToolStripComboBox createDashStyleToolStripComboBox()
		{
			MyToolStripComboBox toolBlock = createMyToolStripComboBox(
				Properties.Resource.DASHSTYLE, cmdDashStyle);
			return toolBlock;
		}
		private MyToolStripComboBoxForLineWidth createLineWidthToolStripComboBox()
		{
			MyToolStripComboBoxForLineWidth toolBlock = createMyToolStripComboBoxForLineWidth(
				Properties.Resource.LINEWIDTH, cmdLineWidth);
			return toolBlock;
		}

		/// <summary>
		/// The cell selection can change between Updates. This handler reloads both the text and
		/// the shape targets without touching the document presenter.
		/// </summary>
		private void SingleTableToolbar_SelectedElementsChanged(object sender, System.EventArgs e)
		{
			upDateTextBlocks();
			upDateShapes();
		}

		/// <summary>
		/// Every command gets the same presenter. A command created in createCommand but not listed
		/// here would never receive one from this toolbar.
		/// </summary>
		private void upDateDocumentPresenter()
		{
			cmdBold.DocumentPresenter = m_docPresenter;
			cmdItalic.DocumentPresenter = m_docPresenter;
			cmdUnderline.DocumentPresenter = m_docPresenter;
			cmdStrikeout.DocumentPresenter = m_docPresenter;
			cmdFontFamily.DocumentPresenter = m_docPresenter;
			cmdFontSize.DocumentPresenter = m_docPresenter;
			cmdForeColor.DocumentPresenter = m_docPresenter;
			cmdLeft.DocumentPresenter = m_docPresenter;
			cmdCenter.DocumentPresenter = m_docPresenter;
			cmdRight.DocumentPresenter = m_docPresenter;
			cmdFillColor.DocumentPresenter = m_docPresenter;
			cmdIsFill.DocumentPresenter = m_docPresenter;
			cmdStrokeColor.DocumentPresenter = m_docPresenter;
			cmdIsStroke.DocumentPresenter = m_docPresenter;
			cmdDashStyle.DocumentPresenter = m_docPresenter;
			cmdLineWidth.DocumentPresenter = m_docPresenter;
		}
		private void upDateTextBlocks()
		{
			// With no element the list stays null, so every text command is cleared rather than
			// left holding the previous table's cells.
			System.Collections.Generic.List<UIElement> textBlocks = null;
			if (m_element != null)
			{
				textBlocks = (m_element.Body as SingleTable).GetSelectedUIElements();
			}

			// The same list object goes to all ten text commands.
			cmdBold.TextBlocks = textBlocks;
			cmdItalic.TextBlocks = textBlocks;
			cmdUnderline.TextBlocks = textBlocks;
			cmdStrikeout.TextBlocks = textBlocks;
			cmdFontFamily.TextBlocks = textBlocks;
			cmdFontSize.TextBlocks = textBlocks;
			cmdForeColor.TextBlocks = textBlocks;
			cmdLeft.TextBlocks = textBlocks;
			cmdCenter.TextBlocks = textBlocks;
			cmdRight.TextBlocks = textBlocks;
		}
		/// <summary>
		/// Builds the shape targets: for each selected cell, a new UIElement wraps the cell body's
		/// BorderedRect at the cell's location. Example: three selected cells give a list of three
		/// wrappers, in selection order.
		/// </summary>
		private void upDateShapes()
		{
			System.Collections.Generic.List<UIElement> elementsOfShapes = null;
			if (m_element != null)
			{
				elementsOfShapes = (m_element.Body as SingleTable).GetSelectedUIElements();
			}
			System.Collections.Generic.List<UIElement> shapes = null;
			if (elementsOfShapes != null)
			{
				shapes = new System.Collections.Generic.List<UIElement>(elementsOfShapes.Count);
				for (int i = 0; i < elementsOfShapes.Count; i++)
				{
					// Each selected element's body is read as a TextBlockWithCarriage. Its
					// BorderedRect becomes the shape that the commands edit.
					UIElementBase body = (elementsOfShapes[i].Body as TextBlockWithCarriage).BorderedRect;
					UIElement uiElement = new UIElement(body, elementsOfShapes[i].Location);
					// The border rectangle is given the cell's page.
					uiElement.Body.Page = elementsOfShapes[i].Body.Page;
					// Inserting at index i into a list of length i appends, so the order matches
					// the selection.
					shapes.Insert(i, uiElement);
				}
			}

			// A null list, when there is no element, clears the shape commands' targets as well.
			cmdFillColor.Shapes = shapes;
			cmdIsFill.Shapes = shapes;
			cmdStrokeColor.Shapes = shapes;
			cmdIsStroke.Shapes = shapes;
			cmdDashStyle.Shapes = shapes;
			cmdLineWidth.Shapes = shapes;
		}
	}
}
