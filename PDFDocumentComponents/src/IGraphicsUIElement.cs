using System.Drawing;

namespace PDFDocumentComponents
{
	/// <summary>
	/// A body that draws itself with GDI+. The caller sets Graphics before each Draw; the body
	/// scales its unscaled coordinates by the page's zoom.
	/// </summary>
	public interface IGraphicsUIElement
	{
		Graphics Graphics
		{
			get;
			set;
		}

		void Draw(float left, float top, bool contour);
	}
}
