namespace PDFDocumentComponents
{
    /// <summary>
    /// Command that crops image from document using some cropping rule.
    /// Command is being accessed by filter panel.
    /// </summary>
    /// <seealso cref="PDFDocumentComponents.Command" />
    public class CropImageCommand : BaseFilterCommand
    {
        #region singleton part
        
        private static CropImageCommand m_instance;
        
        #endregion

        /// <summary>
        /// Set to true when the panel is about to show and false when it hides.
        /// </summary>
        private bool m_isAddCropControl;

        /// <summary>
        /// creates object
        /// </summary>
        public CropImageCommand()
            : base(FiltersType.Crop)
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is add crop control.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is add crop control; otherwise, <c>false</c>.
        /// </value>
        public bool IsAddCropControl
        {
            get { return m_isAddCropControl; }
            set
            {
                // Resets the crop presenter and active border before storing the flag, so both
                // setters clear the border first.
                setCropPresenter();
                if (PagePresenter != null)
                    PagePresenter.ResetActiveBorder();
                m_isAddCropControl = value;
            }
        }

        /// <summary>
        /// Gets singleton instance
        /// </summary>
        public static CropImageCommand Instance()
        {
            if (m_instance == null)
            {
                m_instance = new CropImageCommand();
            }
            return m_instance;
        }

        /// <inheritdoc />
        protected override void changeVisibleForm()
        {
            // isVisible is read before base toggles it, so a hidden panel switches crop mode on.
            if (!isVisible)
                IsAddCropControl = true;
            else
                IsAddCropControl = false;

            base.changeVisibleForm();
        }
    }
}
