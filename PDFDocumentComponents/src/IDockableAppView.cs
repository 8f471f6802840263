namespace PDFDocumentComponents
{
    /// <summary>
    /// Представление приложения с закрепляемыми окнами.
    /// </summary>
    public interface IDockableAppView
    {
        /// <summary>
        /// Gets a value indicating whether [forms is hidden].
        /// </summary>
        /// <value><c>true</c> if [forms is hidden]; otherwise, <c>false</c>.</value>
        bool FormsIsHidden { get; }
        /// <summary>
        /// Gets a value indicating whether [shelf is hidden].
        /// </summary>
        /// <value><c>true</c> if [shelf is hidden]; otherwise, <c>false</c>.</value>
        bool ShelfIsHidden { get; }
        /// <summary>
        /// Gets a value indicating whether [pages is hidden].
        /// </summary>
        /// <value><c>true</c> if [pages is hidden]; otherwise, <c>false</c>.</value>
        bool PagesIsHidden { get; }
        /// <summary>
        /// Gets a value indicating whether [properties is hidden].
        /// </summary>
        /// <value><c>true</c> if [properties is hidden]; otherwise, <c>false</c>.</value>
        bool PropertiesIsHidden { get; }
        /// <summary>
        /// Gets a value indicating whether [filling from database is hidden].
        /// </summary>
        /// <value>
        /// <c>true</c> if [filling from database is hidden]; otherwise, <c>false</c>.
        /// </value>
        bool FillingFromDatabaseIsHidden { get; }
        /// <summary>
        /// Gets a value indicating whether [database view is hidden].
        /// </summary>
        /// <value>
        /// <c>true</c> if [database view is hidden]; otherwise, <c>false</c>.
        /// </value>
        bool DatabaseViewIsHidden { get; }

        /// <summary>
        /// Forms the show.
        /// </summary>
        void FormsShow();
        /// <summary>
        /// Shelfs the show.
        /// </summary>
        void ShelfShow();
        /// <summary>
        /// Pageses the show.
        /// </summary>
        void PagesShow();
        /// <summary>
        /// Propertieses the show.
        /// </summary>
        void PropertiesShow();
        /// <summary>
        /// Fillings from database show.
        /// </summary>
        void FillingFromDatabaseShow();
        /// <summary>
        /// Databases the view show.
        /// </summary>
        void DatabaseViewShow();
        /// <summary>
        /// Filterses the show.
        /// </summary>
        void FiltersShow(FiltersType type);

        /// <summary>
        /// Forms the hide.
        /// </summary>
        void FormsHide();
        /// <summary>
        /// Shelfs the hide.
        /// </summary>
        void ShelfHide();
        /// <summary>
        /// Pageses the hide.
        /// </summary>
        void PagesHide();
        /// <summary>
        /// Propertieses the hide.
        /// </summary>
        void PropertiesHide();
        /// <summary>
        /// Fillings from database hide.
        /// </summary>
        void FillingFromDatabaseHide();
        /// <summary>
        /// Databases the view hide.
        /// </summary>
        void DatabaseViewHide();
        /// <summary>
        /// Filterses the hide.
        /// </summary>
        void FiltersHide();
    }
}
