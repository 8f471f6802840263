namespace PDFDocumentComponents
{
    using System.Windows.Forms;

    /// <summary>
    /// Command for sending E-Mail
    /// </summary>
    public class SendMailCommand : Command
    {
        /// <summary>
        /// Instance of itself
        /// </summary>
        private static SendMailCommand sendEMailCommand;

        /// <summary>
        /// Main application presenter
        /// </summary>
        private MainAppPresenter appPresenter;
        
        /// <summary>
        /// Mail sender
        /// </summary>
        private Mapi mapi = new Mapi();

        /// <summary>
        /// Command for saving document
        /// </summary>
        private SaveCommandBase saveCommand = new SaveCommandBase(SaveCommandType.Save);

        /// <summary>
        /// Command for saving document as
        /// </summary>
        private SaveCommandBase saveAsCommand = new SaveCommandBase(SaveCommandType.SaveAs);
                        
        /// <summary>
        /// Initializes a new instance of the <see cref="SendMailCommand"/> class
        /// </summary>
        public SendMailCommand()
        {
        }

        /// <summary>
        /// Returns an instance of a itself (singleton implementation)
        /// </summary>
        /// <returns>An instance of a <see cref="SendMailCommand"></see></returns>
        public static SendMailCommand Instance()
        {
            if (sendEMailCommand == null)
            {
                sendEMailCommand = new SendMailCommand();
            }

            return sendEMailCommand;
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
        /// Executes command
        /// </summary>
        /// <param name="addToHistory">Flag determining whider to add command to CommandHistory</param>
        public override void Execute(bool addToHistory)
        {
            if (!this.canContinue())
            {
                return;
            }

            // Check if file extension change needed
            GraphicsDocument doc = this.m_docPresenter.Document; // Get current document
            SendMail sendMail = new SendMail(this.appPresenter);
            if (DialogResult.OK == sendMail.ShowDialog())
            {
                switch (sendMail.FileType)
                {
                    case FileType.FDC:

                        // Invoke FDC save command without invoking dialog to get new file name
                        if (!string.IsNullOrEmpty(doc.FileName))
                        {
                            if (FolderPath.GetFileExtension(doc.FileName).Equals(FileType.PDT.ToString().ToLower()) ||
                                FolderPath.GetFileExtension(doc.FileName).Equals(FileType.PDF.ToString().ToLower()) ||
                                FolderPath.GetFileExtension(doc.FileName).Equals(FileType.CFP.ToString().ToLower()))
                            {
                                doc.FileName = string.Empty;
                            }
                        }

                        // The save runs on the selected document presenter, and "doc" comes from
                        // this command's presenter; both must point at the same document for the
                        // file name reset to take effect.
                        this.saveCommand.FileType = FileType.FDC;
                        this.saveCommand.DocumentPresenter = this.appPresenter.SelectedDocumentPresenter;
                        this.saveCommand.AppPresenter = this.appPresenter;
                        this.saveCommand.Execute();
                        break;
                    case FileType.CFP:

                        // Invoke CFP save command without invoking dialog to get new file name
                        if (!string.IsNullOrEmpty(doc.FileName))
                        {
                            if (FolderPath.GetFileExtension(doc.FileName).Equals(FileType.PDT.ToString().ToLower()) ||
                                FolderPath.GetFileExtension(doc.FileName).Equals(FileType.FDC.ToString().ToLower()) ||
                                FolderPath.GetFileExtension(doc.FileName).Equals(FileType.PDF.ToString().ToLower()))
                            {
                                doc.FileName = string.Empty;
                            }
                        }

                        this.saveCommand.FileType = FileType.CFP;
                        this.saveCommand.DocumentPresenter = this.appPresenter.SelectedDocumentPresenter;
                        this.saveCommand.AppPresenter = this.appPresenter;
                        this.saveCommand.Execute();
                        break;
                    case FileType.XML:

                        // Invoke save command without invoking dialog to get new file name
                        if (!string.IsNullOrEmpty(doc.FileName))
                        {
                            if (FolderPath.GetFileExtension(doc.FileName).Equals(FileType.PDF.ToString().ToLower()))
                            {
                                doc.FileName = string.Empty;
                            }
                        }

                        // FileType is set here so the shared save command saves as XML.
                        this.saveCommand.FileType = FileType.XML;
                        this.saveCommand.DocumentPresenter = this.appPresenter.SelectedDocumentPresenter;
                        this.saveCommand.AppPresenter = this.appPresenter;
                        this.saveCommand.Execute();
                        break;
                    case FileType.PDF:

                        // Invoke save as command
                        if (!string.IsNullOrEmpty(doc.FileName))
                        {
                            if (FolderPath.GetFileExtension(doc.FileName).Equals(FileType.PDT.ToString().ToLower()) ||
                                FolderPath.GetFileExtension(doc.FileName).Equals(FileType.FDC.ToString().ToLower()) ||
                                FolderPath.GetFileExtension(doc.FileName).Equals(FileType.CFP.ToString().ToLower()))
                            {
                                doc.FileName = string.Empty;
                            }
                        }

                        this.saveAsCommand.FileType = FileType.PDF;
                        this.saveAsCommand.DocumentPresenter = this.appPresenter.SelectedDocumentPresenter;
                        this.saveAsCommand.AppPresenter = this.appPresenter;
                        
                        // Disable autolaunch just for saving so no external viewer is popped up
                        bool isAutolaunch = this.appPresenter.Properties.IsAutolaunch;
                        // The previous autolaunch value is put back after saving, so the user's
                        // setting is not changed for good.
                        this.appPresenter.Properties.IsAutolaunch = false;
                        this.saveAsCommand.Execute();
                        this.appPresenter.Properties.IsAutolaunch = isAutolaunch;

                        // The mail is sent with the file name the save-as produced.
                        doc.FileName = this.saveAsCommand.NewFileName;
                        break;
                    default:
                        break;
                }

                // Show Mapi
                this.mapi.SendDocument(this.appPresenter.MainFormHandle, doc.FileName);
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
