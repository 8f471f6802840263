using System.Drawing.Printing;

namespace PDFDocumentComponents
{
    /// <summary>
    /// PaperSize wraper class since PaperSize has custom ToString method.
    /// </summary>
    public class PaperSize2 : PaperSize
    {
        /// <summary>
        /// Holds the kind copied from the wrapped size; the inherited Kind is not set by this
        /// class.
        /// </summary>
        private PaperKind m_paperKind;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="ps">Original paper size which needs to be wrapped.</param>
        public PaperSize2(PaperSize ps) 
        {
            // Only kind, name, height and width are copied. Height and width are in hundredths of
            // an inch.
            PaperKind = ps.Kind;
            PaperName = ps.PaperName;
            Height = ps.Height;
            Width = ps.Width;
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
        #endregion

        /// <summary>
        /// Returns the name of a represented paper size.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> containing the name of the paper.
        /// </returns>
        /// <filterpriority>1</filterpriority>
        public override string ToString()
        {
            // Overridden so a combo box lists the paper name.
            return PaperName;
        }
    }
}
