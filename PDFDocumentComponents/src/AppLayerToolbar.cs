/*
 * Builds the file toolbar's buttons and keeps their commands pointed at the current application
 * and document presenters. A single shared instance is kept. Which buttons exist depends on the
 * project type and on whether a database is included. createCommand has to run before create,
 * because the button factories pass in the save, save-as and add commands it builds. Update does
 * nothing until create has set m_created; after that, it pushes both presenters into the shared
 * singleton commands and into the commands this class owns.
 */
namespace PDFDocumentComponents
{
    using PDFDocumentComponents.Properties;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Defines the App Layer toolbar. 
    /// </summary>
    public class AppLayerToolbar : UIToolbar
    {
        /// <summary>
        /// Stores the instance of AppLayerToolbar.
        /// </summary>
        private static AppLayerToolbar s_AppLayerToolbar = null;

        /// <summary>
        /// Stores the File items.
        /// </summary>
        private ToolStripItem[] m_fileItems = null;

        /// <summary>
        /// Stores the SaveCommand.
        /// </summary>
        private SaveCommandBase m_saveCommand = null;

        /// <summary>
        /// Stores the SaveAsCommand.
        /// </summary>
        private SaveCommandBase m_saveAsPDFCommand = null;

        /// <summary>
        /// Stores the AddImageCommand.
        /// </summary>
        private AddNewElementCommand m_addImageCommand = null;

        /// <summary>
        /// Stores the AddSignatureCommand.
        /// </summary>
        private AddNewElementCommand m_addSignatureCommand = null;

        /// <summary>
        /// Stores the AllowEditDocument.
        /// </summary>
        private bool m_allowEditDocument = true;

        /// <summary>
        /// Initializes a new instance of the AppLayerToolbar.
        /// </summary>
        /// <param name="appPresenter">An AppPresenter.</param>
        public AppLayerToolbar(MainAppPresenter appPresenter)
            : base(appPresenter)
        {
        }

        /// <summary>
        /// Returns an instance of AppLayerToolbar.
        /// </summary>
        /// <param name="appPresenter">An AppPresenter.</param>
        /// <returns>AppLayerToolbar.</returns>
        public static AppLayerToolbar Instance(MainAppPresenter appPresenter)
        {
            // The first call creates the instance with its presenter; every later call returns
            // that same object and ignores the appPresenter it is given.
            if (s_AppLayerToolbar == null)
            {
                s_AppLayerToolbar = new AppLayerToolbar(appPresenter);
            }

            return s_AppLayerToolbar;
        }

        /// <summary>
        /// Gets the File items.
        /// </summary>
        public ToolStripItem[] FileItems
        {
            get
            {
                return m_fileItems;
            }
        }

        /// <summary>
        /// Callers call this to set AllowEditDocument.
        /// </summary>
        public bool AllowEditDocument
        {
            set
            {
                m_allowEditDocument = value;

                // Only turning editing off does anything more than store the flag: it clears the
                // document presenter and refreshes, so every command receives a null
                // DocumentPresenter. Setting true leaves the presenter and commands as they were.
                if (m_allowEditDocument == false)
                {
                    m_docPresenter = null;
                    Update();
                }
            }
        }

        /// <summary>
        /// Update UI.
        /// </summary>
        public override void Update()
        {
            // Until create has built the items, no presenters are pushed into commands.
            if (m_created == false)
            {
                return;
            }

            // The application presenter is pushed first and the document presenter second, on
            // every refresh.
            updateAppPresenterToCommands();
            updateDocumentPresenterToCommands();
        }

        /// <summary>
        /// Check each items' states.
        /// </summary>
        public override void CheckItemsStates()
        {
            // Only the file items exist on this toolbar, so they are the only ones whose state is
            // checked.
            checkItemState(m_fileItems);
        }

        /// <summary>
        /// Update display style.
        /// </summary>
        protected override void updateDisplayStyle()
        {
            if (m_created == false)
            {
                return;
            }

            // Display style is applied only to items that already exist, so a call before create
            // is a no-op.
            updateDisplayStyle(FileItems);
        }

        /// <summary>
        /// Click a button by Shortcut key.
        /// </summary>
        /// <param name="shortcut">A Shortcut key.</param>
        protected override void clickButton(string shortcut)
        {
            // The shortcut is looked up among the file items only. It matches strings registered
            // through addShortcutKeyData, for example "Ctrl+S".
            clickButton(shortcut, FileItems);
        }

