/*
 * Builds the single context menu for a selection of several braces. It adds a color submenu and a
 * rotation submenu with four fixed directions to the shapes menu. createCommand makes one rotation
 * command per direction, and specialCreate turns them into menu items. Update gives each command
 * the current document presenter and the selected list. Every element in a list must have a
 * BraceBase body.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    public class BracesContextMenu : ShapesContextMenu
    {
        public BracesContextMenu(MainAppPresenter appPresenter)
            : base(appPresenter)
        {
        }

        public override List<UIElement> UIElements
        {
            get
            {
                return base.UIElements;
            }
            set
            {
                // A null list passes through, and so does an empty one. Otherwise the first
                // element without a BraceBase body throws before the base list is replaced.
                if (value != null)
                {
                    for (int i = 0; i < value.Count; i++)
                    {
                        if (!(value[i].Body is BraceBase))
                            throw new ArgumentException("not valid type");
                    }
                }

                base.UIElements = value;
            }
        }

        /// <summary>
        /// The first call creates the menu with the given presenter; later calls return it and
        /// ignore their argument.
        /// </summary>
        public static new UIElementsContextMenu Instance(MainAppPresenter appPresenter)
        {
            if (m_instance == null)
                m_instance = new BracesContextMenu(appPresenter);

            return m_instance;
        }

        public override void Update()
        {
            // Before the items exist the commands have not been made, so nothing is done.
            if (m_items == null)
                return;

            base.Update();
            // The rotation commands belong to this class, so each update passes them the presenter
            // and selection.
            updateDocPresenter();
            updateElement();
        }


        #region Protected Methods

        protected override void createCommand()
        {
            base.createCommand();

            // Quarter-turn directions: left 0, top 90, right 180, bottom 270 degrees.
            m_leftCommand = new ChangeFixedRotationBracesCommand();
            m_leftCommand.Angle = 0.0f;

            m_topCommand = new ChangeFixedRotationBracesCommand();
            m_topCommand.Angle = 90.0f;

            m_rightCommand = new ChangeFixedRotationBracesCommand();
            m_rightCommand.Angle = 180.0f;

            m_bottomCommand = new ChangeFixedRotationBracesCommand();
            m_bottomCommand.Angle = 270.0f;
        }

        protected override ToolStripItem[] specialCreate()
        {
            // Brace-specific part of the menu: a separator, the color submenu, another separator,
            // then the rotation submenu.
            ToolStripItem[] items = new ToolStripItem[]{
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
            // All four commands receive the same selection list, so whichever direction is picked
            // acts on every selected brace.
            m_leftCommand.Braces = m_elements;
            m_topCommand.Braces = m_elements;
            m_rightCommand.Braces = m_elements;
            m_bottomCommand.Braces = m_elements;
        }

        private MyToolStripMenuItem createColorMenuItem()
        {
            MyToolStripMenuItem menuItem = new MyToolStripMenuItem();
            menuItem.DropDownItems.AddRange(new ToolStripItem[]{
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
            menuItem.DropDownItems.AddRange(new ToolStripItem[]{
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
        private static BracesContextMenu m_instance;
        private ChangeFixedRotationBracesCommand m_leftCommand;
        private ChangeFixedRotationBracesCommand m_topCommand;
        private ChangeFixedRotationBracesCommand m_rightCommand;
        private ChangeFixedRotationBracesCommand m_bottomCommand;

        #endregion
    }
}
