/*
 * Toolbar for a selection of several braces. It adds stroke color, dash style and line width
 * controls and a rotate button to the shapes toolbar. The rotate command is made in createCommand
 * and gets the document presenter and the selected list on each Update. A list with any element
 * whose body is not BraceBase is rejected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    public class BracesToolbar : ShapesToolbar
    {
        public BracesToolbar(MainAppPresenter appPresenter)
            :base(appPresenter)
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
                // Null and empty lists pass; the first element that is not a brace throws before
                // the base list is replaced.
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
        /// Created on the first call; the presenter argument matters only then.
        /// </summary>
        public static new UIElementsToolbar Instance(MainAppPresenter appPresenter)
        {
            if (m_instance == null)
                m_instance = new BracesToolbar(appPresenter);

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
            m_rotateCommand = new ChangeRotationBracesCommand();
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
            // The one rotate command acts on the whole selection.
            m_rotateCommand.Braces = m_elements;
        }

        private MyToolStripButton createRotateToolStripButton()
        {
            // The button uses the ROTATE text and the rotate_cw.png image.
            MyToolStripButton rotateButton = createMyToolStripButton(PDFDocumentComponents.Properties.Resource.ROTATE, "rotate_cw.png", m_rotateCommand);
            return rotateButton;
        }
        #endregion

        #region Private Field

        private static BracesToolbar m_instance;
        private ChangeRotationBracesCommand m_rotateCommand;

        #endregion
        
    }
}
