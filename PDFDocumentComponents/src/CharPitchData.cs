using System;
using System.ComponentModel;

using System.Drawing.Design;

using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace PDFDocumentComponents
{
    /// <summary>
    /// This class contains char pitch data
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class CharPitchData
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CharPitchData"/> class.
        /// </summary>
        /// <param name="stepped">use stepped char pitch</param>
        /// <param name="charStep">number of pixels between chars of multiline text</param>
        public CharPitchData(bool stepped, float charStep)
        {
            m_stepped = stepped;
            m_charStep = charStep;
        }

        #endregion Constructors

        #region Events

        /// <summary>
        /// Event which occurs when data changed
        /// </summary>
        public event EventHandler ValueChanged;

        #endregion Events

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether use stepped char pitch or not
        /// </summary>
        /// <value><c>true</c> if stepped; otherwise, <c>false</c>.</value>
        [TypeConverter(typeof(BooleanTypeConverter))]
        [LocalisedDisplayName("ENABLE_")]
        public bool Stepped
        {
            get
            {
                return m_stepped;
            }
            set
            {
                if (!setProperty(value))
                    return;

                // When stepping is switched on with no step set, the step defaults to 19. The
                // dialog uses 10 in the same situation.
                if (m_stepped == true && m_charStep == 0)
                    m_charStep = 19;

                if (ValueChanged != null)
                    ValueChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the number of pixels between chars of multiline text
        /// </summary>
        [DynamicPropertyFilter("Stepped", "TRUE")]
        [LocalisedDisplayName("VALUE")]
        public float CharStep
        {
            get
            {
                return m_charStep;
            }
            set
            {
                // The value is range-checked to 0 through 100 in setProperty, and values outside
                // that range throw.
                if (!setProperty(value))
                    return;

                if (ValueChanged != null)
                    ValueChanged(this, EventArgs.Empty);
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Both values are applied first and ValueChanged is raised at most once. A range error on
        /// charStep throws after stepped has already been changed.
        /// </summary>
        public void SetProperties(bool stepped, float charStep)
        {
            bool valueChanged = false;

            if (setProperty(stepped))
                valueChanged = true;
            if (setProperty(charStep))
                valueChanged = true;

            if (!valueChanged)
                return;

            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns whether the value actually changed, so callers raise ValueChanged only on a real
        /// change.
        /// </summary>
        bool setProperty(bool stepped)
        {
            if (m_stepped == stepped)
                return false;

            m_stepped = stepped;
            return true;
        }
        bool setProperty(float charStep)
        {
            if (charStep < 0 || charStep > 100)
                throw new ArgumentOutOfRangeException("");

            if (m_charStep == charStep)
                return false;

            m_charStep = charStep;
            return true;
        }

        #endregion Methods

        #region Inherited Methods


        /// <summary>
        /// Returns char pitch in string format: if stepped "CharStep"
        /// will be returned, "" otherwise
        /// </summary>
        public override string ToString()
        {
            // The step is shown only when stepping is enabled. For example, stepped with 19 shows
            // "19".
            if (m_stepped)
                return m_charStep.ToString();
            else
                return string.Empty;
        }

        #endregion Inherited Methods

        #region Fields

        bool m_stepped;
        float m_charStep;

        #endregion Fields
    }
}
