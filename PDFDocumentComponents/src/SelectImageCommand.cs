namespace PDFDocumentComponents
{
    using System.IO;

    /// <summary>
    /// The add image click command
    /// </summary>
    /// <seealso cref="ElementCommandWithoutSizeChanging"/>
    public class SelectImageCommand : ElementCommandWithoutSizeChanging
    {
        /// <summary>
        /// The instance
        /// </summary>
        private static SelectImageCommand selectImageCommand;

        /// <summary>
        /// The app presenter 
        /// </summary>
        private MainAppPresenter appPresenter;

        /// <summary>
        /// The image path
        /// </summary>
        private string path;

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectImageCommand"/> class.
        /// </summary>
        public SelectImageCommand()
        {
        }

        /// <summary>
        /// Makes singleton implementation
        /// </summary>
        /// <returns>The instance of itself</returns>
        public static SelectImageCommand Instance()
        {
            // The instance is created lazily with no locking, so it must only be used from one
            // thread, the UI thread.
            if (selectImageCommand == null)
            {
                selectImageCommand = new SelectImageCommand();
            }

            return selectImageCommand;
        }

        /// <summary>
        /// Gets or sets the path value
        /// </summary>
        public string Path
        {
            get { return this.path; }
            set { this.path = value;  }
        }

        /// <summary>
        /// Sets the app presenter
        /// </summary>
        public MainAppPresenter AppPresenter
        {
            set { this.appPresenter = value; }
        }

        /// <summary>
        /// Executes operation
        /// </summary>
        /// <param name="addToHistory">The bool flag indicating whether to add command to command history</param>
        public override void Execute(bool addToHistory)
        {
            this.AddImage();
        }

        /// <summary>
        /// Adds an image
        /// </summary>
        public void AddImage()
        {           
            // A missing or wrong path does nothing at all; the user is not told and no image is
            // selected.
            if (!File.Exists(this.Path))
            {
                return;
            }

            // Get bitmap
            var bitmap = (System.Drawing.Bitmap)System.Drawing.Image.FromFile(Path); 

            // Clone to the right format
            bitmap = AForge.Imaging.Image.Clone(bitmap, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            var image = new GraphicsImage(bitmap);
            // Keeps the source path, so the image can be traced back to its file.
            image.ImageLocation = this.Path;

            // AppPresenter must be set before Execute; no null check is made here.
            this.appPresenter.SelectImage(image);
        }
    }
}
