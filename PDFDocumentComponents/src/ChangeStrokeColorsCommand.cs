namespace PDFDocumentComponents
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Drawing.Drawing2D;

	#region ChangeStrokeColorsCommand Class

	/// <summary>
	/// Change stroke colors command class.
	/// </summary>
	public class ChangeStrokeColorsCommand : ElementsCommandWithoutSizeChanging
	{
		#region Fields

		private Color oldColor;
		private Color newColor;

		private MacroCommand command = new MacroCommand(typeof(ChangeStrokeColorCommand));

		#endregion // End Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the ChangeStrokeColorsCommand class.
		/// </summary>
		public ChangeStrokeColorsCommand()
		{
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
			// Leaves oldColor unchanged when the selected strokes differ. The colour dialog then
			// starts from the previous value instead of a shared colour. An empty selection throws
			// on the element at index 0.
			getOldStateForAll();

			// Returns without changing anything if ChangeColor returns false. newColor is filled
			// in through ref.
			if (!ChangeFillColorCommand.ChangeColor(this.oldColor, ref this.newColor))
			{
				return;
			}
			List<Command> allCommand = createAllCommand();
			command.DocumentPresenter = this.m_docPresenter;
			// Passes false, unlike the text commands, which pass true.
			command.ExecuteAllCommand(allCommand, false);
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

		private void getOldStateForAll()
		{
			// Assumes every element's Body is a Shape. Any other body gives a null reference here.
			Color color = (this.m_elements[0].Body as Shape).StrokeColor;

			for (int i = 1; i < this.m_elements.Count; ++i)
			{
				if (color.ToArgb() != (this.m_elements[i].Body as Shape).StrokeColor.ToArgb())
				{
					return;
				}
			}

			this.oldColor = color;
		}

		protected List<Command> createAllCommand()
		{
			List<Command> listCommand = new List<Command>(this.m_elements.Count);
			for (int i = 0; i < this.m_elements.Count; ++i)
			{
				Command tmpCommand = command.CreateCommand(this.m_docPresenter, this.m_elements[i],
					this.newColor);

				// With several elements, each child's AllowUpdating is turned off. For example, 3
				// elements give 3 children with AllowUpdating false, while a single element keeps
				// its own setting.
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
		/// Sets a list of the shapes.
		/// </summary>
		public List<UIElement> Shapes
		{
			set
			{
				// Assigning the same list again skips re-registering its objects with the macro.
				if (this.m_elements == value)
				{
					return;
				}
				this.m_elements = value;
				// Registers a copy of the list with the macro, so later changes to the caller's
				// list are not seen by the macro.
				command.AddObjects(this.m_elements != null ?
					new List<object>(this.m_elements.ToArray()) : null);
			}
		}

		#endregion // End Properties
	}

	#endregion // End ChangeStrokeColorsCommand Class
}
