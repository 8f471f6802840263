/*
 * Internal bit flags: None is 0, Width is 1 and Height is 2, and Both ORs them into 3.
 */
namespace PDFDocumentComponents
{
    internal enum SizeParam
    {
        None = 0,
        Width = 1 << 0,
        Height = 1 << 1,


        Both = Width | Height
    }
}
