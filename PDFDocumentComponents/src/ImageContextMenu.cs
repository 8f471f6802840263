/*
 * Builds the context menu for an image element by adding crop, transparency and a Turn submenu
 * with three rotations to the base menu's items. createCommand makes the five commands, and each
 * Update rebinds them to the current document presenter and element, so they act on the element
 * assigned at the last Update. The UIElement setter rejects elements whose body isn't an
 * ImageBase. Instance hands out one shared menu.
 */
using PDFDocumentComponents.Properties;
using System;
using System.Windows.Forms;
namespace PDFDocumentComponents
{
    public class ImageContextMenu : UIElementContextMenu
    {
        /// <summary>
        /// Created lazily by Instance; later presenter arguments are ignored once it exists.
        /// </summary>
        private static ImageContextMenu instance;
        private CropCommand crop;
        private ChangeIsTransparent transparent;
        private ChangeImageRotationCommand  rotate90;
        private ChangeImageRotationCommand  rotate180;
        private ChangeImageRotationCommand  rotate270;
        
        public ImageContextMenu(MainAppPresenter appPresenter) : base(appPresenter)
        {
        }

        public override UIElement UIElement
        {
            get
            {
                return base.UIElement;
            }
            set
            {
                // Null passes and clears the element; any other value whose Body isn't an
                // ImageBase throws before the base stores it.
                if ( value != null && !(value.Body is ImageBase))
                {
                    throw new ArgumentException("not valid type");
                }
                base.UIElement = value;
            }
        }

        /// <summary>
        /// No locking, so the presenter given on the first call is the one the shared menu keeps.
        /// </summary>
        public static UIElementContextMenu Instance(MainAppPresenter appPresenter)
        {
            if (instance == null)
            {
                instance = new ImageContextMenu(appPresenter);
            }
            return instance;
        }

        #region protected function

        public override void Update()
        {
            // With no items built yet there is nothing to refresh, and the commands are not
            // rebound.
            if (m_items == null)
            {
                return;
            }
            base.Update();

            // Runs after base.Update, so the commands receive m_docPresenter and m_element as the
            // base left them.
            configureCommandDocumentPresenter();
            configureCommandImage();
        }

        protected override void createCommand()
        {
            // The base commands are created first, then the image commands, which the factory
            // methods below hand to their menu items.
            base.createCommand();
            crop = new CropCommand();
            transparent = new ChangeIsTransparent();
            // Rotate_270 backs the counter-clockwise item, not a separate 270 entry.
            rotate90 = new ChangeImageRotationCommand(Rotation.Rotate_90);
            rotate180 = new ChangeImageRotationCommand(Rotation.Rotate_180);
            rotate270 = new ChangeImageRotationCommand(Rotation.Rotate_270);
        }

        protected override ToolStripItem[] specialCreate()
        {
            // Same items as the filler variant, but with a leading separator.
            return new ToolStripItem[]{ createToolStripSeparator() , createCropMenuItem() , createTransparentMenuItem() , createTurnMenuItem() };
        }

        protected override ToolStripItem[] specialCreateForFiller()
        {
            return new ToolStripItem[] { createCropMenuItem(), createTransparentMenuItem(), createTurnMenuItem() };
        }
        #endregion

        #region private function
        private void configureCommandDocumentPresenter()
        {
            crop.DocumentPresenter = m_docPresenter; 
            transparent.DocumentPresenter = m_docPresenter;
            rotate90.DocumentPresenter = m_docPresenter;
            rotate180.DocumentPresenter = m_docPresenter;
            rotate270.DocumentPresenter = m_docPresenter;
        }

        private void configureCommandImage()
        {
            crop.Image = m_element;
            transparent.Image = m_element;
            rotate90.Image = m_element;
            rotate180.Image = m_element;
            rotate270.Image = m_element;
        }

        #region factory
        private MyToolStripMenuItem createCropMenuItem()
        {
            // Only the crop item uses the overload that also takes an icon file name.
            MyToolStripMenuItem result = createMyToolStripMenuItem(Resource.CROP, "crop.png", crop);
            return result;
        }

        private MyToolStripMenuItem createTransparentMenuItem()
        {
            MyToolStripMenuItem result = createMyToolStripMenuItem(Resource.TRANSPARENTPICTURE, transparent);
            return result;
        }

        private MyToolStripMenuItem createTurnMenuItem()
        {
            // This item carries no command; it only opens the submenu, listing right, left, then
            // 180.
            MyToolStripMenuItem result = new MyToolStripMenuItem();
            result.DropDownItems.Add(createTurnRightMenuItem());
            result.DropDownItems.Add(createTurnLeftMenuItem());
            result.DropDownItems.Add(createTurnTwiceMenuItem());
            result.Text = Resource.TURN;
            return result;
        }

        private MyToolStripMenuItem createTurnRightMenuItem()
        {
            MyToolStripMenuItem result =  createMyToolStripMenuItem(Resource.TURN90CW, rotate90);
            return result;
        }

        private MyToolStripMenuItem createTurnTwiceMenuItem()
        {
            MyToolStripMenuItem result = createMyToolStripMenuItem(Resource.TURN180, rotate180);
            return result;
        }

        private MyToolStripMenuItem createTurnLeftMenuItem()
        {
            MyToolStripMenuItem result = createMyToolStripMenuItem(Resource.TURN90CCW, rotate270);
            return result;
        }
        #endregion
        
        #endregion
    }
}
