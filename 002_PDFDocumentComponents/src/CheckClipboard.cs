using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Clipboard access that never throws: when the clipboard cannot be opened (it is held by
    /// another program, or the thread is not STA) the call sets success to false and returns
    /// false or null. The ref flag is only ever cleared, so a caller can chain several calls on
    /// one flag.
    /// </summary>
    public static class CheckClipboard
    {
        public static bool ContainsData(string format, ref bool success)
        {
            try
            {
                return Clipboard.ContainsData(format);
            }
            catch (Exception)
            {
                success = false;
                return false;
            }
        }

        public static bool ContainsImage(ref bool success)
        {
            try
            {
                return Clipboard.ContainsImage();
            }
            catch (Exception)
            {
                success = false;
                return false;
            }
        }

        public static bool ContainsText(ref bool success)
        {
            try
            {
                return Clipboard.ContainsText();
            }
            catch (Exception)
            {
                success = false;
                return false;
            }
        }

        public static object GetData(string format, ref bool success)
        {
            try
            {
                return Clipboard.GetData(format);
            }
            catch (Exception)
            {
                success = false;
                return null;
            }
        }

        public static Image GetImage(ref bool success)
        {
            try
            {
                return Clipboard.GetImage();
            }
            catch (Exception)
            {
                success = false;
                return null;
            }
        }

        public static string GetText(ref bool success)
        {
            try
            {
                return Clipboard.GetText();
            }
            catch (Exception)
            {
                success = false;
                return null;
            }
        }

        /// <summary>
        /// Puts the data on the clipboard under the given format name; a serializable object is
        /// copied, so a later GetData gives an independent copy.
        /// </summary>
        public static void SetData(string format, object data, ref bool success)
        {
            try
            {
                Clipboard.SetData(format, data);
            }
            catch (Exception)
            {
                success = false;
            }
        }
    }
}
