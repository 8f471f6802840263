/*
 * An undoable command that sets the stroke width of a shape element. Assigning Shape checks the
 * enabled state and takes the element's current width as the old value. Execute with addToHistory
 * applies the new width only if it differs, records invalid rects and stores a clone in the
 * history; undo and redo just set the old or the new width. Widths map to ten index entries "1" to
 * "10", so index i means width i + 1.
 */
using System;
using System.Windows.Forms;
using System.Resources;

namespace PDFDocumentComponents
{
	public class LineWidthChangedCommand : ElementCommandWithSizeChanging
	{
		#region Variables
		float m_oldWidth;
		float m_newWidth;
		#endregion

		#region Constructor
		public LineWidthChangedCommand()
		{
			initializeArray();
		}
		#endregion

		#region Clone
		internal LineWidthChangedCommand Clone()
		{
			LineWidthChangedCommand command = new LineWidthChangedCommand();
			command.AllowUpdating = this.AllowUpdating;

			command.m_docPresenter = this.m_docPresenter;
			command.m_element = this.m_element;

			command.m_oldWidth = this.m_oldWidth;
			command.m_newWidth = this.m_newWidth;
			command.m_oldUnScaledInvalidRect = this.m_oldUnScaledInvalidRect;
			command.m_newUnScaledInvalidRect = this.m_newUnScaledInvalidRect;
				
			return command;
		}
		#endregion

		public UIElement Shape
		{
			set
			{
				if (value != null && !(value.Body is Shape))
				{
					throw new System.ArgumentException("not valid type");
				}

				m_element = value;
				// Reading the current width here makes it the baseline that Execute compares
				// against.
				recalculateIndex(true);
			}
		}

		public float Width
		{
			set
			{
				m_newWidth = value;
			}
		}

		#region Override methods of the base class
		private void initializeArray()
		{
			String[] arrayValue = new String[10];

			for (int i = 0; i < arrayValue.Length; i++)
			{
				arrayValue[i] = (i + 1).ToString();
			}

			m_array = arrayValue;
		}

		public override int GetOldIndex()
		{
			// Width 3 gives index 2; a fractional width such as 2.5 truncates to index 1.
			return (int)m_oldWidth - 1;
		}

		public override void SetNewIndex(int index)
		{
			m_newWidth = index + 1;
		}

		public override void Execute(bool addToHistory)
		{
			if (!this.canContinue())
			{
				return;
			}

			if (addToHistory)
			{
				// Executed is false when the width is unchanged, so nothing is applied or
				// recorded.
				this.Executed = (m_oldWidth != m_newWidth);
				if (this.Executed)
				{
					m_oldUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
					(m_element.Body as Shape).LineWidth = m_newWidth;
					m_newUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();

					// History receives a clone, so later reuse of this command does not alter the
					// recorded entry. recalculateIndex then makes the applied width the old one
					// for the next change.
					addCommandToHistory();
					recalculateIndex(false);
					updateParentPage();
				}
			}
			else
			{// When redoes\undoes
				(m_element.Body as Shape).LineWidth = m_newWidth;
				updateParentPage();
			}
		}

		public override void UnExecute()
		{
			(m_element.Body as Shape).LineWidth = m_oldWidth;

			updateParentPage();
		}

		public override bool Reversible()
		{
			return true;
		}

		protected override void checkEnableState()
		{
			Enabled = CheckEnabledState(m_element);
		}

		public static bool CheckEnabledState(UIElement element)
		{
			if (element == null)
			{
				return false;
			}
			// Enabled only when the element's shape draws a stroke.
			return (element.Body as Shape).IsStroke;
		}

		protected override void checkCheckState()
		{
			if (!Enabled)
			{
				return;
			}

			recalculateIndex(false);
		}
		#endregion

		public static Command CreateCommand(DocumentPresenter docPresenter, UIElement element, float width)
		{
			LineWidthChangedCommand command = new LineWidthChangedCommand();
			command.DocumentPresenter = docPresenter;
			// Shape runs recalculateIndex, which takes the element's current width as the old one
			// before Width sets the target.
			command.Shape = element;
			command.Width = width;

			return command;
		}

		#region Private methods
		private void recalculateIndex(bool checkBefore)
		{
			if (checkBefore)
			{
				checkEnableState();
				if (!Enabled)
				{
					return;
				}
			}

			// The old width, invalid rect and index event are refreshed only when the element's
			// width differs from the remembered one.
			if (m_oldWidth == (m_element.Body as Shape).LineWidth)
			{
				return;
			}

			m_oldWidth = (m_element.Body as Shape).LineWidth;

			m_oldUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();

			raiseEventIndexChanged();
		}

		private void addCommandToHistory()
		{
			CommandsHistory commandsHistory = m_docPresenter.CommandsHistory;
			if (commandsHistory != null)
			{
				commandsHistory.AddCommand(this.Clone());
			}
		}
		#endregion
	}
}
