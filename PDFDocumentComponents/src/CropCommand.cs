namespace PDFDocumentComponents
{
    /// <summary>
    /// Turns the crop mode of the image's page on or off: the image gets a crop border
    /// (PagePresenter.BeginCropImage) or its plain border back (PagePresenter.EndCropImage). The
    /// crop itself is recorded by CroppingRectChangedCommand; the command is checked while the
    /// page crops.
    /// </summary>
    public class CropCommand : Command
    {
        private UIElement m_element;

        public CropCommand()
        {
        }

        public UIElement Image
        {
            set
            {
                // Null is accepted and leaves the command disabled; any body that is not an
                // ImageBase is rejected here.
                if (value != null && !(value.Body is ImageBase))
                {
                    throw new System.ArgumentException("not valid type");
                }
                m_element = value;
            }
        }

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }
            PagePresenter presenter = getPagePresenter();
            if (presenter.Mode == Mode.Cropping)
            {
                presenter.EndCropImage();
            }
            else
            {
                presenter.BeginCropImage();
            }
            checkCheckState();
        }

        protected override void checkEnableState()
        {
            Enabled = (getPagePresenter() != null);
        }

        protected override void checkCheckState()
        {
            PagePresenter presenter = getPagePresenter();
            Checked = (presenter != null && presenter.Mode == Mode.Cropping);
        }

        private PagePresenter getPagePresenter()
        {
            if (m_docPresenter == null || m_element == null || m_element.Body.Page == null)
            {
                return null;
            }
            return m_docPresenter.GetPagePresenter(m_element.Body.Page);
        }
    }
}
