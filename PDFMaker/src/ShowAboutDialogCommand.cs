using PDFDocumentComponents;

namespace PDFMaker
{
    /// <summary>
    /// Class defines Show AboutDialog command.
    /// Command is accessable from Help menu
    /// </summary>
    class ShowAboutDialogCommand : PDFDocumentComponents.Command
    {
        public ShowAboutDialogCommand()
        {
            checkEnableState();
        }

        // Command interface implementation
        public override void Execute(bool addToHistory)
        {
            AboutDialog dlg = new AboutDialog();
            dlg.ShowDialog();
        }
        public override void UnExecute()
        {
        }
        public override bool Reversible()
        {
            return false;
        }
        /// <summary>
        /// Always enabled, since it does not depend on a document.
        /// </summary>
        protected override void checkEnableState()
        {
            Enabled = true;
        }
    }
}
