/*
 * Opens help by passing the configured URL, navigator and parameters to Help.ShowHelp. The command
 * is always enabled and cannot be undone; UnExecute does nothing. A failure to show help is
 * reported to the user in an error message box instead of being thrown to the caller.
 */
using System;
using System.Windows.Forms;
using PDFDocumentComponents;

namespace PDFMaker
{
    /// <summary>
    /// Class defines help viewing command
    /// </summary>
    class HelpCommand : Command
    {
        // data members
        private string m_url;
        /// <summary>
        /// Passed as the parameter argument of Help.ShowHelp; its meaning depends on the chosen
        /// navigator.
        /// </summary>
        private object m_parameters;
        /// <summary>
        /// Help opens at the table of contents unless another navigator is set.
        /// </summary>
        private HelpNavigator m_navigator = HelpNavigator.TableOfContents;

        // main functionality
        public HelpCommand(): base()
        {
            checkEnableState();
        }

        // command interface implementation
        internal string URL
        {
            get { return this.m_url; }
            set
            {
                // A null or empty URL is rejected with ArgumentNullException, so only non-empty
                // values are ever stored.
                if (String.IsNullOrEmpty(value)) throw new ArgumentNullException("URL");
                this.m_url = value;
            }
        }
        internal HelpNavigator Navigator
        {
            get { return this.m_navigator; }
            set { this.m_navigator = value; }
        }
        internal object Parameters
        {
            get { return this.m_parameters; }
            set { this.m_parameters = value; }
        }

        // overridden abstract Command methods
        public override void Execute(bool addToHistory)
        {
            try
            {
                // No parent control is passed.
                Help.ShowHelp(null, this.URL, this.Navigator, this.Parameters);
            }
            catch (Exception ex)
            {
                string mess = PDFMaker.Properties.Resource.HELPNOTFOUND;
                // The exception text is appended after the resource message, separated by a space.
                mess += ' ' + ex.Message;
                MessageBox.Show(mess, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        public override void UnExecute()
        {
        }
        public override bool Reversible()
        {
            return false;
        }
        protected override void checkEnableState()
        {
            Enabled = true;
        }
    }
}
