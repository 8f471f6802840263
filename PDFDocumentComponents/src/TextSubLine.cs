using System;
using System.Drawing;

namespace PDFDocumentComponents
{
    /// <summary>
    /// A run of text in one font and one colour inside a wrapped <see cref="TextLine"/>, with its
    /// measured width and height in unscaled page pixels.
    /// </summary>
    public class TextSubLine
    {
        #region Constructors
        public TextSubLine(string content, Font font, Color color, float width, float height)
        {
            m_content = content;
            m_font = font;
            m_color = color;
            m_width = width;
            m_height = height;
        }
        #endregion

        #region Properties
        public string Content
        {
            get { return m_content; }
        }

        public Font Font
        {
            get { return m_font; }
        }

        public Color Color
        {
            get { return m_color; }
        }

        public float Width
        {
            get { return m_width; }
        }

        public float Height
        {
            get { return m_height; }
        }
        #endregion

        #region Fields
        private string m_content;
        private Font m_font;
        private Color m_color;
        private float m_width;
        private float m_height;
        #endregion
    }
}
