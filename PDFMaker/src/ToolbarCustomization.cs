/*
 * Holds two toolbar appearance settings for a MainForm: the item display style and whether small
 * icons are used. A matching event is raised each time one of them actually changes. The defaults
 * are image-only display and large icons.
 */
using System;
using System.Windows.Forms;


namespace PDFMaker
{
    public class ToolbarCustomization
    {
        public event EventHandler DisplayStyleChanged;
        public event EventHandler SmallIconsChanged;

        MainForm m_form;

        public ToolbarCustomization(MainForm form)
        {
            // The form is required; null throws ArgumentNullException.
            if (null == form) throw new ArgumentNullException("form");

            m_form = form;
        }

        public MainForm Form
        {
            get 
            {
                return m_form;
            }
        }

        ToolStripItemDisplayStyle m_displayStyle = ToolStripItemDisplayStyle.Image;

        public ToolStripItemDisplayStyle DisplayStyle
        {
            get
            {
                return m_displayStyle;
            }
            set
            {
                // Assigning the current value is ignored, so listeners hear only real changes.
                if (m_displayStyle == value)
                    return;
                m_displayStyle = value;

                if (null != DisplayStyleChanged)
                    DisplayStyleChanged(this, new EventArgs());
            }
        }

        bool m_smallIcons = false;

        public bool SmallIcons
        {
            get
            {
                return m_smallIcons;
            }
            set
            {
                // The same no-op rule as DisplayStyle applies here.
                if (m_smallIcons == value)
                    return;
                m_smallIcons = value;

                if (null != SmallIconsChanged)
                    SmallIconsChanged(this, new EventArgs());
            }
        }
    }
}
