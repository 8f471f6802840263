/*
 * Toggles whether fields of the open document are highlighted, through one shared command
 * instance. Execute negates the document's HighlightFields, copies it into Checked and redraws. It
 * then negates the application properties' HighlightFields from that setting's own current value.
 * checkCheckState reads the document flag back, and gives false when there is no presenter or
 * document.
 */
namespace PDFDocumentComponents
{
    /// <summary>
    /// The command implements to change the view style for fields of opened document.
    /// </summary>
    public class ChangeHighlightFieldsCommand : Command
    {
        private static ChangeHighlightFieldsCommand instance;
        /// <summary>
        /// Constructor.
        /// </summary>
        public ChangeHighlightFieldsCommand()
        {
        }

         /// <summary>
        /// Gets single instance of current class.
        /// </summary>
        /// <returns>This instance.</returns>
        public static ChangeHighlightFieldsCommand Instance()
        {
            // Created on the first call and reused after that, so every caller shares its
            // presenter and its Checked state.
            if (instance == null)
            {
                instance = new ChangeHighlightFieldsCommand();
            }
            return instance;
        }

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }
            refreshState();
            IPropertiesSettingsPresenter prodSetsPresenter = m_docPresenter.MainAppPresenter.Properties;
            prodSetsPresenter.HighlightFields = !prodSetsPresenter.HighlightFields;
        }

        protected override void checkEnableState()
        {
            Enabled = !(m_docPresenter == null || m_docPresenter.Document == null);
        }

        protected override void checkCheckState()
        {
            Checked = (m_docPresenter != null && m_docPresenter.Document != null)
                ? m_docPresenter.Document.HighlightFields
                : false;
        }

        private void refreshState()
        {
            // The chained assignment stores the negated flag in both the document and Checked, and
            // the redraw makes the change visible at once.
            Checked = m_docPresenter.Document.HighlightFields = !m_docPresenter.Document.HighlightFields;
            m_docPresenter.RefreshView();
        }
    }
}
