/*
 * Opens the registration dialog modally. The command is always enabled, cannot be undone and
 * ignores the dialog's result.
 */
using PDFDocumentComponents;
using System.Windows.Forms;

namespace PDFMaker
{
    class RegisterCommand: Command
    {
        public RegisterCommand()
        {
            checkEnableState();
        }

        #region Command Members

        public override void Execute(bool addToHistory)
        {
            RegistrationDialog dlg = new RegistrationDialog();
            dlg.ShowDialog();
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
            // Enabled does not depend on any document or other state.
            Enabled = true;
        }

    }    
}
