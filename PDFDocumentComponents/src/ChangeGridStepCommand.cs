using System.Windows.Forms;


namespace PDFDocumentComponents
{
    /// <summary>
    /// The command implements to change the step of grid for page.
    /// </summary>
    public class ChangeGridStepCommand : Command
    {
        private static ChangeGridStepCommand instance;
        /// <summary>
        /// Constructor.
        /// </summary>
        public ChangeGridStepCommand()
        {
        }

        /// <summary>
        /// Gets single instance of this command.
        /// </summary>
        /// <returns></returns>
        public static ChangeGridStepCommand Instance()
        {
            if (instance == null)
            {
                instance = new ChangeGridStepCommand();
            }
            return instance;
        }

        /// <summary>
        /// Creates and executes a change grid step dialog.
        /// </summary>
        /// <param name="addToHistory">If true - add to history of commands, else - don't add.</param>
        public override void Execute(bool addToHistory)
        {
            // Never added to history, whatever addToHistory says. Cancelling the dialog leaves
            // every value unchanged.
            if (!canContinue())
            {
                return;
            }

            GraphicsDocument document = m_docPresenter.Document;
            GridStepDialog frmGrid = new GridStepDialog();
            // The slider limits the step the user can choose to between 5 and 50.
            frmGrid.TrackBarMax = 50;
            frmGrid.TrackBarMin = 5;
            frmGrid.GridStepHorizontal = document.GridStepHorizontal;
            frmGrid.GridStepVertical = document.GridStepVertical;
            frmGrid.GridWidth = document.GridWidth;
            if (frmGrid.ShowDialog() == DialogResult.OK)
            {

                // The accepted values go to both the document and the application properties
                // presenter, so the two hold the same grid settings.
                document.GridStepHorizontal = frmGrid.GridStepHorizontal;
                document.GridStepVertical = frmGrid.GridStepVertical;
                document.GridWidth = frmGrid.GridWidth;
                IPropertiesSettingsPresenter propSetsPresenter = m_docPresenter.MainAppPresenter.Properties;
                propSetsPresenter.GridStepHorizontal = frmGrid.GridStepHorizontal;
                propSetsPresenter.GridStepVertical = frmGrid.GridStepVertical;
                propSetsPresenter.GridWidth = frmGrid.GridWidth;

                // A repaint is needed only while the grid is drawn. A hidden grid shows no change.
                if (m_docPresenter.Document.DrawGrid)
                {
                    m_docPresenter.RefreshView();
                }

            }
        }

        /// <summary>
        /// Checks Enabled property of command (if enabled false - docPresenter or document in  are null).
        /// </summary>
        protected override void checkEnableState()
        {
            Enabled = !(m_docPresenter == null || m_docPresenter.Document == null);
        }
    }
}
