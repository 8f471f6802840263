namespace PDFDocumentComponents
{
	using System;
	using System.Windows.Forms;

	#region ChangeTextAlignCommand Class

	/// <summary>
	/// Change text align command class.
	/// </summary>
	public class ChangeTextAlignCommand : ElementCommandWithoutSizeChanging
	{
		#region Fields

		private HorizontalAlignment align;
		private HorizontalAlignment oldAlign;

		#endregion // End Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the ChangeTextAlignCommand class.
		/// </summary>
        /// <param name="type">Text align type.</param>
        public ChangeTextAlignCommand(HorizontalAlignment type)
		{
			// The alignment this command applies, and the one its checked state compares against.
			this.align = type;
		}

		#endregion // End Constructors

		#region Methods

		/// <summary>
		/// Clones a command.
		/// </summary>
		/// <returns>Returns the clone of command.</returns>
		public ChangeTextAlignCommand Clone()
		{
			// History gets a copy that carries the captured oldAlign, so undo restores the
			// alignment from before this execution.
			ChangeTextAlignCommand command = new ChangeTextAlignCommand(this.align);

			command.AllowUpdating = this.AllowUpdating;
			command.m_docPresenter = this.m_docPresenter;
			command.m_element = this.m_element;
			command.oldAlign = this.oldAlign;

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
			// Records the current alignment before any change so UnExecute can restore it.
			this.oldAlign = this.textBlock.Align;
			// Works as a toggle. If this alignment is already active, executing again falls back
			// to Left. For example, Center, then execute Center, gives Left.
			if (!this.Checked)
			{
				setAlignState(this.align);
			}
			else
			{
				setAlignState(HorizontalAlignment.Left);
			}
			if (addToHistory)
			{
				// Executed is set only on the history path, and right before the clone, so the
				// clone carries it.
				this.Executed = true;
				addCommandToHistory();
			}
			this.updateParentPage();
		}

		/// <summary>
		/// UnExecutes the command.
		/// </summary>
		public override void UnExecute()
		{
			// Also sets Checked from oldAlign via setAlignState, so the button reflects the
			// restored alignment.
			setAlignState(this.oldAlign);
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
		/// Checks and updates a checked state of a command.
		/// </summary>
		protected override void checkCheckState()
		{
			this.Checked = CheckCheckedState(this.m_element, this.align);
		}

		/// <summary>
		/// Checks enable state.
		/// </summary>
		/// <param name="element">The element</param>
		/// <returns>Returns true, if a command can be executed. Otherwise returns false.</returns>
		public static bool CheckEnabledState(UIElement element)
		{
			if (element == null)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Checks checked state.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <param name="type">Text align type.</param>
		/// <returns>Returns true, if a command was executed. Otherwise returns false.</returns>
		public static bool CheckCheckedState(UIElement element, HorizontalAlignment type)
		{
			if (element == null)
			{
				return false;
			}
			// Assumes Body is a TextBlockWithCarriage, which the TextBlock setter enforces for
			// command instances. Other callers must ensure it themselves.
			return (element.Body as TextBlockWithCarriage).Align == type;
		}

		/// <summary>
		/// Creates a command instance.
		/// </summary>
		/// <param name="docPresenter">Document presenter.</param>
		/// <param name="element">The element.</param>
		/// <param name="type">Text align type.</param>
		/// <returns>Returns a command instance.</returns>
		public static Command CreateCommand(DocumentPresenter docPresenter, UIElement element,
			HorizontalAlignment type)
		{
			ChangeTextAlignCommand tmpCommand = new ChangeTextAlignCommand(type);
			tmpCommand.DocumentPresenter = docPresenter;
			tmpCommand.TextBlock = element;

			return tmpCommand;
		}

		private void setAlignState(HorizontalAlignment type)
		{
			this.textBlock.Align = type;
			// Checked is true only when the applied alignment equals this command's own; a
			// fallback to Left clears it, unless this command's own alignment is Left.
			this.Checked = type == this.align;
		}

		private void addCommandToHistory()
		{
			CommandsHistory history = this.m_docPresenter.CommandsHistory;
			if (history != null)
			{
				history.AddCommand(this.Clone());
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
				// Rejects bodies that are not text blocks, so the textBlock getter never returns
				// null for an assigned element. Null is still accepted.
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

	#endregion // End ChangeTextAlignCommand Class
}
