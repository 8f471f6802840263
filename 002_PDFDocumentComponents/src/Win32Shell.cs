using System.Runtime.InteropServices;

namespace PDFDocumentComponents
{
    /// <summary>
    /// WIN32 SHELL functions
    /// </summary>

    internal class Win32Shell
    {

        /// <summary>
        /// types of root paths
        /// </summary>
        /// <param name="lpRootPathName">root directory</param>
        /// <returns>disk driver type</returns>
        [DllImport("kernel32", EntryPoint = "GetDriveType")]
        public static extern uint GetDriveType(string lpRootPathName);
   
    }
}
