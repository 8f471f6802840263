using System;
using System.Collections.Generic;
using System.Drawing;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Undoable change of a polygon's points, recorded when drawing of the polygon begins. The
	/// points are kept in the frame OldPosition / OldSize, so that frame and the size are kept
	/// with them; snapshots are copies so later edits to the live list do not alter them.
	/// </summary>
	public class PolygonChangeCommand : ElementCommandWithSizeChanging
	{
		private List<PointF> m_oldPoints;
		private List<PointF> m_newPoints;
		private PointF m_oldPosition;
		private PointF m_newPosition;
		private SizeF m_oldFrameSize;
		private SizeF m_newFrameSize;

		public PolygonChangeCommand(UIElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (!(element.Body is PolygonBase))
			{
				throw new ArgumentException("not valid type");
			}
			m_element = element;
			m_oldSize = polygon.Size;
			// Copied so that further drawing does not change the state restored by UnExecute.
			m_oldPoints = new List<PointF>(polygon.PolygonPoints);
			m_oldPosition = polygon.OldPosition;
			m_oldFrameSize = polygon.OldSize;

			m_oldUnScaledInvalidRect = m_newUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
		}

		private PolygonBase polygon
		{
			get
			{
				return m_element.Body as PolygonBase;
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
			m_newSize = polygon.Size;
			m_newPoints = new List<PointF>(polygon.PolygonPoints);
			m_newPosition = polygon.OldPosition;
			m_newFrameSize = polygon.OldSize;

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
			polygon.PolygonPoints.Clear();
			polygon.PolygonPoints.AddRange(points);
			polygon.OldPosition = position;
			polygon.OldSize = frameSize;
			polygon.Size = size;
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
