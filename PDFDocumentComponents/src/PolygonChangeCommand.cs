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
	}
}
