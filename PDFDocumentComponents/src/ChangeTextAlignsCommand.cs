namespace PDFDocumentComponents
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;

	#region ChangeTextAlignsCommand Class

	/// <summary>
	/// Change text aligns command class.
	/// </summary>
	public class ChangeTextAlignsCommand : ElementsCommandWithoutSizeChanging
	{
		#region Fields

		private HorizontalAlignment align;

		private MacroCommand command = new MacroCommand(typeof(ChangeTextAlignCommand));

		#endregion // End Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the ChangeTextAlignsCommand class.
		/// </summary>
        /// <param name="type">The text align type.</param>
        public ChangeTextAlignsCommand(HorizontalAlignment type)
		{
			this.align = type;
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
			// Passes true, unlike the stroke colour macro, which passes false.
			command.ExecuteAllCommand(allCommand, true);
			updateLastCommand();
		}

		/// <summary>
		/// Checks and updates an enable state of a command.
		/// </summary>
		protected override void checkEnableState()
		{
			command.CheckEnabledStateForCommand();
			this.Enabled = command.Enabled;
		}

		/// <summary>
		/// Checks and updates a checked state of a command.
		/// </summary>
		protected override void checkCheckState()
		{
			// The alignment is handed to the macro only for the duration of this check, then
			// cleared with null. This keeps stale parameters from leaking into other checks.
			MacroCommand command = this.command;
			List<object> parameters = new List<object>();
			parameters.Add(this.align);
			command.AddParameters(parameters);

			this.command.CheckCheckedStateForCommand();

			this.command.AddParameters(null);
			this.Checked = this.command.Checked;
		}

		protected List<Command> createAllCommand()
		{
			List<Command> listCommand = new List<Command>(this.m_elements.Count);
			for (int i = 0; i < this.m_elements.Count; ++i)
			{
				Command tmpCommand = command.CreateCommand(this.m_docPresenter, this.m_elements[i],
					this.align);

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
				// Assigning the same list reference again is a no-op.
				if (this.m_elements == value)
				{
					return;
				}
				this.m_elements = value;
				// The macro gets its own copy of the list, or null when the list is cleared.
				command.AddObjects(this.m_elements != null ?
					new List<object>(this.m_elements.ToArray()) : null);
			}
		}

		#endregion // End Properties
	}

	#endregion // End ChangeTextAlignsCommand Class
}
