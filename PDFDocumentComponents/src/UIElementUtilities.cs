using System.Collections.Generic;
using System.Drawing;

namespace PDFDocumentComponents
{
    /// <summary>
    /// UI Element Utilities
    /// </summary>
    public class UIElementUtilities
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public UIElementUtilities()
        {
        }

        /// <summary>
        /// Judge whether all is image
        /// </summary>
        /// <param name="elements">UIElements</param>
        /// <returns>Whether all is image</returns>
        public static bool IsImages(List<UIElement> elements)
        {
            // An empty list gives true, because nothing disproves it; a null list throws. The
            // other Is... checks below behave the same way.
            bool isImages = true;
            for (int i = 0; i < elements.Count; i++)
            {
                if(!(elements[i].Body is ImageBase))
                {
                    isImages = false;
                    break;
                }
            }

            return isImages;
        }

        /// <summary>
        /// Judge whether all is text
        /// </summary>
        /// <param name="elements">UIElements</param>
        /// <returns>Whether all is text</returns>
        public static bool IsTexts(List<UIElement> elements)
        {
            bool isTexts = true;
            for (int i = 0; i < elements.Count; i++)
            {
                if (!(elements[i].Body is TextBlockWithCarriage))
                {
                    isTexts = false;
                    break;
                }
            }

            return isTexts;
        }

        /// <summary>
        /// Judge whether all is check box
        /// </summary>
        /// <param name="elements">UIElements</param>
        /// <returns>Whether all is check box</returns>
        public static bool IsCheckBoxs(List<UIElement> elements)
        {
            bool isCheckBoxs = true;
            for (int i = 0; i < elements.Count; i++)
            {
                if (!(elements[i].Body is CheckBoxBase))
                {
                    isCheckBoxs = false;
                    break;
                }
            }

            return isCheckBoxs;
        }

        /// <summary>
        /// Judge whether all is radio button
        /// </summary>
        /// <param name="elements">UIElements</param>
        /// <returns>Whether all is radio button</returns>
        public static bool IsRadioButtons(List<UIElement> elements)
        {
            bool isRadioButtons = true;
            for (int i = 0; i < elements.Count; i++)
            {
                if (!(elements[i].Body is RadioButtonBase))
                {
                    isRadioButtons = false;
                    break;
                }
            }

            return isRadioButtons;
        }

        /// <summary>
        /// Judge whether all is rectangle or polygon
        /// </summary>
        /// <param name="elements">UIElements</param>
        /// <returns>Whether all is rectangle or polygon</returns>
        public static bool IsRectangles(List<UIElement> elements)
        {
            bool isRectangles = true;
            for (int i = 0; i < elements.Count; i++)
            {
                // True only when every element is either a rectangle or a polygon, so a mix of the
                // two also counts.
                if (!(elements[i].Body is RectangleBase) && !(elements[i].Body is PolygonBase))
                {
                    isRectangles = false;
                    break;
                }
            }

            return isRectangles;
        }

        /// <summary>
        /// Judge whether all is line or freehand line
        /// </summary>
        /// <param name="elements">UIElements</param>
        /// <returns>Whether all is line or freehand line</returns>
        public static bool IsLines(List<UIElement> elements)
        {
            bool isLines = true;
            for (int i = 0; i < elements.Count; i++)
            {
                // A mix of straight lines and freehand lines also counts as all lines.
                if (!(elements[i].Body is LineBase) && !(elements[i].Body is FreehandLineBase))
                {
                    isLines = false;
                    break;
                }
            }

            return isLines;
        }

        /// <summary>
        /// Judge whether all is arrow
        /// </summary>
        /// <param name="elements">UIElements</param>
        /// <returns>Whether all is arrow</returns>
        public static bool IsArrows(List<UIElement> elements)
        {
            bool isArrows = true;
            for (int i = 0; i < elements.Count; i++)
            {
                if (!(elements[i].Body is ArrowBase))
                {
                    isArrows = false;
                    break;
                }
            }

            return isArrows;
        }

        /// <summary>
        /// Judge whether all is size arrow
        /// </summary>
        /// <param name="elements">UIElements</param>
        /// <returns>Whether all is size arrow</returns>
        public static bool IsSizeArrows(List<UIElement> elements)
        {
            bool isSizeArrows = true;
            for (int i = 0; i < elements.Count; i++)
            {
                if (!(elements[i].Body is SizeArrowBase))
                {
                    isSizeArrows = false;
                    break;
                }
            }

            return isSizeArrows;
        }

        /// <summary>
        /// Judge whether all is brace
        /// </summary>
        /// <param name="elements">UIElements</param>
        /// <returns>Whether all is brace</returns>
        public static bool IsBraces(List<UIElement> elements)
        {
            bool isBraces = true;
            for (int i = 0; i < elements.Count; i++)
            {
                if (!(elements[i].Body is BraceBase))
                {
                    isBraces = false;
                    break;
                }
            }

            return isBraces;
        }

        /// <summary>
        /// Judge whether all is single table
        /// </summary>
        /// <param name="elements">UIElements</param>
        /// <returns>Whether all is single table</returns>
        public static bool IsSingleTables(List<UIElement> elements)
        {
            bool isSingleTables = true;
            for (int i = 0; i < elements.Count; i++)
            {
                if (!(elements[i].Body is PDFDocumentComponents.SingleTable))
                {
                    isSingleTables = false;
                    break;
                }
            }

            return isSingleTables;
        }

