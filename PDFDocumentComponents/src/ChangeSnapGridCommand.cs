namespace PDFDocumentComponents
{
	using System.Drawing.Drawing2D;

	/// <summary>
	/// Change snap grid command class.
	/// </summary>
	public class ChangeSnapGridCommand : Command
	{
		#region Fields

		/// <summary>
		/// Shared instance returned by Instance(); it is created lazily with no locking.
		/// </summary>
		private static ChangeSnapGridCommand doc;

		#endregion // End Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the ChangeSnapGridCommand class.
		/// </summary>
		public ChangeSnapGridCommand()
		{
		}

		#endregion // End Constructors

		#region Methods

		/// <summary>
		/// Gets a command instance.
		/// </summary>
		public static ChangeSnapGridCommand Instance()
		{
			if (doc == null)
			{
				doc = new ChangeSnapGridCommand();
			}
			return doc;
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="addToHistory">Whether to add the command to a history.</param>
		public override void Execute(bool addToHistory)
		{
			if (!this.canContinue())
			{
				return;
			}
			// Flips the document flag first, then the persisted setting. Each is negated
			// independently, so they must start equal to stay in step.
			this.changeSnapGridState();
			IPropertiesSettingsPresenter properties = base.m_docPresenter.MainAppPresenter.Properties;
			properties.SnapGrid = !properties.SnapGrid;
		}

		/// <summary>
		/// Checks and updates an enable state of a command.
		/// </summary>
		protected override void checkEnableState()
		{
			this.Enabled = (this.m_docPresenter != null && this.m_docPresenter.Document != null);
		}

		/// <summary>
		/// Checks and updates a checked state of a command.
		/// </summary>
		protected override void checkCheckState()
		{
			// Shows as unchecked when there is no presenter or no document, so the check never
			// dereferences null.
			this.Checked = this.m_docPresenter != null && this.m_docPresenter.Document != null ?
				this.m_docPresenter.Document.SnapGrid : false;
		}

		private void changeSnapGridState()
		{
			this.Checked = this.m_docPresenter.Document.SnapGrid = !this.m_docPresenter.Document.SnapGrid;
		}

		#endregion // End Methods
	}
}
