/*
 * Records the colour of each character range of a text. Every distinct colour is stored once, and
 * the inherited relations refer to it by its index in Colors. When a range is set, its colour is
 * added only if no colour with the same ARGB value is present. Colours left unused are then
 * dropped, and higher keys shift down so they still point at the same colour. Both lists are saved
 * by binary serialization and as XML, with colour i written in position i.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace PDFDocumentComponents
{
    /// <summary>
    /// The colour counterpart of <see cref="FontsRelations"/>: a list of distinct colours, while
    /// the relations inherited from the base class map character ranges to indices in that list.
    /// </summary>
    [Serializable]
    public class ColorsRelations : MultiFormattedTextRelations, ISerializable, IXmlSerializable
    {
        #region ISerializable

        private List<Color> m_colors = new List<Color>();

        public ColorsRelations()
        {
        }

        protected ColorsRelations(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The count is read first so every color_N entry written by GetObjectData is read back
            // in order, which keeps each key aligned with its colour.
            int count = info.GetInt32("colorsCount");
            for (int index = 0; index < count; ++index)
            {
                m_colors.Add((Color)info.GetValue("color_" + index.ToString(), typeof(Color)));
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("colorsCount", m_colors.Count);
            for (int index = 0; index < m_colors.Count; ++index)
            {
                info.AddValue("color_" + index.ToString(), m_colors[index]);
            }
        }

        #endregion // ISerializable

        #region IXmlSerializable

        /// <summary>
        /// Writes the relations, then ColorsCount and Colors/Color (ARGB as a number). The caller
        /// writes the wrapping ColorsRelations element, which ReadXml consumes.
        /// </summary>
        public new void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);

            writer.WriteElementString("ColorsCount", m_colors.Count.ToString());

            writer.WriteStartElement("Colors");
            for (int index = 0; index < m_colors.Count; ++index)
            {
                // ToArgb keeps the alpha channel and turns a named colour into its plain value, so
                // a reload gives FromArgb colours that match the originals by ARGB.
                writer.WriteElementString("Color", m_colors[index].ToArgb().ToString());
            }
            writer.WriteEndElement();
        }

        public new void ReadXml(XmlReader reader)
        {
            // Unlike WriteXml, this consumes the wrapping element itself, so the caller must leave
            // the reader on its start tag.
            reader.ReadStartElement(typeof(ColorsRelations).Name);

            base.ReadXml(reader);

            if (!reader.IsStartElement("ColorsCount"))
            {
                throw new ArgumentException("ColorsCount");
            }
            int colorsCount = reader.ReadElementContentAsInt();

            if (!reader.IsStartElement("Colors"))
            {
                throw new ArgumentException("Colors");
            }
            reader.ReadStartElement();
            for (int index = 0; index < colorsCount; index++)
            {
                if (!reader.IsStartElement("Color"))
                {
                    throw new ArgumentException("Color");
                }
                // Colours are appended in the order read, so key i in the relations read above
                // maps to the i-th Color element.
                m_colors.Add(Color.FromArgb(reader.ReadElementContentAsInt()));
            }
            // An empty Colors element is self-closing and has no end tag of its own.
            if (colorsCount != 0)
            {
                reader.ReadEndElement();
            }

            reader.ReadEndElement();
        }

        /// <summary>
        /// New lists, same colours; relations are copied as values.
        /// </summary>
        public ColorsRelations Clone()
        {
            ColorsRelations clone = new ColorsRelations();
            clone.m_relations = new List<Relation>(this.m_relations);
            clone.m_colors = new List<Color>(this.m_colors);
            return clone;
        }

        #endregion

        #region properties
        public List<Color> Colors
        {
            get { return m_colors; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Colors");
                }
                // The list is taken as is, not copied, so later changes by the caller also change
                // these colours; it must stay aligned with the relation keys.
                m_colors = value;
            }
        }
        #endregion // properties

        #region internal methods

        internal void AddColorRelation(int startPos, int endPos, Color color)
        {
            int key = addColor(color);
            AddRelation(startPos, endPos, key);
        }

        internal void SetColorRelation(int startPos, int endPos, Color color)
        {
            int key = addColor(color);
            SetRelation(startPos, endPos, key);
            // After SetRelation replaces the colours of a range, some colours may have no relation
            // left; cleanup removes them so the list holds only colours in use.
            cleanup();
        }

        internal void RemovePositions(int startPos, int endPos)
        {
            // The range 0..0 returns at once, without touching relations or colours.
            if (startPos == 0 && endPos == 0)
                return;
            RemoveRelation(startPos, endPos);
            cleanup();
        }

        /// <summary>
        /// The colour of the whole range, or Color.Empty when the range is mixed.
        /// </summary>
        internal Color GetColorAtPositions(int startPos, int endPos)
        {
            if (startPos < 0)
            {
                throw new ArgumentOutOfRangeException("startPos");
            }
            if (endPos < startPos)
            {
                throw new ArgumentOutOfRangeException("endPos");
            }

            int colorKey = getKey(startPos, endPos);
            if (-1 != colorKey)
            {
                return m_colors[colorKey];
            }
            return Color.Empty;
        }

        #endregion // internal methods

        #region private methods

        private int addColor(Color color)
        {
            // Matching is by ARGB value, so Color.Red and Color.FromArgb with the same value share
            // one entry. For Colors [Red, Blue], adding Blue returns key 1, and adding Green
            // appends it and returns 2.
            int key = m_colors.FindIndex(delegate(Color c) { return c.ToArgb() == color.ToArgb(); });
            if (key == -1)
            {
                m_colors.Add(color);
                key = m_colors.Count - 1;
            }
            return key;
        }

        private void cleanup()
        {
            // Walks Colors and removes each colour that no relation refers to. Example: with
            // Colors [Red, Blue, Green] and keys 0 and 2, Blue at index 1 is unused, so key 2
            // becomes 1 and Blue is removed, giving [Red, Green] with keys 0 and 1.
            for (int keyIndex = 0; keyIndex < m_colors.Count; ++keyIndex)
            {
                bool bFound = false;
                for (int relIndex = 0; relIndex < m_relations.Count; ++relIndex)
                {
                    if (m_relations[relIndex].Key == keyIndex)
                    {
                        bFound = true;
                        break;
                    }
                }
                if (!bFound)
                {
                    for (int relIndex = 0; relIndex < m_relations.Count; ++relIndex)
                    {
                        if (m_relations[relIndex].Key > keyIndex)
                        {
                            Relation rel = m_relations[relIndex];
                            rel.Key -= 1;
                            m_relations[relIndex] = rel;
                        }
                    }
                    m_colors.RemoveAt(keyIndex);
                    // Steps back so the same index is checked again, since RemoveAt moved the next
                    // colour into it.
                    --keyIndex;
                }
            }
        }

        #endregion // private methods
    }
}
