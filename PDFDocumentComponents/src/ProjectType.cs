/*
 * Explicit values run 0 to 12 with no gaps, so each member's number stays fixed even if members
 * are reordered.
 */
namespace PDFDocumentComponents
{
    public enum ProjectType
    {
        PDFMaker = 0,
        PDFFiller = 1,
        FormPilotOffice = 2,
        FormPilotPro = 3,
        FormPilotHome = 4,
        FillerPilot = 5,
        PhotoPilot = 6,
        PrivoLio = 7,
        AnyPictureToPDF = 8,
        ScanPilot = 9,
        PDF = 10,
        PdfCreatorPilot = 11,
        Defaults = 12
    }
}
