/*
 * Toggles a radio button's checked state as an undoable command, and unchecks whichever button in
 * the same group was checked before. A recorded Execute first finds that previously checked
 * button, then flips the states, then pushes a clone holding the same target and previous button
 * onto the command history. UnExecute and later redo calls reuse those two references. Afterwards
 * the page gets focus and the area covering both buttons is invalidated; it is redrawn only when
 * updating is allowed.
 */
using System;
using System.Drawing;

namespace PDFDocumentComponents
{
	public class ChangeRadioButtonCheckedStateCommand : ElementCommandWithoutSizeChanging
	{
		/// <summary>
		/// The group member that was checked when the command was first recorded on an unchecked
		/// target. It stays null when the target started checked, so then only the target flips.
		/// </summary>
		private UIElement m_previousCheckedElement;

		#region Constructor

		public ChangeRadioButtonCheckedStateCommand()
		{
		}

		#endregion

		#region Methods and Properties

		public ChangeRadioButtonCheckedStateCommand Clone()
		{
			ChangeRadioButtonCheckedStateCommand obj = new ChangeRadioButtonCheckedStateCommand();
			obj.m_docPresenter = this.m_docPresenter;
			obj.m_element = this.m_element;
			obj.m_previousCheckedElement = this.m_previousCheckedElement;

			return obj;
		}

		public UIElement RadioButton
		{
			set
			{
				if (value != null && !(value.Body is RadioButtonBase))
					throw new ArgumentException("not valid type");

				this.m_element = value;
			}
		}

		public override void Execute(bool addToHistory)
		{
			if (!canContinue())
				return;

			if (addToHistory)
			{
				this.Executed = true;

				// Only an unchecked target takes the check from another group member. Redo runs
				// with addToHistory false and keeps the reference found here.
				if (!(m_element.Body as RadioButtonBase).Checked)
					m_previousCheckedElement = getCheckedRadioButton();
			}

			// Passes the opposite of the current state: true means check the target and release
			// the previous button, false means just uncheck the target.
			setCheckedState(!(m_element.Body as RadioButtonBase).Checked);

			if (addToHistory)
				addCloneToHistory();

			updateParentPage();
		}

		public override void UnExecute()
		{
			// Passes the current state unchanged, because setCheckedState flips rather than
			// assigns, so the same branch undoes the earlier one.
			setCheckedState((m_element.Body as RadioButtonBase).Checked);

			updateParentPage();
		}

		/// <summary>
		/// Trace: the target is unchecked and B is checked. Execute passes true, so B goes off and
		/// the target goes on. UnExecute reads the target as true and passes true again, so B goes
		/// on and the target goes off, which restores the start.
		/// </summary>
		private void setCheckedState(bool flag)
		{
			if (flag)
			{
				if (m_previousCheckedElement != null)
					toggleChecked(m_previousCheckedElement.Body as RadioButtonBase);

				toggleChecked(m_element.Body as RadioButtonBase);
			}
			else
				toggleChecked(m_element.Body as RadioButtonBase);
			// Copies the target's resulting state into the command's own Checked value.
			Checked = (m_element.Body as RadioButtonBase).Checked;
		}


		public override bool Reversible()
		{
			return true;
		}

		#endregion

		#region Helpers

		protected override void checkEnableState()
		{
			Enabled = m_element != null;
		}

		protected override void checkCheckState()
		{
			Checked = m_element != null ? (m_element.Body as RadioButtonBase).Checked : false;
		}

		private void toggleChecked(RadioButtonBase radioButton)
		{
			radioButton.Checked = !radioButton.Checked;
		}

		private UIElement getCheckedRadioButton()
		{
			DocumentBase doc = m_element.Body.Document;
			if (doc == null)
				return null;

			return doc.GetCheckedRadioButton((m_element.Body as RadioButtonBase).GroupName);
		}

		/// <summary>Add this clone of command to history</summary>
		private void addCloneToHistory()
		{
			// Without a history object the change still happens but cannot be undone.
			CommandsHistory history = m_docPresenter.CommandsHistory;
			if (history != null)
				history.AddCommand(this.Clone());
		}

		#endregion

		#region Old methods

		protected override void updateParentPage(bool allowUpdating)
		{
			GraphicsPage page = m_element.Body.Page as GraphicsPage;
			if (page == null)
				return;
			PagePresenter pagePresenter = m_docPresenter.GetPagePresenter(page);
			if (!pagePresenter.ContainsFocus)
				pagePresenter.FocusView();
			RectangleF rect = m_element.GetUnScaledInvalidRectForElement();
			// Both buttons may have changed appearance, so the invalidated area is their union.
			if (m_previousCheckedElement != null)
				rect = RectangleF.Union(rect, m_previousCheckedElement.GetUnScaledInvalidRectForElement());
			pagePresenter.UnScaledInvalidateView(rect);

			if (allowUpdating)
			{
				// The target becomes the active element before the single view update.
				pagePresenter.SetActiveElementWithoutUpdate(m_element);
				pagePresenter.UpdateView();
			}
		}

		#endregion
	}
}
