namespace PDFDocumentComponents
{
	/// <summary>
	/// Class that represents Redo command in app commands
	/// </summary>
	public class RedoCommand : Command
	{
		/// <summary>
		/// Instance of RedoCommand class
		/// </summary>
		private static RedoCommand m_instance;

		/// <summary>
		/// Database for redo
		/// </summary>
		private Database m_database;//for Mvp

		/// <summary>
		/// Default constructor
		/// </summary>
		public RedoCommand() { }

		/// <summary>
		/// Returns an instance of RedoCommand
		/// </summary>
		/// <returns></returns>
		public static RedoCommand Instance()
		{
			if (m_instance == null)
			{
				m_instance = new RedoCommand();
			}
			return m_instance;
		}

		/// <summary>
		/// Database for redo
		/// </summary>
		public Database Database
		{
			set { m_database = value; }
		}

		/// <summary>
		/// Makes one command redo, if the amount of current commands in command history is greater than 0
		/// </summary>
		/// <param name="addToHistory">is command to add to history</param>
		public override void Execute(bool addToHistory)
		{
			if (!canContinue())
				return;

			// The document presenter's history takes precedence. The database's history is used
			// only when no document presenter is set.
			if (m_docPresenter != null)
			{
				m_docPresenter.CommandsHistory.Redo();
			}
			else
			{
				m_database.CommandsHistory.Redo();
			}
		}

		/// <summary>
		/// Checks enable state of redo command
		/// </summary>
		protected override void checkEnableState()
		{
			// With no presenter or no open document, the command stays enabled only when a
			// database has been set.
			if (m_docPresenter == null || m_docPresenter.Document == null)
			{
				if (m_database == null)
				{
					Enabled = false;
					return;
				}
			}
			// Same precedence as Execute: a set presenter supplies CanRedo even when it holds no
			// document.
			if (m_docPresenter != null)
			{
				Enabled = m_docPresenter.CommandsHistory.CanRedo;
			}
			else
			{
				Enabled = m_database.CommandsHistory.CanRedo;
			}
		}
	}
}
