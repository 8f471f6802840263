/*
 * Records an eraser region edit for undo and redo. It must be built before the edit, when it
 * copies the current rectangles and size; Execute(true) then puts it in the history. UnExecute
 * captures the edited rectangles as the new state and restores the old list, and Execute(false)
 * reapplies that captured state, so a redo needs an UnExecute first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace PDFDocumentComponents
{
	public class EraserRegionChangeCommand : ElementCommandWithSizeChanging
	{
		private List<RectangleF> m_oldRects;
		private List<RectangleF> m_newRects;

		public EraserRegionChangeCommand(UIElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("line");
			}
			if (!(element.Body is EraserRegionBase))
			{
				throw new ArgumentException("not valid type");
			}
			m_element = element;
			m_oldSize = (element.Body as EraserRegionBase).Size;
			// Copied through ToArray so later edits to the live list leave the saved state
			// unchanged.
			m_oldRects = new List<RectangleF>((element.Body as EraserRegionBase).EraseRegionRects.ToArray());

			// Both invalid rectangles start equal; UnExecute later refreshes the new one.
			m_oldUnScaledInvalidRect = m_newUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
		}

		public override void Execute(bool addToHistory)
		{
			if (!canContinue())
			{
				return;
			}
			if (addToHistory)
			{
				AddExecutedCommandToHistory();
			}
			else
			{
				(m_element.Body as EraserRegionBase).EraseRegionRects = m_newRects;
			}
			updateParentPage();
		}

		public override void UnExecute()
		{
			m_newSize = (m_element.Body as EraserRegionBase).Size;
			m_newRects = new List<RectangleF>((m_element.Body as EraserRegionBase).EraseRegionRects.ToArray());

			m_newUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();

			(m_element.Body as EraserRegionBase).EraseRegionRects = m_oldRects;
			updateParentPage();
		}

		public override bool Reversible()
		{
			return true;
		}

		protected override void checkEnableState()
		{
			this.Enabled = true;
		}

		protected override void updateParentPage()
		{
			updateParentPage(AllowUpdating);
			if (m_element.Body is EraserRegionBase)
			{
				OnlyUpdate();
			}
		}		

		#region History
		private void AddExecutedCommandToHistory()
		{
			CommandsHistory commandsHistory = m_docPresenter.CommandsHistory;
			if (commandsHistory != null)
			{
				commandsHistory.AddCommand(this);
			}
		}		
		#endregion
	}
}
