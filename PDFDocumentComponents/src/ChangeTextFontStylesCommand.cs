namespace PDFDocumentComponents
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;

	#region ChangeTextFontStylesCommand Class

	/// <summary>
	/// Change text font styles command class.
	/// </summary>
	public class ChangeTextFontStylesCommand : ElementsCommandWithoutSizeChanging
	{
		#region Fields

		private FontStyle style;

		private MacroCommand command = new MacroCommand(typeof(ChangeTextFontStyleCommand));

		#endregion // End Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the ChangeTextFontStylesCommand class.
		/// </summary>
		/// <param name="type">Font style type.</param>
		public ChangeTextFontStylesCommand(FontStyle type)
		{
			this.style = type;
		}

		#endregion // End Constructors

		#region Methods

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
			List<Command> allCommand = createAllCommand();
			command.DocumentPresenter = this.m_docPresenter;
			command.ExecuteAllCommand(allCommand, true);
			updateLastCommand();
		}

		/// <summary>
		/// Checks and updates an enable state of a command.
		/// </summary>
		protected override void checkEnableState()
		{
			MacroCommand command = this.command;
			List<object> parameters = new List<object>();
			parameters.Add(this.style);
			// The second parameter, true, is forAllText, matching the true passed in
			// createAllCommand.
			parameters.Add(true);
			command.AddParameters(parameters);
			this.command.CheckEnabledStateForCommand();
			// Parameters are cleared after the check so they do not carry over to other checks.
			this.command.AddParameters(null);
			this.Enabled = this.command.Enabled;
		}

		/// <summary>
		/// Checks and updates a checked state of a command.
		/// </summary>
		protected override void checkCheckState()
		{
			MacroCommand command = this.command;
			List<object> parameters = new List<object>();
			parameters.Add(this.style);
			parameters.Add(true);
			command.AddParameters(parameters);
			// The same style and forAllText pair is used for the checked state, then cleared.
			this.command.CheckCheckedStateForCommand();
			this.command.AddParameters(null);
			this.Checked = this.command.Checked;
		}

		protected List<Command> createAllCommand()
		{
			List<Command> listCommand = new List<Command>(this.m_elements.Count);
			for (int i = 0; i < this.m_elements.Count; ++i)
			{
				// Always uses forAllText true, so multi-selection styling applies to each block's
				// whole text.
				Command tmpCommand = command.CreateCommand(this.m_docPresenter, this.m_elements[i], this.style, true);

				// For several blocks, each child's AllowUpdating is turned off; a single block
				// keeps its own setting.
				if (this.m_elements.Count != 1)
				{
					tmpCommand.AllowUpdating = false;
				}
				listCommand.Add(tmpCommand);
			}

			return listCommand;
		}

		#endregion // End Methods

		#region Properties

		/// <summary>
		/// Sets a list of text blocks.
		/// </summary>
		public List<UIElement> TextBlocks
		{
			set
			{
				if (this.m_elements == value)
				{
					return;
				}
				this.m_elements = value;
				// The macro gets a copy of the list, or null when the list is cleared.
				command.AddObjects(this.m_elements != null ? new List<object>(this.m_elements.ToArray()) : null);
			}
		}

		#endregion // End Properties
	}

	#endregion // End ChangeTextFontStylesCommand Class
}
