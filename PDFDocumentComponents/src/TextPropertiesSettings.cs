/*
 * Connects the Properties panel to the text blocks in both directions. Each setter stores the
 * value, tells the commands container which property changed, then raises PropertiesChanged.
 * Because a setter returns early when the value is equal, the container can write block state back
 * through the same setters without starting commands or events again. MaxLength and CharPitch have
 * no setters and report changes through their own ValueChanged events, which the constructor
 * subscribes to. The nested converter and editor control how Format is shown and edited in the
 * grid.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;

namespace PDFDocumentComponents
{
    /// <summary>
    /// The object the Properties panel shows for the selected text blocks. A value the user
    /// changes is handed to the commands container, which runs the matching command; the
    /// container writes the state read from the blocks back the same way, and the commands then
    /// find nothing to do.
    /// </summary>
    public class TextPropertiesSettings
    {
        #region Fields

        /// <summary>
        /// Null until the container assigns itself through CommandsConatiner; until then setters
        /// only store values and raise PropertiesChanged.
        /// </summary>
        private TextPropertiesCommandsContainer m_commandsContainer;
        private bool m_showBorder;
        private bool m_isEditBox;
        private bool m_rightToLeft;
        private bool m_wordWrap;
        private bool m_multilineText;
        private TextOrientation m_textOrientation = TextOrientation.HORIZONTALLEFTRIGTH;
        private Format m_format = Format.Empty;
        /// <summary>
        /// Created once here and never replaced by any setter, so the ValueChanged subscription
        /// made in the constructor stays attached for the life of this object.
        /// </summary>
        private MaxLengthData m_maxLength = new MaxLengthData(false, -1);
        private CharPitchData m_charPitch = new CharPitchData(false, 0);
        private float m_lineSpacing;
        private string m_objectName = String.Empty;

        #endregion

        #region Constructors

        public TextPropertiesSettings()
        {
            // Without these subscriptions, edits made inside the MaxLength and CharPitch objects
            // would reach neither the container nor PropertiesChanged, because the grid changes
            // them in place instead of through a setter here.
            m_maxLength.ValueChanged += new EventHandler(m_maxLength_ValueChanged);
            m_charPitch.ValueChanged += new EventHandler(m_charPitch_ValueChanged);
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised after any property has changed, so the grid can show the new values.
        /// </summary>
        public event EventHandler PropertiesChanged;

        #endregion

        #region Properties

        /// <summary>
        /// The container that runs the commands; set by the container itself.
        /// </summary>
        [Browsable(false)]
        public TextPropertiesCommandsContainer CommandsConatiner
        {
            // Write-only and hidden from the grid, so the panel never shows the container as a
            // property.
            set { m_commandsContainer = value; }
        }

        [LocalisedDisplayName("OBJECTNAME")]
        [TypeConverter(typeof(FieldNameTypeConverter))]
        public string ObjectName
        {
            get { return m_objectName; }
            set
            {
                // The equality guard is what stops a write-back loop: when the container pushes
                // the block's current name here, nothing is forwarded and no event is raised.
                if (m_objectName == value) return;
                m_objectName = value;
                if (null != m_commandsContainer) m_commandsContainer.ObjectName_ValueChaged();
                raisePropertiesChanged();
            }
        }

        [LocalisedDisplayName("SHOWBORDER")]
        [TypeConverter(typeof(BooleanTypeConverter))]
        public bool ShowBorder
        {
            get { return m_showBorder; }
            set
            {
                // The same guard pattern as ObjectName: an unchanged value makes no container call
                // and raises no event.
                if (m_showBorder == value) return;
                m_showBorder = value;
                if (null != m_commandsContainer) m_commandsContainer.ShowBorder_ValueChaged();
                raisePropertiesChanged();
            }
        }

        [LocalisedDisplayName("ISEDITBOX")]
        [TypeConverter(typeof(BooleanTypeConverter))]
        public bool IsEditBox
        {
            get { return m_isEditBox; }
            set
            {
                if (m_isEditBox == value) return;
                m_isEditBox = value;
                if (null != m_commandsContainer) m_commandsContainer.IsEditBox_ValueChaged();
                raisePropertiesChanged();
            }
        }

        [LocalisedDisplayName("RIGHTTOLEFT")]
        [TypeConverter(typeof(BooleanTypeConverter))]
        public bool RightToLeft
        {
            get { return m_rightToLeft; }
            set
            {
                if (m_rightToLeft == value) return;
                m_rightToLeft = value;
                if (null != m_commandsContainer) m_commandsContainer.RightToLeft_ValueChaged();
                raisePropertiesChanged();
            }
        }

        [LocalisedDisplayName("WORDWRAP")]
        [TypeConverter(typeof(BooleanTypeConverter))]
        public bool WordWrap
        {
            get { return m_wordWrap; }
            set
            {
                if (m_wordWrap == value) return;
                m_wordWrap = value;
                if (null != m_commandsContainer) m_commandsContainer.WordWrap_ValueChaged();
                raisePropertiesChanged();
            }
        }

        [LocalisedDisplayName("MULTILINE")]
        [TypeConverter(typeof(BooleanTypeConverter))]
        public bool MultilineText
        {
            get { return m_multilineText; }
            set
            {
                if (m_multilineText == value) return;
                m_multilineText = value;
                if (null != m_commandsContainer) m_commandsContainer.MultilineText_ValueChaged();
                raisePropertiesChanged();
            }
        }

        [LocalisedDisplayName("ORIENTATION")]
        [TypeConverter(typeof(EnumTypeConverter))]
        public TextOrientation TextOrientation
        {
            get { return m_textOrientation; }
            set
            {
                // The default set on the field is HORIZONTALLEFTRIGTH, so writing that value first
                // does nothing.
                if (m_textOrientation == value) return;
                m_textOrientation = value;
                if (null != m_commandsContainer) m_commandsContainer.TextOrientation_ValueChaged();
                raisePropertiesChanged();
            }
        }

        [LocalisedDisplayName("FORMAT")]
        [TypeConverter(typeof(FormatConverter))]
        [Editor(typeof(FormatEditor), typeof(UITypeEditor))]
        public Format Format
        {
            get { return m_format; }
            set
            {
                // Compared with Equals rather than ==, so the check follows Format's own equality;
                // a format that is equal but is a different instance is ignored.
                if (m_format.Equals(value)) return;
                m_format = value;
                if (null != m_commandsContainer) m_commandsContainer.Format_ValueChaged();
                raisePropertiesChanged();
            }
        }

        /// <summary>
        /// The limit is changed through the object's own properties; see m_maxLength_ValueChanged.
        /// </summary>
        [LocalisedDisplayName("MAXLENGTH")]
        public MaxLengthData MaxLength
        {
            get { return m_maxLength; }
        }

        /// <summary>
        /// The pitch is changed through the object's own properties; see m_charPitch_ValueChanged.
        /// </summary>
        [LocalisedDisplayName("CHARPITCH")]
        public CharPitchData CharPitch
        {
            get { return m_charPitch; }
        }

        [LocalisedDisplayName("LINESPACING")]
        public float LineSpacing
        {
            get { return m_lineSpacing; }
            set
            {
                // An exact float comparison: any difference, however small, is forwarded to the
                // container.
                if (m_lineSpacing == value) return;
                m_lineSpacing = value;
                if (null != m_commandsContainer) m_commandsContainer.LineSpacing_ValueChaged();
                raisePropertiesChanged();
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Sender is ignored; any ValueChanged from the MaxLength object is reported as a
        /// max-length change.
        /// </summary>
        private void m_maxLength_ValueChanged(object sender, EventArgs e)
        {
            if (null != m_commandsContainer) m_commandsContainer.MaxLength_ValueChaged();
            raisePropertiesChanged();
        }

        private void m_charPitch_ValueChanged(object sender, EventArgs e)
        {
            if (null != m_commandsContainer) m_commandsContainer.CharPitch_ValueChaged();
            raisePropertiesChanged();
        }

        private void raisePropertiesChanged()
        {
            if (null != PropertiesChanged)
            {
                // A new EventArgs object is created for each raise; subscribers get no detail
                // about which property changed.
                PropertiesChanged(this, new EventArgs());
            }
        }

        #endregion

        #region Format in the grid

        /// <summary>
        /// Shows a format as its formula, or else as its template.
        /// </summary>
        private class FormatConverter : TypeConverter
        {
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                // Only the conversion of a Format to string is handled; every other conversion is
                // left to the base TypeConverter.
                if (destinationType == typeof(string) && value is Format)
                {
                    Format format = (Format)value;
                    // For example, a format with ContainsFormula set shows FormulaValue in the
                    // grid, and one without it shows FormatTemplate.
                    return format.ContainsFormula ? format.FormulaValue : format.FormatTemplate;
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }

        /// <summary>
        /// Edits a format in the format dialog of the Format command.
        /// </summary>
        private class FormatEditor : UITypeEditor
        {
            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                // Modal makes the grid show a button that opens the dialog, rather than a
                // drop-down.
                return UITypeEditorEditStyle.Modal;
            }

            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                // The cast throws if the grid passes anything but a Format.
                Format format = (Format)value;
                // The original value goes in as the first argument and the local copy by ref.
                // Whatever ChangeFormula leaves in the copy is returned, and the grid assigns it
                // through the Format setter, where the Equals guard drops an unchanged result.
                ChangeFormatCommand.ChangeFormula((Format)value, ref format);
                return format;
            }
        }

        #endregion
    }
}
