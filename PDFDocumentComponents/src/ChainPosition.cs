namespace PDFDocumentComponents
{
    /// <summary>
    /// Position of a command in a chain of history entries that are undone and redone as one
    /// step: the first entry of the chain is Begin, the last one End, the others None.
    /// </summary>
    public enum ChainPosition
    {
        /// <summary>
        /// A single step, or an inner entry of a chain.
        /// </summary>
        None,
        /// <summary>
        /// The first entry of a chain.
        /// </summary>
        Begin,
        /// <summary>
        /// The last entry of a chain.
        /// </summary>
        End
    }
}
