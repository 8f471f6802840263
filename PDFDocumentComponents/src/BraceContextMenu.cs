/*
 * Builds the single context menu for one brace element. It adds a color submenu and a rotation
 * submenu with four fixed directions to the shape menu. createCommand makes one rotation command
 * per direction, and specialCreate wraps them in menu items. Update hands each command the current
 * document presenter and brace. The element must have a BraceBase body, or be null.
 */
using System;
using System.Collections.Generic;

namespace PDFDocumentComponents
{
    public class BraceContextMenu : ShapeContextMenu
    {
        public BraceContextMenu(MainAppPresenter appPresenter)
            : base(appPresenter)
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
                // A null element is accepted; any other body type throws before the base setter
                // sees it.
                if(value != null && !(value.Body is BraceBase))
                    throw new ArgumentException("not valid type");
                
                base.UIElement = value;
            }
        }

        /// <summary>
        /// The first call creates the menu with the given presenter; later calls return that menu
        /// and ignore their argument. Declared new, it hides the base Instance, so the brace menu
        /// is reached only through this class.
        /// </summary>
        public static new UIElementContextMenu Instance(MainAppPresenter appPresenter)
        {
            if (m_instance == null)
                m_instance = new BraceContextMenu(appPresenter);

            return m_instance;
        }

        public override void Update()
        {
            // Before the items exist the commands have not been made, so nothing is done.
            if (m_items == null)
                return;
            
            base.Update();
            // The four rotation commands belong to this class, so each update passes them the
            // presenter and the brace here.
            updateDocPresenter();
            updateElement();
        }

        #region Protected Methods

        protected override void createCommand()
        {
            base.createCommand();

            // The directions go round in quarter turns: left 0, top 90, right 180, bottom 270
            // degrees.
            m_leftCommand = new ChangeFixedRotationBraceCommand();
            m_leftCommand.Angle = 0.0f;

            m_topCommand = new ChangeFixedRotationBraceCommand();
            m_topCommand.Angle = 90.0f;

            m_rightCommand = new ChangeFixedRotationBraceCommand();
            m_rightCommand.Angle = 180.0f;

            m_bottomCommand = new ChangeFixedRotationBraceCommand();
            m_bottomCommand.Angle = 270.0f;
        }

        protected override System.Windows.Forms.ToolStripItem[] specialCreate()
        {
            // Brace-specific part of the menu: a separator, the color submenu, another separator,
            // then the rotation submenu.
            System.Windows.Forms.ToolStripItem[] items = new System.Windows.Forms.ToolStripItem[]{
                createToolStripSeparator(),
                createColorMenuItem(),
                createToolStripSeparator(),
                createRotationMenuItem()
            };
            return items;
        }
        #endregion

        #region Private Methods

        private void updateDocPresenter()
        {
            m_leftCommand.DocumentPresenter = m_docPresenter;
            m_topCommand.DocumentPresenter = m_docPresenter;
            m_rightCommand.DocumentPresenter = m_docPresenter;
            m_bottomCommand.DocumentPresenter = m_docPresenter;
        }

        private void updateElement()
        {
            m_leftCommand.Brace = m_element;
            m_topCommand.Brace = m_element;
            m_rightCommand.Brace = m_element;
            m_bottomCommand.Brace = m_element;
        }

        /// <summary>
        /// Groups stroke color and line width under the COLOR resource text.
        /// </summary>
        private MyToolStripMenuItem createColorMenuItem()
        {
            MyToolStripMenuItem menuItem = new MyToolStripMenuItem();
            menuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]{
                createStrokeColorToolStripMenuItem(),
                createLineWidthToolStripMenuItem()
                });
            menuItem.Text = PDFDocumentComponents.Properties.Resource.COLOR;
            return menuItem;
        }

        /// <summary>
        /// Entries appear as left, top, right and bottom, each bound to its fixed-angle command.
        /// </summary>
        private MyToolStripMenuItem createRotationMenuItem()
        {
            MyToolStripMenuItem menuItem = new MyToolStripMenuItem();
            menuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]{
                createLeftDoubleItem(),
                createTopDoubleItem(),
                createRightDoubleItem(),
                createBottomDoubleItem()
                });
            menuItem.Text = PDFDocumentComponents.Properties.Resource.ROTATION;
            return menuItem;
        }

        private MyToolStripMenuItem createLeftDoubleItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(PDFDocumentComponents.Properties.Resource.LEFT, m_leftCommand);
            return item;
        }

        private MyToolStripMenuItem createTopDoubleItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(PDFDocumentComponents.Properties.Resource.TOP, m_topCommand);
            return item;
        }

        private MyToolStripMenuItem createRightDoubleItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(PDFDocumentComponents.Properties.Resource.RIGHT, m_rightCommand);
            return item;
        }

        private MyToolStripMenuItem createBottomDoubleItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(PDFDocumentComponents.Properties.Resource.BOTTOM, m_bottomCommand);
            return item;
        }
        #endregion

        #region Private Field

        /// <summary>
        /// Shared by every call to Instance.
        /// </summary>
        private static BraceContextMenu m_instance;
        private ChangeFixedRotationBraceCommand m_leftCommand;
        private ChangeFixedRotationBraceCommand m_topCommand;
        private ChangeFixedRotationBraceCommand m_rightCommand;
        private ChangeFixedRotationBraceCommand m_bottomCommand;

        #endregion
    }
}
