using System;
using System.Collections.Generic;
using System.Drawing;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Undoable change of a freehand line's points, recorded when drawing of the line begins.
	/// The points are kept in the frame OldPosition / OldSize, so that frame and the size are
	/// kept with them; snapshots are copies so later edits to the live list do not alter them.
	/// </summary>
	public class FreehandLineChangeCommand : ElementCommandWithSizeChanging
	{
		private List<PointF> m_oldPoints;
		private List<PointF> m_newPoints;
		private PointF m_oldPosition;
		private PointF m_newPosition;
		private SizeF m_oldFrameSize;
		private SizeF m_newFrameSize;

		public FreehandLineChangeCommand(UIElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (!(element.Body is FreehandLineBase))
			{
				throw new ArgumentException("not valid type");
			}
			m_element = element;
			m_oldSize = freehandLine.Size;
			// Copied so that further drawing does not change the state restored by UnExecute.
			m_oldPoints = new List<PointF>(freehandLine.FreehandLinePoints);
			m_oldPosition = freehandLine.OldPosition;
			m_oldFrameSize = freehandLine.OldSize;

			m_oldUnScaledInvalidRect = m_newUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
		}

		private FreehandLineBase freehandLine
		{
			get
			{
				return m_element.Body as FreehandLineBase;
			}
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
				setState(m_newPoints, m_newPosition, m_newFrameSize, m_newSize);
			}
			updateParentPage();
		}

		public override void UnExecute()
		{
			// The current state is captured on undo, so a redo with addToHistory false restores
			// exactly what was undone.
			m_newSize = freehandLine.Size;
			m_newPoints = new List<PointF>(freehandLine.FreehandLinePoints);
			m_newPosition = freehandLine.OldPosition;
			m_newFrameSize = freehandLine.OldSize;

			m_newUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();

			setState(m_oldPoints, m_oldPosition, m_oldFrameSize, m_oldSize);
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

		private void setState(List<PointF> points, PointF position, SizeF frameSize, SizeF size)
		{
			freehandLine.FreehandLinePoints.Clear();
			freehandLine.FreehandLinePoints.AddRange(points);
			freehandLine.OldPosition = position;
			freehandLine.OldSize = frameSize;
			freehandLine.Size = size;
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
