namespace PDFDocumentComponents
{
    using PDFDocumentComponents.Properties;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Defines the arrows context menu. 
    /// </summary>
    public class ArrowsContextMenu : ShapesContextMenu
    {
        /// <summary>
        /// Store the instance of ArrowsContextMenu.
        /// </summary>
        private static ArrowsContextMenu s_arrowsContextMenu = null;

        /// <summary>
        /// Initializes a new instance of the ArrowsContextMenu.
        /// </summary>
        /// <param name="appPresenter">An AppPresenter.</param>
        public ArrowsContextMenu(MainAppPresenter appPresenter)
            : base(appPresenter)
        {
        }

        /// <summary>
        /// Callers call this to set UIElements.
        /// </summary>
        public override List<UIElement> UIElements
        {
            get
            {
                return base.UIElements;
            }

            set
            {
                // A null list is passed on to the base unchanged. A non-null list is rejected as a
                // whole if any item's Body is not an ArrowBase, so the base never receives a mixed
                // selection.
                if (value != null)
                {
                    for (int i = 0; i < value.Count; i++)
                    {
                        if ((value[i].Body is ArrowBase) == false)
                        {
                            throw new ArgumentException("not valid type");
                        }
                    }
                }

                base.UIElements = value;
            }
        }

        /// <summary>
        /// Returns an instance of ArrowsContextMenu.
        /// </summary>
        /// <param name="appPresenter">An AppPresenter.</param>
        /// <returns>UIElementsContextMenu.</returns>
        public static UIElementsContextMenu Instance(MainAppPresenter appPresenter)
        {
            // This is one instance shared across callers, created with the first presenter it is
            // given.
            if (s_arrowsContextMenu == null)
            {
                s_arrowsContextMenu = new ArrowsContextMenu(appPresenter);
            }

            return s_arrowsContextMenu;
        }

        /// <summary>
        /// Callers call this to create special ToolStripItem.
        /// </summary>
        /// <returns>ToolStripItem[].</returns>
        protected override ToolStripItem[] specialCreate()
        {
            // A multi-selection gets only the colour and width submenu. Unlike the single-arrow
            // menu, it has no horizontal or vertical commands.
            ToolStripItem[] items = new ToolStripItem[] { 
                createToolStripSeparator(),
                createColorToolStripMenuItem()
            };

            return items;
        }

        /// <summary>
        /// Create ColorToolStripMenuItem.
        /// </summary>
        /// <returns>MyToolStripMenuItem.</returns>
        private MyToolStripMenuItem createColorToolStripMenuItem()
        {
            MyToolStripMenuItem toolStripMenuItem = new MyToolStripMenuItem();
            toolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] 
            {
                createStrokeColorToolStripMenuItem(),
                createLineWidthToolStripMenuItem()
            });

            toolStripMenuItem.Text = Resource.COLOR;
            return toolStripMenuItem;
        }
    }
}
