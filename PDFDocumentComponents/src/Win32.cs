using System;
using System.Runtime.InteropServices;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Declarations of Windows API entry points in Kernel32 and User32, so callers need no interop
    /// code of their own.
    /// </summary>
    public class Win32
    {
        /// <summary>
        /// Данные клиенту для обработки в методе WndProc
        /// </summary>
        public struct COPYDATASTRUCT
        {
            /// <summary>
            /// Тип сообщения, который сами определяем
            /// </summary>
            public IntPtr dwData;

            /// <summary>
            /// Длина сообщения
            /// </summary>
            public int cbData;

            /// <summary>
            /// Собственно данные
            /// </summary>
            public IntPtr lpData;
        }

        //////////////////////////////////////////////////////////////////////////
        //
        // WIN32 functions
        //


        [DllImport("Kernel32.dll", EntryPoint = "GetPrivateProfileInt", CharSet = CharSet.Auto)]
        public static extern int GetPrivateProfileInt(string lpAppName,
            string lpKeyName, int lpDefault, string lpFileName);

        /// <summary>
        /// ANSI form: the value comes back as single-byte characters in lpReturnedString, at most
        /// nSize bytes including the terminating null; the return value counts characters copied
        /// without that null.
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint = "GetPrivateProfileStringA", CharSet = CharSet.Ansi)]
        public static extern int GetPrivateProfileStringA(string lpAppName,
            string lpKeyName, string lpDefault, byte[] lpReturnedString, int nSize, string lpFileName);
        /// <summary>
        /// Открывает буфер обмена для проведения операций чтения и записи
        /// </summary>
        /// <param name="hwnd">Хэндл родительского окна</param>
        /// <returns></returns>
        [DllImport("User32.dll", EntryPoint = "OpenClipboard", CharSet = CharSet.Auto)]
        public static extern int OpenClipboard(int hwnd);

        /// <summary>
        /// Закрывает буфер обмена от использования другиими программами
        /// </summary>
        /// <returns></returns>
        [DllImport("User32.dll", EntryPoint = "CloseClipboard", CharSet = CharSet.Auto)]
        public static extern int CloseClipboard();

        /// <summary>
        /// Регистрирует новый пользовательский формат буфера обмена
        /// </summary>
        /// <param name="lpszFormat">Имя формата</param>
        /// <returns></returns>
        [DllImport("User32.dll", EntryPoint = "RegisterClipboardFormat", CharSet = CharSet.Auto)]
        public static extern int RegisterClipboardFormat(string lpszFormat);

        /// <summary>
        /// Получает данные из буфера обмена в определенном формате
        /// </summary>
        /// <param name="uFormat">Определенный формат из CF_XX</param>
        /// <returns>Адрес глобального объекта памяти</returns>
        [DllImport("User32.dll", EntryPoint = "GetClipboardData", CharSet = CharSet.Auto)]
        public static extern IntPtr GetClipboardData(int uFormat);
    }
}
