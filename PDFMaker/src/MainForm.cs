/*
 * Hosts the main window: a tab control of document tabs backed by document views kept in
 * m_documentView at the same index as their tabs, plus a thumbnail panel, a shelf pane, a menu bar
 * and three tool strips filled from ChangeableToolbar and ChangeableMenu. Documents enter a view
 * through InitDocument, reached from blank creation, file loading, PDT conversion, image
 * backgrounds, or a printer job description given on the command line or sent later by
 * WM_COPYDATA. Document, page and element changes funnel into updateToolbarAndMenu, whose flags
 * say which levels to rebuild. Recent files and toolbar options are loaded at construction and
 * persisted when the form closes.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.Permissions;

using PDFDocumentComponents;

namespace PDFMaker
{
    public class MainForm : Form
    {
        #region Declarations
        /// <summary>
        /// Windows message number for WM_COPYDATA; WndProc also requires the sender's dwData to
        /// equal this same value before treating the payload as a job file path.
        /// </summary>
        const int WM_COPYDATA = 74;

        /// <summary>
        /// Raised by setDocumentView after a view of a new type replaces the selected tab's view.
        /// </summary>
        internal event EventHandler OnDocumentViewChanged;
        /// <summary>
        /// Raised after InitDocument installs a document, even a null one, and after CloseDocument
        /// detaches one.
        /// </summary>
        internal event EventHandler OnDocumentChanged;

        private Database m_database = new Database();
        private TabPage databaseTabPage;
        private DatabaseView databaseView1;

        /// <summary>
        /// One view per document tab, kept in the same order as the tabs of mainTabControl; most
        /// members index it with mainTabControl.SelectedIndex, so adding, removing or moving a tab
        /// must update this list at the same position (see AddNewDocument, CloseDocument and
        /// moveDocView).
        /// </summary>
        private List<IGraphicsDocumentView> m_documentView = new List<IGraphicsDocumentView>();
        /// <summary>
        /// View type used for tabs; None forces setDocumentView to rebuild even when the requested
        /// type equals the previous one.
        /// </summary>
        private DocumentViewType m_currentDocumentViewType = DocumentViewType.None;

        /// <summary>
        /// Filled by updateFirstToolStrip, updateSecondToolStrip and updateThirdToolStrip from the
        /// ChangeableToolbar groups.
        /// </summary>
        private ToolStrip m_firstToolStrip;
        private ToolStrip m_secondToolStrip;
        private ToolStrip m_thirdToolStrip;

        private ToolbarCustomization m_toolbarCustomization;
        private ChangeableToolbar m_toolbar;
        private MenuStrip m_menuStrip;
        private ChangeableMenu m_menu;

        /// <summary>
        /// Printer job description; set only after a command line or WM_COPYDATA path was
        /// retrieved, and MainForm_Load builds the first document from it when set.
        /// </summary>
        private DocumentProperties m_documentProperties;
        private string m_commandLine = string.Empty;
        /// <summary>
        /// Recent file list, newest first, stored in the registry between sessions.
        /// </summary>
        private List<string> m_lastOpenedFiles = new List<string>();
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Constructors
        /// <summary>
        /// Order matters: controls from InitializeComponent must exist before strings and the shelf
        /// are touched, the customization object must exist before loadOptions writes into it, and
        /// m_toolbar and m_menu must exist before the strips and menu are filled. A non-empty
        /// commandLine is read as a job description here, but the document itself is built only in
        /// MainForm_Load once a view exists.
        /// </summary>
        public MainForm(string commandLine)
        {
            // Runs before the controls exist; it only fills m_lastOpenedFiles, so it needs none of
            // them.
            LoadRecentFiles();
            InitializeComponent();
            InitializeStrings();

            shelf1.Open();

            m_toolbarCustomization = new ToolbarCustomization(this);
            loadOptions();

            m_toolbar = new ChangeableToolbar(this);
            m_menu = new ChangeableMenu(this);

            createToolbar();
            createMenu();
            updateToolbarAndMenu(true, true, true, true);

            mainTabControl.MouseDown += new MouseEventHandler(mainTabControl_MouseDown);
            mainTabControl.BeforeTabMoved += new System.EventHandler(mainTabControl_BeforeTabMoved);

            m_commandLine = commandLine;

            if (m_commandLine.Length > 0)
            {
                m_documentProperties = new DocumentProperties();
                m_documentProperties.Retrieve(m_commandLine);
            }
        }
        #endregion

        #region Properties
        internal Database Database
        {
            get { return m_database; }
        }

        internal ImageList SmallImageList
        {
            get { return smallImageList; }
        }

        internal DocumentViewType DocumentViewType
        {
            get { return m_currentDocumentViewType; }
        }

        /// <summary>
        /// Returns the selected tab's view, or null while no view has been registered.
        /// </summary>
        internal IGraphicsDocumentView DocumentView
        {
            get 
            {
                if( m_documentView.Count != 0 )
                    return m_documentView[mainTabControl.SelectedIndex];
                return null;
            }
        }

        internal ToolbarCustomization ToolbarCustomization
        {
            get
            {
                return m_toolbarCustomization;
            }
            // Assigning the same instance does nothing; a new instance immediately reapplies its
            // icon size and display style to all three strips.
            set
            {
                if (m_toolbarCustomization == value)
                    return;

                m_toolbarCustomization = value;

                UpdateToolbarImageList();
                UpdateToolbarDisplayStyle();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Keeps at most seven entries, newest first, without duplicates. An existing entry is
        /// moved to the front; otherwise, with seven entries the last is dropped before inserting,
        /// e.g. [a,b,c,d,e,f,g] plus h gives [h,a,b,c,d,e,f]. Only the app flag is set when the
        /// toolbar and menu are rebuilt.
        /// </summary>
        internal void AddLastOpenedFile(string file)
        {
            if (m_lastOpenedFiles.Contains(file))
            {
                m_lastOpenedFiles.Remove(file);
            }
            while (m_lastOpenedFiles.Count >= 7)
            {
                m_lastOpenedFiles.RemoveAt(m_lastOpenedFiles.Count - 1);
            }
            m_lastOpenedFiles.Insert(0, file);

            updateToolbarAndMenu(true, false, false, false);
        }

        /// <summary>
        /// Returns the live list, not a copy, so changes made by the caller alter what is saved on
        /// close.
        /// </summary>
        internal List<string> GetLastOpenedFiles()
        {
            return m_lastOpenedFiles;
        }

        /// <summary>
        /// Compares case-sensitively against the FileName of the selected tab's document; false
        /// when that tab has no document or the document has no file name.
        /// </summary>
        internal bool IsCurrentFile(string file)
        {
            if (null == m_documentView)
                return false;

            if (null == m_documentView[mainTabControl.SelectedIndex].Document)
                return false;

            string currentFile = m_documentView[mainTabControl.SelectedIndex].Document.FileName;

            if (currentFile != null && currentFile.Equals(file))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Adds a tab holding a flow-layout view and selects it; setting SelectedIndex raises
        /// SelectedIndexChanged, whose handler rebuilds the selected tab's view in the current view
        /// type.
        /// </summary>
        public void AddNewDocument()
        {
            TabPage tabPage = new TabPage();
            tabPage.BorderStyle = BorderStyle.FixedSingle;
            tabPage.Margin = new Padding(0);
            tabPage.UseVisualStyleBackColor = true;

            FlowLayoutDocumentControl newDocumentControl = new FlowLayoutDocumentControl();
            newDocumentControl.Dock = DockStyle.Fill;
            m_documentView.Add(newDocumentControl);
            tabPage.Controls.Add(newDocumentControl);

            mainTabControl.Controls.Add(tabPage);
            mainTabControl.SelectedIndex = m_documentView.Count - 1;

            // When the only existing tab is still empty, the new tab is removed again, so the
            // empty first tab is kept rather than a second tab being opened beside it.
            if (m_documentView.Count == 2 && m_documentView[0].Document == null)
            {
                m_documentView.RemoveAt(mainTabControl.SelectedIndex);
                mainTabControl.Controls.RemoveAt(mainTabControl.SelectedIndex);
            }
        }

        internal void CreateDocument()
        {
            // Page width and height of zero are passed; only the screen DPI is given here.
            int dpiX = (int)this.CreateGraphics().DpiX;
            GraphicsDocument document = new GraphicsDocument(dpiX, 0, 0, false);
            InitDocument(document);
        }

        /// <summary>
        /// Successful loads go to the recent list; on failure the selected tab is closed and, when
        /// other tabs exist, removed.
        /// </summary>
        internal void CreateDocumentFromFile(string fileName)
        {
            GraphicsDocument document = GraphicsDocument.OpenFromFile(fileName);
            if( null != document )
            {
                AddLastOpenedFile(fileName);
                InitDocument(document);
            }
            else
            {
                CloseDocument(true);
            }
        }

        /// <summary>
        /// Unlike CreateDocumentFromFile, failure is reported to the user, and a successful
        /// conversion is not added to the recent list.
        /// </summary>
        internal void CreateDocumentFromPDT(string fileName)
        { 
            PDTConverter pdtConverter = new PDTConverter();
            GraphicsDocument document = pdtConverter.CreateDocument(fileName);
            if (null != document)
            {
                InitDocument(document);
            }
            else
            {
                MessageBox.Show(Properties.Resource.DOCUMENTERROR);
                CloseDocument(true);
            }
        }

        /// <summary>
        /// Requires m_documentProperties to be set. Builds a document sized from the job's paper
        /// and orientation, with one page per listed image file that exists on disk, each image
        /// frozen at the page origin and sized to cover the page.
        /// </summary>
        internal void CreateDocumentFromPrinter()
        {
            // PaperSize takes hundredths of an inch; dividing by 2.54 converts from tenths of a
            // millimetre, if the job gives that unit, so a width of 2100 becomes 826 after
            // truncation.
            int width = (int)(m_documentProperties.PaperWidth / 2.54);
            int height = (int)(m_documentProperties.PaperLength / 2.54);

            System.Drawing.Printing.PaperSize paperSize = new System.Drawing.Printing.PaperSize();
            paperSize.Width = width;
            paperSize.Height = height;

            int document_dpiX = (int)this.CreateGraphics().DpiX;
            Size pageSize = DocumentBase.GetSizeFromPaperSize(paperSize, document_dpiX);

            GraphicsDocument document = new GraphicsDocument(document_dpiX, pageSize.Width, pageSize.Height, false);
            document.Landscape = m_documentProperties.Orientation == PageOrientation.Landscape;
            document.PaperKind = document.GetPaperKindFromPaperName(m_documentProperties.PaperSizeName);
            // Empties the document before the job's pages are inserted.
            document.Clear();

            for (int i = 0; i < m_documentProperties.Files.Count; ++i)
            {
                if (System.IO.File.Exists(m_documentProperties.Files[i]))
                {
                    PageBase page = document.CreatePage();

                    SizeF imageSize = SizeF.Empty;
                    // In landscape the image takes the page height as its width and the page width
                    // as its height.
                    if (document.Landscape)
                    {
                        imageSize = new SizeF(document.PageHeight, document.PageWidth);
                    }
                    else
                    {
                        imageSize = new SizeF(document.PageWidth, document.PageHeight);
                    }

                    GraphicsImage image = new GraphicsImage(m_documentProperties.Files[i]);
                    image.Size = imageSize;
                    image.IsFreezed = true;
                    PointF position = new PointF(0, 0);
                    UIElement uiElement = new UIElement(image, position);

                    page.AddElement(uiElement);

                    // Pages are inserted at the file's index i; files missing on disk produce no
                    // page.
                    document.InsertPage(i, page);
                }
            }

            InitDocument(document);
        }

        /// <summary>
        /// Picks the paper kind nearest to the image's cropped size, then installs the document
        /// before AddBackground, which works on the selected page view of the selected tab.
        /// </summary>
        internal void CreateDocumentWithBackground(GraphicsImage image)
        {
            int document_dpiX = (int)this.CreateGraphics().DpiX;
            GraphicsDocument document = new GraphicsDocument(document_dpiX, 0, 0, false);

            int width = (int)image.RealCroppingSize.Width;
            int height = (int)image.RealCroppingSize.Height;

            document.SetNearestPaperKind(width, height);

            InitDocument(document);
            AddBackground(image);
        }

        internal void AddBackground(GraphicsImage image)
        {
            // Does nothing when the selected view has no selected page view.
            if (m_documentView == null || null == m_documentView[mainTabControl.SelectedIndex].SelectedPageView)
                return;

            m_documentView[mainTabControl.SelectedIndex].SelectedPageView.AddBackground(image);
        }

        internal void SetDocumentView(DocumentViewType type)
        {
            setDocumentView(type);
        }
        internal void SetDocumentTabPage()
        {
            mainTabControl.SelectedIndex = 0;
        }

        /// <summary>
        /// Swaps the image list on all three strips inside one layout suspension, then matches the
        /// third strip's minimum height to the first strip's new height.
        /// </summary>
        internal void UpdateToolbarImageList()
        {
            SuspendLayout();
            updateToolStripImageList(m_firstToolStrip);
            updateToolStripImageList(m_secondToolStrip);
            updateToolStripImageList(m_thirdToolStrip);
            ResumeLayout(false);
            PerformLayout();
            updateThirdToolStripSize();
        }

        /// <summary>
        /// Applies the display style through m_toolbar while each strip's layout is suspended, so
        /// the strips are laid out once after all items change; the third strip's height is
        /// resynced last.
        /// </summary>
        internal void UpdateToolbarDisplayStyle()
        {
            SuspendLayout();
            m_firstToolStrip.SuspendLayout();
            m_secondToolStrip.SuspendLayout();
            m_thirdToolStrip.SuspendLayout();
            m_toolbar.SetDisplayStyle(m_toolbarCustomization.DisplayStyle);           
            m_firstToolStrip.ResumeLayout(false);
            m_secondToolStrip.ResumeLayout(false);
            m_thirdToolStrip.ResumeLayout(false);
            m_firstToolStrip.PerformLayout();
            m_secondToolStrip.PerformLayout();
            m_thirdToolStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
            updateThirdToolStripSize();
        }
        #endregion

        #region Events handler
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // A close command runs once for each open tab. If any of them is cancelled, the form
            // stays open and no further tabs are closed.
            for(int tabCount = m_documentView.Count, i = 0; i < tabCount; ++i)
            {
                CloseCommand closeCommand = new CloseCommand();
                closeCommand.Form = this;
                if( null != closeCommand )
                {
                    if (closeCommand.Enabled)
                    {
                        closeCommand.Execute();
                        if (closeCommand.Cancel)
                        {
                            e.Cancel = true;
                            break;
                        }
                    }
                }
            }

            // The shelf is saved even when a tab's close was cancelled and the form stays open.
            shelf1.Save();

            // Runs after e.Cancel is set, so FormClosing subscribers see the cancellation.
            base.OnFormClosing(e);
        }

        /// <summary>
        /// Recent files and options are persisted and the temp folder cleared only once the form
        /// has actually closed.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            SaveRecentFiles();
            FolderPath.ClearTempFolder();
            saveOptions();
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Remaps classic editing keys before normal processing: Delete becomes Ctrl+D unless the
        /// shelf has focus, Ctrl+Insert becomes Ctrl+C, Shift+Insert becomes Ctrl+V and
        /// Shift+Delete becomes Ctrl+X. The remapped key then goes to base.ProcessCmdKey, so
        /// whatever handles those combinations receives it.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                // With the shelf focused, Delete goes to the shelf and is consumed, so it never
                // reaches the document.
                case Keys.Delete:
                    if (shelf1.Focused)
                    {
                        shelf1.RaiseKeyDown(new KeyEventArgs(keyData));
                        return true;
                    }
                    keyData = Keys.D | Keys.Control;
                    break;
                case Keys.Control | Keys.Insert:
                    keyData = Keys.C | Keys.Control;
                    break;
                case Keys.Shift | Keys.Insert:
                    keyData = Keys.V | Keys.Control;
                    break;
                case Keys.Shift | Keys.Delete:
                    keyData = Keys.X | Keys.Control;
                    break;
                // This and the following letter shortcuts go to the single-element toolbar when it
                // holds an element, otherwise to the multi-element toolbar when it holds elements;
                // with neither, the unchanged key falls through to base processing.
                case Keys.Control | Keys.I:
                    if (m_toolbar.UIElementToolbar != null && null != m_toolbar.UIElementToolbar.UIElement)
                    {
                        m_toolbar.UIElementToolbar.ClickButton("Ctrl+I");
                        return true;
                    }
                    else if (m_toolbar.UIElementsToolbar != null && null != m_toolbar.UIElementsToolbar.UIElements)
                    {
                        m_toolbar.UIElementsToolbar.ClickButton("Ctrl+I");
                        return true;
                    }
                    break;
                case Keys.Control | Keys.U:
                    if (m_toolbar.UIElementToolbar != null && null != m_toolbar.UIElementToolbar.UIElement)
                    {
                        m_toolbar.UIElementToolbar.ClickButton("Ctrl+U");
                        return true;
                    }
                    else if (m_toolbar.UIElementsToolbar != null && null != m_toolbar.UIElementsToolbar.UIElements)
                    {
                        m_toolbar.UIElementsToolbar.ClickButton("Ctrl+U");
                        return true;
                    }
                    break;
                case Keys.Control | Keys.B:
                    if (m_toolbar.UIElementToolbar != null && null != m_toolbar.UIElementToolbar.UIElement)
                    {
                        m_toolbar.UIElementToolbar.ClickButton("Ctrl+B");
                        return true;
                    }
                    else if (m_toolbar.UIElementsToolbar != null && null != m_toolbar.UIElementsToolbar.UIElements)
                    {
                        m_toolbar.UIElementsToolbar.ClickButton("Ctrl+B");
                        return true;
                    }
                    break;
                case Keys.Control | Keys.L:
                    if (m_toolbar.UIElementToolbar != null && null != m_toolbar.UIElementToolbar.UIElement)
                    {
                        m_toolbar.UIElementToolbar.ClickButton("Ctrl+L");
                        return true;
                    }
                    else if (m_toolbar.UIElementsToolbar != null && null != m_toolbar.UIElementsToolbar.UIElements)
                    {
                        m_toolbar.UIElementsToolbar.ClickButton("Ctrl+L");
                        return true;
                    }
                    break;
                case Keys.Control | Keys.E:
                    if (m_toolbar.UIElementToolbar != null && null != m_toolbar.UIElementToolbar.UIElement)
                    {
                        m_toolbar.UIElementToolbar.ClickButton("Ctrl+E");
                        return true;
                    }
                    else if (m_toolbar.UIElementsToolbar != null && null != m_toolbar.UIElementsToolbar.UIElements)
                    {
                        m_toolbar.UIElementsToolbar.ClickButton("Ctrl+E");
                        return true;
                    }
                    break;
                case Keys.Control | Keys.R:
                    if (m_toolbar.UIElementToolbar != null && null != m_toolbar.UIElementToolbar.UIElement)
                    {
                        m_toolbar.UIElementToolbar.ClickButton("Ctrl+R");
                        return true;
                    }
                    else if (m_toolbar.UIElementsToolbar != null && null != m_toolbar.UIElementsToolbar.UIElements)
                    {
                        m_toolbar.UIElementsToolbar.ClickButton("Ctrl+R");
                        return true;
                    }
                    break;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Lets another process hand over a job file: the COPYDATASTRUCT payload is read as an ANSI
        /// string path, and if that file exists its properties are loaded into a new tab's
        /// document. The window is maximised and activated whenever a message with the matching
        /// dwData arrives, even if the path does not exist, and every message still reaches
        /// base.WndProc.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_COPYDATA)
            {
                Win32.COPYDATASTRUCT mystr = (Win32.COPYDATASTRUCT)m.GetLParam(typeof(Win32.COPYDATASTRUCT));

                if ((int)mystr.dwData == WM_COPYDATA)
                {
                    m_commandLine = Marshal.PtrToStringAnsi(mystr.lpData);
                    if (System.IO.File.Exists(m_commandLine))
                    {
                        m_documentProperties = new DocumentProperties();
                        m_documentProperties.Retrieve(m_commandLine);

                        if (m_documentProperties != null)
                        {
                            this.AddNewDocument();
                            CreateDocumentFromPrinter();
                        }
                    }

                    this.WindowState = FormWindowState.Maximized;
                    this.Activate();
                }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Writes the job properties to a text file named after the document's temp file, with .xml
        /// in the name replaced by .txt; the path part of the temp name is not used.
        /// </summary>
        private void printDocumentPropertiesToFile(GraphicsDocument document)
        {
            string fileName;
            string path;
            PDFDocumentComponents.XmlUtilities.GetPathAndFileName(document.TempFileName, out path, out fileName);
            fileName = fileName.Replace(".xml", ".txt");
            m_documentProperties.PrintToFile(fileName);
        }
        #endregion

        #region Intialize
        
        /// <summary>
        /// Reads the string array saved by SaveRecentFiles. A missing key or value makes the lookup
        /// throw, which is logged and leaves the list as it was. The loaded list is not trimmed
        /// here; only AddLastOpenedFile enforces the limit of seven.
        /// </summary>
        private void LoadRecentFiles()
        {
            try
            {
                Microsoft.Win32.RegistryKey rkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\PDF Maker Pilot\\recent");
                string[] rfiles = (string[])rkey.GetValue("files");
                m_lastOpenedFiles.AddRange(rfiles);
                rkey.Close();
            }
            catch (Exception e)
            {
                Log.WriteException(e);
            }
        }
        
        /// <summary>
        /// CreateSubKey opens the key or creates it, and the list is stored as a multi-string
        /// value; failures are only logged.
        /// </summary>
        private void SaveRecentFiles()
        {
            try
            {
                Microsoft.Win32.RegistryKey rkey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\PDF Maker Pilot\\recent");
                rkey.SetValue("files", m_lastOpenedFiles.ToArray());
                rkey.Close();
            }
            catch (Exception e)
            {
                Log.WriteException(e);
            }            
        }    

        /// <summary>
        /// Must run after InitializeComponent, which creates the pages whose captions are replaced
        /// with localized resources.
        /// </summary>
        private void InitializeStrings()
        {
            Shelf.Text = Properties.Resource.SHELF;
            documentTabPage.Text = Properties.Resource.DOC;
        }

        /// <summary>
        /// Builds a database tab around a DatabaseView bound to the form's shared m_database; the
        /// fixed caption set in the layout block is replaced by the localized one at the end.
        /// </summary>
        private void createDataBaseView()
        {
            databaseTabPage = new TabPage();
            databaseView1 = new DatabaseView();
            this.mainTabControl.SuspendLayout();
            this.databaseTabPage.SuspendLayout();
            //
            // mainTabControl
            //
            this.mainTabControl.Controls.Add(this.databaseTabPage);

            //
            // DatabasePage
            // 
            this.databaseTabPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.databaseTabPage.Controls.Add(this.databaseView1);
            this.databaseTabPage.Location = new System.Drawing.Point(4, 22);
            this.databaseTabPage.Name = "databaseTabPage";
            this.databaseTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.databaseTabPage.Size = new System.Drawing.Size(693, 569);
            this.databaseTabPage.TabIndex = 1;
            this.databaseTabPage.Text = "Database";
            this.databaseTabPage.UseVisualStyleBackColor = true;
            // 
            // databaseView1
            // 
            this.databaseView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.databaseView1.Location = new System.Drawing.Point(3, 3);
            this.databaseView1.Name = "databaseView1";
            this.databaseView1.Size = new System.Drawing.Size(685, 561);
            this.databaseView1.TabIndex = 0;

            this.databaseTabPage.ResumeLayout(false);
            this.mainTabControl.ResumeLayout(false);
            databaseView1.Database = m_database;
            databaseTabPage.Text = Properties.Resource.DATABASE;
        }

        /// <summary>
        /// Installs document, possibly null, in the selected tab's view. A non-null document first
        /// receives the grid settings from user settings. Then listeners hear OnDocumentChanged, a
        /// temp file name is assigned if missing, the title is refreshed, and the form subscribes
        /// to the document's FileNameChanged and the view's page, element and page-list events
        /// before rebuilding every toolbar and menu level.
        /// </summary>
        internal void InitDocument(GraphicsDocument document)
        {
            if (document != null)
            {
                document.DrawGrid = Properties.Settings.Default.DrawGrid;
                document.SnapGrid = Properties.Settings.Default.SnapGrid;
                document.GridStepHorizontal = Properties.Settings.Default.GridStepHorizontal;
                document.GridStepVertical = Properties.Settings.Default.GridStepVertical;
            }
            m_documentView[mainTabControl.SelectedIndex].Document = document;

            if (null != OnDocumentChanged) OnDocumentChanged(this, new EventArgs());

            setTempFileName(document);
            setFormTitle();

            if (null != m_documentView[mainTabControl.SelectedIndex].Document)
            {
                m_documentView[mainTabControl.SelectedIndex].Document.FileNameChanged += new EventHandler(Document_FileNameChanged);
            }

            // CloseDocument removes these same handlers, so each InitDocument on a view is paired
            // with a CloseDocument before the next one, as resetView does before setDocumentView
            // reinstalls a document.
            m_documentView[mainTabControl.SelectedIndex].SelectedPageViewChanged += new EventHandler(m_documentView_SelectedPageViewChanged);
            m_documentView[mainTabControl.SelectedIndex].ActiveElementChanged += new EventHandler(m_documentView_ActiveElementChanged);
            m_documentView[mainTabControl.SelectedIndex].PageViewsChanged += new EventHandler(m_documentView_PageViewsChanged);

            updateToolbarAndMenu(true, true, true, true);
        }

        private void Document_FileNameChanged(object sender, EventArgs e)
        {
            setFormTitle();
        }

        /// <summary>
        /// Copies the saved display style and icon size into the customization object directly, not
        /// through the ToolbarCustomization setter, so no strip is touched before the strips exist.
        /// An empty working directory gets a default under FolderPath.DefaultFolderPath.
        /// </summary>
        private void loadOptions()
        {
            m_toolbarCustomization.DisplayStyle = PDFMaker.Properties.Settings.Default.DisplayStyle;

            m_toolbarCustomization.SmallIcons = PDFMaker.Properties.Settings.Default.SmallIcons;
            if (PDFMaker.Properties.Settings.Default.WorkingDirectory == "")
                PDFMaker.Properties.Settings.Default.WorkingDirectory = FolderPath.DefaultFolderPath + "\\PDF Maker Pilot";
        }

        /// <summary>
        /// Writes the current toolbar choices back; Save persists all user settings, including the
        /// working directory and grid values as they stand.
        /// </summary>
        private void saveOptions()
        {
            PDFMaker.Properties.Settings.Default.DisplayStyle = m_toolbarCustomization.DisplayStyle;

            PDFMaker.Properties.Settings.Default.SmallIcons = m_toolbarCustomization.SmallIcons;

            PDFMaker.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Assigns a temp file name at most once per document, keeping any existing TempFileName.
        /// Unsaved documents get a fresh numbered file in the temp folder, while saved ones get a
        /// temp name derived from FileName. If the temp folder or a free name is unavailable,
        /// TempFileName stays null.
        /// </summary>
        private void setTempFileName(GraphicsDocument document)
        {
            if( null == document || null != document.TempFileName )
                return;
            if( string.IsNullOrEmpty(document.FileName) )
            {
                string path = FolderPath.GetTempFolderPath();
                if( null == path )
                    return;
                string fileName = createTempFileNameForDocument(path);
                if( null == fileName )
                    return;
                document.TempFileName = fileName;
            }
            else
            {
                document.TempFileName = FolderPath.CreateTempFullFileName(document.FileName);
            }
        }

        /// <summary>
        /// Tries names made of the DOC resource string and the numbers 1 to 1000 with .xml in the
        /// given folder; the first that does not exist is created empty and closed at once, so the
        /// name is reserved. For example, with names 1 and 2 taken, name 3 is created. Returns null
        /// when all 1000 exist.
        /// </summary>
        private string createTempFileNameForDocument( string path )
        {
            for( int i = 0; i < 1000; ++i )
            {
                string name = Properties.Resource.DOC + (i + 1).ToString(); 
                string fileName;
                fileName = path + '\\' + name + ".xml";
                if( false == System.IO.File.Exists(fileName) )
                {
                    System.IO.File.Create(fileName).Close();
                    return fileName;
                }
            }
            return null;
        }


        /// <summary>
        /// Shows the selected document's bare file name, or its temp file name when it has no
        /// FileName, on the selected tab and in the window title.
        /// </summary>
        private void setFormTitle()
        {
            string fileName = "";
            if( 0 != m_documentView.Count )
            {
                GraphicsDocument document = m_documentView[mainTabControl.SelectedIndex].Document as GraphicsDocument;
                if( null != document )
                {
                    // When FileName equals TempFileName, the tab caption and title are left
                    // unchanged.
                    if( document.FileName == document.TempFileName )
                        return;
                    string fullFileName = "";
                    if( false == string.IsNullOrEmpty(document.FileName) )
                    {
                        fullFileName = document.FileName;
                    }
                    else
                    {
                        fullFileName = document.TempFileName;
                    }
                    string path;
                    XmlUtilities.GetPathAndFileName(fullFileName, out path, out fileName);
                }
            }

            // With no document, fileName stays empty, so the tab caption is cleared and the title
            // holds only the application name.
            mainTabControl.Controls[mainTabControl.SelectedIndex].Text = fileName;

            string title = createFormTitle(fileName);
            title = Demo.AddRegTitleIfNeed(title);
            // Text is assigned only when it differs, avoiding a redundant caption update.
            if (false == string.Equals(Text, title))
            {
                Text = title;
            }
        }

        /// <summary>
        /// Example: "report.xml" gives "report.xml - PDF Maker Pilot", while an empty or null name
        /// gives just "PDF Maker Pilot".
        /// </summary>
        private string createFormTitle(string fileName)
        {
            System.Text.StringBuilder titleBuilder = new System.Text.StringBuilder();

            if (false == string.IsNullOrEmpty(fileName))
            {
                titleBuilder.Append(fileName);
                titleBuilder.Append(" - ");
            }

            titleBuilder.Append("PDF Maker Pilot");
            return titleBuilder.ToString();
        }

        /// <summary>
        /// Detaches the selected tab's document and view handlers, then empties the view. The tab
        /// itself is removed only when deleteTab is set and it is not the last tab, so the last tab
        /// is never removed here and may stay empty.
        /// </summary>
        internal void CloseDocument(bool deleteTab)
        {
            // Removing a newly created delegate works because delegates for the same method and
            // target compare equal.
            m_documentView[mainTabControl.SelectedIndex].SelectedPageViewChanged -= new EventHandler(m_documentView_SelectedPageViewChanged);
            m_documentView[mainTabControl.SelectedIndex].ActiveElementChanged -= new EventHandler(m_documentView_ActiveElementChanged);
            m_documentView[mainTabControl.SelectedIndex].PageViewsChanged -= new EventHandler(m_documentView_PageViewsChanged);

            if (null != m_documentView[mainTabControl.SelectedIndex].Document)
            {
                m_documentView[mainTabControl.SelectedIndex].Document.FileNameChanged -= new EventHandler(Document_FileNameChanged);
            }

            m_documentView[mainTabControl.SelectedIndex].Document = null;

            if (mainTabControl.Controls.Count != 1 && deleteTab)
            {
                m_documentView.RemoveAt(mainTabControl.SelectedIndex);
                mainTabControl.Controls.RemoveAt(mainTabControl.SelectedIndex);
            }

            if (null != OnDocumentChanged) OnDocumentChanged(this, new EventArgs());
            updateToolbarAndMenu(true, true, true, true);
            setFormTitle();
        }

        /// <summary>
        /// Ignored while the first tab holds no document. A right click shows the items of the
        /// shared TabDocumentContextMenu, bound to this form, in a fresh ContextMenuStrip at the
        /// cursor.
        /// </summary>
        private void mainTabControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_documentView[0].Document == null)
                return;

            if (e.Button == MouseButtons.Right)
            {
                UIContextMenu contextMenu = TabDocumentContextMenu.Instance();
                (contextMenu as TabDocumentContextMenu).Form = this;
                System.Windows.Forms.ContextMenuStrip tabDocumentContextMenu = new System.Windows.Forms.ContextMenuStrip();
                tabDocumentContextMenu.SuspendLayout();

                tabDocumentContextMenu.Items.AddRange(contextMenu.Items);

                tabDocumentContextMenu.ResumeLayout(false);
                tabDocumentContextMenu.Show(System.Windows.Forms.Control.MousePosition);
            }
        }

        /// <summary>
        /// Keeps m_documentView in the same order as the tabs the user drags; skipped while the
        /// first tab has no document.
        /// </summary>
        private void mainTabControl_BeforeTabMoved(object sender, EventArgs e)
        {
            if (m_documentView[0].Document == null)
                return;
            int dragIndex = mainTabControl.DragIndex;
            int dropIndex = mainTabControl.DropIndex;
            if (dragIndex != dropIndex)
            {
                moveDocView(dragIndex, dropIndex);
            }
        }

        /// <summary>
        /// Rebuilds the list with the source view moved to destIndex. Example: [A,B,C,D] with
        /// source 1 and destination 3 becomes [A,C,D] and then [A,C,D,B].
        /// </summary>
        private void moveDocView(int sourceIndex, int destIndex)
        {
            List<IGraphicsDocumentView> docs = new List<IGraphicsDocumentView>();
            for (int i = 0; i < m_documentView.Count; i++)
            {
                if (i != sourceIndex)
                    docs.Add(m_documentView[i]);
            }
            docs.Insert(destIndex, m_documentView[sourceIndex]);
            m_documentView.Clear();
            m_documentView.AddRange(docs.ToArray());
        }

        #region HandlingOfDocumentViewEvents

        /// <summary>
        /// A new selected page affects the page and element levels only.
        /// </summary>
        private void m_documentView_SelectedPageViewChanged(object sender, EventArgs e)
        {
            updateToolbarAndMenu(false, false, true, true);
        }

        /// <summary>
        /// A new active element affects only the element level, which includes the third strip's
        /// element buttons.
        /// </summary>
        private void m_documentView_ActiveElementChanged(object sender, EventArgs e)
        {
            updateToolbarAndMenu(false, false, false, true);
        }

        /// <summary>
        /// Re-points the thumbnail panel at the selected view so it picks up the changed page list.
        /// </summary>
        private void m_documentView_PageViewsChanged(object sender, EventArgs e)
        {
            thumbnailPanel1.DocumentView = m_documentView[mainTabControl.SelectedIndex];
        }
        #endregion

        #region Document view
        /// <summary>
        /// Tears down the selected tab's view. It focuses the tab page, removes the view control,
        /// and detaches the document through CloseDocument(false) so the tab stays. It then leaves
        /// a null slot in m_documentView for setDocumentView to fill and clears the thumbnail
        /// panel.
        /// </summary>
        void resetView()
        {
            if (0 == m_documentView.Count)
                return;

            mainTabControl.Controls[mainTabControl.SelectedIndex].SuspendLayout();
            mainTabControl.Controls[mainTabControl.SelectedIndex].Focus();

            mainTabControl.Controls[mainTabControl.SelectedIndex].Controls.Remove(m_documentView[mainTabControl.SelectedIndex] as Control);
            CloseDocument(false);

            m_documentView[mainTabControl.SelectedIndex] = null;

            mainTabControl.Controls[mainTabControl.SelectedIndex].ResumeLayout(false);
            thumbnailPanel1.DocumentView = null;
        }

        /// <summary>
        /// Replaces the selected tab's view with one of the requested type while keeping its
        /// document: the document is captured before resetView clears it and is reinstalled with
        /// InitDocument on the new view. A request equal to the current type returns at once, so
        /// callers that need a rebuild reset m_currentDocumentViewType to None first.
        /// </summary>
        void setDocumentView(DocumentViewType type)
        {
            if (type == m_currentDocumentViewType)
                return;

            GraphicsDocument document;
            if (0 != m_documentView.Count)
            {
                document = m_documentView[mainTabControl.SelectedIndex].Document as GraphicsDocument;
            }
            else
            {
                document = null;
            }

            resetView();

            IGraphicsDocumentView view;

            switch (type)
            {
                case DocumentViewType.FlowLayout:
                    view = createFlowLayoutDocumentView();
                    // With no views yet the new view is appended; otherwise it fills the slot that
                    // resetView nulled.
                    if (m_documentView.Count == 0)
                        m_documentView.Add(view);
                    else
                        m_documentView[mainTabControl.SelectedIndex] = view;

                    m_currentDocumentViewType = DocumentViewType.FlowLayout;
                    break;
                case DocumentViewType.Tab:
                    view = createTabDocumentView();
                    if (m_documentView.Count == 0)
                        m_documentView.Add(view);
                    else
                        m_documentView[mainTabControl.SelectedIndex] = view;

                    m_currentDocumentViewType = DocumentViewType.Tab;
                    break;
            }

            InitDocument(document);
            thumbnailPanel1.DocumentView = m_documentView[mainTabControl.SelectedIndex];

            if (null != OnDocumentViewChanged) OnDocumentViewChanged(this, new EventArgs());
        }

        /// <summary>
        /// Adds a docked flow-layout view to the selected tab page and focuses it; the caller
        /// stores it in m_documentView.
        /// </summary>
        IGraphicsDocumentView createFlowLayoutDocumentView()
        {
            FlowLayoutDocumentControl flowLayoutDocumentControl = new FlowLayoutDocumentControl();

            mainTabControl.Controls[mainTabControl.SelectedIndex].SuspendLayout();

            flowLayoutDocumentControl.Dock = DockStyle.Fill;
            flowLayoutDocumentControl.Name = "flowLayoutDocumentControl";
            flowLayoutDocumentControl.TabIndex = 1;

            mainTabControl.Controls[mainTabControl.SelectedIndex].Controls.Add(flowLayoutDocumentControl);
            flowLayoutDocumentControl.Focus();

            mainTabControl.Controls[mainTabControl.SelectedIndex].ResumeLayout(true);

            return flowLayoutDocumentControl;
        }

        /// <summary>
        /// Same as createFlowLayoutDocumentView but with a TabDocumentControl.
        /// </summary>
        IGraphicsDocumentView createTabDocumentView()
        {
            TabDocumentControl tabDocumentControl = new TabDocumentControl();

            mainTabControl.Controls[mainTabControl.SelectedIndex].SuspendLayout();

            tabDocumentControl.Dock = DockStyle.Fill;
            tabDocumentControl.Name = "tabDocumentControl";
            tabDocumentControl.TabIndex = 1;

            mainTabControl.Controls[mainTabControl.SelectedIndex].Controls.Add(tabDocumentControl);
            tabDocumentControl.Focus();

            mainTabControl.Controls[mainTabControl.SelectedIndex].ResumeLayout(true);

            return tabDocumentControl;
        }

        #endregion
        #endregion

        #region Shell events
        /// <summary>
        /// Starts with a flow-layout view, then builds the first document. A job description given
        /// on the command line is used first. Otherwise a blank document is created, unless the
        /// explanatory-document setting is on; in that case the demo file under the user's
        /// Documents folder is opened if present. Any exception while opening it falls back to a
        /// blank document. Each branch clears the shelf folder afterwards.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            setDocumentView(DocumentViewType.FlowLayout);

            if( m_documentProperties != null )
            {
                CreateDocumentFromPrinter();
                shelf1.ClearShelfFolder();
            }
            else if (!Properties.Settings.Default.IsExplanatoryDocument)
            {
                CreateDocument();
                shelf1.ClearShelfFolder();
            }
            else
            {
                try
                {
                    string folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                    folder += "\\PDF Maker Pilot\\Examples\\demo_stepbystep.xml";
                    if (System.IO.File.Exists(folder))
                    {
                        CreateDocumentFromFile(folder);
                    }
                    else
                    {
                        CreateDocument();
                    }
                }
                catch
                {
                    CreateDocument();
                }
                shelf1.ClearShelfFolder();
            }
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        /// <summary>
        /// Ignored during a tab drag, where BeforeTabMoved reorders the views instead. Otherwise
        /// the view type is reset to None, so setDocumentView rebuilds the newly selected tab's
        /// view in the same type.
        /// </summary>
        private void mainTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mainTabControl.TabMoving)
                return;

            DocumentViewType documentViewType = m_currentDocumentViewType;
            m_currentDocumentViewType = DocumentViewType.None;
            setDocumentView(documentViewType);

        }

        #endregion

        #region Toolbar & Menu
        /// <summary>
        /// The flags app, doc, page and elem choose which levels ChangeableToolbar and
        /// ChangeableMenu create and then update; the strips and menu bar are refilled from the
        /// results afterwards.
        /// </summary>
        private void updateToolbarAndMenu(bool app, bool doc, bool page, bool elem)
        {
            m_toolbar.CreateToolbar(app, doc, page, elem);
            m_menu.CreateMenu(app, doc, page, elem);
            m_toolbar.UpdateToolbar(app, doc, page, elem);
            m_menu.UpdateMenu(app, doc, page, elem);
            
            updateToolbar();
            updateMenu();
        }

        /// <summary>
        /// Creates the menu bar once. It is added after the tool strips, so with top docking it
        /// sits above them, and registering it as MainMenuStrip makes it the form's main menu.
        /// </summary>
        private void createMenu()
        {
            this.SuspendLayout();

            this.m_menuStrip = new System.Windows.Forms.MenuStrip();

            this.m_menuStrip.SuspendLayout();
            this.m_menuStrip.TabIndex = 0;
            this.m_menuStrip.ImageList = smallImageList;

            this.Controls.Add(m_menuStrip);

            this.MainMenuStrip = this.m_menuStrip;

            this.m_menuStrip.ResumeLayout(false);
            this.m_menuStrip.PerformLayout();

            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Clears the menu bar and appends the items of each non-null menu group in File, Edit,
        /// View, Document, Options, Help order, then gives each top-level item an image from the
        /// small image list.
        /// </summary>
        private void updateMenu()
        {
            this.SuspendLayout();

            this.m_menuStrip.SuspendLayout();
            this.m_menuStrip.Items.Clear();
            if (null != m_menu.FileMenu)
            {
                this.m_menuStrip.Items.AddRange(m_menu.FileMenu.Items);
            }
            if (null != m_menu.EditMenu)
            {
                this.m_menuStrip.Items.AddRange(m_menu.EditMenu.Items);
            }
            if (null != m_menu.ViewMenu)
            {
                this.m_menuStrip.Items.AddRange(m_menu.ViewMenu.Items);
            }
            if (null != m_menu.DocumentMenu)
            {
                this.m_menuStrip.Items.AddRange(m_menu.DocumentMenu.Items);
            }
            if (null != m_menu.OptionsMenu)
            {
                this.m_menuStrip.Items.AddRange(m_menu.OptionsMenu.Items);
            }
            if (null != m_menu.HelpMenu)
            {
                this.m_menuStrip.Items.AddRange(m_menu.HelpMenu.Items);
            }
            foreach(ToolStripItem item in m_menuStrip.Items)
            {
                MyToolStripMenuItem.SetImage(m_menuStrip.ImageList, item);
            }

            this.m_menuStrip.ResumeLayout(false);
            this.m_menuStrip.PerformLayout();

            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Strips are created third, second, first. WinForms docks the last-added control nearest
        /// the edge, so the first strip ends up on top, followed by the second and then the third.
        /// </summary>
        private void createToolbar()
        {
            this.SuspendLayout();

            createThirdToolStrip();
            createSecondToolStrip();
            createFirstToolStrip();
           
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void createFirstToolStrip()
        {
            m_firstToolStrip = new ToolStrip();
            initializeToolStrip(m_firstToolStrip);
        }

        private void createSecondToolStrip()
        {
            m_secondToolStrip = new ToolStrip();
            initializeToolStrip(m_secondToolStrip);
        }

        private void createThirdToolStrip()
        {
            m_thirdToolStrip = new ToolStrip();
            initializeToolStrip(m_thirdToolStrip);
        }

        /// <summary>
        /// Each strip starts with the large list at 32x32; updateToolStripImageList switches it
        /// when small icons are chosen.
        /// </summary>
        private void initializeToolStrip(ToolStrip toolStrip)
        {
            toolStrip.SuspendLayout();
            toolStrip.TabIndex = 1;
            toolStrip.ImageList = largeImageList;
            toolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.Controls.Add(toolStrip);

            toolStrip.ResumeLayout(false);
            toolStrip.PerformLayout();
        }

        /// <summary>
        /// Gives the third strip a minimum height equal to the first strip's, so it keeps that
        /// height even when updateThirdToolStrip leaves it empty.
        /// </summary>
        private void updateThirdToolStripSize()
        {
            this.SuspendLayout();
            m_thirdToolStrip.SuspendLayout();

            m_thirdToolStrip.MinimumSize = new Size(0, m_firstToolStrip.Size.Height);

            m_thirdToolStrip.ResumeLayout(false);
            m_thirdToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Clears each item's image before swapping lists; small icons use the 16x16 list,
        /// otherwise the 32x32 one.
        /// </summary>
        private void updateToolStripImageList(ToolStrip toolStrip)
        {
            toolStrip.SuspendLayout();
            for (int i = 0; i < toolStrip.Items.Count; ++i)
            {
                ToolStripItem item = toolStrip.Items[i];
                if (null != item.Image)
                {
                    item.Image = null;
                }
            }

            if (m_toolbarCustomization.SmallIcons)
            {
                toolStrip.ImageList = smallImageList;
                toolStrip.ImageScalingSize = new System.Drawing.Size(16, 16);
            }
            else
            {
                toolStrip.ImageList = largeImageList;
                toolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            }
            
            toolStrip.ResumeLayout(false);
            toolStrip.PerformLayout();
        }

        /// <summary>
        /// Refills the three strips, then reapplies icon size and display style, because the items
        /// just added come from the toolbar groups.
        /// </summary>
        private void updateToolbar()
        {
            this.SuspendLayout();

            updateFirstToolStrip();
            updateSecondToolStrip();
            updateThirdToolStrip();

            this.ResumeLayout(false);
            this.PerformLayout();
            UpdateToolbarImageList();
            UpdateToolbarDisplayStyle();
        }

        /// <summary>
        /// Takes the FileToolbar, EditToolbar and DocumentToolbar items in that order, skipping any
        /// group that is null.
        /// </summary>
        private void updateFirstToolStrip()
        {          
            this.m_firstToolStrip.SuspendLayout();
            this.m_firstToolStrip.Items.Clear();

            if (null != m_toolbar.FileToolbar)
            {
                this.m_firstToolStrip.Items.AddRange(m_toolbar.FileToolbar.Items);
            }
            if (null != m_toolbar.EditToolbar)
            {
                this.m_firstToolStrip.Items.AddRange(m_toolbar.EditToolbar.Items);
            }
            if (null != m_toolbar.DocumentToolbar)
            {
                this.m_firstToolStrip.Items.AddRange(m_toolbar.DocumentToolbar.Items);
            }

            this.m_firstToolStrip.ResumeLayout(false);
            this.m_firstToolStrip.PerformLayout();
        }

        private void updateSecondToolStrip()
        {
            this.m_secondToolStrip.SuspendLayout();
            this.m_secondToolStrip.Items.Clear();

            if (null != m_toolbar.AddToolbar)
            {
                this.m_secondToolStrip.Items.AddRange(m_toolbar.AddToolbar.Items);
            }

            this.m_secondToolStrip.ResumeLayout(false);
            this.m_secondToolStrip.PerformLayout();
        }

        /// <summary>
        /// Element buttons appear only while a single element or a multi-element selection is set;
        /// both groups are added when both hold a selection.
        /// </summary>
        private void updateThirdToolStrip()
        {
            this.m_thirdToolStrip.SuspendLayout();
            this.m_thirdToolStrip.Items.Clear();

            if (m_toolbar.UIElementToolbar != null && null != m_toolbar.UIElementToolbar.UIElement)
            {
                this.m_thirdToolStrip.Items.AddRange(m_toolbar.UIElementToolbar.Items);
            }
            if (m_toolbar.UIElementsToolbar != null && null != m_toolbar.UIElementsToolbar.UIElements)
            {
                this.m_thirdToolStrip.Items.AddRange(m_toolbar.UIElementsToolbar.Items);
            }
            this.m_thirdToolStrip.ResumeLayout(false);
            this.m_thirdToolStrip.PerformLayout();
        }
        #endregion
 
        #region Windows Form Designer generated code 
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The thumbnail panel and the document tab control share splitContainer1, which sits
        /// beside the shelf tab in splitContainer2. The two image lists hold the same 51 keys in
        /// the same order, so an image index means the same icon in either list when the strips
        /// switch sizes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.smallImageList = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.thumbnailPanel1 = new PDFMaker.ThumbnailPanel();
            this.mainTabControl = new PDFMaker.DraggingTabControl();
            this.documentTabPage = new System.Windows.Forms.TabPage();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.additionalTabControl = new System.Windows.Forms.TabControl();
            this.Shelf = new System.Windows.Forms.TabPage();
            this.shelf1 = new PDFMaker.Shelf();
            this.largeImageList = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.mainTabControl.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.additionalTabControl.SuspendLayout();
            this.Shelf.SuspendLayout();
            this.SuspendLayout();
            // 
            // smallImageList
            // 
            this.smallImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("smallImageList.ImageStream")));
            this.smallImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.smallImageList.Images.SetKeyName(0, "align_center.png");
            this.smallImageList.Images.SetKeyName(1, "align_left.png");
            this.smallImageList.Images.SetKeyName(2, "align_right.png");
            this.smallImageList.Images.SetKeyName(3, "arrow.png");
            this.smallImageList.Images.SetKeyName(4, "bold.png");
            this.smallImageList.Images.SetKeyName(5, "brace_left.png");
            this.smallImageList.Images.SetKeyName(6, "brace_right.png");
            this.smallImageList.Images.SetKeyName(7, "bring_forward.png");
            this.smallImageList.Images.SetKeyName(8, "bring_to_front.png");
            this.smallImageList.Images.SetKeyName(9, "checkbox.png");
            this.smallImageList.Images.SetKeyName(10, "copy.png");
            this.smallImageList.Images.SetKeyName(11, "crop.png");
            this.smallImageList.Images.SetKeyName(12, "cut.png");
            this.smallImageList.Images.SetKeyName(13, "delete.png");
            this.smallImageList.Images.SetKeyName(14, "ellipse.png");
            this.smallImageList.Images.SetKeyName(15, "fill.png");
            this.smallImageList.Images.SetKeyName(16, "fill_color.png");
            this.smallImageList.Images.SetKeyName(17, "fix.png");
            this.smallImageList.Images.SetKeyName(18, "font_color.png");
            this.smallImageList.Images.SetKeyName(19, "freehand_line.png");
            this.smallImageList.Images.SetKeyName(20, "grid.png");
            this.smallImageList.Images.SetKeyName(21, "image.png");
            this.smallImageList.Images.SetKeyName(22, "italic.png");
            this.smallImageList.Images.SetKeyName(23, "label.png");
            this.smallImageList.Images.SetKeyName(24, "line.png");
            this.smallImageList.Images.SetKeyName(25, "new_empty.png");
            this.smallImageList.Images.SetKeyName(26, "open.png");
            this.smallImageList.Images.SetKeyName(27, "paste.png");
            this.smallImageList.Images.SetKeyName(28, "polygon.png");
            this.smallImageList.Images.SetKeyName(29, "print.png");
            this.smallImageList.Images.SetKeyName(30, "rectangle.png");
            this.smallImageList.Images.SetKeyName(31, "redo.png");
            this.smallImageList.Images.SetKeyName(32, "rotate_cw.png");
            this.smallImageList.Images.SetKeyName(33, "save.png");
            this.smallImageList.Images.SetKeyName(34, "save_pdf.png");
            this.smallImageList.Images.SetKeyName(35, "send_backward.png");
            this.smallImageList.Images.SetKeyName(36, "send_to_back.png");
            this.smallImageList.Images.SetKeyName(37, "size_arrow.png");
            this.smallImageList.Images.SetKeyName(38, "snap.png");
            this.smallImageList.Images.SetKeyName(39, "strikethrough.png");
            this.smallImageList.Images.SetKeyName(40, "stroke.png");
            this.smallImageList.Images.SetKeyName(41, "stroke_color.png");
            this.smallImageList.Images.SetKeyName(42, "table.png");
            this.smallImageList.Images.SetKeyName(43, "text_border.png");
            this.smallImageList.Images.SetKeyName(44, "textbox.png");
            this.smallImageList.Images.SetKeyName(45, "underline.png");
            this.smallImageList.Images.SetKeyName(46, "undo.png");
            this.smallImageList.Images.SetKeyName(47, "zoom_in.png");
            this.smallImageList.Images.SetKeyName(48, "zoom_out.png");
            this.smallImageList.Images.SetKeyName(49, "group.png");
            this.smallImageList.Images.SetKeyName(50, "radiobutton.png");
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.AutoScroll = true;
            this.splitContainer1.Panel1.Controls.Add(this.thumbnailPanel1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.AutoScroll = true;
            this.splitContainer1.Panel2.Controls.Add(this.mainTabControl);
            this.splitContainer1.Size = new System.Drawing.Size(796, 597);
            this.splitContainer1.SplitterDistance = 89;
            this.splitContainer1.TabIndex = 1;
            // 
            // thumbnailPanel1
            // 
            this.thumbnailPanel1.DocumentView = null;
            this.thumbnailPanel1.Location = new System.Drawing.Point(0, 0);
            this.thumbnailPanel1.Name = "thumbnailPanel1";
            this.thumbnailPanel1.Size = new System.Drawing.Size(87, 595);
            this.thumbnailPanel1.TabIndex = 0;
            // 
            // mainTabControl
            // 
            this.mainTabControl.Controls.Add(this.documentTabPage);
            this.mainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTabControl.Location = new System.Drawing.Point(0, 0);
            this.mainTabControl.Name = "mainTabControl";
            this.mainTabControl.SelectedIndex = 0;
            this.mainTabControl.Size = new System.Drawing.Size(701, 595);
            this.mainTabControl.TabIndex = 0;
            this.mainTabControl.SelectedIndexChanged += new System.EventHandler(this.mainTabControl_SelectedIndexChanged);
            // 
            // documentTabPage
            // 
            this.documentTabPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.documentTabPage.Location = new System.Drawing.Point(4, 22);
            this.documentTabPage.Margin = new System.Windows.Forms.Padding(0);
            this.documentTabPage.Name = "documentTabPage";
            this.documentTabPage.Size = new System.Drawing.Size(693, 569);
            this.documentTabPage.TabIndex = 0;
            this.documentTabPage.Text = "Document";
            this.documentTabPage.UseVisualStyleBackColor = true;
            // 
            // splitContainer2
            // 
            this.splitContainer2.BackColor = System.Drawing.Color.LightSteelBlue;
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.splitContainer1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.additionalTabControl);
            this.splitContainer2.Size = new System.Drawing.Size(906, 597);
            this.splitContainer2.SplitterDistance = 796;
            this.splitContainer2.TabIndex = 0;
            // 
            // additionalTabControl
            // 
            this.additionalTabControl.Controls.Add(this.Shelf);
            this.additionalTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.additionalTabControl.Location = new System.Drawing.Point(0, 0);
            this.additionalTabControl.Name = "additionalTabControl";
            this.additionalTabControl.SelectedIndex = 0;
            this.additionalTabControl.Size = new System.Drawing.Size(106, 597);
            this.additionalTabControl.TabIndex = 0;
            // 
            // Shelf
            // 
            this.Shelf.Controls.Add(this.shelf1);
            this.Shelf.Location = new System.Drawing.Point(4, 22);
            this.Shelf.Name = "Shelf";
            this.Shelf.Padding = new System.Windows.Forms.Padding(3);
            this.Shelf.Size = new System.Drawing.Size(98, 571);
            this.Shelf.TabIndex = 1;
            this.Shelf.Text = "Shelf";
            this.Shelf.UseVisualStyleBackColor = true;
            // 
            // shelf1
            // 
            this.shelf1.AllowDrop = true;
            this.shelf1.BackColor = System.Drawing.Color.Lavender;
            this.shelf1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.shelf1.LabelEdit = true;
            this.shelf1.Location = new System.Drawing.Point(3, 3);
            this.shelf1.MultiSelect = false;
            this.shelf1.Name = "shelf1";
            this.shelf1.Size = new System.Drawing.Size(92, 565);
            this.shelf1.SmallImageList = this.smallImageList;
            this.shelf1.TabIndex = 1;
            this.shelf1.UseCompatibleStateImageBehavior = false;
            this.shelf1.View = System.Windows.Forms.View.List;
            // 
            // largeImageList
            // 
            this.largeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("largeImageList.ImageStream")));
            this.largeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.largeImageList.Images.SetKeyName(0, "align_center.png");
            this.largeImageList.Images.SetKeyName(1, "align_left.png");
            this.largeImageList.Images.SetKeyName(2, "align_right.png");
            this.largeImageList.Images.SetKeyName(3, "arrow.png");
            this.largeImageList.Images.SetKeyName(4, "bold.png");
            this.largeImageList.Images.SetKeyName(5, "brace_left.png");
            this.largeImageList.Images.SetKeyName(6, "brace_right.png");
            this.largeImageList.Images.SetKeyName(7, "bring_forward.png");
            this.largeImageList.Images.SetKeyName(8, "bring_to_front.png");
            this.largeImageList.Images.SetKeyName(9, "checkbox.png");
            this.largeImageList.Images.SetKeyName(10, "copy.png");
            this.largeImageList.Images.SetKeyName(11, "crop.png");
            this.largeImageList.Images.SetKeyName(12, "cut.png");
            this.largeImageList.Images.SetKeyName(13, "delete.png");
            this.largeImageList.Images.SetKeyName(14, "ellipse.png");
            this.largeImageList.Images.SetKeyName(15, "fill.png");
            this.largeImageList.Images.SetKeyName(16, "fill_color.png");
            this.largeImageList.Images.SetKeyName(17, "fix.png");
            this.largeImageList.Images.SetKeyName(18, "font_color.png");
            this.largeImageList.Images.SetKeyName(19, "freehand_line.png");
            this.largeImageList.Images.SetKeyName(20, "grid.png");
            this.largeImageList.Images.SetKeyName(21, "image.png");
            this.largeImageList.Images.SetKeyName(22, "italic.png");
            this.largeImageList.Images.SetKeyName(23, "label.png");
            this.largeImageList.Images.SetKeyName(24, "line.png");
            this.largeImageList.Images.SetKeyName(25, "new_empty.png");
            this.largeImageList.Images.SetKeyName(26, "open.png");
            this.largeImageList.Images.SetKeyName(27, "paste.png");
            this.largeImageList.Images.SetKeyName(28, "polygon.png");
            this.largeImageList.Images.SetKeyName(29, "print.png");
            this.largeImageList.Images.SetKeyName(30, "rectangle.png");
            this.largeImageList.Images.SetKeyName(31, "redo.png");
            this.largeImageList.Images.SetKeyName(32, "rotate_cw.png");
            this.largeImageList.Images.SetKeyName(33, "save.png");
            this.largeImageList.Images.SetKeyName(34, "save_pdf.png");
            this.largeImageList.Images.SetKeyName(35, "send_backward.png");
            this.largeImageList.Images.SetKeyName(36, "send_to_back.png");
            this.largeImageList.Images.SetKeyName(37, "size_arrow.png");
            this.largeImageList.Images.SetKeyName(38, "snap.png");
            this.largeImageList.Images.SetKeyName(39, "strikethrough.png");
            this.largeImageList.Images.SetKeyName(40, "stroke.png");
            this.largeImageList.Images.SetKeyName(41, "stroke_color.png");
            this.largeImageList.Images.SetKeyName(42, "table.png");
            this.largeImageList.Images.SetKeyName(43, "text_border.png");
            this.largeImageList.Images.SetKeyName(44, "textbox.png");
            this.largeImageList.Images.SetKeyName(45, "underline.png");
            this.largeImageList.Images.SetKeyName(46, "undo.png");
            this.largeImageList.Images.SetKeyName(47, "zoom_in.png");
            this.largeImageList.Images.SetKeyName(48, "zoom_out.png");
            this.largeImageList.Images.SetKeyName(49, "group.png");
            this.largeImageList.Images.SetKeyName(50, "radiobutton.png");
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(906, 597);
            this.Controls.Add(this.splitContainer2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PDF Maker";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.mainTabControl.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.additionalTabControl.ResumeLayout(false);
            this.Shelf.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.ImageList smallImageList;
        private System.Windows.Forms.ImageList largeImageList;
        private ThumbnailPanel thumbnailPanel1;
        private System.Windows.Forms.SplitContainer splitContainer1;

        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.TabControl additionalTabControl;
        private System.Windows.Forms.TabPage Shelf;
        private Shelf shelf1;
        /// <summary>
        /// Holds the document tabs; their order must match m_documentView.
        /// </summary>
        private DraggingTabControl mainTabControl;
        private System.Windows.Forms.TabPage documentTabPage;        
    }
}
