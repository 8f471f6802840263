namespace PDFDocumentComponents
{
	/// <summary>
	/// Class to be used in MVP programming style
	/// <remarks>Center for storing resource strings</remarks>
	/// </summary>
	public class ResourceStrings : PDFDocumentComponents.Properties.Resource
	{
        /// <summary>
        /// Constructor
        /// </summary>
		public ResourceStrings()
		{
		}
	}
}
