using System.Windows.Forms;
using System.Drawing.Imaging;
using WeifenLuo.WinFormsUI;
using System.Data.SqlClient;

namespace PDFDocumentComponents
{
    // Class for ShowPropertiesForm command
    public class ShowPropertiesFormCommand : Command
    {
        private static ShowPropertiesFormCommand showPropertiesFormCommand = null;

        /// <summary>
        /// Stays null until the AppPresenter setter runs; until then the command is disabled and
        /// reports unchecked.
        /// </summary>
        private MainAppPresenter appPresenter = null;

        public ShowPropertiesFormCommand()
        {
        }

        // "Instance" Get () method
        public static ShowPropertiesFormCommand Instance()
        {
            // A single shared instance, created on first request, so menu and toolbar items drive
            // the same command and stay in step.
            if (showPropertiesFormCommand == null)
            {
                showPropertiesFormCommand = new ShowPropertiesFormCommand();
            }

            return showPropertiesFormCommand;
        }

        // Method for using for setting appPresenter field 
        public MainAppPresenter AppPresenter
        {
            // Set-only; the presenter is linked once from outside and never read back through this
            // property.
            set { appPresenter = value; }
        }

        // "Execute"
        public override void Execute(bool addToHistory)
        {
            // Checking that command could be execute or not
            if (canContinue() == false)
            {
                return;
            }

            // Executing command
            execute();
        }

        // Method for checking Enable state of this command at Main menu and PDFDocumentToolbar toolbar
        protected override void checkEnableState()
        {
            // Enabled only once a presenter has been linked through AppPresenter.
            Enabled = (appPresenter != null);
        }

        // Method for checking Check state of this command at Main menu and PDFDocumentToolbar toolbar
        protected override void checkCheckState()
        {
            // The null check must come first, because isVisible reads through appPresenter and
            // would throw before a presenter is linked; an unlinked command shows unchecked.
            Checked = (appPresenter != null ? isVisible : false);
        }

        #region Implementation

        private bool isVisible
        {
            // The panel's visibility lives in the presenter's Properties flag, not in this
            // command, so the checked state always follows that flag.
            get { return appPresenter.Properties.PropertiesIsNotHidden; }
            set { appPresenter.Properties.PropertiesIsNotHidden = value; }
        }

        // Method for executing command
        private void execute()
        {
            // Hide or show form

            if (isVisible != true)
            {
                // The branch reads the flag before it is flipped: a hidden panel is shown, a
                // visible one hidden, and the flag is inverted afterwards to match.
                appPresenter.PropertiesShow();
            }
            else
            {
                appPresenter.PropertiesHide();
            }

            // Check for Form MainMenu item and for Form toolbar item
            // and, at the same time, update state of this switcher

            // Using the same variable for Check state of this command 
            Checked = isVisible = !isVisible;
        }
        #endregion
    }

    // Class for ShowShelfForm command
    public class ShowShelfFormCommand : Command
    {
        private static ShowShelfFormCommand showShelfFormCommand = null;

        private MainAppPresenter appPresenter = null;

        public ShowShelfFormCommand()
        {
        }

        // "Instance" Get () method
        public static ShowShelfFormCommand Instance()
        {
            // The first request creates the shared instance, and later ones return it.
            if (showShelfFormCommand == null)
            {
                showShelfFormCommand = new ShowShelfFormCommand();
            }

            return showShelfFormCommand;
        }

        // Method for using for setting appPresenter field 
        public MainAppPresenter AppPresenter
        {
            set { appPresenter = value; }
        }

        // "Execute"
        public override void Execute(bool addToHistory)
        {
            // Checking that command could be execute or not
            if (canContinue() == false)
            {
                return;
            }

            // Executing command
            execute();
        }

        // Method for checking Enable state of this command at Main menu and PDFDocumentToolbar toolbar
        protected override void checkEnableState()
        {
            Enabled = (appPresenter != null);
        }

        // Method for checking Check state of this command at Main menu and PDFDocumentToolbar toolbar
        protected override void checkCheckState()
        {
            // The same guard as the properties command: isVisible dereferences appPresenter, so it
            // is never read while the presenter is null.
            Checked = (appPresenter != null ? isVisible : false);
        }

        #region Implementation

        private bool isVisible
        {
            // Backed by the presenter's shelf flag, so the checked state follows the shelf panel's
            // visibility.
            get { return appPresenter.Properties.ShelfIsNotHidden; }
            set { appPresenter.Properties.ShelfIsNotHidden = value; }
        }

        // Method for executing command
        private void execute()
        {
            // Hide or show form
            if (isVisible != true)
            {
                // Decided on the flag before it is flipped, so a hidden shelf is shown and a
                // visible one hidden.
                appPresenter.ShelfShow();
            }
            else
            {
                appPresenter.ShelfHide();
            }

            // Check for Form MainMenu item and for Form toolbar item
            // and, at the same time, update state of this switcher

            // Using the same variable for Check state of this command 
            Checked = isVisible = !isVisible;
        }
        #endregion
    }
}
