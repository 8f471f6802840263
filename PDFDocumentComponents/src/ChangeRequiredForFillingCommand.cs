/*
 * Flips the RequiredForFilling flag of one text block as an undoable command. Because the change
 * is a toggle, UnExecute repeats the same flip that Execute made. A recorded Execute pushes a
 * clone of itself onto the command history. The static CreateCommand, CheckEnabledState and
 * CheckCheckedState let callers build the command and query its state for any element.
 */
using System;

namespace PDFDocumentComponents
{
	public class ChangeRequiredForFillingCommand : ElementCommandWithoutSizeChanging
	{
		#region Constructor

		public ChangeRequiredForFillingCommand()
		{
		}

		#endregion

		#region Methods and Properties

		public ChangeRequiredForFillingCommand Clone()
		{
			ChangeRequiredForFillingCommand obj = new ChangeRequiredForFillingCommand();
			obj.AllowUpdating = this.AllowUpdating;
			obj.m_docPresenter = this.m_docPresenter;
			obj.m_element = this.m_element;

			return obj;
		}

		public UIElement TextBlock
		{
			set 
			{
				if (value != null && !(value.Body is TextBlockWithCarriage))
					throw new ArgumentException("not valid type");

				this.m_element = value;
			}
		}

		/// <summary>
		/// Casts with as, so it relies on the TextBlock setter having checked the body type.
		/// </summary>
		protected TextBlockWithCarriage textBlock
		{
			get 
			{
				return m_element.Body as TextBlockWithCarriage;
			}
		}

		public override void Execute(bool addToHistory)
		{
			if (!canContinue())
				return;

			// The flip happens before history is touched, so the clone records a command whose
			// next run is the undo flip.
			toggleRequiredForFilling();

			if (addToHistory)
			{
				Executed = true;

				addCloneToHistory();
			}

			updateParentPage();
		}

		public override void UnExecute()
		{
			toggleRequiredForFilling();

			updateParentPage();
		}

		public override bool Reversible()
		{
			return true;
		}

		#endregion

		#region Helpers

		protected override void checkEnableState()
		{
			Enabled = CheckEnabledState(m_element);
		}

		public static bool CheckEnabledState(UIElement element)
		{
			if (element == null)
				return false;

			return true;
		}

		protected override void checkCheckState()
		{
			Checked = CheckCheckedState(m_element);
		}

		public static bool CheckCheckedState(UIElement element)
		{
			if (element == null)
				return false;

			// A null element reports unchecked; otherwise the block's flag is returned as it
			// stands.
			return (element.Body as TextBlockWithCarriage).RequiredForFilling;
		}

		public static Command CreateCommand(DocumentPresenter docPresenter, UIElement element)
		{
			ChangeRequiredForFillingCommand command = new ChangeRequiredForFillingCommand();
			command.DocumentPresenter = docPresenter;
			command.TextBlock = element;

			return command;
		}

		/// <summary>
		/// Negates the flag and copies the result into Checked: a block at true ends at false with
		/// Checked false.
		/// </summary>
		private void toggleRequiredForFilling()
		{
			Checked = textBlock.RequiredForFilling = !textBlock.RequiredForFilling;
		}

		/// <summary>Add this clone of command to history</summary>
		private void addCloneToHistory()
		{
			CommandsHistory history = m_docPresenter.CommandsHistory;
			if (history != null)
				history.AddCommand(this.Clone());
		}

		#endregion
	}
}