        /// <summary>
        /// Judge whether can copy the selected text to ToTextBlock
        /// </summary>
        /// <param name="element">UIElement</param>
        /// <returns>Whether can copy the selected text to ToTextBlock</returns>
        public static bool CanGetTextFromToTextBlock(UIElement element)
        {
            if (null == element)
            {
                return false;
            }

            // Only plain text blocks and tables can supply selected text.
            if(!(element.Body is TextBlockWithCarriage) && !(element.Body is SingleTable))
            {
                return false;
            }

            TextBlockWithCarriage textBlock = null;
            if (element.Body is SingleTable)
            {
                SingleTable singleTable = element.Body as SingleTable;
                List<TextBlockWithCarriage> textBlocks = singleTable.GetSelectedElements();
                // A table qualifies only when exactly one of its cells is selected; no selection
                // or several selected cells give false.
                if (null == textBlocks || 1 != textBlocks.Count)
                {
                    return false;
                }
                textBlock = textBlocks[0];
            }
            else
            {
                textBlock = element.Body as TextBlockWithCarriage;
            }

            // Gives true only when some text is actually selected; a null or empty selection gives
            // false.
            if (null != textBlock && false == string.IsNullOrEmpty(textBlock.GetSelectedText()))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Judge whether need create a default TextBlock
        /// </summary>
        /// <param name="element">The UIElement of CarriageReturnModeToolBase</param>
        /// <returns>Whether need create a default TextBlockWithCarriage</returns>
        public static bool IsNeedCreateDefaultTextBlock(UIElement element)
        {
            // With no element, a non-text element, or a table without exactly one selected cell, a
            // default text block is needed. A lone text block never needs one, whatever its text.
            if (null == element)
            {
                return true;
            }

            if(!(element.Body is TextBlockWithCarriage) && !(element.Body is SingleTable))
            {
                return true;
            }

            if (element.Body is SingleTable)
            {
                SingleTable singleTable = element.Body as SingleTable;
                List<TextBlockWithCarriage> textBlocks = singleTable.GetSelectedElements();
                if (null == textBlocks || 1 != textBlocks.Count)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// If the element is belong to TextBlock or SingleTable, return the TextBlock else return null.
        /// </summary>
        /// <param name="element">The element need to be judged</param>
        /// <returns>The TextBlock UIElement or null</returns>
        public static UIElement GetTextBlockUIElement(UIElement element)
        {
            if (null == element)
            {
                return null;
            }

            if (element.Body is TextBlockWithCarriage)
            {
                return element;
            }

            if (element.Body is SingleTable)
            {
                SingleTable singleTable = element.Body as SingleTable;
                List<UIElement> elements = singleTable.GetSelectedUIElements();
                // Returns the selected cell's own element rather than the table element, and only
                // when exactly one cell is selected.
                if (null == elements || 1 != elements.Count)
                {
                    return null;
                }

                return elements[0];
            }

            return null;
        }

        /// <summary>
        /// Set the offset relative to the upper-left corner of the UIElements compound bounding rectangle
        /// </summary>
        /// <param name="elements">UIElements</param>
        public static void SetNewOffsetLocation(List<UIElement> elements)
        {
            if (null == elements || 0 == elements.Count)
            {
                return;
            }

            // Starts from the first element's box, so an empty list returns early before this
            // line.
            RectangleF compoundRect = elements[0].BorderingRect();
            int i;
            for (i = 1; i < elements.Count; i++)
            {
                compoundRect = RectangleF.Union(compoundRect, elements[i].BorderingRect());
            }

            // Shifts the whole group so that the union's top-left corner becomes the origin.
            // Example: boxes at (10,20) and (40,5) give an origin of (10,5), and the elements move
            // to (0,15) and (30,0).
            PointF offset = compoundRect.Location;
            for (i = 0; i < elements.Count; i++)
            {
                elements[i].Location -= new SizeF(offset);
            }
        }

        /// <summary>
        /// Judge whether the UIElement is control
        /// </summary>
        /// <param name="element">UIElement</param>
        /// <returns>Whether the UIElement is control</returns>
        public static bool IsControl(UIElement element)
        {
            if (null == element)
            {
                return false;
            }

            if (element.Body is TextBlockWithCarriage)
            {
                // A text block counts as a control only when it is an edit block; static text does
                // not.
                if ((element.Body as TextBlockWithCarriage).IsEditBlock)
                {
                    return true;
                }
                return false;
            }

            if (element.Body is GraphicsCheckBox)
            {
                return true;
            }

            if (element.Body is GraphicsRadioButton)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Set allow highlight
        /// </summary>
        /// <param name="element">UIElement</param>
        /// <param name="allowHighlight">Whether allow highlight</param>
        public static void SetAllowHighlight(UIElement element, bool allowHighlight)
        {
            // Non-controls, including null and plain text, are left untouched.
            if (!IsControl(element))
            {
                return;
            }

            // These checks are independent ifs, not else-ifs; a body matches at most one of them,
            // so each element is set only once.
            if (element.Body is TextBlockWithCarriage)
            {
                TextBlockWithCarriage textBlock = element.Body as TextBlockWithCarriage;
                textBlock.AllowHighlight = allowHighlight;
            }

            if (element.Body is GraphicsCheckBox)
            {
                GraphicsCheckBox checkBox = element.Body as GraphicsCheckBox;
                checkBox.AllowHighlight = allowHighlight;
            }

            if (element.Body is GraphicsRadioButton)
            {
                GraphicsRadioButton radioButton = element.Body as GraphicsRadioButton;
                radioButton.AllowHighlight = allowHighlight;
            }
        }
    }
}
