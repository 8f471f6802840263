/*
 * Toggles one font style (bold, italic, underline or strikeout) on a text block, either across all
 * its text or on the current part, and makes the change undoable. Execute with addToHistory
 * snapshots the fonts relations, body size and unscaled invalid rect before and after the change,
 * then pushes a clone into the document's command history. A replay with addToHistory false
 * reapplies the stored after-state, and UnExecute reapplies the stored before-state. The static
 * checks read the block's single font when one is returned and otherwise its general style flags.
 * The set methods read Checked to decide whether to add or remove the style, so Checked must
 * describe the current state before Execute runs.
 */
namespace PDFDocumentComponents
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	#region ChangeTextFontStyleCommand Class

	/// <summary>
	/// Change text font style class.
	/// </summary>
	public class ChangeTextFontStyleCommand : ElementCommandWithSizeChanging
	{
		#region Fields

		/// <summary>
		/// Only Bold, Italic, Underline and Strikeout are handled by the switches; any other value,
		/// including combined flags such as Bold | Italic, disables the command and makes
		/// setFontStyleState a no-op.
		/// </summary>
		private FontStyle style;

		/// <summary>
		/// False unless set through ForAllText or CreateCommand; it selects the block's whole-text
		/// methods over its part methods.
		/// </summary>
		private bool forAllText;
		/// <summary>
		/// Filled only on the addToHistory path of Execute; every store and every restore goes
		/// through FontsRelations.Clone, so the block never holds the instance kept here.
		/// </summary>
		private FontsRelations oldFontsRelations;
		private FontsRelations newFontsRelations;

		#endregion // End Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the ChangeTextFontStyleCommand class.
		/// </summary>
		/// <param name="type">Font style type.</param>
		public ChangeTextFontStyleCommand(FontStyle type)
		{
			this.style = type;
		}

		#endregion // End Constructors

		#region Methods

		/// <summary>
		/// Clones a command.
		/// </summary>
		/// <returns>Returns the clone of command.</returns>
		public ChangeTextFontStyleCommand Clone()
		{
			// Copies the state that replay and undo read (fonts relations, sizes and invalid
			// rects), so the history entry no longer depends on this instance.
			ChangeTextFontStyleCommand command = new ChangeTextFontStyleCommand(this.style);
			command.AllowUpdating = this.AllowUpdating;
			command.m_docPresenter = this.m_docPresenter;
			command.m_element = this.m_element;
			command.m_oldSize = this.m_oldSize;
			command.m_newSize = this.m_newSize;
			command.oldFontsRelations = this.oldFontsRelations;
			command.newFontsRelations = this.newFontsRelations;
			command.m_oldUnScaledInvalidRect = this.m_oldUnScaledInvalidRect;
			command.m_newUnScaledInvalidRect = this.m_newUnScaledInvalidRect;

			return command;
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="addToHistory">Whether to add the command to a history.</param>
		public override void Execute(bool addToHistory)
		{
			if (!this.canContinue())
			{
				return;
			}
			// The first run computes the new state and records it; a history replay skips the
			// toggle and copies the recorded result back.
			if (addToHistory)
			{
				// The before-snapshot must be taken before setFontStyleState, because a style
				// change can alter both the fonts relations and the body size.
				this.oldFontsRelations = this.textBlock.FontsRelations.Clone();
				this.m_oldUnScaledInvalidRect = this.m_element.GetUnScaledInvalidRectForElement();
				this.m_oldSize = this.m_element.Body.Size;

				setFontStyleState();

				// The after-snapshot is what replay restores at 735, so redo does not depend on
				// the current Checked value.
				this.newFontsRelations = this.textBlock.FontsRelations.Clone();
				this.m_newUnScaledInvalidRect = this.m_element.GetUnScaledInvalidRectForElement();
				this.m_newSize = this.m_element.Body.Size;

				addCommandToHistory();
			}
			else
			{
				this.textBlock.FontsRelations = this.newFontsRelations.Clone();
				// The size is set explicitly because assigning FontsRelations alone leaves
				// Body.Size as it was.
				this.m_element.Body.Size = this.m_newSize;
			}
			this.updateParentPage();
		}

		/// <summary>
		/// UnExecutes the command.
		/// </summary>
		public override void UnExecute()
		{
			// Restores a clone, not the stored object, so undoing twice starts from the same
			// unchanged snapshot.
			this.textBlock.FontsRelations = this.oldFontsRelations.Clone();
			this.m_element.Body.Size = this.m_oldSize;
			this.updateParentPage();
		}

		/// <summary>
		/// Whether the command is reveresible.
		/// </summary>
		/// <returns>Returns true, if the command is reveresible. Otherwise false.</returns>
		public override bool Reversible()
		{
			return true;
		}

		/// <summary>
		/// Checks and updates an enable state of a command.
		/// </summary>
		protected override void checkEnableState()
		{
			this.Enabled = CheckEnabledState(this.m_element, this.style, this.forAllText);
		}

		/// <summary>
		/// Checks enable state.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <param name="type">Font style type.</param>
		/// <param name="forAllText">Whether is true, then checkes for all text, otherwise for a part.</param>
		/// <returns>Returns true, if the command can be execited. Otherwise false.</returns>
		public static bool CheckEnabledState(UIElement element, FontStyle type, bool forAllText)
		{
			// The switch matches exact values only: for example, type = Bold | Italic hits no case
			// and returns false.
			switch (type)
			{
				case FontStyle.Bold:
				case FontStyle.Italic:
					// Bold and italic depend on what the font family offers; underline and
					// strikeout need only a non-null element.
					return testFontStyleState(element, type, forAllText);
				case FontStyle.Underline:
				case FontStyle.Strikeout:
					return testFontStyleState(element);
			}
			return false;
		}

		private static bool testFontStyleState(UIElement element, FontStyle type, bool forAllText)
		{
			if (element == null)
			{
				return false;
			}
			// When no family is returned, the check falls through to 803 and the command stays
			// enabled.
			FontFamily fontFamily = ChangeFontCommand.GetFontFamily(element, forAllText);
			if (fontFamily != null)
			{
				bool isStyleAvailable = fontFamily.IsStyleAvailable(type);
				bool isBoldAndItalicStyleAvailable =
					fontFamily.IsStyleAvailable(FontStyle.Bold | FontStyle.Italic);
				// A style counts as available either on its own or through the combined Bold |
				// Italic face: a family lacking Bold alone but offering BoldItalic still enables
				// Bold.
				return !isStyleAvailable ? isBoldAndItalicStyleAvailable : true;
			}
			return true;
		}

		private static bool testFontStyleState(UIElement element)
		{
			if (element == null)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Checks and updates a checked state of a command.
		/// </summary>
		protected override void checkCheckState()
		{
			this.Checked = CheckCheckedState(this.m_element, this.style, this.forAllText);
		}

		/// <summary>
		/// Checks checked state.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <param name="type">Font style type.</param>
		/// <param name="forAllText">Whether is true, then checkes for all text, otherwise for a part.</param>
		/// <returns>Returns true, if the command was execited. Otherwise false.</returns>
		public static bool CheckCheckedState(UIElement element, FontStyle type, bool forAllText)
		{
			// With no element, no style is reported as checked, so a toggle on a later Execute
			// would add the style.
			if (element == null)
			{
				return false;
			}
			switch (type)
			{
				case FontStyle.Bold:
					return getBold(element, forAllText);
				case FontStyle.Italic:
					return getItalic(element, forAllText);
				case FontStyle.Strikeout:
					return getStrikeout(element, forAllText);
				case FontStyle.Underline:
					return getUnderline(element, forAllText);
			}
			return false;
		}

		private static bool getBold(UIElement element, bool forAllText)
		{
			bool isBold;
			// A non-null Font from the block is read directly; when it is null, the block's
			// general bold flag is used instead. The other three getters follow the same pattern.
			if (forAllText)
			{
				Font font = (element.Body as TextBlockWithCarriage).GetFontForAllText();
				if (font != null)
				{
					isBold = font.Bold;
				}
				else
				{
					isBold = (element.Body as TextBlockWithCarriage).GetGeneralFontBoldForAllText();
				}
			}
			else
			{
				Font font = (element.Body as TextBlockWithCarriage).GetFont();
				if (font != null)
				{
					isBold = font.Bold;
				}
				else
				{
					isBold = (element.Body as TextBlockWithCarriage).GetGeneralFontBold();
				}
			}

			return isBold;
		}

		private static bool getItalic(UIElement element, bool forAllText)
		{
			bool isItalic;
			if (forAllText)
			{
				Font font = (element.Body as TextBlockWithCarriage).GetFontForAllText();
				if (font != null)
				{
					isItalic = font.Italic;
				}
				else
				{
					isItalic = (element.Body as TextBlockWithCarriage).GetGeneralFontItalicForAllText();
				}
			}
			else
			{
				Font font = (element.Body as TextBlockWithCarriage).GetFont();
				if (font != null)
				{
					isItalic = font.Italic;
				}
				else
				{
					isItalic = (element.Body as TextBlockWithCarriage).GetGeneralFontItalic();
				}
			}
			return isItalic;
		}

		private static bool getStrikeout(UIElement element, bool forAllText)
		{
			bool isStrikeout;
			if (forAllText)
			{
				Font font = (element.Body as TextBlockWithCarriage).GetFontForAllText();
				if (font != null)
				{
					isStrikeout = font.Strikeout;
				}
				else
				{
					isStrikeout = (element.Body as TextBlockWithCarriage).GetGeneralFontStrikeoutForAllText();
				}
			}
			else
			{
				Font font = (element.Body as TextBlockWithCarriage).GetFont();
				if (font != null)
				{
					isStrikeout = font.Strikeout;
				}
				else
				{
					isStrikeout = (element.Body as TextBlockWithCarriage).GetGeneralFontStrikeout();
				}
			}
			return isStrikeout;
		}

		private static bool getUnderline(UIElement element, bool forAllText)
		{
			bool isUnderline;
			if (forAllText)
			{
				Font font = (element.Body as TextBlockWithCarriage).GetFontForAllText();
				if (font != null)
				{
					isUnderline = font.Underline;
				}
				else
				{
					isUnderline = (element.Body as TextBlockWithCarriage).GetGeneralFontUnderlineForAllText();
				}
			}
			else
			{
				Font font = (element.Body as TextBlockWithCarriage).GetFont();
				if (font != null)
				{
					isUnderline = font.Underline;
				}
				else
				{
					isUnderline = (element.Body as TextBlockWithCarriage).GetGeneralFontUnderline();
				}
			}
			return isUnderline;
		}

		/// <summary>
		/// Creates a command instance.
		/// </summary>
		/// <param name="docPresenter">Document presenter.</param>
		/// <param name="element">The element.</param>
		/// <param name="type">Font style type.</param>
		/// <param name="forAllText">Whether is true, then checkes for all text, otherwise for a part.</param>
		/// <returns>Returns a command instance.</returns>
		public static Command CreateCommand(DocumentPresenter docPresenter, UIElement element,
			FontStyle type, bool forAllText)
		{
			ChangeTextFontStyleCommand tmpCommand = new ChangeTextFontStyleCommand(type);
			tmpCommand.DocumentPresenter = docPresenter;
			tmpCommand.TextBlock = element;
			tmpCommand.ForAllText = forAllText;

			return tmpCommand;
		}

		/// <summary>
		/// Each case also decides whether Executed becomes true; an unhandled style leaves Executed
		/// untouched.
		/// </summary>
		private void setFontStyleState()
		{
			switch (this.style)
			{
				case FontStyle.Bold:
					setBoldState();
					break;
				case FontStyle.Italic:
					setItalicState();
					break;
				case FontStyle.Strikeout:
					setStrikeoutState();
					break;
				case FontStyle.Underline:
					setUnderlineState();
					break;
			}
		}

		private void setBoldState()
		{
			if (this.forAllText)
			{
				Font font = this.textBlock.GetFontForAllText();
				if (font != null)
				{
					// The style computed by FontUtilities.GetFontStyle is tested against the
					// family before anything is changed; if the family lacks it, the method
					// returns early and Executed is not set.
					FontStyle fontStyle = FontUtilities.GetFontStyle(FontStyle.Bold, font);
					if (!font.FontFamily.IsStyleAvailable(fontStyle))
					{
						return;
					}
					// When Checked is false, Bold is OR'ed in; when Checked is true, the value
					// from GetFontStyle is used as it stands, so removing bold rests on what that
					// call returns.
					if (!this.Checked)
					{
						fontStyle |= FontStyle.Bold;
					}
					// The System.Drawing Font(Font, FontStyle) constructor keeps the family and
					// size and replaces only the style.
					this.textBlock.SetFontForAllText(new Font(font, fontStyle));
				}
				else
				{
					// The target state passed is !Checked; a false result means the block applied
					// nothing, so the method leaves Executed unset.
					bool boolResult = this.textBlock.SetGeneralFontBoldForAllText(!this.Checked);
					if (!boolResult)
					{
						return;
					}
				}
			}
			else
			{
				Font font = this.textBlock.GetFont();
				if (font != null)
				{
					FontStyle fontStyle = FontUtilities.GetFontStyle(FontStyle.Bold, font);
					if (!font.FontFamily.IsStyleAvailable(fontStyle))
					{
						return;
					}
					if (!this.Checked)
					{
						fontStyle |= FontStyle.Bold;
					}
					this.textBlock.SetFont(new Font(font, fontStyle));
				}
				else
				{
					bool boolResult = this.textBlock.SetGeneralFontBold(!this.Checked);
					if (!boolResult)
					{
						return;
					}
				}
			}

			// Reached only when one of the change paths above completed.
			this.Executed = true;
		}

		private void setItalicState()
		{
			if (this.forAllText)
			{
				Font font = this.textBlock.GetFontForAllText();
				if (font != null)
				{
					FontStyle fontStyle = FontUtilities.GetFontStyle(FontStyle.Italic, font);
					if (!font.FontFamily.IsStyleAvailable(fontStyle))
					{
						return;
					}
					if (!this.Checked)
					{
						fontStyle |= FontStyle.Italic;
					}
					this.textBlock.SetFontForAllText(new Font(font, fontStyle));
				}
				else
				{
					bool boolResult = this.textBlock.SetGeneralFontItalicForAllText(!this.Checked);
					if (!boolResult)
					{
						return;
					}
				}
			}
			else
			{
				Font font = this.textBlock.GetFont();
				if (font != null)
				{
					FontStyle fontStyle = FontUtilities.GetFontStyle(FontStyle.Italic, font);
					if (!font.FontFamily.IsStyleAvailable(fontStyle))
					{
						return;
					}
					if (!this.Checked)
					{
						fontStyle |= FontStyle.Italic;
					}
					this.textBlock.SetFont(new Font(font, fontStyle));
				}
				else
				{
					bool boolResult = this.textBlock.SetGeneralFontItalic(!this.Checked);
					if (!boolResult)
					{
						return;
					}
				}
			}

			this.Executed = true;
		}

		private void setStrikeoutState()
		{
			// Unlike bold and italic, strikeout and underline do no family availability check, and
			// the general setters' results are ignored, so Executed is always set here.
			if (this.forAllText)
			{
				Font font = this.textBlock.GetFontForAllText();
				if (font != null)
				{
					FontStyle fontStyle = FontUtilities.GetFontStyle(FontStyle.Strikeout, font);
					if (!this.Checked)
					{
						fontStyle |= FontStyle.Strikeout;
					}
					this.textBlock.SetFontForAllText(new Font(font, fontStyle));
				}
				else
				{
					this.textBlock.SetGeneralFontStrikeoutForAllText(!this.Checked);
				}
			}
			else
			{
				Font font = this.textBlock.GetFont();
				if (font != null)
				{
					FontStyle fontStyle = FontUtilities.GetFontStyle(FontStyle.Strikeout, font);
					if (!this.Checked)
					{
						fontStyle |= FontStyle.Strikeout;
					}
					this.textBlock.SetFont(new Font(font, fontStyle));
				}
				else
				{
					this.textBlock.SetGeneralFontStrikeout(!this.Checked);
				}
			}

			this.Executed = true;
		}

		private void setUnderlineState()
		{
			if (this.forAllText)
			{
				Font font = this.textBlock.GetFontForAllText();
				if (font != null)
				{
					FontStyle fontStyle = FontUtilities.GetFontStyle(FontStyle.Underline, font);
					if (!this.Checked)
					{
						fontStyle |= FontStyle.Underline;
					}
					this.textBlock.SetFontForAllText(new Font(font, fontStyle));
				}
				else
				{
					this.textBlock.SetGeneralFontUnderlineForAllText(!this.Checked);
				}
			}
			else
			{
				Font font = this.textBlock.GetFont();
				if (font != null)
				{
					FontStyle fontStyle = FontUtilities.GetFontStyle(FontStyle.Underline, font);
					if (!this.Checked)
					{
						fontStyle |= FontStyle.Underline;
					}
					this.textBlock.SetFont(new Font(font, fontStyle));
				}
				else
				{
					this.textBlock.SetGeneralFontUnderline(!this.Checked);
				}
			}

			this.Executed = true;
		}

		private void addCommandToHistory()
		{
			// With no history, the change still happens but cannot be undone through this command.
			CommandsHistory history = this.m_docPresenter.CommandsHistory;
			if (history != null)
			{
				// A clone is stored so that the history entry keeps its own snapshots of the
				// before and after state.
				history.AddCommand(this.Clone());
			}
		}

		#endregion // End Methods

		#region Properties

		/// <summary>
		/// Sets the text block.
		/// </summary>
		public UIElement TextBlock
		{
			set
			{
				// Null is accepted; any body other than TextBlockWithCarriage throws, which keeps
				// the textBlock cast from returning null for a set element.
				if (value != null && !(value.Body is TextBlockWithCarriage))
				{
					throw new ArgumentException("not valid type");
				}
				this.m_element = value;
			}
		}

		/// <summary>
		/// Sets for all text.
		/// </summary>
		public bool ForAllText
		{
			set
			{
				this.forAllText = value;
			}
		}

		/// <summary>
		/// Gets a text block.
		/// </summary>
		protected TextBlockWithCarriage textBlock
		{
			get
			{
				// Throws NullReferenceException if no element has been set; callers reach it only
				// after canContinue.
				return this.m_element.Body as TextBlockWithCarriage;
			}
		}

		#endregion // End Properties
	}

	#endregion // End ChangeTextFontStyleCommand Class
}
