/*
 * Holds the settings of one print job: device, document name, owner, resolution, paper, copies,
 * bin and the per-page file paths. Retrieve fills it from an INI file's Device, Document and EMF
 * sections. PrintToFile writes every value as "name = value" text into a file under
 * FolderPath.DefaultFolderPath. Retrieve first clears all fields, strings included, so a failed or
 * partial read never mixes with values from an earlier job.
 */
namespace PDFDocumentComponents
{
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    public class DocumentProperties
    {
        /// <summary>
        /// No property exposes this field; it is filled from the Device section's DeviceName and
        /// only leaves the object through PrintToFile.
        /// </summary>
        private string printerQueueName;
        private int jobID;
        private string name;
        private string machineName;
        private string userName;
        private int sessionID;
        private int horizontalResolution;
        private int verticalResolution;
        private PageOrientation orientation;
        private int paperSize;
        private string paperSizeName;
        private int paperWidth;
        private int paperLength;
        private int pages;
        private int copies;
        private int bin;
        private string binName;
        private bool collate;

        // Used for EMF printing.
        private List<string> files = new List<string>();

        public DocumentProperties()
        {
            // Passing false leaves the string fields null, so a fresh instance returns null rather
            // than empty strings until Retrieve runs; the file list is already empty from its
            // initializer.
            ClearAll(false);
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public string MachineName
        {
            get { return this.machineName; }
            set { this.machineName = value; }
        }

        public string UserName
        {
            get { return this.userName; }
            set { this.userName = value; }
        }

        public int SessionID
        {
            get { return this.sessionID; }
            set { this.sessionID = value; }
        }

        public int JobID
        {
            get { return this.jobID; }
            set { this.jobID = value; }
        }

        public int HorizontalResolution
        {
            get { return this.horizontalResolution; }
            set { this.horizontalResolution = value; }
        }

        public int VerticalResolution
        {
            get { return this.verticalResolution; }
            set { this.verticalResolution = value; }
        }

        public PageOrientation Orientation
        {
            get { return this.orientation; }
            set { this.orientation = value; }
        }

        /// <summary>
        /// Only a numeric code; nothing keeps it consistent with PaperSizeName, PaperWidth or
        /// PaperLength, which are set and read independently.
        /// </summary>
        public int PaperSize
        {
            get { return this.paperSize; }
            set { this.paperSize = value; }
        }

        /// <summary>
        /// Returns paper size for passing to GDI+ calls.
        /// </summary>
        public string PaperSizeName
        {
            get { return this.paperSizeName; }
            set { this.paperSizeName = value; }
        }

        /// <summary>
        /// Returns paper width in 0.01 inches.
        /// </summary>
        public int PaperWidth
        {
            get { return this.paperWidth; }
            set { this.paperWidth = value; }
        }

        /// <summary>
        /// Returns paper length in 0.01 inches.
        /// </summary>
        public int PaperLength
        {
            get { return this.paperLength; }
            set { this.paperLength = value; }
        }

        /// <summary>
        /// Returns total pages to be printed.
        /// </summary>
        public int Pages
        {
            get { return this.pages; }
            // Setting this does not resize Files, yet PrintToFile reads Files[0] through
            // Files[Pages - 1], so Files must hold at least this many entries before printing.
            set { this.pages = value; }
        }

        /// <summary>
        /// Returns total copies to be printed.
        /// </summary>
        public int Copies
        {
            get { return this.copies; }
            set { this.copies = value; }
        }

        public int Bin
        {
            get { return this.bin; }
            set { this.bin = value; }
        }

        public string BinName
        {
            get { return binName; }
            set { binName = value; }
        }

        public bool Collate
        {
            get { return this.collate; }
            set { this.collate = value; }
        }

        /// <summary>
        /// If document is printed out in individual pages (i.e. .EMF, 
        /// the page files will be in this list)
        /// </summary>
        public List<string> Files
        {
            // Hands out the live list rather than a copy, so callers' additions or removals change
            // what PrintToFile writes, and there is no way to replace the list itself.
            get { return this.files; }
        }

        public bool Retrieve(string sIniFileName)
        {
            // Clear old values.
            ClearAll(true);

            IniFile iniFile = new IniFile(string.Empty);
            // On failure nothing has been read, and the method reports false instead of throwing.
            if (false == iniFile.SetFileName(sIniFileName))
            {
                return false;
            }

            printerQueueName = iniFile.IniReadValue("Device", "DeviceName", "Unknown");

            // Document section
            name = iniFile.IniReadValue("Document", "Name", "");
            // int.Parse has no guard here, so a non-numeric or out-of-range value in any numeric
            // key throws FormatException or OverflowException out of Retrieve, leaving fields read
            // so far set and the rest cleared.
            jobID = int.Parse(iniFile.IniReadValue("Document", "JobID", "0"));
            machineName = iniFile.IniReadValue("Document", "MachineName", "");
            userName = iniFile.IniReadValue("Document", "UserName", "");
            sessionID = int.Parse(iniFile.IniReadValue("Document", "SessionID", "0"));
            horizontalResolution = int.Parse(iniFile.IniReadValue("Document", "HorizontalResolution", "0"));
            verticalResolution = int.Parse(iniFile.IniReadValue("Document", "VerticalResolution", "0"));
            // The integer is cast without checking that it names a defined PageOrientation member,
            // so any number is accepted as stored.
            orientation = (PageOrientation)int.Parse(iniFile.IniReadValue("Document", "Orientation", "1"));
            paperSize = int.Parse(iniFile.IniReadValue("Document", "PaperSize", "0"));
            paperSizeName = iniFile.IniReadValue("Document", "PaperSizeName", "Unknown");
            paperWidth = int.Parse(iniFile.IniReadValue("Document", "PaperWidth", "0"));
            paperLength = int.Parse(iniFile.IniReadValue("Document", "PaperLength", "0"));
            pages = int.Parse(iniFile.IniReadValue("Document", "Pages", "0"));
            copies = int.Parse(iniFile.IniReadValue("Document", "Copies", "0"));
            // Any non-zero value counts as true, so "2" or "-1" both enable collation.
            collate = int.Parse(iniFile.IniReadValue("Document", "Collate", "0")) != 0;
            bin = int.Parse(iniFile.IniReadValue("Document", "Bin", "0"));
            binName = iniFile.IniReadValue("Document", "BinName", "Unknown");

            // .EMF pages.
            for (int i = 0; i < pages; i++)
            {
                string sName = string.Format("File{0}", i);
                files.Add(iniFile.IniReadValue("EMF", sName, ""));
            }
            return true;
        }

        /// <summary>
        /// Clears all properties.
        /// </summary>
        /// <param name="doClearStrings">If true, all string properties will be cleared.</param>
        public void ClearAll(bool doClearStrings)
        {
            // With false, the six string fields and the file list keep their current values and
            // only the numeric, orientation and collate fields reset.
            if (doClearStrings)
            {
                printerQueueName = string.Empty;
                name = string.Empty;
                machineName = string.Empty;
                userName = string.Empty;
                paperSizeName = string.Empty;
                binName = string.Empty;
                files.Clear();
            }

            jobID = sessionID = 0;
            horizontalResolution = verticalResolution = 0;
            paperSize = paperWidth = paperLength = 0;
            pages = copies = 0;
            bin = 0;
            orientation = PageOrientation.Portrait;
            collate = false;
        }

        /// <summary>
        /// Writes all properties into a file.
        /// </summary>
        public void PrintToFile(string fileName)
        {
            StringBuilder stringBuilderToFileName = new StringBuilder();
            // The full path is the default folder, a backslash and the given name, so a folder
            // "C:\Out" and "job.txt" give "C:\Out\job.txt"; fileName is expected to be a bare
            // name, not an absolute path.
            stringBuilderToFileName.Append(FolderPath.DefaultFolderPath);
            stringBuilderToFileName.Append(@"\");
            stringBuilderToFileName.Append(fileName);

            // StreamWriter replaces any existing file at that path, and the using block flushes
            // and closes it even if a write throws.
            using (TextWriter file = new StreamWriter(stringBuilderToFileName.ToString()))
            {
                // The first line records where the file itself was written.
                Print(file, "path", stringBuilderToFileName.ToString());
                Print(file, "DeviceName", printerQueueName);
                Print(file, "DocumentName", name);
                Print(file, "JobID", jobID.ToString());
                Print(file, "MachineName", machineName);
                Print(file, "UserName", userName);
                Print(file, "SessionID", sessionID.ToString());
                Print(file, "HorizontalResolution", horizontalResolution.ToString());
                Print(file, "VerticalResolution", verticalResolution.ToString());
                // Enum and bool values are written with ToString, so orientation appears as its
                // member name and collate as True or False, unlike the numbers Retrieve reads; the
                // output is flat text without INI sections.
                Print(file, "Orientation", orientation.ToString());
                Print(file, "PaperSize", paperSize.ToString());
                Print(file, "PaperSizeName", paperSizeName);
                Print(file, "PaperWidth", paperWidth.ToString());
                Print(file, "PaperLength", paperLength.ToString());
                Print(file, "Pages", pages.ToString());
                Print(file, "Copies", copies.ToString());
                Print(file, "Collate", collate.ToString());
                Print(file, "Bin", bin.ToString());
                Print(file, "BinName", binName);

                // .EMF pages.
                for (int i = 0; i < pages; i++)
                {
                    string sName = string.Format("File{0}", i);
                    Print(file, sName, files[i]);
                }
            }
        }

        private void Print(TextWriter srtreamWriter, string name, string value)
        {
            srtreamWriter.Write(name);
            srtreamWriter.Write(" = ");
            srtreamWriter.Write(value);
            // The line ending is written as a literal CRLF rather than the platform newline, so
            // output looks the same on every system; a null value writes nothing after the equals
            // sign.
            srtreamWriter.Write("\r\n");
        }
    }
}
