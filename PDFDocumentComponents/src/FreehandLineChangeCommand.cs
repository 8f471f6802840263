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
	}
}
