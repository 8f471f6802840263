using System.Collections;

namespace PDFDocumentComponents.Network
{
    /// <summary>
    /// The network neighbourhood for the folders tree: the resources (NETRESOURCE) of one scope,
    /// type, usage and display type below a computer, an empty computer name meaning the whole
    /// network. Kept in its own namespace so that it does not hide System.Linq.Enumerable from the
    /// rest of the library.
    /// </summary>
    public class Enumerable : IEnumerable
    {
        public Enumerable(ResourceScope scope, ResourceType type, ResourceUsage usage, ResourceDisplayType displayType, string computerName)
        {
        }

        /// <summary>
        /// Browsing the neighbourhood needs the WNet functions of Windows (mpr.dll), which Mono
        /// does not provide, so on this platform there are no resources to list.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            yield break;
        }
    }
}
