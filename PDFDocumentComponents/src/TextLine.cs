/*
 * Models one display line of a word-wrapped text block as a list of TextSubLine pieces. Width,
 * height, length and text are not cached: each property getter recomputes them from Content
 * through the matching static helper, which callers can also use on a list before a TextLine
 * exists. ComputeWidthBeforePosition maps a character position within the line to the horizontal
 * offset of the pieces before it, plus the partial text the caller still has to measure.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
namespace PDFDocumentComponents
{
    /// <summary>
    /// TextBlock нужно отобразить в несколько строк. Результатом twordwrap должны стать линии.
    /// </summary>
    public class TextLine
    {
        public List<TextSubLine> Content;
        /// <summary>
        /// Stored exactly as passed to the constructor; nothing in this class reads it.
        /// </summary>
        public bool WithNewLineChars;
        #region Constructors
        public TextLine(List<TextSubLine> content, bool withNewLineChars)
        {
            Content = content;
            WithNewLineChars = withNewLineChars;
        }
        #endregion

        #region Properties
        public float TotalWidth 
        { 
            get
            {
                // Recomputed on every access, so edits to Content show up immediately; an empty
                // list gives 0.
                float TotWidth = ComputeTotalWidth(Content);
                return TotWidth;
            }
        }

        public float TotalHeight
        {
            get
            {
                float TotHeight = ComputeTotalHeight(Content);
                return TotHeight;
            }
        }

        /// <summary>
        /// возвращает длину всех TextSubLine в линии
        /// </summary>
        public int TotalLength
        {
            get
            {
                int len = ComputeTotalLength(Content);
                return len;
            }
        }

        /// <summary>
        /// возвращает текст всей линии
        /// </summary>
        public string TotalText
        {
            get
            {
                string txt = ComputeTotalText(Content);
                return txt;
            }
        }
        #endregion

        #region Methods
        public static float ComputeTotalWidth(List<TextSubLine> content)
        {
            float TotalWidth = 0f;
            for (int i = 0; i < content.Count; i++)
            {
                // Sub-lines sit side by side, so widths add up.
                TotalWidth += content[i].Width;
            }
            return TotalWidth;
        }

        public static float ComputeTotalHeight(List<TextSubLine> content)
        {
            float TotalHeight = 0f;
            for (int i = 0; i < content.Count; i++)
            {
                // Height is the tallest sub-line; starting from 0 means an empty list gives 0 and
                // no negative height can win.
                TotalHeight = Math.Max/*searching for max height*/(TotalHeight, content[i].Height);
            }
            return TotalHeight;
        }

        /// <summary>
        /// возвращает длину всех TextSubLine в линии
        /// </summary>
        public static int ComputeTotalLength(List<TextSubLine> content)
        {
            int totLength = 0;
            for (int i = 0; i < content.Count; i++)
            {
                // Counts characters of each sub-line's Content, so sub-lines with a null Content
                // would throw here.
                totLength += content[i].Content.Length;
            }
            return totLength;
        }

        /// <summary>
        /// возвращает текст всей линии
        /// </summary>
        public static string ComputeTotalText(List<TextSubLine> content)
        {
            StringBuilder totText = new StringBuilder();
            for (int i = 0; i < content.Count; i++)
            {
                totText.Append(content[i].Content);
            }
            return totText.ToString();
        }

        /// <summary>
        /// возвращает ширину всех subLine до позиции pos
        /// </summary>
        /// <param name="pos">позиция</param>
        public float ComputeWidthBeforePosition(int pos, out Font font, out string surplus)
        {
            float totWidth = 0f;
            font = null;
            surplus = null;
            int totLength = 0;
            for (int i = 0; i < Content.Count; i++)
            {
                // totLength holds the character count through the end of sub-line i.
                totLength += Content[i].Content.Length;
                if (totLength <= pos)
                {
                    totWidth += Content[i].Width;
                    // When pos falls exactly on a boundary, the whole sub-line is counted and no
                    // partial text is returned, so font and surplus stay null.
                    if (totLength == pos)
                        break;
                }
                else
                {
                    // Steps back to the start of the sub-line that contains pos. For sub-lines
                    // "abc" (width 30) and "defg" (width 40) with pos 5, the loop has added 30,
                    // itemPos becomes 2, surplus is "de" with the second sub-line's font, and 30
                    // is returned; the caller measures "de" to finish the offset.
                    totLength -= Content[i].Content.Length;
                    int itemPos = pos - totLength;
                    string szSurplus = Content[i].Content.Substring(0, itemPos);
                    font = Content[i].Font;
                    surplus = szSurplus;
                    return totWidth;
                }
            }
            // Reached when pos is at or past the end of the line; the full width is returned with
            // font and surplus still null.
            return totWidth;
        }
        #endregion

        #region Fields
        #endregion
    }
}
