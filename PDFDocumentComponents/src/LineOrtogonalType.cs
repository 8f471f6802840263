namespace PDFDocumentComponents
{
    /// <summary>
    /// Linie orientation
    /// </summary>
    public enum LineOrtogonalType
    {
        Horizontal,
        Vertical
    }
}
