/*
 * Changes the font size of one text element, either to one of 17 preset point sizes or to a free
 * value, and records the change for undo. The target comes from NewIndex or SetNewIndex for a
 * preset, or from FontSize, which flags a custom value. checkCheckState keeps m_oldIndex, the
 * custom size and its display string in step with the element's current size. Execute(true)
 * snapshots the fonts, size and invalid rect, applies the size, snapshots again and pushes a clone
 * into the history; Execute(false) replays the new snapshot and UnExecute restores the old one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
	public class FontSizeChangedCommand : ElementCommandWithSizeChanging
	{
		#region Fields

		private bool m_forAllText;
		private FontsRelations m_oldFonts, m_newFonts;
		private bool m_isNewNotInList = false;
		private float m_fontSize = -1;
		private int m_oldIndex = -1;
		private int m_newIndex = -1;
		/// <summary>
		/// These are preset sizes in points. m_array holds the same values as strings in the same
		/// order, so index i always means m_fontSizes[i].
		/// </summary>
		private int[] m_fontSizes = new int[] { 5, 7, 8, 9, 10, 11, 12, 14, 16, 18, 20, 24, 28, 32, 36, 48, 72 };

		#endregion

		#region Constructors

		public FontSizeChangedCommand()
		{
			loadArray();
		}

		#endregion

		#region Methods

		public FontSizeChangedCommand Clone()
		{
			FontSizeChangedCommand command = new FontSizeChangedCommand();
			
			// Carries over the element, the presenter and the before/after fonts, sizes and
			// invalid rects that replay and undo read.
			command.AllowUpdating = AllowUpdating;
			command.m_docPresenter = m_docPresenter;
			command.m_element = m_element;
			command.m_oldSize = m_oldSize;
			command.m_newSize = m_newSize;
			command.m_oldFonts = m_oldFonts;
			command.m_newFonts = m_newFonts;
			command.m_oldUnScaledInvalidRect = m_oldUnScaledInvalidRect;
			command.m_newUnScaledInvalidRect = m_newUnScaledInvalidRect;

			return command;
		}

		#endregion

		#region Properties

		public object AnotherValue
		{
			get
			{
				// When no display string is stored, the value is computed from the element's
				// current size.
				if (m_anotherValue == null)
				{
					float sizeInPoints = ChangeFontCommand.GetFontSizeInPoints(m_element, m_forAllText);
					string value = ChangeFontCommand.GetSizeValue(sizeInPoints);
					return value;
				}
				return m_anotherValue;
			}
		}

		public UIElement TextBlock
		{
			set
			{
				// Null is accepted, and CheckEnabledState then leaves the command disabled; any
				// other element must have a TextBlockWithCarriage body.
				if (value != null && !(value.Body is TextBlockWithCarriage))
				{
					throw new ArgumentException("not valid type");
				}
				m_element = value;
				checkCheckState(true);
			}
		}

		public bool ForAllText
		{
			set
			{
				m_forAllText = value;
				checkCheckState(true);
			}
		}

		public float FontSize
		{
			set
			{
				// The custom flag is set even when the value is unchanged, so the next Execute
				// still applies m_fontSize.
				m_isNewNotInList = true;
				if (m_fontSize == value)
				{
					return;
				}
				m_fontSize = value;
				findIndex();
			}
		}

		public int OldIndex
		{
			get
			{
				return m_oldIndex;
			}
		}

		public int NewIndex
		{
			get
			{
				return m_newIndex;
			}
			set
			{
				if (0 > value ||
					value >= m_fontSizes.Length)
				{
					return;
				}
				m_newIndex = value;
			}
		}

		protected TextBlockWithCarriage textBlock
		{
			get
			{
				return m_element.Body as TextBlockWithCarriage;
			}
		}

		#endregion

		#region Methods

		public override int GetOldIndex()
		{
			// A typed custom size that differs from the preset at m_oldIndex reports -1: with
			// m_oldIndex 6 (12 pt) and FontSize set to 13, the result is -1.
			if (0 < m_fontSize &&
				-1 != m_oldIndex &&
				m_fontSizes[m_oldIndex] != m_fontSize)
			{
				return -1;
			}
			return m_oldIndex;
		}

		public override void SetNewIndex(int index)
		{
			// Unlike the NewIndex setter, this stores the value without a range check.
			m_newIndex = index;
		}

		private int getIndex(float size)
		{
			// Fractional sizes never match a preset: 10.5 gives -1, while 14 gives 7.
			float remainder = size % 1;
			if (remainder != 0)
			{
				return -1;
			}
			for (int i = 0; i < m_fontSizes.Length; i++)
			{
				if (m_fontSizes[i] == size)
				{
					return i;
				}
			}
			return -1;
		}

		public override void Execute(bool addToHistory)
		{
			if (!canContinue())
			{
				return;
			}
			if (addToHistory)
			{
				m_oldFonts = textBlock.FontsRelations.Clone();
				m_oldUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
				m_oldSize = m_element.Body.Size;
				if (m_isNewNotInList)
				{
					m_isNewNotInList = false;
					Executed = true;
					setFontSize(m_fontSize);
				}
				else
				{
					// A preset change runs only when a valid new index differs from the current
					// one; otherwise nothing is applied or added to history.
					Executed = -1 != m_newIndex && m_oldIndex != m_newIndex;
					if (!Executed)
					{
						return;
					}
					setFontSize(m_fontSizes[m_newIndex]);
				}
				m_newFonts = textBlock.FontsRelations.Clone();
				m_newUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
				m_newSize = m_element.Body.Size;
				addHistory();
				updateParentPage();
				return;
			}
			// Replay path: applies a clone of the stored new fonts together with the stored size.
			textBlock.FontsRelations = m_newFonts.Clone();
			m_element.Body.Size = m_newSize;
			updateParentPage();
		}

		public override void UnExecute()
		{
			textBlock.FontsRelations = m_oldFonts.Clone();
			m_element.Body.Size = m_oldSize;
			updateParentPage();
		}

		public override bool Reversible()
		{
			return true;
		}

		protected override void checkEnableState()
		{
			Enabled = CheckEnabledState(m_element);
		}

		public static bool CheckEnabledState(UIElement element)
		{
			if (element == null)
			{
				return false;
			}
			return true;
		}

		protected override void checkCheckState()
		{
			if (!Enabled)
			{
				return;
			}
			checkCheckState(false);
		}

		public static Command CreateCommand(DocumentPresenter docPresenter, UIElement element, bool forAllText, int fontSize)
		{
			FontSizeChangedCommand command = new FontSizeChangedCommand();
			command.DocumentPresenter = docPresenter;
			command.TextBlock = element;
			command.ForAllText = forAllText;
			command.SetNewIndex(fontSize);
			return command;
		}

		public static Command CreateCommand(DocumentPresenter docPresenter, UIElement element, float fontSize, bool forAllText)
		{
			FontSizeChangedCommand command = new FontSizeChangedCommand();
			command.DocumentPresenter = docPresenter;
			command.TextBlock = element;
			command.ForAllText = forAllText;
			command.FontSize = fontSize;
			return command;
		}

		private void loadArray()
		{
			string[] array = new string[m_fontSizes.Length];
            for (int i = 0; i < m_fontSizes.Length; i++)
			{
				array[i] = m_fontSizes[i].ToString();
			}
			m_array = array;
		}

		private void checkCheckState(bool checkBefore)
		{
			if (checkBefore)
			{
				checkEnableState();
				if (!Enabled)
				{
					return;
				}
			}
			float sizeInPoints = ChangeFontCommand.GetFontSizeInPoints(m_element, m_forAllText);
			// Nothing changes while the element still matches the held custom size or the preset
			// at m_oldIndex.
			if (m_fontSize != sizeInPoints)
			{
				if (-1 == m_oldIndex ||
					m_fontSizes[m_oldIndex] != sizeInPoints)
				{ 
					int index = getIndex(sizeInPoints);
					// A size outside the presets becomes the custom value, with its display string
					// and an m_oldIndex of -1. A preset size clears the custom value to -1 and
					// stores its index instead.
					if (-1 == index)
					{
						m_fontSize = sizeInPoints;
						m_betweenIndexes = true;
						m_anotherValue = ChangeFontCommand.GetSizeValue(m_fontSize);
						m_oldIndex = index;
					}
					else
					{
						m_fontSize = -1;
						m_betweenIndexes = false;
						m_oldIndex = index;
					}
					raiseEventIndexChanged();
				}
			}
		}

		private void findIndex()
		{
			int index = getIndex(m_fontSize);
			if (-1 == index)
			{
				m_betweenIndexes = true;
				m_anotherValue = ChangeFontCommand.GetSizeValue(m_fontSize);
			}
			else
			{
				m_betweenIndexes = false;
			}
			m_newIndex = index;
		}

		private void setFontSize(float fontSize)
		{
			// Converts points to pixels: at a resolution of 96, 12 pt gives 12 * 96 / 72 = 16.
			float resolution = fontSize * DocumentBase.Resolution / 72;
			GraphicsUnit graphicsUnit = GraphicsUnit.Pixel;
			Font font = ChangeFontCommand.GetFont(m_element, m_forAllText);
			if (font != null)
			{ 
				// The new font keeps the family, style, charset and vertical flag and swaps only
				// the size, which is given in pixels.
				font = new Font(font.FontFamily, resolution, font.Style, graphicsUnit, font.GdiCharSet, font.GdiVerticalFont);
			}
			// m_forAllText chooses the whole-text setters over SetFont/SetGeneralFontSize. When no
			// font is available, the general-size setter is used instead.
			if (m_forAllText)
			{
				if (font != null)
				{
					textBlock.SetFontForAllText(font);
				}
				else
				{
					textBlock.SetGeneralFontSizeForAllText(resolution);
				}
			}
			else
			{
				if (font != null)
				{
					textBlock.SetFont(font);
				}
				else
				{
					textBlock.SetGeneralFontSize(resolution);
				}
			}
		}

		private void addHistory()
		{
			CommandsHistory commandsHistory = m_docPresenter.CommandsHistory;
			if (commandsHistory != null)
			{
				// A clone goes into the history because later property sets and executions change
				// this instance's fields again.
				commandsHistory.AddCommand(Clone());
			}
		}

		#endregion
	}
}
