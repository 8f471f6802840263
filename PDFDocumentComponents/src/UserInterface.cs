/*
 * Two interface modes with explicit values: Standard is 0, which is also the default value, and
 * Dockable is 1.
 */
namespace PDFDocumentComponents
{
    public enum UserInterface
    {
        Standard = 0,
        Dockable = 1
    }
}
