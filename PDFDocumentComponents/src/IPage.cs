namespace PDFDocumentComponents
{
	/// <summary>
	/// A page of a document; PageBase implements it.
	/// </summary>
	public interface IPage
	{
	}
}
