/*
 * Bit-flag values meant to be combined; RESOURCEUSAGE_ALL ORs all three members, 0x01 | 0x02 |
 * 0x10 = 0x13.
 */
namespace PDFDocumentComponents
{
    public enum ResourceUsage
    {
        RESOURCEUSAGE_CONNECTABLE = 0x00000001,
        RESOURCEUSAGE_CONTAINER = 0x00000002,
        RESOURCEUSAGE_ATTACHED = 0x00000010,
        RESOURCEUSAGE_ALL = RESOURCEUSAGE_CONNECTABLE | RESOURCEUSAGE_CONTAINER | RESOURCEUSAGE_ATTACHED,
    }
}
