/*
 * Three save modes, Save, SaveAs and SaveAsForm, with implicit values 0, 1 and 2.
 */
namespace PDFDocumentComponents
{
    public enum SaveCommandType
    {
        Save,
        SaveAs,
        SaveAsForm
    }
}
