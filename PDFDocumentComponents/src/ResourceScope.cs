/*
 * Single member RESOURCE_GLOBALNET, whose explicit value 0 also equals default(ResourceScope).
 */
namespace PDFDocumentComponents
{
    public enum ResourceScope
    {
        RESOURCE_GLOBALNET = 0,
    }
}
