/*
 * Builds the toolbar for one selected element whose Body is a Shape, with five buttons and two
 * combo boxes, each bound to its own change command. createCommand makes the seven commands, and
 * the create helpers bind each one to a control with a label from Resource. Update points every
 * command at the current document presenter and element after the base toolbar has updated.
 * Instance hands out one shared toolbar, built with the presenter from its first call.
 */
using System;
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
    public class ShapeToolbar : UIElementToolbar
    {

        #region Fields (8)

        /// <summary>
        /// Shared toolbar handed out by Instance. It is created on the first request and never
        /// reset anywhere in this class.
        /// </summary>
        private static ShapeToolbar ms_toolbar;

        /// <summary>
        /// The seven command fields are assigned in createCommand and retargeted in Update. The
        /// create helpers pass these fields as they stand, so createCommand must run before any
        /// helper is called.
        /// </summary>
        private ChangeFillColorCommand m_changeFillColorCommand;
        private ChangeIsFillCommand m_changeIsFillCommand;
        private ChangeStrokeColorCommand m_changeStrokeColorCommand;
        private ChangeIsStrokeCommand m_changeIsStrokeCommand;
        private DashStyleChangedCommand m_dashStyleCommand;
        private LineWidthChangedCommand m_lineWidthCommand;
        private ChangeFontColorCommand m_changeFontColorCommand;

        #endregion Fields

        #region Constructors (1)

        public ShapeToolbar(MainAppPresenter appPresenter)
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

        #region Methods (12)

        // Public Methods (2) 

        public static UIElementToolbar Instance(MainAppPresenter appPresenter)
        {
            // Later calls return the same toolbar and ignore their presenter argument, so the
            // presenter from the first call is the one kept. The constructor is public, so other
            // instances can still be made directly.
            if (ms_toolbar == null)
            {
                ms_toolbar = new ShapeToolbar(appPresenter);
            }
            return ms_toolbar;
        }

        public override void Update()
        {
            // m_items comes from the base class. While it is null, Update returns without running
            // the base update or touching any command.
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


        // Protected Methods (8) 

        protected override void createCommand()
        {
            base.createCommand();
            m_changeFillColorCommand = new ChangeFillColorCommand();
            m_changeIsFillCommand = new ChangeIsFillCommand();
            m_changeStrokeColorCommand = new ChangeStrokeColorCommand();
            m_changeIsStrokeCommand = new ChangeIsStrokeCommand();
            m_dashStyleCommand = new DashStyleChangedCommand();
            m_lineWidthCommand = new LineWidthChangedCommand();
            m_changeFontColorCommand = new ChangeFontColorCommand();
        }

        protected MyToolStripButton createFillColorToolStripButton()
        {
            MyToolStripButton item
                = createMyToolStripButton(Resource.FILLCOLOR, "fill_color.png", m_changeFillColorCommand);
            return item;
        }

        protected MyToolStripButton createIsFillToolStripButton()
        {
            MyToolStripButton item
                = createMyToolStripButton(Resource.WITHFILL, "fill.png", m_changeIsFillCommand);
            return item;
        }

        protected MyToolStripButton createStrokeColorToolStripButton()
        {
            MyToolStripButton item
                = createMyToolStripButton(Resource.STROKECOLOR, "stroke_color.png", m_changeStrokeColorCommand);
            return item;
        }

        protected MyToolStripButton createIsStrokeToolStripButton()
        {
            MyToolStripButton item
                = createMyToolStripButton(Resource.WITHSTROKE, "stroke.png", m_changeIsStrokeCommand);
            return item;
        }

        protected MyToolStripComboBox createDashStyleToolStripComboBox()
        {
            // Dash style is offered as a combo box with a label only and no image file.
            MyToolStripComboBox comboBox
                = createMyToolStripComboBox(Resource.DASHSTYLE, m_dashStyleCommand);
            return comboBox;
        }

        protected MyToolStripComboBox createLineWidthToolStripComboBox()
        {
            // The line-width control is the specialised MyToolStripComboBoxForLineWidth, handed
            // back typed as a MyToolStripComboBox.
            MyToolStripComboBoxForLineWidth comboBox
                = createMyToolStripComboBoxForLineWidth(Resource.LINEWIDTH, m_lineWidthCommand);
            return comboBox;
        }

        protected MyToolStripButton createFontColorToolStripButton()
        {
            MyToolStripButton item
                = createMyToolStripButton(Resource.FONTCOLOR, "font_color.png", m_changeFontColorCommand);
            return item;
        }

        // Private Methods (2) 

        private void updateCommand()
        {
            m_changeFillColorCommand.DocumentPresenter = m_docPresenter;
            m_changeIsFillCommand.DocumentPresenter = m_docPresenter;
            m_changeStrokeColorCommand.DocumentPresenter = m_docPresenter;
            m_changeIsStrokeCommand.DocumentPresenter = m_docPresenter;
            m_dashStyleCommand.DocumentPresenter = m_docPresenter;
            m_lineWidthCommand.DocumentPresenter = m_docPresenter;
            m_changeFontColorCommand.DocumentPresenter = m_docPresenter;
        }

        private void updateCommandData()
        {
            // Every command, the two combo-box commands included, is given the same element, so
            // all seven act on one shape.
            m_changeFillColorCommand.Shape = m_element;
            m_changeIsFillCommand.Shape = m_element;
            m_changeStrokeColorCommand.Shape = m_element;
            m_changeIsStrokeCommand.Shape = m_element;
            m_dashStyleCommand.Shape = m_element;
            m_lineWidthCommand.Shape = m_element;
            m_changeFontColorCommand.Shape = m_element;
        }

        #endregion Methods
    }
}
