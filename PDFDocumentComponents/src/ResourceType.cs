/*
 * Single member RESOURCETYPE_DISK with value 0, so a default-initialised ResourceType already
 * equals it.
 */
namespace PDFDocumentComponents
{
    public enum ResourceType
    {
        RESOURCETYPE_DISK = 0,
    }
}
