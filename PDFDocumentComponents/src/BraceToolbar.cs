/*
 * Toolbar for a single brace. It adds stroke color, dash style and line width controls and a
 * rotate button to the shape toolbar. The rotate command is made in createCommand and gets the
 * document presenter and brace on each Update. Elements whose body is not BraceBase are rejected,
 * and null is allowed.
 */
using System;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    public class BraceToolbar : ShapeToolbar
    {
        public BraceToolbar(MainAppPresenter appPresenter)
            :base(appPresenter)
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
                if (value != null && !(value.Body is BraceBase))
                    throw new ArgumentException("not valid type");

                base.UIElement = value;
            }
        }

        /// <summary>
        /// Created on the first call; the presenter argument matters only then.
        /// </summary>
        public static new UIElementToolbar Instance(MainAppPresenter appPresenter)
        {
            if (m_instance == null)
                m_instance = new BraceToolbar(appPresenter);

            return m_instance;
        }

        public override void Update()
        {
            // Nothing is refreshed until the items have been built.
            if (m_items == null)
                return;

            base.Update();
            updateDocPresenter();
            updateElement();
        }

        #region Protected Methods

        protected override void createCommand()
        {
            base.createCommand();
            // One rotate command serves the button.
            m_rotateCommand = new ChangeRotationBraceCommand();
        }

        protected override ToolStripItem[] specialCreate()
        {
            
            ToolStripItem[] items = new ToolStripItem[]{
                createToolStripSeparator(),
                createStrokeColorToolStripButton(),
                createDashStyleToolStripComboBox(),
                createLineWidthToolStripComboBox(),
                createToolStripSeparator(),
                createRotateToolStripButton()
            };

            return items;
        }

        #endregion

        #region Private Methods

        private void updateDocPresenter()
        {
            m_rotateCommand.DocumentPresenter = m_docPresenter;
        }

        private void updateElement()
        {
            m_rotateCommand.Brace = m_element;
        }

        private MyToolStripButton createRotateToolStripButton()
        {
            // The button uses the ROTATE text and the rotate_cw.png image.
            MyToolStripButton rotateButton = createMyToolStripButton(PDFDocumentComponents.Properties.Resource.ROTATE, "rotate_cw.png", m_rotateCommand);
            return rotateButton;
        }
        #endregion

        #region Private Field

        private static BraceToolbar m_instance;
        private ChangeRotationBraceCommand m_rotateCommand;

        #endregion
        
    }
}
