/*
 * Flips the ShowBorder flag of one text block as an undoable command. Each Execute or UnExecute is
 * a single toggle, so undo is the same operation again. A recorded Execute stores a clone in the
 * command history. The static helpers create the command and report enabled and checked state for
 * an element.
 */
using System;

namespace PDFDocumentComponents
{
	public class ChangeShowBorderCommand : ElementCommandWithoutSizeChanging
	{
		#region Constructor

		public ChangeShowBorderCommand()
		{
		}

		#endregion

		#region Methods and Properties

		public ChangeShowBorderCommand Clone()
		{
			ChangeShowBorderCommand obj = new ChangeShowBorderCommand();
			obj.AllowUpdating = this.AllowUpdating;
			obj.m_docPresenter = this.m_docPresenter;
			// Goes through the TextBlock setter, so the body type check runs again for the clone.
			obj.TextBlock = this.m_element;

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
		/// Casts with as, relying on the TextBlock setter's type check.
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

			// Toggling before recording means the history clone undoes exactly this flip.
			toggleShowBorder();

			if (addToHistory)
			{
				Executed = true;

				addCloneToHistory();
			}

			updateParentPage();
		}

		public override void UnExecute()
		{
			toggleShowBorder();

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

			// A null element reports false; otherwise the block's current ShowBorder is returned.
			return (element.Body as TextBlockWithCarriage).ShowBorder;
		}

		public static Command CreateCommand(DocumentPresenter docPresenter, UIElement element)
		{
			ChangeShowBorderCommand command = new ChangeShowBorderCommand();
			command.DocumentPresenter = docPresenter;
			command.TextBlock = element;

			return command;
		}

		private void toggleShowBorder()
		{
			// Negates ShowBorder and copies the result into Checked: true becomes false, and
			// Checked becomes false.
			Checked = textBlock.ShowBorder = !textBlock.ShowBorder;
		}

		/// <summary>Add this clone of command to history</summary>
		private void addCloneToHistory()
		{
			CommandsHistory history = m_docPresenter.CommandsHistory;
			// With no history object the border still changes but no undo entry is stored.
			if (history != null)
				history.AddCommand(this.Clone());
		}

		#endregion
	}
}
