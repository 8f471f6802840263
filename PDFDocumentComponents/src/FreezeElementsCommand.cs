/*
 * Freezes a list of UI elements as a single step: the Elements setter hands the elements to a
 * macro command built around FreezeElementCommand, and Execute builds one freeze command per
 * element, runs them all together, then resets page elements and updates the last command. Enabled
 * and Checked states are taken from the macro.
 */
using System;
using System.Collections.Generic;

namespace PDFDocumentComponents
{
	public class FreezeElementsCommand : ElementsCommandWithoutSizeChanging
	{
		private MacroCommand m_freezeCommands = new MacroCommand(typeof(FreezeElementCommand));

		public FreezeElementsCommand() {}

		public List<UIElement> Elements
		{
			set
			{
				// Assigning the same list again does nothing; a null list passes null to the
				// macro.
				if (m_elements == value){ return; }

				m_elements = value;
				m_freezeCommands.AddObjects(m_elements != null ? new List<object>(m_elements.ToArray()) : null);
			}
		}

		public override void Execute(bool addToHistory)
		{
			if (!canContinue()){ return; }

			List<Command> allCommand = createAllCommand();
			m_freezeCommands.DocumentPresenter = m_docPresenter;
			
			// must execute all in one command
			m_freezeCommands.ExecuteAllCommand(allCommand, true);
			resetPageElements();

			updateLastCommand();
		}

		protected override void checkEnableState()
		{
			m_freezeCommands.CheckEnabledStateForCommand();
			Enabled = m_freezeCommands.Enabled;
		}

		protected override void checkCheckState()
		{
			m_freezeCommands.CheckCheckedStateForCommand();
			Checked = m_freezeCommands.Checked;
		}

		protected List<Command> createAllCommand()
		{
			List<Command> allCommand = new List<Command>(m_elements.Count);
			for (int i = 0; i < m_elements.Count; i++)
			{
				Command aCommand = m_freezeCommands.CreateCommand(m_docPresenter, m_elements[i]);
				// A lone element keeps its own updating; with two or more, each command has
				// AllowUpdating turned off.
				if (m_elements.Count != 1)
				{
					aCommand.AllowUpdating = false;
				}

				allCommand.Add(aCommand);
			}

			return allCommand;
		}
	}
}
