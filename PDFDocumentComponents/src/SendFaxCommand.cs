namespace PDFDocumentComponents
{
    using System.Windows.Forms;

    /// <summary>
    /// Command for sending fax
    /// </summary>
    public class SendFaxCommand : Command
    {
        /// <summary>
        /// Instance of itself
        /// </summary>
        private static SendFaxCommand sendFaxCommand;

        /// <summary>
        /// Main application presenter
        /// </summary>
        private MainAppPresenter appPresenter;

        /// <summary>
        /// Initializes a new instance of the <see cref="SendFaxCommand"/> class
        /// </summary>
        public SendFaxCommand()
        {
        }

        /// <summary>
        /// Returns an instance of a itself (singleton implementation)
        /// </summary>
        /// <returns>An instance of a <see cref="SendFaxCommand"></see></returns>
        public static SendFaxCommand Instance()
        {
            if (sendFaxCommand == null)
            {
                sendFaxCommand = new SendFaxCommand();
            }

            return sendFaxCommand;
        }

        /// <summary>
        /// Gets or sets main application presenter
        /// </summary>
        public MainAppPresenter AppPresenter
        {
            get
            {
                return this.appPresenter;
            }

            set
            {
                this.appPresenter = value;
            }
        }

        /// <summary>
        /// Executes operation
        /// </summary>
        /// <param name="addToHistory">The bool flag indicating whether to add command to command history</param>
        public override void Execute(bool addToHistory)
        {
            // Stops before the dialog when the command cannot continue, such as when no document
            // is open.
            if (!this.canContinue())
            {
                return;
            }

            SendFax sendForm = new SendFax();

            // Only OK leads to printing; Cancel or closing the window sends nothing.
            if (DialogResult.OK == sendForm.ShowDialog())
            {
                // The shared print command is pointed at this document and printer before it runs;
                // it keeps these values for later uses.
                DirectPrintCommand.Instance().DocumentPresenter = this.m_docPresenter;
                // Sending a fax means printing to the chosen printer, so the fax driver handles
                // sending.
                DirectPrintCommand.Instance().PrintDocument.PrinterSettings.PrinterName = sendForm.PrinterName;
                DirectPrintCommand.Instance().Execute();
            }            
        }

        /// <summary>
        /// Checks and specifies enable state
        /// </summary>
        protected override void checkEnableState()
        {
            // Enabled only while a presenter holds an open document.
            this.Enabled = this.m_docPresenter != null && this.m_docPresenter.Document != null;
        }
    }
}
