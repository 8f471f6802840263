/*
 * Saves the current graphics document in its native formats or as PDF, and, in SaveImageCommand,
 * saves the first page's background image as a bitmap file. Execute dispatches on the save type
 * fixed at construction to saveChoice, saveAsChoice or saveAsFormChoice. Each of these asks for a
 * file name where needed and switches the document's DocState from Read to Write and back around
 * the write. Each then calls saveFile, which picks the writer from the file extension. The shared
 * command history is marked as saved only when the target is the document's own file.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.IO;

namespace PDFDocumentComponents
{
    public class SaveCommandBase : Command
    {
        private MainAppPresenter m_appPresenter;
        /// <summary>
        /// Read only by the base getFilter to choose the dialog filter; if it is never set, the
        /// enum's default value picks the filter.
        /// </summary>
        private FileType m_fileType;
        private SaveCommandType m_saveCommandType;
        /// <summary>
        /// Set only by the base saveAsChoice after it writes; it keeps its previous value
        /// otherwise.
        /// </summary>
        private string m_newFileName;

        public SaveCommandBase(SaveCommandType saveCommandType) : base()
        {
            this.m_saveCommandType = saveCommandType;
        }

        public MainAppPresenter AppPresenter
        {
            get
            {
                return m_appPresenter;
            }
            set
            {
                m_appPresenter = value;
            }
        }
        public string NewFileName
        {
            get
            {
                return this.m_newFileName;
            }
        }
 
        public FileType FileType
        {
            set
            {
                m_fileType = value;
            }
        }

        /// <summary>
        /// Does nothing when canContinue returns false; save types other than the three handled
        /// fall through silently.
        /// </summary>
        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }
            switch (m_saveCommandType)
            {
                case SaveCommandType.Save:
                    saveChoice();
                    break;
                case SaveCommandType.SaveAs:
                    saveAsChoice();
                    break;
                case SaveCommandType.SaveAsForm:
                    saveAsFormChoice();
                    break;
                default:
                    break;
            }
        }

        protected override void checkEnableState()
        {
            int enabled;
            {
                // Enabled only with both presenters attached and an open document that has at
                // least one page.
                enabled = (m_appPresenter != null) &&
                        (m_docPresenter != null) &&
                        (m_docPresenter.Document != null) &&
                        (m_docPresenter.Document.PageCount != 0)
                    ? 1 : 0;
            }
            this.Enabled = (enabled != 0);
        }

        /// <summary>
        /// Check what about saving        
        /// </summary>
        protected virtual void saveChoice()
        {
            // In the FillerPilot project a document with unfilled required fields is not saved;
            // the user only gets a warning.
            if ((m_appPresenter.Project == ProjectType.FillerPilot) && (!m_docPresenter.Document.IsAllRequiredFieldsFilled()))
            {
                MessageBox.Show(Properties.Resource.ISNOTFILLED, Properties.Resource.WARNING,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // At the last saved state, saving goes on only for an unnamed document with empty
            // history and exactly one page that has a background. Every other case returns without
            // writing. For example, an unnamed two-page document at its saved state returns at the
            // page check.
            if (m_docPresenter.CommandsHistory.IsLastSavingState())
            {
                 if (!m_docPresenter.CommandsHistory.IsEmpty())
                {
                    return;
                }
                else if (!String.IsNullOrEmpty(m_docPresenter.Document.FileName))
                {
                    return;
                }
                else if ((m_docPresenter.Document.PageCount != 1) ||
                    (m_docPresenter.Document.GetPage(0).Background == null))
                {
                    return;
                }
            }
            GraphicsDocument document = m_docPresenter.Document;
            
            // An unnamed document is routed to Save As so the user picks a path.
            if (String.IsNullOrEmpty(document.FileName))
            {
                saveAsChoice();
            }
            else if (document.DocState != DocState.Read)
            {
                // A document not in the Read state is not written; the user only sees the notice.
                showMessage();
            }
            else
            {
                document.DocState = DocState.Write;
                // GetFileExtention returns the text after the last dot, lowered here so XML and
                // xml both match.
                string extention = GetFileExtention(document.FileName).ToLowerInvariant();

                if (extention.Equals("xml"))
                {
                    // convert xml into pdt
                    string str1 = document.FileName;
                    // For example, form.xml becomes form.pdt in the same folder.
                    string str2 = str1.Replace(".xml", ".pdt");

                    // if there is already pdt file with the same name, ask for another file name
                    if (System.IO.File.Exists(str2))
                    {
                        // The state goes back to Read before Save As, because saveAsChoice will
                        // not write a document that is not in Read.
                        document.DocState = DocState.Read;
                        saveAsChoice();
                    }
                    else
                    {
                        // If the copy or delete throws, the exception is only logged and the save
                        // below still targets the .pdt path; FileName is switched to that path
                        // only when both steps succeed.
                        try
                        {
                            // copy the converted to pdt file
                            System.IO.File.Copy(str1, str2, false);
                            // delete xml file
                            System.IO.File.Delete(str1);
                            document.FileName = str2;
                        }
                        catch(Exception ex)
                        {
                           Log.WriteException(ex);
                        }
                        saveFile(str2);
                    }
                }
                else
                {
                    // if it not xml, save it
                    saveFile(document.FileName);
                }
                // Back to Read after the write, so later saves pass the state check.
                document.DocState = DocState.Read;
            }
        }

        /// <summary>
        /// Check what about saving
        /// </summary>
        protected virtual void saveAsChoice()
        {
            // Same FillerPilot required-field rule as in saveChoice.
            if ((m_appPresenter.Project == ProjectType.FillerPilot) && (!m_docPresenter.Document.IsAllRequiredFieldsFilled()))
            {
                MessageBox.Show(Properties.Resource.ISNOTFILLED, Properties.Resource.WARNING,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            GraphicsDocument document = m_docPresenter.Document;
            String path = null;
            String name;
            // For a named document the dialog opens in that file's folder; otherwise path stays
            // null and the working directory is used.
            if (!String.IsNullOrEmpty(document.FileName))
            {
                XmlUtilities.GetPathAndFileName(document.FileName, out path, out name);
            }
            String fileName;
            // A temporary file name, when present, is offered as the default name, but
            // GetFileNameToSave applies it only when path is an existing folder.
            if (!String.IsNullOrEmpty(m_docPresenter.Document.TempFileName))
            {
                fileName = GetFileNameToSave(path, m_docPresenter.Document.TempFileName, getFilter(),
                    m_docPresenter.Document, AppPresenter.Properties.WorkingDirectory);
            }
            else
            {
                fileName = GetFileNameToSave(path, String.Empty, getFilter(),
                    m_docPresenter.Document, AppPresenter.Properties.WorkingDirectory);
            }
            
            // A null or empty name means the dialog was cancelled.
            if (String.IsNullOrEmpty(fileName))
            {
                return;
            }
            if (document.DocState != DocState.Read)
            {
                showMessage();
            }
            else
            {
                document.DocState = DocState.Write;
                saveFile(fileName);
                document.DocState = DocState.Read;
                // The document's FileName is not assigned here; the chosen path is exposed only
                // through NewFileName.
                m_newFileName = fileName;
            }
        }

        protected void showMessage()
        {
            string text = Properties.Resource.SORRYTEXT;
            string caption = Properties.Resource.SORRYCAP;
            MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Chooses the writer by extension: pdt, cfp and fdc go through the document's own
        /// SaveToFile, pdf goes through a converted PDFDocument, and any other extension writes
        /// nothing.
        /// </summary>
        protected virtual void saveFile(string fileName)
        {
            GraphicsDocument document = m_docPresenter.Document;
            string ext = GetFileExtention(fileName).ToLowerInvariant();

            switch (ext)
            {
                case "pdt":
                case "cfp":
                case "fdc":
                    {
                        string oldFileName = document.FileName;

                        if (document.SaveToFile(fileName))
                        {
                            // History is marked as saved only after a successful write to a new
                            // document or to the document's current file; saving a named document
                            // under another name leaves it marked as changed.
                            if (String.IsNullOrEmpty(oldFileName) || oldFileName.Equals(fileName))
                            {
                                m_docPresenter.CommandsHistory.SaveState();
                            }
                        }

                        // Clears the temporary name once the document has a real file name.
                        if (!String.IsNullOrEmpty(document.TempFileName) && !String.IsNullOrEmpty(document.FileName)) document.TempFileName = String.Empty;
                        // Added to the recent files whatever SaveToFile returned.
                        m_appPresenter.AddLastOpenedFile(fileName);
                    }
                    break;
                case "pdf":
                    {
                        // Unsupported field properties only raise a warning; the conversion goes
                        // ahead.
                        if (!m_docPresenter.Document.IsAllFieldsPropertiesSupportedInPDF())
                        {
                            MessageBox.Show(Properties.Resource.ISNOTSUPPORTEDINPDF, Properties.Resource.WARNING,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        string oldFileName = document.FileName;
                        DocumentConverter converter = new DocumentConverter(document);
                        PDFDocument pdfDocument = converter.ConvertDocument();
                        // Export options are copied from the application properties by
                        // getPDFSettings.
                        pdfDocument.Settings = getPDFSettings();
                        pdfDocument.SaveToFile(fileName, false);

                        // Unlike the native branch, exporting an unnamed document to PDF does not
                        // mark the history as saved; only a PDF written over the document's
                        // current file name does.
                        if (!String.IsNullOrEmpty(oldFileName) && oldFileName.Equals(fileName))
                        {
                            m_docPresenter.CommandsHistory.SaveState();
                        }
                        m_appPresenter.AddLastOpenedFile(fileName);
                    }
                    break;
            }
        }       

        /// <summary>
        /// Shows a Save dialog and returns the chosen path, or null when it is cancelled. The
        /// proposed name is used only when path is an existing folder, and that folder then
        /// replaces initialDirectory. A confirmed path is also passed to
        /// FolderPath.SetCurrentFolderPath.
        /// </summary>
        public static string GetFileNameToSave(string path, string name, string filter, GraphicsDocument document,
            string initialDirectory)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            if (!String.IsNullOrEmpty(path) && Directory.Exists(path))
            {
                initialDirectory = path;
                dialog.FileName = name;
            }
            dialog.InitialDirectory = initialDirectory;
            dialog.Filter = filter;
            if (DialogResult.OK == dialog.ShowDialog())
            {
                FolderPath.SetCurrentFolderPath(dialog.FileName);
                return dialog.FileName;
            }

            return null;
        }

        /// <summary>
        /// Maps the file type to a filter string; a type with no case keeps the all-files filter.
        /// For CFP, FormPilotOffice gets both the CFP and FDC entries joined by a bar, FillerPilot
        /// gets only CFP, and any other project gets only FDC.
        /// </summary>
        private string getFilter()
        {
            string filter = Properties.Resource.ALLFILES;
            switch (m_fileType)
            {
                case FileType.BOTH:
                    filter = Properties.Resource.XMLPDFFILES;
                    break;
                case FileType.XML:
                    filter = Properties.Resource.PDTFILES;
                    break;
                case FileType.PDF:
                    filter = Properties.Resource.PDFFILES;
                    break;
                case FileType.CFP:
                    if (m_appPresenter.Project == ProjectType.FormPilotOffice)
                    {
                        filter = Properties.Resource.CFPFILES + "|" + Properties.Resource.FDCFILES;
                    }
                    else if (m_appPresenter.Project == ProjectType.FillerPilot)
                    {
                        filter = Properties.Resource.CFPFILES;
                    }
                    else
                    {
                        filter = Properties.Resource.FDCFILES;
                    }
                    break;
                case FileType.FDC:
                    filter = Properties.Resource.FDCFILES;
                    break;
            }

            return filter;
        }

        /// <summary>
        /// Splits on every dot and takes the last piece, so report.v2.pdt gives pdt; a name with no
        /// dot comes back whole.
        /// </summary>
        public static string GetFileExtention(string fileName)
        {
            string[] strArray = fileName.Split('.');
            string extention =  strArray[strArray.Length - 1];
            return extention;
        }

        /// <summary>
        /// Copies the autolaunch, compression, URL and font embedding choices from the application
        /// properties into a new settings object.
        /// </summary>
        private PDFSettings getPDFSettings()
        {
            IPropertiesSettingsPresenter properties = m_appPresenter.Properties;
            PDFSettings settings = new PDFSettings();
            settings.Autolaunch = properties.IsAutolaunch;
            settings.Compression = properties.Compression;
            settings.IsURL = properties.IsURL;
            settings.FontEmbedStyle = properties.FontEmbedStyle;
            return settings;
        }

        /// <summary>
        /// Saves the project as form.
        /// </summary>
        protected void saveAsFormChoice()
        {
            // Writes into the forms folder between the usual DocState switches, then asks the
            // application to open its forms.
            GraphicsDocument document = m_docPresenter.Document;

            string fileName = getFileNameToSave();
            if (String.IsNullOrEmpty(fileName))
            {
                return;
            }
            if (document.DocState != DocState.Read)
            {
                showMessage();
            }
            else
            {
                document.DocState = DocState.Write;
                saveFile(fileName);
                document.DocState = DocState.Read;
                // Reached only after a write attempt, never when the dialog was cancelled or the
                // state check failed.
                m_appPresenter.OpenForms();
            }
        }

        /// <summary>
        /// Gets the name of the file name to save.
        /// </summary>
        /// <returns></returns>
        private string getFileNameToSave()
        {
            // Proposes the current file name without its extension, or Untitled for an unnamed
            // document, and the document title as the form name.
            GraphicsDocument document = m_docPresenter.Document;
            FormNameDialog dlg = new FormNameDialog();
            dlg.FormName = document.Title;
            string formName = "";

            if (!String.IsNullOrEmpty(document.FileName))
            {
                String path;
                XmlUtilities.GetPathAndFileName(document.FileName, out path, out formName);
                // Keeps only the text before the first dot, so tax.v2.cfp gives tax.
                if (formName.Contains("."))
                {
                    string[] strs = formName.Split('.');
                    formName = strs[0];
                }                
            }
            else
            {
                formName = "Untitled";
            }
            dlg.FileName = formName;
            if (DialogResult.OK == dlg.ShowDialog())
            {
                // The title is updated before the existence check, so it stays changed even if the
                // user later cancels the repeated dialog.
                document.Title = dlg.FormName;
                string extension;
                // FillerPilot and FormPilotOffice save forms as .cfp; every other project saves as
                // .fdc.
                if (m_appPresenter.Project == ProjectType.FillerPilot || m_appPresenter.Project == ProjectType.FormPilotOffice)
                {
                    extension = ".cfp";
                }
                else
                {
                    extension = ".fdc";
                }              
                
                // Joined with a backslash, so folder F and name Tax give F\Tax.cfp.
                string fullFileName = FolderPath.GetFormsFolderPath() + "\\" + dlg.FileName + extension;
                if (System.IO.File.Exists(fullFileName))
                {
                    string message = dlg.FileName + extension;
                    message += Properties.Resource.ALREADYEXIST;
                    // Yes overwrites; No reopens the dialog by calling this method again, until
                    // the user picks a free name, confirms an overwrite or cancels.
                    if (DialogResult.Yes == MessageBox.Show(message, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        return fullFileName;
                    }
                    else
                        return getFileNameToSave();
                }
                else
                {
                    return fullFileName;
                }
            }
            // Null when the dialog is not confirmed with OK.
            return null;
        }
    }
    
    /// <summary>
    /// Saves the first page's background image as a bitmap file instead of the document, reusing
    /// the base Execute dispatch.
    /// </summary>
    public class SaveImageCommand : SaveCommandBase
    {
        public SaveImageCommand(SaveCommandType saveCommandType)
            : base(saveCommandType)
        {
        }

        /// <summary>
        /// Check what about saving
        /// </summary>
        protected override void saveChoice()
        {
            // Same saved-state checks as the base saveChoice, but without the FillerPilot
            // required-field rule.
            if (this.m_docPresenter.CommandsHistory.IsLastSavingState())
            {
                if (!this.m_docPresenter.CommandsHistory.IsEmpty())
                {
                    return;
                }
                else if (!String.IsNullOrEmpty(this.m_docPresenter.Document.FileName))
                {
                    return;
                }
                else if ((this.m_docPresenter.Document.PageCount != 1) ||
                    (this.m_docPresenter.Document.GetPage(0).Background == null))
                {
                    return;
                }
            }
            GraphicsDocument document = this.m_docPresenter.Document;
            if (String.IsNullOrEmpty(document.FileName))
            {
                saveAsChoice();
            }
            else
            {
                // Unlike the base saveChoice, the state is switched to Write without checking it
                // first, and the user must confirm with OK before anything is written; Cancel
                // still restores Read.
                document.DocState = DocState.Write;
            if (DialogResult.OK == MessageBox.Show(Properties.Resource.SAVECHANGE, Properties.Resource.WARNING, 
                MessageBoxButtons.OKCancel, MessageBoxIcon.Warning))
            {
                    saveFile(document.FileName);
                }
                document.DocState = DocState.Read;
            }
        }

        /// <summary>
        /// Check what about saving
        /// </summary>
        protected override void saveAsChoice()
        {
            // Calls this class's own getFilter, so the dialog offers only image types.
            GraphicsDocument document = m_docPresenter.Document;
            String path = null;
            String name;
            if (!String.IsNullOrEmpty(document.FileName))
            {
                XmlUtilities.GetPathAndFileName(document.FileName, out path, out name);
            }
            String fileName;
            if (!String.IsNullOrEmpty(m_docPresenter.Document.TempFileName))
            {
                fileName = GetFileNameToSave(path, m_docPresenter.Document.TempFileName, getFilter(),
                    m_docPresenter.Document, AppPresenter.Properties.WorkingDirectory);
            }
            else
            {
                fileName = GetFileNameToSave(path, String.Empty, getFilter(),
                    m_docPresenter.Document, AppPresenter.Properties.WorkingDirectory);
            }
             
            if (String.IsNullOrEmpty(fileName))
            {
                return;
            }
            if (document.DocState != DocState.Read)
            {
                showMessage();
            }
            else
            {
                document.DocState = DocState.Write;
                saveFile(fileName);
                document.DocState = DocState.Read;
                // After the write attempt, the document takes the chosen path as its FileName and
                // the name without extension as TempFileName, so scan.png gives scan and the next
                // Save targets the same image.
                m_docPresenter.Document.FileName = fileName;
                m_docPresenter.Document.TempFileName = Path.GetFileNameWithoutExtension(fileName);
            }          
        }

        /// <summary>
        /// The extension is matched in any case; unknown extensions write nothing but are still
        /// added to the recent files list.
        /// </summary>
        protected override void saveFile(string fileName)
        {
            string ext = GetFileExtention(fileName).ToLowerInvariant();
            switch (ext)
            {
                case "bmp":
                    saveBitmap(fileName,ImageFormat.Bmp);
                    break;
                case "jpeg":
                case "jpg":
                    saveBitmap(fileName,ImageFormat.Jpeg);
                    break;
                case "gif":
                    saveBitmap(fileName, ImageFormat.Gif);
                    break;
                case "png":
                    saveBitmap(fileName, ImageFormat.Png);
                    break;
            }
            AppPresenter.AddLastOpenedFile(fileName);
        }

        /// <summary>
        /// Takes the image from the body of the first page's background; any exception along that
        /// chain, or from the write itself, shows the error box instead.
        /// </summary>
        private void saveBitmap(string fileName, ImageFormat format)
        {
            GraphicsDocument document = m_docPresenter.Document;
            GraphicsPage graphicsPage = document.GetPage(0) as GraphicsPage;
            string oldFileName = document.FileName;
            try
            {
                UIElement background = graphicsPage.Background as UIElement;
                (background.Body as GraphicsImage).Image.Save(fileName, format);
            }
            catch (Exception)
            {
                MessageBox.Show("Failed writing image file", "Error",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // History is marked as saved when the target is the document's current file, whichever
            // way the write went.
            if (!String.IsNullOrEmpty(oldFileName) && oldFileName.Equals(fileName))
            {
                m_docPresenter.CommandsHistory.SaveState();
            }
        }

        
        /// <summary>
        /// Hides the base getFilter; only calls made from this class, such as its saveAsChoice, use
        /// this filter.
        /// </summary>
        private String getFilter()
        {
            string filter = "JPEG (*.jpeg)|*.jpeg|BMP (*.bmp)|*.bmp|GIF (*.gif)|*.gif|PNG (*.png)|*.png";
            return filter;
        }
    }
}
