/*
 * Keeps two toolbar settings tied to one required presenter: the item display style (Image at
 * first) and whether icons are small (false at first). Each setter stores a new value and then
 * raises its own event, and assigning the value already held raises nothing.
 */
using System;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Holds the toolbar display settings of the main window and notifies listeners when one
    /// changes.
    /// </summary>
    public class ToolbarCustomization
    {
        public event EventHandler DisplayStyleChanged;
        public event EventHandler SmallIconsChanged;

        private MainAppPresenter m_appPresenter;
        private ToolStripItemDisplayStyle m_displayStyle = ToolStripItemDisplayStyle.Image;
        private bool m_smallIcons = false;

        /// <summary>
        /// A null presenter throws ArgumentNullException, so AppPresenter is never null once an
        /// instance exists.
        /// </summary>
        public ToolbarCustomization(MainAppPresenter appPresenter)
        {
            if (null == appPresenter)
            {
                throw new ArgumentNullException("appPresenter");
            }
            m_appPresenter = appPresenter;
        }

        /// <summary>
        /// The application presenter whose toolbars follow these settings.
        /// </summary>
        public MainAppPresenter AppPresenter
        {
            get { return m_appPresenter; }
        }

        public ToolStripItemDisplayStyle DisplayStyle
        {
            get { return m_displayStyle; }
            set
            {
                if (m_displayStyle == value)
                {
                    return;
                }
                m_displayStyle = value;
                // Raised after the field is stored, so a handler reading DisplayStyle already sees
                // the new style.
                if (null != DisplayStyleChanged)
                {
                    DisplayStyleChanged(this, new EventArgs());
                }
            }
        }

        public bool SmallIcons
        {
            get { return m_smallIcons; }
            set
            {
                // Setting true twice fires SmallIconsChanged only on the first assignment.
                if (m_smallIcons == value)
                {
                    return;
                }
                m_smallIcons = value;
                if (null != SmallIconsChanged)
                {
                    SmallIconsChanged(this, new EventArgs());
                }
            }
        }
    }
}
