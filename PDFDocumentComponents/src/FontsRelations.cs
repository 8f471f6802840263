/*
 * Keeps a list of distinct Font objects plus position relations (inherited m_relations) whose Key
 * values index into that list, so ranges of text each carry a font. Range queries first ask for
 * one exact font via getKey, then walk the relations found by findStartAndEndIndices and report a
 * property only when every run agrees. Setters call findStartAndEndIndices and splitElements,
 * build a new font per run, register it through addFont (which reuses an equal font's index),
 * rewrite each relation's key, then call removeOddElements. Fonts no longer referenced stay in the
 * list until cleanup runs. Both binary and XML persistence store the list in order, because
 * relation keys are positions in it.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;


namespace PDFDocumentComponents
{
    /// <summary>
    /// Font table and key rewriting for formatted text; the invariant is that every relation Key is
    /// a valid index into m_fonts.
    /// </summary>
    [Serializable]
    public class FontsRelations : MultiFormattedTextRelations, ISerializable, IXmlSerializable
    {
        #region ISerializable

        /// <summary>
        /// Indexed by relation keys, so reordering or removing entries without adjusting
        /// m_relations breaks every lookup.
        /// </summary>
        private List<Font> m_fonts = new List<Font>();

        public FontsRelations()
        {
        }

        /// <summary>
        /// The base constructor runs first and restores the relations; this then reads "fontsCount"
        /// and the entries "font_0" to "font_{count-1}" written by GetObjectData, appending in
        /// order so stored keys still match indices.
        /// </summary>
        protected FontsRelations(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            int count = info.GetInt32("fontsCount");
            for( int index = 0; index < count; ++index )
            {
                Font itemValue = (Font)info.GetValue(
                    "font_" + index.ToString(), typeof(Font));
                m_fonts.Add(itemValue);
            }
        }

        public override void GetObjectData(
            SerializationInfo info, StreamingContext context)
        {
            // Base data goes first; the key names written here must stay in step with the
            // deserialization constructor.
            base.GetObjectData(info, context);

            // The count is stored separately because SerializationInfo has no way to enumerate a
            // list; a count of 0 writes no font entries.
            info.AddValue("fontsCount", m_fonts.Count);
            for( int index = 0; index < m_fonts.Count; ++index )
            {
                info.AddValue("font_" + index.ToString(), m_fonts[index]);
            }
        }

        #endregion // ISerializable

        #region IXmlSerializable

        /// <summary>
        /// Writes the base content, then a FontsCount element, then a Fonts element with one Font
        /// child per list entry in key order. No element named after the class is written here, yet
        /// ReadXml expects one, so the caller must supply that wrapper.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);

            // ReadXml relies on this count to know how many Font children to read.
            writer.WriteElementString("FontsCount", m_fonts.Count.ToString());

            // With no fonts the writer closes this as an empty element, which ReadXml handles
            // separately.
            writer.WriteStartElement("Fonts");
            for( int index = 0; index < m_fonts.Count; ++index )
            {
                writer.WriteStartElement("Font");
                // The wrapping Font element keeps each entry's content separate for
                // ReadElementAsFont.
                XmlUtilities.WriteElement(writer, m_fonts[index]);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads exactly the layout WriteXml produces, in the same order, and throws
        /// ArgumentException naming the first element that is not where expected. Fonts are
        /// appended to m_fonts, so the instance should start with an empty list for keys to line
        /// up.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            // Consumes the wrapper element named after the class; the reader must be positioned on
            // it.
            reader.ReadStartElement(typeof(FontsRelations).Name);

            base.ReadXml(reader);

            if( !reader.IsStartElement("FontsCount") )
            {
                throw new ArgumentException("FontsCount");
            }
            // ReadElementContentAsInt also moves past the FontsCount element, leaving the reader
            // at Fonts.
            int fontsCount = reader.ReadElementContentAsInt();

            if( !reader.IsStartElement("Fonts") )
            {
                throw new ArgumentException("Fonts");
            }
            // For an empty Fonts element this consumes the whole element, so there is no end tag
            // to read later.
            reader.ReadStartElement();
            for( int index = 0; index < fontsCount; index++ )
            {
                if( !reader.IsStartElement("Font") )
                {
                    throw new ArgumentException("Font");
                }
                // Steps inside the Font wrapper so ReadElementAsFont sees the font content itself.
                reader.ReadStartElement();
                Font font = XmlUtilities.ReadElementAsFont(reader);
                // Pixel fonts are rescaled by DocumentBase.ResolutionFactor before normalizing;
                // for a factor f, a 10-pixel font becomes 10·f. Fonts in other units skip this and
                // go straight to GetFontInPixel.
                if (font.Unit == System.Drawing.GraphicsUnit.Pixel)
                {
                    float size = font.Size * DocumentBase.ResolutionFactor;
                    font = new Font(font.FontFamily, size, font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
                }
                // Every font read from XML passes through FontUtilities.GetFontInPixel before it
                // joins the table.
                font = FontUtilities.GetFontInPixel(font);
                m_fonts.Add(font);                
                // Closes the Font wrapper so the next iteration finds the next Font start tag.
                reader.ReadEndElement();
            }
            // Only a non-empty Fonts element has an end tag; with a count of 0, ReadStartElement
            // already consumed the empty element.
            if( fontsCount != 0 )
            {
                reader.ReadEndElement();
            }

            // Closes the wrapper opened at the start of the method.
            reader.ReadEndElement();
        }

        /// <summary>
        /// Copies both lists so adding, removing or replacing entries on the clone leaves this
        /// instance's lists alone. The Font objects themselves are shared references. Anything else
        /// the base class holds is not copied here.
        /// </summary>
        public FontsRelations Clone()
        {
        	FontsRelations clone = new FontsRelations();
        	clone.m_relations = new List<Relation>(this.m_relations);
        	clone.m_fonts = new List<Font>(this.m_fonts);
        	return clone;
        }

        #endregion

        #region properties
        /// <summary>
        /// The setter rejects null but does no other check; relation keys must still be valid
        /// indices into the new list.
        /// </summary>
        public List<Font> Fonts
        {
            get { return m_fonts; }
            set { 
            	if( value == null )
            	{
            		throw new ArgumentNullException("Fonts");
            	}
            	m_fonts = value;
            }
        }
		
        #endregion // properties

        #region internal methods

        /// <summary>
        /// Modifies font size for all fonts in collection by step
        /// </summary>
        internal void IncrementFontSizeByStep(float step)
        {
            // Each font is replaced, not altered, because Font is immutable; family, style, unit,
            // charset and vertical flag are kept and only Size changes, in the font's own unit.
            for (int i = 0; i < m_fonts.Count; i++)
            {
                Font font = m_fonts[i];
                font = new Font(font.FontFamily, font.Size + step,
                    font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
                m_fonts[i] = font;
            }
        }

        /// <summary>
        /// Modifies font size for all fonts in collection by step
        /// </summary>
        internal void DecrementFontSizeByStep(float step)
        {
        	// Same as the increment with the step subtracted. A result of zero or below makes the
        	// Font constructor throw, and earlier entries stay changed.
        	for( int i = 0; i < m_fonts.Count; ++i )
        	{
        		Font font = m_fonts[i];
        		font = new Font(font.FontFamily, font.Size - step,
        			font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont );
        		m_fonts[i] = font;
        	}
        }
		
        /// <summary>
        /// Scans the whole table, including fonts no relation references any more. Returns 0 when
        /// the table is empty; for sizes 12, 9 and 14 it returns 9.
        /// </summary>
        internal float GetMinFontSize()
        {
            if (m_fonts.Count == 0)
               return 0;
             float fontSize = m_fonts[0].Size;
             for (int i = 1; i < m_fonts.Count; i++)
             {
                if (m_fonts[i].Size < fontSize)
                   fontSize = m_fonts[i].Size;
             }
             return fontSize;

        }

        /// <summary>
        /// Same scan as GetMinFontSize but keeps the larger value; for sizes 12, 9 and 14 it
        /// returns 14, and 0 when empty.
        /// </summary>
        internal float GetMaxFontSize()
        {
            if (m_fonts.Count == 0)
               return 0;
             float fontSize = m_fonts[0].Size;
             for (int i = 1; i < m_fonts.Count; i++)
             {
                if (fontSize < m_fonts[i].Size)
                   fontSize = m_fonts[i].Size;
             }
             return fontSize;
        }

        /// <summary>
        /// addFont returns the existing index when an equal font is already stored, so repeated
        /// fonts share one key.
        /// </summary>
        internal void AddFontRelation(int startPos, int endPos, Font font)
        {
             int key = addFont(font);
             AddRelation(startPos, endPos, key);
        }

        /// <summary>
        /// A range of 0 to 0 is treated as nothing to remove. Otherwise cleanup runs after
        /// RemoveRelation to drop fonts that only the removed relations used.
        /// </summary>
        internal void RemovePositions(int startPos, int endPos)
        {
            if (startPos == 0 && endPos == 0)
                return;
            RemoveRelation(startPos, endPos);
            cleanup();
        }

        /// <summary>
        /// Removes only fonts no relation references; fonts still in use stay.
        /// </summary>
        internal void ClearFonts()
        {
            cleanup();
        }

        /// <summary>
        /// Returns null when getKey reports -1, meaning no single key covers the range. Callers in
        /// this class use that to fall back to a per-run scan.
        /// </summary>
        internal Font GetFontAtPositions(int startPos, int endPos)
        {
            if( startPos < 0 )
            {
                throw new ArgumentOutOfRangeException("startPos");
            }
            if( endPos < startPos )
            {
                throw new ArgumentOutOfRangeException("endPos");
            }

            int fontKey = getKey(startPos, endPos);

            if( -1 != fontKey )
            {
                return m_fonts[fontKey];
            }
            return null;
        }

        /// <summary>
        /// getDominatingKey receives the table size; a result of -1 yields null.
        /// </summary>
        internal Font GetDominatingFont()
        {
            int fontKey = getDominatingKey(m_fonts.Count);
            if (-1 != fontKey)
            {
                return m_fonts[fontKey];
            }
            return null;
        }

        /// <summary>
        /// Returns the family when one font covers the range. Otherwise it walks the overlapping
        /// relations and returns the first run's family only if every run's family has the same
        /// Name; with mixed families, or no overlapping relations, it returns null.
        /// </summary>
        internal FontFamily GetGeneralFontFamilyAtPositions(int startPos, int endPos)
        {
            if( startPos < 0 )
            {
                throw new ArgumentOutOfRangeException("startPos");
            }
            if( endPos < startPos )
            {
                throw new ArgumentOutOfRangeException("endPos");
            }

            Font font = GetFontAtPositions(startPos, endPos);
            if( font != null )
            {
                return font.FontFamily;
            }

            int startIndex, endIndex;
            findStartAndEndIndices(startPos, endPos, out startIndex, out endIndex);
            if( -1 == startIndex || -1 == endIndex ) { return null; }

            Relation relation = m_relations[startIndex];
            int key = relation.Key;
            font = m_fonts[key];
            FontFamily result = font.FontFamily;
            // Families are compared by Name, not by reference, since equal fonts may carry
            // distinct FontFamily instances.
            for( int index = startIndex + 1; index <= endIndex; index++ )
            {
                relation = m_relations[index];
                key = relation.Key;
                font = m_fonts[key];
                if( !result.Name.Equals(font.FontFamily.Name) )
                {
                    result = null;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// True only when every overlapping run is bold; runs of bold, bold and regular give false.
        /// No overlap also gives false.
        /// </summary>
        internal bool GetGeneralFontBoldAtPositions(int startPos, int endPos)
        {
            if( startPos < 0 )
            {
                throw new ArgumentOutOfRangeException("startPos");
            }
            if( endPos < startPos )
            {
                throw new ArgumentOutOfRangeException("endPos");
            }

            Font font = GetFontAtPositions(startPos, endPos);
            if( font != null )
            {
                return font.Bold;
            }

            int startIndex, endIndex;
            findStartAndEndIndices(startPos, endPos, out startIndex, out endIndex);
            if( -1 == startIndex || -1 == endIndex ) { return false; }

            Relation relation = m_relations[startIndex];
            int key = relation.Key;
            font = m_fonts[key];
            bool result = font.Bold;
            for( int index = startIndex + 1; index <= endIndex; index++ )
            {
                relation = m_relations[index];
                key = relation.Key;
                font = m_fonts[key];
                // Once one run differs the answer is settled, so the loop stops.
                if( result != font.Bold )
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Same pattern as the bold query: true only when all overlapping runs are italic.
        /// </summary>
        internal bool GetGeneralFontItalicAtPositions(int startPos, int endPos)
        {
            if( startPos < 0 )
            {
                throw new ArgumentOutOfRangeException("startPos");
            }
            if( endPos < startPos )
            {
                throw new ArgumentOutOfRangeException("endPos");
            }

            Font font = GetFontAtPositions(startPos, endPos);
            if( font != null )
            {
                return font.Italic;
            }

            int startIndex, endIndex;
            findStartAndEndIndices(startPos, endPos, out startIndex, out endIndex);
            if( -1 == startIndex || -1 == endIndex ) { return false; }

            Relation relation = m_relations[startIndex];
            int key = relation.Key;
            font = m_fonts[key];
            bool result = font.Italic;
            for( int index = startIndex + 1; index <= endIndex; index++ )
            {
                relation = m_relations[index];
                key = relation.Key;
                font = m_fonts[key];
                if( result != font.Italic )
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// True only when all overlapping runs are underlined; false for mixed runs or no overlap.
        /// </summary>
        internal bool GetGeneralFontUnderlineAtPositions(int startPos, int endPos)
        {
            if( startPos < 0 )
            {
                throw new ArgumentOutOfRangeException("startPos");
            }
            if( endPos < startPos )
            {
                throw new ArgumentOutOfRangeException("endPos");
            }

            Font font = GetFontAtPositions(startPos, endPos);
            if( font != null )
            {
                return font.Underline;
            }

            int startIndex, endIndex;
            findStartAndEndIndices(startPos, endPos, out startIndex, out endIndex);
            if( -1 == startIndex || -1 == endIndex ) { return false; }

            Relation relation = m_relations[startIndex];
            int key = relation.Key;
            font = m_fonts[key];
            bool result = font.Underline;
            for( int index = startIndex + 1; index <= endIndex; index++ )
            {
                relation = m_relations[index];
                key = relation.Key;
                font = m_fonts[key];
                if( result != font.Underline )
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// True only when all overlapping runs are struck out; false for mixed runs or no overlap.
        /// </summary>
        internal bool GetGeneralFontStrikeoutAtPositions(int startPos, int endPos)
        {
            if( startPos < 0 )
            {
                throw new ArgumentOutOfRangeException("startPos");
            }
            if( endPos < startPos )
            {
                throw new ArgumentOutOfRangeException("endPos");
            }

            Font font = GetFontAtPositions(startPos, endPos);
            if( font != null )
            {
                return font.Strikeout;
            }

            int startIndex, endIndex;
            findStartAndEndIndices(startPos, endPos, out startIndex, out endIndex);
            if( -1 == startIndex || -1 == endIndex ) { return false; }

            Relation relation = m_relations[startIndex];
            int key = relation.Key;
            font = m_fonts[key];
            bool result = font.Strikeout;
            for( int index = startIndex + 1; index <= endIndex; index++ )
            {
                relation = m_relations[index];
                key = relation.Key;
                font = m_fonts[key];
                if( result != font.Strikeout )
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the shared size in the fonts' units. For mixed sizes such as 12, 12 and 14, or
        /// when no relation overlaps, it returns 1f.
        /// </summary>
        internal float GetGeneralFontSizeAtPositions(int startPos, int endPos)
        {
            if (startPos < 0)
            {
                throw new ArgumentOutOfRangeException("startPos");
            }
            if (endPos < startPos)
            {
                throw new ArgumentOutOfRangeException("endPos");
            }

            Font font = GetFontAtPositions(startPos, endPos);
            if (font != null)
            {
                return font.Size;
            }

            int startIndex, endIndex;
            findStartAndEndIndices(startPos, endPos, out startIndex, out endIndex);
            if (-1 == startIndex || -1 == endIndex) { return 1f; }

            Relation relation = m_relations[startIndex];
            int key = relation.Key;
            font = m_fonts[key];
            float result = font.Size;
            for (int index = startIndex + 1; index <= endIndex; index++)
            {
                relation = m_relations[index];
                key = relation.Key;
                font = m_fonts[key];
                // Exact float comparison, so sizes must match exactly to count as equal.
                if (result != font.Size)
                {
                    result = 1f;
                    break;
                }
            }
            return result;
        }


        /// <summary>
        /// Like AddFontRelation, but the key goes through SetRelation.
        /// </summary>
        internal void SetFontRelation(int startPos, int endPos, Font font)
        {
            int key = addFont(font);
            SetRelation(startPos, endPos, key);
        }

        /// <summary>
        /// The order matters: indices are found first, splitElements may adjust them through ref,
        /// the update then covers exactly startIndex to endIndex, and removeOddElements runs last.
        /// An unmatched range changes nothing.
        /// </summary>
        internal void SetGeneralFontFamilyAtPositions(int startPos, int endPos, FontFamily fontFamily)
        {
            if( startPos < 0 )
            {
                throw new ArgumentOutOfRangeException("startPos");
            }
            if( endPos < startPos )
            {
                throw new ArgumentOutOfRangeException("endPos");
            }

            int startIndex, endIndex;
            findStartAndEndIndices(startPos, endPos, out startIndex, out endIndex);
            if( -1 == startIndex || -1 == endIndex ) { return; }

            // The adjusted indices from this call are the ones the update loop uses.
            splitElements(startPos, endPos, ref startIndex, ref endIndex);
            setGeneralFontFamilyToElements(startPos, endPos
                , startIndex, endIndex, fontFamily);
            removeOddElements();
        }

        /// <summary>
        /// Returns true when at least one run's style was changed; runs whose family cannot take
        /// the derived style are left alone. An unmatched range returns false.
        /// </summary>
        internal bool SetGeneralFontBoldAtPositions(int startPos, int endPos, bool bold)
        {
            if( startPos < 0 )
            {
                throw new ArgumentOutOfRangeException("startPos");
            }
            if( endPos < startPos )
            {
                throw new ArgumentOutOfRangeException("endPos");
            }

            int startIndex, endIndex;
            findStartAndEndIndices(startPos, endPos, out startIndex, out endIndex);
            if( -1 == startIndex || -1 == endIndex ) { return false; }

            splitElements(startPos, endPos, ref startIndex, ref endIndex);
            bool bNotProcessed = setGeneralFontBoldToElements(startPos, endPos
                , startIndex, endIndex, bold);
            removeOddElements();
            return bNotProcessed;
        }

        /// <summary>
        /// Same flow and return value as the bold setter, for italic.
        /// </summary>
        internal bool SetGeneralFontItalicAtPositions(int startPos, int endPos, bool italic)
        {
            if (startPos < 0)
            {
                throw new ArgumentOutOfRangeException("startPos");
            }
            if (endPos < startPos)
            {
                throw new ArgumentOutOfRangeException("endPos");
            }

            int startIndex, endIndex;
            findStartAndEndIndices(startPos, endPos, out startIndex, out endIndex);
            if (-1 == startIndex || -1 == endIndex) { return false; }

            splitElements(startPos, endPos, ref startIndex, ref endIndex);
            bool bNotProcessed = setGeneralFontItalicToElements(startPos, endPos
                , startIndex, endIndex, italic);
            removeOddElements();
            return bNotProcessed;
        }

        /// <summary>
        /// Unlike bold and italic, the underline path has no style availability check, so every run
        /// in the range is rewritten.
        /// </summary>
        internal void SetGeneralFontUnderlineAtPositions(int startPos, int endPos, bool underline)
        {
            if( startPos < 0 )
            {
                throw new ArgumentOutOfRangeException("startPos");
            }
            if( endPos < startPos )
            {
                throw new ArgumentOutOfRangeException("endPos");
            }

            int startIndex, endIndex;
            findStartAndEndIndices(startPos, endPos, out startIndex, out endIndex);
            if( -1 == startIndex || -1 == endIndex ) { return; }

            splitElements(startPos, endPos, ref startIndex, ref endIndex);
            setGeneralFontUnderlineToElements(startPos, endPos
                , startIndex, endIndex, underline);
            removeOddElements();
        }

        /// <summary>
        /// Strikeout works like underline: every run in the range is rewritten, with no
        /// availability check.
        /// </summary>
        internal void SetGeneralFontStrikeoutAtPositions(int startPos, int endPos, bool strikeout)
        {
            if( startPos < 0 )
            {
                throw new ArgumentOutOfRangeException("startPos");
            }
            if( endPos < startPos )
            {
                throw new ArgumentOutOfRangeException("endPos");
            }

            int startIndex, endIndex;
            findStartAndEndIndices(startPos, endPos, out startIndex, out endIndex);
            if( -1 == startIndex || -1 == endIndex ) { return; }

            splitElements(startPos, endPos, ref startIndex, ref endIndex);
            setGeneralFontStrikeoutToElements(startPos, endPos
                , startIndex, endIndex, strikeout);
            removeOddElements();
        }

        /// <summary>
        /// Sets one absolute size for every run in the range, keeping each run's other font
        /// attributes.
        /// </summary>
        internal void SetGeneralFontSizeAtPositions(int startPos, int endPos, float size)
        {
            if (startPos < 0)
            {
                throw new ArgumentOutOfRangeException("startPos");
            }
            if (endPos < startPos)
            {
                throw new ArgumentOutOfRangeException("endPos");
            }

            int startIndex, endIndex;
            findStartAndEndIndices(startPos, endPos, out startIndex, out endIndex);
            if (-1 == startIndex || -1 == endIndex) { return; }

            splitElements(startPos, endPos, ref startIndex, ref endIndex);
            setGeneralFontSizeToElements(startPos, endPos
                , startIndex, endIndex, size);
            removeOddElements();
        }

        #endregion // internal methods

        #region protected methods

        /// <summary>
        /// Only the fonts are swapped; each relation keeps its StartPos and EndPos. Old fonts stay
        /// in m_fonts even when no longer referenced.
        /// </summary>
        protected void setGeneralFontFamilyToElements(int startPos, int endPos
            , int startIndex, int endIndex, FontFamily fontFamily)
        {
            for( int index = startIndex; index <= endIndex; index++ )
            {
                Relation relation = m_relations[index];
                int key = relation.Key;
                Font font = m_fonts[key];
                FontStyle fontStyle = font.Style;
                // A style the new family cannot render is replaced by
                // FontUtilities.GetAppropriateFontStyle for that family and the old font.
                if ( !fontFamily.IsStyleAvailable(fontStyle) )
                {
                    fontStyle = FontUtilities.GetAppropriateFontStyle
                        (fontFamily, font);
                }
                font = new Font(fontFamily, font.Size, fontStyle
                    , font.Unit, font.GdiCharSet, font.GdiVerticalFont);

                // addFont deduplicates, so two runs that end up with equal fonts share one key.
                key = addFont(font);
                // A fresh Relation is written back into the list rather than edited in place.
                relation = new Relation(relation.StartPos, relation.EndPos, key);
                m_relations[index] = relation;
            }
        }

        /// <summary>
        /// Builds a style from FontUtilities.GetFontStyle and the Bold flag. If the family cannot
        /// render that style, the run is skipped. Otherwise Bold is added when requested, falling
        /// back to Bold|Italic when only that combination exists. Returns whether any run changed.
        /// </summary>
        protected bool setGeneralFontBoldToElements(int startPos, int endPos
            , int startIndex, int endIndex, bool bold)
        {
            bool bProcessed = false;
            for( int index = startIndex; index <= endIndex; index++ )
            {
                Relation relation = m_relations[index];
                int key = relation.Key;
                Font font = m_fonts[key];

                FontStyle fontStyle = FontUtilities.GetFontStyle(FontStyle.Bold, font);
                if (font.FontFamily.IsStyleAvailable(fontStyle))
                {
                    // When neither Bold nor Bold|Italic is available, the derived style is applied
                    // without Bold.
                    if (bold)
                    {
                        if (font.FontFamily.IsStyleAvailable(FontStyle.Bold))
                        {
                            fontStyle |= FontStyle.Bold;
                        }
                        else if (font.FontFamily.IsStyleAvailable(FontStyle.Bold | FontStyle.Italic))
                        {
                            fontStyle |= FontStyle.Bold | FontStyle.Italic;
                        }
                    }

                    // This Font constructor copies the font with only the style replaced.
                    font = new Font(font, fontStyle);
                    key = addFont(font);
                    relation = new Relation(relation.StartPos, relation.EndPos, key);
                    m_relations[index] = relation;
                    bProcessed = true;
                }
            }
            return bProcessed;
        }

        /// <summary>
        /// Mirrors the bold helper with Italic: runs whose derived style the family lacks are
        /// skipped, and Bold|Italic is the fallback when plain Italic is unavailable.
        /// </summary>
        protected bool setGeneralFontItalicToElements(int startPos, int endPos, 
            int startIndex, int endIndex, bool italic)
        {
            bool bProcessed = false;
            for (int index = startIndex; index <= endIndex; index++)
            {
                Relation relation = m_relations[index];
                int key = relation.Key;
                Font font = m_fonts[key];

                FontStyle fontStyle = FontUtilities.GetFontStyle
                    (FontStyle.Italic, font);
                if (font.FontFamily.IsStyleAvailable(fontStyle))
                {
                    if (italic)
                    {
                        if (font.FontFamily.IsStyleAvailable(FontStyle.Italic))
                        {
                            fontStyle |= FontStyle.Italic;
                        }
                        else if (font.FontFamily.IsStyleAvailable(FontStyle.Bold | FontStyle.Italic))
                        {
                            fontStyle |= FontStyle.Bold | FontStyle.Italic; 
                        }
                    }

                    font = new Font(font, fontStyle);
                    key = addFont(font);
                    relation = new Relation(relation.StartPos, relation.EndPos, key);
                    m_relations[index] = relation;
                    bProcessed = true;
                }
            }
            return bProcessed;
        }

        /// <summary>
        /// Starts from the style GetFontStyle derives for Underline and adds Underline when
        /// requested. Every run in the index range is rewritten.
        /// </summary>
        protected void setGeneralFontUnderlineToElements(int startPos, int endPos
            , int startIndex, int endIndex, bool underline)
        {
            for( int index = startIndex; index <= endIndex; index++ )
            {
                Relation relation = m_relations[index];
                int key = relation.Key;
                Font font = m_fonts[key];

                FontStyle fontStyle = FontUtilities.GetFontStyle
                    (FontStyle.Underline, font);
                if (underline)
                {
                    fontStyle |= FontStyle.Underline;
                }

                font = new Font(font, fontStyle);
                key = addFont(font);
                relation = new Relation(relation.StartPos, relation.EndPos, key);
                m_relations[index] = relation;
            }
        }

        /// <summary>
        /// Same as the underline helper, using Strikeout.
        /// </summary>
        protected void setGeneralFontStrikeoutToElements(int startPos, int endPos
            , int startIndex, int endIndex, bool strikeout)
        {
            for( int index = startIndex; index <= endIndex; index++ )
            {
                Relation relation = m_relations[index];
                int key = relation.Key;
                Font font = m_fonts[key];
                FontStyle fontStyle = FontUtilities.GetFontStyle
                    (FontStyle.Strikeout, font);
                if (strikeout)
                {
                    fontStyle |= FontStyle.Strikeout;
                }

                font = new Font(font, fontStyle);
                key = addFont(font);
                relation = new Relation(relation.StartPos, relation.EndPos, key);
                m_relations[index] = relation;
            }
        }

        /// <summary>
        /// Keeps each run's style, unit, charset and vertical flag and replaces only the size; a
        /// size of zero or below makes the Font constructor throw.
        /// </summary>
        protected void setGeneralFontSizeToElements(int startPos, int endPos
            , int startIndex, int endIndex, float size)
        {
            for( int index = startIndex; index <= endIndex; index++ )
            {
                Relation relation = m_relations[index];
                int key = relation.Key;
                Font font = m_fonts[key];
                font = new Font(font.FontFamily, size, font.Style
                    , font.Unit, font.GdiCharSet, font.GdiVerticalFont);
                key = addFont(font);
                relation = new Relation(relation.StartPos, relation.EndPos, key);
                m_relations[index] = relation;
            }
        }

        #endregion // protected methods

        #region private methods

        /// <summary>
        /// Contains and IndexOf use Font.Equals, which compares family, size, style, unit, charset
        /// and vertical flag. An equal font already stored returns its first index; otherwise the
        /// font is appended and gets index Count-1. Both calls are linear scans.
        /// </summary>
        private int addFont(Font font)
        {
            if( !m_fonts.Contains(font) )
            {
                m_fonts.Add(font);
            }
            int key = m_fonts.IndexOf(font);
            return key;
        }

        /// <summary>
        /// Removes every font no relation references and shifts higher keys down to match. Example:
        /// fonts [A, B, C] with keys {0, 2} — B is unreferenced, so key 2 becomes 1 and B is
        /// removed, leaving [A, C] with keys {0, 1}.
        /// </summary>
        private void cleanup()
        {
            for( int keyIndex = 0; keyIndex < m_fonts.Count; ++keyIndex )
            {
                bool bFound = false;
                for( int relIndex = 0; relIndex < m_relations.Count; ++relIndex )
                {
                    if( m_relations[relIndex].Key == keyIndex )
                    {
                        bFound = true;
                        break;
                    }
                }
                if( !bFound )
                {
                    // Keys must drop before the removal, otherwise they would point one slot past
                    // their font.
                    for( int relIndex = 0; relIndex < m_relations.Count; ++relIndex )
                    {
                        if( m_relations[relIndex].Key > keyIndex )
                        {
                            Relation rel = m_relations[relIndex];
                            rel.Key -= 1;
                            m_relations[relIndex] = rel;
                        }
                    }
                    m_fonts.RemoveAt(keyIndex);
                    // The next font has moved into this slot, so the same index is checked again.
                    --keyIndex;
                }
            }
        }

        #endregion // private methods

    } // class FontsRelations

} // PDFDocumentComponents
