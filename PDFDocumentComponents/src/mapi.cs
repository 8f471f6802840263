/*
 * Sends files through Simple MAPI: SendDocument passes a ";"-separated list of full paths and
 * reports success when the call returns zero.
 */
using System;
using System.Runtime.InteropServices;

namespace PDFDocumentComponents
{
    public class Mapi
    {
        [DllImport("MAPI32.DLL")]
        static extern int MAPISendDocuments(IntPtr hwnd, string delimChar, string fullPaths, string fileNames, int reserved);

        public Mapi()
        { }
        
        public bool SendDocument(IntPtr hwnd, string files)
        {
            return 0 == MAPISendDocuments(hwnd, ";", files, "", 0);
        }
    }
}
