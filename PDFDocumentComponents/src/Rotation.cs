/*
 * Quarter-turn steps: each value times 90 gives the angle named by the member, e.g. Rotate_270 = 3
 * and 3 × 90 = 270.
 */
namespace PDFDocumentComponents
{
    public enum Rotation
    {
        Rotate_0 = 0,
        Rotate_90 = 1,
        Rotate_180 = 2,
        Rotate_270 = 3
    }
}
