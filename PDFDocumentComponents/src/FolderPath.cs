using System;
using System.IO;
using System.Windows.Forms;
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
    /// <summary>
    /// The folders the program works in. User files (forms, examples) lie under the Documents
    /// folder, program data (shelf, database, logs) under the application data folder, both in a
    /// subfolder named after the product.
    /// </summary>
    public static class FolderPath
    {
        private static string m_currentFolderPath;

        /// <summary>
        /// The Documents folder of the user.
        /// </summary>
        public static string DefaultFolderPath
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.Personal); }
        }

        /// <summary>
        /// The folder of the last opened or saved file, or <see cref="DefaultFolderPath"/>.
        /// </summary>
        public static string CurrentFolderPath
        {
            get { return m_currentFolderPath ?? DefaultFolderPath; }
        }

        /// <summary>
        /// Remembers the folder of the file.
        /// </summary>
        public static void SetCurrentFolderPath(string fileName)
        {
            string folder = Path.GetDirectoryName(fileName);
            if (!String.IsNullOrEmpty(folder))
            {
                m_currentFolderPath = folder;
            }
        }

        /// <summary>
        /// The product name of the running program.
        /// </summary>
        public static string GetApplicationProductName()
        {
            return Application.ProductName;
        }

        /// <summary>
        /// The extension in lower case, without the dot.
        /// </summary>
        public static string GetFileExtension(string fileName)
        {
            return Path.GetExtension(fileName.Trim().Trim('"')).TrimStart('.').ToLower();
        }

        public static string GetFormsFolderPath()
        {
            return createFolder(Path.Combine(DefaultFolderPath, GetApplicationProductName(), "Forms"));
        }

        public static string GetShelfFolderPath()
        {
            return createFolder(Path.Combine(getApplicationDataPath(), "Shelf"));
        }

        /// <summary>
        /// The shelf file of earlier versions, read once by <see cref="ShelfConverter"/>.
        /// </summary>
        public static string GetOldShelfFolderPathName()
        {
            return Path.Combine(getApplicationDataPath(), "shelf.shf");
        }

        public static string GetDatabaseFolderPath()
        {
            return createFolder(Path.Combine(getApplicationDataPath(), "Database"));
        }

        public static string GetLogsFolderPath()
        {
            return createFolder(Path.Combine(getApplicationDataPath(), "Logs"));
        }

        public static string GetTempFolderPath()
        {
            return createFolder(Path.Combine(Path.GetTempPath(), GetApplicationProductName()));
        }

        /// <summary>
        /// Deletes the temporary files of the program. Files still in use stay.
        /// </summary>
        public static void ClearTempFolder()
        {
            foreach (string file in Directory.GetFiles(GetTempFolderPath()))
            {
                try
                {
                    File.Delete(file);
                }
                catch (Exception e)
                {
                    Log.WriteException(e);
                }
            }
        }

        /// <summary>
        /// Asks for an image file. Returns the empty string when the dialog is cancelled.
        /// </summary>
        public static string GetImageFileName()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = Resource.IMAGEFILTER + "|" + Resource.ALLFILES;
                dialog.InitialDirectory = CurrentFolderPath;
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return String.Empty;
                }
                SetCurrentFolderPath(dialog.FileName);
                return dialog.FileName;
            }
        }

        private static string getApplicationDataPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), GetApplicationProductName());
        }

        private static string createFolder(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }
    }
}
