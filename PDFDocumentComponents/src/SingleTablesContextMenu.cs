/*
 * Builds the right-click menu for selected single tables and binds each menu entry to a command
 * object that edits the cells selected inside those tables. createCommand makes the commands,
 * specialCreate or specialCreateForFiller turns them into menu items, and Update points the
 * commands at the current document presenter and the current selection. Text-property commands
 * receive the selected cells as TextBlocks. Fill, stroke and line-width commands receive Shapes
 * built from each cell's BorderedRect. Instance hands out one shared menu, so its commands hold
 * whatever presenter and selection the last Update gave them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Accepts only elements whose Body is a SingleTable. The UIElements setter enforces this, and
	/// the selection-gathering methods below depend on it when they cast Body with as.
	/// </summary>
	public class SingleTablesContextMenu : UIElementsContextMenu
	{
		/// <summary>
		/// Created on the first Instance call and returned by every later call.
		/// </summary>
		private static SingleTablesContextMenu m_sigletonInstance = null;
		/// <summary>
		/// Set by createShowBorderMenuItem and createIsEditBoxMenuItem to the item each last built;
		/// every specialCreate call overwrites both references.
		/// </summary>
		private MyToolStripMenuItem m_showBorderItem;
		private MyToolStripMenuItem m_isEditBoxItem;

		// command
		private ChangeFontsCommand								m_changeFontsCommand;
		/// <summary>
		/// The three align commands share one type and differ only in the HorizontalAlignment
		/// passed in createCommand.
		/// </summary>
		private ChangeTextAlignsCommand							m_changeAlignLeftCommand;
		private ChangeTextAlignsCommand							m_changeAlignCenterCommand;
		private ChangeTextAlignsCommand							m_changeAlignRightCommand;
		private ChangeShowBordersCommand						m_changeShowBordersCommand;
		private ChangeTextsStatesCommand						m_changeTextsStatesCommand;
		private ChangeFillColorsCommand							m_changeFillColorCommand;
		private ChangeIsFillsCommand							m_changeIsFillCommand;
		private ChangeStrokeColorsCommand						m_changeStrokeColorCommand;
		private ChangeIsStrokesCommand							m_changeIsStrokeCommand;
		private ChangeLineWidthsCommand							m_changeLineWidthCommand;
		private ChangeMultilinesCommand							m_changeMultilineCommand;
		private ChangeMaxLengthsCommand							m_changeMaxLengthCommand;
		private ChangeWordwrapsCommand							m_changeWordwrapCommand;
		private ChangeLineSpacingsCommand						m_changeLineSpacingCommand;
		private ChangeCharPitchesCommand						m_changeCharPitchCommand;
		private ChangeRightToLeftsCommand						m_changeRightToLeftCommand;
		private ChangeRequiredForFillingsCommand				m_changeRequiredForFillingCommand;
		/// <summary>
		/// The three orientation commands share one type; createCommand gives them Rotate_0,
		/// Rotate_90 and Rotate_270.
		/// </summary>
		private ChangeTextOrientationsCommand					m_changeHorzTextOrientationCommand;
		private ChangeTextOrientationsCommand					m_changeVertTextOrientationCommand;
		private ChangeTextOrientationsCommand					m_changeVert90TextOrientationCommand;


		public SingleTablesContextMenu(MainAppPresenter appPresenter)
			:base(appPresenter)
		{
		}

		/// <summary>
		/// Checks the whole list before storing it. One element whose Body is not a SingleTable
		/// throws ArgumentException before the base setter runs, so the stored value is not
		/// replaced. A null list skips the check and is passed on as is, and an empty list passes.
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
		/// appPresenter is used only when the instance is first created. Later calls return the
		/// existing menu and ignore the argument, even if it is a different presenter.
		/// </summary>
		public static UIElementsContextMenu Instance(MainAppPresenter appPresenter)
		{
			if(m_sigletonInstance == null)
			{
				m_sigletonInstance = new SingleTablesContextMenu(appPresenter);
			}
			return m_sigletonInstance;
		}

		/// <summary>
		/// Returns without touching any command while m_items is null. Otherwise base.Update runs
		/// first. Then each command gets m_docPresenter, the text commands get the selected cells
		/// and the shape commands get the border shapes, both read from m_elements.
		/// </summary>
		public override void Update()
		{
			if(this.m_items == null) return;
			base.Update();
			this.updateCommandUIElements();
			this.updateColorToolItemCommandUIElements();
			this.updateMiscToolItemCommandUIElements();
		}

		/// <summary>
		/// Calls the base version first, then builds one command per entry. The create helpers read
		/// these fields when they build items, so a command must exist before specialCreate runs or
		/// its item is bound to null.
		/// </summary>
		protected override void createCommand()
		{
            base.createCommand();
			this.m_changeFontsCommand = new ChangeFontsCommand();
			this.m_changeAlignLeftCommand = new ChangeTextAlignsCommand(HorizontalAlignment.Left);
			this.m_changeAlignCenterCommand = new ChangeTextAlignsCommand(HorizontalAlignment.Center);
			this.m_changeAlignRightCommand = new ChangeTextAlignsCommand(HorizontalAlignment.Right);
			this.m_changeShowBordersCommand = new ChangeShowBordersCommand();
			this.m_changeTextsStatesCommand = new ChangeTextsStatesCommand();
			this.m_changeFillColorCommand = new ChangeFillColorsCommand();
			this.m_changeIsFillCommand = new ChangeIsFillsCommand();
			this.m_changeStrokeColorCommand = new ChangeStrokeColorsCommand();
			this.m_changeIsStrokeCommand = new ChangeIsStrokesCommand();
			this.m_changeLineWidthCommand = new ChangeLineWidthsCommand();
			this.m_changeMultilineCommand = new ChangeMultilinesCommand();
			this.m_changeMaxLengthCommand = new ChangeMaxLengthsCommand();
			this.m_changeWordwrapCommand = new ChangeWordwrapsCommand();
			this.m_changeLineSpacingCommand = new ChangeLineSpacingsCommand();
			this.m_changeCharPitchCommand = new ChangeCharPitchesCommand();
			this.m_changeRightToLeftCommand = new ChangeRightToLeftsCommand();
			this.m_changeRequiredForFillingCommand = new ChangeRequiredForFillingsCommand();
			// Rotate_0 backs the horizontal entry, Rotate_90 the top-down vertical entry and
			// Rotate_270 the bottom-up vertical entry, matching the create methods further down.
			this.m_changeHorzTextOrientationCommand = new ChangeTextOrientationsCommand(Rotation.Rotate_0, false);
			this.m_changeVertTextOrientationCommand = new ChangeTextOrientationsCommand(Rotation.Rotate_90, false);
			this.m_changeVert90TextOrientationCommand = new ChangeTextOrientationsCommand(Rotation.Rotate_270, false);
		}

		/// <summary>
		/// Builds new items on each call in three groups split by separators: text settings, the
		/// Color submenu, then layout and field settings. Counting the separators this gives 15
		/// items, or 16 when the project is one of the three types checked below and Required for
		/// filling is appended last.
		/// </summary>
		protected override ToolStripItem[] specialCreate()
		{
			List<ToolStripItem> list = new List<ToolStripItem>();

			list.Add(this.createToolStripSeparator());
			list.Add(this.createFontToolItem());	// Font
			list.Add(this.createAlignMenuItem());	// Align
			list.Add(this.createShowBorderMenuItem());	// ShowBorder
			list.Add(this.createIsEditBoxMenuItem());	// IsEditBox

			list.Add(this.createToolStripSeparator());
			list.Add(this.createColorMenuItem());   // Color

			list.Add(this.createToolStripSeparator());
			list.Add(this.createOrientationMenuItem()); // Orientation
			list.Add(this.createRightToLeftMenuItem()); // RightToLeft
			list.Add(this.createCharPitchMenuItem()); // CharPitch
			list.Add(this.createLineSpacingMenuItem()); // LineSpacing
			list.Add(this.createWordwrapMenuItem()); // Wordwrap
			list.Add(this.createMultilineMenuItem()); // Multiline
			list.Add(this.createMaxLengthMenuItem()); // MaxLength

			// Only these three project types get the Required for filling entry. For any other
			// type its command is still created and updated, but no item is bound to it.
			if(this.m_appPresenter.Project == ProjectType.FormPilotHome ||
				this.m_appPresenter.Project == ProjectType.FormPilotOffice ||
				this.m_appPresenter.Project == ProjectType.FormPilotPro)
			{
				list.Add(this.createRequiredForFillingMenuItem()); // RequiredForFilling
			}
			return list.ToArray();
		}
		/// <summary>
		/// A shorter menu with only a separator, Font and the Align submenu. The border, edit box,
		/// color, orientation and field-setting entries are left out, though Update still refreshes
		/// their commands.
		/// </summary>
		protected override ToolStripItem[] specialCreateForFiller()
		{
			return new ToolStripItem[]
			{
				this.createToolStripSeparator(), 
				this.createFontToolItem(),		// Font
				this.createAlignMenuItem(),		// Align
			};
		}

		/// <summary>
		/// Puts the fill and stroke toggles first, then the two colors and line width. All five are
		/// bound to the shape commands, which Update gives Shapes rather than TextBlocks.
		/// </summary>
		private MyToolStripMenuItem createColorMenuItem()
		{
			MyToolStripMenuItem item;
			item = new MyToolStripMenuItem();
			item.DropDownItems.AddRange(new ToolStripItem[]
				{
					this.createIsFillMenuItem(),
					this.createIsStrokeMenuItem(),
					this.createFillColorMenuItem(),
					this.createStrokeColorMenuItem(),
					this.createLineWidthMenuItem()
				});		
			
			item.Text = Properties.Resource.COLOR;
			return item;
		}

		private MyToolStripMenuItem createFontToolItem()
		{
			MyToolStripMenuItem item;
			// Uses the helper overload without an image; the align, fill and stroke entries pass
			// an image file name as well.
			item = this.createMyToolStripMenuItem(Properties.Resource.FONT, this.m_changeFontsCommand);
			return item;
		}

		/// <summary>
		/// Submenu with left, center and right entries, each bound to its own
		/// ChangeTextAlignsCommand.
		/// </summary>
		private MyToolStripMenuItem createAlignMenuItem()
		{
			MyToolStripMenuItem item;
			item = new MyToolStripMenuItem();
			item.DropDownItems.Add(this.createAlignLtoRMenuItem());
			item.DropDownItems.Add(this.createAlignCtoCMenuItem());
			item.DropDownItems.Add(this.createAlignRtoLMenuItem());
			item.Text = Properties.Resource.ALIGN;
			return item;
		}

		private MyToolStripMenuItem createAlignLtoRMenuItem()
		{
			MyToolStripMenuItem item;
			item = this.createMyToolStripMenuItem(Properties.Resource.LEFT, "align_left.png", this.m_changeAlignLeftCommand);
			return item;
		}

		private MyToolStripMenuItem createAlignCtoCMenuItem()
		{
			MyToolStripMenuItem item;
			item = this.createMyToolStripMenuItem(Properties.Resource.CENTER, "align_center.png", this.m_changeAlignCenterCommand);
			return item;
		}

		private MyToolStripMenuItem createAlignRtoLMenuItem()
		{
			MyToolStripMenuItem item;
			item = this.createMyToolStripMenuItem(Properties.Resource.RIGHT, "align_right.png", this.m_changeAlignRightCommand);
			return item;
		}

		/// <summary>
		/// Submenu of three orientation entries, each bound to a command fixed to one rotation in
		/// createCommand.
		/// </summary>
		private MyToolStripMenuItem createOrientationMenuItem()
		{
			MyToolStripMenuItem item;
			item = new MyToolStripMenuItem();
			item.DropDownItems.Add(this.createHorzTextOrientationMenuItem());
			item.DropDownItems.Add(this.createVertTextOrientationMenuItem());
			item.DropDownItems.Add(this.createVert90TextOrientationMenuItem());
			item.Text = Properties.Resource.ORIENTATION;
			return item;
		}

		private MyToolStripMenuItem createHorzTextOrientationMenuItem()
		{
			MyToolStripMenuItem item;
			item = this.createMyToolStripMenuItem(Properties.Resource.HORIZONTALLEFTRIGTH, this.m_changeHorzTextOrientationCommand);
			return item;
		}

		private MyToolStripMenuItem createVertTextOrientationMenuItem()
		{
			MyToolStripMenuItem item;
			item = this.createMyToolStripMenuItem(Properties.Resource.VERTICALTOPDOWN, this.m_changeVertTextOrientationCommand);
			return item;
		}

		private MyToolStripMenuItem createVert90TextOrientationMenuItem()
		{
			MyToolStripMenuItem item;
			item = this.createMyToolStripMenuItem(Properties.Resource.VERTICALBOTTOMUP, this.m_changeVert90TextOrientationCommand);
			return item;
		}

		private MyToolStripMenuItem createShowBorderMenuItem()
		{
			// Stores the new item in m_showBorderItem as well as returning it, so a second
			// specialCreate replaces the stored reference with the newer item.
			this.m_showBorderItem = this.createMyToolStripMenuItem(Properties.Resource.SHOWBORDER, this.m_changeShowBordersCommand);
			return this.m_showBorderItem;
		}

		private MyToolStripMenuItem createIsEditBoxMenuItem()
		{
			this.m_isEditBoxItem = this.createMyToolStripMenuItem(Properties.Resource.ISEDITBOX, this.m_changeTextsStatesCommand);
			return this.m_isEditBoxItem;
		}

		private MyToolStripMenuItem createFillColorMenuItem()
		{
			MyToolStripMenuItem item;
			item = this.createMyToolStripMenuItem(Properties.Resource.FILLCOLOR, "fill_color.png", this.m_changeFillColorCommand);
			return item;
		}
		private MyToolStripMenuItem createIsFillMenuItem()
		{
			MyToolStripMenuItem item;
			item = this.createMyToolStripMenuItem(Properties.Resource.WITHFILL, "fill.png", this.m_changeIsFillCommand);
			return item;
		}
		private MyToolStripMenuItem createStrokeColorMenuItem()
		{
			MyToolStripMenuItem item;
			item = this.createMyToolStripMenuItem(Properties.Resource.STROKECOLOR, "stroke_color.png", this.m_changeStrokeColorCommand);
			return item;
		}
		private MyToolStripMenuItem createIsStrokeMenuItem()
		{
			MyToolStripMenuItem item;
			item = this.createMyToolStripMenuItem(Properties.Resource.WITHSTROKE, "stroke.png", this.m_changeIsStrokeCommand);
			return item;
		}
		private MyToolStripMenuItem createLineWidthMenuItem()
		{
			MyToolStripMenuItem item;
			item = this.createMyToolStripMenuItem(Properties.Resource.LINEWIDTH, this.m_changeLineWidthCommand);
			return item;
		}
		private MyToolStripMenuItem createMultilineMenuItem()
		{
			MyToolStripMenuItem item;
			item = this.createMyToolStripMenuItem(Properties.Resource.MULTILINE, this.m_changeMultilineCommand);
			return item;
		}
		private MyToolStripMenuItem createMaxLengthMenuItem()
		{
			MyToolStripMenuItem item;
			item = this.createMyToolStripMenuItem(Properties.Resource.MAXLENGTH, this.m_changeMaxLengthCommand);
			return item;
		}
		private MyToolStripMenuItem createWordwrapMenuItem()
		{
			MyToolStripMenuItem item;
			item = this.createMyToolStripMenuItem(Properties.Resource.WORDWRAP, this.m_changeWordwrapCommand);
			return item;
		}
		private MyToolStripMenuItem createLineSpacingMenuItem()
		{
			MyToolStripMenuItem item;
			item = this.createMyToolStripMenuItem(Properties.Resource.LINESPACING, this.m_changeLineSpacingCommand);
			return item;
		}

		private MyToolStripMenuItem createCharPitchMenuItem()
		{
			MyToolStripMenuItem item;
			item = this.createMyToolStripMenuItem(Properties.Resource.CHARPITCH, this.m_changeCharPitchCommand);
			return item;
		}

		private MyToolStripMenuItem createRightToLeftMenuItem()
		{
			MyToolStripMenuItem item;
			item = this.createMyToolStripMenuItem(Properties.Resource.RIGHTTOLEFT, this.m_changeRightToLeftCommand);
			return item;
		}

		private MyToolStripMenuItem createRequiredForFillingMenuItem()
		{
			MyToolStripMenuItem item;
			// This command is refreshed by Update even when specialCreate did not add the entry
			// for the current project type.
			item = this.createMyToolStripMenuItem(Properties.Resource.REQUIREDFORFILLING, this.m_changeRequiredForFillingCommand);
			return item;
		}
		/// <summary>
		/// Refreshes only the selection-based TextBlocks and Shapes, not DocumentPresenter, so the
		/// presenter set by the last Update stays in place.
		/// </summary>
		private void contextMenuVisibleChanged(object sender, EventArgs e)
		{

			this.updateColorToolItemCommandUIElements();
			this.updateMiscToolItemCommandUIElements();
		}

		private void updateCommandUIElements()
		{
			// Gives the same m_docPresenter to all 21 commands. A command added to createCommand
			// needs a line here too, or it keeps a null presenter.
			this.m_changeFontsCommand.DocumentPresenter = m_docPresenter;
			this.m_changeAlignLeftCommand.DocumentPresenter = m_docPresenter;
			this.m_changeAlignCenterCommand.DocumentPresenter = m_docPresenter;
			this.m_changeAlignRightCommand.DocumentPresenter = m_docPresenter;
			this.m_changeShowBordersCommand.DocumentPresenter = m_docPresenter;
			this.m_changeTextsStatesCommand.DocumentPresenter = m_docPresenter;
			this.m_changeFillColorCommand.DocumentPresenter = m_docPresenter;
			this.m_changeIsFillCommand.DocumentPresenter = m_docPresenter;
			this.m_changeStrokeColorCommand.DocumentPresenter = m_docPresenter;
			this.m_changeIsStrokeCommand.DocumentPresenter = m_docPresenter;
			this.m_changeLineWidthCommand.DocumentPresenter = m_docPresenter;
			this.m_changeMultilineCommand.DocumentPresenter = m_docPresenter;
			this.m_changeMaxLengthCommand.DocumentPresenter = m_docPresenter;
			this.m_changeWordwrapCommand.DocumentPresenter = m_docPresenter;
			this.m_changeLineSpacingCommand.DocumentPresenter = m_docPresenter;
			this.m_changeCharPitchCommand.DocumentPresenter = m_docPresenter;
			this.m_changeRightToLeftCommand.DocumentPresenter = m_docPresenter;
			this.m_changeRequiredForFillingCommand.DocumentPresenter = m_docPresenter;
			this.m_changeHorzTextOrientationCommand.DocumentPresenter = m_docPresenter;
			this.m_changeVertTextOrientationCommand.DocumentPresenter = m_docPresenter;
			this.m_changeVert90TextOrientationCommand.DocumentPresenter = m_docPresenter;
		}

		/// <summary>
		/// Feeds the text-property commands rather than the color ones. It collects the selected
		/// cells of every table in m_elements into one list and hands that list to the font, align,
		/// border, edit box, field and orientation commands. Fill, stroke and line width get no
		/// TextBlocks here.
		/// </summary>
		private void updateColorToolItemCommandUIElements()
		{
			// Stays null when m_elements is null or empty, so the commands then get null rather
			// than an empty list.
			List<UIElement> elements = null;
			if(this.m_elements != null)   
			{
				if(this.m_elements.Count != 0)
				{
					elements = new List<UIElement>();
					for(int index = 0; index < this.m_elements.Count; index++)
					{
						// The cast relies on the setter having admitted only SingleTable bodies. A
						// table whose GetSelectedUIElements returns null adds nothing. Example:
						// two tables with 2 and 3 selected cells give one list of 5, in table
						// order.
						List<UIElement> _texts = (this.m_elements[index].Body as SingleTable).GetSelectedUIElements();
						if(_texts != null)
						{
							elements.AddRange(_texts);
						}
					}
				}
			}
			// Every command receives the same list instance.
			this.m_changeFontsCommand.TextBlocks = elements;
			this.m_changeAlignLeftCommand.TextBlocks = elements;
			this.m_changeAlignCenterCommand.TextBlocks = elements;
			this.m_changeAlignRightCommand.TextBlocks = elements;
			this.m_changeShowBordersCommand.TextBlocks = elements;
			this.m_changeTextsStatesCommand.TextBlocks = elements;
			this.m_changeMultilineCommand.TextBlocks = elements;
			this.m_changeMaxLengthCommand.TextBlocks = elements;
			this.m_changeWordwrapCommand.TextBlocks = elements;
			this.m_changeLineSpacingCommand.TextBlocks = elements;
			this.m_changeCharPitchCommand.TextBlocks = elements;
			this.m_changeRightToLeftCommand.TextBlocks = elements;
			this.m_changeRequiredForFillingCommand.TextBlocks = elements;
			this.m_changeHorzTextOrientationCommand.TextBlocks = elements;
			this.m_changeVertTextOrientationCommand.TextBlocks = elements;
			this.m_changeVert90TextOrientationCommand.TextBlocks = elements;
		}


		/// <summary>
		/// Builds the Shapes for fill, stroke and line width. It gathers the selected cells the
		/// same way as above, then wraps each cell's BorderedRect in a new UIElement at the cell's
		/// Location.
		/// </summary>
		private void updateMiscToolItemCommandUIElements()
		{
			List<UIElement> elements = null;
			if(m_elements != null)   
			{
				if(m_elements.Count != 0)
				{
					elements = new List<UIElement>();
					for(int index = 0; index < m_elements.Count; index++)
					{
						List<UIElement> _texts = (this.m_elements[index].Body as SingleTable).GetSelectedUIElements();
						if(_texts != null)
						{
							elements.AddRange(_texts);
						}
					}
				}
			}
			// Null when nothing was gathered, matching the text commands. Otherwise there is one
			// shape per cell, in the same order.
			List<UIElement> shapes = null;
			if(elements != null)
			{
				shapes = new List<UIElement>(elements.Count);
				for(int index = 0; index < elements.Count; index++)
				{
					// Expects every selected cell's Body to be a TextBlockWithCarriage. The as
					// cast yields null for anything else, and reading BorderedRect would then
					// throw.
					UIElementBase _o	= (elements[index].Body as TextBlockWithCarriage).BorderedRect;
					UIElement	  _e	= new UIElement(_o, elements[index].Location);
					// Copies the cell's Page onto the new element's Body so the shape is tied to
					// the same page as its cell.
					_e.Body.Page		= elements[index].Body.Page;
					// index equals the list's current count at this point, so Insert appends.
					shapes.Insert(index, _e);
				}
			}

			this.m_changeFillColorCommand.Shapes = shapes;
			this.m_changeIsFillCommand.Shapes = shapes;
			this.m_changeStrokeColorCommand.Shapes = shapes;
			this.m_changeIsStrokeCommand.Shapes = shapes;
			this.m_changeLineWidthCommand.Shapes = shapes;
		}
	}
}
