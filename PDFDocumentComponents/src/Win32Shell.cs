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
        private static extern uint getDriveType(string lpRootPathName);

        /// <summary>
        /// Where kernel32 is missing (Mono on Linux) the type comes from DriveInfo, whose values
        /// are the same as the DRIVE_* codes.
        /// </summary>
        public static uint GetDriveType(string lpRootPathName)
        {
            try
            {
                return getDriveType(lpRootPathName);
            }
            catch (System.DllNotFoundException)
            {
                return (uint)new System.IO.DriveInfo(lpRootPathName).DriveType;
            }
        }

        /// <summary>
        /// Return values of GetDriveType.
        /// </summary>
        public static class DriveTypes
        {
            public const uint DRIVE_REMOVABLE = 2;
            public const uint DRIVE_FIXED = 3;
            public const uint DRIVE_NETWORK = 4;
            public const uint DRIVE_CDROM = 5;
        }
   
    }
}
