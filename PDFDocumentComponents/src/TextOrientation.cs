/*
 * Three text directions, each tagged with a LocalisedDisplayName attribute whose key repeats the
 * member's own name exactly, spelling included.
 */
namespace PDFDocumentComponents
{
    public enum TextOrientation
    {
        [LocalisedDisplayName("HORIZONTALLEFTRIGTH")]
        HORIZONTALLEFTRIGTH,
        [LocalisedDisplayName("VERTICALTOPDOWN")]
        VERTICALTOPDOWN,
        [LocalisedDisplayName("VERTICALBOTTOMUP")]
        VERTICALBOTTOMUP
    }
}
