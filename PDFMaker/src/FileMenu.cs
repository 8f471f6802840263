/*
 * Builds the application's File menu as one top-level item whose drop-down groups document
 * creation, opening, saving, printing, closing, the recent-files list and exit, each entry bound
 * to a command object created once. Setting Form subscribes to that form's OnDocumentChanged. Each
 * such event, and each Form assignment, runs Update. Update hands every command the current form
 * and the document shown in the form's document view, then rebuilds the recent-files submenu from
 * the form's list. createCommand must run before create, because create binds the command fields
 * to the menu items.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using PDFDocumentComponents;
using PDFMaker.Properties;

namespace PDFMaker
{
    /// <summary>
    /// Класс реализует главное меню "Файл"
    /// </summary>
    class FileMenu : UIMenu
    {
        #region fields

        /// <summary>
        /// Shared instance, created on the first call to Instance and reused afterwards.
        /// </summary>
        private static FileMenu m_instance = null;

        /// <summary>
        /// Form whose OnDocumentChanged this menu listens to; while it is null, the commands get a
        /// null form and document.
        /// </summary>
        private MainForm m_form = null;
        /// <summary>
        /// Kept in a field so the recent-files submenu can be cleared and refilled on every Update.
        /// </summary>
        private MyToolStripMenuItem m_recentFilesToolStripMenuItem = null;

        /// <summary>
        /// Commands are created once by createCommand and reused; Update only refreshes the form
        /// and document they act on.
        /// </summary>
        private NewEmptyCommand m_newEmptyCommand = null;
        private NewFromImageCommand m_newFromImageCommand = null;
        private OpenCommand m_openCommand = null;
        private OpenExamplesCommand m_openExamplesCommand = null;
        private SaveCommand m_saveCommand = null;
        private SaveAsCommand m_saveAsCommand = null;
        /// <summary>
        /// Same type as m_saveAsCommand; the two differ only by the FileType set in createCommand,
        /// XML for that one and PDF for this one.
        /// </summary>
        private SaveAsCommand m_saveAsPDFCommand = null;

        private PrintCommand m_printCommand = null;
        private PrintPreviewCommand m_printPreviewCommand = null;
        private PagePropertiesCommand m_pagePropertiescommand = null;

        private CloseCommand m_closeCommand = null;

        private ExitCommand m_exitCommand = null;

        #endregion

        #region constructor

        public FileMenu()
            :base()
        {
 
        }

        #endregion

       #region properties

        /// <summary>
        /// Write-only; moves the OnDocumentChanged subscription from the old form to the new one,
        /// so only the current form's document changes refresh this menu.
        /// </summary>
        public MainForm Form
        {
            set
            {
                // Skipping an unchanged value keeps the handler from being attached twice to the
                // same form.
                if (m_form == value) return;
                if (null != m_form)
                {
                    m_form.OnDocumentChanged -= new EventHandler(m_form_OnDocumentChanged);
                }
                m_form = value;
                if (null != m_form)
                {
                    m_form.OnDocumentChanged += new EventHandler(m_form_OnDocumentChanged);
                }
                // Refreshes at once, so assigning null also clears the commands' form and document
                // and empties the recent-files submenu.
                Update();
            }
        }

       #endregion

       #region methods

       /// <summary>
       /// Предоставить сингелтон.
       /// </summary>
       /// <returns>Объект.</returns>
        public static FileMenu Instance()
        {
            // Created lazily on the first call; later calls return the same menu.
            if (null == m_instance)
            {
                m_instance = new FileMenu();               
            }
            return m_instance;
        }
        /// <summary>
        /// Обновить.
        /// </summary>
        public override void Update()
        {
            // Until create has built the items, and with them the recent-files item, there is
            // nothing to refresh and the call does nothing.
            if (null == m_items) return;
            // Form goes first, then the document read from that form's view, then the recent-file
            // list read from the same form.
            setForm();
            setDocument();           
            updateRecentFilesToolStripMenuItem();
        }
        /// <summary>
        /// Создать команды.
        /// </summary>
        protected override void createCommand()
        {
            // Must run before create: each create...ToolStripMenuItem method passes these fields
            // to its menu item, which would otherwise get null.
            m_newEmptyCommand = new NewEmptyCommand();
            m_newFromImageCommand = new NewFromImageCommand();
            m_openCommand = new OpenCommand();
            m_openExamplesCommand = new OpenExamplesCommand();
            m_saveCommand = new SaveCommand();
            // Save and Save As write XML; only m_saveAsPDFCommand writes PDF.
            m_saveCommand.FileType = FileType.XML;
            m_saveAsCommand = new SaveAsCommand();
            m_saveAsCommand.FileType = FileType.XML;
            m_saveAsPDFCommand = new SaveAsCommand();
            m_saveAsPDFCommand.FileType = FileType.PDF;

            m_printCommand = new PrintCommand();
            m_printPreviewCommand = new PrintPreviewCommand();
            m_pagePropertiescommand = new PagePropertiesCommand();

            m_closeCommand = new CloseCommand();

            m_exitCommand = new ExitCommand();
        }
        protected override void create()
        {
            // The whole menu is a single top-level item; every other entry lives in its drop-down.
            m_items = new MyToolStripMenuItem[] {createFileToolStripMenuItem()};
        }
        /// <summary>
        /// Обработчик события - значение документа поменялось.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="e">Аргументы.</param>
        private void m_form_OnDocumentChanged(object sender, EventArgs e)
        {
            // A new or replaced document means the commands must be pointed at it, and the
            // recent-files list may have changed too.
            Update();
        }

        private void setForm()
        {
            m_newEmptyCommand.Form = m_form;
            m_newFromImageCommand.Form = m_form;
            m_openCommand.Form = m_form;
            m_openExamplesCommand.Form = m_form;
            m_saveCommand.Form = m_form;
            m_saveAsCommand.Form = m_form;
            m_saveAsPDFCommand.Form = m_form;
            // Print preview takes the form's icon rather than the form; with no form, the
            // previously set icon stays.
            if (m_form != null)
            {
                m_printPreviewCommand.Icon = m_form.Icon;
            }
            m_closeCommand.Form = m_form;
            m_exitCommand.Form = m_form;
        }
        private void setDocument()
        {
            GraphicsDocument document = null;
            // The document stays null when there is no form or the form has no document view, and
            // the commands receive that null as is.
            if (m_form != null && null != m_form.DocumentView)
            {
                document = m_form.DocumentView.Document;
            }
            // Only the save, print and page-setup commands take a document; the new, open, close
            // and exit commands get only the form.
            m_saveCommand.Document = document;
            m_saveAsCommand.Document = document;
            m_saveAsPDFCommand.Document = document;

            m_printCommand.Document = document;
            m_printPreviewCommand.Document = document;
            m_pagePropertiescommand.Document = document;
        }

        private MyToolStripMenuItem createFileToolStripMenuItem()
        {
            MyToolStripMenuItem item = new MyToolStripMenuItem();
            // Array order is the on-screen order; the separators split it into new/open, save,
            // print, close, recent files and exit groups.
            item.DropDownItems.AddRange(new ToolStripItem[]
                    { 
                        createNewToolStripMenuItem(),
                        createOpenToolStripMenuItem(),
                        createOpenExamplesToolStripMenuItem(),
                        createToolStripSeparator(),                        
                        createSaveToolStripMenuItem(),
                        createSaveAsToolStripMenuItem(),
                        createSaveAsPDFToolStripMenuItem(),                   
                        createToolStripSeparator(),
                        createPrintToolStripMenuItem(),
                        createPrintPreviewToolStripMenuItem(),                        
                        createPagePropertiesToolStripMenuItem(),
                        createToolStripSeparator(),
                        createCloseToolStripMenuItem(),
                        createToolStripSeparator(),
                        createRecentFilesToolStripMenuItem(),
                        createToolStripSeparator(),
                        createExitToolStripMenuItem()
                    });

            item.Text = Resource.FILE_MENU;
            return item;
        }

        private MyToolStripMenuItem createNewToolStripMenuItem()
        {
            MyToolStripMenuItem newPresentationToolStripMenuItem = new MyToolStripMenuItem();
            newPresentationToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
                    { 
                        createNewEmptyToolStripMenuItem(),
                        createNewFromImageToolStripMenuItem()
                    });

            newPresentationToolStripMenuItem.Text = Resource.NEW_MENU;
            return newPresentationToolStripMenuItem;
        }
        private MyToolStripMenuItem createNewEmptyToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.EMPTY_MENU, "new_empty.png", m_newEmptyCommand);
            // The shown text and the key combination are passed separately and must be kept in
            // agreement by hand.
            addShortcutKeyData(item, "Ctrl+N", Keys.Control | Keys.N);
            return item;
        }
        private MyToolStripMenuItem createNewFromImageToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.FROMIMAGE_MENU, m_newFromImageCommand);
            return item;
        }

        private MyToolStripMenuItem createOpenToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.OPEN_MENU, "open.png", m_openCommand);
            addShortcutKeyData(item, "Ctrl+O", Keys.Control | Keys.O);
            return item;
        }
        private MyToolStripMenuItem createOpenExamplesToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.OPENEXAMPLES, m_openExamplesCommand);
            return item;
        }
        private MyToolStripMenuItem createSaveToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.SAVE_MENU, "save.png", m_saveCommand);
            addShortcutKeyData(item, "Ctrl+S", Keys.Control | Keys.S);
            return item;
        }
        private MyToolStripMenuItem createSaveAsToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.SAVEAS_MENU, m_saveAsCommand);
            return item;
        }
        private MyToolStripMenuItem createSaveAsPDFToolStripMenuItem()
        {
            // Bound to the PDF-typed save command set up in createCommand.
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.SAVEASPDF_MENU, "save_pdf.png", m_saveAsPDFCommand);
            return item;
        }

        private MyToolStripMenuItem createPrintToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.PRINT_MENU, "print.png", m_printCommand);
            addShortcutKeyData(item, "Ctrl+P", Keys.Control | Keys.P);
            return item;
        }
        private MyToolStripMenuItem createPrintPreviewToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.PRINTPREVIEW_MENU, m_printPreviewCommand);
            return item;
        }
        private MyToolStripMenuItem createPagePropertiesToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.PAGESETUP, m_pagePropertiescommand);
            return item;
        } 

        private MyToolStripMenuItem createCloseToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.CLOSE_MENU, m_closeCommand);
            return item;
        }

        private MyToolStripMenuItem createRecentFilesToolStripMenuItem()
        {
            // Assigned to the field before the update call, because
            // updateRecentFilesToolStripMenuItem works on the field.
            m_recentFilesToolStripMenuItem = new MyToolStripMenuItem();
            // If no form has been set yet, the submenu starts empty; Update fills it once a form
            // is assigned.
            updateRecentFilesToolStripMenuItem();           
            m_recentFilesToolStripMenuItem.Text = Resource.RECENTFILES_MENU;
            return m_recentFilesToolStripMenuItem;
        }
        private void updateRecentFilesToolStripMenuItem()
        {
            // Old entries are discarded on each call, so the submenu mirrors the form's current
            // list instead of accumulating entries.
            m_recentFilesToolStripMenuItem.DropDownItems.Clear();
            if (null != m_form)
            {
                List<string> files = m_form.GetLastOpenedFiles();
                // One entry per path, in the order the form returns them; for example, three paths
                // give three entries in list order.
                for (int i = 0; i < files.Count; i++)
                {
                    MyToolStripMenuItem recentFile = createRecentFileToolStripMenuItem(files[i]);
                    m_recentFilesToolStripMenuItem.DropDownItems.Add(recentFile);
                }           
            }    
        }
        private MyToolStripMenuItem createRecentFileToolStripMenuItem(string fileName)
        {
            // A fresh command per entry, bound to the form current at build time; rebuilding on
            // every Update keeps that binding current.
            OpenRecentFileCommand recentFileCommand = new OpenRecentFileCommand();
            recentFileCommand.Form = m_form;
            recentFileCommand.FileName = fileName;
            // The full path string serves both as the menu text and as the file the command opens.
            MyToolStripMenuItem item = createMyToolStripMenuItem(fileName, recentFileCommand);
            return item;
        }

        private MyToolStripMenuItem createExitToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.EXIT_MENU, m_exitCommand);
            return item;
        }

       #endregion
    }
}
