using PDFDocumentComponents;
using System;
using System.Collections.Generic;
using System.Linq;
using WeifenLuo.WinFormsUI.Docking;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Окна.
    /// </summary>
    internal class WindowsContainer
    {
        #region Fields
        /// <summary>
        /// Keyed by Guid; ShowForms docks every entry as a document tab, in dictionary enumeration
        /// order.
        /// </summary>
        private System.Collections.Generic.Dictionary<Guid, DocumentForm> documentFormCollection =
            new System.Collections.Generic.Dictionary<Guid, DocumentForm>();

        /// <summary>
        /// Every tool window is docked into this single panel, given once in the constructor.
        /// </summary>
        private WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel;
        private PropertiesForm propertiesForm;
        private ShelfForm shelfForm;
        private FormsForm formsForm;
        private PagesForm pagesForm;
        private FoldersForm foldersForm;
        private ViewImageForm viewImageForm;
        private FiltersForm filtersForm;
        private FillingFromDatabaseForm fillingFromDatabaseForm;
        private DatabaseViewForm databaseViewForm;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of<see cref="WindowsContainer"/> class.
        /// </summary>
        /// <param name="dockPanel">The dock panel.</param>
        public WindowsContainer(WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel)
        {
            this.dockPanel = dockPanel;
        }
        #endregion
        #region Properties

        #region Photo Forms
        /// <summary>
        /// Gets or sets the filters form.
        /// </summary>
        /// <value>The filters form.</value>
        public FiltersForm FiltersForm
        {
            get { return this.filtersForm; }
            set { this.filtersForm = value; }
        }

        /// <summary>
        /// Gets or sets the folders form.
        /// </summary>
        /// <value>The folders form.</value>
        public FoldersForm FoldersForm
        {
            get { return this.foldersForm; }
            set { this.foldersForm = value; }
        }

        /// <summary>
        /// Gets or sets the view image form.
        /// </summary>
        /// <value>The view image form.</value>
        public ViewImageForm ViewImageForm
        {
            get { return this.viewImageForm; }
            set { this.viewImageForm = value; }
        }
        #endregion
        /// <summary>
        /// Gets or sets the properties form.
        /// </summary>
        /// <value>The properties form.</value>
        public PropertiesForm PropertiesForm
        {
            get { return this.propertiesForm; }
            set { this.propertiesForm = value; }
        }

        /// <summary>
        /// Gets or sets the shelf form.
        /// </summary>
        /// <value>The shelf form.</value>
        public ShelfForm ShelfForm
        {
            get { return this.shelfForm; }
            set { this.shelfForm = value; }
        }

        /// <summary>
        /// Gets or sets the forms form.
        /// </summary>
        /// <value>The forms form.</value>
        public FormsForm FormsForm
        {
            get { return this.formsForm; }
            set { this.formsForm = value; }
        }

        /// <summary>
        /// Gets or sets the pages form.
        /// </summary>
        /// <value>The pages form.</value>
        public PagesForm PagesForm
        {
            get { return this.pagesForm; }
            set { this.pagesForm = value; }
        }

        /// <summary>
        /// Gets or sets the filling from database form.
        /// </summary>
        /// <value>The filling from database form.</value>
        public FillingFromDatabaseForm FillingFromDatabaseForm
        {
            get { return this.fillingFromDatabaseForm; }
            set { this.fillingFromDatabaseForm = value; }
        }

        /// <summary>
        /// Gets or sets the database view form.
        /// </summary>
        /// <value>The database view form.</value>
        public DatabaseViewForm DatabaseViewForm
        {
            get { return this.databaseViewForm; }
            set { this.databaseViewForm = value; }
        }

        /// <summary>
        /// Gets the document form collection.
        /// </summary>
        /// <value>The document form collection.</value>
        public Dictionary<Guid, DocumentForm> DocumentFormCollection
        {
            get { return this.documentFormCollection; }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Initializes the pages form.
        /// </summary>
        public void InitializePagesForm()
        {
           this.pagesForm = new PagesForm();
        }

        /// <summary>
        /// Initializes the photo forms.
        /// </summary>
        public void InitializePhotoForms()
        {
            this.foldersForm = new FoldersForm();
            this.viewImageForm = new ViewImageForm();
            this.filtersForm = new FiltersForm();
        }
        /// <summary>
        /// Initializes the filling from database.
        /// </summary>
        public void InitializeFillingFromDatabase()
        {
            this.fillingFromDatabaseForm = new FillingFromDatabaseForm();
        }
        /// <summary>
        /// Initializes the forms.
        /// </summary>
        public void InitializeForms()
        {
            this.formsForm = new FormsForm();
        }
        /// <summary>
        /// Initializes the shelf.
        /// </summary>
        public void InitializeShelf()
        {
            this.shelfForm = new ShelfForm();
        }
        /// <summary>
        /// Initializes the properties.
        /// </summary>
        public void InitializeProperties()
        {
            this.propertiesForm = new PropertiesForm();
        }

        /// <summary>
        /// Initializes the database view.
        /// </summary>
        public void InitializeDatabaseView()
        {
            this.databaseViewForm = new DatabaseViewForm();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Shows the filters form.
        /// </summary>
        /// <param name="type">The type.</param>
        public void ShowFiltersForm(FiltersType type)
        {
            // A null filters form means InitializePhotoForms was never called; the request is then
            // ignored rather than throwing.
            if (this.FiltersForm != null)
            {
                // The panel for the chosen filter is added before the window is shown, so the user
                // sees it at once.
                this.FiltersForm.AddFilterPanel(type);
                this.FiltersForm.Show(this.dockPanel, DockState.DockRight);
            }
        }

        /// <summary>
        /// Hides the filters form.
        /// </summary>
        public void HideFiltersForm()
        {
            if (this.FiltersForm!=null)
            {
                // The panel is removed before hiding, so the next ShowFiltersForm starts with only
                // the panel it asks for.
                this.FiltersForm.RemoveFilterPanel();
                this.FiltersForm.Hide();
            }
        }
        /// <summary>
        /// Makes all forms hide on close.
        /// </summary>
        public void HideOnCloseForm()
        {
            // With HideOnClose the close button hides a window instead of disposing it, so the
            // same instance can be shown again later. PagesForm is not switched here, so closing
            // it disposes it.
            if (this.FormsForm != null)
            {
                this.FormsForm.HideOnClose = true;
            }
            if (this.FiltersForm != null)
            {
                this.FiltersForm.HideOnClose = true;
            }
            if (this.FoldersForm != null)
            {
                this.FoldersForm.HideOnClose = true;
            }
            if (this.ViewImageForm != null)
            {
                this.ViewImageForm.HideOnClose = true;
            }
            if (this.PropertiesForm != null)
            {
                this.PropertiesForm.HideOnClose = true;
            }
            if (this.ShelfForm != null)
            {
                this.ShelfForm.HideOnClose = true;
            }
            if (this.FillingFromDatabaseForm != null)
            {
                this.FillingFromDatabaseForm.HideOnClose = true;
            }
            if (this.DatabaseViewForm != null)
            {
                this.DatabaseViewForm.HideOnClose = true;
            }
        }
        /// <summary>
        /// Loads this instance.
        /// </summary>
        public void Load()
        {
            // Windows are first placed in the panel and only then switched to hide on close; each
            // Initialize method must be called before Load, otherwise that window is skipped.
            this.ShowForms();
            this.HideOnCloseForm();
        }

        /// <summary>
        /// Shows the forms.
        /// </summary>
        private void ShowForms()
        {
            // Show order sets the placement: windows sharing a dock side are added to it in the
            // order they are shown here.
            if (this.PagesForm != null)
            {
                this.PagesForm.Show(this.dockPanel, DockState.DockLeft);
            }
            foreach(var documentForm in DocumentFormCollection)
            {
                documentForm.Value.Show(this.dockPanel, DockState.Document);
            }
           
            if (this.FiltersForm != null)
            {
                // The filters window is shown and hidden straight away, so it already has a place
                // on the right side when ShowFiltersForm brings it back.
                this.FiltersForm.Show(this.dockPanel,DockState.DockRight);
                this.FiltersForm.Hide();
            }
            if (this.ViewImageForm != null)
            {
                this.ViewImageForm.Show(this.dockPanel, DockState.DockBottom);
            }
            if (this.FoldersForm != null)
            {
                this.FoldersForm.Show(this.dockPanel, DockState.DockLeft);
            }
            if (this.PropertiesForm != null)
            {
                this.PropertiesForm.Show(this.dockPanel,DockState.DockRight);
            }
            if (this.ShelfForm != null)
            {
                this.ShelfForm.Show(this.dockPanel, DockState.DockRight);
            }
            if (this.FormsForm!=null)
            {
                this.FormsForm.Show(this.dockPanel,DockState.DockLeft);
            }
            if (this.FillingFromDatabaseForm != null)
            {
                this.FillingFromDatabaseForm.Show(this.dockPanel,DockState.DockBottom);
            }
            if (this.DatabaseViewForm != null)
            {
                // The database view opens as a document tab beside the document forms, not as a
                // side window.
                this.DatabaseViewForm.Show(this.dockPanel,DockState.Document);
            }
        }
        #endregion
    }
}
