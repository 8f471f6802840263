namespace PDFDocumentComponents
{
    /// <summary>
    /// Интерфейс AboutProgram
    /// </summary>
    public interface IAboutProgram
    {
        /// <summary>
        /// Возвращает имя сборки
        /// </summary>
        string AssemblyTitle { get; }

        /// <summary>
        /// Возвращает версию сборки
        /// </summary>
        string AssemblyVersion { get; }

        /// <summary>
        /// Возвращает описание сборки
        /// </summary>
        string AssemblyDescription { get; }

        /// <summary>
        /// Возвращает продукт сборки
        /// </summary>
        string AssemblyProduct { get; }

        /// <summary>
        /// Возвращает копирайт сборки
        /// </summary>
        string AssemblyCopyright { get; }

        /// <summary>
        /// Возвращает компанию сборки
        /// </summary>
        string AssemblyCompany { get; }
    }
}
