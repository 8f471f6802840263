using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Presenter of the application. It knows the edition and the parts it includes, holds the
    /// settings, the image lists of the menus and toolbars, the recent files, the database and the
    /// element waiting to be placed, and passes the document requests on to the main window.
    /// </summary>
    public class MainAppPresenter : DockableAppPresenter
    {
        #region Constants

        private const int MaxRecentFiles = 7;
        private const string ImageResourcePrefix = "PDFDocumentComponents.Images.";

        #endregion

        #region Fields

        private IMainAppView m_appView;
        private ProjectType m_project;
        private AdditionalProjectType m_additionalProjectType;
        private UserInterface m_userInterface;

        private bool m_databaseIncluded;
        private bool m_shelfIncluded;
        private bool m_formsIncluded;
        private bool m_textPropertiesIncluded;
        private bool m_imagePropertiesIncluded;

        private ImageList m_smallImageList;
        private ImageList m_largeImageList;

        private List<string> m_lastOpenedFiles = new List<string>();

        private Database m_database;
        private WidespreadNamesTable m_namesTable;

        private UIElementBase m_newElement;

        #endregion

        #region Events

        public event EventHandler OnDocumentChanged;
        public event EventHandler OnDocumentsCountChanged;

        #endregion

        #region Constructors

        /// <summary>
        /// The parts of the edition are fixed here, so switching Project for the form filling mode
        /// does not change them.
        /// </summary>
        public MainAppPresenter(ProjectType project, AdditionalProjectType additionalProjectType, UserInterface userInterface)
        {
            m_project = project;
            m_additionalProjectType = additionalProjectType;
            m_userInterface = userInterface;

            bool filler = (project == ProjectType.PDFFiller || project == ProjectType.FillerPilot);
            bool formPilot = (project == ProjectType.FormPilotOffice || project == ProjectType.FormPilotPro ||
                project == ProjectType.FormPilotHome);

            m_databaseIncluded = (additionalProjectType == AdditionalProjectType.Database);
            m_shelfIncluded = !filler;
            m_formsIncluded = formPilot || project == ProjectType.FillerPilot;
            m_textPropertiesIncluded = formPilot;
            m_imagePropertiesIncluded = (project == ProjectType.PhotoPilot);

            m_smallImageList = createImageList(16);
            m_largeImageList = createImageList(32);
            addEmbeddedImages(m_smallImageList, m_largeImageList);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The main window; its document events are passed on as this presenter's events.
        /// </summary>
        public IMainAppView AppView
        {
            set
            {
                if (m_appView != null)
                {
                    m_appView.OnDocumentChanged -= new EventHandler(appView_OnDocumentChanged);
                    m_appView.OnDocumentsCountChanged -= new EventHandler(appView_OnDocumentsCountChanged);
                }
                m_appView = value;
                SetAppView(value);
                if (m_appView != null)
                {
                    m_appView.OnDocumentChanged += new EventHandler(appView_OnDocumentChanged);
                    m_appView.OnDocumentsCountChanged += new EventHandler(appView_OnDocumentsCountChanged);
                }
            }
        }

        public IPropertiesSettingsPresenter Properties { get; set; }

        public IAboutProgram AboutProgram { get; set; }

        /// <summary>
        /// The edition; the form filling mode switches it for a while.
        /// </summary>
        public ProjectType Project
        {
            get
            {
                return m_project;
            }
            set
            {
                m_project = value;
            }
        }

        public AdditionalProjectType AdditionalProjectType
        {
            get
            {
                return m_additionalProjectType;
            }
        }

        public UserInterface UserInterface
        {
            get
            {
                return m_userInterface;
            }
        }

        public bool DatabaseIncluded
        {
            get
            {
                return m_databaseIncluded;
            }
        }

        public bool ShelfIncluded
        {
            get
            {
                return m_shelfIncluded;
            }
        }

        public bool FormsIncluded
        {
            get
            {
                return m_formsIncluded;
            }
        }

        public bool TextPropertiesIncluded
        {
            get
            {
                return m_textPropertiesIncluded;
            }
        }

        public bool ImagePropertiesIncluded
        {
            get
            {
                return m_imagePropertiesIncluded;
            }
        }

        /// <summary>
        /// 16 x 16 images of the menus and the small toolbar icons, by file name (e.g. "open.png").
        /// </summary>
        public ImageList SmallImageList
        {
            get
            {
                return m_smallImageList;
            }
        }

        /// <summary>
        /// 32 x 32 images of the large toolbar icons, with the same keys.
        /// </summary>
        public ImageList LargeImageList
        {
            get
            {
                return m_largeImageList;
            }
        }

        public Icon Icon
        {
            get
            {
                return m_appView.Icon;
            }
        }

        public IntPtr MainFormHandle
        {
            get
            {
                return m_appView.Handle;
            }
        }

        public ToolbarCustomization ToolbarCustomization
        {
            get
            {
                return m_appView.ToolbarCustomization;
            }
        }

        /// <summary>
        /// Records of the database edition; null in the other editions.
        /// </summary>
        public Database Database
        {
            get
            {
                if (m_database == null && m_databaseIncluded)
                {
                    m_database = new Database();
                }
                return m_database;
            }
        }

        /// <summary>
        /// Field names and their ids in the settings language; null without the database.
        /// </summary>
        public WidespreadNamesTable NamesTable
        {
            get
            {
                if (m_namesTable == null && m_databaseIncluded)
                {
                    m_namesTable = new WidespreadNamesTable();
                    m_namesTable.Language = Properties.DatabaseUpdatingLanguage;
                }
                return m_namesTable;
            }
        }

        public bool IsDatabaseOpened
        {
            get
            {
                return m_appView.IsDatabaseOpened;
            }
        }

        public bool IsFillingFromDatabasePanelOpened
        {
            get
            {
                return m_appView.IsFillingFromDatabasePanelOpened;
            }
        }

        /// <summary>
        /// Body of the element waiting to be placed by a click, shared by all documents.
        /// </summary>
        public UIElementBase NewElement
        {
            get
            {
                return m_newElement;
            }
            set
            {
                m_newElement = value;
            }
        }

        public bool EraserState { get; set; }

        public DocumentPresenter SelectedDocumentPresenter
        {
            get
            {
                return m_appView.SelectedDocumentPresenter;
            }
        }

        public List<DocumentPresenter> DocumentPresentersList
        {
            get
            {
                return m_appView.DocumentPresentersList;
            }
        }

        public List<string> OpenedDocuments
        {
            get
            {
                return m_appView.OpenedDocuments;
            }
        }

        public DocumentViewType DocumentViewType
        {
            get
            {
                return m_appView.DocumentViewType;
            }
        }

        public bool IsDisposed
        {
            get
            {
                return m_appView.IsDisposed;
            }
        }

        #endregion

        #region Recent files

        /// <summary>
        /// Reads the recent files of the edition from the registry. A missing key leaves the list
        /// empty.
        /// </summary>
        public void LoadRecentFiles()
        {
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(Registration.SubKey + "\\recent");
                if (key == null)
                {
                    return;
                }
                string[] files = key.GetValue("files") as string[];
                if (files != null)
                {
                    m_lastOpenedFiles.AddRange(files);
                }
                key.Close();
            }
            catch (Exception e)
            {
                Log.WriteException(e);
            }
        }

        public void SaveRecentFiles()
        {
            try
            {
                RegistryKey key = Registry.CurrentUser.CreateSubKey(Registration.SubKey + "\\recent");
                key.SetValue("files", m_lastOpenedFiles.ToArray());
                key.Close();
            }
            catch (Exception e)
            {
                Log.WriteException(e);
            }
        }

        /// <summary>
        /// Keeps at most 7 files, newest first; a file already in the list moves to the front.
        /// </summary>
        public void AddLastOpenedFile(string fileName)
        {
            m_lastOpenedFiles.Remove(fileName);
            while (m_lastOpenedFiles.Count >= MaxRecentFiles)
            {
                m_lastOpenedFiles.RemoveAt(m_lastOpenedFiles.Count - 1);
            }
            m_lastOpenedFiles.Insert(0, fileName);

            if (m_appView != null)
            {
                m_appView.UpdateLastOpenedFile();
            }
        }

        public List<string> GetLastOpenedFiles()
        {
            return m_lastOpenedFiles;
        }

        public bool IsCurrentFile(string fileName)
        {
            return m_appView.IsCurrentFile(fileName);
        }

        #endregion

        #region Database

        /// <summary>
        /// After the names table was brought up to date, records that still carry a local id of a
        /// name that now has a common one get that id.
        /// </summary>
        public void UpdateDatabaseID()
        {
            if (Database == null || NamesTable == null)
            {
                return;
            }
            NamesTable.LoadAllData();
            Dictionary<string, string> globalIds = new Dictionary<string, string>();
            foreach (System.Data.DataRow row in NamesTable.DataTable.Rows)
            {
                // Read back from the file, the flag is text.
                if (string.Equals(row["Global"].ToString(), "true", StringComparison.OrdinalIgnoreCase) &&
                    Properties.DatabaseUpdatingLanguage == row["Language"].ToString())
                {
                    string name = row["Name"].ToString();
                    if (!globalIds.ContainsKey(name))
                    {
                        globalIds.Add(name, row["Id"].ToString());
                    }
                }
            }
            Database.ReplaceLocalIds(globalIds);
        }

        /// <summary>
        /// Field names of the names table, sorted.
        /// </summary>
        public List<string> GetAllNamesForComboBox()
        {
            List<string> names = NamesTable.GetAllNames();
            names.Sort();
            return names;
        }

        /// <summary>
        /// Field names of the names table and of the current document.
        /// </summary>
        public List<string> GetAllNamesForComboBoxAutoCompletion()
        {
            List<string> names = GetAllNamesForComboBox();
            List<string> documentNames = GetAllCurrentDocTextFieldsName();
            if (documentNames != null)
            {
                foreach (string name in documentNames)
                {
                    if (!names.Contains(name))
                    {
                        names.Add(name);
                    }
                }
            }
            return names;
        }

        /// <summary>
        /// Names of the text fields of the selected document; null without one.
        /// </summary>
        public List<string> GetAllCurrentDocTextFieldsName()
        {
            DocumentPresenter docPresenter = SelectedDocumentPresenter;
            if (docPresenter == null || docPresenter.Document == null)
            {
                return null;
            }
            return docPresenter.Document.GetAllTextFieldsName();
        }

        public void OpenDatabaseTab()
        {
            m_appView.OpenDatabaseTab();
        }

        public void CloseDatabaseTab()
        {
            m_appView.CloseDatabaseTab();
        }

        public void OpenFillingFromDatabasePanel()
        {
            m_appView.OpenFillingFromDatabasePanel();
        }

        public void CloseFillingFromDatabasePanel()
        {
            m_appView.CloseFillingFromDatabasePanel();
        }

        #endregion

        #region Documents

        public void SetSelectedDocument(int index)
        {
            m_appView.SetSelectedDocument(index);
        }

        public void SetActive(DocumentPresenter docPresenter)
        {
            m_appView.SetActive(docPresenter);
        }

        public void SetDocumentView(DocumentViewType type)
        {
            m_appView.SetDocumentView(type);
        }

        public GraphicsDocument CreateDocument()
        {
            return m_appView.CreateDocument();
        }

        public void CreateDocumentWithBackground(GraphicsImage image)
        {
            m_appView.CreateDocumentWithBackground(image);
        }

        public GraphicsDocument CreateDocumentFromFile(string fileName)
        {
            return m_appView.CreateDocumentFromFile(fileName);
        }

        public void CreateDocumentFromPDF(string fileName)
        {
            m_appView.CreateDocumentFromPDF(fileName);
        }

        public void CloseDocument()
        {
            m_appView.CloseDocument();
        }

        public bool OpenUserProject(string fileName)
        {
            return m_appView.OpenUserProject(fileName);
        }

        public void SaveUserProject(string fileName)
        {
            m_appView.SaveUserProject(fileName);
        }

        public void OpenForms()
        {
            m_appView.OpenForms();
        }

        public void PutElementOnShelf(UIElement element)
        {
            m_appView.PutElementOnShelf(element);
        }

        public void PutElementsOnShelf(List<UIElement> elements)
        {
            m_appView.PutElementsOnShelf(elements);
        }

        public void SelectImage(GraphicsImage image)
        {
            m_appView.SelectImage(image);
        }

        #endregion

        #region Main window

        public void UpdateToolbarImageList()
        {
            m_appView.UpdateToolbarImageList();
        }

        public void UpdateToolbarDisplayStyle()
        {
            m_appView.UpdateToolbarDisplayStyle();
        }

        public void ActivateView()
        {
            m_appView.Activate();
        }

        public void Close()
        {
            m_appView.Close();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// An empty image list for images of the given size.
        /// </summary>
        private static ImageList createImageList(int size)
        {
            ImageList imageList = new ImageList();
            imageList.ColorDepth = ColorDepth.Depth32Bit;
            imageList.ImageSize = new Size(size, size);
            imageList.TransparentColor = Color.Silver;
            return imageList;
        }

        /// <summary>
        /// Fills the image lists with the embedded menu and toolbar images, keyed by file name;
        /// each image is read once for all lists.
        /// </summary>
        private static void addEmbeddedImages(params ImageList[] imageLists)
        {
            Assembly assembly = typeof(MainAppPresenter).Assembly;
            foreach (string resourceName in assembly.GetManifestResourceNames())
            {
                if (!resourceName.StartsWith(ImageResourcePrefix))
                {
                    continue;
                }
                // The bitmap is copied, because an image read from a stream needs the stream for as
                // long as it lives.
                using (Stream stream = assembly.GetManifestResourceStream(resourceName))
                using (Image image = Image.FromStream(stream))
                {
                    foreach (ImageList imageList in imageLists)
                    {
                        imageList.Images.Add(resourceName.Substring(ImageResourcePrefix.Length), new Bitmap(image));
                    }
                }
            }
        }

        private void appView_OnDocumentChanged(object sender, EventArgs e)
        {
            if (OnDocumentChanged != null)
            {
                OnDocumentChanged(this, new EventArgs());
            }
        }

        private void appView_OnDocumentsCountChanged(object sender, EventArgs e)
        {
            if (OnDocumentsCountChanged != null)
            {
                OnDocumentsCountChanged(this, new EventArgs());
            }
        }

        #endregion
    }
}
