/*
 * Main window that hosts a docking panel of document tabs, each tab a DocumentForm paired with a
 * DocumentPresenter under one Guid key, plus optional tool windows chosen by the presenter's
 * feature flags. Create and open paths first prepare a tab through AddNewDocumentIfNeed, which
 * leaves its key selected in indexDocument, then bind a GraphicsDocument through InitDocument and
 * refresh the title and counts. Most document methods index both maps by that selected key, so
 * selection must be set first. Projects save every document plus the dock layout into one XML
 * stream, and reload by rebuilding the panel and pairing tabs with documents by position.
 */
namespace PDFDocumentComponents
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Serialization;
    using AForge.Imaging.Filters;
    using PDFDocumentComponents.Properties;
    using WeifenLuo.WinFormsUI.Docking;
    using DockPanel = WeifenLuo.WinFormsUI.Docking.DockPanel;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Главная форма приложения
    /// </summary>
    public class MainNewForm : Form, IDockableAppView, IMainAppView
    {
        #region Field

        /// <summary>
        /// Windows message number for WM_COPYDATA. WndProc also requires the message's dwData to
        /// carry this same value before it reads lpData as a file path, so a sender must put 0x4A
        /// in both places.
        /// </summary>
        private const int WM_COPYDATA = 0x4a;

        /// <summary>
        /// Обработчик события OnDocumentViewChanged
        /// </summary>
        private EventHandler documentViewChanged;

        /// <summary>
        /// Обработчик события OnDocumentChanged
        /// </summary>
        private EventHandler documentChanged;

        /// <summary>
        /// Обработчик события OnDatabaseTabPageViewStateChanged
        /// </summary>
        private EventHandler databaseTabPageViewStateChanged;

        /// <summary>
        /// Обработчик события OnDocumentsCountChanged
        /// </summary>
        private EventHandler documentsCountChanged;

        /// <summary>
        /// Обработчик события OnSelectedTabChanged
        /// </summary>
        private EventHandler selectedTabChanged;

        /// <summary>
        /// Central presenter, created first in the constructor. Its Properties, Project and feature
        /// flags (DatabaseIncluded, ShelfIncluded, FormsIncluded and the rest) decide which panels
        /// are built and which startup path OnFormLoad takes.
        /// </summary>
        private MainAppPresenter appPresenter;

        /// <summary>
        /// Database grid control, created only when the database feature is included. It has no
        /// parent until InitializeDatabaseTab moves it into the database window each time
        /// OpenDatabaseTab builds that tab.
        /// </summary>
        private DatabaseView databaseView1;

        /// <summary>
        /// Presenters of open tabs, keyed by the same Guid as
        /// windowsContainer.DocumentFormCollection. AddEmptyDocument and OpenGraphicsObject add to
        /// both maps and CloseDocument removes from both, so a key in one map is expected in the
        /// other.
        /// </summary>
        private Dictionary<Guid, DocumentPresenter> documentPresenters = new Dictionary<Guid, DocumentPresenter>();

        /// <summary>
        /// Backing value for IsDatabaseOpened; change it through the property so the state event
        /// fires.
        /// </summary>
        private bool isDatabaseOpened;

        /// <summary>
        /// Last view type applied by OnDocumentViewTypeChanged, shared by all tabs. Each
        /// DocumentForm also stores its own type, which is restored when its tab becomes active; a
        /// mismatch between the two is what makes a tab switch replace the view control.
        /// </summary>
        private DocumentViewType documentViewType = DocumentViewType.None;

        /// <summary>
        /// Owns menu and toolbar state. It is created near the end of the constructor because it
        /// takes both the presenter and this form, so nothing that runs earlier may call it.
        /// </summary>
        private MenuAndToolbarPresenter menuAndToolbarPresenter;

        /// <summary>
        /// Printer job settings read from an .ini file by OnOpenDocument. CreateDocumentFromPrinter
        /// and ExportTxtFile read this field and assume it has been filled.
        /// </summary>
        private DocumentProperties documentProperties;

        /// <summary>
        /// Properties grid, null unless text properties are included;
        /// UpdatePropertiesOfActiveDocument, Application_Idle and ProcessCmdKey all check for null.
        /// </summary>
        private TextPropertiesGrid textPropertiesGridComponent;

        /// <summary>
        /// Forms panel, null unless the forms feature is included; OpenForms is a no-op while it is
        /// null.
        /// </summary>
        private Forms formsComponent;

        /// <summary>
        /// Shelf panel, null unless the shelf feature is included; every shelf call is guarded by a
        /// null check.
        /// </summary>
        private Shelf shelfComponent;

        /// <summary>
        /// Pages thumbnail panel. It stays null when image properties are included, because photo
        /// windows replace the pages window, so every use checks for null.
        /// </summary>
        private ThumbnailPanel thumbnailComponents;

        /// <summary>
        /// Callback handed to dockPanel.LoadFromXml that maps each persisted window type name back
        /// to a live window; see GetContentFromPersistString.
        /// </summary>
        private DeserializeDockContent deserializeDockContent;

        /// <summary>
        /// Path given at start. The constructor only stores it; OnFormLoad opens it when no saved
        /// project was loaded.
        /// </summary>
        private string commandLine = string.Empty;

        /// <summary>
        /// Guid key of the selected tab, read through selectedDocumentIndexInDocPresenters.
        /// AddDocument, OnChangingActiveDocument, OnClosingChildForm and OpenGraphicsObject set it,
        /// and it is not moved when CloseDocument removes the selected tab.
        /// </summary>
        private Guid indexDocument;

        /// <summary>
        /// Holds the dockable windows and DocumentFormCollection. A new instance replaces it
        /// whenever InitializeDockableFormComponent runs, including during project load.
        /// </summary>
        private WindowsContainer windowsContainer;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Docking surface in the upper pane of splitContainer1. RecreateDockPanel swaps it for a
        /// new instance while a project loads, so references to the old panel go stale.
        /// </summary>
        private DockPanel dockPanel;

        /// <summary>
        /// Splits the window into the dock panel above and a fixed status strip below.
        /// </summary>
        private SplitContainer splitContainer1;

        /// <summary>
        /// Progress bar in the status strip. Its maximum is set per save or load, and each
        /// ShowNameProcess call advances it by one.
        /// </summary>
        private ProgressBar progressBarLoadProject;

        private Label nameStep;

        private Label nameProcessForm;

        #endregion

        #region .Ctr

        /// <summary>
        /// Order matters here: the presenter gets its settings and this view before any control
        /// exists, InitializeComponentForm creates dockPanel before InitializeDockableFormComponent
        /// fills it, and the menu presenter comes last because it needs both. The command line is
        /// only stored; OnFormLoad acts on it once the window loads.
        /// </summary>
        public MainNewForm(
            string commandLine,
            IAboutProgram aboutProgram,
            IPropertiesSettingsPresenter properties,
            ProjectType project,
            AdditionalProjectType additionalProjectType,
            UserInterface userInterface)
        {
            appPresenter = new MainAppPresenter(project, additionalProjectType, userInterface);
            appPresenter.Properties = properties;
            appPresenter.AboutProgram = aboutProgram;
            appPresenter.AppView = this;
            // Recent files are loaded before the menu presenter exists, so its first
            // UpdateToolbarAndMenu call can already list them.
            appPresenter.LoadRecentFiles();

            InitializeComponentForm();
            Text = aboutProgram.AssemblyProduct;
            // Builds windowsContainer and the optional tool windows on the dockPanel created just
            // above.
            InitializeDockableFormComponent();
            menuAndToolbarPresenter = new MenuAndToolbarPresenter(appPresenter, this);

            // при открытии программы отображать возможные действия,доступные для нажатия, на кнопках тулбара
            menuAndToolbarPresenter.UpdateToolbarAndMenu(true, true, true, true);

            // Points the properties grid at the document the presenter reports as selected; with
            // no tab yet that is null and the method stops after clearing the grid's presenter.
            UpdatePropertiesOfActiveDocument();

            this.commandLine = commandLine;
        }

        #endregion .Ctr

        #region Event

        /// <summary>
        /// Произошло изменения вида документа
        /// </summary>
        public event EventHandler OnDocumentViewChanged
        {
            // Synchronized makes add and remove lock on this form instance, so subscriptions from
            // several threads cannot lose handlers. Raising is a plain null check on the field
            // followed by the call.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { documentViewChanged += value; }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { documentViewChanged -= value; }
        }

        /// <summary>
        /// Произошли изменения в текущем документе
        /// </summary>
        public event EventHandler OnDocumentChanged
        {
            // Same locking as the other events. Raised when InitDocument binds a document and when
            // CloseDocument removes one.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { documentChanged += value; }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { documentChanged -= value; }
        }

        /// <summary>
        /// Произошли изменения в состоянии представления вкладки для данных таблицы
        /// </summary>
        public event EventHandler OnDatabaseTabPageViewStateChanged
        {
            // Raised by the IsDatabaseOpened setter, and only when the value actually changes.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { databaseTabPageViewStateChanged += value; }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { databaseTabPageViewStateChanged -= value; }
        }

        /// <summary>
        /// Произошли изменения в количестве документов
        /// </summary>
        public event EventHandler OnDocumentsCountChanged
        {
            // Raised after each document is created, opened or closed, and once per tab restored
            // by OpenGraphicsObject, so listeners may see several raises during one project load.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { documentsCountChanged += value; }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { documentsCountChanged -= value; }
        }

        /// <summary>
        /// Произошли изменения текущей вкладки
        /// </summary>
        public event EventHandler OnSelectedTabChanged
        {
            // Raised at the end of OnChangingActiveDocument, after the toolbar and panels have
            // followed the new tab.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { selectedTabChanged += value; }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { selectedTabChanged -= value; }
        }

        #endregion

        #region Property

        /// <summary>
        /// Exposes the presenter built in the constructor.
        /// </summary>
        public MainAppPresenter MainAppPresenter
        {
            get
            {
                return appPresenter;
            }
        }

        /// <summary>
        /// Вид документа
        /// </summary>
        public DocumentViewType DocumentViewType
        {
            get
            {
                return documentViewType;
            }
        }

        /// <summary>
        /// Список всех документов
        /// </summary>
        public List<DocumentPresenter> DocumentPresentersList
        {
            get
            {
                List<DocumentPresenter> result = new List<DocumentPresenter>();
                return result;
            }
        }

        /// <summary>
        /// Текущий выбранный документ
        /// </summary>
        public DocumentPresenter SelectedDocumentPresenter
        {
            get
            {
                // Returns null when no tab exists or when the selected key is no longer in the
                // map, which is the state right after CloseDocument removes the selected tab.
                if (documentPresenters.Count != 0 && documentPresenters.ContainsKey(selectedDocumentIndexInDocPresenters))
                {
                    return documentPresenters[selectedDocumentIndexInDocPresenters];
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Настройка внешнего вида тулбара
        /// </summary>
        public ToolbarCustomization ToolbarCustomization
        {
            get
            {
                // Delegates to the menu presenter, so it is usable only after the constructor has
                // finished.
                return menuAndToolbarPresenter.ToolbarCustomization;
            }

            set
            {
                menuAndToolbarPresenter.ToolbarCustomization = value;
            }
        }

        /// <summary>
        /// Открыта/закрыта вкладка описания бд
        /// </summary>
        public bool IsDatabaseOpened
        {
            get
            {
                return isDatabaseOpened;
            }

            set
            {
                // Ignoring repeated values keeps the state event from firing twice for the same
                // state.
                if (isDatabaseOpened == value)
                {
                    return;
                }

                isDatabaseOpened = value;

                if (databaseTabPageViewStateChanged != null)
                {
                    databaseTabPageViewStateChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Признак, открыта ли панель с данными таблицы
        /// </summary>
        public bool IsFillingFromDatabasePanelOpened
        {
            get
            {
                // False when the filling window was never created, which is the case whenever the
                // database feature is not included.
                return windowsContainer.FillingFromDatabaseForm != null &&
                       windowsContainer.FillingFromDatabaseForm.FillingFromDatabasePanel.Visible;
            }
        }

        /// <summary>
        /// Проверить, открыт ли документ с таким именем
        /// </summary>
        /// <param name="tempFileName"></param>
        /// <returns></returns>
        public bool ContainsThatTempFileName(string tempFileName)
        {
            // Linear scan over all tabs. Tabs whose document is still null, made but not yet
            // bound, are skipped. String.Equals is ordinal and case-sensitive, so Untitled_1 and
            // untitled_1 count as different names.
            foreach (KeyValuePair<Guid, DocumentPresenter> docPresenter in documentPresenters)
            {
                if (docPresenter.Value.Document != null && tempFileName.Equals(docPresenter.Value.Document.TempFileName))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Список всех открытых документов
        /// </summary>
        public List<string> OpenedDocuments
        {
            get
            {
                // Capacity is the tab count, but only documents with a FileName are listed; a new
                // document known only by a TempFileName such as Untitled_2 is left out.
                List<string> fileNames = new List<string>(documentPresenters.Count);

                foreach (var docPresenter in documentPresenters)
                {
                    var document = docPresenter.Value.Document;
                    if (document == null)
                    {
                        continue;
                    }

                    if (string.IsNullOrEmpty(document.FileName))
                    {
                        continue;
                    }

                    fileNames.Add(document.FileName);
                }

                return fileNames;
            }
        }

        public TabType SelectedTabType
        {
            get
            {
                // Reads the Tag of the selected tab's form; GetTypeDocument throws if the key is
                // missing or the Tag is empty.
                TabType type = GetTypeDocument(selectedDocumentIndexInDocPresenters);
                return type;
            }
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Открыть все формы
        /// </summary>
        public void OpenForms()
        {
            // The panel forwarders below each do nothing when their panel was not built because
            // its feature is off.
            if (formsComponent != null)
            {
                formsComponent.Open();
            }
        }

        /// <summary>
        /// Положить элемент формы на полку
        /// </summary>
        /// <param name="element"></param>
        public void PutElementOnShelf(UIElement element)
        {
            if (shelfComponent != null)
            {
                shelfComponent.PutElementOnShelf(element);
            }
        }

        /// <summary>
        /// Положить список элементов формы на полку
        /// </summary>
        /// <param name="elements"></param>
        public void PutElementsOnShelf(List<UIElement> elements)
        {
            if (shelfComponent != null)
            {
                shelfComponent.PutElementsOnShelf(elements);
            }
        }

        /// <summary>
        /// Установить выбранный документ
        /// </summary>
        /// <param name="index"></param>
        public void SetSelectedDocument(int index)
        {            
        }

        /// <summary>
        /// Returns early when the filling window is absent or its panel is already visible.
        /// Otherwise the panel is shown inside suspended layout, then an explicit layout pass and
        /// Refresh repaint the window at once.
        /// </summary>
        public void OpenFillingFromDatabasePanel()
        {
            if (windowsContainer.FillingFromDatabaseForm == null || IsFillingFromDatabasePanelOpened)
            {
                return;
            }

            windowsContainer.FillingFromDatabaseForm.SuspendLayout();
            windowsContainer.FillingFromDatabaseForm.FillingFromDatabasePanel.Visible = true;
            windowsContainer.FillingFromDatabaseForm.ResumeLayout(false);
            windowsContainer.FillingFromDatabaseForm.PerformLayout();
            windowsContainer.FillingFromDatabaseForm.Refresh();
        }

        /// <summary>
        /// Mirror of OpenFillingFromDatabasePanel; the IsFillingFromDatabasePanelOpened check also
        /// covers a filling window that was never created.
        /// </summary>
        public void CloseFillingFromDatabasePanel()
        {
            if (!IsFillingFromDatabasePanelOpened)
            {
                return;
            }

            windowsContainer.FillingFromDatabaseForm.SuspendLayout();
            windowsContainer.FillingFromDatabaseForm.FillingFromDatabasePanel.Visible = false;
            windowsContainer.FillingFromDatabaseForm.ResumeLayout(false);
            windowsContainer.FillingFromDatabaseForm.PerformLayout();
            windowsContainer.FillingFromDatabaseForm.Refresh();
        }

        /// <summary>
        /// Открыть вкладку для данных таблицы
        /// </summary>
        public void OpenDatabaseTab()
        {
            // при открытии закрывать панель
            if (appPresenter.Properties.ShowFillingFromDatabasePanel)
            {
                // With this setting on, the filling panel and the database tab are kept mutually
                // exclusive: opening the tab hides the panel and CloseDatabaseTab shows it again.
                CloseFillingFromDatabasePanel();
            }

            // The panel is closed even when the tab is already open, because this check comes
            // after it.
            if (IsDatabaseOpened)
            {
                return;
            }

            // The grid is placed into a freshly initialised database window before the flag flips,
            // so handlers of the state event already find the window filled.
            InitializeDatabaseTab();
            IsDatabaseOpened = true;
        }

        /// <summary>
        /// Закрыть вкладку для данных таблицы
        /// </summary>
        public void CloseDatabaseTab()
        {
            if (!IsDatabaseOpened)
            {
                return;
            }

            // The window is closed rather than hidden, so the next OpenDatabaseTab builds a new
            // one through InitializeDatabaseTab.
            windowsContainer.DatabaseViewForm.Close();
            IsDatabaseOpened = false;

            // "восстановить" состояние - открыть панель
            if (appPresenter.Properties.ShowFillingFromDatabasePanel)
            {
                OpenFillingFromDatabasePanel();
            }
        }

        /// <summary>
        /// Обновить счетчик - "последние открытые файлы" в меню
        /// </summary>
        public void UpdateLastOpenedFile()
        {
            // Only the first of the four update flags is set here, matching this method's purpose
            // of refreshing the recent-files menu; the properties grid is refreshed as well.
            menuAndToolbarPresenter.UpdateToolbarAndMenu(true, false, false, false);
            UpdatePropertiesOfActiveDocument();
        }

        /// <summary>
        /// Проверить, открыт ли в данный момент файл
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public bool IsCurrentFile(string file)
        {
            // Only the selected tab is compared, not every open tab. A selected tab that has no
            // document yet counts as not matching.
            if (documentPresenters.Count == 0)
            {
                return false;
            }

            // безимянный объект - новый
            if (documentPresenters[selectedDocumentIndexInDocPresenters].Document == null)
            {
                return false;
            }

            string openedFile = documentPresenters[selectedDocumentIndexInDocPresenters].Document.FileName;

            if (openedFile != null && openedFile.Equals(file))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only the selected document is checked. If it is the new empty one it is reused,
        /// otherwise a new empty tab is created.
        /// </summary>
        public void AddNewDocumentIfNeed()
        {
            // Read through the property, so a selected key left stale by CloseDocument also yields
            // null here and leads to a fresh tab.
            DocumentPresenter documentPresenter = SelectedDocumentPresenter;

            // The presenter is null when no document is selected, and its Document is null before
            // InitDocument runs. In both cases a tab is added.
            if (documentPresenter == null || documentPresenter.Document == null ||
                !CloseCommand.IsNewEmptyCurrentDocument(documentPresenter))
            {
                // создать новый документ
                AddEmptyDocument();
            }
        }

        /// <summary>
        /// Gives the selected tab a blank document, reusing it if it is the new empty one.
        /// PhotoPilot instead starts the image selection command and returns null, so callers must
        /// allow for null. Otherwise the document gets the screen's horizontal DPI, a zero size and
        /// the next free Untitled_n name, is bound by InitDocument, and the title and count event
        /// follow.
        /// </summary>
        public GraphicsDocument CreateDocument()
        {
            AddNewDocumentIfNeed();

            if (appPresenter.Project == ProjectType.PhotoPilot)
            {
                SelectImageCommand.Instance().AddImage();
                return null;
            }

            // DpiX of a graphics object for this form, truncated to an int; at the common 96 DPI
            // setting the document is created at 96.
            int dpi = (int)CreateGraphics().DpiX;
            GraphicsDocument newDocument = new GraphicsDocument(dpi, 0, 0, false);

            // Set before InitDocument so the SetFormTitle call after it finds a name to show; with
            // Untitled_1 already open this gives Untitled_2.
            newDocument.TempFileName = GetTempDocName();

            InitDocument(newDocument);

            // запись текста в заголовок
            SetFormTitle();

            if (documentsCountChanged != null)
            {
                documentsCountChanged(this, new EventArgs());
            }

            return newDocument;
        }

        /// <summary>
        /// Создать новый документ из файла (анализируя его тип по расширению)
        /// </summary>
        /// <param name="fileName"></param>
        public GraphicsDocument CreateDocumentFromFile(string fileName)
        {
            // A tab is prepared first so that both the direct open and the OpenDocument fallback
            // bind into it; when both readers fail, the fallback's CloseDocument removes that tab
            // again.
            AddNewDocumentIfNeed();

            // A null result is not reported here: the path is retried through OpenDocument, which
            // reads it with PDTConverter and shows the error message itself.
            GraphicsDocument newDocument = GraphicsDocument.OpenFromFile(fileName);

            if (newDocument != null)
            {
                // данную версию не поддерживается документ с мульти-страницами
                if (appPresenter.Project == ProjectType.FormPilotHome && newDocument.PageCount > 1)
                {
                    // In this edition the prepared tab is closed and null returned, and the path
                    // never reaches the recent-files list.
                    MessageBox.Show(PDFDocumentComponents.Properties.Resource.DOESNT_SUPPORT_MULTIPAGE_DOC);
                    CloseDocument();

                    return null;
                }

                // добавить путь к последним открываемым файлам
                appPresenter.AddLastOpenedFile(fileName);

                // Binding happens after the path is recorded as recently opened, so the recent
                // list holds the file even if a later step fails.
                InitDocument(newDocument);

                SetFormTitle();

                if (documentsCountChanged != null)
                {
                    documentsCountChanged(this, new EventArgs());
                }

                return newDocument;
            }

            return OpenDocument(fileName);
        }

        /// <summary>
        /// Opens a PDF through PDFConverter, asking for a password for as long as the converter
        /// reports a wrong one. On success the converted document, with the PDF path as FileName,
        /// is bound to the prepared tab; on failure that tab is closed, and the converter log is
        /// shown unless the failure was a wrong password the user gave up on.
        /// </summary>
        public void CreateDocumentFromPDF(string fileName)
        {
            AddNewDocumentIfNeed();

            int dpi = (int)CreateGraphics().DpiX;
            PDFConverter reader = new PDFConverter();
            string passwordToCryptedFile = "";
            bool isOpenFile;

            // Trace: the first pass tries an empty password. An unprotected file opens and leaves
            // the loop, and any failure that is not a password problem also leaves. A wrong
            // password shows PasswordForm: cancelling leaves with isOpenFile false, while OK
            // retries with the typed password, so the user may try any number of times.
            while (true)
            {
                isOpenFile = reader.Open(fileName, passwordToCryptedFile);

                // Equivalent to isOpenFile || !WasWrongPassword, since the second half can only be
                // reached when isOpenFile is false.
                if (isOpenFile || (!reader.WasWrongPassword && !isOpenFile))
                {
                    break;
                }

                if (reader.WasWrongPassword)
                {
                    PasswordForm passwordForm = new PasswordForm();
                    if (DialogResult.OK != passwordForm.ShowDialog())
                    {
                        break;
                    }

                    passwordToCryptedFile = passwordForm.Password;
                }
            }

            if (isOpenFile)
            {
                // The converter builds the document at the screen DPI measured before the loop.
                GraphicsDocument newDocument = reader.CreateDocument(dpi);

                // FileName is set before InitDocument attaches the file-name handler, so the title
                // is set explicitly by SetFormTitle below.
                newDocument.FileName = fileName;

                // добавить путь к последним открываемым файлам
                appPresenter.AddLastOpenedFile(fileName);

                // создать nDocument для DocumentPresenter
                InitDocument(newDocument);

                SetFormTitle();

                if (documentsCountChanged != null)
                {
                    documentsCountChanged(this, new EventArgs());
                }
            }
            else
            {
                // After a cancelled password prompt WasWrongPassword is still true, so no log box
                // appears in that case and the tab is closed silently.
                if (!reader.WasWrongPassword)
                {
                    MessageBox.Show(reader.Log);
                }

                CloseDocument();
            }
        }

        /// <summary>
        /// Same steps as the non-PhotoPilot path of CreateDocument, then the image becomes the
        /// background of the current page of the new document; AddBackground does nothing if no
        /// page is selected.
        /// </summary>
        public void CreateDocumentWithBackground(GraphicsImage image)
        {
            AddNewDocumentIfNeed();

            int dpi = (int)CreateGraphics().DpiX;
            GraphicsDocument newDocument = new GraphicsDocument(dpi, 0, 0, false);

            newDocument.TempFileName = GetTempDocName();

            InitDocument(newDocument);

            // запись текста в заголовок
            SetFormTitle();

            if (documentsCountChanged != null)
            {
                documentsCountChanged(this, new EventArgs());
            }

            // Runs after the title and count event, so listeners see the empty document before its
            // background is added.
            AddBackground(image);
        }

        /// <summary>
        /// Public entry for switching the selected tab between the flow and tab views.
        /// </summary>
        public void SetDocumentView(DocumentViewType type)
        {
            OnDocumentViewTypeChanged(type);
        }

        public void UpdateToolbarImageList()
        {
            menuAndToolbarPresenter.UpdateToolbarImageList();
        }

        public void UpdateToolbarDisplayStyle()
        {
            menuAndToolbarPresenter.UpdateToolbarDisplayStyle();
        }

        public void SetActive(DocumentPresenter docPresenter)
        {
            // Passes the document's current Active flag, so calling this for the already active,
            // already selected document changes nothing.
            OnChangingActiveDocument(docPresenter.Document.Active, docPresenter.Document.GUID);
        }

        /// <summary>
        /// Closes the selected tab: detaches this form's handlers from the presenter and document,
        /// unbinds the pages panel, hides the window, removes the key from both maps, then
        /// refreshes toolbar, properties and title and raises both events. The selected key is not
        /// moved to another tab, so until one is activated SelectedDocumentPresenter returns null
        /// and direct indexing by that key throws.
        /// </summary>
        public void CloseDocument()
        {
            // Throws KeyNotFoundException when the selected key is already gone, so two calls in a
            // row without selecting another tab fail.
            DocumentPresenter docPresenter = documentPresenters[selectedDocumentIndexInDocPresenters];

            // отписаться
            docPresenter.SelectedPageIndexChanged -= OnChangingSelectedPageIndex;
            docPresenter.ActiveElementChanged -= OnChangingActiveElements;
            docPresenter.PageViewsChanged -= SelectedDocumentPageViewChanged;

            if (docPresenter.Document != null)
            {
                // A tab that was never bound has a null document, so the file-name handler is
                // detached only when a document exists.
                docPresenter.Document.FileNameChanged -= OnFileNameChanged;
            }

            // обновить панель страниц
            if (thumbnailComponents != null)
            {
                thumbnailComponents.DocumentPresenter = null;
            }

            // спрятать окно - не закрывать вообще, т.к. не факт, что в будущем документ не будет нужен
            // а закрытие нужно для "СОХРАНИТЬ ПРОЕКТ В ФАЙЛ"
            windowsContainer.DocumentFormCollection[selectedDocumentIndexInDocPresenters].Hide();

            // удалить
            documentPresenters.Remove(selectedDocumentIndexInDocPresenters);
            // Both maps drop the key together, keeping them in step for the loops in
            // SaveUserProject and OpenGraphicsObject.
            windowsContainer.DocumentFormCollection.Remove(selectedDocumentIndexInDocPresenters);

            if (documentChanged != null)
            {
                documentChanged(this, new EventArgs());
            }

            // All four toolbar and menu groups are refreshed, since the selected document is now
            // gone.
            menuAndToolbarPresenter.UpdateToolbarAndMenu(true, true, true, true);
            UpdatePropertiesOfActiveDocument();

            // With the key removed, SetFormTitle finds no document and the caption falls back to
            // the product name alone.
            SetFormTitle();

            if (documentsCountChanged != null)
            {
                documentsCountChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Вызвать сочетания клавиш
        /// </summary>
        /// <param name="keyData"></param>
        public void RaiseCmdKey(Keys keyData)
        {
            // Unlike ProcessCmdKey, the key goes only to the menu presenter, without the Insert
            // and Delete remapping, and its result is discarded.
            menuAndToolbarPresenter.ProcessCmdKey(keyData);
        }

        #endregion

        #region Internal Method

        /// <summary>
        /// Builds a document from printer job settings in documentProperties, which OnOpenDocument
        /// must have read from an .ini file first. Each listed image file that exists becomes one
        /// page of the configured paper kind and orientation, with that image as its background
        /// element at the top-left corner, marked IsFreezed and Changeless.
        /// </summary>
        internal void CreateDocumentFromPrinter()
        {
            AddNewDocumentIfNeed();

            // Both paper dimensions are divided by 2.54 and truncated to whole numbers, so a width
            // of 21.0 becomes 8 and a length of 29.7 becomes 11; the fractions are dropped.
            int paperWidthInInches = (int)(documentProperties.PaperWidth / 2.54);
            int paperLengthInInches = (int)(documentProperties.PaperLength / 2.54);

            // изобразим размер бумаги в подходящем формате
            PaperSize paperSizeInInches = new PaperSize();
            paperSizeInInches.Width = paperWidthInInches;
            paperSizeInInches.Height = paperLengthInInches;

            int dpi = (int)CreateGraphics().DpiX;
            // The document's own size comes from those whole-number values and the screen DPI,
            // while the pages created below are sized from paperKind instead.
            Size size = DocumentBase.GetSizeFromPaperSize(paperSizeInInches, dpi);
            GraphicsDocument newDocument = new GraphicsDocument(dpi, size.Width, size.Height, false);

            newDocument.TempFileName = GetTempDocName();

            // ориентация бумаги
            bool isLandscape = documentProperties.Orientation == PageOrientation.Landscape;
            // The paper kind is looked up by its name in the settings; orientation is reduced to
            // landscape or not.
            PaperKind paperKind = newDocument.GetPaperKindFromPaperName(documentProperties.PaperSizeName);

            newDocument.Clear();
            for (int i = 0; i < documentProperties.Files.Count; i++)
            {
                // если объект существует
                if (File.Exists(documentProperties.Files[i]))
                {
                    //создаем страницу определенного размера
                    PageBase page = newDocument.CreatePage(dpi, paperKind, isLandscape);
                    Size pageSize = page.GetPageSize();
                    GraphicsImage imageBackground = new GraphicsImage(documentProperties.Files[i]);
                    // Stretching the image to the page size makes it cover the whole page whatever
                    // its own pixel size.
                    imageBackground.Size = pageSize;
                    imageBackground.IsFreezed = true;
                    imageBackground.Changeless = true;
                    PointF position = new PointF(0, 0);
                    UIElement element = new UIElement(imageBackground, position);
                    page.Background = element;
                    newDocument.InsertPage(i, page);
                }

                // добавить только 1 файл
                if (appPresenter.Project == ProjectType.FormPilotHome && documentProperties.Files.Count > 1)
                {
                    break;
                }
            }

            // The finished document is bound only after every page is in place, so the first
            // refresh shows all pages.
            InitDocument(newDocument);

            // запись текста в заголовок
            SetFormTitle();

            if (documentsCountChanged != null)
            {
                documentsCountChanged(this, new EventArgs());
            }
        }

        internal void AddBackground(GraphicsImage image)
        {
            // Does nothing when no tab exists or the selected document has no selected page,
            // marked by index -1.
            if (documentPresenters.Count == 0 || -1 == documentPresenters[selectedDocumentIndexInDocPresenters].SelectedPageIndex)
            {
                return;
            }

            documentPresenters[selectedDocumentIndexInDocPresenters].GetCurrentPagePresenter().AddBackground(image);
        }

        /// <summary>
        /// Binds a document to the selected tab's presenter and wires this form to it. Grid and
        /// highlight options are copied from the application properties, the document is assigned
        /// and documentChanged raised, the document receives the tab's Guid, and this form
        /// subscribes to the file-name, page, element and page-view events. The selected key must
        /// be in documentPresenters; a null document only skips the settings and the document
        /// subscriptions.
        /// </summary>
        internal void InitDocument(GraphicsDocument document)
        {
            if (document != null)
            {
                document.HighlightFields = appPresenter.Properties.HighlightFields;
                document.DrawGrid = appPresenter.Properties.DrawGrid;
                document.SnapGrid = appPresenter.Properties.SnapGrid;
                document.GridStepHorizontal = appPresenter.Properties.GridStepHorizontal;
                document.GridStepVertical = appPresenter.Properties.GridStepVertical;
                document.GridWidth = appPresenter.Properties.GridWidth;
            }

            // KeyNotFoundException here means no tab was prepared or selected for the document.
            documentPresenters[selectedDocumentIndexInDocPresenters].Document = document;

            if (documentChanged != null)
            {
                documentChanged(this, new EventArgs());
            }

            if (documentPresenters[selectedDocumentIndexInDocPresenters].Document != null)
            {
                documentPresenters[selectedDocumentIndexInDocPresenters].Document.FileNameChanged += OnFileNameChanged;
                // Stamping the tab's key on the document lets SetActive and
                // OnChangingActiveDocument map a document back to its tab.
                documentPresenters[selectedDocumentIndexInDocPresenters].Document.GUID = selectedDocumentIndexInDocPresenters;
            }

            // These presenter events drive the narrower toolbar refreshes and the thumbnail
            // rebinding; CloseDocument detaches the same three handlers.
            documentPresenters[selectedDocumentIndexInDocPresenters].SelectedPageIndexChanged += OnChangingSelectedPageIndex;
            documentPresenters[selectedDocumentIndexInDocPresenters].ActiveElementChanged += OnChangingActiveElements;
            documentPresenters[selectedDocumentIndexInDocPresenters].PageViewsChanged += SelectedDocumentPageViewChanged;

            // A full refresh follows, since a new document can change every menu and toolbar
            // group.
            menuAndToolbarPresenter.UpdateToolbarAndMenu(true, true, true, true);
            UpdatePropertiesOfActiveDocument();

            if (thumbnailComponents != null)
            {
                // Points the pages panel at the newly bound presenter; the panel is absent when
                // photo windows replace it.
                thumbnailComponents.DocumentPresenter = documentPresenters[selectedDocumentIndexInDocPresenters];
            }
        }

        internal void SelectBackground(GraphicsImage image)
        {
            // Same guard as AddBackground: no tab, or no selected page (-1), means no change.
            if (documentPresenters.Count == 0 || -1 == documentPresenters[selectedDocumentIndexInDocPresenters].SelectedPageIndex)
            {
                return;
            }

            documentPresenters[selectedDocumentIndexInDocPresenters].GetCurrentPagePresenter().SelectBackground(image);
        }

        #endregion

        #region Sync

        #region Forms

        /// <summary>
        /// Признак, скрыто ли окно "FormsForm"
        /// </summary>
        public bool FormsIsHidden
        {
            get
            {
                // Each visibility property below reads IsHidden of a window held by
                // windowsContainer; that window must have been created, which depends on the
                // feature flags read in InitializeDockableFormComponent.
                return windowsContainer.FormsForm.IsHidden;
            }
        }

        /// <summary>
        /// Признак, скрыто ли окно "ShelfForm"
        /// </summary>
        public bool ShelfIsHidden
        {
            get
            {
                return windowsContainer.ShelfForm.IsHidden;
            }
        }

        /// <summary>
        /// Признак, скрыто ли окно "PagesForm"
        /// </summary>
        public bool PagesIsHidden
        {
            get
            {
                return windowsContainer.PagesForm.IsHidden;
            }
        }

        /// <summary>
        /// Признак, скрыто ли окно "PropertiesForm"
        /// </summary>
        public bool PropertiesIsHidden
        {
            get
            {
                return windowsContainer.PropertiesForm.IsHidden;
            }
        }

        /// <summary>
        /// Признак, скрыто ли окно "FillingFromDatabaseForm"
        /// </summary>
        public bool FillingFromDatabaseIsHidden
        {
            get
            {
                return windowsContainer.FillingFromDatabaseForm.IsHidden;
            }
        }

        /// <summary>
        /// Признак, скрыто ли окно "DatabaseViewForm"
        /// </summary>
        public bool DatabaseViewIsHidden
        {
            get
            {
                return windowsContainer.DatabaseViewForm.IsHidden;
            }
        }

        /// <summary>
        /// Показать окно "FormsForm"
        /// </summary>
        public void FormsShow()
        {
            // если окно скрыто - показываем
            windowsContainer.FormsForm.Show();
        }

        /// <summary>
        /// Показать окно "ShelfForm"
        /// </summary>
        public void ShelfShow()
        {
            // если окно скрыто - показываем
            windowsContainer.ShelfForm.Show();
        }

        /// <summary>
        /// Показать окно "PagesForm"
        /// </summary>
        public void PagesShow()
        {
            // если окно скрыто - показываем
            windowsContainer.PagesForm.Show();
        }

        /// <summary>
        /// Показать окно "PropertiesForm"
        /// </summary>
        public void PropertiesShow()
        {
            // если окно скрыто - показываем
            windowsContainer.PropertiesForm.Show();
        }

        /// <summary>
        /// Показать окно "FillingFromDatabaseForm"
        /// </summary>
        public void FillingFromDatabaseShow()
        {
            // если окно скрыто - показываем
            windowsContainer.FillingFromDatabaseForm.Show();
        }

        /// <summary>
        /// Показать окно "DatabaseViewForm"
        /// </summary>
        public void DatabaseViewShow()
        {
            // если окно скрыто - показываем
            windowsContainer.DatabaseViewForm.Show();
        }

        /// <summary>
        /// Открыть окно c результатами применения фильтра
        /// </summary>
        /// <param name="type"></param>
        public void FiltersShow(FiltersType type)
        {
            // если окна нет - показываем
            windowsContainer.ShowFiltersForm(type);
        }

        /// <summary>
        /// Закрыть окно c результатами применения фильтра
        /// </summary>
        public void FiltersHide()
        {
            // если окно показано - закрываем
            windowsContainer.HideFiltersForm();
        }

        /// <summary>
        /// Скрыть окно "FormsForm"
        /// </summary>
        public void FormsHide()
        {
            // Hiding rather than closing keeps the window object, which the matching Show method
            // brings back with its contents.
            windowsContainer.FormsForm.Hide();
        }

        /// <summary>
        /// Скрыть окно "ShelfForm"
        /// </summary>
        public void ShelfHide()
        {
            windowsContainer.ShelfForm.Hide();
        }

        /// <summary>
        /// Скрыть окно "PagesForm"
        /// </summary>
        public void PagesHide()
        {
            windowsContainer.PagesForm.Hide();
        }

        /// <summary>
        /// Скрыть окно "PropertiesForm"
        /// </summary>
        public void PropertiesHide()
        {
            windowsContainer.PropertiesForm.Hide();
        }

        /// <summary>
        /// Скрыть окно "FillingFromDatabaseForm"
        /// </summary>
        public void FillingFromDatabaseHide()
        {
            windowsContainer.FillingFromDatabaseForm.Hide();
        }

        /// <summary>
        /// Скрыть окно "DatabaseViewForm"
        /// </summary>
        public void DatabaseViewHide()
        {
            windowsContainer.DatabaseViewForm.Hide();
        }

        #endregion

        #endregion

        #region GenericForm

        /// <summary>
        /// Chooses what the window shows at start, in this order: an overdue database update check,
        /// a saved project from the settings, PhotoPilot's own layout, a command-line file, the
        /// filler editions that start with no document, an empty document when no example is
        /// wanted, and finally the example file with an empty document as fallback. The last four
        /// paths each clear the shelf folder and open the database tab themselves before returning.
        /// </summary>
        private void OnFormLoad(object sender, EventArgs e)
        {
            // The idle handler polls menu and toolbar states; the FormClosed handler removes it
            // again.
            Application.Idle += Application_Idle;

            if (appPresenter.AdditionalProjectType == AdditionalProjectType.Database)
            {   
                DateTime todayDate = System.DateTime.UtcNow;
                // DateTime.Parse uses the current culture, so the stored setting must be in a form
                // that culture can read, or the load throws here.
                DateTime databaseUpdatingDate = DateTime.Parse(appPresenter.Properties.DatabaseUpdatingDateTime);

                // Days between now in UTC and midnight of the stored date, ignoring its time of
                // day. A stored date 31 days back gives 31, over 30, and shows the update dialog;
                // 30 days back does not.
                if ((todayDate.Subtract(databaseUpdatingDate.Date)).Days > 30)
                {
                    DatabaseUpdateForm updateForm = new DatabaseUpdateForm(appPresenter);
                    updateForm.ShowDialog();
                    // The database identifier is refreshed after the dialog closes, whatever its
                    // result.
                    appPresenter.UpdateDatabaseID();
                }
            }
            // пытаемся открыть проект, указанный в настойках
            if (LoadUserProject())
            {
                // необходимо если т.н. last opened file был открыт последний раз в режиме ТАБ
                // а сейчас приложение открывается в режиме DoubleView
                if (appPresenter.DatabaseIncluded)
                {
                    OpenDatabaseTab();
                }

                // A loaded project skips every other startup path, including the command-line
                // file.
                ShowMessageInSatusStrip(false, false, PDFDocumentComponents.Properties.Resource.PROCESSREADY);
                return;
            }
            else
            {
                // PhotoPilot without a saved project only loads its window layout and never
                // reaches the document-creating paths below.
                if (appPresenter.Project == ProjectType.PhotoPilot)
                {
                    windowsContainer.Load();
                    return;
                }
            }

            // When the settings hide the filling panel it is closed through the presenter, then
            // the recent-files menu group and the properties grid are refreshed.
            if (!appPresenter.Properties.ShowFillingFromDatabasePanel)
            {
                // закрыть панель
                appPresenter.CloseFillingFromDatabasePanel();

                menuAndToolbarPresenter.UpdateToolbarAndMenu(true, false, false, false);
                UpdatePropertiesOfActiveDocument();
            }

            // A command-line file takes priority over the edition defaults; OnOpenDocument acts
            // only on ini, xml, cfp, fdc and pdt extensions.
            if (commandLine != "")
            {
                OnOpenDocument(commandLine);

                if (shelfComponent != null)
                {
                    shelfComponent.ClearShelfFolder();
                }

                if (appPresenter.DatabaseIncluded)
                {
                    OpenDatabaseTab();
                }

                return;
            }

            // в случае если был передан параметр, отвечающий за работу с базой
            if (appPresenter.Project == ProjectType.PDFFiller || appPresenter.Project == ProjectType.FillerPilot)
            {
                // These two editions start without any document; only the shelf folder and the
                // database tab are prepared.
                if (shelfComponent != null)
                {
                    shelfComponent.ClearShelfFolder();
                }

                if (appPresenter.DatabaseIncluded)
                {
                    OpenDatabaseTab();
                }

                // предложить ознакомиться с инструкцией по работе с программой FillerPilot
                if (appPresenter.Project == ProjectType.FillerPilot)
                {
                    IPropertiesSettingsPresenter properties = appPresenter.Properties;
                    // The dialog is offered only while IsInformationOnStart is set.
                    if (properties.IsInformationOnStart)
                    {
                        InformationDialog informationDialog = new InformationDialog();
                        informationDialog.InformationText = PDFDocumentComponents.Properties.Resource.INFORMATIONTEXTONSTART;

                        if (informationDialog.ShowDialog() == DialogResult.OK)
                        {
                            // Updated only when the dialog returns OK; the stored value is the
                            // inverse of the check box, so a checked box stops the dialog on later
                            // starts.
                            properties.IsInformationOnStart = !informationDialog.Checked;
                        }
                    }
                }

                return;
            }

            // The example document is looked for only when the IsExplanatoryDocument setting is
            // on.
            if (!appPresenter.Properties.IsExplanatoryDocument)
            {
                CreateDocument(); // показать новый пустой документ при старте приложения

                if (shelfComponent != null)
                {
                    shelfComponent.ClearShelfFolder();
                }

                if (appPresenter.DatabaseIncluded)
                {
                    OpenDatabaseTab();
                }

                return;
            }

            try
            {
                // The example path is built under the user's Personal (My Documents) folder and
                // the product folder name; PDFFiller looks for a step-by-step .pdt, other editions
                // for a .cfp form.
                string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                appDataPath = appDataPath + "\\" + FolderPath.GetApplicationProductName();
                if (appPresenter.Project == ProjectType.PDFFiller)
                {
                    appDataPath += "\\Examples\\example_stepbystep.pdt";
                }
                else
                {
                    appDataPath += "\\Forms\\form1.cfp";
                }

                if (File.Exists(appDataPath))
                {
                    CreateDocumentFromFile(appDataPath);
                }
                else
                {
                    CreateDocument(); // показать новый пустой документ при старте приложения
                }
            }
            catch 
            { 
                // Any exception while building the path or opening the example falls back to an
                // empty document.
                CreateDocument(); // показать новый пустой документ при старте приложения                    
            }

            if (shelfComponent != null)
            {
                shelfComponent.ClearShelfFolder();
            }

            if (appPresenter.DatabaseIncluded)
            {
                OpenDatabaseTab();
            }

            // Among the non-PhotoPilot paths, only this one calls windowsContainer.Load. The
            // second OpenDatabaseTab after it only re-closes the filling panel when
            // IsDatabaseOpened is still true and that setting is on.
            windowsContainer.Load();

            if (appPresenter.DatabaseIncluded)
            {
                OpenDatabaseTab();
            }

            ShowMessageInSatusStrip(false, false, PDFDocumentComponents.Properties.Resource.PROCESSREADY);
        }

        /// <summary>
        /// FormClosed event handler wired in InitializeComponentForm; it differs from the
        /// OnFormClosed override further down by its signature.
        /// </summary>
        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            Application.Idle -= Application_Idle;
        }

        /// <summary>
        /// Runs each time the message loop goes idle, so the checks below keep menu, toolbar and
        /// property-grid states in step with the current selection without explicit calls.
        /// </summary>
        private void Application_Idle(object sender, EventArgs e)
        {
            // иначе при запуске программы в свернутом режиме - выходит ошибка
            if (WindowState == FormWindowState.Minimized)
            {
                return;
            }

            menuAndToolbarPresenter.CheckItemsStatesMenu();
            menuAndToolbarPresenter.CheckItemsStatesToolbar();

            if (textPropertiesGridComponent != null && textPropertiesGridComponent.Visible)
            {
                // The grid is checked only while it is visible.
                textPropertiesGridComponent.CheckItemsStates();
            }
        }

        #endregion

        #region ChildForm

        /// <summary>
        /// Изменился активный документ
        /// </summary>
        /// <param name="activeDoc"></param>
        /// <param name="guid"></param>
        private void OnChangingActiveDocument(bool activeDoc, Guid guid)
        {
            // An already active document whose key is already selected needs no switch; an
            // inactive document with the same key still goes through, which refreshes the panels.
            if (activeDoc && selectedDocumentIndexInDocPresenters == guid)
            {
                return;
            }

            // скрыть активные элементы в предыдущем активном документе
            if (documentPresenters.ContainsKey(selectedDocumentIndexInDocPresenters))
            {
                if (documentPresenters[selectedDocumentIndexInDocPresenters].Document != null)
                {
                    // The outgoing document loses its active borders and Active flag before the
                    // key changes, because afterwards its key is no longer at hand.
                    OnDeactivatingDocument(documentPresenters[selectedDocumentIndexInDocPresenters]);
                }
            }

            // выбранный документ
            indexDocument = guid;

            // Marks the newly selected document active, which needs the newly selected presenter
            // to have a document.
            SetIsActive();

            switch (SelectedTabType)
            {
                case TabType.DocumentType:
                    {
                        // Each DocumentForm remembers its own view type. Because documentViewType
                        // is shared, switching between tabs with different views replaces the view
                        // control, while equal views just rerun InitDocument.
                        DocumentViewType documentViewType = windowsContainer.DocumentFormCollection[
                            selectedDocumentIndexInDocPresenters].DocumentViewType;
                        OnDocumentViewTypeChanged(documentViewType);

                        // восстановить состояние - показать панель
                        if (appPresenter.Properties.ShowFillingFromDatabasePanel)
                        {
                            OpenFillingFromDatabasePanel();
                        }
                    }

                    break;

                case TabType.DatabaseType:

                    // при открытии закрывать панель
                    if (appPresenter.Properties.ShowFillingFromDatabasePanel)
                    {
                        CloseFillingFromDatabasePanel();
                    }

                    break;
            }

            // Passes the tab type so the menu presenter can set whether the document may be
            // edited.
            menuAndToolbarPresenter.SetAllowEditDocument(SelectedTabType);

            if (SelectedTabType == TabType.DatabaseType)
            {
                // Document tabs already got their refresh through InitDocument in
                // OnDocumentViewTypeChanged; the database tab has no document, so the full refresh
                // happens here.
                menuAndToolbarPresenter.UpdateToolbarAndMenu(true, true, true, true);
                UpdatePropertiesOfActiveDocument();
            }

            if (selectedTabChanged != null)
            {
                selectedTabChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Runs when a DocumentForm starts closing. The tab is selected first so CloseCommand acts
        /// on it; if the command reports Cancel, the form closing is cancelled and the tab stays
        /// open.
        /// </summary>
        private void OnClosingChildForm(object sender, FormClosingEventArgs e)
        {
            // AddDocument attaches this handler, so the sender is a DocumentForm and its GUID is
            // the map key.
            Guid key = (sender as DocumentForm).GUID;
            if (documentPresenters[key] != null)
            {
                // выбрать документ для закрытия
                indexDocument = key;

                // пытаемся закрыть документ
                CloseCommand closeCommand = new CloseCommand();
                closeCommand.AppPresenter = appPresenter;
                closeCommand.DocumentPresenter = documentPresenters[key];

                // не обязательно каждый раз выполнять запрос на создание нового документа,
                // если текущее состояние соответствует новому
                closeCommand.Execute();

                // отменяем закрытие
                if (closeCommand.Cancel)
                {
                    ((FormClosingEventArgs)e).Cancel = true;
                }
            }
        }

        #endregion ChildForm

        #region Override

        /// <summary>
        /// При закрытии формы сохранить пути
        /// </summary>
        /// <param name="e"></param>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Shutdown work runs before base.OnFormClosed raises the FormClosed event, so recent
            // files, the temp folder and first-launch state are handled before the idle handler is
            // removed. A language change made in the options dialog is written to the registry
            // only here.
            appPresenter.SaveRecentFiles();
            FolderPath.ClearTempFolder();
            Registration.SaveFirstLaunch();
            menuAndToolbarPresenter.OnFormClosed();
            if (OptionsDialog.LangChanged)
            {
                OptionsDialog.SetLangValueToReg(OptionsDialog.NewLangValue);
            }

            base.OnFormClosed(e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closing the database tab first also restores the filling panel when that setting is
            // on, before SaveUserProjectCommand is asked about saving.
            if (IsDatabaseOpened)
            {
                CloseDatabaseTab();
            }

            SaveUserProjectCommand.Instance().IsSaving();
        }

        /// <summary>
        /// Регистрация hotkey (сочетания клавиш, которые "ловит" только 
        /// главное приложение, т.е. родительский контейнер.НЕ приложения-контрола)
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // одно из назначенных сочетаний клавиш нажато
            if (menuAndToolbarPresenter.ProcessCmdKey(keyData))
            {
                // Shortcuts the menu presenter handles stop here and never reach the remapping
                // below.
                return true;
            }

            // Classic Windows edit keys are rewritten to Control-letter forms before the base
            // handling: Shift+Insert becomes Ctrl+V, Ctrl+Insert becomes Ctrl+C and Shift+Delete
            // becomes Ctrl+X. Only keyData changes; msg is passed on untouched.
            switch (keyData)
            {
                // чтобы клавиши не перепутались я заменяю их на аналогичные из основных библиотек
                // - situation1 -
                case Keys.Insert | Keys.Shift:
                    {
                        keyData = Keys.V | Keys.Control;
                    }

                    break;

                // - situation2 -
                case Keys.Insert | Keys.Control:
                    {
                        keyData = Keys.C | Keys.Control;
                    }

                    break;

                case Keys.Delete | Keys.Shift:
                    {
                        keyData = Keys.X | Keys.Control;
                    }

                    break;

                // Delete goes straight to the shelf or the properties grid when one of them has
                // focus and is reported handled; otherwise it is rewritten to Ctrl+D.
                case Keys.Delete:
                    {
                        if (shelfComponent != null && shelfComponent.ContainsFocus)
                        {
                            shelfComponent.RaiseKeyDown(new KeyEventArgs(keyData));
                            return true;
                        }

                        if (textPropertiesGridComponent != null && textPropertiesGridComponent.ContainsFocus)
                        {
                            textPropertiesGridComponent.RaiseKeyDown(new KeyEventArgs(keyData));
                            return true;
                        }

                        keyData = Keys.D | Keys.Control;
                    }

                    break;

                default:
                    // Keys outside the cases above reach the base unchanged.
                    return base.ProcessCmdKey(ref msg, keyData);
            }

            // Remapped keys reach the base in their Control-letter form.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Lets another process pass this window a file path. A WM_COPYDATA message whose dwData is
        /// also 0x4A carries an ANSI string, which is opened through OnOpenDocument when the file
        /// exists. The window is maximised and activated either way, and every message still goes
        /// on to base.WndProc.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_COPYDATA)
            {
                Win32.COPYDATASTRUCT cds = (Win32.COPYDATASTRUCT)m.GetLParam(typeof(Win32.COPYDATASTRUCT));
                if ((int)cds.dwData == WM_COPYDATA)
                {
                    // PtrToStringAnsi reads up to the first null byte, so the sender's data must
                    // be null-terminated; a path to a missing file only skips the open.
                    string cmd = Marshal.PtrToStringAnsi(cds.lpData);
                    if (File.Exists(cmd))
                    {
                        OnOpenDocument(cmd);
                    }

                    this.WindowState = FormWindowState.Maximized;
                    this.Activate();
                }
            }

            base.WndProc(ref m);
        }

        protected override void Dispose(bool disposing)
        {
            // Standard dispose pattern: owned components are released only when called from
            // Dispose, not from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Private method

        /// <summary>
        /// Добавить пустой документ (подкдюченую к контролу вкладку)
        /// </summary>
        private void AddDocument()
        {
            DocumentForm childForm = new DocumentForm();
            // Closing the tab runs OnClosingChildForm, which may cancel the close.
            childForm.FormClosing += OnClosingChildForm;
            // Holds the tab type name that GetTypeDocument parses back into TabType.
            childForm.Tag = TabType.DocumentType.ToString();

            // добавняем бокс на окно
            childForm.MinimizeBox = true;

            // The form is registered under its own Guid, which is then the key for both maps.
            windowsContainer.DocumentFormCollection.Add(childForm.GUID, childForm);

            // The new form becomes the selected one; AddEmptyDocument and
            // GetContentFromPersistString read that key right after this call.
            indexDocument = childForm.GUID;
        }

        /// <summary>
        /// Инициализировать компонент полка
        /// </summary>
        private void InitializeShelfComponent()
        {
            // The host window is created by windowsContainer first, then the shelf control is
            // added and configured inside suspended layouts; MainAppPresenter is set and Open
            // called only after layout resumes.
            windowsContainer.InitializeShelf();
            shelfComponent = new Shelf();

            // ShelfComponent            
            SuspendLayout();

            windowsContainer.ShelfForm.SuspendLayout();
            windowsContainer.ShelfForm.Controls.Add(this.shelfComponent);
            this.shelfComponent.AllowDrop = true;
            this.shelfComponent.BackColor = System.Drawing.Color.Lavender;
            this.shelfComponent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.shelfComponent.LabelEdit = true;
            this.shelfComponent.MultiSelect = false;
            this.shelfComponent.Name = "shelfComponent";
            // Item icons come from the presenter's small image list.
            this.shelfComponent.SmallImageList = appPresenter.SmallImageList;
            this.shelfComponent.TabIndex = 1;
            this.shelfComponent.UseCompatibleStateImageBehavior = false;
            this.shelfComponent.View = System.Windows.Forms.View.List;

            windowsContainer.ShelfForm.ResumeLayout(false);
            windowsContainer.ShelfForm.PerformLayout();

            ResumeLayout(false);

            shelfComponent.MainAppPresenter = appPresenter;
            shelfComponent.Open();
        }

        /// <summary>
        /// Инициализировать компонент формы
        /// </summary>
        private void InitializeFormsComponent()
        {
            // Same order as the shelf: host window, control, layout, then presenter and Open.
            windowsContainer.InitializeForms();
            formsComponent = new Forms();

            // FormsComponent
            SuspendLayout();

            windowsContainer.FormsForm.SuspendLayout();
            windowsContainer.FormsForm.Controls.Add(this.formsComponent);
            this.formsComponent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formsComponent.Name = "formsComponent";
            this.formsComponent.TabIndex = 0;

            windowsContainer.FormsForm.ResumeLayout(false);
            windowsContainer.FormsForm.PerformLayout();

            ResumeLayout(false);

            formsComponent.MainAppPresenter = appPresenter;
            formsComponent.Open();
        }

        private void InitializePagesForm()
        {
            // Unlike the shelf and forms panels, the thumbnail panel gets no presenter here;
            // InitDocument binds it to a document presenter later.
            windowsContainer.InitializePagesForm();
            thumbnailComponents = new ThumbnailPanel();

            // thumbnailComponents
            SuspendLayout();

            windowsContainer.PagesForm.SuspendLayout();
            windowsContainer.PagesForm.Controls.Add(thumbnailComponents);
            thumbnailComponents.Dock = System.Windows.Forms.DockStyle.Fill;
            thumbnailComponents.Name = "thumbnailComponents";
            thumbnailComponents.TabIndex = 0;

            windowsContainer.PagesForm.ResumeLayout(false);
            windowsContainer.PagesForm.PerformLayout();

            ResumeLayout(false);
        }

        private void InitializePropertiesPanel()
        {
            // The grid receives its MainAppPresenter but no Open call; its DocumentPresenter and
            // UIElements come from UpdatePropertiesOfActiveDocument.
            windowsContainer.InitializeProperties();
            textPropertiesGridComponent = new TextPropertiesGrid();

            // TextPropertiesGridComponent
            SuspendLayout();

            windowsContainer.PropertiesForm.SuspendLayout();
            windowsContainer.PropertiesForm.Controls.Add(this.textPropertiesGridComponent);

            this.textPropertiesGridComponent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textPropertiesGridComponent.Location = new System.Drawing.Point(3, 3);
            this.textPropertiesGridComponent.Name = "textPropertiesGridComponent";
            this.textPropertiesGridComponent.Size = new System.Drawing.Size(110, 545);
            this.textPropertiesGridComponent.TabIndex = 0;

            windowsContainer.PropertiesForm.ResumeLayout(false);
            windowsContainer.PropertiesForm.PerformLayout();

            ResumeLayout(false);

            textPropertiesGridComponent.MainAppPresenter = appPresenter;
        }

        /// <summary>
        /// Инициализация таблицы
        /// </summary>
        private void InitializeDatabaseView()
        {
            // Builds the grid without a parent and hands it the presenter's Database and
            // NamesTable as they are at this moment.
            databaseView1 = new DatabaseView();
            databaseView1.Dock = System.Windows.Forms.DockStyle.Fill;
            databaseView1.Location = new System.Drawing.Point(3, 3);
            databaseView1.Name = "databaseView1";
            databaseView1.Size = new System.Drawing.Size(685, 561);
            databaseView1.TabIndex = 0;

            databaseView1.AppPresenter = appPresenter;
            databaseView1.Database = appPresenter.Database;
            databaseView1.NamesTable = appPresenter.NamesTable;
        }

        /// <summary>
        /// Разместить таблицу на вкладке для данных таблицы
        /// </summary>
        private void InitializeDatabaseTab()
        {
            // A new database window is initialised on every open, and the existing grid control is
            // then moved into it.
            windowsContainer.InitializeDatabaseView();
            SuspendLayout();

            windowsContainer.DatabaseViewForm.SuspendLayout();
            windowsContainer.DatabaseViewForm.Controls.Add(databaseView1);
            windowsContainer.DatabaseViewForm.ResumeLayout(true);
            windowsContainer.DatabaseViewForm.PerformLayout();

            ResumeLayout(false);
        }

        /// <summary>
        ///  Инициализация DockContent(s)
        /// </summary>
        private void InitializeDockableFormComponent()
        {
            // Runs at construction and again in OpenUserProject after RecreateDockPanel, each time
            // building a new WindowsContainer on the current dockPanel and new tool controls. The
            // feature flags decide which windows exist; the pages window is built only when image
            // properties are not included.
            InitializeDockPanel();

            // GetContentFromPersistString reads windowsContainer, which is assigned on the next
            // line, before any layout is loaded.
            deserializeDockContent = new DeserializeDockContent(GetContentFromPersistString);
            windowsContainer = new WindowsContainer(dockPanel);

            if (appPresenter.DatabaseIncluded)
            {
                InitializeDatabaseView();
                windowsContainer.InitializeFillingFromDatabase();
                // The filling panel gets the presenter and its database here, since
                // windowsContainer only creates the window.
                windowsContainer.FillingFromDatabaseForm.FillingFromDatabasePanel.AppPresenter = appPresenter;
                windowsContainer.FillingFromDatabaseForm.FillingFromDatabasePanel.Database = appPresenter.Database;
            }

            if (appPresenter.ImagePropertiesIncluded)
            {
                windowsContainer.InitializePhotoForms();
            }
            else
            {
                InitializePagesForm();
            }

            if (appPresenter.ShelfIncluded)
            {
                InitializeShelfComponent();
            }

            if (appPresenter.FormsIncluded)
            {
                InitializeFormsComponent();
            }

            if (appPresenter.TextPropertiesIncluded)
            {
                InitializePropertiesPanel();
            }

            // установка имен форм в зависимости от выбранного языка в настройках программы
            SetInitialNamesForms();
            // Floating windows are created through MyFloatWindowFactory.
            dockPanel.Extender.FloatWindowFactory = new MyFloatWindowFactory();
        }

        /// <summary>
        /// Инициализация компонента dockPanel
        /// </summary>
        private void InitializeDockPanel()
        {
            // Documents are shown as docked tabs inside the panel rather than as separate child
            // windows.
            dockPanel.DocumentStyle = DocumentStyle.DockingWindow;
        }

        /// <summary>
        /// Открыть конкретный файл (проанализировать его тип по расширению)
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private GraphicsDocument OpenDocument(string fileName)
        {
            // Fallback reader used when GraphicsDocument.OpenFromFile returns null. A PDTConverter
            // result is checked against the FormPilotHome single-page limit, given the path as
            // FileName, has its formula and mirror text fields prepared, and is bound to the
            // selected tab; a null result shows the document error and closes that tab.
            PDTConverter reader = new PDTConverter();
            GraphicsDocument docOpen = reader.CreateDocument(fileName);

            if (docOpen != null)
            {
                // данную версию не поддерживается документ с мульти-страницами
                if (appPresenter.Project == ProjectType.FormPilotHome && docOpen.PageCount > 1)
                {
                    MessageBox.Show(PDFDocumentComponents.Properties.Resource.DOESNT_SUPPORT_MULTIPAGE_DOC);
                    CloseDocument();

                    return null;
                }

                docOpen.FileName = fileName;

                // Both field passes run before InitDocument, the same order OpenUserProject uses
                // for restored documents.
                docOpen.UpdateAllFormulaTextFieldsIfNeed();

                docOpen.SetIsMirrorTextFieldForTextFieldsIfNeed();

                // добавить путь к последним открываемым файлам
                appPresenter.AddLastOpenedFile(fileName);

                // создать nDocument для DocumentPresenter
                InitDocument(docOpen);

                SetFormTitle();

                if (documentsCountChanged != null)
                {
                    documentsCountChanged(this, new EventArgs());
                }

                return docOpen;
            }
            else
            {
                MessageBox.Show(PDFDocumentComponents.Properties.Resource.DOCUMENTERROR);
                CloseDocument();

                return null;
            }
        }

        /// <summary>
        /// Открыть файл (проект в формате "*.cfp", "*.pdt")
        /// </summary>
        /// <param name="cmd"></param>
        private void OnOpenDocument(string cmd)
        {
            // The extension is taken from the raw path before the path is converted. An .ini file
            // is read as printer job settings and turned into a document, xml, cfp, fdc and pdt
            // files are opened by their full path, and any other extension is ignored without a
            // message.
            string fileExtension = FolderPath.GetFileExtension(cmd);
            // The path text is passed through PDTConverter's conversion together with the system
            // default code page before it is used.
            cmd = PDTConverter.ValidTextConvertionFromASCIIToUnicode(cmd, Encoding.Default.CodePage);

            switch (fileExtension)
            {
                case "ini":
                    {
                        string path = cmd;
                        // Replaces any earlier job settings; CreateDocumentFromPrinter reads them
                        // from the field.
                        documentProperties = new DocumentProperties();

                        // чтение из файла ini
                        documentProperties.Retrieve(path);

                        CreateDocumentFromPrinter();
                    }

                    break;

                case "xml":
                case "cfp":
                case "fdc":
                case "pdt":
                    {
                        CreateDocumentFromFile(Path.GetFullPath(cmd));
                    }

                    break;
            }
        }

        /// <summary>
        /// Сохранить свойства документа как *.txt-файл
        /// </summary>
        private void ExportTxtFile(GraphicsDocument document)
        {
            string bodyName;
            string fileName;

            // The output name is the file-name part of TempFileName with .xml replaced by .txt, so
            // Job.xml gives Job.txt, while a name without .xml is used as it is.
            XmlUtilities.GetPathAndFileName(document.TempFileName, out bodyName, out fileName);
            fileName = fileName.Replace(".xml", ".txt");

            // сериализовать файл
            documentProperties.PrintToFile(fileName);
        }

        /// <summary>
        /// Установить имена форм в зависимости от выбранного языка
        /// </summary>
        private void SetInitialNamesForms()
        {
            // Titles come from localized resources, so they follow the language chosen in the
            // settings; windows that were not created are skipped.
            if (windowsContainer.PagesForm != null)
            {
                windowsContainer.PagesForm.Text = PDFDocumentComponents.Properties.Resource.PAGES;
            }

            if (windowsContainer.FormsForm != null)
            {
                windowsContainer.FormsForm.Text = PDFDocumentComponents.Properties.Resource.FORMS;
            }

            if (windowsContainer.PropertiesForm != null)
            {
                windowsContainer.PropertiesForm.Text = PDFDocumentComponents.Properties.Resource.PROPERTIES;
            }

            if (windowsContainer.ShelfForm != null)
            {
                windowsContainer.ShelfForm.Text = PDFDocumentComponents.Properties.Resource.SHELF;
            }
        }

        /// <summary>
        /// Обновить состояние панели с данными свойств выделенного(ых) объекта(ов)
        /// </summary>
        private void UpdatePropertiesOfActiveDocument()
        {
            // Keeps the properties grid on the selected document and its selected text elements.
            // The selection is passed only when UIElementUtilities.IsTexts accepts it, otherwise
            // null. With exactly one element selected, the static Format settings receive the
            // edition, that field's name and the other text field names; fields A, B and C with B
            // selected give TextNameList A and C.
            if (textPropertiesGridComponent == null)
            {
                return;
            }

            // объект-свойство из текущего документа
            DocumentPresenter docPresenter = appPresenter.SelectedDocumentPresenter;
            // Uses the presenter's notion of the selected document, not this form's
            // documentPresenters map.
            textPropertiesGridComponent.DocumentPresenter = docPresenter;

            // документа нет
            if (docPresenter == null)
            {
                return;
            }

            // выбранные элементы 
            List<UIElement> selectedList = null;

            if (docPresenter.GetCurrentPagePresenter() != null)
            {
                selectedList = docPresenter.GetCurrentPagePresenter().GetSelectedElements();

                if (selectedList != null && !UIElementUtilities.IsTexts(selectedList))
                {
                    selectedList = null;
                }
            }

            textPropertiesGridComponent.UIElements = selectedList;

            if (selectedList != null && 1 == selectedList.Count)
            {
                // раз один элемент - то это текст и его не отображ в комбо-боксе поэтому добавляем его имя
                Format.ProjectType = appPresenter.Project;
                // The cast relies on IsTexts having accepted the list above.
                string nameCurrentText = ((TextBlockWithCarriage)selectedList[0].Body).Name;
                Format.ObjectName = nameCurrentText;
                List<string> names = docPresenter.Document.GetAllTextFieldsName();
                // List.Remove drops only the first matching name, so a field name present twice
                // still appears once.
                names.Remove(nameCurrentText);
                Format.TextNameList = names;
            }
        }

        /// <summary>
        /// Получить тип вкладки документа по ключу
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private TabType GetTypeDocument(Guid index)
        {
            // Parses the form's Tag back into TabType; AddDocument stores
            // TabType.DocumentType.ToString(), so that round trip yields DocumentType. A missing
            // key throws KeyNotFoundException and an empty or non-string Tag throws
            // NullReferenceException.
            String formTab = windowsContainer.DocumentFormCollection[index].Tag as string;
            if (string.IsNullOrEmpty(formTab))
            {
                throw new NullReferenceException();
            }

            // Enum.Parse is case-sensitive here and throws ArgumentException for a name that is
            // not in TabType.
            TabType tt = (TabType)Enum.Parse(typeof(TabType), formTab);      
            return tt;
        }

        /// <summary>
        /// Изменилось имя файла документа
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFileNameChanged(object sender, EventArgs e)
        {
            // Keeps the tab text and the window caption in step when the document's file name
            // changes.
            SetFormTitle();
        }

        /// <summary>
        /// Установить название документа (выделенное=selectedDocument)
        /// </summary>
        public void SetFormTitle()
        {
            // The title text is the file-name part of FileName when set, else TempFileName, else
            // empty. The tab shows it, or New when empty, and the caption becomes name - product,
            // or the product alone, before GraphicsDemo.AddRegTitleIfNeed. With only TempFileName
            // Untitled_2 the tab reads Untitled_2 and the caption starts with Untitled_2 followed
            // by a dash.
            string titleName = "";

            // внешний вид заголовка
            GraphicsDocument document;
            string fileName;

            // A removed or never-added key leaves titleName empty, which gives the product-only
            // caption and no tab update.
            if (documentPresenters.ContainsKey(selectedDocumentIndexInDocPresenters))
            {
                document = documentPresenters[selectedDocumentIndexInDocPresenters].Document;

                if (document != null)
                {    
                    if (!string.IsNullOrEmpty(document.FileName))
                    {
                        XmlUtilities.GetPathAndFileName(document.FileName, out fileName, out titleName);
                    }
                    else
                    {
                        titleName = document.TempFileName;
                    }
                }
            }

            if (windowsContainer.DocumentFormCollection.ContainsKey(selectedDocumentIndexInDocPresenters))
            {            
                if (titleName != "")
                {
                    windowsContainer.DocumentFormCollection[selectedDocumentIndexInDocPresenters].Text = titleName;
                }
                else
                {
                    windowsContainer.DocumentFormCollection[selectedDocumentIndexInDocPresenters].Text = @"New";
                }
            }

            string captionTitle = AddFilenameToTitle(titleName);

            // запись текста в заголовок
            captionTitle = GraphicsDemo.AddRegTitleIfNeed(captionTitle);

            if (!string.Equals(Text, captionTitle)) // зачем выполнять запись, если один и тот же текст вобщем то
            {
                Text = captionTitle;

                if (windowsContainer.DocumentFormCollection.ContainsKey(selectedDocumentIndexInDocPresenters))
                {
                    if (titleName != "")
                    {
                        windowsContainer.DocumentFormCollection[selectedDocumentIndexInDocPresenters].Text = titleName;
                    }
                    else
                    {
                        windowsContainer.DocumentFormCollection[selectedDocumentIndexInDocPresenters].Text = @"New";
                    }
                }
            }
        }

        /// <summary>
        /// Создать уникальное имя для документа
        /// </summary>
        /// <returns></returns>
        private string GetTempDocName()
        {
            // Returns the lowest Untitled_n not used as a TempFileName by any open tab, starting
            // at 1: with Untitled_1 and Untitled_2 open it returns Untitled_3, and with only
            // Untitled_1 and Untitled_3 open it returns Untitled_2. Names of closed tabs are
            // reused, and the search stops once n reaches 10000.
            string tempName = "Untitled_";
            int number = 1;

            string tempDocName = tempName + number.ToString();

            if (!ContainsThatTempFileName(tempDocName))
            {
                return tempDocName;
            }
            else
            {
                while (ContainsThatTempFileName(tempName + number.ToString()) && number < 10000)
                {
                    number++;
                    tempDocName = tempName + number.ToString();
                }
            }

            return tempDocName;
        }

        /// <summary>
        /// Добавить имя текущего файла для заголовка приложения
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private string AddFilenameToTitle(string fileName)
        {
            // Builds name - product, or just the product name when name is null or empty; a.pdt
            // gives a.pdt, a dash, then the product name.
            StringBuilder title = new StringBuilder();
            if (!string.IsNullOrEmpty(fileName))
            {
                title.Append(fileName);
                title.Append(" - ");
            }

            title.Append(FolderPath.GetApplicationProductName());
            return title.ToString();
        }

        /// <summary>
        /// Выбранный DocumentForm = выделенному DocPresenter
        /// </summary>
        private Guid selectedDocumentIndexInDocPresenters
        {
            // Read-only view of indexDocument; selection changes go through that field.
            get
            {
                return indexDocument;
            }
        }

        /// <summary>
        /// Событие, когда в определенном документе изменилось 
        /// состояние выбранных страниц
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnChangingSelectedPageIndex(object sender, EventArgs e)
        {
            // Page selection changed: only the last two update groups and the properties grid are
            // refreshed.
            menuAndToolbarPresenter.UpdateToolbarAndMenu(false, false, true, true);
            UpdatePropertiesOfActiveDocument();
        }

        /// <summary>
        /// Событие, когда в определенном документе изменилось состояние выбранных элементов
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnChangingActiveElements(object sender, EventArgs e)
        {
            // Element selection changed: only the last update group and the properties grid are
            // refreshed.
            menuAndToolbarPresenter.UpdateToolbarAndMenu(false, false, false, true);
            UpdatePropertiesOfActiveDocument();
        }

        /// <summary>
        /// Событие, когда количество элементов в определенном документе поменялось
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectedDocumentPageViewChanged(object sender, EventArgs e)
        {
            if (thumbnailComponents != null)
            {
                // Rebinds the pages panel to the selected tab's presenter rather than to the
                // sender, so a page-view change in a background tab also rebinds it to the
                // selected one.
                thumbnailComponents.DocumentPresenter = documentPresenters[selectedDocumentIndexInDocPresenters];
            }
        }


        #region DocumentViews

        /// <summary>
        /// Инициализировать новый DocumentPresenter про открытии нового файла
        /// </summary>
        /// <returns></returns>
        private DocumentPresenter InitializeDocumentPresenter()
        {
            // New presenters start without a document; InitDocument assigns one later.
            DocumentPresenter documentPresenter = new DocumentPresenter();
            documentPresenter.MainAppPresenter = appPresenter;

            return documentPresenter;
        }

        /// <summary>
        /// Инициализировать новый компонент DockableChildFormComponentGraphicsDocument
        /// с представлением в вкладках
        /// </summary>
        /// <returns></returns>
        private IGraphicsDocumentView AddTabView(DocumentPresenter docPresenter)
        {
            // Replaces the control at index 0 of the selected DocumentForm, the current view, with
            // a tab-style view over the same presenter; a form without any control makes RemoveAt
            // throw.
            TabDocumentControl tabDocument = new TabDocumentControl(docPresenter);

            // TabDocumentControl
            windowsContainer.DocumentFormCollection[selectedDocumentIndexInDocPresenters].SuspendLayout();
            tabDocument.Dock = System.Windows.Forms.DockStyle.Fill;
            tabDocument.Name = "tabDocumentControl";
            tabDocument.TabIndex = 1;

            ((DocumentForm)windowsContainer.DocumentFormCollection[selectedDocumentIndexInDocPresenters]).Controls.RemoveAt(0);
            ((DocumentForm)windowsContainer.DocumentFormCollection[selectedDocumentIndexInDocPresenters]).Controls.Add(tabDocument);
            tabDocument.Focus();

            windowsContainer.DocumentFormCollection[selectedDocumentIndexInDocPresenters].ResumeLayout(true);

            return tabDocument;
        }

        /// <summary>
        /// Инициализировать новый компонент DockableChildFormComponent GraphicsDocument
        /// с текущим представлением
        /// </summary>
        /// <returns></returns>
        private IGraphicsDocumentView AddFlowLayoutView(DocumentPresenter docPresenter)
        {
            // Same replacement as AddTabView with the flow layout view, except that ResumeLayout
            // here skips the immediate layout pass.
            FlowLayoutDocumentControl flowLayoutDocument = new FlowLayoutDocumentControl(docPresenter);

            // FlowLayoutDocumentControl
            windowsContainer.DocumentFormCollection[selectedDocumentIndexInDocPresenters].SuspendLayout();
            flowLayoutDocument.Dock = System.Windows.Forms.DockStyle.Fill;
            flowLayoutDocument.Name = "flowLayoutDocumentControl";
            flowLayoutDocument.TabIndex = 1;

            ((DocumentForm)windowsContainer.DocumentFormCollection[selectedDocumentIndexInDocPresenters]).Controls.RemoveAt(0);
            ((DocumentForm)windowsContainer.DocumentFormCollection[selectedDocumentIndexInDocPresenters]).Controls.Add(flowLayoutDocument);
            flowLayoutDocument.Focus();

            windowsContainer.DocumentFormCollection[selectedDocumentIndexInDocPresenters].ResumeLayout(false);

            return flowLayoutDocument;
        }

        #endregion

        #region ReOpenDocument

        /// <summary>
        /// Добавить пустой документ (подкдюченую к контролу вкладку)
        /// </summary>
        private void AddEmptyDocument()
        {
            // In PhotoPilot the current document is deactivated before another tab is added.
            if (appPresenter.Project == ProjectType.PhotoPilot && documentPresenters.Count != 0)
            {
                OnDeactivatingDocument(documentPresenters[selectedDocumentIndexInDocPresenters]);
            }

            // все новые документы - активные
            DocumentPresenter docPresenter = InitializeDocumentPresenter();
            // The view is built before its tab exists and added to the form once the new key is
            // known.
            FlowLayoutDocumentControl currentDoc = new FlowLayoutDocumentControl(docPresenter);
            currentDoc.Dock = System.Windows.Forms.DockStyle.Fill;

            // AddDocument must run before the presenter is stored, because it creates the Guid key
            // and selects it.
            AddDocument();
            documentPresenters.Add(selectedDocumentIndexInDocPresenters, docPresenter);
            ((DocumentForm)windowsContainer.DocumentFormCollection[selectedDocumentIndexInDocPresenters]).Controls.Add(currentDoc);
            // Docks the form as a document tab; its presenter has no document until InitDocument
            // runs.
            windowsContainer.DocumentFormCollection[selectedDocumentIndexInDocPresenters].Show(dockPanel, DockState.Document);
        }

        /// <summary>
        /// Документ не активен
        /// </summary>
        /// <param name="docPresenter"></param>
        private void OnDeactivatingDocument(DocumentPresenter docPresenter)
        {
            // Clears the active border on each page presenter, then marks the document inactive;
            // the presenter must have a document.
            for (int i = 0; i < docPresenter.PagePresenters.Length; i++)
            {
                docPresenter.PagePresenters[i].ResetActiveBorder();
            }

            docPresenter.Document.Active = false;
        }

        /// <summary>
        /// Переключили вид (представление) документа
        /// </summary>
        /// <param name="type"></param>
        private void OnDocumentViewTypeChanged(DocumentViewType type)
        {
            // Switches or refreshes the selected tab's view. When the requested type differs from
            // the shared documentViewType, the view control is replaced and both the shared field
            // and the form's type are updated; otherwise the view stays. Either way the document
            // is bound again, the title refreshed and documentViewChanged raised. A type other
            // than FlowLayout or Tab leaves the view untouched.
            if (documentPresenters.Count == 0)
            {
                return;
            }

            DocumentPresenter docPresenter = documentPresenters[selectedDocumentIndexInDocPresenters];
            GraphicsDocument currentDocument = docPresenter.Document;

            if (type != documentViewType)
            {
                switch (type)
                {
                    case DocumentViewType.FlowLayout:
                        AddFlowLayoutView(docPresenter);
                        documentViewType = DocumentViewType.FlowLayout;
                        windowsContainer.DocumentFormCollection[selectedDocumentIndexInDocPresenters].DocumentViewType = documentViewType;
                        break;
                    case DocumentViewType.Tab:
                        AddTabView(docPresenter);
                        documentViewType = DocumentViewType.Tab;
                        windowsContainer.DocumentFormCollection[selectedDocumentIndexInDocPresenters].DocumentViewType = documentViewType;
                        break;
                }
            }

            windowsContainer.DocumentFormCollection[selectedDocumentIndexInDocPresenters].SuspendLayout();
            // Binding the same document again reapplies the grid settings, raises documentChanged
            // and refreshes the toolbar, properties grid and pages panel for the current view.
            InitDocument(currentDocument);

            SetFormTitle();

            windowsContainer.DocumentFormCollection[selectedDocumentIndexInDocPresenters].ResumeLayout(true);

            if (documentViewChanged != null)
            {
                documentViewChanged(this, new EventArgs());
            }
        }

        #endregion

        #region Save & Load

        /// <summary>
        /// Сохранить проект (пользовательский)
        /// </summary>
        /// <param name="fileName"></param>
        public void SaveUserProject(string fileName)
        {
            // Writes the whole workspace to one file: a PROJECT element with MaxProgressBar,
            // CountDocuments and a Documents element holding each serialized GraphicsDocument
            // followed by a DocumentName with its tab text. The dock layout is then written into
            // the same stream, and the PROJECT end tag only after full success. A null name does
            // nothing; exceptions propagate after writer and stream are closed, and the shelf is
            // then not saved.
            if (fileName == null)
            {
                return;
            }

            XmlWriter xtw = null;
            FileStream stream = null;
            bool saved = false;

            try
            {
                // The maximum is the tab count plus three; with 2 tabs it is 5, while
                // ShowNameProcess advances it 4 times here. The value is also written into the
                // file so loading can size its own bar.
                InitializeMaxProgressBar(documentPresenters.Count + 3);
                ShowMessageInSatusStrip(true, true, PDFDocumentComponents.Properties.Resource.PROCESSSAVE);
                ShowNameProcess(PDFDocumentComponents.Properties.Resource.PROCESSSAVE, PDFDocumentComponents.Properties.Resource.STEPINITIALIZE);

                // создаем файловый поток
                stream = new FileStream(fileName, FileMode.Create);

                XmlSerializer serializer = new XmlSerializer(typeof(GraphicsDocument));
                // Writer settings from CreateXmlData: UTF-16 with four-space indents;
                // FileMode.Create above replaces any existing file.
                xtw = XmlWriter.Create(stream, CreateXmlData());

                // записываем начальный тэг
                xtw.WriteStartElement("PROJECT");

                // maximum progress bar
                xtw.WriteElementString("MaxProgressBar", progressBarLoadProject.Maximum.ToString());


                // количество документов
                xtw.WriteElementString("CountDocuments", windowsContainer.DocumentFormCollection.Count.ToString());
                // Pushes the header elements into the stream before the documents are serialized
                // through the same writer.
                xtw.Flush();

                xtw.WriteStartElement("Documents");

                foreach (KeyValuePair<Guid, DocumentPresenter> document1 in documentPresenters)
                {
                    // Each tab's text is shown as the current step and stored as DocumentName;
                    // OpenUserProject reads that value back into the document's FileName.
                    ShowNameProcess(PDFDocumentComponents.Properties.Resource.PROCESSSAVE, windowsContainer.DocumentFormCollection[document1.Key].Text);

                    windowsContainer.DocumentFormCollection[document1.Key].SuspendLayout();

                    // сериализация текущего документа
                    serializer.Serialize(xtw, document1.Value.Document);

                    xtw.WriteElementString("DocumentName", windowsContainer.DocumentFormCollection[document1.Key].Text);

                    // Each tab is hidden once serialized; all are shown again after the layout is
                    // saved.
                    windowsContainer.DocumentFormCollection[document1.Key].Hide();
                }

                xtw.WriteFullEndElement();
                xtw.Flush();

                ShowNameProcess(PDFDocumentComponents.Properties.Resource.PROCESSSAVE, "dockable panel");
                // The dock layout is written straight into the same stream after the writer's last
                // flush, also in UTF-16.
                dockPanel.SaveAsXml(stream, new UnicodeEncoding(), true);
                foreach (KeyValuePair<Guid, DocumentPresenter> document1 in documentPresenters)
                {
                    windowsContainer.DocumentFormCollection[document1.Key].Show();
                    windowsContainer.DocumentFormCollection[document1.Key].ResumeLayout(true);
                }

                saved = true;
             }
            finally
            {
                SetStatusStripVisibility(false, false, PDFDocumentComponents.Properties.Resource.PROCESSREADY);
                try
                {
                    if (xtw != null)
                    {
                        // The PROJECT end tag is written only after a complete save, so a failed
                        // save leaves it off.
                        if (saved)
                        {
                            // закрываем тег
                            xtw.WriteFullEndElement();
                            xtw.Flush();
                        }

                        // закрываем запись в поток
                        xtw.Close();
                    }
                }
                finally
                {
                    // закрываем поток
                    if (stream != null)
                    {
                        // The nested finally closes the stream even if closing the writer throws.
                        stream.Close();
                    }
                }
            }

            // если есть полка - сохранить
            if (shelfComponent != null)
            {
                // Runs only when no exception escaped the block above.
                shelfComponent.Save();
            }
        }

        /// <summary>
        /// Возвращает данные, представляющие настройки для объекта XmlWriter
        /// </summary>
        /// <returns></returns>
        private XmlWriterSettings CreateXmlData()
        {
            // Four-space indentation and UTF-16 output, matching the encoding passed to the dock
            // layout writer.
            XmlWriterSettings xws = new XmlWriterSettings();
            xws.Indent = true;
            xws.IndentChars = "    ";
            xws.Encoding = new UnicodeEncoding();

            return xws;
        }

        /// <summary>
        /// Сообщение об ошибке открытия
        /// </summary>
        private void ErrorOpen()
        {
            string errorMessage = PDFDocumentComponents.Properties.Resource.SORRYTEXT;
            string caption = PDFDocumentComponents.Properties.Resource.SORRYCAP;
            // Message box with the apology text and caption, an OK button and the information
            // icon.
            MessageBox.Show(errorMessage, caption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        public bool LoadUserProject()
        {
            // Opens the project path stored in the settings; an empty path or a missing file
            // returns false, and OnFormLoad then falls through to its other startup paths.
            IPropertiesSettingsPresenter settings = appPresenter.Properties;
            string nameProject = settings.ProjectPath;

            // файл не существует
            if (string.IsNullOrEmpty(nameProject) || !File.Exists(nameProject))
            {
                return false;
            }

            return OpenUserProject(nameProject);
        }

        public bool OpenUserProject(string fileName)
        {
            // Reads a file written by SaveUserProject in two passes over one stream: first the
            // documents, then, after rewinding, the dock layout. Any failure, including a missing
            // MaxProgressBar, CountDocuments or DocumentName element, is logged and returns false.
            // Success replaces the dock panel, all tabs and all presenters with the file's
            // contents.
            FileStream stream = null;
            XmlReader xtr = null;
            try
            {
                ShowMessageInSatusStrip(true, true, PDFDocumentComponents.Properties.Resource.PROCESSLOAD);
                stream = new FileStream(fileName, FileMode.Open);
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.IgnoreWhitespace = true;
                // Every restored tab gets the flow layout view, whatever view it had when saved.
                documentViewType = DocumentViewType.FlowLayout;// по умолчанию

                xtr = XmlReader.Create(stream, settings);
                XmlSerializer deserialized_document = new XmlSerializer(typeof(GraphicsDocument));

                // maximum progress bar
                xtr.ReadToFollowing("MaxProgressBar");
                // ReadToFollowing leaves the reader on the element when found; this check turns an
                // absent element into an ArgumentException that the catch below logs.
                if (!xtr.IsStartElement("MaxProgressBar"))
                {
                    throw new ArgumentException("MaxProgressBar");
                }

                int maxProgressLoadProject = Convert.ToInt32(xtr.ReadElementContentAsString());
                // Converts the saved maximum into load steps, where each document counts twice,
                // once when read and once when shown: a save with 2 tabs stores 5, and 2 × (5 − 3)
                // + 3 gives 7.
                int maxProgressBar = (2 * (maxProgressLoadProject - 3)) + 3;
                InitializeMaxProgressBar(maxProgressBar);
                ShowNameProcess(PDFDocumentComponents.Properties.Resource.PROCESSLOAD, PDFDocumentComponents.Properties.Resource.STEPINITIALIZE);

                // Reading MaxProgressBar's content moved the reader past it, so CountDocuments
                // must follow it directly.
                if (!xtr.IsStartElement("CountDocuments"))
                {
                    throw new ArgumentException("CountDocuments");
                }

                int docCount = Convert.ToInt32(xtr.ReadElementContentAsString());
                GraphicsDocument[] document = new GraphicsDocument[docCount];

                // Positions the reader on the first serialized document; each Deserialize call
                // leaves it just after that document, where its DocumentName must follow.
                xtr.ReadToFollowing("GraphicsDocument");
                // дэсереализация пдт-документа без имени
                for (int i = 0; i < docCount; i++)
                {
                    document[i] = (GraphicsDocument)deserialized_document.Deserialize(xtr);

                    if (document[i] != null)
                    {
                        if (!xtr.IsStartElement("DocumentName"))
                        {
                            throw new ArgumentException("DocumentName");
                        }

                        // The saved tab text becomes the document's FileName, so restored
                        // documents take their titles from it.
                        document[i].FileName = xtr.ReadElementContentAsString();

                        ShowNameProcess(PDFDocumentComponents.Properties.Resource.PROCESSLOAD, document[i].FileName);

                        document[i].UpdateAllFormulaTextFieldsIfNeed();

                        document[i].SetIsMirrorTextFieldForTextFieldsIfNeed();
                    }
                }

                ShowNameProcess(PDFDocumentComponents.Properties.Resource.PROCESSLOAD, "dockable panel");
                // Rewinds so the dock layout loader reads the same stream from its start.
                stream.Position = 0;

                // удалить предыдущие окна, а новые добавим потом
                dockPanel.SuspendLayout();
                dockPanel.Hide();
                // The old panel is swapped for a new one and the windows container and tool
                // controls are rebuilt on it.
                RecreateDockPanel();
                InitializeDockableFormComponent();

                // Both maps are emptied before the layout load, because
                // GetContentFromPersistString adds a new DocumentForm for every persisted document
                // window.
                windowsContainer.DocumentFormCollection.Clear();
                documentPresenters.Clear();

                dockPanel.LoadFromXml(stream, deserializeDockContent, false);

                // Pairs the deserialized documents with the recreated tabs by position.
                OpenGraphicsObject(document);

                dockPanel.ResumeLayout(true);

                SetStatusStripVisibility(false, false, PDFDocumentComponents.Properties.Resource.PROCESSREADY);
                xtr.Close();
                stream.Close();

                return true;
            }

            catch (Exception e)
            {
                if (xtr != null)
                {
                    xtr.Close();
                    stream.Close();
                }

                // Every failure is logged and reported only through the false result.
                Log.WriteException(e);

                return false;
            }
        }

        /// <summary>
        /// Gives each DocumentForm recreated by the layout load a new presenter and flow view and
        /// binds the document at the same position: the first form enumerated gets document[0], the
        /// second document[1], and so on. Each form is selected in turn, so after the loop the last
        /// form's key is selected. A database project then opens and docks the database tab.
        /// </summary>
        private void OpenGraphicsObject(GraphicsDocument[] document)
        {
            //восстановление описания из PDT файла каждого документа
            int index = 0;
            foreach (KeyValuePair<Guid, DocumentForm> document1 in windowsContainer.DocumentFormCollection)
            {
                ShowNameProcess(PDFDocumentComponents.Properties.Resource.PROCESSPRESENT, document[index].FileName);

                // каждый новый документ - активный
                DocumentPresenter docPresenter = InitializeDocumentPresenter();
                FlowLayoutDocumentControl currentDoc = new FlowLayoutDocumentControl(docPresenter);
                currentDoc.Dock = System.Windows.Forms.DockStyle.Fill;
                // Selecting the form first makes InitDocument, SetFormTitle and the map updates
                // below use its key.
                indexDocument = document1.Key;

                documentPresenters.Add(selectedDocumentIndexInDocPresenters, docPresenter);
                windowsContainer.DocumentFormCollection[selectedDocumentIndexInDocPresenters].SuspendLayout();
                windowsContainer.DocumentFormCollection[selectedDocumentIndexInDocPresenters].Controls.Add(currentDoc);

                InitDocument(document[index]);
                SetFormTitle();
                // Stamps the shared view type, FlowLayout after a load, onto each restored form.
                windowsContainer.DocumentFormCollection[selectedDocumentIndexInDocPresenters].DocumentViewType = documentViewType;
                windowsContainer.DocumentFormCollection[selectedDocumentIndexInDocPresenters].ResumeLayout(true);
                windowsContainer.DocumentFormCollection[selectedDocumentIndexInDocPresenters].Show();

                if (documentsCountChanged != null)
                {
                    documentsCountChanged(this, new EventArgs());
                }

                index++;
            }

            // открыли проект и внутри - открылась БД
            if (appPresenter.AdditionalProjectType == AdditionalProjectType.Database)
            {
                // Opens the tab and then docks the database window as a document alongside the
                // restored tabs.
                OpenDatabaseTab();

                windowsContainer.DatabaseViewForm.Show(dockPanel, DockState.Document);
            }

            // спрятать окно для того, чтобы при "СОХРАНИТЬ ПРОЕКТ В ФАЙЛ" сделать корректное 
            // сохранение существующих вкладок данного проекта
            windowsContainer.HideOnCloseForm();
        }

        /// <summary>
        /// Восстановить контент (сохраняем текущий вид дата бинда и структура окон не меняется)
        /// </summary>
        /// <param name="persistString"></param>
        /// <returns></returns>
        private IDockContent GetContentFromPersistString(string persistString)
        {
            // открылся проект, необходимо также восстановить DockronizedForm
            if (persistString == typeof(ShelfForm).ToString())
            {
                // Tool windows map to the single instances already held by windowsContainer.
                return windowsContainer.ShelfForm;
            }
            else if (persistString == typeof(FormsForm).ToString())
            {
                return windowsContainer.FormsForm;
            }
            else if (persistString == typeof(PagesForm).ToString())
            {
                return windowsContainer.PagesForm;
            }
            else if (persistString == typeof(PropertiesForm).ToString())
            {
                return windowsContainer.PropertiesForm;
            }
            else if (persistString == typeof(FillingFromDatabaseForm).ToString())
            {
                return windowsContainer.FillingFromDatabaseForm;
            }
            else if (persistString == typeof(DocumentForm).ToString())
            {
                // Each persisted document window becomes a new empty DocumentForm through
                // AddDocument, which also selects it so its key can be returned here.
                AddDocument();
                return windowsContainer.DocumentFormCollection[selectedDocumentIndexInDocPresenters];
            }
            else
            {
                // Any type name not matched above, including the database view's, returns the
                // database view window.
                return windowsContainer.DatabaseViewForm;
            }
        }
        #endregion

        #region ProgressBar

        /// <summary>
        /// Видимость ProgressBar и NameStep
        /// </summary>
        /// <param name="isProgressBar"></param>
        /// <param name="isNameStep"></param>
        private void ShowMessageInSatusStrip(bool isProgressBar, bool isNameStep, string nameProcess)
        {
            // Shows or hides the progress bar and step label, sets the process label to the ready
            // text and repaints it at once.
            progressBarLoadProject.Visible = isProgressBar;
            nameStep.Visible = isNameStep;
            nameProcessForm.Text = PDFDocumentComponents.Properties.Resource.PROCESSREADY;
            nameProcessForm.Update();
        }

        /// <summary>
        /// Показать название процесса и текущего шага
        /// </summary>
        /// <param name="nameProcess"></param>
        /// <param name="nameStep"></param>
        private void ShowNameProcess(string nameProcess, string nameStep)
        {
            // Each call is one progress step. Update repaints the labels immediately, because the
            // save and load loops run on the UI thread without returning to the message loop.
            progressBarLoadProject.Increment(1);
            nameProcessForm.Text = nameProcess;
            nameProcessForm.Update();
            // Step text gets three dots appended, so step Untitled_1 shows as Untitled_1 followed
            // by three dots.
            this.nameStep.Text = nameStep + "...";
            this.nameStep.Update();
        }

        /// <summary>
        /// Видимость ProgressBar и NameStep
        /// </summary>
        /// <param name="isProgressBar"></param>
        /// <param name="isNameStep"></param>
        private void SetStatusStripVisibility(bool isProgressBar, bool isNameStep, string nameProcess)
        {
            // Shows or hides the bar and step label and puts nameProcess in the process label,
            // repainted at once.
            progressBarLoadProject.Visible = isProgressBar;
            nameStep.Visible = isNameStep;
            nameProcessForm.Text = nameProcess;
            nameProcessForm.Update();
        }

        /// <summary>
        /// Инициализация прогрессбара
        /// </summary>
        /// <param name="max"></param>
        private void InitializeMaxProgressBar(int max)
        {
            // Each save or load starts its bar from zero.
            progressBarLoadProject.Value = 0;
            progressBarLoadProject.Minimum = 0;
            progressBarLoadProject.Maximum = max;
        }

        #endregion

        #endregion

        /// <summary>
        /// Makes the selected tab show an image. The document is created, or resized, to the image
        /// size minus one pixel each way at screen DPI, so 800 × 600 gives 799 × 599. A tab is
        /// added only when none exist; the shown name is the image file name without extension, the
        /// image goes to SelectBackground, and FileName is set to the image path last.
        /// </summary>
        public void SelectImage(GraphicsImage image)
        {
            // размер нового изображения
            int width = image.Image.Width - 1;
            int height = image.Image.Height - 1;

            // новый документ создать так, чтобы DPI документа соотв-вал DPI экрана
            // во-первых д.б. минимальный размер т.к. апликация не маштабируема, во-вторых 
            // будут небольшие проблемы с самой программой если dpiDocument > dpiScreen f.e.(600 >96)
            int dpi = (int)CreateGraphics().DpiX;
            // With tabs present, the selected tab is reused even if it already holds another
            // document.
            if (documentPresenters.Count == 0)
            {
                AddNewDocumentIfNeed();
            }

            // если нету ни одного документа - создать документ
            if (documentPresenters[selectedDocumentIndexInDocPresenters].Document == null)
            {
                GraphicsDocument docDefault = new GraphicsDocument(dpi, width, height, false);

                InitDocument(docDefault);

                // A document created here is marked active at once, since no tab switch will do
                // it.
                SetIsActive();
            }
            else
            {
                documentPresenters[selectedDocumentIndexInDocPresenters].Document.SetDocumentSize(dpi, width, height, false);
            }

            windowsContainer.DocumentFormCollection[selectedDocumentIndexInDocPresenters].SuspendLayout();
            // The tab title comes from the image name without extension, for example photo for
            // photo.jpg.
            documentPresenters[selectedDocumentIndexInDocPresenters].Document.TempFileName = Path.GetFileNameWithoutExtension(image.ImageLocation);
            // запись текста в заголовок
            SetFormTitle();

            if (documentsCountChanged != null)
            {
                documentsCountChanged(this, new EventArgs());
            }

            // даст эффект только если документ был настроен (т.е. его уже сохраняли хоть раз)
            SelectBackground(image);

            // пришлось сделать в последнюю очередь (тем более в SelectBackground уже отправляется потомок)
            documentPresenters[selectedDocumentIndexInDocPresenters].Document.FileName = image.ImageLocation;
            windowsContainer.DocumentFormCollection[selectedDocumentIndexInDocPresenters].ResumeLayout(false);
        }

        /// <summary>
        /// Сделать текущий документ активным
        /// </summary>
        private void SetIsActive()
        {
            // Needs the selected presenter to have a document.
            documentPresenters[selectedDocumentIndexInDocPresenters].Document.Active = true;
        }

        private void MainNewForm_Paint(object sender, PaintEventArgs e)
        {
            
        }

        #region Designer

        /// <summary>
        /// Builds the fixed layout: the dock panel fills the upper pane of a horizontal split
        /// container, and the lower, fixed pane is a status strip with the process label, progress
        /// bar and step label, the last two hidden until a save or load. The dock skin is a set of
        /// flat system-colour gradients for tabs and captions. Load and FormClosed are wired here
        /// and the form starts maximised.
        /// </summary>
        private void InitializeComponentForm()
        {
            DockPanelSkin dockPanelSkin1 = new DockPanelSkin();
            AutoHideStripSkin autoHideStripSkin1 = new AutoHideStripSkin();
            DockPanelGradient dockPanelGradient1 = new DockPanelGradient();
            TabGradient tabGradient1 = new TabGradient();
            DockPaneStripSkin dockPaneStripSkin1 = new DockPaneStripSkin();
            DockPaneStripGradient dockPaneStripGradient1 = new DockPaneStripGradient();
            TabGradient tabGradient2 = new TabGradient();
            DockPanelGradient dockPanelGradient2 = new DockPanelGradient();
            TabGradient tabGradient3 = new TabGradient();
            DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new DockPaneStripToolWindowGradient();
            TabGradient tabGradient4 = new TabGradient();
            TabGradient tabGradient5 = new TabGradient();
            DockPanelGradient dockPanelGradient3 = new DockPanelGradient();
            TabGradient tabGradient6 = new TabGradient();
            TabGradient tabGradient7 = new TabGradient();
            this.dockPanel = new DockPanel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.nameStep = new System.Windows.Forms.Label();
            this.nameProcessForm = new System.Windows.Forms.Label();
            this.progressBarLoadProject = new System.Windows.Forms.ProgressBar();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();

            // dockPanel
            this.dockPanel.ActiveAutoHideContent = null;
            this.dockPanel.BackColor = System.Drawing.SystemColors.HighlightText;
            this.dockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockPanel.DockBackColor = System.Drawing.SystemColors.Control;
            this.dockPanel.DockBottomPortion = 150D;
            this.dockPanel.DockLeftPortion = 200D;
            this.dockPanel.DockRightPortion = 200D;
            this.dockPanel.DockTopPortion = 150D;
            this.dockPanel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((byte)(0)));
            this.dockPanel.Location = new System.Drawing.Point(0, 0);
            this.dockPanel.Name = "dockPanel";
            this.dockPanel.RightToLeftLayout = true;
            this.dockPanel.Size = new System.Drawing.Size(906, 571);
            dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = System.Drawing.SystemColors.Control;
            tabGradient1.StartColor = System.Drawing.SystemColors.Control;
            tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            autoHideStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            dockPaneStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
            tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = System.Drawing.SystemColors.Control;
            tabGradient5.StartColor = System.Drawing.SystemColors.Control;
            tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = System.Drawing.Color.Transparent;
            tabGradient7.StartColor = System.Drawing.Color.Transparent;
            tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            this.dockPanel.Theme.Skin.AutoHideStripSkin = dockPanelSkin1.AutoHideStripSkin;
            this.dockPanel.Theme.Skin.DockPaneStripSkin = dockPanelSkin1.DockPaneStripSkin;
            this.dockPanel.TabIndex = 6;

            // splitContainer1
            this.splitContainer1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            // Panel2 keeps its size when the window resizes, so only the dock panel grows.
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.dockPanel);
            this.splitContainer1.Panel2.AccessibleRole = System.Windows.Forms.AccessibleRole.StatusBar;
            this.splitContainer1.Panel2.BackColor = System.Drawing.SystemColors.MenuBar;
            this.splitContainer1.Panel2.Controls.Add(this.nameStep);
            this.splitContainer1.Panel2.Controls.Add(this.nameProcessForm);
            this.splitContainer1.Panel2.Controls.Add(this.progressBarLoadProject);
            this.splitContainer1.Size = new System.Drawing.Size(906, 597);
            // A splitter at 571 of 597 pixels, with its 1-pixel width, leaves a 25-pixel status
            // strip.
            this.splitContainer1.SplitterDistance = 571;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 0;

            // nameStep
            this.nameStep.AutoSize = true;
            this.nameStep.Location = new System.Drawing.Point(285, 6);
            this.nameStep.Name = "nameStep";
            this.nameStep.Size = new System.Drawing.Size(55, 13);
            this.nameStep.TabIndex = 3;
            this.nameStep.Text = "nameStep";
            this.nameStep.Visible = false;

            // nameProcessForm
            this.nameProcessForm.AutoSize = true;
            this.nameProcessForm.Location = new System.Drawing.Point(15, 6);
            this.nameProcessForm.Name = "nameProcess";
            this.nameProcessForm.Size = new System.Drawing.Size(0, 13);
            this.nameProcessForm.TabIndex = 2;

            // progressBarLoadProject
            this.progressBarLoadProject.Location = new System.Drawing.Point(90, 3);
            this.progressBarLoadProject.Name = "progressBar";
            this.progressBarLoadProject.Size = new System.Drawing.Size(192, 19);
            this.progressBarLoadProject.TabIndex = 1;
            this.progressBarLoadProject.Visible = false;

            // MainNewForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(906, 597);
            this.Controls.Add(this.splitContainer1);
            this.Name = "MainNewForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            // Startup logic runs from OnFormLoad once the form is first shown.
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnFormClosed);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Пересоздать компонент dockPanel
        /// </summary>
        private void RecreateDockPanel()
        {
            // Removes the control at index 0 of the upper pane, the current dock panel, and builds
            // a new panel configured much like the one in InitializeComponentForm, so a project
            // layout can be loaded into an empty panel. The dockPanel field then refers to the new
            // panel.
            this.splitContainer1.SuspendLayout();
            this.splitContainer1.Panel1.Controls.RemoveAt(0);

            DockPanelSkin dockPanelSkin1 = new DockPanelSkin();
            AutoHideStripSkin autoHideStripSkin1 = new AutoHideStripSkin();
            DockPanelGradient dockPanelGradient1 = new DockPanelGradient();
            TabGradient tabGradient1 = new TabGradient();
            DockPaneStripSkin dockPaneStripSkin1 = new DockPaneStripSkin();
            DockPaneStripGradient dockPaneStripGradient1 = new DockPaneStripGradient();
            TabGradient tabGradient2 = new TabGradient();
            DockPanelGradient dockPanelGradient2 = new DockPanelGradient();
            TabGradient tabGradient3 = new TabGradient();
            DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new DockPaneStripToolWindowGradient();
            TabGradient tabGradient4 = new TabGradient();
            TabGradient tabGradient5 = new TabGradient();
            DockPanelGradient dockPanelGradient3 = new DockPanelGradient();
            TabGradient tabGradient6 = new TabGradient();
            TabGradient tabGradient7 = new TabGradient();
            this.dockPanel = new DockPanel();

            this.dockPanel.ActiveAutoHideContent = null;
            this.dockPanel.BackColor = System.Drawing.SystemColors.HighlightText;
            this.dockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockPanel.DockBackColor = System.Drawing.SystemColors.Control;
            this.dockPanel.DockBottomPortion = 150D;
            this.dockPanel.DockLeftPortion = 200D;
            this.dockPanel.DockRightPortion = 200D;
            this.dockPanel.DockTopPortion = 150D;
            this.dockPanel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((byte)(0)));
            this.dockPanel.Location = new System.Drawing.Point(0, 0);
            this.dockPanel.Name = "dockPanel";
            this.dockPanel.RightToLeftLayout = true;
            this.dockPanel.Size = new System.Drawing.Size(906, 597);
            dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = System.Drawing.SystemColors.Control;
            tabGradient1.StartColor = System.Drawing.SystemColors.Control;
            tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = System.Drawing.SystemColors.Control;
            tabGradient5.StartColor = System.Drawing.SystemColors.Control;
            tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = System.Drawing.Color.Transparent;
            tabGradient7.StartColor = System.Drawing.Color.Transparent;
            tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            this.dockPanel.Theme.Skin.AutoHideStripSkin = dockPanelSkin1.AutoHideStripSkin;
            this.dockPanel.Theme.Skin.DockPaneStripSkin = dockPanelSkin1.DockPaneStripSkin;
            this.dockPanel.TabIndex = 6;

            // The new panel takes the place of the removed one in the upper pane.
            this.splitContainer1.Panel1.Controls.Add(this.dockPanel);
            this.splitContainer1.ResumeLayout(false);
        }

        #endregion

        #region UpdateDatabase

        /// <summary>
        /// The explicit IMainAppView members forward to the Form's own IsDisposed, Icon, Activate,
        /// Focus and Close, so code that holds only the interface can drive the window.
        /// </summary>
        bool IMainAppView.IsDisposed
        {
            get { return IsDisposed; }
        }

        System.Drawing.Icon IMainAppView.Icon
        {
            get { return Icon; }
            set { Icon = value; }
        }

        void IMainAppView.Activate()
        {
            Activate();
        }

        bool IMainAppView.Focus()
        {
            return Focus();
        }

        void IMainAppView.Close()
        {
            Close();
        }

        #endregion
    }
}
