namespace PDFDocumentComponents
{
	using System;
	using System.Collections.Generic;

	#region ChangeTextOrientationsCommand Class

	/// <summary>
	/// Change text orientations command class.
	/// </summary>
	public class ChangeTextOrientationsCommand : ElementsCommandWithoutSizeChanging
	{
		#region Fields

		private Rotation rotation;

		private MacroCommand command = new MacroCommand(typeof(ChangeTextOrientationCommand));

		/// <summary>
		/// Passed to each child command. Defaults to true, which leaves the block sizes unswapped.
		/// </summary>
		private bool isSizeChanged = true;

		#endregion // End Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the ChangeTextOrientationsCommand class.
		/// </summary>
		/// <param name="rotation">Rotation type.</param>
		public ChangeTextOrientationsCommand(Rotation rotation)
		{
			this.rotation = rotation;
		}

		public ChangeTextOrientationsCommand(Rotation rotation, bool changeSize)
		{
			this.rotation = rotation;
			this.isSizeChanged = changeSize;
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
			// Enabled is not given the rotation as a parameter, unlike the checked check below.
			command.CheckEnabledStateForCommand();
			this.Enabled = command.Enabled;
		}

		/// <summary>
		/// Checks and updates a checked state of a command.
		/// </summary>
		protected override void checkCheckState()
		{
			// The rotation is passed to the macro only for this check, then cleared.
			MacroCommand command = this.command;
			List<object> parameters = new List<object>();
			parameters.Add(this.rotation);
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
				Command tmpCommand = command.CreateCommand(this.m_docPresenter, this.m_elements[i], this.rotation, this.isSizeChanged);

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

	#endregion // End ChangeTextOrientationsCommand Class
}
