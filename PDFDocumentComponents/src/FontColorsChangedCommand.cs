using System;
using System.Collections.Generic;
using System.Drawing;
namespace PDFDocumentComponents
{
	/// <summary>
	/// Represents a command for changing font colors
	/// </summary>
	public class FontColorsChangedCommand : ElementsCommandWithoutSizeChanging
	{
        /// <summary>
        /// Applies one color to several text blocks by building one FontColorChangedCommand per
        /// block and running them through m_macroCommand.
        /// </summary>
        private Color m_currentColor;
		private Color m_newColor;

		private MacroCommand m_macroCommand = new MacroCommand(typeof(FontColorChangedCommand));

		/// <summary>
		/// Initializes an instance of FontColorsChangedCommand
		/// </summary>
		public FontColorsChangedCommand()
		{
			// Same palette, in the same order, as FontColorChangedCommand. Indexes found here are
			// passed to its SetNewIndex, so the two arrays must stay in step.
			initArray();
		}

		/// <summary>
		/// Sets text blocks whose font color should be changed
		/// </summary>
		public List<UIElement> TextBlocks
		{
			set
			{
				// Compares by reference, so passing the same list again after changing its
				// contents does nothing.
				if (this.m_elements == value)
					return;

				m_elements = value;
				m_macroCommand.AddObjects(m_elements != null ? new List<object>(m_elements.ToArray()) : null);
				initGeneralColor(true);
			}
		}

		/// <summary>
		/// Returns the index for the current color
		/// </summary>
		public override int GetOldIndex()
		{
			return findColor(m_currentColor);
		}

		/// <summary>
		/// Sets the new index
		/// </summary>
		public override void SetNewIndex(int index)
		{
			m_newColor = (Color)m_array[index];
		}

		private int findColor(Color color)
		{
			for (int i = 0; i < m_array.Length; i++)
			{
				if (color.ToArgb() == ((Color)m_array[i]).ToArgb())
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Processes this command. May affect other commands in the command history. 
		/// <param name="addToHistory">Indicates whether this command added to the commands history</param>
		/// </summary>
		public override void Execute(bool addToHistory)
		{
			if (!canContinue())
				return;

			List<Command> commands = createAllCommand();

			m_macroCommand.DocumentPresenter = m_docPresenter;
			m_macroCommand.ExecuteAllCommand(commands, false);

			updateLastCommand();
		}

		/// <summary>
		/// Check enable state
		/// </summary>
		protected override void checkEnableState()
		{
			m_macroCommand.CheckEnabledStateForCommand();

			Enabled = m_macroCommand.Enabled;
		}

		/// <summary>
		/// Check check state
		/// </summary>
		protected override void checkCheckState()
		{
			if (!Enabled)
				return;

			initGeneralColor(false);
		}

		private void initArray()
		{
			m_array = new object[]
			    {
				    Color.Black,
				    Color.Maroon,
				    Color.Green,
				    Color.Olive,
				    Color.Navy,
				    Color.Purple,
				    Color.Teal,
				    Color.Gray,
				    Color.Silver,
				    Color.Red,
				    Color.Lime,
				    Color.Yellow,
				    Color.Blue,
				    Color.Fuchsia,
				    Color.Aqua,
				    Color.White
			    };
		}

		private void initGeneralColor(bool checkBefore)
		{
			if (checkBefore)
			{
				checkEnableState();

				if (!Enabled)
					return;
			}

			List<Color> list = new List<Color>(m_elements.Count);

			for (int i = 0; i < m_elements.Count; i++)
			{
				// Every element's Body must be a TextBlockWithCarriage. Otherwise the as-cast
				// yields null and this line throws.
				Color color = (m_elements[i].Body as TextBlockWithCarriage).GetFontColorForAllText();
				list.Add(color);
			}

            Color genColor = FontUtilities.GetGeneralFontColor(list);

			if (m_currentColor == genColor)
				return;

			m_currentColor = genColor;

			raiseEventIndexChanged();
		}

		/// <summary>
		/// Creates the color changing commands for all elements and returns them
		/// </summary>
		protected List<Command> createAllCommand()
		{
			List<Command> commands = new List<Command>(m_elements.Count);

			for (int i = 0; i < m_elements.Count; i++)
			{
				// Each block is recolored whole, because forAllText is always true here.
				Command command = m_macroCommand.CreateCommand(m_docPresenter, m_elements[i], findColor(m_newColor), true);

				if (m_elements.Count != 1)
					command.AllowUpdating = false;

				commands.Add(command);
			}

			return commands;
		}
	}
}
