using System;
using System.IO;
using System.Text;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Writes errors to a dated log file in the logs folder (<see cref="FolderPath.GetLogsFolderPath"/>).
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// Writes the exception with its inner exceptions and stack trace.
        /// </summary>
        public static void WriteException(Exception e)
        {
            if (e == null)
            {
                return;
            }
            WriteException(e.ToString());
        }

        /// <summary>
        /// Writes the message with the current time. Logging never throws.
        /// </summary>
        public static void WriteException(string message)
        {
            try
            {
                string fileName = Path.Combine(FolderPath.GetLogsFolderPath(), DateTime.Now.ToString("yyyy-MM-dd") + ".log");
                StringBuilder sb = new StringBuilder();
                sb.Append(DateTime.Now.ToString("HH:mm:ss"));
                sb.Append(' ');
                sb.AppendLine(message);
                File.AppendAllText(fileName, sb.ToString());
            }
            catch
            {
            }
        }
    }
}
