/*
 * Mirrors a placement after the element's width, height or both have been flipped, as given by
 * SizeParam. MakePlacementValid returns early for None and otherwise sends each placement to a
 * helper of its own. Edge helpers always return the opposite edge, whatever the state. Center and
 * Another map to themselves. Corner helpers swap left and right for Width, top and bottom for
 * Height, and both for Both.
 */
namespace PDFMaker
{
    static class PlacementCalc
    {
        /// <summary>
        /// The placement is overwritten in place: LeftTop with Height becomes LeftBottom, and with
        /// Both it becomes RightBottom.
        /// </summary>
        static public void MakePlacementValid(SizeParam state, ref Placement placement)
        {
            // None means nothing flipped, so the placement is kept; the helpers' own None cases
            // apply only when they are called directly.
            if (SizeParam.None == state) return;
            // A placement with no case here, such as NotIn, is left as it was.
            switch (placement)
            {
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
            }
        }

        /// <summary>
        /// The state is ignored, so Top becomes Bottom even when only the width flipped; the other
        /// three edge helpers behave the same way.
        /// </summary>
        static public Placement MakePlacementValidTop(SizeParam state)
        {
            return Placement.Bottom;
        }

        static public Placement MakePlacementValidBottom(SizeParam state)
        {
            return Placement.Top;
        }

        static public Placement MakePlacementValidRight(SizeParam state)
        {
            return Placement.Left;
        }

        static public Placement MakePlacementValidLeft(SizeParam state)
        {
            return Placement.Right;
        }

        /// <summary>
        /// Center and Another have no side to mirror and map to themselves for every state.
        /// </summary>
        static public Placement MakePlacementValidCenter(SizeParam state)
        {
            return Placement.Center;
        }

        static public Placement MakePlacementValidAnother(SizeParam state)
        {
            return Placement.Another;
        }

        /// <summary>
        /// NotIn is returned only for a state value outside the four cases below.
        /// </summary>
        static public Placement MakePlacementValidLeftTop(SizeParam state)
        {
            Placement resPlacement = Placement.NotIn;
            switch (state)
            {
                case SizeParam.None:
                    resPlacement = Placement.LeftTop;
                    break;
                case SizeParam.Width:
                    resPlacement = Placement.RightTop;
                    break;
                case SizeParam.Height:
                    resPlacement = Placement.LeftBottom;
                    break;
                case SizeParam.Both:
                    resPlacement = Placement.RightBottom;
                    break;
            }
            return resPlacement;
        }

        /// <summary>
        /// RightTop with Width gives LeftTop, with Height gives RightBottom and with Both gives
        /// LeftBottom.
        /// </summary>
        static public Placement MakePlacementValidRightTop(SizeParam state)
        {
            Placement resPlacement = Placement.NotIn;
            switch (state)
            {
                case SizeParam.None:
                    resPlacement = Placement.RightTop;
                    break;
                case SizeParam.Width:
                    resPlacement = Placement.LeftTop;
                    break;
                case SizeParam.Height:
                    resPlacement = Placement.RightBottom;
                    break;
                case SizeParam.Both:
                    resPlacement = Placement.LeftBottom;
                    break;
            }
            return resPlacement;
        }

        /// <summary>
        /// RightBottom with Width gives LeftBottom, with Height gives RightTop and with Both gives
        /// the opposite corner, LeftTop.
        /// </summary>
        static public Placement MakePlacementValidRightBottom(SizeParam state)
        {
            Placement resPlacement = Placement.NotIn;
            switch (state)
            {
                case SizeParam.None:
                    resPlacement = Placement.RightBottom;
                    break;
                case SizeParam.Width:
                    resPlacement = Placement.LeftBottom;
                    break;
                case SizeParam.Height:
                    resPlacement = Placement.RightTop;
                    break;
                case SizeParam.Both:
                    resPlacement = Placement.LeftTop;
                    break;
            }
            return resPlacement;
        }

        /// <summary>
        /// LeftBottom with Width gives RightBottom, with Height gives LeftTop and with Both gives
        /// RightTop; an unmatched state yields NotIn.
        /// </summary>
        static public Placement MakePlacementValidLeftBottom(SizeParam state)
        {
            Placement resPlacement = Placement.NotIn;
            switch (state)
            {
                case SizeParam.None:
                    resPlacement = Placement.LeftBottom;
                    break;
                case SizeParam.Width:
                    resPlacement = Placement.RightBottom;
                    break;
                case SizeParam.Height:
                    resPlacement = Placement.LeftTop;
                    break;
                case SizeParam.Both:
                    resPlacement = Placement.RightTop;
                    break;
            }
            return resPlacement;
        }


    }
}
