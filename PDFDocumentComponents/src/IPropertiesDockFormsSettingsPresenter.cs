
/*
 * Read-write visibility flags for the docked panels, plus a project path.
 */
namespace PDFDocumentComponents
{
    public interface IPropertiesDockFormsSettingsPresenter
    {
        bool FormsIsNotHidden { get; set; }
        bool ShelfIsNotHidden { get; set; }
        bool PagesIsNotHidden { get; set; }
        bool PropertiesIsNotHidden { get; set; }
        bool FillingFromDatabaseIsNotHidden { get; set; }
        /// <summary>
        /// This flag is phrased the other way round from the IsNotHidden flags above: true here
        /// means hidden.
        /// </summary>
        bool DatabaseViewIsHidden { get; set; }
        string ProjectPath { get; set; }
    }
}
