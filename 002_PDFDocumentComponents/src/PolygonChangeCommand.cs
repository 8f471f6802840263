using System.Collections.Generic;
using System.Drawing;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Undoable change of a polygon's points, recorded when drawing of the polygon begins (see
	/// PointsChangeCommandBase).
	/// </summary>
	public class PolygonChangeCommand : PointsChangeCommandBase
	{
		public PolygonChangeCommand(UIElement element)
			: base(element, typeof(PolygonBase))
		{
		}

		private PolygonBase polygon
		{
			get
			{
				return m_element.Body as PolygonBase;
			}
		}

		protected override List<PointF> points
		{
			get
			{
				return polygon.PolygonPoints;
			}
		}

		protected override PointF framePosition
		{
			get
			{
				return polygon.OldPosition;
			}
			set
			{
				polygon.OldPosition = value;
			}
		}

		protected override SizeF frameSize
		{
			get
			{
				return polygon.OldSize;
			}
			set
			{
				polygon.OldSize = value;
			}
		}
	}
}