        /// <summary>
        /// Create Commands.
        /// </summary>
        protected override void createCommand()
        {
            // The save format follows the project. FillerPilot or FormPilotOffice saves CFP,
            // FormPilotHome or FormPilotPro saves FDC, and any other project, PDFFiller for
            // example, gets BOTH.
            m_saveCommand = new SaveCommandBase(SaveCommandType.Save);
            if (m_appPresenter.Project == ProjectType.FillerPilot || m_appPresenter.Project == ProjectType.FormPilotOffice)
            {
                m_saveCommand.FileType = FileType.CFP;
            }
            else if (m_appPresenter.Project == ProjectType.FormPilotHome || m_appPresenter.Project == ProjectType.FormPilotPro)
            {
                m_saveCommand.FileType = FileType.FDC;
            }
            else
            {
                m_saveCommand.FileType = FileType.BOTH;
            }

            // Save-as is fixed to PDF whatever the project, though its button is left off for
            // PDFFiller.
            m_saveAsPDFCommand = new SaveCommandBase(SaveCommandType.SaveAs);
            m_saveAsPDFCommand.FileType = FileType.PDF;
            // The string names the kind of element each command adds; the signature button adds a
            // freehand line element.
            m_addImageCommand = new AddNewElementCommand("Image");
            m_addSignatureCommand = new AddNewElementCommand("FreehandLine");
        }

        /// <summary>
        /// Create ToolStrip items.
        /// </summary>
        protected override void create()
        {
            m_fileItems = createFileItems();
            // The flag is set only after the items are built; it is what lets Update and
            // updateDisplayStyle proceed.
            m_created = true;
        }

        /// <summary>
        /// Call when m_form's document changed.
        /// </summary>
        /// <param name="sender">A sender.</param>
        /// <param name="e">An EventArgs.</param>
        protected override void m_form_OnDocumentChanged(object sender, EventArgs e)
        {
            // A document change re-runs the guarded refresh, so the commands follow the form's
            // current document.
            Update();
        }

        /// <summary>
        /// Update AppPresenter to commands.
        /// </summary>
        private void updateAppPresenterToCommands()
        {
            // Shared singletons get the app presenter here, and the save commands owned by this
            // class follow at the end. The print and add-element commands receive no app presenter
            // in this method.
            NewEmptyCommand.Instance().AppPresenter = m_appPresenter;
            OpenCommand.Instance().AppPresenter = m_appPresenter;
            OpenDatabaseTabPageCommand.Instance().AppPresenter = m_appPresenter;

            // This condition matches the one that adds the multi-page button, so its command is
            // wired only when the button exists.
            if (m_appPresenter.Project == ProjectType.FormPilotOffice || m_appPresenter.Project == ProjectType.FormPilotPro)
            {
                NewMultiPageCommand.Instance().AppPresenter = m_appPresenter;
            }

            m_saveCommand.AppPresenter = m_appPresenter;
            m_saveAsPDFCommand.AppPresenter = m_appPresenter;
        }

        /// <summary>
        /// Update DocumentPresenter to commands.
        /// </summary>
        private void updateDocumentPresenterToCommands()
        {
            // m_docPresenter may be null after editing was turned off, and every command here then
            // receives null. The database command is given no document presenter at all.
            NewEmptyCommand.Instance().DocumentPresenter = m_docPresenter;
            OpenCommand.Instance().DocumentPresenter = m_docPresenter;

            if (m_appPresenter.Project == ProjectType.FormPilotOffice || m_appPresenter.Project == ProjectType.FormPilotPro)
            {
                NewMultiPageCommand.Instance().DocumentPresenter = m_docPresenter;
            }

            m_saveCommand.DocumentPresenter = m_docPresenter;
            m_saveAsPDFCommand.DocumentPresenter = m_docPresenter;
            PrintCommand.Instance().DocumentPresenter = m_docPresenter;

            m_addImageCommand.DocumentPresenter = m_docPresenter;
            m_addSignatureCommand.DocumentPresenter = m_docPresenter;
        }

        /// <summary>
        /// Create FileItems.
        /// </summary>
        /// <returns>ToolStripItem[].</returns>
        private ToolStripItem[] createFileItems()
        {
            // Items appear in the order they are added. FillerPilot without a database gives open,
            // save, save-as PDF, print, add image and add signature, six in all. FormPilotPro with
            // a database gives new, multi-page, open, database, save, save-as PDF and print, seven
            // in all. PDFFiller gives only open, save and print, plus database if included.
            System.Collections.Generic.List<ToolStripItem> fileItems = new System.Collections.Generic.List<ToolStripItem>();

            // FillerPilot and PDFFiller get no new-empty button.
            if (m_appPresenter.Project != ProjectType.FillerPilot && m_appPresenter.Project != ProjectType.PDFFiller)
            {
                fileItems.Add(createNewEmptyToolStripButton());
            }

            if (m_appPresenter.Project == ProjectType.FormPilotOffice || m_appPresenter.Project == ProjectType.FormPilotPro)
            {
                fileItems.Add(createNewMultiPageToolStripButton());
            }

            fileItems.Add(createOpenToolStripButton());

            // The database button depends only on the presenter's flag, not on the project type.
            if (m_appPresenter.DatabaseIncluded)
            {
                fileItems.Add(createDatabaseTabPageToolStripButton());
            }

            // Save and print are added for every project.
            fileItems.Add(createSaveToolStripButton());

            if (m_appPresenter.Project != ProjectType.PDFFiller)
            {
                fileItems.Add(createSaveAsPDFToolStripButton());
            }

            fileItems.Add(createPrintToolStripButton());

            // Only FillerPilot gets the image and signature buttons.
            if (m_appPresenter.Project == ProjectType.FillerPilot)
            {
                fileItems.Add(createAddImageToolStripButton());
                fileItems.Add(createAddSignatureToolStripButton());
            }

            return fileItems.ToArray();
        }

