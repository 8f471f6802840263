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
            return tryClipboard(() => Clipboard.ContainsData(format), false, ref success);
        }

        public static bool ContainsImage(ref bool success)
        {
            return tryClipboard(() => Clipboard.ContainsImage(), false, ref success);
        }

        public static bool ContainsText(ref bool success)
        {
            return tryClipboard(() => Clipboard.ContainsText(), false, ref success);
        }

        public static object GetData(string format, ref bool success)
        {
            return tryClipboard(() => Clipboard.GetData(format), null, ref success);
        }

        public static Image GetImage(ref bool success)
        {
            return tryClipboard(() => Clipboard.GetImage(), null, ref success);
        }

        public static string GetText(ref bool success)
        {
            return tryClipboard(() => Clipboard.GetText(), null, ref success);
        }

        /// <summary>
        /// Puts the data on the clipboard under the given format name; a serializable object is
        /// copied, so a later GetData gives an independent copy.
        /// </summary>
        public static void SetData(string format, object data, ref bool success)
        {
            tryClipboard(() => { Clipboard.SetData(format, data); return true; }, false, ref success);
        }

        /// <summary>
        /// The result of the clipboard call; when it throws, success is cleared and failed is
        /// returned instead.
        /// </summary>
        private static T tryClipboard<T>(Func<T> call, T failed, ref bool success)
        {
            try
            {
                return call();
            }
            catch (Exception)
            {
                success = false;
                return failed;
            }
        }
    }
}
