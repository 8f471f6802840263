/*
 * Explicit values 0 to 3 for the domain, server, share and network display kinds.
 */
namespace PDFDocumentComponents
{
    public enum ResourceDisplayType
    {
        RESOURCEDISPLAYTYPE_DOMAIN = 0,
        RESOURCEDISPLAYTYPE_SERVER = 1,
        RESOURCEDISPLAYTYPE_SHARE = 2,
        RESOURCEDISPLAYTYPE_NETWORK = 3,
    }
}
