/*
 * The eight edges and corners come first, clockwise from LeftTop (values 0 to 7). Three centring
 * variants follow, then Another and NotIn.
 */
namespace PDFDocumentComponents
{
    /// <summary>
    /// Placements enumerationt
    /// </summary>
    public enum Placement
    {
        LeftTop,
        Top,
        RightTop,
        Right,
        RightBottom,
        Bottom,
        LeftBottom,
        Left,
        Center,
        CenterVertical,
        CenterHorizontal,
        Another,
        NotIn
    }
}
