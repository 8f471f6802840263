/*
 * Maps a Placement value to a Windows Forms resize or move cursor, then either passes it to a
 * PagePresenter or sets it as Cursor.Current. Both setters go through the same mapping, so
 * changing a case there changes both paths.
 */
#region using

using System.Windows.Forms;

#endregion

namespace PDFDocumentComponents
{
	internal class CursorState
	{
		public CursorState()
		{
		}
		#region static methods
		public static void SetCorrectCursorState(Placement placement, PagePresenter pagePresenter)
		{
			Cursor cursor = GetCorrectCursorState(placement);

			pagePresenter.SetCursorView(cursor);
		}

		public static void SetCorrectCursorState(Placement placement)
		{
			Cursor cursor = GetCorrectCursorState(placement);

			Cursor.Current = cursor;
		}

		public static Cursor GetCorrectCursorState(Placement placement)
		{
			switch(placement)
			{
				case Placement.LeftTop:
				case Placement.RightBottom:
					return Cursors.SizeNWSE;
				
				case Placement.Top:
				case Placement.Bottom:
					return Cursors.SizeNS;

				case Placement.RightTop:
				case Placement.LeftBottom:
					return Cursors.SizeNESW;

				case Placement.Right:
				case Placement.Left:
					return Cursors.SizeWE;

				// Center and Another both get the four-way move cursor; NotIn and any value not
				// listed fall back to the default arrow.
				case Placement.Center:
				case Placement.Another:
					return Cursors.SizeAll;

				case Placement.CenterVertical:
					return Cursors.VSplit;

				case Placement.CenterHorizontal:
					return Cursors.HSplit;

				case Placement.NotIn:
					return Cursors.Default;

				default:
					return Cursors.Default;
			}
		}
		#endregion
	}
}
