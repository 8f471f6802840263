/*
 * Portrait starts at 1, so default(PageOrientation), which is 0, matches neither named member.
 */
namespace PDFDocumentComponents
{
    public enum PageOrientation
    {
        Portrait = 1,
        Landscape
    }
}
