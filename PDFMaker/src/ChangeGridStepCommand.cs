/*
 * Lets the user edit the attached document's horizontal and vertical grid steps in a modal
 * GridStepDialog. Execute fills the dialog from the document. Only on OK does it write both values
 * back to the document and to the saved settings, then refresh the view. Enabled shows whether a
 * document is attached.
 */
using System;
using PDFDocumentComponents;
using System.Windows.Forms;

namespace PDFMaker
{
    internal class ChangeGridStepCommand : Command
    {
        private GraphicsDocument m_document;

        #region Constructors

        public ChangeGridStepCommand()
        {
            checkEnableState();
        }

        #endregion

        #region Properties

        public GraphicsDocument Document
        {
            set
            {
                // Re-attaching the same document skips the enable check.
                if (m_document == value)
                    return;

                m_document = value;
                checkEnableState();
            }
        }

        #endregion Properties

        #region Command Members

        public override void Execute(bool addToHistory)
        {
            GridStepDialog dlg = new GridStepDialog();
        
            // The track bar range is 5 to 50, and the document's current steps are passed in as
            // the starting values.
            dlg.TrackBarMax = 50;
            dlg.TrackBarMin = 5;
            dlg.GridStepHorizontal = m_document.GridStepHorizontal;
            dlg.GridStepVertical = m_document.GridStepVertical;

            // Any result other than OK leaves the document, the saved settings and the view
            // unchanged.
            if (DialogResult.OK == dlg.ShowDialog())
            {
                m_document.GridStepHorizontal = dlg.GridStepHorizontal;
                m_document.GridStepVertical = dlg.GridStepVertical;
                
                Properties.Settings.Default.GridStepHorizontal = dlg.GridStepHorizontal;
                Properties.Settings.Default.GridStepVertical = dlg.GridStepVertical;
                
                updateParentDocument();
            }
        }

        public override void UnExecute()
        {
        }

        public override bool Reversible()
        {
            return false;
        }

        #endregion

        protected override void checkEnableState()
        {
            if (null == m_document)
            {
                Enabled = false;
            }
            else
                Enabled = true;
        }

        private void updateParentDocument()
        {
            m_document.RefreshView();
        }

        private void m_document_DrawGridChanged(object sender, EventArgs e)
        {
            checkEnableState();
        }
    }
}
