/*
 * Sets the mouse cursor to match where the pointer sits on an element border.
 */
using System.Windows.Forms;

using PDFDocumentComponents;

namespace PDFMaker
{
    internal class CursorState
    {
        /// <summary>
        /// Diagonal corners get diagonal resize cursors and edges get vertical or horizontal ones.
        /// Center and Another both show the move cursor, and NotIn restores the default. Any
        /// placement not listed leaves the cursor unchanged.
        /// </summary>
        public static void SetCorrectCursorState(Placement placement)
        {
            switch (placement)
            {
                case Placement.LeftTop:
                case Placement.RightBottom:
                    Cursor.Current = Cursors.SizeNWSE;
                    break;
                case Placement.Top:
                case Placement.Bottom:
                    Cursor.Current = Cursors.SizeNS;
                    break;
                case Placement.RightTop:
                case Placement.LeftBottom:
                    Cursor.Current = Cursors.SizeNESW;
                    break;
                case Placement.Right:
                case Placement.Left:
                    Cursor.Current = Cursors.SizeWE;
                    break;
                case Placement.Center:
                case Placement.Another:
                    Cursor.Current = Cursors.SizeAll;
                    break;
                case Placement.CenterVertical:
                    Cursor.Current = Cursors.VSplit;
                    break;
                case Placement.CenterHorizontal:
                    Cursor.Current = Cursors.HSplit;
                    break;
                case Placement.NotIn:
                    Cursor.Current = Cursors.Default;
                    break;
            }
        }
    }
}
