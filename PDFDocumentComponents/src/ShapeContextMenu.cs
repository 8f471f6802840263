/*
 * Builds the right-click menu for one selected element whose Body is a Shape, giving each menu
 * entry its own change command. createCommand makes the six commands, and each create helper binds
 * one of them to a menu item with a label from Resource. Update then points every command at the
 * current document presenter and element, once the base menu has updated. Instance hands out one
 * shared menu, built with the presenter from its first call.
 */
using System;
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
    public class ShapeContextMenu : UIElementContextMenu
    {

        #region Fields (7)

        /// <summary>
        /// Shared menu handed out by Instance. It is created on the first request and never reset
        /// anywhere in this class.
        /// </summary>
        private static ShapeContextMenu ms_contextMenu;

        /// <summary>
        /// The six command fields are assigned in createCommand and retargeted in Update. The item
        /// helpers pass these fields as they stand, so createCommand must run before any helper is
        /// called.
        /// </summary>
        private ChangeFillColorCommand m_changeFillColorCommand;
        private ChangeIsFillCommand m_changeIsFillCommand;
        private ChangeStrokeColorCommand m_changeStrokeColorCommand;
        private ChangeIsStrokeCommand m_changeIsStrokeCommand;
        private ChangeLineWidthCommand m_changeLineWidthCommand;
        private ChangeFontColorCommand m_changeFontColorCommand;

        #endregion Fields

        #region Constructors (1)

        public ShapeContextMenu(MainAppPresenter appPresenter)
            : base(appPresenter)
        {

        }

        #endregion Constructors

        #region Properties (1)

        public override UIElement UIElement
        {
            get
            {
                return base.UIElement;
            }
            set
            {
                // A null value passes, but a Body that is not a Shape throws before the base
                // setter runs, so the stored element stays unchanged.
                if (value != null && !(value.Body is Shape))
                {
                    throw new ArgumentException("not valid type");
                }
                base.UIElement = value;
            }
        }

        #endregion Properties

        #region Methods (11)

        // Public Methods (2) 

        public static UIElementContextMenu Instance(MainAppPresenter appPresenter)
        {
            // Later calls return the same menu and ignore their presenter argument, so the
            // presenter from the first call is the one kept. The constructor is public, so other
            // instances can still be made directly.
            if (ms_contextMenu == null)
            {
                ms_contextMenu = new ShapeContextMenu(appPresenter);
            }
            return ms_contextMenu;
        }

        public override void Update()
        {
            // m_items comes from the base class. While it is null, Update does nothing at all,
            // neither the base update nor the command refresh.
            if (m_items == null)
            {
                return;
            }
            base.Update();
            // Runs after base.Update, so the commands receive m_docPresenter and m_element as the
            // base leaves them.
            updateCommand();
            updateCommandData();
        }


        // Protected Methods (7) 

        protected override void createCommand()
        {
            base.createCommand();
            m_changeFillColorCommand = new ChangeFillColorCommand();
            m_changeIsFillCommand = new ChangeIsFillCommand();
            m_changeStrokeColorCommand = new ChangeStrokeColorCommand();
            m_changeIsStrokeCommand = new ChangeIsStrokeCommand();
            m_changeLineWidthCommand = new ChangeLineWidthCommand();
            m_changeFontColorCommand = new ChangeFontColorCommand();
        }

        protected MyToolStripMenuItem createFillColorToolStripMenuItem()
        {
            MyToolStripMenuItem item
                = createMyToolStripMenuItem(Resource.FILLCOLOR, "fill_color.png", m_changeFillColorCommand);
            return item;
        }

        protected MyToolStripMenuItem createIsFillToolStripMenuItem()
        {
            MyToolStripMenuItem item
                = createMyToolStripMenuItem(Resource.WITHFILL, "fill.png", m_changeIsFillCommand);
            return item;
        }

        protected MyToolStripMenuItem createStrokeColorToolStripMenuItem()
        {
            MyToolStripMenuItem item
                = createMyToolStripMenuItem(Resource.STROKECOLOR, "stroke_color.png", m_changeStrokeColorCommand);
            return item;
        }

        protected MyToolStripMenuItem createIsStrokeToolStripMenuItem()
        {
            MyToolStripMenuItem item
                = createMyToolStripMenuItem(Resource.WITHSTROKE, "stroke.png", m_changeIsStrokeCommand);
            return item;
        }

        protected MyToolStripMenuItem createLineWidthToolStripMenuItem()
        {
            // Line width uses the overload without an image file, unlike the other entries.
            MyToolStripMenuItem item
                = createMyToolStripMenuItem(Resource.LINEWIDTH, m_changeLineWidthCommand);
            return item;
        }

        protected MyToolStripMenuItem createFontColorToolStripMenuItem()
        {
            MyToolStripMenuItem item
                = createMyToolStripMenuItem(Resource.FONTCOLOR, "font_color.png", m_changeFontColorCommand);
            return item;
        }

        // Private Methods (2) 

        private void updateCommand()
        {
            m_changeFillColorCommand.DocumentPresenter = m_docPresenter;
            m_changeIsFillCommand.DocumentPresenter = m_docPresenter;
            m_changeStrokeColorCommand.DocumentPresenter = m_docPresenter;
            m_changeIsStrokeCommand.DocumentPresenter = m_docPresenter;
            m_changeLineWidthCommand.DocumentPresenter = m_docPresenter;
            m_changeFontColorCommand.DocumentPresenter = m_docPresenter;
        }

        private void updateCommandData()
        {
            // Every command is given the same element, so all six act on one shape.
            m_changeFillColorCommand.Shape = m_element;
            m_changeIsFillCommand.Shape = m_element;
            m_changeStrokeColorCommand.Shape = m_element;
            m_changeIsStrokeCommand.Shape = m_element;
            m_changeLineWidthCommand.Shape = m_element;
            m_changeFontColorCommand.Shape = m_element;
        }

        #endregion Methods
    }
}
