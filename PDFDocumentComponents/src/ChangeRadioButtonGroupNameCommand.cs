/*
 * Changes a radio button's group name as an undoable command. The new name comes from the
 * GroupName setter, or, when none was assigned, from a dialog listing the document's existing
 * group names. A recorded Execute saves the current name and applies the new one only when it
 * differs. It then pushes a clone carrying both names, so UnExecute restores the saved name and
 * redo reapplies the new one.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
	public class ChangeRadioButtonGroupNameCommand : ElementCommandWithoutSizeChanging
	{
		/// <summary>
		/// The name read from the button on the first recorded Execute; UnExecute restores it.
		/// </summary>
		private string m_oldGroupName;

		private string m_newGroupName;
		/// <summary>
		/// Set by the GroupName setter so that the first recorded Execute uses that name instead of
		/// asking through the dialog. It is cleared once used.
		/// </summary>
		private bool m_groupNameAssigned;

		#region Constructor

		public ChangeRadioButtonGroupNameCommand()
		{
		}

		#endregion

		#region Methods and Properties

		public ChangeRadioButtonGroupNameCommand Clone()
		{
			ChangeRadioButtonGroupNameCommand obj = new ChangeRadioButtonGroupNameCommand();
			obj.AllowUpdating = this.AllowUpdating;
			obj.m_docPresenter = this.m_docPresenter;
			obj.m_element = this.m_element;
			obj.m_oldGroupName = this.m_oldGroupName;
			obj.m_newGroupName = this.m_newGroupName;

			return obj;
		}

		public UIElement RadioButton
		{
			set
			{
				if (value != null && !(value.Body is RadioButtonBase))
					throw new ArgumentNullException("not valid type");

				this.m_element = value;
			}
		}

		/// <summary>
		/// Reading gives the previous name saved by Execute, while writing sets the name to apply,
		/// so the two sides hold different values.
		/// </summary>
		public string GroupName
		{
			get 
			{ 
				return m_oldGroupName; 
			}
			set 
			{
				m_newGroupName = value;
				m_groupNameAssigned = true;
			}
		}

		public override void Execute(bool addToHistory)
		{
			if (!canContinue())
				return;

			if (addToHistory)
			{
				storeOldGroupName();

				if (m_groupNameAssigned)
				{
					m_groupNameAssigned = false;
				}
				else
				{
					List<string> groupNames = GetGroupNames(m_element);
					// Cancelling the dialog ends Execute without recording or repainting. With no
					// document the list is null, no dialog appears, and m_newGroupName keeps
					// whatever it held.
					if (groupNames != null && !ChangeGroupNameProperties(groupNames, m_oldGroupName, ref m_newGroupName))
						return;
				}

				// Picking the current name again leaves Executed false and adds no history entry,
				// but the page is still updated below.
				Executed = m_oldGroupName != m_newGroupName;

				if (Executed)
				{
					setGroupName(m_newGroupName);

					addCloneToHistory();
				}
			}
			else
			{
				// Redo path: reapplies the name stored when the command was first recorded.
				setGroupName(m_newGroupName);
			}

			updateParentPage();
		}

		public override void UnExecute()
		{
			setGroupName(m_oldGroupName);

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

		public static Command CreateCommand(DocumentPresenter docPresenter, UIElement element, string groupName)
		{
			ChangeRadioButtonGroupNameCommand command = new ChangeRadioButtonGroupNameCommand();
			command.DocumentPresenter = docPresenter;
			// The setter rejects an element whose body is not a RadioButtonBase, so the casts in
			// the helpers rely on it.
			command.RadioButton = element;
			command.GroupName = groupName;

			return command;
		}

		private void storeOldGroupName()
		{
			m_oldGroupName = (m_element.Body as RadioButtonBase).GroupName;
		}

		/// <summary>
		/// Preselects the current name, and returns false with newGroupName untouched unless the
		/// dialog closes with OK.
		/// </summary>
		public static bool ChangeGroupNameProperties(List<string> groupNames, string oldGroupName, ref string newGroupName)
		{
			ComboBoxDialog dlg = new ComboBoxDialog(groupNames);
			dlg.SelectedItem = oldGroupName;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				newGroupName = dlg.SelectedItem;
				return true;
			}

			return false;
		}

		public static List<string> GetGroupNames(UIElement element)
		{
			if (element == null)
				return null;

			DocumentBase doc = element.Body.Document;
			if (doc == null)
				return null;

			return doc.GetRadioButtonsGroupNames();
		}

		private void setGroupName(string groupName)
		{
			(m_element.Body as RadioButtonBase).GroupName = groupName;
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
