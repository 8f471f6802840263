namespace PDFDocumentComponents
{
	/// <summary>
	/// Command for Rotation Clockwise
	/// </summary>
	public class RotationClockwiseCommand : BaseFilterCommand
	{
		/// <summary>
		/// Instance of RotationClockwiseCommand class
		/// </summary>
		private static RotationClockwiseCommand m_instance;

		/// <summary>
		/// Constructor
		/// </summary>
		public RotationClockwiseCommand() : base(FiltersType.RotationClockwise)
		{
		}

		/// <summary>
		/// Returns an instance of RotationClockwiseCommand
		/// </summary>
		/// <returns></returns>
		public static RotationClockwiseCommand Instance()
		{
			// The instance is created on the first call and shared afterwards. Every caller gets
			// the same command with the RotationClockwise filter.
			if(m_instance == null)
			{
				m_instance = new RotationClockwiseCommand();
			}
			return m_instance;
		}
	}
}
