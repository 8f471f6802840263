/*
 * Holds an optional maximum length as an expandable property-grid value and announces edits
 * through ValueChanged. A length of -1 stands for no limit, and stored lengths stay within -1 to
 * 10000. Enabling the limit when the length is -1 fills in 10, and disabling it resets the length
 * to -1. ValueChanged is raised only when something actually changed, and SetProperties raises it
 * at most once for a combined update.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PDFDocumentComponents
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class MaxLengthData
    {
        /// <summary>
        /// Single delegate backing ValueChanged; the custom add and remove accessors combine and
        /// remove handlers on it.
        /// </summary>
        protected EventHandler m_changingAfterValueHandler = null;
        private bool m_maxLengthEnable;
        private int m_maxLength;

        public event EventHandler ValueChanged
        {
            add { m_changingAfterValueHandler = (EventHandler)Delegate.Combine(m_changingAfterValueHandler, value); }
            remove { m_changingAfterValueHandler = (EventHandler)Delegate.Remove(m_changingAfterValueHandler, value); }
        }

        public MaxLengthData(bool maxLengthEnable, int maxLength)
        {
            m_maxLengthEnable = maxLengthEnable;
            m_maxLength = maxLength;
        }

        [LocalisedDisplayName("ENABLE_")]
        [TypeConverter(typeof(BooleanTypeConverter))]
        public bool MaxLengthEnable
        {
            get { return m_maxLengthEnable; }
            set
            {
                // Setting the current value again returns early, so no event fires.
                if (!setLengthEnable(value))
                    return;

                // Keeps the two fields consistent: enabling with length -1 gives 10, and disabling
                // gives -1. These direct writes skip the range check in setMaxLength.
                if (m_maxLengthEnable)
                {
                    if (-1 == m_maxLength) 
                        m_maxLength = 10; 
                }
                else
                    if (-1 != m_maxLength)
                        m_maxLength = -1;

                if (m_changingAfterValueHandler != null)
                    m_changingAfterValueHandler(this, new EventArgs());
            }
        }

        [LocalisedDisplayName("VALUE")]
        [DynamicPropertyFilter("MaxLengthEnable", "TRUE")]
        public int MaxLength
        {
            get { return m_maxLength; }
            set
            {
                // Throws for values outside -1 to 10000 and raises the event only when the value
                // differs.
                if (!setMaxLength(value))
                    return;
                
                if (m_changingAfterValueHandler != null)
                    m_changingAfterValueHandler(this, new EventArgs());
            }
        }

        /// <summary>
        /// Unlike the property setters, this applies both values as given, without the 10 or -1
        /// adjustment, and raises ValueChanged once if either changed. An out-of-range length
        /// throws after the enable flag has already been stored, and no event is raised.
        /// </summary>
        public void SetProperties(bool enable, int maxLength)
        {
            bool updated = false;

            if (setLengthEnable(enable))
                updated = true;

            if (setMaxLength(maxLength))
                updated = true;

            if (!updated)
                return;

            if (m_changingAfterValueHandler != null)
                m_changingAfterValueHandler(this, new EventArgs());
        }
        private bool setLengthEnable(bool enable)
        {
            if (m_maxLengthEnable == enable)
                return false;

            m_maxLengthEnable = enable;
            return true;
        }
        private bool setMaxLength(int maxLength)
        {
            // Range check comes before the equality test, so an invalid value throws even when
            // nothing would change.
            if (maxLength < -1 || maxLength > 10000)
                throw new ArgumentOutOfRangeException("");

            if (m_maxLength == maxLength)
                return false;

            m_maxLength = maxLength;
            return true;
        }

        public override String ToString()
        {
            // The property grid shows the length only while the limit is enabled; for example,
            // enabled with 10 shows "10", and disabled shows an empty string.
            return m_maxLengthEnable ? m_maxLength.ToString() : String.Empty;
        }
    }
}
