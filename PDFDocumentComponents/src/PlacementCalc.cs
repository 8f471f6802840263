/*
 * Recomputes a placement for a given SizeParam. MakePlacementValid leaves the placement unchanged
 * when the state is None; otherwise it replaces the placement with the result of the helper for
 * that placement. Edge placements flip to the opposite edge, and Center and Another stay as they
 * are. Corner placements flip horizontally for Width, vertically for Height and on both axes for
 * Both. Placements with no case are left untouched, and a corner helper given a state it has no
 * case for returns NotIn.
 */
namespace PDFDocumentComponents
{
    internal static class PlacementCalc
    {
        /// <summary>
        /// The placement is updated in place through ref. Because of the early return on None, the
        /// helpers' None cases are reached only when a helper is called directly.
        /// </summary>
        public static void MakePlacementValid(SizeParam state, ref Placement placement)
        {
            if (state == SizeParam.None)
            {
                return;
            }
            switch (placement)
            {
                // For edge placements the state only needs to be non-None: Top becomes Bottom even
                // when only the width is flagged.
                case Placement.Top:
                    placement = MakePlacementValidTop(state);
                    break;
                case Placement.Bottom:
                    placement = MakePlacementValidBottom(state);
                    break;
                case Placement.Right:
                    placement = MakePlacementValidRight(state);
                    break;
                case Placement.Left:
                    placement = MakePlacementValidLeft(state);
                    break;
                case Placement.Center:
                    placement = MakePlacementValidCenter(state);
                    break;
                case Placement.Another:
                    placement = MakePlacementValidAnother(state);
                    break;
                case Placement.LeftTop:
                    placement = MakePlacementValidLeftTop(state);
                    break;
                case Placement.RightTop:
                    placement = MakePlacementValidRightTop(state);
                    break;
                case Placement.RightBottom:
                    placement = MakePlacementValidRightBottom(state);
                    break;
                case Placement.LeftBottom:
                    placement = MakePlacementValidLeftBottom(state);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Ignores the state and always gives the opposite edge; the Bottom, Right and Left helpers
        /// below follow the same rule.
        /// </summary>
        public static Placement MakePlacementValidTop(SizeParam state)
        {
            return Placement.Bottom;
        }
        public static Placement MakePlacementValidBottom(SizeParam state)
        {
            return Placement.Top;
        }
        public static Placement MakePlacementValidRight(SizeParam state)
        {
            return Placement.Left;
        }
        public static Placement MakePlacementValidLeft(SizeParam state)
        {
            return Placement.Right;
        }
        /// <summary>
        /// Center and Another map to themselves for every state.
        /// </summary>
        public static Placement MakePlacementValidCenter(SizeParam state)
        {
            return Placement.Center;
        }
        public static Placement MakePlacementValidAnother(SizeParam state)
        {
            return Placement.Another;
        }
        /// <summary>
        /// From LeftTop, Width gives RightTop, Height gives LeftBottom and Both gives RightBottom;
        /// None keeps LeftTop.
        /// </summary>
        public static Placement MakePlacementValidLeftTop(SizeParam state)
        {
            // NotIn is the result for any state value without a case.
            Placement placement = Placement.NotIn;
            switch (state)
            {
                case SizeParam.None:
                    placement = Placement.LeftTop;
                    break;
                case SizeParam.Width:
                    placement = Placement.RightTop;
                    break;
                case SizeParam.Height:
                    placement = Placement.LeftBottom;
                    break;
                case SizeParam.Both:
                    placement = Placement.RightBottom;
                    break;
                default:
                    break;
            }
            return placement;
        }
        /// <summary>
        /// From RightTop, Width gives LeftTop, Height gives RightBottom and Both gives LeftBottom.
        /// </summary>
        public static Placement MakePlacementValidRightTop(SizeParam state)
        {
            Placement placement = Placement.NotIn;
            switch (state)
            {
                case SizeParam.None:
                    placement = Placement.RightTop;
                    break;
                case SizeParam.Width:
                    placement = Placement.LeftTop;
                    break;
                case SizeParam.Height:
                    placement = Placement.RightBottom;
                    break;
                case SizeParam.Both:
                    placement = Placement.LeftBottom;
                    break;
                default:
                    break;
            }
            return placement;
        }
        /// <summary>
        /// From RightBottom, Width gives LeftBottom, Height gives RightTop and Both gives LeftTop.
        /// </summary>
        public static Placement MakePlacementValidRightBottom(SizeParam state)
        {
            Placement placement = Placement.NotIn;
            switch (state)
            {
                case SizeParam.None:
                    placement = Placement.RightBottom;
                    break;
                case SizeParam.Width:
                    placement = Placement.LeftBottom;
                    break;
                case SizeParam.Height:
                    placement = Placement.RightTop;
                    break;
                case SizeParam.Both:
                    placement = Placement.LeftTop;
                    break;
                default:
                    break;
            }
            return placement;
        }
        /// <summary>
        /// From LeftBottom, Width gives RightBottom, Height gives LeftTop and Both gives RightTop.
        /// </summary>
        public static Placement MakePlacementValidLeftBottom(SizeParam state)
        {
            Placement placement = Placement.NotIn;
            switch (state)
            {
                case SizeParam.None:
                    placement = Placement.LeftBottom;
                    break;
                case SizeParam.Width:
                    placement = Placement.RightBottom;
                    break;
                case SizeParam.Height:
                    placement = Placement.LeftTop;
                    break;
                case SizeParam.Both:
                    placement = Placement.RightTop;
                    break;
                default:
                    break;
            }
            return placement;
        }
    }
}
