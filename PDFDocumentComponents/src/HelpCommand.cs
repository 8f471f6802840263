using System;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Command opens html-help file.
	/// </summary>
	public class HelpCommand : Command
	{
        /// <summary>
        /// This field holds the path to search help files.
        /// </summary>
        private string url;
        /// <summary>
        /// Parameters to invoke help file.
        /// </summary>
        private object helpParameters;
        /// <summary>
        /// Navigator to search help file chapter.
        /// </summary>
        private HelpNavigator navigator = HelpNavigator.TableOfContents;
        #region HelpCommand members

		/// <summary>
		/// Constructor.
		/// </summary>
        public HelpCommand()
		{
		}

        /// <summary>
        /// This property sets and returns the path to search help files.
        /// It could be either a URL or a local PC path.
        /// </summary>
        public string URL
        {
            get { return url; }
            set
            {
                /// Check URI.
                if (string.IsNullOrEmpty(value))
                {
                    // An empty string is rejected too, yet the getter still returns null until a
                    // value is assigned.
                    throw new ArgumentNullException("URL");
                }
                url = value;
            }
        }

        /// <summary>
        /// This member sets and returns the navigator to search
        /// help file chapter.
        /// </summary>
        public HelpNavigator Navigator
        {
            // Defaults to TableOfContents, so help opens on its contents page unless a caller
            // changes it.
            get { return navigator; }
            set { navigator = value; }
        }

        /// <summary>
        /// This member sets and returns the parameters to invoke
        /// help file.
        /// </summary>
        public object Parameters
        {
            get { return helpParameters; }
            set { helpParameters = value; }
        }
		#endregion

		#region Command members

		/// <summary>
		/// Command execution logics.
		/// </summary>
		public override void Execute(bool addToHistory)
		{
            // When canContinue reports false, the command returns without showing help or any
            // message.
            if (!canContinue())
            {
                return;
            }
			try
			{               
                // Mono's Help.ShowHelp does nothing, so a missing help file (looked for in the
                // program's folder, as .NET does) is reported here.
                if (!System.IO.File.Exists(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, URL)))
                    throw new System.IO.FileNotFoundException(null, URL);
                // No parent control is passed, so the help window has no owner form.
                Help.ShowHelp(null, URL, Navigator, Parameters);
			}
            /// Catch possible exceptions.
			catch(Exception ex)
			{
                // Any failure to open help is shown to the user as the localized not-found text
                // followed by the exception message, and is not rethrown.
                string message = Properties.Resource.HELPNOTFOUND;
                message += " " + ex.Message;
                MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
        }

        /// <summary>
        /// This method checks the command can be enabled and sets
        /// its Enable property to true if enabled.
        /// </summary>
        protected override void checkEnableState()
        {
            // The command is always enabled, whatever the current state.
            Enabled = true;
        }

        #endregion
    }
}
