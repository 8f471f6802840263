using System.Windows.Forms;
namespace PDFDocumentComponents
{
	/// <summary>
	/// Command that opens the registration dialog.
	/// </summary>
	public class RegisterCommand : Command
	{
		/// <summary>
		/// Instance of RegisterCommand class
		/// </summary>
		private static RegisterCommand m_instance;

		/// <summary>
		/// Main application presenter
		/// </summary>
		private MainAppPresenter m_appPresenter;//for Mvp


		/// <summary>
		/// Default constructor
		/// </summary>
		public RegisterCommand()
		{
		}

		/// <summary>
		/// Returns an instance of RegisterCommand
		/// </summary>
		/// <returns></returns>
		public static RegisterCommand Instance()
		{
			if(m_instance == null)
			{
				m_instance = new RegisterCommand();
			}
			return m_instance;
		}

		/// <summary>
		/// Main application presenter
		/// </summary>
		public MainAppPresenter AppPresenter
		{
			set { m_appPresenter = value; }
		}

		/// <summary>
		/// Executes 'Register' command
		/// </summary>
		/// <param name="addToHistory">is command to add to history</param>
		public override void Execute(bool addToHistory)
		{
			if(!canContinue())
				return;
			// AppPresenter must be set before execution. The dialog receives the project type,
			// which selects the key check used when it closes.
			RegistrationDialog dialog = new RegistrationDialog(m_appPresenter.Project);
			dialog.ShowDialog();
		}

		/// <summary>
		/// Checks enable state of "Register" command
		/// </summary>
		protected override void checkEnableState()
		{
			// Registration is always available, also after a successful registration, so the
			// stored details can be viewed again.
			Enabled = true;
		}
	}
}
