/*
 * Applies one font size to a list of text elements by building a FontSizeChangedCommand for each
 * element through a macro and running them as a batch. Its index logic mirrors the single-element
 * command: 17 preset point sizes, a custom size with a display string when the current size is not
 * a preset, and the index-changed event when the matched size moves. Setting FontSize raises a
 * one-shot flag, so the next Execute uses the custom size; otherwise it uses the preset at
 * m_newIndex.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
	public class FontSizesChangedCommand : ElementsCommandWithoutSizeChanging
	{
		#region Fields

		private MacroCommand aFontSizeChangedCommands = new MacroCommand(typeof(FontSizeChangedCommand));
		private bool m_isCreateCommandForAllCommands;
		private float m_fontSize = -1;
		private int m_oldIndex = -1;
		private int m_newIndex = -1;
		private int[] m_fontSizes = new int[] { 5, 7, 8, 9, 10, 11, 12, 14, 16, 18, 20, 24, 28, 32, 36, 48, 72 };

		#endregion

		#region Constructors

		public FontSizesChangedCommand()
		{
			loadArray();
		}

		#endregion

		#region Properties

		public object AnotherValue
		{
			get
			{
				if (m_anotherValue == null)
				{
					// When no display string is stored, this falls back to the common size of the
					// whole list.
					float sizeInPoints = ChangeFontCommand.GetFontSizeInPoints(m_elements);
					string value = ChangeFontCommand.GetSizeValue(sizeInPoints);
					return value;
				}
				return m_anotherValue;
			}
		}

		public List<UIElement> TextBlocks
		{
			set
			{
				if (value == m_elements)
				{
					return;
				}
				m_elements = value;
				// The macro gets a newly built list of the elements, and null passes through as
				// null.
				aFontSizeChangedCommands.AddObjects(m_elements == null ? null : new List<object>(m_elements.ToArray()));
				checkCheckState(true);
			}
		}

		public float FontSize
		{	
			set
			{
				// The flag is set even for an unchanged value, so the next Execute sends the
				// custom size.
				m_isCreateCommandForAllCommands = true;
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

		#endregion

		#region Methods

		public override int GetOldIndex()
		{
			// Reports -1 when a typed custom size differs from the preset at m_oldIndex.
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
			m_newIndex = index;
		}

		private int getIndex(float size)
		{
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
			List<Command> aCommands = createAllCommand();
			aFontSizeChangedCommands.DocumentPresenter = m_docPresenter;
			aFontSizeChangedCommands.ExecuteAllCommand(aCommands, false);
			updateLastCommand();
		}

		protected override void checkEnableState()
		{
			aFontSizeChangedCommands.CheckEnabledStateForCommand();
			Enabled = aFontSizeChangedCommands.Enabled;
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
			// The size is read across all elements. Nothing changes while it still equals the held
			// custom size or the preset at m_oldIndex.
			float sizeInPoints = ChangeFontCommand.GetFontSizeInPoints(m_elements);
			if (m_fontSize != sizeInPoints)
			{
				if (-1 == m_oldIndex ||
					m_fontSizes[m_oldIndex] != sizeInPoints)
				{
					int index = getIndex(sizeInPoints);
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

		protected List<Command> createAllCommand()
		{
			List<Command> commands = new List<Command>(m_elements.Count);
			for (int i = 0; i < m_elements.Count; i++)
			{
				Command command;
				if (m_isCreateCommandForAllCommands)
				{
					// Sub-commands always target the whole text. This call passes the float size,
					// while the else branch passes the preset index.
					command = aFontSizeChangedCommands.CreateCommand(m_docPresenter, m_elements[i], m_fontSize, true);
				}
				else
				{
					command = aFontSizeChangedCommands.CreateCommand(m_docPresenter, m_elements[i], true, m_newIndex);
				}
				// With several elements, per-command updating is turned off, and Execute calls
				// updateLastCommand after the batch.
				if (m_elements.Count != 1)
				{
					command.AllowUpdating = false;
				}
				commands.Add(command);
			}
			// Clearing the flag makes later executions fall back to m_newIndex until FontSize is
			// set again.
			m_isCreateCommandForAllCommands = false;
			return commands;
		}

		#endregion
	}
}
