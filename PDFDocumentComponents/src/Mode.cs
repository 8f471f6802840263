namespace PDFDocumentComponents
{
    /// <summary>
    /// Interaction mode of a page.
    /// </summary>
    public enum Mode
    {
        /// <summary>
        /// Selecting, moving and resizing elements.
        /// </summary>
        General,
        /// <summary>
        /// A new element has been put on the page and is being given its size.
        /// </summary>
        AddingNewElement,
        /// <summary>
        /// A new element waits for the click that places it.
        /// </summary>
        PositionLocation,
        /// <summary>
        /// The active image shows its crop border.
        /// </summary>
        Cropping
    }
}
