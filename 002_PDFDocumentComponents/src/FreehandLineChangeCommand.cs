using System.Collections.Generic;
using System.Drawing;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Undoable change of a freehand line's points, recorded when drawing of the line begins
	/// (see PointsChangeCommandBase).
	/// </summary>
	public class FreehandLineChangeCommand : PointsChangeCommandBase
	{
		public FreehandLineChangeCommand(UIElement element)
			: base(element, typeof(FreehandLineBase))
		{
		}

		private FreehandLineBase freehandLine
		{
			get
			{
				return m_element.Body as FreehandLineBase;
			}
		}

		protected override List<PointF> points
		{
			get
			{
				return freehandLine.FreehandLinePoints;
			}
		}

		protected override PointF framePosition
		{
			get
			{
				return freehandLine.OldPosition;
			}
			set
			{
				freehandLine.OldPosition = value;
			}
		}

		protected override SizeF frameSize
		{
			get
			{
				return freehandLine.OldSize;
			}
			set
			{
				freehandLine.OldSize = value;
			}
		}
	}
}
