/*
 * Shared save logic for the save commands: enabling, choosing between saving in place and a Save
 * As dialog, and writing the file. Subclasses set m_document, while Form and FileType are assigned
 * from outside. The command is enabled only with a document, at least one page and a form.
 * saveFile picks the format from the file name's extension. For xml it gives new named fields IDs
 * and database records, then writes the document; for pdf it converts the document and applies PDF
 * settings from the user settings. The document's Saving flag is checked on each user save path to
 * avoid overlapping writes.
 */
using System;
using System.Windows.Forms;
using PDFDocumentComponents;
using PDFMaker.Properties;

namespace PDFMaker
{
    internal abstract class SaveCommandBase : Command
    {
        /// <summary>
        /// Set by subclasses through their Document properties; the save methods expect it to be
        /// non-null, and checkEnableState marks the command disabled when it is null.
        /// </summary>
        protected GraphicsDocument m_document;
        private MainForm m_form;
        /// <summary>
        /// Defaults to BOTH, which gives the dialog the combined XML and PDF filter.
        /// </summary>
        private FileType m_fileType = FileType.BOTH;

        public SaveCommandBase()
        {
            // Runs before any subclass constructor body, while m_document and m_form are still
            // null, so the command starts disabled.
            checkEnableState();
        }

        #region Public properies

        public MainForm Form
        {
            set
            {
                if (m_form == value)
                    return;
                m_form = value;

                checkEnableState();
            }
        }

        public FileType FileType
        {
            set { m_fileType = value; }
        }
        #endregion

        #region Public methods

        public override void Execute(bool addToHistory)
        {
            saveChoice();
        }

        public override void UnExecute()
        { }

