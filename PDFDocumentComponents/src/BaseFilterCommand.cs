/*
 * Runs image filters on the picture of a page's background element. Each instance is bound to one
 * FiltersType and edits the Bitmap of an element whose body is an image, showing or hiding the
 * filter panel through the MainAppPresenter. Execute first links the other filter singletons to
 * this command and toggles the panel. It then rewires the panel's events and, for the quarter
 * turn, rotates the picture at once; after that the panel calls back to preview, apply or cancel.
 * Commands share the current picture through ImageElementChanged: whenever one commits a change,
 * the commands listening to it copy its baseImage, so the next filter starts from the edited
 * picture.
 */
using System;
using AForge.Imaging.Filters;
using System.Drawing;

namespace PDFDocumentComponents
{
    public class BaseFilterCommand : ElementCommandWithoutSizeChanging, IFilterCommand
    {
        #region IFilterCommand Members

        /// <summary>
        /// Raised after the quarter turn and after the panel's final ImageChanged; commands that
        /// were given this one as IFilterCommand listen to it and take its baseImage.
        /// </summary>
        public event EventHandler ImageElementChanged;

        /// <summary>
        /// Write-only link to another filter command. The old command's handler is removed before
        /// the new one's is added, so this command follows only the latest source; the same command
        /// again returns early, and null just detaches.
        /// </summary>
        public IFilterCommand IFilterCommand
        {
            set
            {
                if (m_filterCommand == value)
                    return;

                if (m_filterCommand != null)
                    m_filterCommand.ImageElementChanged -= new EventHandler(m_filterCommand_ImageElementChanged);

                m_filterCommand = value;
                if (m_filterCommand != null)
                    m_filterCommand.ImageElementChanged += new EventHandler(m_filterCommand_ImageElementChanged);
            }
        }

        /// <summary>
        /// Must be set before Element or Execute hands it the picture, since setFiltersPanelEvents
        /// does nothing while it is null and setImage calls ApplyFilter on it.
        /// </summary>
        public IFilterPanel FilterPanel
        {
            get
            {
                return m_filterPanel;
            }
            set
            {
                m_filterPanel = value;
            }
        }

        /// <summary>
        /// Used by Execute, changeVisibleForm and setImage without a null check, so it has to be
        /// set before any of them runs.
        /// </summary>
        public MainAppPresenter AppPresenter
        {
            set
            {
                m_appPresenter = value;
            }
        }

        /// <summary>
        /// Only stored here; checkCheckState reads it to choose the page background as Element, or
        /// null when no page is set.
        /// </summary>
        public GraphicsPage Page
        {
            set
            {
                if (m_page == value)
                    return;

                m_page = value;
            }
        }

        public UIElement Element
        {
            get
            {
                return m_element;
            }
            set
            {
                if (m_element == value)
                    return;

                // A new element whose Body is not ImageBase is rejected.
                if (value != null && !(value.Body is ImageBase))
                    throw new ArgumentException("not valid type");

                m_element = value;

                if (m_element != null)
                {
                    // The working picture starts as the element's current image; an image that is
                    // not a Bitmap gives null.
                    baseImage = (m_element.Body as GraphicsImage).Image as Bitmap;
                    // Passes the new picture to the panel, if one is set, with its handlers
                    // attached once.
                    setFiltersPanelEvents();
                }

                // Runs even when the element became null, so the command becomes disabled.
                checkEnableState();
            }
        }

        /// <summary>
        /// Order matters: the other filters are linked and marked hidden first, then this panel is
        /// toggled, then the panel gets the current baseImage before the type-specific step runs.
        /// </summary>
        public override void Execute(bool addToHistory)
        {
            setIFilterCommand(this, m_type);
            changeVisibleForm();
            setFiltersPanelEvents();
            switch (m_type)
            {
                case FiltersType.Crop:
                    {
                        // Crop only resolves the page presenter here; the cropping itself happens
                        // when the panel reports a change.
                        setCropPresenter();
                        break;
                    }
                case FiltersType.RotationClockwise:
                    {
                        // The negative angle gives the clockwise quarter turn; Apply returns a new
                        // bitmap sized to the turned picture, so a 200x100 picture comes back
                        // 100x200.
                        RotateBilinear filter = new RotateBilinear(-90);
                        baseImage = filter.Apply(baseImage);
                        (m_element.Body as GraphicsImage).Image = baseImage;
                        m_appPresenter.SelectImage(m_element.Body as GraphicsImage);
                        // The linked commands take the turned picture.
                        if (ImageElementChanged != null)
                            ImageElementChanged(this, new EventArgs());
                        break;
                    }
            }
        }

