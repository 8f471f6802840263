using System;
using System.Collections.Generic;
using System.Drawing;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Undoable change of the points of a polygon or a freehand line, recorded when drawing of the
	/// shape begins. The points are kept in the frame OldPosition / OldSize, so that frame and the
	/// size are kept with them; snapshots are copies so later edits to the live list do not alter
	/// them. PolygonChangeCommand and FreehandLineChangeCommand name the body type.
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
		/// The body of the element must be a bodyType (a PointListShapeBase).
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
			m_oldPoints = new List<PointF>(shape.Points);
			m_oldPosition = shape.OldPosition;
			m_oldFrameSize = shape.OldSize;

			m_oldUnScaledInvalidRect = m_newUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
		}

		private PointListShapeBase shape
		{
			get
			{
				return (PointListShapeBase)m_element.Body;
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
			m_newSize = m_element.Body.Size;
			m_newPoints = new List<PointF>(shape.Points);
			m_newPosition = shape.OldPosition;
			m_newFrameSize = shape.OldSize;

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
			shape.Points.Clear();
			shape.Points.AddRange(savedPoints);
			shape.OldPosition = savedPosition;
			shape.OldSize = savedFrameSize;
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
