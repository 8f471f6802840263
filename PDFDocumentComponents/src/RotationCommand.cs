namespace PDFDocumentComponents
{
	/// <summary>
	/// Command for Rotation counter-clockwise
	/// </summary>
	public class RotationCommand : BaseFilterCommand
	{
		/// <summary>
		/// Instance of RotationCommand class
		/// </summary>
		private static RotationCommand m_instance;

		/// <summary>
		/// Constructor
		/// </summary>
		public RotationCommand() : base(FiltersType.Rotation)
		{
		}

		/// <summary>
		/// Returns an instance of RotationCommand
		/// </summary>
		/// <returns></returns>
		public static RotationCommand Instance()
		{
			// The instance is created on the first call and shared afterwards. Every caller gets
			// the same command with the Rotation filter.
			if(m_instance == null)
			{
				m_instance = new RotationCommand();
			}
			return m_instance;
		}
    }
}
