/*
 * Asks for an image path and, only if that file exists, adds a new document that has the image as
 * its background.
 */
using PDFDocumentComponents;
using System.IO;

namespace PDFMaker
{
    class NewFromImageCommand : CloseCommand
    {
        public NewFromImageCommand()
            : base()
        {
        }

        public override void Execute(bool addToHistory)
        {
            string imagePath = FolderPath.GetImageFileName();
            // File.Exists returns false for a null or empty path, so those paths and missing files
            // all end with no new document.
            if (!File.Exists(imagePath)) return;
            GraphicsImage image = new GraphicsImage(imagePath);
            m_form.AddNewDocument();
            m_form.CreateDocumentWithBackground(image);
        }
    }
}