        /// <summary>
        /// Resolves the page presenter first, so the crop control type is set on the presenter of
        /// the element's page.
        /// </summary>
        public void SetCropingControl(CropingControlType cropType)
        {
            setCropPresenter();
            PagePresenter.SetCropTypeControl(cropType);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// The type stays fixed for the life of the command and selects the panel shown, the
        /// Execute branch and the setImage path.
        /// </summary>
        public BaseFilterCommand(FiltersType type)
        {
            m_type = type;
        }

        protected PagePresenter PagePresenter
        {
            get
            {
                return m_pagePresenter;
            }
        }

        protected MainAppPresenter m_appPresenter;
        protected GraphicsPage m_page;
        #endregion

        #region Private Field

        /// <summary>
        /// Picture saved by checkEnableState while the command is enabled; cancelImageChanged puts
        /// it back on the element.
        /// </summary>
        private Bitmap m_elementImage;

        /// <summary>
        /// The picture the filters work on. It is replaced by each applied filter and by linked
        /// commands through ImageElementChanged.
        /// </summary>
        protected Bitmap baseImage
        {
            get
            {
                return m_imageForFilter;
            }
            set
            {
                m_imageForFilter = value;
            }
        }

        private IFilterPanel m_filterPanel;
        private IFilterCommand m_filterCommand;
        private bool m_visible;
        private PagePresenter m_pagePresenter;
        private Bitmap m_imageForFilter;

        protected FiltersType m_type;
        #endregion

        #region Protected Methods
        protected override void checkEnableState()
        {
            Enabled = (m_element != null && m_element.Body is ImageBase);

            // The snapshot is taken only while enabled, so a later cancel restores the picture as
            // it was at that point.
            if (Enabled == true)
                m_elementImage = baseImage;
        }

        /// <summary>
        /// Tracks whether this command's panel is shown; changeVisibleForm flips it, and
        /// setIFilterCommand clears it on the other commands without hiding anything itself.
        /// </summary>
        protected bool isVisible
        {
            get
            {
                return m_visible;
            }
            set
            {
                m_visible = value;
            }
        }

        /// <summary>
        /// The quarter turn has no panel, so it has no checked state; every filter follows the
        /// page background.
        /// </summary>
        protected override void checkCheckState()
        {
            if (FiltersType.RotationClockwise != m_type)
                Checked = isVisible;

            // When the background differs from the current element, this re-reads its picture into
            // baseImage and refreshes the panel.
            updatePageElement();
        }

        /// <summary>
        /// Example: when the panel is hidden, the first call shows it for m_type and sets isVisible
        /// to true; the second call hides the filters and sets it back to false.
        /// </summary>
        protected virtual void changeVisibleForm()
        {
            if (!isVisible)
                m_appPresenter.FiltersShow(m_type);
            else
                m_appPresenter.FiltersHide();

            isVisible = !isVisible;
        }

        /// <summary>
        /// Removing before adding keeps each handler attached once, however often this runs; the
        /// panel's Image is set while the handlers are detached.
        /// </summary>
        protected void setFiltersPanelEvents()
        {
            if (m_filterPanel != null)
            {
                m_filterPanel.ImageChanged -= new EventHandler(ImageChanged);
                m_filterPanel.CancelImageChanged -= new EventHandler(cancelImageChanged);
                m_filterPanel.ApplyImageChanged -= new EventHandler(applyImageChanged);

                m_filterPanel.Image = baseImage;

                m_filterPanel.ImageChanged += new EventHandler(ImageChanged);
                m_filterPanel.CancelImageChanged += new EventHandler(cancelImageChanged);
                m_filterPanel.ApplyImageChanged += new EventHandler(applyImageChanged);
            }
        }

        /// <summary>
        /// Needs a non-null Element. It keeps the old presenter when the body's page is not a
        /// GraphicsPage, and otherwise looks the presenter up through m_docPresenter.
        /// </summary>
        protected void setCropPresenter()
        {
            GraphicsPage page = m_element.Body.Page as GraphicsPage;
            if (page == null)
                return;

            PagePresenter pagePresenter = m_docPresenter.GetPagePresenter(page);

            if (m_pagePresenter == pagePresenter)
                return;

            m_pagePresenter = pagePresenter;
        }

        /// <summary>
        /// Copies the picture of the command that raised the event, so this command's next filter
        /// starts from it.
        /// </summary>
        protected void m_filterCommand_ImageElementChanged(object sender, EventArgs e)
        {
            baseImage = (sender as BaseFilterCommand).baseImage;
        }

        /// <summary>
        /// Every filter singleton except the one for the given type gets this command as its source
        /// and is marked hidden; the crop command also drops its crop control.
        /// </summary>
        protected void setIFilterCommand(IFilterCommand command, FiltersType type)
        {
            if (type != FiltersType.BrightnessContrast)
            {
                BrightnessContrastCommand.Instance().IFilterCommand = this;
                BrightnessContrastCommand.Instance().isVisible = false;
            }

            if (type != FiltersType.Gamma)
            {
                GammaCommand.Instance().IFilterCommand = this;
                GammaCommand.Instance().isVisible = false;
            }

            if (type != FiltersType.Rotation)
            {
                RotationCommand.Instance().IFilterCommand = this;
                RotationCommand.Instance().isVisible = false;
            }

            if (type != FiltersType.RotationClockwise)
            {
                RotationClockwiseCommand.Instance().IFilterCommand = this;
                RotationClockwiseCommand.Instance().isVisible = false;
            }

            if (type != FiltersType.Crop)
            {
                CropImageCommand.Instance().IFilterCommand = this;
                CropImageCommand.Instance().isVisible = false;
                CropImageCommand.Instance().IsAddCropControl = false;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Apply filter.
        /// </summary>
        protected virtual void setImage()
        {
            // Every type except Crop takes the panel's filtered bitmap, puts it on the element and
            // then refreshes the parent page.
            if (m_type != FiltersType.Crop)
            {
                baseImage = m_filterPanel.ApplyFilter();

                (m_element.Body as GraphicsImage).Image = baseImage;
                updateParentPage(true);

                return;
            }

            // For Crop the page is refreshed before the cropped picture is applied and the image
            // reselected.
            updateParentPage(true);

            // The cropped picture is kept as the base, so the linked commands go on from it.
            baseImage = FilterPanel.ApplyFilter();
            (Element.Body as GraphicsImage).Image = baseImage;
            m_appPresenter.SelectImage(Element.Body as GraphicsImage);
        }
        #endregion

        #region Private Event Handlers
        /// <summary>
        /// Apply keeps the panel open and isVisible unchanged; linked commands are not told of the
        /// change.
        /// </summary>
        private void applyImageChanged(object sender, EventArgs e)
        {
            setImage();
        }

        /// <summary>
        /// Cancel toggles the panel closed and restores the picture saved by checkEnableState.
        /// </summary>
        private void cancelImageChanged(object sender, EventArgs e)
        {
            changeVisibleForm();
            (m_element.Body as GraphicsImage).Image = m_elementImage;
        }

        /// <summary>
        /// The final change: the filter is applied, the panel is toggled closed, and the linked
        /// commands copy the new baseImage.
        /// </summary>
        private void ImageChanged(object sender, EventArgs e)
        {
            setImage();
            changeVisibleForm();

            if (ImageElementChanged != null)
                ImageElementChanged(this, new EventArgs());
        }
        #endregion

        /// <summary>
        /// The Element setter returns early when the background is already the current element.
        /// </summary>
        private void updatePageElement() { Element = m_page != null ? m_page.Background : null; }
    }
}
