using System;
using System.Collections.Generic;
using System.Drawing;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Undoable change of the points of a polygon or a freehand line, recorded when drawing of the
	/// shape begins. The points are kept in the frame OldPosition / OldSize, so that frame and the
	/// size are kept with them; snapshots are copies so later edits to the live list do not alter
	/// them. PolygonChangeCommand and FreehandLineChangeCommand give the shape's members.
	/// </summary>
	public abstract class PointsChangeCommandBase : ElementCommandWithSizeChanging
	{
		private List<PointF> m_oldPoints;
		private List<PointF> m_newPoints;
		private PointF m_oldPosition;
		private PointF m_newPosition;
		private SizeF m_oldFrameSize;
		private SizeF m_newFrameSize;

		/// <summary>
		/// The body of the element must be a bodyType; the subclass members read it.
		/// </summary>
		protected PointsChangeCommandBase(UIElement element, Type bodyType)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (!bodyType.IsInstanceOfType(element.Body))
			{
				throw new ArgumentException("not valid type");
			}
			m_element = element;
			m_oldSize = m_element.Body.Size;
			// Copied so that further drawing does not change the state restored by UnExecute.
			m_oldPoints = new List<PointF>(points);
			m_oldPosition = framePosition;
			m_oldFrameSize = frameSize;

			m_oldUnScaledInvalidRect = m_newUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
		}

		/// <summary>
		/// The shape's live list of points.
		/// </summary>
		protected abstract List<PointF> points { get; }

		/// <summary>
		/// The shape's OldPosition.
		/// </summary>
		protected abstract PointF framePosition { get; set; }

		/// <summary>
		/// The shape's OldSize.
		/// </summary>
		protected abstract SizeF frameSize { get; set; }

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
			m_newSize = m_element.Body.Size;
			m_newPoints = new List<PointF>(points);
			m_newPosition = framePosition;
			m_newFrameSize = frameSize;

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

		private void setState(List<PointF> savedPoints, PointF savedPosition, SizeF savedFrameSize, SizeF savedSize)
		{
			points.Clear();
			points.AddRange(savedPoints);
			framePosition = savedPosition;
			frameSize = savedFrameSize;
			m_element.Body.Size = savedSize;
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
