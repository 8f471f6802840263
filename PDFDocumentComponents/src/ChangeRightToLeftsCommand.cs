/*
 * Applies the RightToLeft toggle to several text blocks. It builds one ChangeRightToLeftCommand
 * per block through a MacroCommand and executes them as a group. Enabled and Checked come from the
 * macro command's evaluation of those elements.
 */
using System;
using System.Collections.Generic;

namespace PDFDocumentComponents
{
	public class ChangeRightToLeftsCommand : ElementsCommandWithoutSizeChanging
	{
		private	MacroCommand	m_macroCommand = new MacroCommand(typeof(ChangeRightToLeftCommand));

		#region Constructor

		public ChangeRightToLeftsCommand() : base()
		{
		}

		#endregion

		#region Methods and Properties

		public List<UIElement> TextBlocks
		{
			set 
			{
				// Reassigning the same list reference is ignored, so the macro objects are left as
				// they are.
				if (m_elements == value)
					return;

				m_elements = value;

				// Passes a copy of the elements as objects to the macro command, or null for a
				// null list.
				m_macroCommand.AddObjects(m_elements != null ? new List<Object>(m_elements.ToArray()) : null);
			}
		}

		public override void Execute(bool addToHistory)
		{
			if (!canContinue())
				return;

			List<Command> commands = createAllCommand();

			// The presenter is handed to the macro command before it runs the per-element
			// commands.
			this.m_macroCommand.DocumentPresenter = m_docPresenter;
			this.m_macroCommand.ExecuteAllCommand( commands, true );

			updateLastCommand();
		}

		protected override void checkEnableState()
		{
			m_macroCommand.CheckEnabledStateForCommand();
			Enabled = m_macroCommand.Enabled;
		}

		protected override void checkCheckState()
		{
			m_macroCommand.CheckCheckedStateForCommand();
			Checked = m_macroCommand.Checked;
		}

		#endregion

		#region Old methods

		protected List<Command> createAllCommand()
		{
			List<Command> commands = new List<Command>(m_elements.Count);
			
			for (int i = 0; i < m_elements.Count; i++)
			{
				// Each element gets its own command from the macro command's factory.
				Command command = m_macroCommand.CreateCommand(m_docPresenter, m_elements[i]);
				//must be "<>" because this property do update and we have not updated this yet
				if (m_elements.Count != 1)
					command.AllowUpdating = false;
				commands.Add(command);
			}

			return commands;
		}

		#endregion
	}
}
