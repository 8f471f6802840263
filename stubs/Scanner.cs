// Stand-in for the scanner that AcquireCommand reads pages from (a TWAIN device, reached by the
// maker through the commercial Leadtools.Twain, which can't be had; nor is there a device here).
// It acts as a scanner with a sheet feeder whose sheets are the image files of a folder: each
// acquisition gives the next file, in name order, that it has not given yet. The folder is named
// by the environment variable SCANNER_FOLDER, else by the appSettings key "ScannerFolder" of the
// program's .config file, else it is "Scanner" in the user's documents folder.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;

namespace Scanning
{
    /// <summary>
    /// The scanner: gives page images.
    /// </summary>
    public class Scanner
    {
        /// <summary>
        /// Files of the folder already given, so each sheet comes out once.
        /// </summary>
        private static readonly HashSet<string> m_given = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        private static readonly string[] m_imageExtensions = { ".bmp", ".jpg", ".jpeg", ".png", ".gif", ".tif", ".tiff" };

        /// <summary>
        /// The folder whose image files are the pages.
        /// </summary>
        public static string Folder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("SCANNER_FOLDER");
                if (string.IsNullOrEmpty(folder))
                {
                    folder = ConfigurationManager.AppSettings["ScannerFolder"];
                }
                if (string.IsNullOrEmpty(folder))
                {
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Scanner");
                }
                return folder;
            }
        }

        /// <summary>
        /// Scans the next page. Throws IOException when there is no scanner (no folder), no page
        /// left in it or the page can't be read; the message tells the user which.
        /// </summary>
        public Image AcquirePage()
        {
            string folder = Folder;
            if (!Directory.Exists(folder))
            {
                throw new IOException("No scanner was found: the scanner folder " + folder + " does not exist.");
            }
            List<string> files = new List<string>(Directory.GetFiles(folder));
            files.Sort(StringComparer.OrdinalIgnoreCase);
            foreach (string file in files)
            {
                if (Array.IndexOf(m_imageExtensions, Path.GetExtension(file).ToLowerInvariant()) < 0 || m_given.Contains(file))
                {
                    continue;
                }
                m_given.Add(file);
                try
                {
                    // The stream stays open with the image, as a bitmap read from a stream needs it.
                    return Image.FromStream(new MemoryStream(File.ReadAllBytes(file)));
                }
                catch (ArgumentException)
                {
                    throw new IOException("The page " + file + " could not be scanned.");
                }
            }
            throw new IOException("There is no page in the scanner: put the page images in " + folder + ".");
        }
    }
}
