/*
 * Brightness and contrast filter command; the base class does all the work, with the type fixed to
 * BrightnessContrast.
 */
using AForge.Imaging.Filters;

namespace PDFDocumentComponents
{
    public class BrightnessContrastCommand : BaseFilterCommand
    {
        public BrightnessContrastCommand()
            : base(FiltersType.BrightnessContrast)
        {
        }

        #region Public Methods

        /// <summary>
        /// Creates on first use the one shared instance that the other filter commands link to.
        /// </summary>
        public static BrightnessContrastCommand Instance()
        {
            if (m_instance == null)
                m_instance = new BrightnessContrastCommand();

            return m_instance;
        }
        #endregion

        #region Private Field

        private static BrightnessContrastCommand m_instance;
        #endregion
    }
}
