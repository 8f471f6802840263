/*
 * Toolbar for image elements. It appends a separator and a crop button to the common element
 * buttons from the base class. Only elements with an image body are accepted, and Update points
 * the crop command at the current element's image. The toolbar is a lazily created shared
 * instance.
 */
using System;
using System.Windows.Forms;

using PDFMaker;
using PDFMaker.Properties;
using PDFDocumentComponents;

namespace PDFMaker
{
    class ImageToolbar : UIElementToolbar
    {
        private static ImageToolbar m_instance;

        private CropCommand m_cropCommand;

        #region ** Construction

        public ImageToolbar()
            : base()
        {
            
        }

        #endregion

        #region ** Properties

        public override UIElement UIElement
        {
            get
            {
                return base.UIElement;
            }

            // Null is accepted to clear the element. A non-null element with a body that is not
            // ImageBase throws before the base stores it.
            set
            {
                if(null != value)
                {
                    if (!(value.Body is ImageBase)) throw new ArgumentException("not valid type");
                }
                base.UIElement = value;
            }
        }

        #endregion

        #region ** Methods

        /// <summary>
        /// Returned as the base toolbar type. It creates the toolbar on first call and returns the
        /// same object afterwards.
        /// </summary>
        public static UIElementToolbar Instance()
        {
            if(null == m_instance)
            {
                m_instance = new ImageToolbar();
            }

            return m_instance;
        } //method

        /// <summary>
        /// Nothing happens until m_items exists. After the base refresh, the crop command follows
        /// the current element's image.
        /// </summary>
        public override void Update()
        {
            if (null == m_items) return;

            base.Update();
            setImage();
        }

        /// <summary>
        /// The base commands are created first, then the crop command the button is built around.
        /// </summary>
        protected override void createCommand()
        {
            base.createCommand();
            m_cropCommand = new CropCommand();
        }

        protected override ToolStripItem[] specialCreate()
        {
            ToolStripItem[] items;
            items = new ToolStripItem[] {
                createToolStripSeparator(),
                createCropToolStripButton(),
            };

            return items;
        }

        #endregion

        #region ** Local methods

        /// <summary>
        /// With no element, the crop command's image becomes null.
        /// </summary>
        private void setImage()
        {
            ImageBase res = null;

            if (null != m_element)
            {
                res = m_element.Body as ImageBase;
            }

            m_cropCommand.Image = res;
        }

        private MyToolStripButton createCropToolStripButton()
        {
            MyToolStripButton button =
                    createMyToolStripButton(Resource.CROP, "crop.png", m_cropCommand);
            return button;
        } //method
	
        #endregion
    } //class
} //namespace
