/*
 * Builds the file toolbar with new, open, save, save-as-PDF and print buttons, each running its
 * own command. Setting Form subscribes to that form's OnDocumentChanged event, and every change
 * reruns Update. Update gives the form to new, open, save and save-as, and gives the form's
 * current document to save, save-as and print. Save writes XML and save-as writes PDF. The toolbar
 * is a lazily created shared instance with a protected constructor.
 */
using System;
using System.Windows.Forms;

using PDFMaker;
using PDFMaker.Properties;
using PDFDocumentComponents;

namespace PDFMaker
{
    class FileToolbar : UIToolbar
    {
        private static FileToolbar m_instance;

        private MainForm m_form;
        
        private NewEmptyCommand m_newEmptyCommand;
        private OpenCommand m_openCommand;
        private SaveCommand m_saveCommand;
        private SaveAsCommand m_saveAsPDFCommand;
        private PrintCommand m_printCommand;

        #region ** Construction

        /// <summary>
        /// Protected, so code outside the class hierarchy has to go through Instance.
        /// </summary>
        protected FileToolbar() : base()
        {

        }

        #endregion

        #region ** Properties

        /// <summary>
        /// Unhooks the old form's document-change event before hooking the new one, so events from
        /// a replaced form no longer reach this toolbar. Removal with a fresh delegate works
        /// because delegates compare equal by target and method.
        /// </summary>
        public MainForm Form
        {
            set
            {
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

                Update();
            }
        }

        #endregion

        #region ** Methods

        /// <summary>
        /// Creates the toolbar on first call and returns that same object afterwards.
        /// </summary>
        public static FileToolbar Instance()
        {
            if(null == m_instance)
            {
                m_instance = new FileToolbar();
            }

            return m_instance;
        } //method

        /// <summary>
        /// Does nothing until create has set m_items. After that, the form and its current document
        /// are pushed into the commands.
        /// </summary>
        public override void Update()
        {
            if (null == m_items) return;

            setForm();
            setDocument();
        } //method

        /// <summary>
        /// Both save commands are the same kinds of object configured differently: one is set to
        /// FileType.XML and the other to FileType.PDF.
        /// </summary>
        protected override void createCommand()
        {
            m_newEmptyCommand = new NewEmptyCommand();
            m_openCommand = new OpenCommand();
            
            m_saveCommand = new SaveCommand();
            m_saveCommand.FileType = FileType.XML;
            m_saveAsPDFCommand = new SaveAsCommand();
            m_saveAsPDFCommand.FileType = FileType.PDF;

            m_printCommand = new PrintCommand();
        } //method

        protected override void create()
        {
            m_items = createFileToolStripButton();
        } //method

        #endregion
        
        #region ** Handlers

        /// <summary>
        /// Runs on every document change of the current form, so save, save-as and print act on the
        /// newly shown document.
        /// </summary>
        private void m_form_OnDocumentChanged(object sender, EventArgs e)
        {
            Update();
        }

        #endregion

        #region ** Local methods

        /// <summary>
        /// Print is not given the form. It receives only the document.
        /// </summary>
        private void setForm()
        {
            m_newEmptyCommand.Form = m_form;
            m_openCommand.Form = m_form;
            m_saveCommand.Form = m_form;
            m_saveAsPDFCommand.Form = m_form;
        } //method

        /// <summary>
        /// The document stays null when there is no form or no document view. The commands then
        /// receive null rather than a previous document.
        /// </summary>
        private void setDocument()
        {
            GraphicsDocument doc = null;

            if (m_form != null && null != m_form.DocumentView)
            {
                doc = m_form.DocumentView.Document;
            }

            m_saveCommand.Document = doc;
            m_saveAsPDFCommand.Document = doc;
            m_printCommand.Document = doc;
        } //method

        private ToolStripItem[] createFileToolStripButton()
        {
            ToolStripItem[] items;
            items = new ToolStripItem[] {
                createNewEmptyToolStripButton(),
                createOpenToolStripButton(),
                createSaveToolStripButton(),
                createSaveAsPDFToolStripButton(),
                createPrintToolStripButton()
            };

            return items;
        } //method

        private MyToolStripButton createNewEmptyToolStripButton()
        {
            MyToolStripButton button =
                    createMyToolStripButton(Resource.EMPTYDOC, "new_empty.png", m_newEmptyCommand);
            addShortcutKeyData(button, "Ctrl+N");
            return button;
        } //method

        private MyToolStripButton createOpenToolStripButton()
        {
            MyToolStripButton button =
                    createMyToolStripButton(Resource.OPEN, "open.png", m_openCommand);
            addShortcutKeyData(button, "Ctrl+O");
            return button;
        } //method

        private MyToolStripButton createSaveToolStripButton()
        {
            MyToolStripButton button =
                    createMyToolStripButton(Resource.SAVE, "save.png", m_saveCommand);
            addShortcutKeyData(button, "Ctrl+S");
            return button;
        } //method

        /// <summary>
        /// Save as PDF is the only file button given no shortcut text.
        /// </summary>
        private MyToolStripButton createSaveAsPDFToolStripButton()
        {
            MyToolStripButton button =
                    createMyToolStripButton(Resource.SAVEASPDF, "save_pdf.png", m_saveAsPDFCommand);
            return button;
        } //method

        private MyToolStripButton createPrintToolStripButton()
        {
            MyToolStripButton button =
                    createMyToolStripButton(Resource.PRINT, "print.png", m_printCommand);
            addShortcutKeyData(button, "Ctrl+P");
            return button;
        } //method

        #endregion
    } //class
} //namespace
