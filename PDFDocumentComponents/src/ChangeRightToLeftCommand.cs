/*
 * Flips the RightToLeft flag of one text block as an undoable command. Execute and UnExecute make
 * the same toggle, so undo is another flip. A recorded Execute also places a clone on the command
 * history. The static helpers build the command and report enabled and checked state for any
 * element.
 */
using System;

namespace PDFDocumentComponents
{
	public class ChangeRightToLeftCommand : ElementCommandWithoutSizeChanging
	{
		#region Constructor

		public ChangeRightToLeftCommand()
		{
		}

		#endregion

		#region Methods and Properties

		public ChangeRightToLeftCommand Clone()
		{
			ChangeRightToLeftCommand obj = new ChangeRightToLeftCommand();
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
		/// Uses an as cast; the TextBlock setter has already thrown for bodies that are not
		/// TextBlockWithCarriage.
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

			// Flips before recording, so the clone in history reverses this change when undone.
			toggleRightToLeft();

			if (addToHistory)
			{
				Executed = true;

				addCloneToHistory();
			}

			updateParentPage();
		}

		public override void UnExecute()
		{
			toggleRightToLeft();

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

			// Null elements report false; otherwise the current RightToLeft value is returned.
			return (element.Body as TextBlockWithCarriage).RightToLeft;
		}

		public static Command CreateCommand(DocumentPresenter docPresenter, UIElement element)
		{
			ChangeRightToLeftCommand command = new ChangeRightToLeftCommand();
			command.DocumentPresenter = docPresenter;
			command.TextBlock = element;

			return command;
		}

		private void toggleRightToLeft()
		{
			// Stores the negated flag and mirrors it in Checked, e.g. false becomes true and
			// Checked becomes true.
			Checked = textBlock.RightToLeft = !textBlock.RightToLeft;
		}

		/// <summary>Add this clone of command to history</summary>
		private void addCloneToHistory()
		{
			CommandsHistory history = m_docPresenter.CommandsHistory;
			// Without a history object the toggle still applies but cannot be undone.
			if (history != null)
				history.AddCommand(this.Clone());
		}

		#endregion
	}
}
