/*
 * Main application window that shows open documents as tabs of a dragging tab control, with an
 * optional database tab, side panels for pages, forms, shelf and text properties, and a
 * collapsible filling-from-database panel under the documents. Each document tab owns one
 * DocumentPresenter in docPresenterList, kept in tab order with the database tab skipped.
 * selectedDocumentTabIndex and selectedDocFormTabIndex record where the current document tab and
 * the database tab sit, so tab indices can be mapped to list indices. Every document-creating path
 * first makes sure a document tab is selected, then builds a GraphicsDocument and binds it to that
 * tab through InitDocument, which wires events and refreshes menus, thumbnails and the properties
 * grid. Selection changes, drag reordering and closing all go through handlers that keep the
 * indices and the list in step, while startup work and files sent by other processes arrive
 * through the Load handler and WM_COPYDATA.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;

namespace PDFDocumentComponents
{
    public partial class MainForm : Form, IDockableAppView, IMainAppView
	{
		/// <summary>
		/// Win32 message that carries a COPYDATASTRUCT from another process; WndProc also requires
		/// the structure's dwData field to equal this same value before it treats the payload as a
		/// file path.
		/// </summary>
		private const int WM_COPYDATA = 0x004A;

		/// <summary>
		/// Tab index of the database tab in mainTabControl while it is open, -1 otherwise;
		/// GetDocPresenterIndex subtracts one from any document tab index to its right.
		/// </summary>
		private int selectedDocFormTabIndex = -1;
		/// <summary>
		/// Tab index, not list index, of the most recently selected document tab. It is kept while
		/// the database tab is selected so CloseDatabaseTab can return to it, and is -1 when there
		/// is none.
		/// </summary>
		private int selectedDocumentTabIndex = -1;
		/// <summary>
		/// One presenter per document tab in the same left-to-right order, with no entry for the
		/// database tab; MoveDocumentPresenter reorders it when tabs are dragged.
		/// </summary>
		private List<DocumentPresenter> docPresenterList = new List<DocumentPresenter>();
		/// <summary>
		/// View style applied to the selected document tab; the selection handler sets it to None
		/// for a moment so that ChangeDocumentView rebuilds the view for the newly selected tab.
		/// </summary>
		private DocumentViewType docViewType = DocumentViewType.FlowLayout;
		#region Database
		private TabPage databaseTabPage; //contained DatabaseView Control
		private DatabaseView databaseView1;
		/// <summary>
		/// Backing value for IsDatabaseOpened; changed through that property so the view-state
		/// event fires.
		/// </summary>
		private bool isDatabaseOpened = false;
		#endregion

        #region Events
        public event EventHandler OnDocumentViewChanged;
        public event EventHandler OnDocumentChanged;
		public event EventHandler OnDatabaseTabPageViewStateChanged;
        public event EventHandler OnDocumentsCountChanged;
		public event EventHandler OnSelectedTabChanged;
		#endregion

		/// <summary>
		/// Startup path handed to the constructor and handled in the Load handler; an empty string
		/// means nothing to open.
		/// </summary>
		private string commandLine = string.Empty;
		private MenuAndToolbarPresenter menuAndToolbarPresenter;
		/// <summary>
		/// Filled when an .ini path is processed and then read by CreateDocumentFromPrinter, which
		/// needs it set.
		/// </summary>
		private DocumentProperties docProperties;

		private System.ComponentModel.IContainer components;
		private SplitContainer rightSplitContainer;
		private SplitContainer leftSplitContainer;
		//Tabs
		private DraggingTabControl mainTabControl;
		private TableLayoutPanel docsTableLayoutPanel;
		private FillingFromDatabasePanel fillingFromDatabasePanel;
		private TabControl leftTabControl;
		private TabPage formsTabPage;
		private TabPage pagesTabPage;
		private TabControl rightTabControl;
		private TabPage shelfTabPage;
		private TabPage propertiesTabPage;
		//Components
		private ThumbnailPanel thumbnailComponents;
		private Shelf shelfComponent;
		private Forms formsComponent;
		private TextPropertiesGrid textPropertiesGridComponent;
		//Presenters
		private MainAppPresenter mainAppPresenter;
		#region Construction
		/// <summary>
		/// Builds the presenter and gives it this view before InitializeComponent, because the
		/// steps after the designer code read the presenter's Project and feature flags to remove
		/// or fill the side tabs. Features that are not included have their tab pages removed
		/// outright, while included ones that the saved settings mark as hidden go through the same
		/// Hide methods used at run time. The command line is only stored here and is opened later
		/// by the Load handler.
		/// </summary>
		public MainForm(string commandLine, IAboutProgram aboutProgram, IPropertiesSettingsPresenter properties, ProjectType project,
			AdditionalProjectType additionalProjectType, UserInterface userInterface)
        {
			mainAppPresenter = new MainAppPresenter(project, additionalProjectType, userInterface);
			mainAppPresenter.Properties = properties;
			mainAppPresenter.AboutProgram = aboutProgram;
			mainAppPresenter.AppView = this;
			mainAppPresenter.LoadRecentFiles();
			InitializeComponent();

			#region Components and menu, toolbar presenters
			if (mainAppPresenter.Project == ProjectType.FillerPilot)
			{
				// For FillerPilot the right tab control is taken out and the splitter is pushed
				// one pixel short of the right edge and fixed, leaving no usable right panel.
				this.rightSplitContainer.Panel2.Controls.Remove(this.rightTabControl);
				this.rightSplitContainer.SplitterDistance = this.rightSplitContainer.Width - this.rightSplitContainer.SplitterWidth - 1;
				this.rightSplitContainer.IsSplitterFixed = true;
			}

			// The database tab page and the filling panel's data source are set up only when the
			// project includes a database; databaseTabPage stays null otherwise.
			if (mainAppPresenter.DatabaseIncluded)
			{
				this.InitializeDatabaseTabs();
				this.fillingFromDatabasePanel.AppPresenter = mainAppPresenter;
				this.fillingFromDatabasePanel.Database = mainAppPresenter.Database;
			}

			this.InitializeTabs();
			Text = aboutProgram.AssemblyProduct;
			InitializeThumbnail();

			if (mainAppPresenter.ShelfIncluded)
			{
				this.InitializeShelf();
			}
			else
			{
				this.rightTabControl.Controls.Remove(shelfTabPage);
			}

			if (mainAppPresenter.FormsIncluded)
			{
				this.InitializeForms();
			}
			else
			{
				this.leftTabControl.Controls.Remove(this.formsTabPage);
			}

			if (mainAppPresenter.TextPropertiesIncluded)
			{
				this.InitializeTextPropertiesGridControl();
			}
			else
			{
				this.rightTabControl.Controls.Remove(this.propertiesTabPage);
			}

            // The pages tab is always built, so only the setting is checked; the other panels are
            // hidden only when included, since an excluded panel's page has already been removed.
            if (!mainAppPresenter.Properties.PagesIsNotHidden)
            {
                this.PagesHide();
            }

            if (mainAppPresenter.ShelfIncluded && !mainAppPresenter.Properties.ShelfIsNotHidden)
            {
                this.ShelfHide();
            }

            if (mainAppPresenter.FormsIncluded && !mainAppPresenter.Properties.FormsIsNotHidden)
            {
                this.FormsHide();
            }

            if (mainAppPresenter.TextPropertiesIncluded && !mainAppPresenter.Properties.PropertiesIsNotHidden)
            {
                this.PropertiesHide();
            }

			// Created only after every optional component exists and has been hidden as
			// configured, so the first full refresh sees the final layout.
			menuAndToolbarPresenter = new MenuAndToolbarPresenter(mainAppPresenter, this);
			this.menuAndToolbarPresenter.UpdateToolbarAndMenu(true, true, true, true);
			UpdateTextPropertiesGridControl();
			// Right-click menus and tab drags are wired here rather than in InitializeComponent.
			mainTabControl.MouseDown += new MouseEventHandler(MainTabControl_MouseDown);
			mainTabControl.BeforeTabMoved += new EventHandler(mainTabControl_BeforeTabMoved);
			#endregion

			this.commandLine = commandLine;
        }
		#endregion
		#region IMainAppView Members
		bool IMainAppView.IsDisposed
		{
			get { return IsDisposed; }
		}
		Icon IMainAppView.Icon
		{
			get { return this.Icon; }
			set { this.Icon = value; }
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
		#region Components Constructions
		/// <summary>
		/// Creates the shelf list view inside its tab page under suspended layout so the property
		/// changes cause one layout pass, then gives it the presenter before calling Open.
		/// </summary>
		private void InitializeShelf()
		{
			this.shelfComponent = new Shelf();
			SuspendLayout();
			this.shelfTabPage.SuspendLayout();
			this.shelfTabPage.Controls.Add(this.shelfComponent);
			this.shelfComponent.AllowDrop = true;
			this.shelfComponent.BackColor = System.Drawing.Color.Lavender;
			this.shelfComponent.Dock = System.Windows.Forms.DockStyle.Fill;
			this.shelfComponent.LabelEdit = true;
			this.shelfComponent.MultiSelect = false;
			this.shelfComponent.Name = "shelfComponent";
			this.shelfComponent.SmallImageList = mainAppPresenter.SmallImageList;
			this.shelfComponent.TabIndex = 1;
			this.shelfComponent.UseCompatibleStateImageBehavior = false;
			this.shelfComponent.View = System.Windows.Forms.View.List;
			this.shelfTabPage.ResumeLayout(false);
			this.shelfTabPage.PerformLayout();
			ResumeLayout(false);
			this.shelfComponent.MainAppPresenter = mainAppPresenter;
			this.shelfComponent.Open();
		}

		/// <summary>
		/// Same pattern as the shelf: the forms list is placed and laid out, then receives the
		/// presenter and is opened.
		/// </summary>
		private void InitializeForms()
		{
			this.formsComponent = new Forms();
			SuspendLayout();
			this.formsTabPage.SuspendLayout();
			this.formsTabPage.Controls.Add(this.formsComponent);
			this.formsComponent.Dock = DockStyle.Fill;
			this.formsComponent.Name = "formsComponent";
			this.formsComponent.TabIndex = 0;
			this.formsTabPage.ResumeLayout(false);
			this.formsTabPage.PerformLayout();
			ResumeLayout(false);

			this.formsComponent.MainAppPresenter = mainAppPresenter;
			this.formsComponent.Open();
		}

		/// <summary>
		/// The thumbnail panel is always created; it receives its DocumentPresenter later, each
		/// time a document tab is bound or selected.
		/// </summary>
		private void InitializeThumbnail()
		{
			this.thumbnailComponents = new ThumbnailPanel();
			SuspendLayout();
			this.pagesTabPage.SuspendLayout();
			this.pagesTabPage.Controls.Add(this.thumbnailComponents);
			this.thumbnailComponents.Dock = DockStyle.Fill;
			this.thumbnailComponents.Name = "thumbnailComponents";
			this.thumbnailComponents.TabIndex = 0;
			this.pagesTabPage.ResumeLayout(false);
			this.pagesTabPage.PerformLayout();
			ResumeLayout(false);
		}

		/// <summary>
		/// Creates the text properties grid; its DocumentPresenter and UIElements are supplied
		/// afterwards by UpdateTextPropertiesGridControl.
		/// </summary>
		private void InitializeTextPropertiesGridControl()
		{
			this.textPropertiesGridComponent = new TextPropertiesGrid();
			SuspendLayout();
			this.propertiesTabPage.SuspendLayout();
			this.propertiesTabPage.Controls.Add(this.textPropertiesGridComponent);
			this.textPropertiesGridComponent.Dock = DockStyle.Fill;
			this.textPropertiesGridComponent.Location = new System.Drawing.Point(3, 3);
			this.textPropertiesGridComponent.Name = "textPropertiesGridComponent";
			this.textPropertiesGridComponent.Size = new System.Drawing.Size(135, 565);
			this.textPropertiesGridComponent.TabIndex = 0;
			this.propertiesTabPage.ResumeLayout(false);
			this.propertiesTabPage.PerformLayout();
			ResumeLayout(false);

			this.textPropertiesGridComponent.MainAppPresenter = this.mainAppPresenter;
		}


		/// <summary>
		/// Feeds the properties grid with the selected document and the selected elements of its
		/// current page. The elements are passed only when UIElementUtilities.IsTexts accepts them,
		/// otherwise the grid gets null. With exactly one such element, the static Format settings
		/// receive the project, that element's name and the names of all other text fields, e.g.
		/// fields A, B and C with B selected give ObjectName B and TextNameList [A, C].
		/// </summary>
		private void UpdateTextPropertiesGridControl()
		{
			// Nothing to do when the grid was not built because the project excludes text
			// properties.
			if (this.textPropertiesGridComponent == null)
				return;

			DocumentPresenter docPresenter = mainAppPresenter.SelectedDocumentPresenter;
			textPropertiesGridComponent.DocumentPresenter = docPresenter;
			if (docPresenter == null)
			{
				return;
			}

			List<UIElement> currentPageSelectedElements = null;
			if (docPresenter.GetCurrentPagePresenter() != null)
			{
				currentPageSelectedElements = docPresenter.GetCurrentPagePresenter().GetSelectedElements();
				if (currentPageSelectedElements != null && !UIElementUtilities.IsTexts(currentPageSelectedElements))
				{
					currentPageSelectedElements = null;
				}
			}
			textPropertiesGridComponent.UIElements = currentPageSelectedElements;

			if (currentPageSelectedElements != null && 1 == currentPageSelectedElements.Count)
			{
				Format.ProjectType = mainAppPresenter.Project;
				// The single selected element's body is read as a TextBlockWithCarriage to get its
				// field name.
				string name = (currentPageSelectedElements[0].Body as TextBlockWithCarriage).Name;
				Format.ObjectName = name;
				List<string> textNameList = docPresenter.Document.GetAllTextFieldsName();
				textNameList.Remove(name);
				Format.TextNameList = textNameList;
			}
		}

		#endregion
		#region Properties
		public MainAppPresenter MainAppPresenter { get { return this.mainAppPresenter; } }
		public DocumentViewType DocumentViewType { get { return docViewType; } }
		/// <summary>
		/// Returns null when no documents exist, no document tab has been recorded, or the database
		/// tab is the selected tab; otherwise maps the recorded document tab index to its list
		/// index.
		/// </summary>
		public DocumentPresenter SelectedDocumentPresenter
		{
			get
			{
				if (0 == docPresenterList.Count || -1 == this.selectedDocumentTabIndexInDocPresenters || 
					mainTabControl.SelectedIndex == selectedDocFormTabIndex)
				{
					return null;
				}
				return docPresenterList[this.selectedDocumentTabIndexInDocPresenters];
			}
		}
		public ToolbarCustomization ToolbarCustomization
		{
			get
			{
				return menuAndToolbarPresenter.ToolbarCustomization;
			}
			set
			{
				menuAndToolbarPresenter.ToolbarCustomization = value;
			}
		}
		/// <summary>
		/// Gets opened database status.
		/// </summary>
		public bool IsDatabaseOpened
		{
			get { return this.isDatabaseOpened; }
			// Raises OnDatabaseTabPageViewStateChanged only on an actual change, so assigning the
			// same value again is silent.
			set
			{
				if (this.isDatabaseOpened == value)
					return;

				this.isDatabaseOpened = value;
				if (this.OnDatabaseTabPageViewStateChanged != null)
					this.OnDatabaseTabPageViewStateChanged(this, new EventArgs());
			}
		}
		/// <summary>
		/// Gets a value indicating whether the filling from database panel is opened.
		/// </summary>
		public bool IsFillingFromDatabasePanelOpened
		{
			// Reflects the panel's Visible flag, which OpenFillingFromDatabasePanel and
			// CloseFillingFromDatabasePanel toggle.
			get { return this.fillingFromDatabasePanel.Visible; }
		}
		/// <summary>
		/// Lists the saved file names of open documents in tab order; documents that have only
		/// their temporary Untitled_ name, or presenters with no document, are left out.
		/// </summary>
		public List<string> OpenedDocuments
		{
			get
			{
				List<string> result = new List<string>(docPresenterList.Count);
				for(int i = 0; i < docPresenterList.Count; i++)
				{
					GraphicsDocument doc = docPresenterList[i].Document;
					if (doc != null && !string.IsNullOrEmpty(doc.FileName))
					{
						result.Add(doc.FileName);
					}
				}

				return result;
			}
		}
		/// <summary>
		/// Returns the live list itself, so changes made through it show up in this form's
		/// bookkeeping.
		/// </summary>
		public List<DocumentPresenter> DocumentPresentersList
		{
			get { return this.docPresenterList; }
		}
		/// <summary>
		/// Derived from the Tag of the currently selected tab page; see GetTabType.
		/// </summary>
		public TabType SelectedTabType
		{
			get 
			{
				TabType tabType = GetTabType(mainTabControl.SelectedIndex);
				return tabType;
			}
		}
		/// <summary>
		/// List index of the recorded document tab, e.g. with tabs [Doc, Database, Doc] and the
		/// last tab recorded, tab index 2 maps to list index 1.
		/// </summary>
		private int selectedDocumentTabIndexInDocPresenters
		{
			get
			{
				int docPresenterIndex = GetDocPresenterIndex(this.selectedDocumentTabIndex);
				return docPresenterIndex;
			}
		}
		#endregion
		#region Public members

		public void OpenForms()
		{
			if (formsComponent != null)
			{
				formsComponent.Open();
			}
		}

		public void PutElementOnShelf(UIElement element)
		{
			if (this.shelfComponent != null)
			{
				this.shelfComponent.PutElementOnShelf(element);
			}
		}
		public void PutElementsOnShelf(List<UIElement> elements)
		{
			if (this.shelfComponent != null)
			{
				this.shelfComponent.PutElementsOnShelf(elements);
			}
		}

		/// <summary>
		/// Takes a list index and turns it into a tab index by stepping over the database tab when
		/// it sits at or before that position: with the database tab at 0, list index 0 selects tab
		/// 1. Setting SelectedIndex runs the selection handler, which does the rest.
		/// </summary>
		public void SetSelectedDocument(int index)
		{
			if (-1 != this.selectedDocFormTabIndex && this.selectedDocFormTabIndex <= index)
			{
				index++; 
			}
			mainTabControl.SelectedIndex = index;
		}

		/// <summary>
		/// Shows the panel only when a document tab has been recorded. The table's layout is
		/// suspended across the Visible and IsCollapsed changes so the row resizing done by the
		/// collapsed-state handler and the show happen in one layout pass, followed by an immediate
		/// repaint.
		/// </summary>
		public void OpenFillingFromDatabasePanel()
		{
			if (this.IsFillingFromDatabasePanelOpened)
				return;

			if (-1 == this.selectedDocumentTabIndex)
				return;

			docsTableLayoutPanel.SuspendLayout();
			this.fillingFromDatabasePanel.Visible = true;
			this.fillingFromDatabasePanel.IsCollapsed = false;
			docsTableLayoutPanel.ResumeLayout(false);
			docsTableLayoutPanel.PerformLayout();
			docsTableLayoutPanel.Refresh();
		}
		/// <summary>
		/// Mirror of the open method: the panel is collapsed first so its rows shrink to zero, then
		/// hidden.
		/// </summary>
		public void CloseFillingFromDatabasePanel()
		{
			if (!this.IsFillingFromDatabasePanelOpened)
				return;

			docsTableLayoutPanel.SuspendLayout();
			this.fillingFromDatabasePanel.IsCollapsed = true;
			this.fillingFromDatabasePanel.Visible = false;
			docsTableLayoutPanel.ResumeLayout(false);
			docsTableLayoutPanel.PerformLayout();
			docsTableLayoutPanel.Refresh();
		}
		/// <summary>
		/// Sizes rows 1 (the panel) and 2 (a spacer) of the document table; row 0, holding the
		/// tabs, is a 100% row and takes what is left. Collapsed, both rows get zero height.
		/// Expanded, row 1 is the panel height plus 6 and row 2 is 7, so the designer's panel
		/// height of 29 gives the 35 and 7 set in InitializeComponent.
		/// </summary>
		private void fillingFromDatabasePanel_IsCollapsedChanged(object sender, EventArgs e)
		{
			if (this.fillingFromDatabasePanel.IsCollapsed)
			{
				this.docsTableLayoutPanel.RowStyles[1] = new RowStyle(SizeType.Absolute, 0);
				this.docsTableLayoutPanel.RowStyles[2] = new RowStyle(SizeType.Absolute, 0);
			}
			else
			{
				this.docsTableLayoutPanel.RowStyles[1] = new RowStyle(SizeType.Absolute, this.fillingFromDatabasePanel.Height + 6);
				this.docsTableLayoutPanel.RowStyles[2] = new RowStyle(SizeType.Absolute, 7);
			}
		}

		/// <summary>
		/// Hides the filling panel while the database is in view when the settings show it for
		/// documents. An open database tab is just selected; otherwise it is appended as the last
		/// tab, selected, and its index recorded before IsDatabaseOpened turns true and raises the
		/// view-state event. databaseTabPage exists only when the project includes a database.
		/// </summary>
		public void OpenDatabaseTab()
		{
			if (mainAppPresenter.Properties.ShowFillingFromDatabasePanel)
			{
				CloseFillingFromDatabasePanel();
			}

			if (this.IsDatabaseOpened)
			{
				mainTabControl.SelectedTab = databaseTabPage;
				selectedDocFormTabIndex = mainTabControl.SelectedIndex;
				return;
			}
			ShowDatabaseTabPage();
			mainTabControl.SelectedTab = databaseTabPage;
			selectedDocFormTabIndex = mainTabControl.SelectedIndex;
			IsDatabaseOpened = true;
		}
		/// <summary>
		/// Acts only when the database tab is open and is the selected tab. It removes the page,
		/// reselects the recorded document tab, clears the database index and the flag, and shows
		/// the filling panel again when the settings ask for it.
		/// </summary>
		public void CloseDatabaseTab()
		{
			if (!this.IsDatabaseOpened)
				return;

			if (TabType.DatabaseType != SelectedTabType)
				return;

			HideDatabaseTabPage();
			mainTabControl.SelectedIndex = selectedDocumentTabIndex;
			selectedDocFormTabIndex = -1;
			this.IsDatabaseOpened = false;
			if (mainAppPresenter.Properties.ShowFillingFromDatabasePanel)
			{
				OpenFillingFromDatabasePanel();
			}
		}

		public void UpdateLastOpenedFile()
		{
			this.menuAndToolbarPresenter.UpdateToolbarAndMenu(true, false, false, false);
			UpdateTextPropertiesGridControl();
		}
		/// <summary>
		/// Compares the selected document's saved file name with the given path using
		/// string.Equals, so case and path form must match exactly; false when no document tab is
		/// recorded or it holds no document.
		/// </summary>
		public bool IsCurrentFile(string file)
		{
			if (docPresenterList == null)
				return false;

			if (-1 == this.selectedDocumentTabIndexInDocPresenters)
				return false;

			if (docPresenterList[this.selectedDocumentTabIndexInDocPresenters].Document == null)
				return false;

			string currentFileName = docPresenterList[this.selectedDocumentTabIndexInDocPresenters].Document.FileName;
			if (currentFileName != null && currentFileName.Equals(file))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Reuses the selected tab when CloseCommand.IsNewEmptyCurrentDocument reports it holds a
		/// new, empty document; otherwise, or when no document is selected, a fresh tab is added.
		/// Either way the tab to fill ends up as the recorded document tab, which InitDocument
		/// relies on.
		/// </summary>
		public void AddNewDocumentIfNeed()
		{
			DocumentPresenter docPresenter = SelectedDocumentPresenter;
			if (docPresenter == null || docPresenter.Document == null || !CloseCommand.IsNewEmptyCurrentDocument(docPresenter))
			{
				AddNewDocument();
			}
		}
		/// <summary>
		/// Appends a tab page tagged as a document, holding a flow-layout view over a new
		/// presenter, and adds the presenter to the list so list and tabs stay aligned. If the
		/// database tab is open it is moved back to the end and its recorded index goes up by one.
		/// </summary>
		private void AddNewDocument()
		{
			TabPage mainTabPage = new TabPage();
			mainTabPage.Tag = TabType.DocumentType.ToString();
			mainTabPage.BorderStyle = BorderStyle.FixedSingle;
			mainTabPage.Margin = new Padding(0);
			mainTabPage.UseVisualStyleBackColor = true;

			DocumentPresenter docPresenter = CreateDocumentPresenter();
			FlowLayoutDocumentControl flowLayoutDocumentControl = new FlowLayoutDocumentControl(docPresenter);
			flowLayoutDocumentControl.Dock = DockStyle.Fill;

			docPresenterList.Add(docPresenter);

			mainTabPage.Controls.Add(flowLayoutDocumentControl);

			// The tab control is hidden whenever it has no pages, so it is made visible again
			// before the first page is added.
			if (mainTabControl.Controls.Count == 0)
			{
				mainTabControl.Visible = true;
			}

			mainTabControl.Controls.Add(mainTabPage);

			if (selectedDocFormTabIndex != -1)
			{
				Control formTabPage = mainTabControl.Controls[selectedDocFormTabIndex];
				mainTabControl.Controls.Remove(formTabPage);
				mainTabControl.Controls.Add(formTabPage);
				selectedDocFormTabIndex++;
			}

			if (!isDatabaseOpened)
			{
				// count is the new document's list index, which is also its tab index because any
				// database tab now sits after it.
				int count = docPresenterList.Count - 1;
				if (mainTabControl.SelectedIndex != count)
					mainTabControl.SelectedIndex = count;
				else
				{
					// Setting SelectedIndex to the index it already has raises no
					// SelectedIndexChanged, so for the first tab the handler is called directly to
					// record the indices.
					if (mainTabControl.SelectedIndex == count && count == 0)
					{
						mainTabControl_SelectedIndexChanged(this, new EventArgs());
					}
				}
			}
			else
			{
				// With the database tab open the new document tab is selected unconditionally; the
				// database tab follows it.
				mainTabControl.SelectedIndex = docPresenterList.Count - 1;
			}
		}

		/// <summary>
		/// Creates a new document.
		/// </summary>
		/// <returns>The document.</returns>
		public GraphicsDocument CreateDocument()
		{
			AddNewDocumentIfNeed();

			// The DPI comes from a Graphics of this form, truncated to int, e.g. 96.0 gives 96;
			// the document gets the next free Untitled_ name before it is bound to the selected
			// tab.
			int dpi = (int)CreateGraphics().DpiX;
			GraphicsDocument document = new GraphicsDocument(dpi, 0, 0, false);
			document.TempFileName = this.GetTempFileName();
			InitDocument(document);
			SetFormTitle();
			if (this.OnDocumentsCountChanged != null)
			{
				this.OnDocumentsCountChanged(this, new EventArgs());
			}
			return document;
		}
		/// <summary>
		/// Creates a new document from the specified file.
		/// </summary>
		/// <param name="fileName">The file name.</param>
		/// <returns>The document.</returns>
		public GraphicsDocument CreateDocumentFromFile(string fileName)
		{
			// Loads through GraphicsDocument.OpenFromFile first and falls back to the PDT
			// converter when that returns null. FormPilotHome accepts only single-page documents:
			// a longer one shows a message, closes the tab just prepared and yields null. On
			// success the path joins the recent files before the document is bound.
			AddNewDocumentIfNeed();

			GraphicsDocument document = GraphicsDocument.OpenFromFile(fileName);
			if (document != null)
			{
				if (mainAppPresenter.Project == ProjectType.FormPilotHome && document.PageCount > 1)
				{
					MessageBox.Show(Properties.Resource.DOESNT_SUPPORT_MULTIPAGE_DOC);
					CloseDocument();
					return null;
				}
				mainAppPresenter.AddLastOpenedFile(fileName);
				InitDocument(document);
				SetFormTitle();
				if (this.OnDocumentsCountChanged != null)
				{
					this.OnDocumentsCountChanged(this, new EventArgs());
				}

				return document;
			}
			return this.CreateDocumentFromPDT(fileName);
		}

		/// <summary>
		/// Used when the native loader returns null. Besides the same page-count rule, it sets
		/// FileName and refreshes formula text fields and mirror flags before binding. When
		/// conversion fails as well, an error message is shown and the prepared tab is closed, so a
		/// failed open does not leave that tab behind.
		/// </summary>
		private GraphicsDocument CreateDocumentFromPDT(string fileName)
		{
			PDTConverter converter = new PDTConverter();
			GraphicsDocument document =  converter.CreateDocument(fileName);
			if (document != null)
			{
				if (mainAppPresenter.Project == ProjectType.FormPilotHome && document.PageCount > 1)
				{
					MessageBox.Show(Properties.Resource.DOESNT_SUPPORT_MULTIPAGE_DOC);
					CloseDocument();
					return null;
				}
				document.FileName = fileName;
				document.UpdateAllFormulaTextFieldsIfNeed();
				document.SetIsMirrorTextFieldForTextFieldsIfNeed();
				mainAppPresenter.AddLastOpenedFile(fileName);
				InitDocument(document);
				SetFormTitle();

				if (this.OnDocumentsCountChanged != null)
				{
					this.OnDocumentsCountChanged(this, new EventArgs());
				}
				return document;
			}
			MessageBox.Show(Properties.Resource.DOCUMENTERROR);
			CloseDocument();
			return null;
		}

		/// <summary>
		/// Creates a new document from the specified PDF file.
		/// </summary>
		/// <param name="fileName">The file name.</param>
		public void CreateDocumentFromPDF(string fileName)
		{
			AddNewDocumentIfNeed();

			int dpi = (int)this.CreateGraphics().DpiX;
			PDFConverter converter = new PDFConverter();
			string password = "";

			// Retry to open encrypted PDF files while the user enters a password.
			bool isOpen;
			// The loop ends when the file opens, when opening fails for a reason other than the
			// password, or when the user cancels the password dialog; an empty password is tried
			// first.
			while (true)
			{
				isOpen = converter.Open(fileName, password);
				if (isOpen || !converter.WasWrongPassword)
					break;

				PasswordForm passwordForm = new PasswordForm();
				if (passwordForm.ShowDialog() != DialogResult.OK)
					break;
				password = passwordForm.Password;
			}
			
			// On failure the converter's log is shown only for non-password errors, so cancelling
			// the password prompt closes the prepared tab without a message.
			if( isOpen == true )
			{
				GraphicsDocument document = converter.CreateDocument(dpi);
				document.FileName = fileName;
				mainAppPresenter.AddLastOpenedFile(fileName);
				InitDocument(document);
				SetFormTitle();
				if (this.OnDocumentsCountChanged != null)
				{
					this.OnDocumentsCountChanged(this, new EventArgs());
				}
			}
			else
			{
				if( converter.WasWrongPassword == false )
				{
					MessageBox.Show( converter.Log );
				}

				CloseDocument();
			}
		}

		/// <summary>
		/// Turns settings read from an .ini file into a document with one page per listed image
		/// file. Width and length are divided by 2.54 and truncated, e.g. 21.0 gives 8, to fill a
		/// PaperSize from which the document size is derived at screen DPI. Listed files that do
		/// not exist are skipped. For FormPilotHome with more than one listed file the loop stops
		/// after its first pass, so at most one page is made.
		/// </summary>
		internal void CreateDocumentFromPrinter()
		{
			AddNewDocumentIfNeed();

			int widthInInches = (int)(this.docProperties.PaperWidth / 2.54);
			int heightInInches = (int)(this.docProperties.PaperLength / 2.54);

			PaperSize paperSize = new PaperSize();
			paperSize.Width = widthInInches;
			paperSize.Height = heightInInches;
			int dpi = (int)this.CreateGraphics().DpiX;
			Size size = DocumentBase.GetSizeFromPaperSize(paperSize, dpi);
			GraphicsDocument document = new GraphicsDocument(dpi, size.Width, size.Height, false);
			document.TempFileName = this.GetTempFileName();
			bool isLandscape = (this.docProperties.Orientation == PageOrientation.Landscape);
			PaperKind paperKind = document.GetPaperKindFromPaperName(this.docProperties.PaperSizeName);

			// Pages are built from scratch after clearing whatever the constructor put in the
			// document.
			document.Clear();
			for (int i = 0; i < this.docProperties.Files.Count; ++i)
			{
				if (File.Exists(this.docProperties.Files[i]))
				{
					// Each page gets the image as a background sized to the page, marked frozen
					// and changeless, at offset 0,0.
					PageBase page = document.CreatePage(dpi, paperKind, isLandscape);
					Size pageSize = page.GetPageSize();
					GraphicsImage image = new GraphicsImage(this.docProperties.Files[i]);
					image.Size = pageSize;
					image.IsFreezed = true;
					image.Changeless = true;
					PointF offset = new PointF(0F, 0F);
					UIElement background = new UIElement(image, offset);
					page.Background = background;

					document.InsertPage(i, page);
				}

				if (mainAppPresenter.Project == ProjectType.FormPilotHome && this.docProperties.Files.Count > 1)
				{
					break;
				}
			}
			InitDocument(document);
			SetFormTitle();
			if (this.OnDocumentsCountChanged != null)
			{
				this.OnDocumentsCountChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// Creates a new document with the specified background image.
		/// </summary>
		/// <param name="image"></param>
		public void CreateDocumentWithBackground(GraphicsImage image)
		{
			// Creates a blank document the same way CreateDocument does, then puts the image on
			// its current page through AddBackground.
			AddNewDocumentIfNeed();
			
			int dpi = (int)CreateGraphics().DpiX;
			GraphicsDocument doc = new GraphicsDocument(dpi, 0, 0, false);
			doc.TempFileName = this.GetTempFileName();
			InitDocument(doc);
			SetFormTitle();
			if (this.OnDocumentsCountChanged != null)
			{
				this.OnDocumentsCountChanged(this, new EventArgs());
			}
			AddBackground(image);
		}
		
		/// <summary>
		/// Adds the background image.
		/// </summary>
		/// <param name="image"></param>
		internal void AddBackground(GraphicsImage image)
		{
			// Does nothing when the selected document has no selected page.
			if (this.docPresenterList == null || -1 == docPresenterList[this.selectedDocumentTabIndexInDocPresenters].SelectedPageIndex)
				return;

			docPresenterList[this.selectedDocumentTabIndexInDocPresenters].GetCurrentPagePresenter().AddBackground(image);
		}
		/// <summary>
		/// Changes the document view type.
		/// </summary>
		/// <param name="type">The documnet view type.</param>
		public void SetDocumentView(DocumentViewType type)
		{
			ChangeDocumentView(type);
		}
		public void UpdateToolbarImageList()
		{
			menuAndToolbarPresenter.UpdateToolbarImageList();
		}
		public void UpdateToolbarDisplayStyle()
		{
			menuAndToolbarPresenter.UpdateToolbarDisplayStyle();
		}
		#endregion

		#region WinForms overridable methods
		/// <summary>
		/// Called when form closing.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// Stores splitter positions first, then closes the database tab and asks each document
			// to close, from the last one to the first. The first cancelled close cancels the form
			// closing and stops the loop, leaving the earlier documents open. The shelf is saved
			// whether or not closing was cancelled.
			mainAppPresenter.Properties.LeftSplitPart=leftSplitContainer.SplitterDistance;
			mainAppPresenter.Properties.RightSplitPart=rightSplitContainer.SplitterDistance;
			if( this.IsDatabaseOpened )
			{
				CloseDatabaseTab();
			}
			CloseCommand close = new CloseCommand();
			close.AppPresenter = mainAppPresenter;
			int count = docPresenterList.Count;
			for (int i = count - 1; i >= 0; i--)
			{
				close.DocumentPresenter = docPresenterList[i];
				close.Execute();
				if (close.Cancel)
				{
					e.Cancel = true;
					break;
				}
			}

			if (this.shelfComponent != null)
				this.shelfComponent.Save();

			base.OnFormClosing(e);
		}

		/// <summary>
		/// Called when the form is closed.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// Saves recent files, empties the temp folder, records the first launch and lets the
			// menu presenter finish; a language picked in the options dialog is written only now,
			// after the form is closed.
			mainAppPresenter.SaveRecentFiles();
			FolderPath.ClearTempFolder();
			Registration.SaveFirstLaunch();
			menuAndToolbarPresenter.OnFormClosed();
			if (OptionsDialog.LangChanged)
			{
				OptionsDialog.SetLangValueToReg(OptionsDialog.NewLangValue);
			}
			base.OnFormClosed(e);
		}
		

		/// <summary>
		/// Lets other windows route keys into the same menu and toolbar shortcut handling this form
		/// uses.
		/// </summary>
		public void RaiseCmdKey(Keys keyData)
		{
			menuAndToolbarPresenter.ProcessCmdKey(keyData);
		}

		/// <summary>
		/// Overrides ProcessCmdKey method that processes keyboard keys.
		/// </summary>
		/// <param name="msg"></param>
		/// <param name="keyData"></param>
		/// <returns></returns>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			//try pass the message to the document presenter, it can intercept it and process by it
			if(menuAndToolbarPresenter.ProcessCmdKey(keyData)) return true;
			// Keys the menu presenter leaves are rewritten: Shift+Insert, Shift+Delete and
			// Ctrl+Insert become Ctrl+V, Ctrl+X and Ctrl+C, and base processing then sees the Ctrl
			// form. Any other key goes to base processing unchanged.
			switch(keyData)
			{
				case Keys.Shift | Keys.Insert: //Paste. Bug in Windows Forms
					keyData = Keys.V | Keys.Control;
					break;
				case Keys.Shift | Keys.Delete: //Cut. Bug in Windows Forms.
					keyData = Keys.X | Keys.Control;
					break;
                // Delete goes straight to the shelf or the properties grid when one of them holds
                // the focus; otherwise it becomes Ctrl+D for base processing.
                case Keys.Delete:    //Bug in Windows Forms.
                    if (shelfComponent != null && shelfComponent.ContainsFocus)
                    {
                        shelfComponent.RaiseKeyDown(new KeyEventArgs(keyData));
                        return true;
                    }
                    else if (textPropertiesGridComponent != null && textPropertiesGridComponent.ContainsFocus)
                    {
                        textPropertiesGridComponent.RaiseKeyDown(new KeyEventArgs(keyData));
                        return true;
                    }
                    keyData = Keys.D | Keys.Control;
                    break;
                default:
                    if (keyData == (Keys.Control | Keys.Insert))
                    {    //Copy. Bug in Windows Forms
                        keyData = Keys.C | Keys.Control;
                    }
                    else
                    {
                        return base.ProcessCmdKey(ref msg, keyData);
                    }
                    break;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Another process can pass a file to open as an ANSI string in a WM_COPYDATA message whose
		/// dwData equals WM_COPYDATA. The file is opened only if it exists, but the window is
		/// maximized and activated either way, and the message always reaches base.WndProc.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WM_COPYDATA)
			{
				Win32.COPYDATASTRUCT cds = (Win32.COPYDATASTRUCT)m.GetLParam(typeof(Win32.COPYDATASTRUCT));
				if ((int)cds.dwData == WM_COPYDATA)
				{
					string cmdLine = Marshal.PtrToStringAnsi(cds.lpData);
					if (File.Exists(cmdLine))
					{
						this.ProcessOpenCmdDataWithoutConvertionFromASCIIToUnicode(cmdLine);
					}
					this.WindowState = FormWindowState.Maximized;
					this.Activate();
				}
			}
			base.WndProc(ref m);
		}

		#endregion

		#region Helpers
		/// <summary>
		/// Converts a tab index to a list index by skipping the database tab when it lies to the
		/// left: with the database at tab 1, tab 2 maps to list 1 while tab 0 stays 0. With the
		/// database closed the indices are equal, and -1 stays -1 since it is never greater than
		/// the database index.
		/// </summary>
		private int GetDocPresenterIndex(int documentTabIndex)
		{
			int docPresenterIndex = documentTabIndex;
			if (this.IsDatabaseOpened && this.selectedDocFormTabIndex < documentTabIndex)
			{
				docPresenterIndex--;
			}
			return docPresenterIndex;
		}

		/// <summary>
		/// Returns the enum TabType by index
		/// </summary>
		/// <param name="index">Index mainTabControl</param>
		/// <returns>TabType.None or TabType</returns>
		private TabType GetTabType(int index)
		{
			// -1 means no tab is selected.
			if (-1 == index)
			{
				return TabType.None;
			}
			string tag = mainTabControl.TabPages[index].Tag as string;

			// Every page must carry a TabType name in its Tag, as AddNewDocument and
			// InitializeDatabaseTabs set; an untagged page throws, and a tag naming no TabType
			// makes Enum.Parse throw.
			if (string.IsNullOrEmpty(tag))
			{
				throw new NullReferenceException();
			}

			TabType tabType = (TabType)Enum.Parse(typeof(TabType), tag);
			return tabType;
		}
		/// <summary>
		/// Processes open cmd data.
		/// </summary>
		/// <param name="cmd">cmd data</param>
		private void ProcessOpenCmdDataWithoutConvertionFromASCIIToUnicode(string cmd)
		{
			// The extension is taken before the path is converted using the system default code
			// page. .ini files are read as print settings and turned into a printer document;
			// .xml, .cfp, .fdc and .pdt open through CreateDocumentFromFile with a full path;
			// other extensions are ignored. Extensions are matched against lower-case names.
			string ext = FolderPath.GetFileExtension(cmd);
			cmd = PDTConverter.ValidTextConvertionFromASCIIToUnicode(cmd, Encoding.Default.CodePage);
			switch(ext)
			{
				case "ini":
					docProperties = new DocumentProperties();
					this.docProperties.Retrieve(cmd);
					if (this.docProperties != null)
					{
						CreateDocumentFromPrinter();
					}
					break;
				case "xml":
				case "cfp":
				case "fdc":
				case "pdt":
					CreateDocumentFromFile(Path.GetFullPath(cmd));
					break;
			}
		}
		private void PrintDocument(GraphicsDocument document)
		{
			string fileName;
			string path;
			XmlUtilities.GetPathAndFileName(document.TempFileName, out path, out fileName);
			fileName = fileName.Replace(".xml", ".txt");
			this.docProperties.PrintToFile(fileName);
		}

		/// <summary>
		/// Inits tabs
		/// </summary>
		private void InitializeTabs()
		{
			//shelf tab
			this.shelfTabPage.Text = Properties.Resource.SHELF;
			//pages tab
			this.pagesTabPage.Text = Properties.Resource.PAGES;
			//forms tab
			this.formsTabPage.Text = Properties.Resource.FORMS;
			//properties tab
			this.propertiesTabPage.Text = Properties.Resource.PROPERTIES;
		}

		/// <summary>
		/// Appends the database page as the last tab, making the tab control visible first if it
		/// was empty and hidden.
		/// </summary>
		private void ShowDatabaseTabPage()
		{
			mainTabControl.SuspendLayout();
			this.databaseTabPage.SuspendLayout();
			if (mainTabControl.Controls.Count == 0)
			{
				mainTabControl.Visible = true;
			}
			mainTabControl.Controls.Add(this.databaseTabPage);
			this.databaseTabPage.ResumeLayout(false);
			this.mainTabControl.ResumeLayout(false);
		}

		/// <summary>
		/// Removes the database page and hides the tab control if that leaves it empty.
		/// </summary>
		private void HideDatabaseTabPage()
		{
			mainTabControl.SuspendLayout();
			this.databaseTabPage.SuspendLayout();
			
			this.mainTabControl.Controls.Remove(this.databaseTabPage);

			if (mainTabControl.Controls.Count == 0)
			{
				mainTabControl.Visible = false;
			}

			this.databaseTabPage.ResumeLayout(false);
			this.mainTabControl.ResumeLayout(false);
		}

		/// <summary>
		/// Builds the database page once; its Tag is what GetTabType parses to tell it from
		/// document tabs. The literal caption is replaced by the localized resource after the view
		/// is wired to the presenter's database and names table.
		/// </summary>
		private void InitializeDatabaseTabs()
		{
			//databaseTabPage
			this.databaseTabPage = new TabPage();
			this.databaseTabPage.Tag = TabType.DatabaseType.ToString();
			//databaseView1
			this.databaseView1 = new DatabaseView();

			this.databaseTabPage.SuspendLayout();
			this.databaseTabPage.BorderStyle = BorderStyle.FixedSingle;
			this.databaseTabPage.Controls.Add(this.databaseView1);
			this.databaseTabPage.Location = new System.Drawing.Point(4, 22);
			this.databaseTabPage.Name = "databaseTabPage";
			this.databaseTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.databaseTabPage.Size = new System.Drawing.Size(693, 569);
			this.databaseTabPage.TabIndex = 1;
			this.databaseTabPage.Text = "Database";
			this.databaseTabPage.UseVisualStyleBackColor = true;
			//databaseView1
			this.databaseView1.Dock = DockStyle.Fill;
			this.databaseView1.Location = new System.Drawing.Point(3, 3);
			this.databaseView1.Name = "databaseView1";
			this.databaseView1.Size = new System.Drawing.Size(685, 561);
			this.databaseView1.TabIndex = 0;

			this.databaseTabPage.ResumeLayout(false);

			this.databaseView1.AppPresenter = mainAppPresenter;
			this.databaseView1.Database = mainAppPresenter.Database;
			this.databaseView1.NamesTable = mainAppPresenter.NamesTable;
			this.databaseTabPage.Text = Properties.Resource.DATABASE;
		}
		/// <summary>
		/// Initializes the document.
		/// </summary>
		/// <param name="document">The new document.</param>
		internal void InitDocument(GraphicsDocument document)
		{
			// Binds a document to the presenter of the recorded document tab, so that tab must
			// already be selected. Display settings from the saved properties are copied onto a
			// non-null document; a null document is still assigned. OnDocumentChanged is then
			// raised, the file-name, page, active-element and page-view events are subscribed, and
			// menus, properties grid and thumbnails are refreshed for the new binding.
			if (document != null)
			{
				document.HighlightFields = mainAppPresenter.Properties.HighlightFields;
				document.DrawGrid = mainAppPresenter.Properties.DrawGrid;
				document.SnapGrid = mainAppPresenter.Properties.SnapGrid;
				document.GridStepHorizontal = mainAppPresenter.Properties.GridStepHorizontal;
				document.GridStepVertical = mainAppPresenter.Properties.GridStepVertical;
				document.GridWidth = mainAppPresenter.Properties.GridWidth;
			}
			docPresenterList[this.selectedDocumentTabIndexInDocPresenters].Document = document;
			if (this.OnDocumentChanged != null)
			{
				this.OnDocumentChanged(this, new EventArgs());
			}
			if(docPresenterList[this.selectedDocumentTabIndexInDocPresenters].Document != null)
			{
				docPresenterList[this.selectedDocumentTabIndexInDocPresenters].Document.FileNameChanged += OnFileNameChanged;
			}
			docPresenterList[this.selectedDocumentTabIndexInDocPresenters].SelectedPageIndexChanged += OnSelectedPageIndexChanged;
			docPresenterList[this.selectedDocumentTabIndexInDocPresenters].ActiveElementChanged += OnActiveElementChanged;
			docPresenterList[this.selectedDocumentTabIndexInDocPresenters].PageViewsChanged += OnPageViewsChanged;
			menuAndToolbarPresenter.UpdateToolbarAndMenu(true, true, true, true);
			UpdateTextPropertiesGridControl();
			thumbnailComponents.DocumentPresenter = docPresenterList[this.selectedDocumentTabIndexInDocPresenters];
		}
		private void OnFileNameChanged(object sender, EventArgs e)
		{
			SetFormTitle();
		}
		/// <summary>
		/// Updates the caption.
		/// </summary>
		public void SetFormTitle()
		{
			// Shows the selected document's file name without its folder, or its Untitled_ name
			// when unsaved, on its tab and as the caption prefix; with no documents the caption is
			// just the product name. GraphicsDemo.AddRegTitleIfNeed may change the result, and
			// Text is assigned only when it differs.
			string title = "";
			DocumentPresenter docPresenter;
			GraphicsDocument doc;
			string path;
			if (docPresenterList.Count != 0)
			{
				docPresenter = this.docPresenterList[this.selectedDocumentTabIndexInDocPresenters];
				doc = docPresenter.Document;
				if (doc != null)
				{
					if (!string.IsNullOrEmpty(doc.FileName))
					{
						XmlUtilities.GetPathAndFileName(doc.FileName, out path, out title);
					}
					else
					{
						title = doc.TempFileName;
					}
				}
			}
			// The tab caption is set only when a document tab is recorded.
			if( -1 != selectedDocumentTabIndex )
				this.mainTabControl.Controls[selectedDocumentTabIndex].Text = title;

			string resultTitle = this.MainWindowTitle(title);
			resultTitle = GraphicsDemo.AddRegTitleIfNeed(resultTitle);

			if (!string.Equals(Text, resultTitle))
			{
				this.Text = resultTitle;
			}
		}
		/// <summary>
		/// e.g. form1.cfp gives "form1.cfp - " followed by the product name; an empty name gives
		/// the product name alone.
		/// </summary>
		private string MainWindowTitle(string fileName)
		{
			StringBuilder currentTitleBuilder = new StringBuilder();
			if (!string.IsNullOrEmpty(fileName))
			{
				currentTitleBuilder.Append(fileName);
				currentTitleBuilder.Append(" - ");
			}
			currentTitleBuilder.Append(FolderPath.GetApplicationProductName());
			return currentTitleBuilder.ToString();
		}

		/// <summary>
		/// Closes the document.
		/// </summary>
		public void CloseDocument()
		{			
			// Closes the recorded document tab, which must exist. Its presenter's events are
			// detached and the thumbnail panel released before the presenter leaves the list. The
			// list entry is removed before the tab so that the selection handler fired by the tab
			// removal finds the list already matching the remaining tabs.
			DocumentPresenter docPresenter = this.docPresenterList[this.selectedDocumentTabIndexInDocPresenters];
			docPresenter.SelectedPageIndexChanged -= OnSelectedPageIndexChanged;
			docPresenter.ActiveElementChanged -= OnActiveElementChanged;
			docPresenter.PageViewsChanged -= OnPageViewsChanged;
			if (docPresenter.Document != null)
			{
				docPresenter.Document.FileNameChanged -= OnFileNameChanged;
			}
			thumbnailComponents.DocumentPresenter = null;
			docPresenterList.RemoveAt(this.selectedDocumentTabIndexInDocPresenters);
			// Removing a tab changes the selection, which runs mainTabControl_SelectedIndexChanged
			// and updates the recorded indices. The focus leaves the page first: under Mono a
			// focused last tab that is removed moves the focus onto the tab control while its
			// selected index still names that tab, which throws.
			mainTabControl.Focus();
			mainTabControl.Controls.RemoveAt(this.selectedDocumentTabIndex);
			// An empty tab control is hidden, mirroring AddNewDocument, which shows it again.
			if (mainTabControl.Controls.Count == 0)
			{
				mainTabControl.Visible = false;
			}
			if (this.OnDocumentChanged != null)
			{
				this.OnDocumentChanged(this, new EventArgs());
			}
			menuAndToolbarPresenter.UpdateToolbarAndMenu(true, true, true, true);
			UpdateTextPropertiesGridControl();
			SetFormTitle();
			if(this.OnDocumentsCountChanged != null)
			{
				this.OnDocumentsCountChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// Used by GetTempFileName; the comparison is string.Equals, so it is case-sensitive, and
		/// presenters with no document are skipped.
		/// </summary>
		public bool ContainsThatTempFileName(string tempFileName)
		{
			for(int i = 0; i < docPresenterList.Count; i++)
			{
				if (docPresenterList[i].Document != null && tempFileName.Equals(docPresenterList[i].Document.TempFileName))
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Displays the context menu on righ click.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MainTabControl_MouseDown(object sender, MouseEventArgs e)
		{
			// Right-clicks open a context menu chosen from the selected tab's type: the document
			// menu is pointed at the selected presenter and refreshed, the database menu only
			// refreshed. A new ContextMenuStrip is filled with the menu's items and shown at the
			// cursor.
			if (e.Button != MouseButtons.Right)
				return;

			UIContextMenu uiContextMenu = null;
			
			switch (this.SelectedTabType)
			{
				case TabType.None:
					return;
				case TabType.DocumentType:
					uiContextMenu = TabDocumentContextMenu.Instance(mainAppPresenter);
					uiContextMenu.DocumentPresenter = docPresenterList[selectedDocumentTabIndexInDocPresenters];
					uiContextMenu.CheckItemsStates();
					break;
				case TabType.DatabaseType:
					uiContextMenu = TabDatabaseContextMenu.Instance(mainAppPresenter);
					uiContextMenu.CheckItemsStates();
					break;
			}
			if (uiContextMenu != null)
			{
				ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
				contextMenuStrip.SuspendLayout();
				contextMenuStrip.Items.AddRange(uiContextMenu.TakeItems());
				contextMenuStrip.ResumeLayout(false);
				contextMenuStrip.Show(Control.MousePosition);
			}
		}
		/// <summary>
		/// Handles the BeforeTabMoved event of the mainTabControl control and moves tabs order in _docPresenters.
		/// </summary>
		private void mainTabControl_BeforeTabMoved(object sender, EventArgs e)
		{
			// Runs before the drag moves the page, while DragIndex and DropIndex are still tab
			// indices in the old order, so the presenter list can be reordered to match.
			int sourceIndex = this.mainTabControl.DragIndex;
			int destIndex = this.mainTabControl.DropIndex;
			if (sourceIndex != destIndex)
			{
				MoveDocumentPresenter(sourceIndex, destIndex);
			}
		}
		/// <summary>
		/// Changes docs tab order after user draged and droped tabs uin the UI.
		/// </summary>
		/// <param name="sourceIndex">TabPage drag a TabIndex</param>
		/// <param name="destIndex">TagPage drop a TabIndex</param>
		private void MoveDocumentPresenter(int sourceIndex, int destIndex)
		{
			// Moves that involve the database tab are ignored. Otherwise the presenter is taken
			// out and inserted at the target list index: [A, B, C] moved from 0 to 2 becomes [B,
			// C] and then [B, C, A].
			TabType sourceTabType = this.GetTabType(sourceIndex);
			TabType destTabType = this.GetTabType(destIndex);
			if (sourceTabType == TabType.DatabaseType)
				return;
			if (destTabType == TabType.DatabaseType)
				return;

			int sourceDocPresenter = this.GetDocPresenterIndex(sourceIndex);
			int destDocPresenter = this.GetDocPresenterIndex(destIndex);

			if (sourceDocPresenter == destDocPresenter)
				return;

			List<DocumentPresenter> docPresenterSortedList = new List<DocumentPresenter>();
			for (int i = 0; i < docPresenterList.Count; i++)
			{
				if (i != sourceDocPresenter)
				{
					docPresenterSortedList.Add(docPresenterList[i]);
				}
			}
			docPresenterSortedList.Insert(destDocPresenter, docPresenterList[sourceDocPresenter]);
			docPresenterList.Clear();
			docPresenterList.AddRange(docPresenterSortedList.ToArray());
		}

		/// <summary>
		/// A page change passes the last two update flags and an element change only the last one;
		/// both also refresh the properties grid.
		/// </summary>
		private void OnSelectedPageIndexChanged(object sender, EventArgs e)
		{
			menuAndToolbarPresenter.UpdateToolbarAndMenu(false, false, true, true);
			UpdateTextPropertiesGridControl();
		}
		private void OnActiveElementChanged(object sender, EventArgs e)
		{
			menuAndToolbarPresenter.UpdateToolbarAndMenu(false, false, false, true);
			UpdateTextPropertiesGridControl();
		}
		private void OnPageViewsChanged(object sender, EventArgs e)
		{
			thumbnailComponents.DocumentPresenter = docPresenterList[this.selectedDocumentTabIndexInDocPresenters];
		}

		/// <summary>
		/// Changes the document view type.
		/// </summary>
		/// <param name="type">The document type.</param>
		private bool ChangeDocumentView(DocumentViewType type)
		{
			// Returns false without doing anything when the view already has that type, no
			// document exists or no document tab is recorded. Otherwise the selected tab's view
			// control is replaced, the document is rebound through InitDocument so menus,
			// thumbnails and grid follow the new view, and OnDocumentViewChanged is raised. The
			// selection handler relies on the false result to raise OnDocumentChanged itself.
			if (type == docViewType)
				return false;
			if (this.docPresenterList.Count == 0)
				return false;
			if (-1 == this.selectedDocumentTabIndexInDocPresenters)
				return false;
			DocumentPresenter docPresenter = this.docPresenterList[this.selectedDocumentTabIndexInDocPresenters];
			GraphicsDocument doc = docPresenter.Document;
			switch( type ) {
				case DocumentViewType.FlowLayout:
					ChangeDocumentToFlowLayout(docPresenter);
					docViewType = DocumentViewType.FlowLayout;
					break;
				case DocumentViewType.Tab:
					ChangeDocumentToTab(docPresenter);
					docViewType = DocumentViewType.Tab;
					break;
				default:
					break;
			}
			InitDocument(doc);
			SetFormTitle();
			if (this.OnDocumentViewChanged != null)
			{
				this.OnDocumentViewChanged(this, new EventArgs());
			}
			return true;
		}

		/// <summary>
		/// Creates a new DocumentPresenter.
		/// </summary>
		/// <returns>The document presenter.</returns>
		private DocumentPresenter CreateDocumentPresenter()
		{
			DocumentPresenter docPresenter = new DocumentPresenter();
			docPresenter.MainAppPresenter = mainAppPresenter;
			return docPresenter;
		}
		/// <summary>
		/// Returns a new non existen file name.
		/// </summary>
		/// <returns></returns>
		private string GetTempFileName()
		{
			// Picks Untitled_ followed by the smallest count from 1 that no open document uses:
			// with Untitled_1 and Untitled_2 open it returns Untitled_3. The search stops at count
			// 10000, which is returned even if that name is taken.
			string defaultFileName = "Untitled_";
			int count = 1;
			string tempFileName = defaultFileName + count.ToString();
			while (ContainsThatTempFileName(tempFileName) && count < 10000) tempFileName = defaultFileName + (++count).ToString();
			return tempFileName;
		}

		/// <summary>
		/// The selected tab page holds only its view control, so the child at index 0 is the old
		/// view; the new view takes the focus and layout resumes once at the end.
		/// </summary>
		private IGraphicsDocumentView ChangeDocumentToFlowLayout(DocumentPresenter docPresenter)
		{
			FlowLayoutDocumentControl flowLayoutDocumentControl = new FlowLayoutDocumentControl(docPresenter);
			mainTabControl.Controls[selectedDocumentTabIndex].SuspendLayout();
			flowLayoutDocumentControl.Dock = DockStyle.Fill;
			flowLayoutDocumentControl.Name = "flowLayoutDocumentControl";
			flowLayoutDocumentControl.TabIndex = 1;

			mainTabControl.Controls[selectedDocumentTabIndex].Controls.RemoveAt(0);
			mainTabControl.Controls[selectedDocumentTabIndex].Controls.Add(flowLayoutDocumentControl);
			flowLayoutDocumentControl.Focus();
			mainTabControl.Controls[selectedDocumentTabIndex].ResumeLayout(true);
			return flowLayoutDocumentControl;
		}
		/// <summary>
		/// Same swap as the flow-layout variant, with a tab-style view.
		/// </summary>
		private IGraphicsDocumentView ChangeDocumentToTab(DocumentPresenter docPresenter)
		{
			TabDocumentControl tabDocumentControl = new TabDocumentControl(docPresenter);
			mainTabControl.Controls[selectedDocumentTabIndex].SuspendLayout();
			tabDocumentControl.Dock = DockStyle.Fill;
			tabDocumentControl.Name = "tabDocumentControl";
			tabDocumentControl.TabIndex = 1;
			mainTabControl.Controls[selectedDocumentTabIndex].Controls.RemoveAt(0);
			mainTabControl.Controls[selectedDocumentTabIndex].Controls.Add(tabDocumentControl);
			tabDocumentControl.Focus();
			mainTabControl.Controls[selectedDocumentTabIndex].ResumeLayout(true);
			return tabDocumentControl;
		}
		/// <summary>
		/// Handles the form load: subscribes to idle and opens the start documents.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MainForm_Activated(object sender, EventArgs e)
		{
            // Wired to Load despite its name; Idle is subscribed here and removed in
            // MainForm_FormClosed. A startup command line is opened and ends the startup work,
            // skipping the database update check and the default document. Otherwise the database
            // edition may prompt for an update, PDFFiller and FillerPilot start with no document,
            // and other projects open a blank or an example document. Only that last path restores
            // the saved splitter positions.
            Application.Idle += MainForm_Idle;            
			if (!mainAppPresenter.Properties.ShowFillingFromDatabasePanel)
			{
				mainAppPresenter.CloseFillingFromDatabasePanel();
				this.menuAndToolbarPresenter.UpdateToolbarAndMenu(true, false, false, false);
				UpdateTextPropertiesGridControl();
			}

			if (this.commandLine != "")
			{
				this.ProcessOpenCmdDataWithoutConvertionFromASCIIToUnicode(this.commandLine);
				if (this.shelfComponent != null)
				{
					this.shelfComponent.ClearShelfFolder();
				}
				if (this.mainAppPresenter.DatabaseIncluded)
				{
					this.OpenDatabaseTab();
				}
				return;
			}

			if (this.mainAppPresenter.AdditionalProjectType == AdditionalProjectType.Database)
			{
				DateTime current = DateTime.UtcNow;
				// DateTime.Parse throws FormatException on a stored value it cannot read. The age
				// is counted from midnight of the stored date to the current UTC time, so a date
				// 31 days back brings up the update dialog and one 30 days back does not.
				DateTime lastChanged = DateTime.Parse(mainAppPresenter.Properties.DatabaseUpdatingDateTime);
				if (current.Subtract(lastChanged.Date).Days > 30) 
				{
					DatabaseUpdateForm dbUpdateForm = new DatabaseUpdateForm(mainAppPresenter);
					dbUpdateForm.ShowDialog();
					mainAppPresenter.UpdateDatabaseID();
				}
			}

			if (this.mainAppPresenter.Project == ProjectType.PDFFiller ||
				this.mainAppPresenter.Project == ProjectType.FillerPilot)
			{
				if (this.shelfComponent != null)
				{
					this.shelfComponent.ClearShelfFolder();
				}
				if (this.mainAppPresenter.DatabaseIncluded)
				{
					this.OpenDatabaseTab();
				}
				if (mainAppPresenter.Project == ProjectType.FillerPilot)
				{
					IPropertiesSettingsPresenter properties = mainAppPresenter.Properties;
					if (properties.IsInformationOnStart)
					{
						InformationDialog dlg = new InformationDialog();
						dlg.InformationText = Properties.Resource.INFORMATIONTEXTONSTART;
						// Only on OK does the dialog's Checked state, inverted, become
						// IsInformationOnStart; any other result leaves the setting as it was.
						if (dlg.ShowDialog() == DialogResult.OK)
						{
							properties.IsInformationOnStart = !dlg.Checked;
						}
					}
				}
				return;
			}
			// Without the explanatory-document setting a blank document is created.
			if (!mainAppPresenter.Properties.IsExplanatoryDocument)
			{
				CreateDocument();
				if (this.shelfComponent != null)
				{
					this.shelfComponent.ClearShelfFolder();
				}
				if (this.mainAppPresenter.DatabaseIncluded)
				{
					this.OpenDatabaseTab();
				}
				return;
			}
			//open default document
			try
			{
				// The example path is built from the user's Personal folder and the product name:
				// example_stepbystep.pdt for FormPilotHome, form1.cfp otherwise. A missing file,
				// or any exception on the way, falls back to a blank document.
				string application = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				application = application + "\\" + FolderPath.GetApplicationProductName();
				if (ProjectType.FormPilotHome == this.mainAppPresenter.Project)
				{
					application += "\\Examples\\example_stepbystep.pdt";
				}
				else
				{
					application += "\\Forms\\form1.cfp";
				}
				if (File.Exists(application))
				{
					CreateDocumentFromFile(application);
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
			if (this.shelfComponent != null)
			{
				this.shelfComponent.ClearShelfFolder();
			}
			if (this.mainAppPresenter.DatabaseIncluded)
			{
				this.OpenDatabaseTab();
			}
			this.rightSplitContainer.SplitterDistance = mainAppPresenter.Properties.RightSplitPart;
			this.leftSplitContainer.SplitterDistance = mainAppPresenter.Properties.LeftSplitPart;
        }
		/// <summary>
		/// Removes the Idle subscription made in the Load handler, so MainForm_Idle stops running
		/// once the form is closed.
		/// </summary>
		private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
		{
            Application.Idle -= MainForm_Idle;
		}
        
        /// <summary>
        /// Refreshes menu and toolbar item states whenever the message queue goes idle, except
        /// while minimized; the properties grid is refreshed only when it exists and is visible.
        /// </summary>
        private void MainForm_Idle(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized)
            {
                return;
            }

            menuAndToolbarPresenter.CheckItemsStatesMenu();
            menuAndToolbarPresenter.CheckItemsStatesToolbar();
            if (textPropertiesGridComponent != null && textPropertiesGridComponent.Visible)
            {
                textPropertiesGridComponent.CheckItemsStates();
            }
        }

		/// <summary>
		/// Sets active presenter.
		/// </summary>
		/// <param name="docPresenter">The docPresenter.</param>
		public void SetActive(DocumentPresenter docPresenter)
		{
			// Clears Active on the currently selected document and sets it on the given one;
			// either side may be null or hold no document.
			if(SelectedDocumentPresenter != null && SelectedDocumentPresenter.Document != null) SelectedDocumentPresenter.Document.Active = false;
			if(docPresenter != null && docPresenter.Document != null) docPresenter.Document.Active = true;
		}
        /// <summary>
        /// Event of the index change of the current tab.
        /// </summary>
		private void mainTabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Ignored while a drag is moving tabs, since pages are reshuffled then and
			// BeforeTabMoved has already reordered the list.
			if (mainTabControl.TabMoving)
				return;

			switch (this.SelectedTabType)
			{
				// With no selection the recorded document index becomes -1.
				case TabType.None:
					selectedDocumentTabIndex = mainTabControl.SelectedIndex;
					break;
				case TabType.DocumentType:
					// If the newly selected document sits at the recorded database index, the
					// database index takes the previous document index, swapping the two recorded
					// positions.
					if (selectedDocFormTabIndex == mainTabControl.SelectedIndex)
					{
						selectedDocFormTabIndex = selectedDocumentTabIndex;
					}
					selectedDocumentTabIndex = mainTabControl.SelectedIndex;
					// Setting docViewType to None before calling ChangeDocumentView with the old
					// type forces the selected tab's view to be rebuilt and its document rebound;
					// when that returns false, OnDocumentChanged is raised here instead.
					DocumentViewType type = this.docViewType;
					docViewType = DocumentViewType.None;
					if (!ChangeDocumentView(type))   //didn't change
					{
						if (OnDocumentChanged != null)
						{
							OnDocumentChanged(this, new EventArgs());
						}
					}
					if (mainAppPresenter.Properties.ShowFillingFromDatabasePanel)
					{
						this.OpenFillingFromDatabasePanel();
					}
					break;
				case TabType.DatabaseType:
					// Selecting the database tab hides the filling panel; the index swap mirrors
					// the document case.
					if (mainAppPresenter.Properties.ShowFillingFromDatabasePanel)
					{
						this.CloseFillingFromDatabasePanel();
					}
					if (selectedDocumentTabIndex == mainTabControl.SelectedIndex)
					{
						selectedDocumentTabIndex = selectedDocFormTabIndex;
					}
					selectedDocFormTabIndex = mainTabControl.SelectedIndex;
					break;
			}
			// After any selection the editing permission, menus, grid and thumbnails follow the
			// new tab, and OnSelectedTabChanged is raised last.
			menuAndToolbarPresenter.SetAllowEditDocument(this.SelectedTabType);
			this.menuAndToolbarPresenter.UpdateToolbarAndMenu(true, true, true, true);
			UpdateTextPropertiesGridControl();
			if (-1 != this.selectedDocumentTabIndexInDocPresenters)
			{
				thumbnailComponents.DocumentPresenter = this.docPresenterList[this.selectedDocumentTabIndexInDocPresenters];
			}
			if (OnSelectedTabChanged != null)
			{
				OnSelectedTabChanged(this, new EventArgs());
			}
		}
		#endregion

		#region IView Members

		public bool FormsIsHidden
		{
			get
			{
				return false;
			}
		}

		public bool ShelfIsHidden
		{
			get
			{
				return false;
			}
		}

		public bool PagesIsHidden
		{
			get
			{
				return false;
			}
		}

		public bool PropertiesIsHidden
		{
			get
			{
				return false;
			}
		}

		public bool DocumentsIsHidden
		{
			get
			{
				return false;
			}
		}

		public bool FillingFromDatabaseIsHidden
		{
			get
			{
				return false;
			}
		}

		public bool DatabaseViewIsHidden
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Reattaches the left tab control when it was detached because its last page was hidden,
		/// restoring a 140-pixel left panel, then adds the page.
		/// </summary>
		public void FormsShow()
		{
			if (leftTabControl.Controls.Count == 0)
			{
				this.leftSplitContainer.IsSplitterFixed = false;
				this.leftSplitContainer.SplitterDistance = 140;
				this.leftSplitContainer.Panel1.Controls.Add(this.leftTabControl);
			}
			leftTabControl.Controls.Add(this.formsTabPage);
		}

		/// <summary>
		/// Reattaches the right tab control when it was detached and restores a right panel of
		/// about 230 pixels: with a width of 906 and a splitter width of 4 the splitter goes to
		/// 672.
		/// </summary>
		public void ShelfShow()
		{
			if (rightTabControl.Controls.Count == 0)
			{
				this.rightSplitContainer.IsSplitterFixed = false;
				this.rightSplitContainer.SplitterDistance = this.rightSplitContainer.Width - this.rightSplitContainer.SplitterWidth - 230;
				this.rightSplitContainer.Panel2.Controls.Add(this.rightTabControl);
			}
			rightTabControl.Controls.Add(shelfTabPage);
		}

		public void PagesShow()
		{
			if (leftTabControl.Controls.Count == 0)
			{
				this.leftSplitContainer.IsSplitterFixed = false;
				this.leftSplitContainer.SplitterDistance = 140;
				this.leftSplitContainer.Panel1.Controls.Add(this.leftTabControl);
			}
			leftTabControl.Controls.Add(this.pagesTabPage);
		}

		public void PropertiesShow()
		{
			if (rightTabControl.Controls.Count == 0)
			{
				this.rightSplitContainer.IsSplitterFixed = false;
				this.rightSplitContainer.SplitterDistance = this.rightSplitContainer.Width - this.rightSplitContainer.SplitterWidth - 230;
				this.rightSplitContainer.Panel2.Controls.Add(this.rightTabControl);
			}
			rightTabControl.Controls.Add(propertiesTabPage);
		}

		public void DocumentsShow()
		{
		}

		public void FillingFromDatabaseShow()
		{
		}

		public void DatabaseViewShow()
		{
		}

		public void SelectImage(GraphicsImage image)
		{
		}

		public void FiltersHide()
		{
		}

		public void FiltersShow(FiltersType type)
		{
		}

		/// <summary>
		/// When the last page leaves, the left tab control is detached and the splitter pinned at
		/// 0, collapsing the left panel until a Show method reattaches it.
		/// </summary>
		public void FormsHide()
		{
			leftTabControl.Controls.Remove(this.formsTabPage);
			if (leftTabControl.Controls.Count == 0)
			{
				this.leftSplitContainer.Panel1.Controls.Remove(this.leftTabControl);
				this.leftSplitContainer.SplitterDistance = 0;
				this.leftSplitContainer.IsSplitterFixed = true;
			}
		}

		/// <summary>
		/// Right-side counterpart: when the last page leaves, the splitter is pinned one pixel
		/// short of the right edge, e.g. 906 - 4 - 1 = 901.
		/// </summary>
		public void ShelfHide()
		{
			rightTabControl.Controls.Remove(shelfTabPage);
			if (rightTabControl.Controls.Count == 0)
			{
				this.rightSplitContainer.Panel2.Controls.Remove(this.rightTabControl);
				this.rightSplitContainer.SplitterDistance = this.rightSplitContainer.Width - this.rightSplitContainer.SplitterWidth - 1;
				this.rightSplitContainer.IsSplitterFixed = true;
			}
		}

		/// <summary>
		/// Same collapse as FormsHide; the pages tab is always built, so this is the only way the
		/// thumbnails are hidden.
		/// </summary>
		public void PagesHide()
		{
			leftTabControl.Controls.Remove(this.pagesTabPage);
			if (leftTabControl.Controls.Count == 0)
			{
				this.leftSplitContainer.Panel1.Controls.Remove(this.leftTabControl); 
				this.leftSplitContainer.SplitterDistance = 0;
				this.leftSplitContainer.IsSplitterFixed = true;
			}
		}

		/// <summary>
		/// Same collapse as ShelfHide, for the properties page.
		/// </summary>
		public void PropertiesHide()
		{
			rightTabControl.Controls.Remove(propertiesTabPage);
			if (rightTabControl.Controls.Count == 0)
			{
				this.rightSplitContainer.Panel2.Controls.Remove(this.rightTabControl);
				this.rightSplitContainer.SplitterDistance = this.rightSplitContainer.Width - this.rightSplitContainer.SplitterWidth - 1;
				this.rightSplitContainer.IsSplitterFixed = true;
			}
		}

		public void DocumentsHide()
		{
		}

		public void FillingFromDatabaseHide()
		{
		}

		public void DatabaseViewHide()
		{
		}

		#endregion
		#region PDT methods
		#region IView members
		public bool OpenUserProject(string projectPath)
		{
			return false;
		}
		public void SaveUserProject(string projectPath)
		{
		}
		#endregion
		#endregion
		#region IDisposable
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
		#region Form designer section
		/// <summary>
		/// Lays out the window: the right split holds the left split and the right tabs, and the
		/// left split holds the left tabs and a one-column table. The table's rows are the document
		/// tabs at 100%, the filling panel at 35 and a 7-pixel spacer, which
		/// fillingFromDatabasePanel_IsCollapsedChanged later resizes. Load is wired to
		/// MainForm_Activated and FormClosed to the Idle unsubscription.
		/// </summary>
		private void InitializeComponent()
		{
			this.rightSplitContainer = new SplitContainer();
			this.leftSplitContainer = new SplitContainer();
			this.leftTabControl = new TabControl();
			this.formsTabPage = new TabPage();
			this.pagesTabPage = new TabPage();
			this.docsTableLayoutPanel = new TableLayoutPanel();
			this.mainTabControl = new DraggingTabControl();
			this.fillingFromDatabasePanel = new FillingFromDatabasePanel();
			this.rightTabControl = new TabControl();
			this.propertiesTabPage = new TabPage();
			this.shelfTabPage = new TabPage();
			this.rightSplitContainer.Panel1.SuspendLayout();
			this.rightSplitContainer.Panel2.SuspendLayout();
			this.rightSplitContainer.SuspendLayout();
			this.leftSplitContainer.Panel1.SuspendLayout();
			this.leftSplitContainer.Panel2.SuspendLayout();
			this.leftSplitContainer.SuspendLayout();
			this.leftTabControl.SuspendLayout();
			this.docsTableLayoutPanel.SuspendLayout();
			this.rightTabControl.SuspendLayout();
			SuspendLayout();
			//rightSplitContainer
			this.rightSplitContainer.BackColor = Color.LightSteelBlue;
			this.rightSplitContainer.Dock = DockStyle.Fill;
			this.rightSplitContainer.Location = new Point(0, 0);
			this.rightSplitContainer.Name = "rightSplitContainer";
			//rightSplitContainer.Panel1
			this.rightSplitContainer.Panel1.Controls.Add(this.leftSplitContainer);
			//rightSplitContainer.Panel2
			this.rightSplitContainer.Panel2.Controls.Add(this.rightTabControl);
			this.rightSplitContainer.Panel2MinSize = 0;
			this.rightSplitContainer.Size = new Size(906, 597);
			this.rightSplitContainer.SplitterDistance = 805;
			this.rightSplitContainer.TabIndex = 0;
			//
			//leftSplitContainer
			//
			this.leftSplitContainer.BackColor = Color.LightSteelBlue;
			this.leftSplitContainer.BorderStyle = BorderStyle.FixedSingle;
			this.leftSplitContainer.Dock = DockStyle.Fill;
			this.leftSplitContainer.Location = new Point(0, 0);
			this.leftSplitContainer.Name = "leftSplitContainer";
			//leftSplitContainer.Panel1
			this.leftSplitContainer.Panel1.AutoScroll = true;
			this.leftSplitContainer.Panel1.Controls.Add(this.leftTabControl);
			this.leftSplitContainer.Panel1MinSize = 0;
			//leftSplitContainer.Panel2
			this.leftSplitContainer.Panel2.AutoScroll = true;
			this.leftSplitContainer.Panel2.Controls.Add(this.docsTableLayoutPanel);
			this.leftSplitContainer.Size = new Size(805, 597);
			this.leftSplitContainer.SplitterDistance = 137;
			this.leftSplitContainer.TabIndex = 1;
			//
			//leftTabControl
			//
			this.leftTabControl.Controls.Add(this.formsTabPage);
			this.leftTabControl.Controls.Add(this.pagesTabPage);
			this.leftTabControl.Dock = DockStyle.Fill;
			this.leftTabControl.Location = new Point(0, 0);
			this.leftTabControl.Name = "leftTabControl";
			this.leftTabControl.SelectedIndex = 0;
			this.leftTabControl.Size = new Size(135, 595);
			this.leftTabControl.TabIndex = 0;
			//
			//formsTabPage
			//
			this.formsTabPage.Location = new Point(4, 22);
			this.formsTabPage.Name = "formsTabPage";
			this.formsTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.formsTabPage.Size = new System.Drawing.Size(127, 569);
			this.formsTabPage.TabIndex = 0;
			this.formsTabPage.Text = "Forms";
			this.formsTabPage.UseVisualStyleBackColor = true;
			//
			//pagesTabPage
			//
			this.pagesTabPage.Location = new Point(4, 22);
			this.pagesTabPage.Margin = new Padding(0);
			this.pagesTabPage.Name = "pagesTabPage";
			this.pagesTabPage.Size = new System.Drawing.Size(127, 569);
			this.pagesTabPage.TabIndex = 1;
			this.pagesTabPage.Text = "Pages";
			this.pagesTabPage.UseVisualStyleBackColor = true;
			//
			//docsTableLayoutPanel
			//
			this.docsTableLayoutPanel.BackColor = Color.LightSteelBlue;
			//ColumnCount set 1
			this.docsTableLayoutPanel.ColumnCount = 1;
			this.docsTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.docsTableLayoutPanel.Controls.Add(this.mainTabControl, 0, 0);
			this.docsTableLayoutPanel.Controls.Add(this.fillingFromDatabasePanel, 0, 1);
			this.docsTableLayoutPanel.Dock = DockStyle.Fill;
			this.docsTableLayoutPanel.Location = new Point(0, 0);
			this.docsTableLayoutPanel.Name = "docsTableLayoutPanel";
			//RowCount set 3
			this.docsTableLayoutPanel.RowCount = 3;
			this.docsTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.docsTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
			this.docsTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 7F));
			this.docsTableLayoutPanel.Size = new Size(662, 595);
			this.docsTableLayoutPanel.TabIndex = 1;
			//
			//mainTabControl
			//
			this.mainTabControl.AllowDrop = true;
			this.mainTabControl.Dock = DockStyle.Fill;
			this.mainTabControl.Location = new Point(3, 3);
			this.mainTabControl.Name = "mainTabControl";
			this.mainTabControl.SelectedIndex = 0;
			this.mainTabControl.Size = new Size(656, 547);
			this.mainTabControl.TabIndex = 0;
			this.mainTabControl.SelectedIndexChanged += new EventHandler(this.mainTabControl_SelectedIndexChanged);
			//
			//fillingFromDatabasePanel
			//
			this.fillingFromDatabasePanel.Dock = DockStyle.Fill;
			this.fillingFromDatabasePanel.IsCollapsed = false;
			this.fillingFromDatabasePanel.Location = new Point(3, 556);
			this.fillingFromDatabasePanel.Name = "fillingFromDatabasePanel";
			this.fillingFromDatabasePanel.Size = new Size(656, 29);
			this.fillingFromDatabasePanel.TabIndex = 1;
			this.fillingFromDatabasePanel.IsCollapsedChanged += new System.EventHandler(this.fillingFromDatabasePanel_IsCollapsedChanged);
			//
			//rightTabControl
			//
			this.rightTabControl.Controls.Add(this.propertiesTabPage);
			this.rightTabControl.Controls.Add(this.shelfTabPage);
			this.rightTabControl.Dock = DockStyle.Fill;
			this.rightTabControl.Location = new Point(0, 0);
			this.rightTabControl.Name = "rightTabControl";
			this.rightTabControl.SelectedIndex = 0;
			this.rightTabControl.Size = new Size(97, 597);
			this.rightTabControl.TabIndex = 0;
			//
			//propertiesTabPage
			//
			this.propertiesTabPage.Location = new Point(4, 22);
			this.propertiesTabPage.Name = "propertiesTabPage";
			this.propertiesTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.propertiesTabPage.Size = new System.Drawing.Size(89, 571);
			this.propertiesTabPage.TabIndex = 3;
			this.propertiesTabPage.Text = "Properties";
			this.propertiesTabPage.UseVisualStyleBackColor = true;
			//
			//shelfTabPage
			//
			this.shelfTabPage.Location = new Point(4, 22);
			this.shelfTabPage.Name = "shelfTabPage";
			this.shelfTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.shelfTabPage.Size = new System.Drawing.Size(89, 571);
			this.shelfTabPage.TabIndex = 1;
			this.shelfTabPage.Text = "Shelf";
			this.shelfTabPage.UseVisualStyleBackColor = true;
			//
			//MainForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.Control;
			this.ClientSize = new Size(906, 597);
			this.Controls.Add(this.rightSplitContainer);
			this.Name = "MainForm";
			StartPosition = FormStartPosition.CenterScreen;
			WindowState = FormWindowState.Maximized;
			Load += new System.EventHandler(this.MainForm_Activated);
			FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);

			this.rightSplitContainer.Panel1.ResumeLayout(false);
			this.rightSplitContainer.Panel2.ResumeLayout(false);
			this.rightSplitContainer.ResumeLayout(false);
			this.leftSplitContainer.Panel1.ResumeLayout(false);
			this.leftSplitContainer.Panel2.ResumeLayout(false);
			this.leftSplitContainer.ResumeLayout(false);
			this.leftTabControl.ResumeLayout(false);
			this.docsTableLayoutPanel.ResumeLayout(false);
			this.rightTabControl.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

	}
}
