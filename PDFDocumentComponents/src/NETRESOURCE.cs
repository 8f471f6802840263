/*
 * Carries a network resource's display type, usage and remote name as three public fields.
 */
namespace PDFDocumentComponents
{
    public class NETRESOURCE
    {
        public ResourceDisplayType m_displayType;
        public ResourceUsage m_usage;
        public string m_remoteName;
    }
}
