
/*
 * Mutable value type that gathers document information, passwords, permission settings and viewer
 * display options for a PDF. As a struct it is copied on assignment, so edits made to a copy never
 * reach the original.
 */
namespace PDFDocumentComponents
{
    public struct PDFPropertiesStruct
    {
        public string Title;
        public string Author;
        public string Subject;
        public string Keywords;

        public string UserPassword;
        public string OwnerPassword;

        /// <summary>
        /// The encryption and permission settings are plain ints rather than enums, so their
        /// meaning depends on the code that reads them.
        /// </summary>
        public int DocumentEncryption;
        public int ChangingDocument;
        public int ContentCopying;
        public int Printing;

        public int PageLayout;
        public int PageMode;
        public bool CenterWindow;
        public bool FitWindow;
        public bool HideViewerMenuBar;
        public bool HideViewerToolBar;
        public bool HideViewerUI;
    }
}
