using System;

namespace PDFDocumentComponents
{
    /// <summary>
    /// One span of a <see cref="MultiFormattedTextRelations"/>: the characters [StartPos, EndPos)
    /// use the palette entry Key. A value type, so lists of relations copy by value; the public
    /// read/write properties and the default constructor keep it XmlSerializer-friendly.
    /// </summary>
    [Serializable]
    public struct Relation
    {
        /// <summary>
        /// Creates a span [startPos, endPos) with the given key.
        /// </summary>
        public Relation(int startPos, int endPos, int key)
            : this()
        {
            StartPos = startPos;
            EndPos = endPos;
            Key = key;
        }

        /// <summary>
        /// First character of the span.
        /// </summary>
        public int StartPos { get; set; }

        /// <summary>
        /// Position after the last character of the span.
        /// </summary>
        public int EndPos { get; set; }

        /// <summary>
        /// Index into the palette of the owning relations object.
        /// </summary>
        public int Key { get; set; }
    }
}
