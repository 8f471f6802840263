namespace PDFDocumentComponents
{
	using System;
	using System.Drawing;

	#region ChangeTextOrientationCommand Class

	/// <summary>
	/// Change text orientation command class.
	/// </summary>
	public class ChangeTextOrientationCommand : ElementCommandWithSizeChanging
	{
		#region Fields

		private Rotation rotation;
		private Rotation oldRotation;

		/// <summary>
		/// Defaults to true. Only when false does a quarter-turn swap width and height in
		/// setOrientationState.
		/// </summary>
		private bool isSizeChanged = true;

		#endregion // End Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the ChangeTextOrientationCommand class.
		/// </summary>
		/// <param name="rotation">Rotation type.</param>
		public ChangeTextOrientationCommand(Rotation rotation)
		{
			this.rotation = rotation;
		}

		public ChangeTextOrientationCommand(Rotation rotation, bool changeSize)
		{
			this.rotation = rotation;
			this.isSizeChanged = changeSize;
		}

		#endregion // End Constructors

		#region Methods

		/// <summary>
		/// Clones a command.
		/// </summary>
		/// <returns>Returns the clone of command.</returns>
		public ChangeTextOrientationCommand Clone()
		{
			// The one-argument constructor is used, so isSizeChanged is copied explicitly on the
			// next lines.
			ChangeTextOrientationCommand command = new ChangeTextOrientationCommand(this.rotation);
			command.AllowUpdating = this.AllowUpdating;
			command.m_docPresenter = this.m_docPresenter;
			command.m_element = this.m_element;
			command.m_oldSize = this.m_oldSize;
			command.m_newSize = this.m_newSize;
			command.oldRotation = this.oldRotation;
			command.isSizeChanged = this.isSizeChanged;
			command.m_oldUnScaledInvalidRect = this.m_oldUnScaledInvalidRect;
			command.m_newUnScaledInvalidRect = this.m_newUnScaledInvalidRect;

			return command;
		}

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
			if (addToHistory)
			{
				this.Executed = true;
				// Stores the prior rotation for UnExecute.
				this.oldRotation = Transform.GetRotation(this.textBlock.Angle);

				this.m_oldUnScaledInvalidRect = this.m_element.GetUnScaledInvalidRectForElement();
				this.m_oldSize = this.m_element.Body.Size;

				setOrientationState(this.rotation);

				this.m_newUnScaledInvalidRect = this.m_element.GetUnScaledInvalidRectForElement();
				this.m_newSize = this.m_element.Body.Size;

				addCommandToHistory();
				this.updateParentPage();
			}
			else
			{
				// Redo re-runs the toggle in setOrientationState, which flips Checked again. The
				// stored size is then forced so the geometry matches the first run.
				setOrientationState(this.rotation);
				this.m_element.Body.Size = this.m_newSize;
				this.updateParentPage();
			}
		}

		/// <summary>
		/// UnExecutes the command.
		/// </summary>
		public override void UnExecute()
		{
			// Passing a rotation other than this.rotation takes the else branch: Checked is
			// cleared and that angle is set directly.
			setOrientationState(this.oldRotation);
			this.m_element.Body.Size = this.m_oldSize;
			this.updateParentPage();
		}

		/// <summary>
		/// Whether the command is reveresible.
		/// </summary>
		/// <returns>Returns true, if the command is reveresible. Otherwise false.</returns>
		public override bool Reversible()
		{
			return true;
		}

		/// <summary>
		/// Checks and updates an enable state of a command.
		/// </summary>
		protected override void checkEnableState()
		{
			this.Enabled = CheckEnabledState(this.m_element);
		}

		/// <summary>
		/// Checks enable state.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <returns>Returns true, if the command can be executed. Otherwise false.</returns>
		public static bool CheckEnabledState(UIElement element)
		{
			if (element == null)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Checks and updates a state of a command.
		/// </summary>
		protected override void checkCheckState()
		{
			// Checked reflects the block's current rotation.
			this.Checked = CheckCheckedState(this.m_element, this.rotation);
		}

		/// <summary>
		/// Checks checked state.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <param name="rotation">Rotation type.</param>
		/// <returns>Returns true, if the command was executed. Otherwise false.</returns>
		public static bool CheckCheckedState(UIElement element, Rotation rotation)
		{
			if (element == null)
			{
				return false;
			}
			return rotation == Transform.GetRotation((element.Body as TextBlockWithCarriage).Angle);
		}

		/// <summary>
		/// Creates a command instance.
		/// </summary>
		/// <param name="docPresenter">Document presenter.</param>
		/// <param name="element">The element.</param>
		/// <param name="rotation">Rotation type.</param>
		/// <param name="changeSize">Whether the size is changed.</param>
		/// <returns>Returns a command instance.</returns>
		public static Command CreateCommand(DocumentPresenter docPresenter, UIElement element,
			Rotation rotation, bool changeSize)
		{
			ChangeTextOrientationCommand tmpCommand = new ChangeTextOrientationCommand(rotation, changeSize);
			tmpCommand.DocumentPresenter = docPresenter;
			tmpCommand.TextBlock = element;

			return tmpCommand;
		}

		private void setOrientationState(Rotation rotation)
		{
			Rotation oldTextBlockRotation = Transform.GetRotation(this.textBlock.Angle);
			// When asked for this command's own rotation, it toggles. The first call applies the
			// angle, and a second call resets the angle to 0.
			if (this.rotation == rotation)
			{
				this.Checked = !this.Checked;
				if (this.Checked)
				{
					this.textBlock.Angle = Transform.GetAngle(this.rotation);
				}
				else
				{
					this.textBlock.Angle = 0;
				}
			}
			else
			{
				this.Checked = false;
				this.textBlock.Angle = Transform.GetAngle(rotation);
			}

			Rotation newTextBlockRotation = Transform.GetRotation(this.textBlock.Angle);
			// Compares the numeric Rotation values. An odd difference, such as 0 and 1, is taken
			// as a quarter-turn change.
			int f = Math.Abs((int)newTextBlockRotation - (int)oldTextBlockRotation);
			// The width and height swap and re-split happen only when isSizeChanged is false. For
			// example, 100x20 becomes 20x100.
			if (!this.isSizeChanged && f % 2 == 1)
			{
				SizeF size = this.textBlock.Size;
				this.textBlock.Size = new SizeF(size.Height, size.Width);
				this.textBlock.UpdateTextSplitting();
			}

			this.updateParentPage();
		}

		private void addCommandToHistory()
		{
			CommandsHistory history = m_docPresenter.CommandsHistory;
			if (history != null)
			{
				history.AddCommand(Clone());
			}
		}

		#endregion // End Methods

		#region Properties

		/// <summary>
		/// Sets the text block.
		/// </summary>
		public UIElement TextBlock
		{
			set
			{
				if (value != null && !(value.Body is TextBlockWithCarriage))
				{
					throw new ArgumentException("not valid type");
				}
				this.m_element = value;
			}
		}

		/// <summary>
		/// Gets a text block.
		/// </summary>
		protected TextBlockWithCarriage textBlock
		{
			get
			{
				return this.m_element.Body as TextBlockWithCarriage;
			}
		}

		#endregion // End Properties
	}

	#endregion // End ChangeTextOrientationCommand Class
}
