using System.Drawing.Printing;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Page properties - 'view' on PageSettings.
    /// </summary>
    public class PageProperties : PageSettings
    {
        private string m_pageName;
        /// <summary>
        /// Kept apart from PageSettings' paper size. The page setup form sets both together
        /// whenever a format is chosen.
        /// </summary>
        private PaperKind m_paperKind;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public PageProperties()
        {
        }

        #region Properties

        /// <summary>
        /// Paper kind.
        /// </summary>
        public PaperKind PaperKind
        {
            get { return m_paperKind; }
            set { m_paperKind = value; }
        }

        /// <summary>
        /// Page name.
        /// </summary>
        public string Name
        {
            get { return m_pageName; }
            set { m_pageName = value; }
        }
        #endregion

        /// <summary>
        /// Gets the details of this page properties.
        /// </summary>
        /// <returns>Name of the page properties.</returns>
        public override string ToString()
        {
            // Used as the entry text in the page drop-down.
            return Name;
        }
    }
}
