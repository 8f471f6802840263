namespace PDFMaker
{
    /// <summary>
    /// Класс, для работы со строками ресурса.
    /// </summary>
    public class ResourceStrings : Properties.Resource
    {
        /// <summary>
        /// Консруктор класса ResourceStrings.
        /// </summary>
        public ResourceStrings()
            : base()
        { 
            
        }
    }
}