        /// <summary>
        /// Create NewEmptyToolStripButton.
        /// </summary>
        /// <returns>MyToolStripButton.</returns>
        private MyToolStripButton createNewEmptyToolStripButton()
        {
            // The shortcut string stored on the button is what clickButton later matches against.
            MyToolStripButton button = createMyToolStripButton(Resource.EMPTYDOC, "new_empty.png", NewEmptyCommand.Instance());
            addShortcutKeyData(button, "Ctrl+N");
            return button;
        }

        /// <summary>
        /// Create NewMultiPageToolStripButton.
        /// </summary>
        /// <returns>MyToolStripButton.</returns>
        private MyToolStripButton createNewMultiPageToolStripButton()
        {
            // Built only for FormPilotOffice and FormPilotPro.
            MyToolStripButton button = createMyToolStripButton(Resource.MULTIPAGE, "new_multipage.png", NewMultiPageCommand.Instance());
            addShortcutKeyData(button, "Ctrl+M");
            return button;
        }

        /// <summary>
        /// Create OpenToolStripButton.
        /// </summary>
        /// <returns>MyToolStripButton.</returns>
        private MyToolStripButton createOpenToolStripButton()
        {
            // Open is present in every project.
            MyToolStripButton button = createMyToolStripButton(Resource.OPEN, "open.png", OpenCommand.Instance());
            addShortcutKeyData(button, "Ctrl+O");
            return button;
        }

        /// <summary>
        /// Create DatabaseTabPageToolStripButton.
        /// </summary>
        /// <returns>MyToolStripButton.</returns>
        private MyToolStripButton createDatabaseTabPageToolStripButton()
        {
            // No shortcut key data is registered, so this button has no keyboard trigger here.
            MyToolStripButton button = createMyToolStripButton(Resource.DATABASE, "database.png", OpenDatabaseTabPageCommand.Instance());
            return button;
        }

        /// <summary>
        /// Create SaveToolStripButton.
        /// </summary>
        /// <returns>MyToolStripButton.</returns>
        private MyToolStripButton createSaveToolStripButton()
        {
            // Uses the command instance owned by this class rather than a singleton, so it carries
            // the file type chosen in createCommand.
            MyToolStripButton button = createMyToolStripButton(Resource.SAVE, "save.png", m_saveCommand);
            addShortcutKeyData(button, "Ctrl+S");
            return button;
        }

        /// <summary>
        /// Create SaveAsPDFToolStripButton.
        /// </summary>
        /// <returns>MyToolStripButton.</returns>
        private MyToolStripButton createSaveAsPDFToolStripButton()
        {
            // Like the database button, it registers no shortcut.
            MyToolStripButton button = createMyToolStripButton(Resource.SAVEASPDF, "save_pdf.png", m_saveAsPDFCommand);
            return button;
        }

        /// <summary>
        /// Create PrintToolStripButton.
        /// </summary>
        /// <returns>MyToolStripButton.</returns>
        private MyToolStripButton createPrintToolStripButton()
        {
            // Print is a shared singleton; only its document presenter is set by this class.
            MyToolStripButton button = createMyToolStripButton(Resource.PRINT, "print.png", PrintCommand.Instance());
            addShortcutKeyData(button, "Ctrl+P");
            return button;
        }

        /// <summary>
        /// Create AddImageToolStripButton.
        /// </summary>
        /// <returns>MyToolStripButton.</returns>
        private MyToolStripButton createAddImageToolStripButton()
        {
            // Uses the image add command built in createCommand. This button is added only for
            // FillerPilot.
            MyToolStripButton button = createMyToolStripButton(Resource.IMAGE, "image.png", m_addImageCommand);
            return button;
        }

        /// <summary>
        /// Create AddSignatureToolStripButton.
        /// </summary>
        /// <returns>MyToolStripButton.</returns>
        private MyToolStripButton createAddSignatureToolStripButton()
        {
            // Uses the signature add command built in createCommand. It has no shortcut and is
            // added only for FillerPilot.
            MyToolStripButton button = createMyToolStripButton(Resource.SIGNATURE, "signature.png", m_addSignatureCommand);
            return button;
        }
    }
}
