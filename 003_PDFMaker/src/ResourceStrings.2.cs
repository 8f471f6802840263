namespace PDFMaker
{
    /// <summary>
    /// Inherits the static string lookups; instances hold no state of their own.
    /// </summary>
    class ResourceStrings : PDFMaker.Properties.Resource
    {
        /// <summary>
        /// Compiles only within this assembly, since the base constructor is internal.
        /// </summary>
        public ResourceStrings()
            : base()
        {
        }
    }
}
