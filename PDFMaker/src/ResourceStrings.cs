namespace PDFMaker
{
    /// <summary>
    /// Класс, для работы со строками ресурса.
    /// Inherits the static string lookups; instances hold no state of their own.
    /// </summary>
    public class ResourceStrings : Properties.Resource
    {
        /// <summary>
        /// Консруктор класса ResourceStrings.
        /// Compiles only within this assembly, since the base constructor is internal.
        /// </summary>
        public ResourceStrings()
            : base()
        { 
            
        }
    }
}
