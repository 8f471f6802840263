/*
 * Keeps track of the font family shared by a list of text elements and changes it for all of them
 * at once, through a macro of per-element font-family commands. Setting TextBlocks registers the
 * elements with the macro and refreshes the enabled state. It then finds the elements' common
 * family and maps it to a position in the installed-family name list built at construction,
 * raising the index-changed event when that position moves. Execute builds one sub-command per
 * element for the chosen new index and runs them as a batch.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
	public class FontFamiliesChangedCommand : ElementsCommandWithoutSizeChanging
	{
		#region Fields

		private MacroCommand aFontFamilyChangedCommands = new MacroCommand(typeof(FontFamilyChangedCommand));
		private int m_oldIndex, m_newIndex;

		#endregion

		#region Constructors

		public FontFamiliesChangedCommand()
		{
			loadArray();
		}

		#endregion

		#region Properties

		public List<UIElement> TextBlocks
		{
			set
			{
				if (m_elements == value)
				{
					return;
				}
				m_elements = value;
				// The macro gets a newly built list of the elements, and a null list is passed on
				// as null.
				aFontFamilyChangedCommands.AddObjects(m_elements == null ? null : new List<object>(m_elements.ToArray()));
				checkCheckState(true);
			}
		}

		#endregion

		#region Methods

		public override int GetOldIndex()
		{
			return m_oldIndex;
		}

		public override void SetNewIndex(int index)
		{
			m_newIndex = index;
		}

		private int getIndex(FontFamily fontFamily)
		{
			if (fontFamily == null)
			{
				return -1;
			}
			// Positions match m_array, which loadArray fills from FontFamily.Families; -1 means
			// there is no common family or the family is not in that list.
			for (int i = 0; i < m_array.Length; i++)
			{
				if (fontFamily.Name.Equals(m_array[i] as string))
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
			List<Command> aCommands = createAllCommand();
			aFontFamilyChangedCommands.DocumentPresenter = m_docPresenter;
			aFontFamilyChangedCommands.ExecuteAllCommand(aCommands, false);
			updateLastCommand();
		}

		protected override void checkEnableState()
		{
			aFontFamilyChangedCommands.CheckEnabledStateForCommand();
			Enabled = aFontFamilyChangedCommands.Enabled;
		}

		protected override void checkCheckState()
		{
			if (!Enabled)
			{
				return;
			}
			checkCheckState(false);
		}

		private void loadArray()
		{
			int count = FontFamily.Families.Length;
			string[] array = new string[count];
			for (int i = 0; i < count; i++)
			{
				array[i] = FontFamily.Families[i].Name;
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
			List<Font> fonts = new List<Font>(m_elements.Count);
			for (int i = 0; i < m_elements.Count; i++)
			{
				// Each element's Body must be a TextBlockWithCarriage here. When the whole text
				// has no single font, a general font is built, so every element adds exactly one
				// entry.
				TextBlockWithCarriage textBlock = m_elements[i].Body as TextBlockWithCarriage;
				Font font = textBlock.GetFontForAllText();
				if (font == null)
				{
					font = textBlock.CreateGeneralFontForAllText();
				}
				fonts.Add(font);
			}
			FontFamily fontFamily = FontUtilities.GetGeneralFontFamily(fonts); 
			int index = getIndex(fontFamily);
			// The event fires only when the matched index actually changes.
			if (m_oldIndex == index)
			{
				return;
			}
			m_oldIndex = index;
			raiseEventIndexChanged();
		}

		protected List<Command> createAllCommand()
		{
			List<Command> commands = new List<Command>(m_elements.Count);
			for (int i = 0; i < m_elements.Count; i++)
			{
				Command command = aFontFamilyChangedCommands.CreateCommand(m_docPresenter, m_elements[i], m_newIndex, true);
				// With several elements, per-command updating is turned off, and Execute calls
				// updateLastCommand once after the batch.
				if (m_elements.Count != 1)
				{
					command.AllowUpdating = false;
				}
				commands.Add(command);
			}
			return commands;
		}

		#endregion
	}
}
