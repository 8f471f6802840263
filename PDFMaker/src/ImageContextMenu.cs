/*
 * Context menu for image elements. It adds a separator and a crop entry after the common element
 * entries from the base class. The element setter rejects bodies that are not images, and Update
 * points the crop command at the current element's image. The menu is a lazily created shared
 * instance.
 */
using System;
using System.Windows.Forms;

using PDFDocumentComponents;
using PDFMaker;
using PDFMaker.Properties;

namespace PDFMaker
{
    class ImageContextMenu :  UIElementContextMenu
    {
        private static ImageContextMenu m_instance;

        private CropCommand m_cropCommand;
        
        #region ** Construction

         public ImageContextMenu()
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

            // Null is allowed, which clears the element. Any other element must have an ImageBase
            // body, or ArgumentException is thrown before the base stores it.
            set
            {
                if (null != value)
                {
                    if (!(value.Body is ImageBase)) throw new ArgumentException("not valid type");
                }
                base.UIElement = value;
            }
        }

        #endregion

        #region ** Methods

        /// <summary>
        /// Returned as the base context-menu type. It creates the menu on first call and reuses it
        /// afterwards.
        /// </summary>
        public static UIElementContextMenu Instance()
        {
            if(null == m_instance)
            {
                m_instance = new ImageContextMenu();
            }

            return m_instance;
        } //method

        /// <summary>
        /// Skipped until m_items is set. The base refresh runs first, then the crop command gets
        /// the image.
        /// </summary>
        public override void Update()
        {
            if (null == m_items) return;

            base.Update();
            setImage();
        }

        /// <summary>
        /// The base commands are created before the crop command.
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
                createCropToolStripMenuItem(),
            };

            return items;
        }

        #endregion

        #region ** Local methods

        /// <summary>
        /// The crop command gets null when no element is set.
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

        private MyToolStripMenuItem createCropToolStripMenuItem()
        {
            MyToolStripMenuItem item =
                createMyToolStripMenuItem(Resource.CROP, "crop.png", m_cropCommand);
            return item;
        } //method

        #endregion
    } //class
} //namespace
