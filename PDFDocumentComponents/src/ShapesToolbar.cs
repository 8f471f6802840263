/*
 * Builds the toolbar for a multi-element selection in which every Body is a Shape, with five
 * buttons and two combo boxes, each bound to its own list-based change command. createCommand
 * makes the seven commands, and the create helpers bind each one to a control with a label from
 * Resource. Update hands every command the current document presenter and element list after the
 * base toolbar has updated. Instance hands out one shared toolbar, built with the presenter from
 * its first call.
 */
using System;
using System.Collections.Generic;
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
    public class ShapesToolbar : UIElementsToolbar
    {

        #region Fields (8)

        /// <summary>
        /// Shared toolbar handed out by Instance. It is created on the first request and never
        /// reset anywhere in this class.
        /// </summary>
        private static ShapesToolbar ms_toolbar;

        /// <summary>
        /// These commands take a list of elements through their Shapes property. They are assigned
        /// in createCommand, and the create helpers pass them as they stand, so createCommand must
        /// run before any helper.
        /// </summary>
        private ChangeFillColorsCommand m_changeFillColorCommand;
        private ChangeIsFillsCommand m_changeIsFillCommand;
        private ChangeStrokeColorsCommand m_changeStrokeColorCommand;
        private ChangeIsStrokesCommand m_changeIsStrokeCommand;
        private DashStylesChangedCommand m_dashStyleCommand;
        private LineWidthsChangedCommand m_lineWidthCommand;
        private ChangeFontColorsCommand m_changeFontColorCommand;

        #endregion Fields

        #region Constructors (1)

        public ShapesToolbar(MainAppPresenter appPresenter)
            : base(appPresenter)
        {

        }

        #endregion Constructors

        #region Properties (1)

        public override List<UIElement> UIElements
        {
            get
            {
                return base.UIElements;
            }
            set
            {
                // A null list passes, and so does an empty one. Otherwise every entry is checked
                // before the base setter runs, so one bad entry rejects the whole list. For
                // example, with [Shape, non-Shape, Shape] the throw comes at index 1 and nothing
                // is stored.
                if (value != null)
                {
                    for (int i = 0; i < value.Count; i++)
                    {
                        if (!(value[i].Body is Shape))
                        {
                            throw new ArgumentException("not valid type");
                        }
                    }
                }
                base.UIElements = value;
            }
        }

        #endregion Properties

        #region Methods (12)

        // Public Methods (2) 

        public static UIElementsToolbar Instance(MainAppPresenter appPresenter)
        {
            // Later calls return the same toolbar and ignore their presenter argument, so the
            // presenter from the first call is the one kept. The constructor is public, so other
            // instances can still be made directly.
            if (ms_toolbar == null)
            {
                ms_toolbar = new ShapesToolbar(appPresenter);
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
            // Runs after base.Update, so the commands receive m_docPresenter and m_elements as the
            // base leaves them.
            updateCommand();
            updateCommandData();
        }


        // Protected Methods (8) 

        protected override void createCommand()
        {
            base.createCommand();
            m_changeFillColorCommand = new ChangeFillColorsCommand();
            m_changeIsFillCommand = new ChangeIsFillsCommand();
            m_changeStrokeColorCommand = new ChangeStrokeColorsCommand();
            m_changeIsStrokeCommand = new ChangeIsStrokesCommand();
            m_dashStyleCommand = new DashStylesChangedCommand();
            m_lineWidthCommand = new LineWidthsChangedCommand();
            m_changeFontColorCommand = new ChangeFontColorsCommand();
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
            // All seven commands, the two combo-box commands included, are given the same
            // m_elements list, so each acts on the whole selection.
            m_changeFillColorCommand.Shapes = m_elements;
            m_changeIsFillCommand.Shapes = m_elements;
            m_changeStrokeColorCommand.Shapes = m_elements;
            m_changeIsStrokeCommand.Shapes = m_elements;
            m_dashStyleCommand.Shapes = m_elements;
            m_lineWidthCommand.Shapes = m_elements;
            m_changeFontColorCommand.Shapes = m_elements;
        }

        #endregion Methods
    }
}
