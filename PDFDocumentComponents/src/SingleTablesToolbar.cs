/*
 * Builds the toolbar shown for selected single tables, with buttons and combo boxes bound to
 * command objects that edit the cells selected in those tables. createCommand makes the commands,
 * specialCreate or specialCreateForFiller turns them into tool items, and Update sets each
 * command's document presenter and then the current selection. Font-style, family, size, color and
 * align commands get the selected cells as TextBlocks. Fill, stroke, dash-style and line-width
 * commands get Shapes built from each cell's BorderedRect. Instance hands out one shared toolbar.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Offers font family, size, color, the four font styles and dash style, which the single-table
	/// context menu lacks. It has no border, edit box, orientation or field-setting controls.
	/// </summary>
	public class SingleTablesToolbar : UIElementsToolbar
	{
		// static
		private static SingleTablesToolbar m_sigletonInstance = null;

		// commands
		private ChangeTextFontStylesCommand		m_changeBoldFontStyleCommand;
		/// <summary>
		/// Italic, underline and strikeout, like bold, share one command type that differs only in
		/// the FontStyle given in createCommand.
		/// </summary>
		private ChangeTextFontStylesCommand		m_changeItalicFontStyleCommand;
		private ChangeTextFontStylesCommand		m_changeUnderlineFontStyleCommand;
		private ChangeTextFontStylesCommand		m_changeStrikeoutFontStyleCommand;
		private FontFamiliesChangedCommand		m_changeFontFamilyCommand;
		private FontSizesChangedCommand			m_changeFontSizeCommand;
		private FontColorsChangedCommand		m_changeFontColorCommand;
		private ChangeTextAlignsCommand			m_changeAlignLeftCommand;
		private ChangeTextAlignsCommand			m_changeAlignCenterCommand;
		private ChangeTextAlignsCommand			m_changeAlignRightCommand;
		private ChangeFillColorsCommand			m_changeFillColorCommand;
		private ChangeIsFillsCommand			m_changeIsFillCommand;
		private ChangeStrokeColorsCommand		m_changeStrokeColorCommand;
		private ChangeIsStrokesCommand			m_changeIsStrokeCommand;
		/// <summary>
		/// Dash style exists only on this toolbar, and line width here uses
		/// LineWidthsChangedCommand instead of the context menu's ChangeLineWidthsCommand.
		/// </summary>
		private DashStylesChangedCommand		m_changeDashStyleCommand;
		private LineWidthsChangedCommand		m_changeLineWidthCommand;


		public SingleTablesToolbar(MainAppPresenter appPresenter)
			:base(appPresenter)
		{
		}

		/// <summary>
		/// Same check as the context menu. Any element whose Body is not a SingleTable throws
		/// ArgumentException before the base setter runs, and a null list passes unchecked.
		/// </summary>
		public override List<UIElement> UIElements
		{
			get
			{
				return base.UIElements;
			}
			set
			{
				if(value != null)
				{
					for(int index = 0; index < value.Count; index++)
					{
						if(!(value[index].Body is SingleTable))
						{
							throw new ArgumentException("not valid type");
						}
					}
				}
				base.UIElements = value;
			}
		}

		/// <summary>
		/// appPresenter matters only on the first call. Every later call returns the same toolbar
		/// and ignores the argument.
		/// </summary>
		public static UIElementsToolbar Instance(MainAppPresenter appPresenter)
		{
			if(m_sigletonInstance == null)
			{
				m_sigletonInstance = new SingleTablesToolbar(appPresenter);
			}
			return m_sigletonInstance;
		}

		/// <summary>
		/// Does nothing while m_items is null. Otherwise base.Update runs first, then presenters,
		/// then text blocks, then shapes are pushed into the commands.
		/// </summary>
		public override void Update()
		{
			if(this.m_items == null) return;
			base.Update();
			this.updateCommandUIElements();
			this.updateFontToolItemCommandUIElements();
			this.updateMiscToolItemCommandUIElements();
		}



		/// <summary>
		/// Calls the base version first, then builds the 16 commands that the create helpers below
		/// bind to items. The helpers read these fields, so a command must exist before
		/// specialCreate runs.
		/// </summary>
		protected override void createCommand()
		{
            base.createCommand();
			this.m_changeBoldFontStyleCommand			= new ChangeTextFontStylesCommand(FontStyle.Bold);
			this.m_changeItalicFontStyleCommand			= new ChangeTextFontStylesCommand(FontStyle.Italic);
			this.m_changeUnderlineFontStyleCommand		= new ChangeTextFontStylesCommand(FontStyle.Underline);
			this.m_changeStrikeoutFontStyleCommand		= new ChangeTextFontStylesCommand(FontStyle.Strikeout);
			this.m_changeFontFamilyCommand				= new FontFamiliesChangedCommand();
			this.m_changeFontSizeCommand				= new FontSizesChangedCommand();
			this.m_changeFontColorCommand				= new FontColorsChangedCommand();
			this.m_changeAlignLeftCommand				= new ChangeTextAlignsCommand(HorizontalAlignment.Left);
			this.m_changeAlignCenterCommand				= new ChangeTextAlignsCommand(HorizontalAlignment.Center);
			this.m_changeAlignRightCommand				= new ChangeTextAlignsCommand(HorizontalAlignment.Right);
			this.m_changeFillColorCommand				= new ChangeFillColorsCommand();
			this.m_changeIsFillCommand					= new ChangeIsFillsCommand();
			this.m_changeStrokeColorCommand				= new ChangeStrokeColorsCommand();
			this.m_changeIsStrokeCommand				= new ChangeIsStrokesCommand();
			this.m_changeDashStyleCommand				= new DashStylesChangedCommand(true);
			this.m_changeLineWidthCommand				= new LineWidthsChangedCommand();
		}

		/// <summary>
		/// Returns 18 items: a separator, six shape controls, another separator, then ten text
		/// controls. Each call creates new items, but they are bound to the same command objects.
		/// </summary>
		protected override ToolStripItem[] specialCreate()
		{
			return new ToolStripItem[]
			{
				this.createToolStripSeparator(),
				this.createIsFillToolStripMenuItem(),
				this.createIsStrokeToolStripMenuItem(),
				this.createFillColorToolStripMenuItem(),
				this.createStrokeColorToolStripMenuItem(),
				this.createDashStyleToolStripComboBox(),
				this.createLineWidthToolStripMenuItem(),

				this.createToolStripSeparator(),
				this.createFontFamilyToolStripComboBox(),	// fontname 
				this.createBoldToolStripMenuItem(),			// bold
				this.createItalicToolStripMenuItem(),		// italic
				this.createUnderlineToolStripMenuItem(),	// underline
				this.createStrikeoutToolStripMenuItem(),	// strikeout
				this.createFontSizeToolStripComboBox(),		// fontsize
				this.createAllLeftAlignToolStripMenuItem(), // alignLeft
				this.createAllCenterAlignToolStripMenuItem(),// alignCenter
				this.createAllRightAlignToolStripMenuItem(),// alignRight
				this.createFontColorToolStripComboBox(),	// fontcolor
			};
		}
		/// <summary>
		/// Keeps only the separator and the ten text controls, 11 items in all. The shape commands
		/// are still updated by Update even though no control uses them here.
		/// </summary>
		protected override ToolStripItem[] specialCreateForFiller()
		{
			return new ToolStripItem[]
			{
				this.createToolStripSeparator(),
				this.createFontFamilyToolStripComboBox(),	// fontname 
				this.createBoldToolStripMenuItem(),			// bold
				this.createItalicToolStripMenuItem(),		// italic
				this.createUnderlineToolStripMenuItem(),	// underline
				this.createStrikeoutToolStripMenuItem(),	// strikeout
				this.createFontSizeToolStripComboBox(),		// fontsize
				this.createAllLeftAlignToolStripMenuItem(), // alignLeft
				this.createAllCenterAlignToolStripMenuItem(),// alignCenter
				this.createAllRightAlignToolStripMenuItem(),// alignRight
				this.createFontColorToolStripComboBox(),	// fontcolor
			};
		}

		#region Character setting commands
		private MyToolStripButton createBoldToolStripMenuItem()
		{
			MyToolStripButton tsItem;
			tsItem = this.createMyToolStripButton(PDFDocumentComponents.Properties.Resource.BOLD, "bold.png", this.m_changeBoldFontStyleCommand);
			this.addShortcutKeyData(tsItem, "Ctrl+B");
			return tsItem;
		}

		private MyToolStripButton createItalicToolStripMenuItem()
		{
			MyToolStripButton tsItem;
			tsItem = this.createMyToolStripButton(PDFDocumentComponents.Properties.Resource.ITALIC, "italic.png", this.m_changeItalicFontStyleCommand);
			this.addShortcutKeyData(tsItem, "Ctrl+I");
			return tsItem;
		}

		private MyToolStripButton createUnderlineToolStripMenuItem()
		{
			MyToolStripButton tsItem;
			tsItem = this.createMyToolStripButton(PDFDocumentComponents.Properties.Resource.UNDERLINE, "underline.png", this.m_changeUnderlineFontStyleCommand);
			this.addShortcutKeyData(tsItem, "Ctrl+U");
			return tsItem;
		}

		private MyToolStripButton createStrikeoutToolStripMenuItem()
		{
			MyToolStripButton tsItem;
			tsItem = this.createMyToolStripButton(PDFDocumentComponents.Properties.Resource.STRIKEOUT, "strikethrough.png", this.m_changeStrikeoutFontStyleCommand);
			return tsItem;
		}

		private MyToolStripComboBox createFontFamilyToolStripComboBox()
		{
			MyToolStripComboBox tsCBox;
			tsCBox = this.createMyToolStripComboBox(PDFDocumentComponents.Properties.Resource.FONTFAM, this.m_changeFontFamilyCommand);
			return tsCBox;
		}

		private MyToolStripComboBox createFontSizeToolStripComboBox()
		{
			MyToolStripComboBoxForFontSize tsCBox;
			// Font size uses its own combo box helper, while family and color share
			// createMyToolStripComboBox.
			tsCBox = this.createMyToolStripComboBoxForFontSize(PDFDocumentComponents.Properties.Resource.FONTSIZE, this.m_changeFontSizeCommand);
			return tsCBox;
		}

		private MyToolStripComboBox createFontColorToolStripComboBox()
		{
			MyToolStripComboBox tsCBox;
			tsCBox = this.createMyToolStripComboBox(PDFDocumentComponents.Properties.Resource.FONTCOLOR, this.m_changeFontColorCommand);
			return tsCBox;
		}

		private MyToolStripButton createAllLeftAlignToolStripMenuItem()
		{
			MyToolStripButton tsItem;
			tsItem = this.createMyToolStripButton(PDFDocumentComponents.Properties.Resource.ALLEFT, "align_left.png", this.m_changeAlignLeftCommand);
			// The align buttons register Ctrl+L here, Ctrl+E for center and Ctrl+R for right.
			this.addShortcutKeyData(tsItem, "Ctrl+L");
			return tsItem;
		}

		private MyToolStripButton createAllCenterAlignToolStripMenuItem()
		{
			MyToolStripButton tsItem;
			tsItem = this.createMyToolStripButton(PDFDocumentComponents.Properties.Resource.ALCENTER, "align_center.png", this.m_changeAlignCenterCommand);
			this.addShortcutKeyData(tsItem, "Ctrl+E");
			return tsItem;
		}

		private MyToolStripButton createAllRightAlignToolStripMenuItem()
		{
			MyToolStripButton tsItem;
			tsItem = this.createMyToolStripButton(PDFDocumentComponents.Properties.Resource.ALRIGHT, "align_right.png", this.m_changeAlignRightCommand);
			this.addShortcutKeyData(tsItem, "Ctrl+R");
			return tsItem;
		}



		#endregion

		#region Shape setting commands
		private MyToolStripButton createFillColorToolStripMenuItem()
		{
			MyToolStripButton tsItem;
			tsItem = this.createMyToolStripButton(PDFDocumentComponents.Properties.Resource.FILLCOLOR, "fill_color.png", this.m_changeFillColorCommand);
			return tsItem;
		}

		private MyToolStripButton createIsFillToolStripMenuItem()
		{
			MyToolStripButton tsItem;
			tsItem = this.createMyToolStripButton(PDFDocumentComponents.Properties.Resource.WITHFILL, "fill.png", this.m_changeIsFillCommand);
			return tsItem;
		}

		private MyToolStripButton createStrokeColorToolStripMenuItem()
		{
			MyToolStripButton tsItem;
			tsItem = this.createMyToolStripButton(PDFDocumentComponents.Properties.Resource.STROKECOLOR, "stroke_color.png", this.m_changeStrokeColorCommand);
			return tsItem;
		}

		private MyToolStripButton createIsStrokeToolStripMenuItem()
		{
			MyToolStripButton tsItem;
			tsItem = this.createMyToolStripButton(PDFDocumentComponents.Properties.Resource.WITHSTROKE, "stroke.png", this.m_changeIsStrokeCommand);
			return tsItem;
		}
		protected MyToolStripComboBox createDashStyleToolStripComboBox()
		{
			MyToolStripComboBox tsCBox;
			// The only protected create method. It binds the dash style command, which Update
			// gives Shapes rather than TextBlocks.
			tsCBox = this.createMyToolStripComboBox(PDFDocumentComponents.Properties.Resource.DASHSTYLE, this.m_changeDashStyleCommand);
			return tsCBox;
		}

		private MyToolStripComboBox createLineWidthToolStripMenuItem()
		{
			MyToolStripComboBoxForLineWidth tsCBox;
			// Line width uses its own combo box helper, like font size.
			tsCBox = this.createMyToolStripComboBoxForLineWidth(PDFDocumentComponents.Properties.Resource.LINEWIDTH, this.m_changeLineWidthCommand);
			return tsCBox;
		}



		#endregion
		
		/// <summary>
		/// Refreshes only the TextBlocks and Shapes, not DocumentPresenter, so the presenter from
		/// the last Update is kept.
		/// </summary>
		private void selectElementChanged(object sender, EventArgs e)
		{
			this.updateFontToolItemCommandUIElements();
			this.updateMiscToolItemCommandUIElements();
		}

		/// <summary>
		/// Sets the document presenter of all commands.
		/// </summary>
		private void updateCommandUIElements()
		{
			// Lists all 16 commands. A command added to createCommand but left out here keeps a
			// null presenter.
			this.m_changeBoldFontStyleCommand.DocumentPresenter			= m_docPresenter;
			this.m_changeItalicFontStyleCommand.DocumentPresenter		= m_docPresenter;
			this.m_changeUnderlineFontStyleCommand.DocumentPresenter	= m_docPresenter;
			this.m_changeStrikeoutFontStyleCommand.DocumentPresenter	= m_docPresenter;
			this.m_changeFontFamilyCommand.DocumentPresenter			= m_docPresenter;
			this.m_changeFontSizeCommand.DocumentPresenter				= m_docPresenter;
			this.m_changeFontColorCommand.DocumentPresenter				= m_docPresenter;
			this.m_changeAlignLeftCommand.DocumentPresenter				= m_docPresenter;
			this.m_changeAlignCenterCommand.DocumentPresenter			= m_docPresenter;
			this.m_changeAlignRightCommand.DocumentPresenter			= m_docPresenter;
			this.m_changeFillColorCommand.DocumentPresenter				= m_docPresenter;
			this.m_changeIsFillCommand.DocumentPresenter				= m_docPresenter;
			this.m_changeStrokeColorCommand.DocumentPresenter			= m_docPresenter;
			this.m_changeIsStrokeCommand.DocumentPresenter				= m_docPresenter;
			this.m_changeDashStyleCommand.DocumentPresenter				= m_docPresenter;
			this.m_changeLineWidthCommand.DocumentPresenter				= m_docPresenter;
		}

		/// <summary>
		/// Updates the text blocks of the font commands.
		/// </summary>
		private void updateFontToolItemCommandUIElements()
		{
			// Stays null when m_elements is null or empty, so all ten text commands then get null
			// instead of an empty list.
			List<UIElement> elements = null;
			if(this.m_elements != null)   
			{
				if(this.m_elements.Count != 0)
				{
					elements = new List<UIElement>();
					for(int index = 0; index < this.m_elements.Count; index++)
					{
						// Relies on the setter having admitted only SingleTable bodies. Example:
						// two tables with 1 and 4 selected cells give one list of 5, and a table
						// returning null adds nothing.
						List<UIElement> _texts = (this.m_elements[index].Body as SingleTable).GetSelectedUIElements();
						if(_texts != null)
						{
							elements.AddRange(_texts);
						}
					}
				}
			}
			// The same list instance goes to all ten text commands; the shape commands never get
			// it.
			this.m_changeBoldFontStyleCommand.TextBlocks		= elements;
			this.m_changeItalicFontStyleCommand.TextBlocks		= elements;
			this.m_changeUnderlineFontStyleCommand.TextBlocks	= elements;
			this.m_changeStrikeoutFontStyleCommand.TextBlocks	= elements;
			this.m_changeFontFamilyCommand.TextBlocks			= elements;
			this.m_changeFontSizeCommand.TextBlocks				= elements;
			this.m_changeFontColorCommand.TextBlocks			= elements;
			this.m_changeAlignLeftCommand.TextBlocks			= elements;
			this.m_changeAlignCenterCommand.TextBlocks			= elements;
			this.m_changeAlignRightCommand.TextBlocks			= elements;
		}

		/// <summary>
		/// Updates the shapes of the shape commands.
		/// </summary>
		private void updateMiscToolItemCommandUIElements()
		{
			// Gathers the selected cells again, in the same way as the font method, then maps each
			// cell to a shape for the six shape commands.
			List<UIElement> elements = null;
			if(this.m_elements != null)   
			{
				if(this.m_elements.Count != 0)
				{
					elements = new List<UIElement>();
					for(int index = 0; index < this.m_elements.Count; index++)
					{
						List<UIElement> _texts = (this.m_elements[index].Body as SingleTable).GetSelectedUIElements();
						if(_texts != null)
						{
							elements.AddRange(_texts);
						}
					}
				}
			}
			List<UIElement> shapes = null;
			if(elements != null)
			{
				shapes = new List<UIElement>(elements.Count);
				for(int index = 0; index < elements.Count; index++)
				{
					// Expects every selected cell's Body to be a TextBlockWithCarriage, because
					// the as cast gives null otherwise and reading BorderedRect would throw. The
					// new element wraps the cell's BorderedRect at the cell's Location.
					UIElement e = new UIElement((elements[index].Body as TextBlockWithCarriage).BorderedRect, elements[index].Location);
					// Copies the cell's Page onto the new element's Body so the shape is tied to
					// the same page as its cell.
					e.Body.Page = elements[index].Body.Page;
					// index equals the current count here, so Insert appends and keeps the cell
					// order.
					shapes.Insert(index, e);
				}
			}
			// All six shape commands share this list, which is null when nothing is selected.
			this.m_changeFillColorCommand.Shapes = shapes;
			this.m_changeIsFillCommand.Shapes = shapes;
			this.m_changeStrokeColorCommand.Shapes = shapes;
			this.m_changeIsStrokeCommand.Shapes = shapes;
			this.m_changeDashStyleCommand.Shapes = shapes;
			this.m_changeLineWidthCommand.Shapes = shapes;
		}
	}
}
