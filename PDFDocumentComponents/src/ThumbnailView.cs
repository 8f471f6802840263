using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    /// <summary>
    /// One shared list of thumbnails of the pictures in a folder. Setting PathName starts the
    /// owner's background worker with the picture files; the worker makes each thumbnail with
    /// GetThumbNail and hands it to SetThumbnail, which adds it on the window's thread.
    /// </summary>
    public class ThumbnailView : ListView
    {
        #region Fields

        private static ThumbnailView s_instance;
        private static readonly string[] s_imageExtensions = new string[] { ".bmp", ".gif", ".jpg", ".jpeg", ".png", ".tif", ".tiff" };

        private IMyWorker m_worker;
        private bool m_canLoad;
        private string m_pathName;
        private Color m_thumbBorderColor = Color.Wheat;
        private ImageList m_imageList = new ImageList();

        #endregion

        #region Constructors

        private ThumbnailView()
        {
            m_imageList.ColorDepth = ColorDepth.Depth32Bit;
            LargeImageList = m_imageList;
            ThumbNailSize = 95;
        }

        /// <summary>
        /// The single shared view, created on first call.
        /// </summary>
        public static ThumbnailView Instanse()
        {
            if (null == s_instance)
            {
                s_instance = new ThumbnailView();
            }
            return s_instance;
        }

        #endregion

        #region Properties

        /// <summary>
        /// False keeps the view from reading folders.
        /// </summary>
        public bool CanLoad
        {
            get { return m_canLoad; }
            set { m_canLoad = value; }
        }

        /// <summary>
        /// The folder whose pictures are shown; null or a path that is no folder empties the view.
        /// </summary>
        public string PathName
        {
            get { return m_pathName; }
            set
            {
                m_pathName = value;
                Items.Clear();
                m_imageList.Images.Clear();
                if (!m_canLoad || null == m_worker || String.IsNullOrEmpty(m_pathName) || !Directory.Exists(m_pathName))
                {
                    return;
                }
                // While a folder is still being read, no other one is started.
                if (m_worker.MyWorker.IsBusy)
                {
                    return;
                }
                m_worker.MyWorker.RunWorkerAsync(getImageFiles(m_pathName));
            }
        }

        public Color ThumbBorderColor
        {
            get { return m_thumbBorderColor; }
            set { m_thumbBorderColor = value; }
        }

        /// <summary>
        /// Side of the square each thumbnail is drawn into, in pixels.
        /// </summary>
        public int ThumbNailSize
        {
            get { return m_imageList.ImageSize.Width; }
            set { m_imageList.ImageSize = new Size(value, value); }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// The owner whose background worker reads the folders.
        /// </summary>
        public void InitializeWorker(IMyWorker worker)
        {
            m_worker = worker;
        }

        /// <summary>
        /// The picture scaled into the thumbnail square, centred and framed, with the file name in
        /// its Tag; null when the file cannot be read as a picture.
        /// </summary>
        public Image GetThumbNail(string fileName)
        {
            int size = ThumbNailSize;
            try
            {
                using (Image image = Image.FromFile(fileName))
                {
                    float scale = Math.Min((size - 2f) / image.Width, (size - 2f) / image.Height);
                    int width = Math.Max(1, (int)(image.Width * scale));
                    int height = Math.Max(1, (int)(image.Height * scale));

                    Bitmap thumbnail = new Bitmap(size, size);
                    using (Graphics graphics = Graphics.FromImage(thumbnail))
                    using (Pen pen = new Pen(m_thumbBorderColor))
                    {
                        graphics.Clear(Color.White);
                        graphics.DrawImage(image, (size - width) / 2, (size - height) / 2, width, height);
                        graphics.DrawRectangle(pen, 0, 0, size - 1, size - 1);
                    }
                    thumbnail.Tag = fileName;
                    return thumbnail;
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                return null;
            }
        }

        /// <summary>
        /// Adds a thumbnail made by GetThumbNail; may be called from the worker's thread.
        /// </summary>
        public void SetThumbnail(Image thumbnail)
        {
            if (null == thumbnail)
            {
                return;
            }
            if (InvokeRequired)
            {
                Invoke(new Action<Image>(SetThumbnail), thumbnail);
                return;
            }
            m_imageList.Images.Add(thumbnail);
            ListViewItem item = new ListViewItem(Path.GetFileName(thumbnail.Tag as string), m_imageList.Images.Count - 1);
            item.Tag = thumbnail.Tag;
            Items.Add(item);
        }

        #endregion

        #region Private methods

        private static string[] getImageFiles(string folder)
        {
            List<string> files = new List<string>();
            foreach (string file in Directory.GetFiles(folder))
            {
                if (-1 != Array.IndexOf(s_imageExtensions, Path.GetExtension(file).ToLowerInvariant()))
                {
                    files.Add(file);
                }
            }
            return files.ToArray();
        }

        #endregion
    }
}
