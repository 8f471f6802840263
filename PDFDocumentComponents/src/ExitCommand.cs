/*
 * Singleton command that closes the main application presenter unless it is already disposed; it
 * stays disabled until AppPresenter is set.
 */
namespace PDFDocumentComponents
{
	public class ExitCommand : Command
	{
		/// <summary>
		/// Shared instance returned by Instance(), created on the first call.
		/// </summary>
		static private ExitCommand m_object;
		private MainAppPresenter m_appPresenter;

		public ExitCommand()
		{
		}

		public static ExitCommand Instance()
		{
			if (m_object == null)
			{
				m_object = new ExitCommand();
			}
			return m_object;
		}

		public MainAppPresenter AppPresenter
		{
			set
			{
				m_appPresenter = value;
			}
		}

		public override void Execute(bool addToHistory)
		{
			if (!canContinue())
			{
				return;
			}

			if (!m_appPresenter.IsDisposed)
			{
				m_appPresenter.Close();
			}
		}

		protected override void checkEnableState()
		{
			this.Enabled = (m_appPresenter != null) ? true : false;
		}
	}
}