        public override bool Reversible()
        {
            return false;
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Disabled when there is no document, no pages or no form; saveFile uses the form for the
        /// recent-file list and the database.
        /// </summary>
        protected override void checkEnableState()
        {
            bool enabled = true;
            if (m_document == null || m_document.PageCount == 0 || null == m_form)
            {
                enabled = false;
            }

            Enabled = enabled;
        }

        /// <summary>
        /// Order matters: an ongoing save shows the message; a named document is saved in place
        /// unless its history state is already saved; an unnamed document falls back to the Save As
        /// dialog.
        /// </summary>
        protected void saveChoice()
        {
            if (m_document.Saving)
            {
                showMessage();
            }
            else if (!String.IsNullOrEmpty(m_document.FileName))
            {
                if (m_document.IsHistoryStateSaved())
                    return;
                saveFile(m_document.FileName);
            }
            else
            {
                saveAsChoice();
            }
        }

        protected void saveAsChoice()
        {
            if (m_document.Saving)
            {
                showMessage();
            }
            else
            {
                // path stays null for an unnamed document, so the dialog opens in the working
                // directory; otherwise the current file's directory is offered.
                string path = null;
                string fileNameForDlg;
                if (!String.IsNullOrEmpty(m_document.FileName))
                {
                    XmlUtilities.GetPathAndFileName(m_document.FileName, out path, out fileNameForDlg);
                }

                string fileName = getFileNameToSave(path);
                // A cancelled dialog returns null, which ends Save As without writing.
                if (String.IsNullOrEmpty(fileName))
                    return;
                saveFile(fileName);
            }
        }

        protected void showMessage()
        {
            string text = Resource.SORRYTEXT;
            string caption = Resource.SORRYCAP;
            MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Saving stays true for the whole write so that a second save, including the autosave
        /// timer, shows a message or backs off instead of overlapping. The flag is reset when the
        /// write ends, whether it returns normally or throws.
        /// </summary>
        protected void saveFile(string fileName)
        {
            m_document.Saving = true;
            try
            {
            // The extension is compared ignoring case, so "XML" or "Pdf" match their cases.
            string fileExtention = getFileExtention(fileName);
            switch (fileExtention.ToLowerInvariant())
            {
                case "xml":
                    // If a xml document has new fields then it add these fields to database.
                    saveNewFieldsToDatabase();
                    // SaveToFile may change FileName, so the name is read before and after the
                    // write to detect that the document moved to a new file.
                    string fileNameOld = m_document.FileName;
                    m_document.SaveToFile(fileName);
                    string fileNameNew = m_document.FileName;
                    if (!String.Equals(fileNameOld, fileNameNew))
                    {
                        // The old temp file belongs to the previous name. A failed delete is
                        // logged and the save goes on, then a new temp name is derived from the
                        // new file name.
                        if (!String.IsNullOrEmpty(m_document.TempFileName))
                        {
                            try
                            {
                                System.IO.File.Delete(m_document.TempFileName);
                            }
                            catch (Exception e)
                            {
                                Log.WriteException(e);
                            }
                        }
                        m_document.TempFileName = FolderPath.CreateTempFullFileName(fileNameNew);
                    }
                    // Autosave writes to TempFileName through this same method, so comparing
                    // against it keeps temp files out of the form's recently opened list.
                    if (!fileName.Equals(m_document.TempFileName))
                    {
                        m_form.AddLastOpenedFile(fileName);
                    }
                    break;
                case "pdf":
                    DocumentConverter converter = new DocumentConverter(m_document);
                    // PDF export converts to a separate PDFDocument; m_document's FileName and
                    // temp file are not touched.
                    PDFDocument document = converter.ConvertDocument();
                    document.Settings = loadPDFSettings();
                    document.SaveToFile(fileName, false);
                    break;
                // Any other extension writes nothing; the finally block still clears Saving.
                default:
                    break;
            }
            }
            finally
            {
            m_document.Saving = false;
            }
        }

        protected void m_document_PageCountChanged(object sender, EventArgs e)
        {
            checkEnableState();
        }
        #endregion

        #region Private methods

        private string getFileNameToSave(string path)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            string workDirectory = Settings.Default.WorkingDirectory;
            // A path that does not exist falls back to the configured working directory.
            if (!string.IsNullOrEmpty(path) && System.IO.Directory.Exists(path))
            {
                workDirectory = path;
            }
            dlg.InitialDirectory = workDirectory;
            dlg.Filter = getFilter();
            if (DialogResult.OK == dlg.ShowDialog())
            {
                FolderPath.SetCurrentFolderPath(dlg.FileName);
                return dlg.FileName;
            }
            return null;
        }

        private string getFilter()
        {
            string filter = Resource.ALLFILES;
            switch (m_fileType)
            {
                case FileType.BOTH:
                    filter = Resource.XMLPDFFILES;
                    break;
                case FileType.XML:
                    filter = Resource.XMLFILES;
                    break;
                case FileType.PDF:
                    filter = Resource.PDFFILES;
                    break;
            }
            return filter;
        }

        private string getFileExtention(string fileName)
        {
            // Takes the text after the last dot: "plan.v2.xml" gives "xml". A name without a dot
            // returns the whole name, which matches no case in saveFile, so nothing is written.
            string[] strings = fileName.Split('.');
            string ext = strings[strings.Length - 1];
            return ext;
        }

        private void saveNewFieldsToDatabase()
        {
            Database database = m_form.Database;
            // If application can't connect to database,
            // then there aren't fillable fields.
            if (null == database)
                return;

            // Get pages of document.
            for (int i = 0; i < m_document.PageCount; i++)
            {
                GraphicsPage page = m_document.GetPage(i) as GraphicsPage;

                // Get elements of page.
                for (int j = 0; j < page.ElementsCount; j++)
                {
                    UIElement element = page.GetElement(j);
                    string fieldID = element.FieldID.ID;
                    string fieldName = element.FieldID.Name;

                    // Element which doesn't have an ID.
                    if (string.IsNullOrEmpty(fieldID) && !string.IsNullOrEmpty(fieldName))
                    {
                        // Generate new guid as element's ID.
                        fieldID = Guid.NewGuid().ToString();
                        // The new ID is stored on the element before SaveToFile runs, so it is
                        // written into the xml; later saves see a non-empty ID and skip the
                        // element.
                        element.FieldID = new FieldID(fieldID, fieldName);

                        // Only TextBlockWithCarriage element contains text.
                        if (element.Body is TextBlockWithCarriage)
                        {
                            string text = (element.Body as TextBlockWithCarriage).Text;
                            // Named elements with other body types still get an ID but no database
                            // record.
                            database.AddRecord(fieldID, fieldName, text, "", database.CurrentProfile);
                        }
                    }
                }
            }
        }

        private PDFSettings loadPDFSettings()
        {
            // Read from the user settings on every PDF save, so settings changed between exports
            // take effect on the next one.
            return new PDFSettings()
            {
                Author = Settings.Default.Author,
                Autolaunch = Settings.Default.IsAutolaunch,
                Compression = Settings.Default.Compression,
                IsURL = Settings.Default.IsURL,
                Keywords = Settings.Default.Keywords,
                Subject = Settings.Default.Subject,
                Title = Settings.Default.Title
            };
        }

        #endregion
    }
}
