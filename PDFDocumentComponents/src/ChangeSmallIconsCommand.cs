namespace PDFDocumentComponents
{
	/// <summary>
	/// Change small icons command class.
	/// </summary>
	public class ChangeSmallIconsCommand : Command
	{
		#region Fields

		/// <summary>
		/// Shared instance returned by Instance(); the constructor stays public, so other instances
		/// can still be created.
		/// </summary>
		private static ChangeSmallIconsCommand doc;

		private MainAppPresenter mainAppPresenter;
		private ToolbarCustomization toolbarCustomization;

		#endregion // End Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the ChangeSmallIconsCommand class.
		/// </summary>
		public ChangeSmallIconsCommand()
		{
		}

		#endregion // End Constructors

		#region Methods

		/// <summary>
		/// Gets a command instance.
		/// </summary>
		public static ChangeSmallIconsCommand Instance()
		{
			// Lazily creates the shared instance on first use. There is no locking, so this
			// assumes calls from the UI thread.
			if (doc == null)
			{
				doc = new ChangeSmallIconsCommand();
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
			this.changeSmallIconsState();
		}

		/// <summary>
		/// Checks and updates an enable state of a command.
		/// </summary>
		protected override void checkEnableState()
		{
			this.Enabled = (this.mainAppPresenter != null && this.toolbarCustomization != null);
		}

		/// <summary>
		/// Checks and updates a checked state of a command.
		/// </summary>
		protected override void checkCheckState()
		{
			// Shows as unchecked whenever either dependency is missing, rather than reading
			// SmallIcons from a null reference.
			this.Checked = this.mainAppPresenter != null && this.toolbarCustomization != null ?
				this.toolbarCustomization.SmallIcons : false;
		}

		private void changeSmallIconsState()
		{
			MainAppPresenter appPresenter = this.toolbarCustomization.AppPresenter;
			IPropertiesSettingsPresenter properties = appPresenter.Properties;
			// Flips the toolbar flag and the command's checked state together so the button
			// matches the new value.
			this.Checked = this.toolbarCustomization.SmallIcons = !this.toolbarCustomization.SmallIcons;
			// The persisted setting is flipped on its own rather than copied, so it only stays in
			// step if it started equal to the toolbar flag.
			properties.SmallIcons = !properties.SmallIcons;
			// Runs last, so the image list is rebuilt after both flags hold the new size.
			this.mainAppPresenter.UpdateToolbarImageList();
		}

		#endregion // End Methods

		#region Properties

		/// <summary>
		/// Sets the main presenter.
		/// </summary>
		public MainAppPresenter AppPresenter
		{
			set
			{
				this.mainAppPresenter = value;
			}
		}

		/// <summary>
		/// Sets the toolbar customization.
		/// </summary>
		public ToolbarCustomization ToolbarCustomization
		{
			set
			{
				this.toolbarCustomization = value;
			}
		}

		#endregion // End Properties
	}
}
