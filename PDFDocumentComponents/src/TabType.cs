/*
 * None comes last (value 2), so an unset TabType, such as a default SelectedTabType, equals
 * DocumentType rather than None.
 */
namespace PDFDocumentComponents
{
    public enum TabType
    {
        DocumentType,
        DatabaseType,
        None
    }
}
