using PDFDocumentComponents;

namespace PDFMaker
{
    /// <summary>
    /// Class defines Show Options command.
    /// Command is accessable from Tools menu
    /// </summary>
    class ShowOptionsCommand : PDFDocumentComponents.Command
    {
        public ShowOptionsCommand()
        {
            checkEnableState();
        }

        // Command interface implementation
        public override void Execute(bool addToHistory)
        {
            OptionsDialog dlg = new OptionsDialog();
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
