/*
 * A text element that keeps one string with font and colour spans, a caret and an anchor, and lays
 * the text out as wrapped lines inside a page-space box that it draws turned by quarter turns.
 * Almost every change to text, format, flags or size ends in splitText. That method rebuilds the
 * per-character font and colour caches from the spans, rebuilds m_lines with the parallel
 * m_lineStarts, and may grow the box and raise SizeChanged. Hit testing, caret moves, selection
 * drawing, GetTextRuns and Draw all read those lists, so they reflect the last layout. Drawing
 * needs Graphics to be set first. The same state is stored both by binary serialization and by the
 * XML methods, which must read elements in exactly the order they are written.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace PDFDocumentComponents
{
    /// <summary>
    /// A text element: a label or a form field (edit box) with multi-format text (a font and a
    /// colour per run, kept by FontsRelations and ColorsRelations), a caret ("carriage") and a
    /// selection, wrapped into lines inside its box. The box (Size) is in page space: for 90 and
    /// 270 degrees its width is the height of the text lines. Line breaks are kept as '\n'.
    /// </summary>
    [Serializable]
    public class TextBlockWithCarriage : TextBlockBase, ISerializable, IGraphicsUIElement, IXmlSerializable
    {
        #region Constants
        /// <summary>
        /// Space between the box and the text, in page pixels.
        /// </summary>
        private const float c_margin = 2f;
        #endregion

        #region Fields
        /// <summary>
        /// The text, with '\n' as its only line break: every path that takes outside text passes it
        /// through normalizeText.
        /// </summary>
        private string m_text = string.Empty;
        /// <summary>
        /// Position ranges mapped to fonts; the setters reject null, and the layout copies the
        /// spans into m_charFonts so that lookups are per character.
        /// </summary>
        private FontsRelations m_fontsRelations;
        /// <summary>
        /// Position ranges mapped to colours; they are copied into m_charColors in the same pass as
        /// the fonts.
        /// </summary>
        private ColorsRelations m_colorsRelations;
        /// <summary>
        /// The box in page space. For vertical angles the text lines run along its Height, which is
        /// why layoutWidth and layoutHeight swap the two values.
        /// </summary>
        private SizeF m_size;
        private bool m_isEditBlock;
        private bool m_multiline;
        private bool m_wordwrap;
        private bool m_rightToLeft;
        private bool m_requiredForFilling;
        private bool m_showBorder;
        private bool m_stepped;
        private bool m_isTableCell;
        /// <summary>
        /// Any negative value means no limit, because MaxLength and AddTextInCurrentPosition only
        /// act when it is 0 or more.
        /// </summary>
        private int m_maxLength = -1;
        private float m_charStep;
        private float m_lineSpacing;
        private HorizontalAlignment m_align = HorizontalAlignment.Left;
        private int m_angle;
        private Format m_format = Format.Empty;
        /// <summary>
        /// Its Size is set to m_size wherever the box changes through setSize, splitText growth or
        /// an Angle swap; SetSizeForPurposeDrawContour changes m_size alone.
        /// </summary>
        private GraphicsRectangle m_borderedRect;

        /// <summary>
        /// The surface Draw paints on; Draw returns at once while it is null.
        /// </summary>
        private Graphics m_graphics;
        /// <summary>
        /// The laid-out lines, rebuilt by each splitText. The final addLine of splitText runs on
        /// every pass, so after a layout there is at least one line, even for an empty text.
        /// </summary>
        private List<TextLine> m_lines = new List<TextLine>();
        /// <summary>
        /// The text index where each line of m_lines begins, kept parallel to it. A '\n' belongs to
        /// no line: the line after it starts one index past it.
        /// </summary>
        private List<int> m_lineStarts = new List<int>();
        /// <summary>
        /// The font of each character, filled by fillCharFormats. A length that differs from
        /// m_text.Length marks the cache as stale, and fontAt and rangeWidth check for that.
        /// </summary>
        private Font[] m_charFonts = new Font[0];
        private Color[] m_charColors = new Color[0];
        /// <summary>
        /// Caret and anchor bound the selection in either order; when they are equal nothing is
        /// selected and the caret is drawn instead.
        /// </summary>
        private int m_caretPos;
        private int m_anchorPos;
        /// <summary>
        /// The caret and the selection are drawn only while this is set, through SetActiveState.
        /// </summary>
        private bool m_isActive;
        private bool m_allowHighlight = true;
        #endregion

        #region Events
        /// <summary>
        /// Raised only when the angle really changes, after the box swap and the relayout.
        /// </summary>
        public event EventHandler AngleChanged;
        public event EventHandler FormatChanged;
        /// <summary>
        /// setSize raises it exactly once: splitText raises it when the box grows, and setSize
        /// raises it otherwise.
        /// </summary>
        public event EventHandler SizeChanged;
        #endregion

        #region Constructors
        /// <summary>
        /// A single-line label named editBox_1 in the default font, black.
        /// </summary>
        public TextBlockWithCarriage()
            : base()
        {
            // init must run before Name is set; it creates the default spans and the border
            // rectangle that the layout reads.
            init();
            Name = "editBox_1";
        }

        public TextBlockWithCarriage(bool isEditBlock, bool multiline, bool wordwrap, float angle, string name,
            bool rightToLeft, float lineSpacing, bool stepped, float charStep, bool requiredForFilling, Formula formula)
            : base()
        {
            init();
            m_isEditBlock = isEditBlock;
            m_multiline = multiline;
            m_wordwrap = wordwrap;
            // The angle is truncated to whole degrees, and quarterTurns later reduces it to
            // quarter turns, so 45.7 becomes 45 and is drawn unturned.
            m_angle = (int)angle;
            m_rightToLeft = rightToLeft;
            m_lineSpacing = lineSpacing;
            m_stepped = stepped;
            m_charStep = charStep;
            m_requiredForFilling = requiredForFilling;
            m_format = new Format(formula);
            Name = name;
            // The size is computed again because GetDefaultSize swaps width and height for
            // vertical angles, and init ran while m_angle was still 0.
            m_size = GetDefaultSize();
            m_borderedRect.Size = m_size;
            // Lays the text out in the new box without growing it; the default box is used as it
            // is.
            splitText(false);
        }

        protected TextBlockWithCarriage(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The keys must match those written by GetObjectData. The layout, caches, caret,
            // Graphics and active state are not stored, so they are rebuilt or reset below.
            m_text = info.GetString("m_text");
            m_fontsRelations = (FontsRelations)info.GetValue("m_fontsRelations", typeof(FontsRelations));
            m_colorsRelations = (ColorsRelations)info.GetValue("m_colorsRelations", typeof(ColorsRelations));
            m_size = (SizeF)info.GetValue("m_size", typeof(SizeF));
            m_isEditBlock = info.GetBoolean("m_isEditBlock");
            m_multiline = info.GetBoolean("m_multiline");
            m_wordwrap = info.GetBoolean("m_wordwrap");
            m_rightToLeft = info.GetBoolean("m_rightToLeft");
            m_requiredForFilling = info.GetBoolean("m_requiredForFilling");
            m_showBorder = info.GetBoolean("m_showBorder");
            m_stepped = info.GetBoolean("m_stepped");
            m_isTableCell = info.GetBoolean("m_isTableCell");
            m_maxLength = info.GetInt32("m_maxLength");
            m_charStep = info.GetSingle("m_charStep");
            m_lineSpacing = info.GetSingle("m_lineSpacing");
            m_align = (HorizontalAlignment)info.GetInt32("m_align");
            m_angle = info.GetInt32("m_angle");
            m_format = (Format)info.GetValue("m_format", typeof(Format));
            m_borderedRect = (GraphicsRectangle)info.GetValue("m_borderedRect", typeof(GraphicsRectangle));
            // No caret is stored, so a restored block starts with the caret at the end and no
            // selection.
            m_caretPos = m_anchorPos = m_text.Length;
            // m_lines and the caches are not serialized, so they have to be rebuilt before any hit
            // test or drawing; the stored box is kept as it is.
            splitText(false);
        }

        private void init()
        {
            m_fontsRelations = new FontsRelations();
            // An empty span at 0 gives the empty text a font and colour. removeText puts the same
            // kind of span back whenever the last character is removed.
            m_fontsRelations.AddFontRelation(0, 0, FontUtilities.GetFontInPixel(new Font("Arial", 12f)));
            m_colorsRelations = new ColorsRelations();
            m_colorsRelations.AddColorRelation(0, 0, Color.Black);
            m_borderedRect = new GraphicsRectangle();
            m_borderedRect.IsFill = false;
            m_size = GetDefaultSize();
            m_borderedRect.Size = m_size;
            splitText(false);
        }
        #endregion

        #region ISerializable
        /// <summary>
        /// Stores the persistent state only. The layout lists and caches are derived, and both
        /// deserialization paths rebuild them with splitText.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_text", m_text);
            info.AddValue("m_fontsRelations", m_fontsRelations);
            info.AddValue("m_colorsRelations", m_colorsRelations);
            info.AddValue("m_size", m_size);
            info.AddValue("m_isEditBlock", m_isEditBlock);
            info.AddValue("m_multiline", m_multiline);
            info.AddValue("m_wordwrap", m_wordwrap);
            info.AddValue("m_rightToLeft", m_rightToLeft);
            info.AddValue("m_requiredForFilling", m_requiredForFilling);
            info.AddValue("m_showBorder", m_showBorder);
            info.AddValue("m_stepped", m_stepped);
            info.AddValue("m_isTableCell", m_isTableCell);
            info.AddValue("m_maxLength", m_maxLength);
            info.AddValue("m_charStep", m_charStep);
            info.AddValue("m_lineSpacing", m_lineSpacing);
            info.AddValue("m_align", (int)m_align);
            info.AddValue("m_angle", m_angle);
            info.AddValue("m_format", m_format);
            info.AddValue("m_borderedRect", m_borderedRect);
        }
        #endregion

        #region IXmlSerializable
        /// <summary>
        /// Writes, after the UIElementBase part: Size, Text, the field flags and values, Format,
        /// the bordered rectangle, then FontsRelations and ColorsRelations each in its own
        /// wrapper element.
        /// </summary>
        public new void WriteXml(XmlWriter writer)
        {
            // The base part comes first. ReadXml reads every element in this exact order with no
            // lookahead, so a new element must be added at the same place in both methods.
            base.WriteXml(writer);

            // The size is written unscaled; ReadXml multiplies it by
            // DocumentBase.ResolutionFactor, as it does CharStep, LineSpacing and LineWidth.
            XmlUtilities.WriteElement(writer, m_size);
            // xml:space keeps a text of spaces only.
            writer.WriteStartElement("Text");
            writer.WriteAttributeString("xml", "space", null, "preserve");
            writer.WriteString(m_text);
            writer.WriteEndElement();
            writer.WriteElementString("IsEditBlock", m_isEditBlock ? "1" : "0");
            writer.WriteElementString("Multiline", m_multiline ? "1" : "0");
            writer.WriteElementString("Wordwrap", m_wordwrap ? "1" : "0");
            writer.WriteElementString("RightToLeft", m_rightToLeft ? "1" : "0");
            writer.WriteElementString("RequiredForFilling", m_requiredForFilling ? "1" : "0");
            writer.WriteElementString("ShowBorder", m_showBorder ? "1" : "0");
            writer.WriteElementString("Stepped", m_stepped ? "1" : "0");
            writer.WriteElementString("IsTableCell", m_isTableCell ? "1" : "0");
            // Numbers use the invariant culture and XmlConvert, so the file reads back the same
            // whatever the locale of the machine that writes it.
            writer.WriteElementString("MaxLength", m_maxLength.ToString(CultureInfo.InvariantCulture));
            writer.WriteElementString("CharStep", XmlConvert.ToString(m_charStep));
            writer.WriteElementString("LineSpacing", XmlConvert.ToString(m_lineSpacing));
            writer.WriteElementString("Align", ((int)m_align).ToString(CultureInfo.InvariantCulture));
            writer.WriteElementString("Angle", m_angle.ToString(CultureInfo.InvariantCulture));

            // Null strings in the format are written as empty elements, so a null template, symbol
            // or formula comes back as an empty string.
            writer.WriteStartElement("Format");
            writer.WriteElementString("Category", ((int)m_format.Category).ToString(CultureInfo.InvariantCulture));
            writer.WriteElementString("DecimalPlaces", m_format.DecimalPlaces.ToString(CultureInfo.InvariantCulture));
            writer.WriteElementString("FormatTemplate", m_format.FormatTemplate ?? string.Empty);
            writer.WriteElementString("Symbol", m_format.Symbol ?? string.Empty);
            writer.WriteElementString("Pre", m_format.Pre ? "1" : "0");
            writer.WriteElementString("ContainsFormula", m_format.ContainsFormula ? "1" : "0");
            writer.WriteElementString("FormulaValue", m_format.FormulaValue ?? string.Empty);
            writer.WriteEndElement();

            writer.WriteStartElement("BorderedRect");
            writer.WriteElementString("IsFill", m_borderedRect.IsFill ? "1" : "0");
            XmlUtilities.WriteElement(writer, "FillColor", m_borderedRect.FillColor);
            writer.WriteElementString("IsStroke", m_borderedRect.IsStroke ? "1" : "0");
            XmlUtilities.WriteElement(writer, "StrokeColor", m_borderedRect.StrokeColor);
            writer.WriteElementString("LineWidth", XmlConvert.ToString(m_borderedRect.LineWidth));
            writer.WriteElementString("DashStyle", ((int)m_borderedRect.DashStyle).ToString(CultureInfo.InvariantCulture));
            writer.WriteEndElement();

            // The wrapper element is named after the type, "FontsRelations"; the relations object
            // writes its own content inside it.
            writer.WriteStartElement(typeof(FontsRelations).Name);
            m_fontsRelations.WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement(typeof(ColorsRelations).Name);
            m_colorsRelations.WriteXml(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads the element written by UIElement around WriteXml's content. Sizes, steps and
        /// spacings are multiplied by DocumentBase.ResolutionFactor.
        /// </summary>
        public new void ReadXml(XmlReader reader)
        {
            // The block's own start element is read here and is closed by the ReadEndElement at
            // the end, so the reader is left just after this element.
            reader.ReadStartElement(typeof(TextBlockWithCarriage).Name);
            base.ReadXml(reader);

            // Lengths are scaled by this factor, but MaxLength, Align, Angle, colours and dash
            // style are not. With a factor of 2, a stored CharStep of 12 becomes 24.
            float factor = DocumentBase.ResolutionFactor;
            SizeF size = XmlUtilities.ReadElementAsSize(reader);
            m_size = new SizeF(size.Width * factor, size.Height * factor);
            // The Text element must follow the size directly; any other element causes an
            // ArgumentException instead of a misread.
            if (!reader.IsStartElement("Text"))
            {
                throw new ArgumentException("Text");
            }
            // Line breaks are made uniform as '\n', because the layout and caret code split only
            // on that character.
            m_text = normalizeText(reader.ReadElementContentAsString());
            m_isEditBlock = XmlUtilities.ReadElementAsFlag(reader, "IsEditBlock");
            m_multiline = XmlUtilities.ReadElementAsFlag(reader, "Multiline");
            m_wordwrap = XmlUtilities.ReadElementAsFlag(reader, "Wordwrap");
            m_rightToLeft = XmlUtilities.ReadElementAsFlag(reader, "RightToLeft");
            m_requiredForFilling = XmlUtilities.ReadElementAsFlag(reader, "RequiredForFilling");
            m_showBorder = XmlUtilities.ReadElementAsFlag(reader, "ShowBorder");
            m_stepped = XmlUtilities.ReadElementAsFlag(reader, "Stepped");
            m_isTableCell = XmlUtilities.ReadElementAsFlag(reader, "IsTableCell");
            // Each ReadElementContentAs call checks the element name and an empty namespace, so an
            // element that is missing or out of order throws.
            m_maxLength = reader.ReadElementContentAsInt("MaxLength", string.Empty);
            m_charStep = reader.ReadElementContentAsFloat("CharStep", string.Empty) * factor;
            m_lineSpacing = reader.ReadElementContentAsFloat("LineSpacing", string.Empty) * factor;
            m_align = (HorizontalAlignment)reader.ReadElementContentAsInt("Align", string.Empty);
            m_angle = reader.ReadElementContentAsInt("Angle", string.Empty);

            reader.ReadStartElement("Format");
            // Fields that are not read here keep their Format.Empty values.
            Format format = Format.Empty;
            format.Category = (Category)reader.ReadElementContentAsInt("Category", string.Empty);
            format.DecimalPlaces = reader.ReadElementContentAsInt("DecimalPlaces", string.Empty);
            format.FormatTemplate = reader.ReadElementContentAsString("FormatTemplate", string.Empty);
            format.Symbol = reader.ReadElementContentAsString("Symbol", string.Empty);
            format.Pre = XmlUtilities.ReadElementAsFlag(reader, "Pre");
            format.ContainsFormula = XmlUtilities.ReadElementAsFlag(reader, "ContainsFormula");
            format.FormulaValue = reader.ReadElementContentAsString("FormulaValue", string.Empty);
            m_format = format;
            // Closes Format; BorderedRect must follow it directly.
            reader.ReadEndElement();

            reader.ReadStartElement("BorderedRect");
            m_borderedRect.IsFill = XmlUtilities.ReadElementAsFlag(reader, "IsFill");
            m_borderedRect.FillColor = XmlUtilities.ReadElementAsColor(reader, "FillColor");
            m_borderedRect.IsStroke = XmlUtilities.ReadElementAsFlag(reader, "IsStroke");
            m_borderedRect.StrokeColor = XmlUtilities.ReadElementAsColor(reader, "StrokeColor");
            m_borderedRect.LineWidth = reader.ReadElementContentAsFloat("LineWidth", string.Empty) * factor;
            m_borderedRect.DashStyle = (DashStyle)reader.ReadElementContentAsInt("DashStyle", string.Empty);
            reader.ReadEndElement();

            // Fresh span objects are filled from the reader, so nothing of the earlier spans
            // carries over.
            m_fontsRelations = new FontsRelations();
            m_fontsRelations.ReadXml(reader);
            m_colorsRelations = new ColorsRelations();
            m_colorsRelations.ReadXml(reader);

            reader.ReadEndElement();

            // m_size was set directly above without setSize, so the border rectangle is synced
            // here.
            m_borderedRect.Size = m_size;
            m_caretPos = m_anchorPos = m_text.Length;
            // The layout is rebuilt without growing, so a box stored smaller than its text stays
            // that size.
            splitText(false);
        }
        #endregion

        #region Properties
        public Graphics Graphics
        {
            get { return m_graphics; }
            set { m_graphics = value; }
        }

        /// <summary>
        /// The page-space box. Setting it keeps at least the minimum size and grows the box to
        /// the text (see UpdateTextSplitting).
        /// </summary>
        public override SizeF Size
        {
            get
            {
                return m_size;
            }
            set
            {
                // Each side is raised to its minimum for the current angle before it is set. For
                // horizontal text whose line height is 18.4, the height becomes at least ceil(18.4
                // + 4) = 23; setSize may then grow the box further to fit the text.
                SizeF size = new SizeF(Math.Max(value.Width, GetMinSizeParameterForWidth()),
                    Math.Max(value.Height, GetMinSizeParameterForHeight()));
                setSize(size, true);
            }
        }

        /// <summary>
        /// An edit box (form field) rather than a static label.
        /// </summary>
        public bool IsEditBlock
        {
            get { return m_isEditBlock; }
            set { m_isEditBlock = value; }
        }

        /// <summary>
        /// Whether line breaks may be typed; without it new lines become spaces.
        /// </summary>
        public bool Multiline
        {
            get { return m_multiline; }
            set
            {
                // Text already in the box keeps its line breaks; only AddTextInCurrentPosition
                // turns breaks into spaces.
                m_multiline = value;
                splitText(true);
            }
        }

        /// <summary>
        /// Whether lines wrap at the box width; without it the box widens to the longest line.
        /// </summary>
        public bool Wordwrap
        {
            get { return m_wordwrap; }
            set
            {
                // Growing layout: turning wrapping off widens the box to the longest line, while
                // turning it on can add lines and so heighten it.
                m_wordwrap = value;
                splitText(true);
            }
        }

        public bool RightToLeft
        {
            get { return m_rightToLeft; }
            set
            {
                m_rightToLeft = value;
                splitText(true);
            }
        }

        public bool RequiredForFilling
        {
            get { return m_requiredForFilling; }
            set { m_requiredForFilling = value; }
        }

        /// <summary>
        /// Whether the outline of the bordered rectangle (BorderedRect) is drawn and printed.
        /// </summary>
        public bool ShowBorder
        {
            get { return m_showBorder; }
            set { m_showBorder = value; }
        }

        /// <summary>
        /// The most characters the text may hold; -1 for no limit. A longer text is cut.
        /// </summary>
        public int MaxLength
        {
            get
            {
                return m_maxLength;
            }
            set
            {
                m_maxLength = value;
                // The cut is taken from the end of the text, and removeText pulls the caret and
                // anchor back into range. A negative limit removes nothing.
                if (m_maxLength >= 0 && m_text.Length > m_maxLength)
                {
                    removeText(m_maxLength, m_text.Length - m_maxLength);
                    splitText(true);
                }
            }
        }

        /// <summary>
        /// Comb field: every character takes a cell of CharStep pixels.
        /// </summary>
        public bool Stepped
        {
            get { return m_stepped; }
            set
            {
                // Comb mode changes every width (character count times CharStep), so the text is
                // laid out again and may grow.
                m_stepped = value;
                splitText(true);
            }
        }

        public float CharStep
        {
            get { return m_charStep; }
            set
            {
                m_charStep = value;
                splitText(true);
            }
        }

        /// <summary>
        /// Extra pixels between lines.
        /// </summary>
        public float LineSpacing
        {
            get { return m_lineSpacing; }
            set
            {
                // The spacing is added once between each pair of lines, so it changes the content
                // height that splitText grows to.
                m_lineSpacing = value;
                splitText(true);
            }
        }

        public HorizontalAlignment Align
        {
            get { return m_align; }
            set { m_align = value; }
        }

        /// <summary>
        /// The direction of the text in degrees (0, 90 top-down, 270 bottom-up). The box turns
        /// with the text: a change between horizontal and vertical swaps its width and height
        /// (the orientation command of a table cell swaps them back).
        /// </summary>
        public int Angle
        {
            get
            {
                return m_angle;
            }
            set
            {
                // Setting the same angle does nothing and raises no event.
                if (m_angle == value)
                {
                    return;
                }
                bool wasVertical = isVertical();
                m_angle = value;
                // The box swaps only when orientation flips: 0 to 90 turns a 100x23 box into
                // 23x100, while 90 to 270 keeps it, because both are vertical.
                if (isVertical() != wasVertical)
                {
                    m_size = new SizeF(m_size.Height, m_size.Width);
                    m_borderedRect.Size = m_size;
                }
                // No growth here: after the swap the box still has the same length along the
                // lines, so only the line positions are recomputed.
                splitText(false);
                if (AngleChanged != null)
                {
                    AngleChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The number format and the formula of the field.
        /// </summary>
        public Format Format
        {
            get
            {
                return m_format;
            }
            set
            {
                // Neither the text nor the layout changes here; a formula field is refreshed only
                // by UpdateFormulaValue.
                m_format = value;
                if (FormatChanged != null)
                {
                    FormatChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Whether the block is a cell of a SingleTable.
        /// </summary>
        public bool IsTableCell
        {
            get { return m_isTableCell; }
            set { m_isTableCell = value; }
        }

        /// <summary>
        /// Whether some text is selected.
        /// </summary>
        public bool IsSelect
        {
            get { return m_caretPos != m_anchorPos; }
        }

        /// <summary>
        /// Whether the field is tinted on screen when the document highlights its fields; off
        /// while the field is selected.
        /// </summary>
        public bool AllowHighlight
        {
            // Only a setter exists. drawBox reads the flag before it tints an edit field.
            set { m_allowHighlight = value; }
        }

        public string Text
        {
            get { return m_text; }
        }

        /// <summary>
        /// The caret position (0 to Text.Length); setting it drops the selection.
        /// </summary>
        public int CaretPosition
        {
            get
            {
                return m_caretPos;
            }
            set
            {
                // Passing false collapses the selection; the value is clamped to 0 through
                // Text.Length.
                SetCaretPosition(value, false);
            }
        }

        public FontsRelations FontsRelations
        {
            get
            {
                return m_fontsRelations;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("FontsRelations");
                }
                m_fontsRelations = value;
                // Fonts change widths and heights, so the layout runs with growth.
                splitText(true);
            }
        }

        public ColorsRelations ColorsRelations
        {
            get
            {
                return m_colorsRelations;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("ColorsRelations");
                }
                m_colorsRelations = value;
                // Colours do not change any size, so the layout runs without growth.
                splitText(false);
            }
        }

        /// <summary>
        /// The rectangle drawn under the text: its fill, and its stroke when ShowBorder is on.
        /// The shape commands change it through a UIElement wrapped around it.
        /// </summary>
        public UIElementBase BorderedRect
        {
            // The same rectangle object that drawBox uses is returned, so changes made through it
            // show on the next draw.
            get { return m_borderedRect; }
        }
        #endregion

        #region Size
        public override SizeF GetDefaultSize()
        {
            // Based on the default font rather than the current text. With a line height of 18,
            // the box is 5*18+4 = 94 wide and 18+4 = 22 high, and swapped to 22x94 for vertical
            // text.
            float lineHeight = ComputeStringHeight(defaultFont());
            SizeF size = new SizeF(lineHeight * 5 + 2 * c_margin, lineHeight + 2 * c_margin);
            return isVertical() ? new SizeF(size.Height, size.Width) : size;
        }

        public override void SetSizeForPurposeDrawContour(SizeF size)
        {
            // Only m_size changes: there is no minimum, no relayout, no border sync and no event,
            // so m_lines may no longer match the box until the next layout.
            m_size = size;
        }

        public override float GetUnScaledLineWidthForElement()
        {
            // The stroke adds width only when it is drawn, that is when ShowBorder is on and the
            // rectangle strokes.
            return m_showBorder && m_borderedRect.IsStroke ? m_borderedRect.LineWidth : 0;
        }

        public override bool Contains(PointF pt)
        {
            // The point is in block coordinates with the origin at the box's top-left in page
            // space; the angle is not applied.
            return new RectangleF(PointF.Empty, m_size).Contains(pt);
        }

        /// <summary>
        /// Sets the box exactly, without the minimum and without growing to the text.
        /// </summary>
        public void SetAnySize(SizeF size)
        {
            // Because splitText(false) never reports growth, setSize always raises SizeChanged
            // here, even when the text overflows the box.
            setSize(size, false);
        }

        /// <summary>
        /// Sets the box without the minimum size; the box still grows to the text.
        /// </summary>
        public void SetSizeWithoutChecking(SizeF size)
        {
            setSize(size, true);
        }

        /// <summary>
        /// The length along the text direction that holds the longest paragraph without wrapping,
        /// margins included; 1 for an empty text.
        /// </summary>
        public float ComputeOptimalWidth()
        {
            // An empty text gives 1, not the 4 pixels of the two margins.
            if (m_text.Length == 0)
            {
                return 1;
            }
            float width = 0;
            int start = 0;
            // Using <= handles a final empty paragraph: for "ab\n" the paragraphs are [0,2) and
            // [3,3), and IndexOf with a start equal to the length returns -1.
            while (start <= m_text.Length)
            {
                int end = m_text.IndexOf('\n', start);
                if (end < 0)
                {
                    end = m_text.Length;
                }
                // Each paragraph is measured as one unwrapped line, run by run with its own fonts,
                // or as count times CharStep in comb mode.
                width = Math.Max(width, rangeWidth(start, end));
                start = end + 1;
            }
            // Rounded up, so "ab" measuring 15.2 with 4 pixels of margins gives 20.
            return (float)Math.Ceiling(width + 2 * c_margin);
        }

        /// <summary>
        /// The least width of the box: a character across for horizontal text, a line for
        /// vertical text.
        /// </summary>
        public int GetMinSizeParameterForWidth()
        {
            // Vertical text turns the box, so its page width is then the line thickness and not
            // the width of a character.
            return isVertical() ? minLineParameter() : minCharParameter();
        }

        public int GetMinSizeParameterForHeight()
        {
            return isVertical() ? minCharParameter() : minLineParameter();
        }

        private int minCharParameter()
        {
            // One cell in comb mode, else the width of a "W" in the dominant font; a CharStep of
            // 12 gives ceil(12 + 4) = 16.
            float width = m_stepped && m_charStep > 0 ? m_charStep : ComputeStringWidth("W", dominatingFont());
            return (int)Math.Ceiling(width + 2 * c_margin);
        }

        private int minLineParameter()
        {
            // One line of the dominant font plus both margins, rounded up; LineSpacing is not
            // counted.
            return (int)Math.Ceiling(ComputeStringHeight(dominatingFont()) + 2 * c_margin);
        }

        private void setSize(SizeF size, bool grow)
        {
            m_size = size;
            m_borderedRect.Size = size;
            // Exactly one SizeChanged per call: splitText raises it itself when it grows the box
            // and returns true, and this line covers the other case.
            if (!splitText(grow) && SizeChanged != null)
            {
                SizeChanged(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Font API
        public Font GetFont()
        {
            // With no selection the range is empty at the caret, so this gives the font that typed
            // text would take there.
            return m_fontsRelations.GetFontAtPositions(selectionStart(), selectionEnd());
        }

        public Font GetFontForAllText()
        {
            return m_fontsRelations.GetFontAtPositions(0, m_text.Length);
        }

        /// <summary>
        /// A font made of what all the text shares: the common family (else the dominating one),
        /// the common size (else the dominating one) and the styles every run has.
        /// </summary>
        public Font CreateGeneralFontForAllText()
        {
            int end = m_text.Length;
            Font dominating = dominatingFont();
            // Either part may be mixed across the text; each falls back to the dominant font
            // separately.
            FontFamily family = m_fontsRelations.GetGeneralFontFamilyAtPositions(0, end) ?? dominating.FontFamily;
            float size = m_fontsRelations.GetGeneralFontSizeAtPositions(0, end);
            // The size lookup returns 1 when there is no common size, and the dominant font's size
            // is used in that case.
            if (size == 1f)
            {
                size = dominating.Size;
            }
            FontStyle style = FontStyle.Regular;
            if (m_fontsRelations.GetGeneralFontBoldAtPositions(0, end))
            {
                style |= FontStyle.Bold;
            }
            if (m_fontsRelations.GetGeneralFontItalicAtPositions(0, end))
            {
                style |= FontStyle.Italic;
            }
            if (m_fontsRelations.GetGeneralFontUnderlineAtPositions(0, end))
            {
                style |= FontStyle.Underline;
            }
            if (m_fontsRelations.GetGeneralFontStrikeoutAtPositions(0, end))
            {
                style |= FontStyle.Strikeout;
            }
            // Not every family has every style combination; constructing a Font with a style the
            // family lacks would fail, so a style that fits is taken from the dominant font.
            if (!family.IsStyleAvailable(style))
            {
                style = FontUtilities.GetAppropriateFontStyle(family, dominating);
            }
            // A new Font is built on each call and the block keeps no reference to it.
            return new Font(family, size, style, dominating.Unit, dominating.GdiCharSet, dominating.GdiVerticalFont);
        }

        /// <summary>
        /// Sets the font of the selection, or of the text typed next at the caret.
        /// </summary>
        public void SetFont(Font font)
        {
            // With no selection the range is empty at the caret, which sets the format of the next
            // typed text without touching any existing character.
            m_fontsRelations.SetFontRelation(selectionStart(), selectionEnd(), font);
            splitText(true);
        }

        public void SetFontForAllText(Font font)
        {
            // The whole text gets the font first, then ClearFonts is called on the spans before
            // the relayout.
            m_fontsRelations.SetFontRelation(0, m_text.Length, font);
            m_fontsRelations.ClearFonts();
            splitText(true);
        }

        public bool SetGeneralFontBold(bool bold)
        {
            bool result = m_fontsRelations.SetGeneralFontBoldAtPositions(selectionStart(), selectionEnd(), bold);
            // The result comes from the span set and is passed through unchanged; the relayout
            // runs either way.
            splitText(true);
            return result;
        }

        public bool SetGeneralFontBoldForAllText(bool bold)
        {
            bool result = m_fontsRelations.SetGeneralFontBoldAtPositions(0, m_text.Length, bold);
            splitText(true);
            return result;
        }

        public bool SetGeneralFontItalic(bool italic)
        {
            bool result = m_fontsRelations.SetGeneralFontItalicAtPositions(selectionStart(), selectionEnd(), italic);
            splitText(true);
            return result;
        }

        public bool SetGeneralFontItalicForAllText(bool italic)
        {
            bool result = m_fontsRelations.SetGeneralFontItalicAtPositions(0, m_text.Length, italic);
            splitText(true);
            return result;
        }

        public void SetGeneralFontUnderline(bool underline)
        {
            m_fontsRelations.SetGeneralFontUnderlineAtPositions(selectionStart(), selectionEnd(), underline);
            splitText(true);
        }

        public void SetGeneralFontUnderlineForAllText(bool underline)
        {
            m_fontsRelations.SetGeneralFontUnderlineAtPositions(0, m_text.Length, underline);
            splitText(true);
        }

        public void SetGeneralFontStrikeout(bool strikeout)
        {
            m_fontsRelations.SetGeneralFontStrikeoutAtPositions(selectionStart(), selectionEnd(), strikeout);
            splitText(true);
        }

        public void SetGeneralFontStrikeoutForAllText(bool strikeout)
        {
            m_fontsRelations.SetGeneralFontStrikeoutAtPositions(0, m_text.Length, strikeout);
            splitText(true);
        }

        public void SetGeneralFontSize(float size)
        {
            // Size changes line heights and widths, so the layout grows the box if needed.
            m_fontsRelations.SetGeneralFontSizeAtPositions(selectionStart(), selectionEnd(), size);
            splitText(true);
        }

        public void SetGeneralFontSizeForAllText(float size)
        {
            m_fontsRelations.SetGeneralFontSizeAtPositions(0, m_text.Length, size);
            splitText(true);
        }

        public bool GetGeneralFontBold()
        {
            return m_fontsRelations.GetGeneralFontBoldAtPositions(selectionStart(), selectionEnd());
        }

        public bool GetGeneralFontBoldForAllText()
        {
            return m_fontsRelations.GetGeneralFontBoldAtPositions(0, m_text.Length);
        }

        public bool GetGeneralFontItalic()
        {
            return m_fontsRelations.GetGeneralFontItalicAtPositions(selectionStart(), selectionEnd());
        }

        public bool GetGeneralFontItalicForAllText()
        {
            return m_fontsRelations.GetGeneralFontItalicAtPositions(0, m_text.Length);
        }

        public bool GetGeneralFontUnderline()
        {
            return m_fontsRelations.GetGeneralFontUnderlineAtPositions(selectionStart(), selectionEnd());
        }

        public bool GetGeneralFontUnderlineForAllText()
        {
            return m_fontsRelations.GetGeneralFontUnderlineAtPositions(0, m_text.Length);
        }

        public bool GetGeneralFontStrikeout()
        {
            return m_fontsRelations.GetGeneralFontStrikeoutAtPositions(selectionStart(), selectionEnd());
        }

        public bool GetGeneralFontStrikeoutForAllText()
        {
            return m_fontsRelations.GetGeneralFontStrikeoutAtPositions(0, m_text.Length);
        }

        /// <summary>
        /// The colour of all the text, or Color.Empty when it is mixed.
        /// </summary>
        public Color GetFontColorForAllText()
        {
            return m_colorsRelations.GetColorAtPositions(0, m_text.Length);
        }

        /// <summary>
        /// The colour of the selection, or at the caret; Color.Empty when it is mixed.
        /// </summary>
        public Color GetFontColor()
        {
            // An empty selection asks about the zero-length range at the caret.
            return m_colorsRelations.GetColorAtPositions(selectionStart(), selectionEnd());
        }

        /// <summary>
        /// Sets the colour of the selection, or of the text typed next at the caret.
        /// </summary>
        public void SetFontColor(Color color)
        {
            m_colorsRelations.SetColorRelation(selectionStart(), selectionEnd(), color);
            // A colour change is laid out without growth, since it moves nothing.
            splitText(false);
        }

        public void SetFontColorForAllText(Color color)
        {
            m_colorsRelations.SetColorRelation(0, m_text.Length, color);
            splitText(false);
        }
        #endregion

        #region Editing
        /// <summary>
        /// Replaces the whole text; it takes the font and colour of the first character. The
        /// caret goes to the end.
        /// </summary>
        public void SetText(string text)
        {
            // The font and colour are read before the text is replaced: with the old text,
            // fontAt(0) gives the first character's format, or for an empty text the format at
            // position 0.
            text = normalizeText(text);
            Font font = fontAt(0);
            Color color = colorAt(0);
            m_text = text;
            // All old spans are dropped; the new text gets one font and one colour across its
            // whole length, and an empty text gets a zero-length span at 0.
            m_fontsRelations = new FontsRelations();
            m_fontsRelations.AddFontRelation(0, text.Length, font);
            m_colorsRelations = new ColorsRelations();
            m_colorsRelations.AddColorRelation(0, text.Length, color);
            m_caretPos = m_anchorPos = text.Length;
            splitText(true);
        }

        /// <summary>
        /// Inserts text at pos; it takes the format of the character before pos.
        /// </summary>
        public void InsertText(int pos, string text)
        {
            // Unlike typing, this applies neither MaxLength nor the Multiline rule, and the caret
            // stays before the new text when it sits exactly at pos.
            insertText(pos, text);
            splitText(true);
        }

        public void RemoveText(int pos, int length)
        {
            removeText(pos, length);
            splitText(true);
        }

        /// <summary>
        /// Types text at the caret: without Multiline line breaks become spaces, and with a
        /// MaxLength the text is cut to the room left.
        /// </summary>
        public void AddTextInCurrentPosition(string text)
        {
            // Breaks are normalized first, so a "\r\n" becomes one '\n' and then one space when
            // Multiline is off.
            text = normalizeText(text);
            if (!m_multiline)
            {
                text = text.Replace('\n', ' ');
            }
            if (m_maxLength >= 0)
            {
                // SetText and InsertText do not enforce MaxLength, so the text can already be too
                // long; the clamp keeps room at 0. With a limit of 10, a text of 8 and "abcd"
                // typed, only "ab" is inserted.
                int room = Math.Max(0, m_maxLength - m_text.Length);
                if (text.Length > room)
                {
                    text = text.Substring(0, room);
                }
            }
            // Returning here when nothing is left skips the relayout and leaves the caret where it
            // is.
            if (text.Length == 0)
            {
                return;
            }
            // Any selection is not removed first; the text goes in at the caret and the selection
            // collapses after it.
            int pos = m_caretPos;
            insertText(pos, text);
            // insertText does not move a caret that sits exactly at pos, so it is set here to
            // after the inserted text.
            m_caretPos = m_anchorPos = pos + text.Length;
            splitText(true);
        }

        public void DeleteSelectedText()
        {
            if (!IsSelect)
            {
                return;
            }
            int start = selectionStart();
            // selectionEnd minus selectionStart is the selected length whatever end the caret is
            // on.
            removeText(start, selectionEnd() - start);
            m_caretPos = m_anchorPos = start;
            splitText(true);
        }

        public string GetSelectedText()
        {
            // With no selection the length is 0, which gives an empty string.
            return m_text.Substring(selectionStart(), selectionEnd() - selectionStart());
        }

        /// <summary>
        /// Deletes the selection, else the character before (backward) or after the caret.
        /// Returns whether anything was deleted.
        /// </summary>
        public bool DeleteCharacter(bool backward)
        {
            if (IsSelect)
            {
                DeleteSelectedText();
                return true;
            }
            // Backward deletes the character before the caret and forward the one under it; at
            // caret 0 backward gives -1, and at the end forward gives Length, and both return
            // false.
            int pos = backward ? m_caretPos - 1 : m_caretPos;
            if (pos < 0 || pos >= m_text.Length)
            {
                return false;
            }
            removeText(pos, 1);
            m_caretPos = m_anchorPos = pos;
            splitText(true);
            return true;
        }

        /// <summary>
        /// Shows the caret while the block is edited; leaving drops the selection.
        /// </summary>
        public void SetActiveState(bool active)
        {
            m_isActive = active;
            if (!active)
            {
                // Collapsing the anchor onto the caret removes the selection, so IsSelect is false
                // on return.
                m_anchorPos = m_caretPos;
            }
        }

        /// <summary>
        /// Lays the text out again and grows the box to it when it does not fit.
        /// </summary>
        public void UpdateTextSplitting()
        {
            splitText(true);
        }

        private void insertText(int pos, string text)
        {
            // Normalized again, since InsertText passes its text straight through; an empty or
            // null string changes nothing.
            text = normalizeText(text);
            if (text.Length == 0)
            {
                return;
            }
            // The position is clamped to [0, Length], so a negative pos inserts at the front and
            // an oversized one appends.
            pos = Math.Max(0, Math.Min(pos, m_text.Length));
            m_text = m_text.Insert(pos, text);
            // Spans are shifted by the inserted length from pos, so they stay aligned with the
            // longer text.
            m_fontsRelations.ShiftPositions(pos, text.Length);
            m_colorsRelations.ShiftPositions(pos, text.Length);
            // Only ends strictly after pos move. An end exactly at pos stays before the new text,
            // which is why typing sets the caret itself.
            if (m_caretPos > pos)
            {
                m_caretPos += text.Length;
            }
            if (m_anchorPos > pos)
            {
                m_anchorPos += text.Length;
            }
        }

        private void removeText(int pos, int length)
        {
            // Both the start and the length are clamped: pos 5 with length 10 on an 8-character
            // text removes 3 characters; a zero or negative length does nothing.
            pos = Math.Max(0, Math.Min(pos, m_text.Length));
            length = Math.Min(length, m_text.Length - pos);
            if (length <= 0)
            {
                return;
            }
            // The format is captured before the removal, because once every character is gone no
            // span is left to read it from.
            Font font = fontAt(pos);
            Color color = colorAt(pos);
            m_text = m_text.Remove(pos, length);
            m_fontsRelations.RemovePositions(pos, pos + length);
            m_colorsRelations.RemovePositions(pos, pos + length);
            // Removing every character removes every span; the empty text keeps the format of
            // its first removed character.
            if (m_fontsRelations.RelationsCount == 0)
            {
                m_fontsRelations.AddFontRelation(0, 0, font);
            }
            if (m_colorsRelations.RelationsCount == 0)
            {
                m_colorsRelations.AddColorRelation(0, 0, color);
            }
            // Ends before the cut stay, ends inside it collapse to pos, and ends after it move
            // back. With pos 2 and length 3, caret 4 becomes 2 and caret 7 becomes 4.
            m_caretPos = shiftAfterRemove(m_caretPos, pos, length);
            m_anchorPos = shiftAfterRemove(m_anchorPos, pos, length);
        }

        private static int shiftAfterRemove(int value, int pos, int length)
        {
            if (value <= pos)
            {
                return value;
            }
            return Math.Max(pos, value - length);
        }

        private static string normalizeText(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            // "\r\n" is replaced first so that it becomes one break; replacing lone '\r' first
            // would turn it into two. Null and empty give an empty string.
            return text.Replace("\r\n", "\n").Replace('\r', '\n');
        }
        #endregion

        #region Caret and selection
        private int selectionStart()
        {
            return Math.Min(m_caretPos, m_anchorPos);
        }

        private int selectionEnd()
        {
            return Math.Max(m_caretPos, m_anchorPos);
        }

        /// <summary>
        /// Moves the caret; with extendSelection the other end of the selection stays.
        /// </summary>
        public void SetCaretPosition(int pos, bool extendSelection)
        {
            // Clamped to [0, Length] so that every later Substring and line lookup stays in range.
            m_caretPos = Math.Max(0, Math.Min(pos, m_text.Length));
            if (!extendSelection)
            {
                m_anchorPos = m_caretPos;
            }
        }

        /// <summary>
        /// The text position nearest to a point given relative to the block, in page pixels.
        /// </summary>
        public int GetPositionAtPoint(PointF point)
        {
            // The point is turned into line coordinates first, so Y runs across lines and X along
            // them whatever the angle.
            PointF p = toLayout(point);
            int line = m_lines.Count - 1;
            float y = c_margin;
            for (int i = 0; i < m_lines.Count; i++)
            {
                float height = m_lines[i].TotalHeight;
                if (p.Y < y + height + m_lineSpacing / 2)
                {
                    line = i;
                    break;
                }
                y += height + m_lineSpacing;
            }
            return nearestPositionInLine(line, p.X);
        }

        /// <summary>
        /// Moves the caret for a navigation key (Left, Right, Up, Down, Home, End); Shift keeps
        /// the other end of the selection. Returns false for other keys.
        /// </summary>
        public bool MoveCaret(Keys key, bool extendSelection)
        {
            int line = lineOfPosition(m_caretPos);
            int pos;
            switch (key)
            {
                case Keys.Left:
                case Keys.Right:
                    // Without Shift, an arrow key on a selection only collapses it to the edge in
                    // that direction, as text boxes do.
                    if (IsSelect && !extendSelection)
                    {
                        pos = key == Keys.Left ? selectionStart() : selectionEnd();
                    }
                    else
                    {
                        // The step can go past either end; SetCaretPosition clamps it.
                        pos = m_caretPos + (key == Keys.Left ? -1 : 1);
                    }
                    break;
                case Keys.Up:
                case Keys.Down:
                {
                    int newLine = line + (key == Keys.Up ? -1 : 1);
                    // On the first or last line Up or Down leaves the caret where it is, yet the
                    // key still counts as handled.
                    if (newLine < 0 || newLine >= m_lines.Count)
                    {
                        pos = m_caretPos;
                        break;
                    }
                    // The caret keeps its horizontal place: the position on the new line nearest
                    // to the current caret x is chosen.
                    pos = nearestPositionInLine(newLine, caretX(m_caretPos, line));
                    break;
                }
                case Keys.Home:
                    pos = m_lineStarts[line];
                    break;
                case Keys.End:
                    // lineEnd stops before a wrap point, so End keeps the caret on the same visual
                    // line.
                    pos = lineEnd(line);
                    break;
                default:
                    return false;
            }
            SetCaretPosition(pos, extendSelection);
            return true;
        }
        #endregion

        #region Formulas
        /// <summary>
        /// For a formula field, computes the formula from the texts of the other fields and sets
        /// the formatted result as the text (empty when the formula cannot be computed).
        /// getFieldText gives the text of the field of a name, or null if there is none. Returns
        /// whether the text changed.
        /// </summary>
        public bool UpdateFormulaValue(Func<string, string> getFieldText)
        {
            // Fields without a formula are never touched.
            if (!m_format.ContainsFormula)
            {
                return false;
            }
            double value;
            string text = string.Empty;
            // Any failure to evaluate leaves the text empty rather than stale.
            if (Parser.TryEvaluate(m_format.FormulaValue, getFieldText, out value))
            {
                text = formatValue(value);
            }
            // Comparing first avoids a relayout and a change report when the result is unchanged.
            if (text == m_text)
            {
                return false;
            }
            // SetText resets the spans to the first character's format and moves the caret to the
            // end.
            SetText(text);
            return true;
        }

        /// <summary>
        /// The value in the field's number format: General "f" and Scientific "e" with the
        /// decimal places, Custom the template; the symbol before or after.
        /// </summary>
        private string formatValue(double value)
        {
            string template = string.Empty;
            switch (m_format.Category)
            {
                case Category.General:
                    // Two decimal places give "f2", so 3.14159 becomes "3.14".
                    template = "f" + m_format.DecimalPlaces.ToString(CultureInfo.InvariantCulture);
                    break;
                case Category.Scientific:
                    // "e2" formats 1234.5 as "1.23e+003".
                    template = "e" + m_format.DecimalPlaces.ToString(CultureInfo.InvariantCulture);
                    break;
                case Category.Custom:
                    template = m_format.FormatTemplate ?? string.Empty;
                    break;
            }
            // Any other category leaves the template empty, which formats with the general "G"
            // form. No provider is passed, so the decimal separator follows the current culture.
            string text = value.ToString(template);
            string symbol = m_format.Symbol ?? string.Empty;
            // With the symbol "$", Pre gives "$3.14" and otherwise "3.14$".
            return m_format.Pre ? symbol + text : text + symbol;
        }
        #endregion

        #region Layout
        /// <summary>
        /// The Angle in quarter turns, 0 to 3.
        /// </summary>
        private int quarterTurns()
        {
            // Integer division truncates, then the extra +4 and % 4 bring negative results into
            // range: 270 gives 3, -90 gives 3, 450 gives 1, and 45 gives 0.
            return ((m_angle / 90) % 4 + 4) % 4;
        }

        private bool isVertical()
        {
            return quarterTurns() % 2 == 1;
        }

        private float layoutWidth()
        {
            // The length along the text lines; wrapping and alignment use it.
            return isVertical() ? m_size.Height : m_size.Width;
        }

        private float layoutHeight()
        {
            return isVertical() ? m_size.Width : m_size.Height;
        }

        private static Font defaultFont()
        {
            // A new Font is created on each call.
            return FontUtilities.GetFontInPixel(new Font("Arial", 12f));
        }

        private Font dominatingFont()
        {
            // The fallback covers span sets with no dominant font.
            return m_fontsRelations.GetDominatingFont() ?? defaultFont();
        }

        /// <summary>
        /// The font of the character at pos; past the end, the font text typed there would take.
        /// </summary>
        private Font fontAt(int pos)
        {
            // The cache is used only while it matches the text length; otherwise, or past the end,
            // the spans are asked at the clamped position, which gives the format text typed there
            // would take.
            if (pos >= 0 && pos < m_charFonts.Length && m_charFonts.Length == m_text.Length)
            {
                return m_charFonts[pos];
            }
            int clamped = Math.Max(0, Math.Min(pos, m_text.Length));
            return m_fontsRelations.GetFontAtPositions(clamped, clamped) ?? dominatingFont();
        }

        private Color colorAt(int pos)
        {
            if (pos >= 0 && pos < m_charColors.Length && m_charColors.Length == m_text.Length)
            {
                return m_charColors[pos];
            }
            int clamped = Math.Max(0, Math.Min(pos, m_text.Length));
            Color color = m_colorsRelations.GetColorAtPositions(clamped, clamped);
            // A mixed or missing colour draws as black.
            return color.IsEmpty ? Color.Black : color;
        }

        private void fillCharFormats()
        {
            int length = m_text.Length;
            m_charFonts = new Font[length];
            m_charColors = new Color[length];
            List<Font> fonts = m_fontsRelations.Fonts;
            // Each span covers [StartPos, EndPos), clipped to the text, and its Key indexes the
            // Fonts list. Where spans overlap, the later one wins.
            foreach (Relation relation in m_fontsRelations.Relations)
            {
                for (int i = Math.Max(0, relation.StartPos); i < Math.Min(relation.EndPos, length); i++)
                {
                    m_charFonts[i] = fonts[relation.Key];
                }
            }
            List<Color> colors = m_colorsRelations.Colors;
            foreach (Relation relation in m_colorsRelations.Relations)
            {
                for (int i = Math.Max(0, relation.StartPos); i < Math.Min(relation.EndPos, length); i++)
                {
                    m_charColors[i] = colors[relation.Key];
                }
            }
            // Characters no span covers take the font of the character before them, and the first
            // of them takes the dominant font, so no entry stays null for measuring.
            Font lastFont = dominatingFont();
            for (int i = 0; i < length; i++)
            {
                if (m_charFonts[i] == null)
                {
                    m_charFonts[i] = lastFont;
                }
                lastFont = m_charFonts[i];
                if (m_charColors[i].IsEmpty)
                {
                    // Uncovered characters draw in black.
                    m_charColors[i] = Color.Black;
                }
            }
        }

        /// <summary>
        /// The width of the characters [start, end) laid out in one line.
        /// </summary>
        private float rangeWidth(int start, int end)
        {
            // The cache may be stale when called between a text change and a layout, as
            // ComputeOptimalWidth can be.
            if (m_charFonts.Length != m_text.Length)
            {
                fillCharFormats();
            }
            if (m_stepped && m_charStep > 0)
            {
                // In comb mode the width is the cell count, so 5 characters with a step of 12
                // measure 60.
                return (end - start) * m_charStep;
            }
            float width = 0;
            int runStart = start;
            for (int i = start + 1; i <= end; i++)
            {
                // Runs break where the Font object changes. This is reference equality, so two
                // equal but separate Font objects start separate runs, and each run is measured on
                // its own.
                if (i == end || !object.ReferenceEquals(m_charFonts[i], m_charFonts[runStart]))
                {
                    width += ComputeStringWidth(m_text.Substring(runStart, i - runStart), m_charFonts[runStart]);
                    runStart = i;
                }
            }
            return width;
        }

        /// <summary>
        /// Splits the text into lines: at every '\n' and, with Wordwrap, after the last word that
        /// fits the box (a word longer than the box is split by characters). With grow, the box
        /// grows to the lines (and, without Wordwrap, to the longest line) and SizeChanged is
        /// raised; returns whether it grew.
        /// </summary>
        private bool splitText(bool grow)
        {
            // Without both span sets there is nothing to lay out; no layout is done and false is
            // returned.
            if (m_fontsRelations == null || m_colorsRelations == null)
            {
                return false;
            }
            fillCharFormats();
            m_lines = new List<TextLine>();
            m_lineStarts = new List<int>();
            // At least 1 pixel, so a box narrower than its margins still wraps; findLineEnd puts
            // at least one character on each line anyway.
            float maxWidth = Math.Max(1f, layoutWidth() - 2 * c_margin);
            int pos = 0;
            while (true)
            {
                // Each '\n' ends a paragraph; wrapping happens only inside paragraphs.
                int paragraphEnd = m_text.IndexOf('\n', pos);
                bool newLine = paragraphEnd >= 0;
                if (!newLine)
                {
                    paragraphEnd = m_text.Length;
                }
                int lineStart = pos;
                if (m_wordwrap)
                {
                    while (lineStart < paragraphEnd)
                    {
                        int lineEnd = findLineEnd(lineStart, paragraphEnd, maxWidth);
                        // The rest of the paragraph fits, and it becomes the paragraph's last line
                        // below.
                        if (lineEnd >= paragraphEnd)
                        {
                            break;
                        }
                        addLine(lineStart, lineEnd, false);
                        lineStart = lineEnd;
                    }
                }
                // The last piece of each paragraph is added even when empty, so "ab\n" yields the
                // line "ab" marked as ending in a break and an empty line starting at 3.
                addLine(lineStart, paragraphEnd, newLine);
                if (!newLine)
                {
                    break;
                }
                pos = paragraphEnd + 1;
            }
            // Clamps guard against positions left past a shorter text.
            m_caretPos = Math.Min(m_caretPos, m_text.Length);
            m_anchorPos = Math.Min(m_anchorPos, m_text.Length);

            if (!grow)
            {
                return false;
            }
            // The content is both margins, the spacing between lines and the line heights: three
            // lines of 20 with a spacing of 4 need 4 + 8 + 60 = 72.
            float contentHeight = 2 * c_margin + m_lineSpacing * (m_lines.Count - 1);
            float contentWidth = 0;
            foreach (TextLine line in m_lines)
            {
                contentHeight += line.TotalHeight;
                contentWidth = Math.Max(contentWidth, line.TotalWidth);
            }
            contentWidth += 2 * c_margin;
            float width = layoutWidth();
            // Growth only: the box never shrinks here, and its width grows only without wrapping,
            // since with wrapping the lines already fit the width.
            float height = Math.Max(layoutHeight(), contentHeight);
            if (!m_wordwrap)
            {
                width = Math.Max(width, contentWidth);
            }
            if (width == layoutWidth() && height == layoutHeight())
            {
                return false;
            }
            // The sizes were worked out along the lines, so they are swapped back into page space
            // for vertical text.
            m_size = isVertical() ? new SizeF(height, width) : new SizeF(width, height);
            m_borderedRect.Size = m_size;
            if (SizeChanged != null)
            {
                SizeChanged(this, EventArgs.Empty);
            }
            return true;
        }

        private int findLineEnd(int start, int end, float maxWidth)
        {
            // Trailing spaces are left out of the width, so a line may end in spaces that would
            // overflow; the 0.01 allows for float rounding.
            if (rangeWidth(start, trimTrailingSpaces(start, end)) <= maxWidth + 0.01f)
            {
                return end;
            }
            int best = -1;
            // A break can come where a space is followed by a non-space, so the spaces stay at the
            // end of the upper line. With 10-pixel characters and a limit of 45, "aa bb cc" breaks
            // at 3: "aa " fits, but "aa bb" at 50 does not.
            for (int i = start + 1; i < end; i++)
            {
                if (m_text[i - 1] == ' ' && m_text[i] != ' ')
                {
                    if (rangeWidth(start, trimTrailingSpaces(start, i)) > maxWidth + 0.01f)
                    {
                        // Longer prefixes only get wider, so the first break that does not fit
                        // ends the search.
                        break;
                    }
                    best = i;
                }
            }
            // best stays -1 when the first word alone is too wide, and the word is then split by
            // characters.
            if (best > start)
            {
                return best;
            }
            // k starts one past start, so each line holds at least one character even when that
            // character is wider than the box. With 10-pixel characters and a limit of 35,
            // "abcdefgh" breaks after "abc".
            int k = start + 1;
            while (k < end && rangeWidth(start, k + 1) <= maxWidth + 0.01f)
            {
                k++;
            }
            return k;
        }

        private int trimTrailingSpaces(int start, int end)
        {
            // Only ' ' is trimmed; tabs and other white space count toward the width.
            while (end > start && m_text[end - 1] == ' ')
            {
                end--;
            }
            return end;
        }

        private void addLine(int start, int end, bool newLine)
        {
            List<TextSubLine> content = new List<TextSubLine>();
            if (start == end)
            {
                // An empty line still needs a height: its run takes the font at start, or at the
                // character before it when the line is at the end of the text. For an empty text,
                // -1 falls back to position 0 in fontAt.
                Font font = fontAt(start < m_text.Length ? start : start - 1);
                content.Add(new TextSubLine(string.Empty, font, colorAt(start), 0, ComputeStringHeight(font)));
            }
            int runStart = start;
            for (int i = start + 1; i <= end; i++)
            {
                // A run ends where the font object or the colour changes, so each run is drawn
                // with one font and one brush.
                if (i == end || !object.ReferenceEquals(m_charFonts[i], m_charFonts[runStart])
                    || m_charColors[i].ToArgb() != m_charColors[runStart].ToArgb())
                {
                    Font font = m_charFonts[runStart];
                    content.Add(new TextSubLine(m_text.Substring(runStart, i - runStart), font,
                        m_charColors[runStart], rangeWidth(runStart, i), ComputeStringHeight(font)));
                    runStart = i;
                }
            }
            m_lines.Add(new TextLine(content, newLine));
            // Kept parallel to m_lines; the caret, hit testing and run code index both lists with
            // the same line number.
            m_lineStarts.Add(start);
        }

        private int lineOfPosition(int pos)
        {
            for (int i = m_lineStarts.Count - 1; i > 0; i--)
            {
                if (m_lineStarts[i] <= pos)
                {
                    return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// The last caret position that still shows on the line.
        /// </summary>
        private int lineEnd(int line)
        {
            int end = m_lineStarts[line] + m_lines[line].TotalLength;
            // A wrapped line that is not the last gives up its final position, because
            // lineOfPosition puts that position on the next line. For the line "aa " at 0, End
            // goes to 2.
            if (!m_lines[line].WithNewLineChars && line < m_lines.Count - 1 && end > m_lineStarts[line])
            {
                end--;
            }
            return end;
        }

        private float lineTop(int line)
        {
            // Each line below the first adds the height of the lines above it plus the spacing
            // after each.
            float y = c_margin;
            for (int i = 0; i < line; i++)
            {
                y += m_lines[i].TotalHeight + m_lineSpacing;
            }
            return y;
        }

        /// <summary>
        /// The x of the start of the line (its right end for right-to-left text).
        /// </summary>
        private float lineOffset(int line)
        {
            // The free room is the layout width less both margins and the line's width; it is
            // negative when the line overflows.
            float free = layoutWidth() - 2 * c_margin - m_lines[line].TotalWidth;
            HorizontalAlignment align = m_align;
            if (m_rightToLeft && align != HorizontalAlignment.Center)
            {
                // Right-to-left mirrors Left and Right but keeps Center.
                align = align == HorizontalAlignment.Left ? HorizontalAlignment.Right : HorizontalAlignment.Left;
            }
            float offset = c_margin;
            if (align == HorizontalAlignment.Center)
            {
                offset += free / 2;
            }
            else if (align == HorizontalAlignment.Right)
            {
                offset += free;
            }
            // Right-to-left lines are placed by their right end, and caretX subtracts from it.
            // With a layout width of 104 and a line of 50, Center starts at 27, while Left under
            // right-to-left returns 52 + 50 = 102.
            return m_rightToLeft ? offset + m_lines[line].TotalWidth : offset;
        }

        private float caretX(int pos, int line)
        {
            // The width from the line start up to pos, capped at the line's length so the '\n' and
            // anything after it add nothing.
            float before = rangeWidth(m_lineStarts[line], Math.Min(pos, m_lineStarts[line] + m_lines[line].TotalLength));
            return m_rightToLeft ? lineOffset(line) - before : lineOffset(line) + before;
        }

        private int nearestPositionInLine(int line, float x)
        {
            int start = m_lineStarts[line];
            int end = lineEnd(line);
            int best = start;
            float bestDistance = float.MaxValue;
            // Every position from the line start to lineEnd is tried; on a tie the earlier
            // position wins.
            for (int pos = start; pos <= end; pos++)
            {
                float distance = Math.Abs(caretX(pos, line) - x);
                if (distance < bestDistance)
                {
                    bestDistance = distance;
                    best = pos;
                }
            }
            return best;
        }

        /// <summary>
        /// From block coordinates (page space) to the coordinates of the turned text.
        /// </summary>
        private PointF toLayout(PointF point)
        {
            switch (quarterTurns())
            {
                case 1:
                    // This undoes Draw's transform for 90 degrees: on a 23-wide box, page point
                    // (20, 10) becomes line point (10, 3).
                    return new PointF(point.Y, m_size.Width - point.X);
                case 2:
                    return new PointF(m_size.Width - point.X, m_size.Height - point.Y);
                case 3:
                    // This undoes the 270-degree transform, which maps line (x, y) to page (y,
                    // Height - x).
                    return new PointF(m_size.Height - point.Y, point.X);
            }
            return point;
        }
        #endregion

        #region Drawing
        /// <summary>
        /// Draws at (left, top) in page pixels, scaled by the page's zoom: the bordered
        /// rectangle, on screen the field highlight and the frame, then the selection, the text and
        /// the caret. A contour is the dashed outline of the box only.
        /// </summary>
        public override void Draw(float left, float top, bool contour)
        {
            if (m_graphics == null)
            {
                return;
            }
            // Without a page and document the block draws at scale 1.
            float zoom = 1f;
            if (Page != null && Page.Document != null)
            {
                zoom = Page.Document.LogZoom;
            }
            // The saved state is restored on both exits, so neither the transform nor the text
            // hint leaks to the caller.
            GraphicsState state = m_graphics.Save();
            // TranslateTransform and ScaleTransform prepend by default, so a point is scaled first
            // and then moved by left*zoom; left and top are therefore given unscaled.
            m_graphics.TranslateTransform(left * zoom, top * zoom);
            m_graphics.ScaleTransform(zoom, zoom);
            RectangleF box = new RectangleF(PointF.Empty, m_size);
            if (contour)
            {
                // 1/zoom keeps the outline one device pixel wide once it is scaled.
                using (Pen pen = new Pen(Color.Black, 1f / zoom))
                {
                    pen.DashStyle = DashStyle.Dash;
                    m_graphics.DrawRectangle(pen, box.X, box.Y, box.Width, box.Height);
                }
                m_graphics.Restore(state);
                return;
            }
            // The box is drawn before the turn, in page space, so its fill and frame match Size
            // whatever the angle.
            drawBox(box, zoom);

            switch (quarterTurns())
            {
                case 1:
                    // Each case moves the origin to the corner where line coordinates start once
                    // the box is turned; toLayout is the inverse of these steps.
                    m_graphics.TranslateTransform(m_size.Width, 0);
                    m_graphics.RotateTransform(90);
                    break;
                case 2:
                    m_graphics.TranslateTransform(m_size.Width, m_size.Height);
                    m_graphics.RotateTransform(180);
                    break;
                case 3:
                    m_graphics.TranslateTransform(0, m_size.Height);
                    m_graphics.RotateTransform(270);
                    break;
            }
            m_graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            bool onScreen = !PrintingState;
            using (StringFormat format = createDrawFormat())
            {
                for (int i = 0; i < m_lines.Count; i++)
                {
                    float y = lineTop(i);
                    // Each line's selection band is drawn before that line's text, so the text
                    // stays on top of it.
                    if (onScreen && m_isActive && IsSelect)
                    {
                        drawSelection(i, y);
                    }
                    drawLine(i, y, format);
                }
            }
            // The caret is drawn only when nothing is selected, with the height of its line.
            if (onScreen && m_isActive && !IsSelect)
            {
                int line = lineOfPosition(m_caretPos);
                float x = caretX(m_caretPos, line);
                float y = lineTop(line);
                using (Pen pen = new Pen(Color.Black, 1f / zoom))
                {
                    m_graphics.DrawLine(pen, x, y, x, y + m_lines[line].TotalHeight);
                }
            }
            m_graphics.Restore(state);
        }

        private void drawBox(RectangleF box, float zoom)
        {
            // The order matters: fill, then the field tint over it, then the frame on top of both.
            if (m_borderedRect.IsFill)
            {
                using (Brush brush = new SolidBrush(m_borderedRect.FillColor))
                {
                    m_graphics.FillRectangle(brush, box);
                }
            }
            GraphicsDocument document = Document as GraphicsDocument;
            // The tint is drawn only on screen, for edit fields, while the document highlights
            // fields and the block allows it.
            if (m_allowHighlight && m_isEditBlock && !PrintingState && document != null && document.HighlightFields)
            {
                using (Brush brush = new SolidBrush(Color.FromArgb(204, 215, 255)))
                {
                    m_graphics.FillRectangle(brush, box);
                }
            }
            // Only a rectangle that strokes, with ShowBorder on, draws its frame; on paper an
            // unbordered field shows no frame.
            if (m_showBorder && m_borderedRect.IsStroke)
            {
                using (Pen pen = new Pen(m_borderedRect.StrokeColor, m_borderedRect.LineWidth))
                {
                    pen.DashStyle = m_borderedRect.DashStyle;
                    m_graphics.DrawRectangle(pen, box.X, box.Y, box.Width, box.Height);
                }
            }
            else if (!PrintingState && m_isEditBlock && !m_isTableCell)
            {
                // On screen an unbordered field still shows where it is.
                using (Pen pen = new Pen(Color.Silver, 1f / zoom))
                {
                    pen.DashStyle = DashStyle.Dot;
                    m_graphics.DrawRectangle(pen, box.X, box.Y, box.Width, box.Height);
                }
            }
        }

        private void drawSelection(int line, float y)
        {
            // The selection is clipped to this line; the '\n' after a line is never covered.
            int start = Math.Max(selectionStart(), m_lineStarts[line]);
            int end = Math.Min(selectionEnd(), m_lineStarts[line] + m_lines[line].TotalLength);
            if (end <= start)
            {
                return;
            }
            float x1 = caretX(start, line);
            float x2 = caretX(end, line);
            // Alpha 96 leaves the text under the band readable.
            using (Brush brush = new SolidBrush(Color.FromArgb(96, SystemColors.Highlight)))
            {
                // Min and Abs cover right-to-left lines, where x2 lies left of x1.
                m_graphics.FillRectangle(brush, Math.Min(x1, x2), y, Math.Abs(x2 - x1), m_lines[line].TotalHeight);
            }
        }

        /// <summary>
        /// The runs of text as drawLine draws them, line by line: each with the rectangle it is
        /// drawn in (block layout coordinates before the Angle turn, unscaled) and its run, whose
        /// Width is the run's own width; in stepped text one run for each character cell.
        /// </summary>
        public List<KeyValuePair<RectangleF, TextSubLine>> GetTextRuns()
        {
            List<KeyValuePair<RectangleF, TextSubLine>> runs = new List<KeyValuePair<RectangleF, TextSubLine>>();
            for (int line = 0; line < m_lines.Count; line++)
            {
                // Runs are in line coordinates before the angle turn; a caller drawing them in
                // page space must apply the same turn as Draw.
                addLineRuns(line, lineTop(line), runs);
            }
            return runs;
        }

        /// <summary>
        /// Adds the runs of one line, whose top is y, as GetTextRuns gives them.
        /// </summary>
        private void addLineRuns(int line, float y, List<KeyValuePair<RectangleF, TextSubLine>> runs)
        {
            TextLine textLine = m_lines[line];
            int pos = m_lineStarts[line];
            foreach (TextSubLine subLine in textLine.Content)
            {
                // Only the placeholder run of an empty line has no text, and it is not drawn.
                if (subLine.Content.Length == 0)
                {
                    continue;
                }
                // Runs of one line share their bottom, so mixed sizes stand on one base.
                float runTop = y + textLine.TotalHeight - subLine.Height;
                if (m_stepped && m_charStep > 0)
                {
                    for (int i = 0; i < subLine.Content.Length; i++)
                    {
                        string character = subLine.Content.Substring(i, 1);
                        // The cell's left edge in either direction; Min covers right-to-left,
                        // where the next position lies to the left.
                        float cellLeft = Math.Min(caretX(pos + i, line), caretX(pos + i + 1, line));
                        float charWidth = ComputeStringWidth(character, subLine.Font);
                        // Each character is centered in its cell: with a step of 12 and a
                        // character 7 wide, it starts 2.5 into the cell.
                        runs.Add(new KeyValuePair<RectangleF, TextSubLine>(
                            new RectangleF(cellLeft + (m_charStep - charWidth) / 2, runTop, charWidth + 1, subLine.Height + 1),
                            new TextSubLine(character, subLine.Font, subLine.Color, charWidth, subLine.Height)));
                    }
                }
                else
                {
                    // The run spans from the caret position at its first character to the one
                    // after its last, so it sits where the caret and hit-test code expect it.
                    float x1 = caretX(pos, line);
                    float x2 = caretX(pos + subLine.Content.Length, line);
                    runs.Add(new KeyValuePair<RectangleF, TextSubLine>(
                        new RectangleF(Math.Min(x1, x2), runTop, Math.Abs(x2 - x1) + 1, subLine.Height + 1), subLine));
                }
                // pos follows the runs, because each run's text is taken in order from the line's
                // characters.
                pos += subLine.Content.Length;
            }
        }

        private void drawLine(int line, float y, StringFormat format)
        {
            List<KeyValuePair<RectangleF, TextSubLine>> runs = new List<KeyValuePair<RectangleF, TextSubLine>>();
            addLineRuns(line, y, runs);
            foreach (KeyValuePair<RectangleF, TextSubLine> run in runs)
            {
                // One brush per run, disposed right after it is drawn.
                using (Brush brush = new SolidBrush(run.Value.Color))
                {
                    m_graphics.DrawString(run.Value.Content, run.Value.Font, brush, run.Key, format);
                }
            }
        }

        /// <summary>
        /// The format runs are drawn with: typographic, one line, never dropped for want of
        /// height, right-to-left when the block is.
        /// </summary>
        private StringFormat createDrawFormat()
        {
            // The flags are replaced, not added: NoClip keeps a run from being cut at its
            // rectangle. The caller owns the returned format and disposes of it.
            StringFormat format = new StringFormat(MeasureFormat);
            format.FormatFlags = StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
            if (m_rightToLeft)
            {
                // The direction flag is added only for right-to-left blocks.
                format.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
            }
            return format;
        }
        #endregion
    }
}
