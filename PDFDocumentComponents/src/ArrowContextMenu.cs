namespace PDFDocumentComponents
{
    using PDFDocumentComponents.Properties;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Defines the arrow context menu. 
    /// </summary>
    public class ArrowContextMenu : ShapeContextMenu
    {
        /// <summary>
        /// Store the instance of ArrowContextMenu.
        /// </summary>
        private static ArrowContextMenu s_arrowContextMenu = null;

        /// <summary>
        /// Stores a Make Line Horizontal command.
        /// </summary>
        private MakeLineOrtogonalCommand m_makeLineHorizontalCommand = null;

        /// <summary>
        /// Stores a Make Line Vertical command.
        /// </summary>
        private MakeLineOrtogonalCommand m_makeLineVerticalCommand = null;

        /// <summary>
        /// Initializes a new instance of the ArrowContextMenu.
        /// </summary>
        /// <param name="appPresenter">An AppPresenter.</param>
        public ArrowContextMenu(MainAppPresenter appPresenter)
            : base(appPresenter)
        {
        }

        /// <summary>
        /// Callers call this to set UIElement.
        /// </summary>
        public override UIElement UIElement
        {
            get
            {
                return base.UIElement;
            }

            set
            {
                // Null is allowed through to clear the element. Any other element whose Body is
                // not an ArrowBase is rejected before the base class stores it.
                if (value != null && (value.Body is ArrowBase) == false)
                {
                    throw new ArgumentException("not valid type");
                }

                base.UIElement = value;
            }
        }

        /// <summary>
        /// Returns an instance of ArrowContextMenu.
        /// </summary>
        /// <param name="appPresenter">An AppPresenter.</param>
        /// <returns>UIElementContextMenu.</returns>
        public static UIElementContextMenu Instance(MainAppPresenter appPresenter)
        {
            // This is a single shared instance. Only the first caller's presenter is used.
            if (s_arrowContextMenu == null)
            {
                s_arrowContextMenu = new ArrowContextMenu(appPresenter);
            }

            return s_arrowContextMenu;
        }

        /// <summary>
        /// Update UI.
        /// </summary>
        public override void Update()
        {
            // m_items stays null until the menu items are built. Returning early keeps Update from
            // touching commands that were never set up.
            if (m_items == null)
            {
                return;
            }

            // The base update runs first, on the assumption that it refreshes m_docPresenter and
            // m_element before they are copied into the line commands.
            base.Update();
            updateToCommands();
            updateShapeToCommands();
        }

        /// <summary>
        /// Create Commands.
        /// </summary>
        protected override void createCommand()
        {
            // The base commands are created first because the inherited stroke-colour and
            // line-width items rely on them.
            base.createCommand();
            m_makeLineHorizontalCommand = new MakeLineOrtogonalCommand(LineOrtogonalType.Horizontal);
            m_makeLineVerticalCommand = new MakeLineOrtogonalCommand(LineOrtogonalType.Vertical);
        }

        /// <summary>
        /// Create ToolStrip items.
        /// </summary>
        /// <returns>ToolStripItem[].</returns>
        protected override ToolStripItem[] specialCreate()
        {
            // The leading separator sets these arrow items apart from the items the base menu
            // builds.
            ToolStripItem[] items = new ToolStripItem[] { 
                createToolStripSeparator(),
                createColorToolStripMenuItem(),
                createMakeLineHorizontalToolStripMenuItem(),
                createMakeLineVerticalToolStripMenuItem() };
            return items;
        }

        /// <summary>
        /// Create ColorToolStripMenuItem.
        /// </summary>
        /// <returns>MyToolStripMenuItem.</returns>
        private MyToolStripMenuItem createColorToolStripMenuItem()
        {
            MyToolStripMenuItem toolStripMenuItem = new MyToolStripMenuItem();
            // Stroke colour and line width are grouped in a submenu under the Color text.
            toolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] 
            {
                createStrokeColorToolStripMenuItem(),
                createLineWidthToolStripMenuItem()
            });

            toolStripMenuItem.Text = Resource.COLOR;
            return toolStripMenuItem;
        }

        /// <summary>
        /// Create MakeLineHorizontalToolStripMenuItem.
        /// </summary>
        /// <returns>MyToolStripMenuItem.</returns>
        protected MyToolStripMenuItem createMakeLineHorizontalToolStripMenuItem()
        {
            MyToolStripMenuItem menuItem = createMyToolStripMenuItem(Resource.MAKELINEHORIZONTAL, m_makeLineHorizontalCommand);
            return menuItem;
        }

        /// <summary>
        /// Create MakeLineVerticalToolStripMenuItem.
        /// </summary>
        /// <returns>MyToolStripMenuItem.</returns>
        protected MyToolStripMenuItem createMakeLineVerticalToolStripMenuItem()
        {
            MyToolStripMenuItem menuItem = createMyToolStripMenuItem(Resource.MAKELINEVERTICAL, m_makeLineVerticalCommand);
            return menuItem;
        }

        /// <summary>
        /// Update to commands.
        /// </summary>
        private void updateToCommands()
        {
            m_makeLineHorizontalCommand.DocumentPresenter = m_docPresenter;
            m_makeLineVerticalCommand.DocumentPresenter = m_docPresenter;
        }

        /// <summary>
        /// Update shape to commands.
        /// </summary>
        private void updateShapeToCommands()
        {
            // Both commands act on the single selected element, which may be null after the
            // element is cleared.
            m_makeLineHorizontalCommand.Shape = m_element;
            m_makeLineVerticalCommand.Shape = m_element;
        }
    }
}
