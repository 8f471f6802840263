namespace PDFDocumentComponents
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;

	/// <summary>
	/// Creates the applications menu on the menu bar.
	/// </summary>
	public class AppLayerMenu : UIMenu
	{
		#region Fields

		/// <summary>
		/// Static instance of AppLayerMenu class.
		/// </summary>
		private static AppLayerMenu instance;

		/// <summary>
		/// The File menu.
		/// </summary>
		private MyToolStripMenuItem fileItem;

		/// <summary>
		/// The View menu.
		/// </summary>
		private MyToolStripMenuItem viewItem;

		/// <summary>
		/// The Options menu.
		/// </summary>
		private MyToolStripMenuItem optionsItem;
		
		/// <summary>
		/// The HelpItem menu.
		/// </summary>
		private MyToolStripMenuItem helpItem;
	
		/// <summary>
		/// SaveCommandBase.
		/// </summary>
		private SaveCommandBase saveCommandBase1;

		/// <summary>
		/// SaveCommandBase.
		/// </summary>
		private SaveCommandBase saveCommandBase2;

		/// <summary>
		/// SaveCommandBase.
		/// </summary>
		private SaveCommandBase saveCommandBase3;
	
		/// <summary>
		/// SaveCommandBase.
		/// </summary>
		private SaveCommandBase saveCommandBase4;
	
		/// <summary>
		/// ExportCommand
		/// </summary>
		private ExportCommand exportCommand;

		/// <summary>
		/// CloseCommand.
		/// </summary>
		private CloseCommand closeCommand;

		/// <summary>
		/// HelpCommand.
		/// </summary>
		private HelpCommand helpCommand1;

		/// <summary>
		/// HelpCommand.
		/// </summary>
		private HelpCommand helpCommand2;

		/// <summary>
		/// HelpCommand.
		/// </summary>
		private HelpCommand helpCommand3;

		/// <summary>
		/// HelpCommand.
		/// </summary>
		private HelpCommand helpCommand4;

		/// <summary>
		/// The RecentFilesMenuItem menu.
		/// </summary>
		private MyToolStripMenuItem recentFilesMenuItem;

		/// <summary>
		/// If true allows user to edit document: disables/enables ceartain items.
		/// </summary>
		private bool allowEditDocument = true;

		#endregion

		#region Constructors


		/// <summary>
		/// Initializes a new instance of AppLayerMenu class.
		/// </summary>
		/// <param name="appPresenter">MainAppPresenter instance.</param>
        public AppLayerMenu(MainAppPresenter appPresenter) : base(appPresenter)
        {
        }

		#endregion
		
		#region Properties

		/// <summary>
		/// Returns an instance of AppLayerMenu class.
		/// </summary>
		/// <param name="appPresenter">MainAppPresenter instance.</param>
		/// <returns>AppLayerMenu instance.</returns>
		public static AppLayerMenu Instance(MainAppPresenter appPresenter)
		{
			// The first caller's presenter is kept for the life of the process; later calls return
			// the same menu and ignore their argument, so a second presenter never reaches this
			// menu.
			if (instance == null)
			{
				// Not thread-safe: two threads seeing null at once would each build a menu.
				// Callers are expected to be on the UI thread.
				instance = new AppLayerMenu(appPresenter);
			}
			return instance;
		}

		/// <summary>
		/// The File Main Menu Item.
		/// Part of the ControlContainer pattern.
		/// </summary>
		public MyToolStripMenuItem FileItem
		{
			get
			{
				return fileItem;
			}
		}

		/// <summary>
		/// The View Main Menu Item.
		/// Part of the ControlContainer pattern.
		/// </summary>
		public MyToolStripMenuItem ViewItem
		{
			get
			{
				return viewItem;
			}
		}

		/// <summary>
		/// The Options Main Menu Item.
		/// Part of the ControlContainer pattern.
		/// </summary>
		public MyToolStripMenuItem OptionsItem
		{
			get
			{
				return optionsItem;
			}
		}

		/// <summary>
		/// The Help Main Menu Item.
		/// Part of the ControlContainer pattern.
		/// </summary>
		public MyToolStripMenuItem HelpItem
		{
			get
			{
				return helpItem;
			}
		}

		/// <summary>
		/// If "true" allows to edit document - disables/enables 
		/// ceartain menu items; if document is <c>null</c> - automatically
		/// sets "false".
		/// </summary>
		public bool AllowEditDocument
		{
			set
			{
				allowEditDocument = value;
				// Only turning editing off has an effect here: the document presenter is dropped
				// and every command is rebound to null, so document-bound items see no document.
				// Setting true afterwards does not restore the old presenter; it comes back only
				// when the base class assigns a new one.
				if (!allowEditDocument)
				{
					this.m_docPresenter = null;
					// Update is a no-op until create has run, so setting this before the menu is
					// built only clears the presenter.
					Update ();
				}
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Overrides the base class Update method.
		/// Handles updates on the menu items caused by Observer.
		/// </summary>
		public override void Update()
		{
			// Guards against being called by the observer or the document-changed event before
			// create has built the items; the update helpers dereference the command fields and
			// recentFilesMenuItem, which are still null at that point.
			if (!m_created)
				return;

			// App presenter bindings go first so that the recent-files rebuild and toolbar
			// settings below read from a presenter already pushed to the commands. Each helper
			// reads m_appPresenter.Project without a null check, so the menu must never be updated
			// with a null app presenter.
			UpdateCommandsAppPresenter ();
			UpdateCommandsDocPresenter ();
			// Rebuilt on every update, so the list follows the application's last-opened files
			// after each open or save without separate notification.
			UpdateRecentFilesSubmenu ();
			UpdateCommands ();
		}

		/// <summary>
		/// Overrides the base class CheckItemsStates method.
		/// </summary>
		public override void CheckItemsStates()
		{
			// Only the four top-level items are passed; the base class is relied on to walk their
			// drop-down children.
			checkItemState (fileItem);
			checkItemState (viewItem);
			checkItemState (optionsItem);
			checkItemState (helpItem);
		}

		/// <summary>
		/// Overrides the base class createCommand method.
		/// </summary>
		protected override void createCommand()
		{
			//'File' menu
			saveCommandBase1 = new SaveCommandBase(SaveCommandType.Save);
			// Edition decides the native save format: the filler and office editions save CFP, the
			// home and pro editions FDC, and any other edition offers both. Save and Save As must
			// use the same rule so Save never writes a format Save As would not offer.
			if (m_appPresenter.Project == ProjectType.FillerPilot || m_appPresenter.Project == ProjectType.FormPilotOffice)		
				saveCommandBase1.FileType = FileType.CFP;
			else if (m_appPresenter.Project == ProjectType.FormPilotHome || m_appPresenter.Project == ProjectType.FormPilotPro)
				saveCommandBase1.FileType = FileType.FDC;
			else
				saveCommandBase1.FileType = FileType.BOTH;

			// Same edition rule as Save, so both commands agree on the format for a given edition.
			saveCommandBase2 = new SaveCommandBase(SaveCommandType.SaveAs);
			if (m_appPresenter.Project == ProjectType.FillerPilot || m_appPresenter.Project == ProjectType.FormPilotOffice)		
				saveCommandBase2.FileType = FileType.CFP;
			else if (m_appPresenter.Project == ProjectType.FormPilotHome || m_appPresenter.Project == ProjectType.FormPilotPro)
				saveCommandBase2.FileType = FileType.FDC;
			else
				saveCommandBase2.FileType = FileType.BOTH;

			// Unlike Save and Save As there is no fallback here, so for other editions FileType
			// stays at whatever SaveCommandBase defaults to. That is consistent with
			// createFileItem adding this item only for the four editions handled above.
			saveCommandBase3 = new SaveCommandBase(SaveCommandType.SaveAsForm);
			if (m_appPresenter.Project == ProjectType.FillerPilot || m_appPresenter.Project == ProjectType.FormPilotOffice)		
				saveCommandBase3.FileType = FileType.CFP;
			else if (m_appPresenter.Project == ProjectType.FormPilotHome || m_appPresenter.Project == ProjectType.FormPilotPro)
				saveCommandBase3.FileType = FileType.FDC;

			// Always PDF regardless of edition; this backs the separate Save As PDF item.
			saveCommandBase4 = new SaveCommandBase(SaveCommandType.SaveAs);
			saveCommandBase4.FileType = FileType.PDF;

			// These commands and the four help commands are per-menu instances rather than shared
			// singletons, so their presenters are set by the update helpers below and not by any
			// other menu.
			exportCommand = new ExportCommand();
			closeCommand = new CloseCommand();

			//'Help' menu
			helpCommand1 = new HelpCommand();
			// Four separate instances because each carries its own URL, navigator and topic, set
			// when its help item is built.
			helpCommand2 = new HelpCommand();
			helpCommand3 = new HelpCommand();
			helpCommand4 = new HelpCommand();

		}

		/// <summary>
		/// Overrides the base class create method.
		/// </summary>
		protected override void create()
		{
			// The commands must already exist, which the base class ensures by calling
			// createCommand first; the builders pass those fields straight into the menu items.
			// m_created is set last so Update stays a no-op until all four menus and
			// recentFilesMenuItem exist.
			fileItem = createFileItem();
			viewItem = createViewItem();
			optionsItem = createOptionsItem();
			helpItem = createHelpItem();
			m_created = true;
		}

		/// <summary>
		/// Overrides base class's m_form_OnDocumentChanged method.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Arguments of the event.</param>
		protected override void m_form_OnDocumentChanged(object sender, EventArgs e)
		{
			// A document switch rebinds every command to the current document presenter and
			// refreshes the recent list.
			Update();
		}

		/// <summary>
		/// Updates commands for AppPresenter.
		/// </summary>
		private void UpdateCommandsAppPresenter()
		{
			//'File' menu
			NewEmptyCommand.Instance().AppPresenter = 
				m_appPresenter;
			NewFromImageCommand.Instance().AppPresenter = 
				m_appPresenter;
			OpenCommand.Instance().AppPresenter = 
				m_appPresenter;
			OpenExamplesCommand.Instance().AppPresenter = 
				m_appPresenter;
			OpenDatabaseTabPageCommand.Instance().AppPresenter = 
				m_appPresenter;
			// Only the office and pro editions get the multipage command bound, matching
			// createNewItem, which adds the item only for those editions.
			if ((m_appPresenter.Project == ProjectType.FormPilotOffice) ||
				(m_appPresenter.Project == ProjectType.FormPilotPro))
			{
				NewMultiPageCommand.Instance().AppPresenter = 
					m_appPresenter;
			}
			// Project commands exist only in the dockable interface; the same condition gates
			// their items in createFileItem.
			if (m_appPresenter.UserInterface == UserInterface.Dockable)
			{
				OpenUserProjectCommand.Instance().AppPresenter =
					m_appPresenter;
				SaveUserProjectCommand.Instance().AppPresenter =
					m_appPresenter;
			}
			saveCommandBase1.AppPresenter = 
				m_appPresenter;
			saveCommandBase2.AppPresenter = 
				m_appPresenter;
			saveCommandBase3.AppPresenter = 
				m_appPresenter;
			saveCommandBase4.AppPresenter = 
				m_appPresenter;
			exportCommand.AppPresenter = 
				m_appPresenter;
			// This null check comes after m_appPresenter.Project has already been read above, so
			// it only guards the icon read and cannot make the method tolerate a null presenter.
			if (m_appPresenter != null)
				PrintPreviewCommand.Instance().Icon = m_appPresenter.Icon;	
			closeCommand.AppPresenter = 
				m_appPresenter;
			SendMailCommand.Instance().AppPresenter = 
				m_appPresenter;
			SendFaxCommand.Instance().AppPresenter =
				m_appPresenter;
			ExitCommand.Instance().AppPresenter =
				m_appPresenter;

			//'View' menu
			FlowLayoutCommand.Instance().AppPresenter = 
				m_appPresenter;
			TabCommand.Instance().AppPresenter = 
				m_appPresenter;
			ShowFillingFromDatabasePanelCommand.Instance().AppPresenter = 
				m_appPresenter;
			ChangeDisplayStyleImageCommand.Instance().AppPresenter = 
				m_appPresenter;
			ChangeDisplayStyleTextCommand.Instance().AppPresenter = 
				m_appPresenter;
			ChangeDisplayStyleImageAndTextCommand.Instance().AppPresenter = 
				m_appPresenter;
			ChangeSmallIconsCommand.Instance().AppPresenter = 
				m_appPresenter;
			// Acquire is bound only for editions that show it; the filler editions leave it with
			// whatever presenter it already had.
			if (m_appPresenter.Project != ProjectType.FillerPilot && m_appPresenter.Project != ProjectType.PDFFiller)
				AcquireCommand.Instance().AppPresenter = 
					m_appPresenter;

			//'Help' menu
			ShowAboutDialogCommand.Instance().AppPresenter = 
				m_appPresenter;
			ShowOptionsCommand.Instance().AppPresenter = 
				m_appPresenter;
			RegisterCommand.Instance().AppPresenter = 
				m_appPresenter;
			ChangeFillerModeCommand.Instance().AppPresenter = 
				m_appPresenter;			
		}

		/// <summary>
		/// Updates commands for DocPresenter.
		/// </summary>
		private void UpdateCommandsDocPresenter()
		{
			//'File' menu
			NewEmptyCommand.Instance().DocumentPresenter = 
				m_docPresenter;
			NewFromImageCommand.Instance().DocumentPresenter = 
				m_docPresenter;
			OpenCommand.Instance().DocumentPresenter = 
				m_docPresenter;
			OpenExamplesCommand.Instance().DocumentPresenter = 
				m_docPresenter;
			// Kept in step with the matching condition in UpdateCommandsAppPresenter and
			// createNewItem.
			if ((m_appPresenter.Project == ProjectType.FormPilotOffice) ||
				(m_appPresenter.Project == ProjectType.FormPilotPro))
			{
				NewMultiPageCommand.Instance().DocumentPresenter = 
					m_docPresenter;
			}
			// Same edition exclusion as createFileItem uses for the Acquire item.
			if (m_appPresenter.Project != ProjectType.FillerPilot && m_appPresenter.Project != ProjectType.PDFFiller)
				AcquireCommand.Instance().DocumentPresenter = 
					m_docPresenter;
			saveCommandBase1.DocumentPresenter = 
				m_docPresenter;
			saveCommandBase2.DocumentPresenter = 
				m_docPresenter;
			saveCommandBase3.DocumentPresenter = 
				m_docPresenter;
			saveCommandBase4.DocumentPresenter = 
				m_docPresenter;
			exportCommand.DocumentPresenter = 
				m_docPresenter;
			SendMailCommand.Instance().DocumentPresenter = 
				m_docPresenter;
			SendFaxCommand.Instance().DocumentPresenter = 
				m_docPresenter;
			PrintCommand.Instance().DocumentPresenter = 
				m_docPresenter;
			PrintPreviewCommand.Instance().DocumentPresenter = 
				m_docPresenter;
			PageSetupCommand.Instance().DocumentPresenter = 
				m_docPresenter;
			closeCommand.DocumentPresenter = 
				m_docPresenter;
			ExitCommand.Instance().DocumentPresenter =
				m_docPresenter;

			//'View' menu
			FlowLayoutCommand.Instance().DocumentPresenter = 
				m_docPresenter;
			TabCommand.Instance().DocumentPresenter = 
				m_docPresenter;
			ShowFillingFromDatabasePanelCommand.Instance().DocumentPresenter = 
				m_docPresenter;
			ChangeDisplayStyleImageCommand.Instance().DocumentPresenter = 
				m_docPresenter;
			ChangeDisplayStyleTextCommand.Instance().DocumentPresenter = 
				m_docPresenter;
			ChangeDisplayStyleImageAndTextCommand.Instance().DocumentPresenter = 
				m_docPresenter;
			ChangeSmallIconsCommand.Instance().DocumentPresenter = 
				m_docPresenter;
			ChangeDrawGridCommand.Instance().DocumentPresenter =
				m_docPresenter;
			ChangeGridStepCommand.Instance().DocumentPresenter =
				m_docPresenter;
			ChangeSnapGridCommand.Instance().DocumentPresenter =
				m_docPresenter;
			ChangeHighlightFieldsCommand.Instance().DocumentPresenter = 
				m_docPresenter;
			ShowOptionsCommand.Instance().DocumentPresenter = 
				m_docPresenter;

			// updates the Lists
			if (m_appPresenter.FormsIncluded)
                ShowFormsFormCommand.Instance().AppPresenter = 
					m_appPresenter;
            // Pages is bound unconditionally because its item is always added to the View menu,
            // unlike the forms, shelf, properties and database panels.
            ShowPagesFormCommand.Instance().AppPresenter =
                m_appPresenter;
			// Each feature flag here must match the flag guarding the corresponding item in
			// createViewItem, or a visible item would run with an unset presenter.
			if (m_appPresenter.ShelfIncluded)
                ShowShelfFormCommand.Instance().AppPresenter = 
					m_appPresenter;
			if (m_appPresenter.TextPropertiesIncluded)
                ShowPropertiesFormCommand.Instance().AppPresenter = 
					m_appPresenter;
			// The database form needs both the dockable interface and the database feature,
			// mirroring createViewItem.
			if (m_appPresenter.UserInterface == UserInterface.Dockable &&
				m_appPresenter.DatabaseIncluded )
                ShowFillingFromDatabaseFormCommand.Instance().AppPresenter = 
					m_appPresenter;

			//'Help' menu
			helpCommand1.DocumentPresenter = 
				m_docPresenter;
			helpCommand2.DocumentPresenter = 
				m_docPresenter;
			helpCommand3.DocumentPresenter = 
				m_docPresenter;
			helpCommand4.DocumentPresenter = 
				m_docPresenter;
			ShowAboutDialogCommand.Instance().DocumentPresenter = 
				m_docPresenter;
			RegisterCommand.Instance().DocumentPresenter = 
				m_docPresenter;
		}

		/// <summary>
		/// Sets a ToolbarCustomization property for ceartain commands.
		/// </summary>
		private void UpdateCommands()
		{
			// Left null when there is no app presenter, so the toolbar commands are cleared rather
			// than keeping a stale customization.
			ToolbarCustomization t = null;
			if (m_appPresenter != null)
			{
				t = m_appPresenter.ToolbarCustomization;
			}

			// Only the toolbar style commands receive the customization object; the rest of the
			// menu does not use it.
			ChangeDisplayStyleImageCommand.Instance().ToolbarCustomization =
				t;			
			ChangeDisplayStyleTextCommand.Instance().ToolbarCustomization =
				t;			
			ChangeDisplayStyleImageAndTextCommand.Instance().ToolbarCustomization =
				t;			
			ChangeSmallIconsCommand.Instance().ToolbarCustomization =
				t;						
		}


		#region The "File" Menu Items Builder Methods
		
		/// <summary>
		/// This is the creator method for the "File" Main Menu Item.
		/// This aggregates the menu's child items.
		/// </summary>
		/// <returns>The File Main Menu Item.</returns>
		private MyToolStripMenuItem createFileItem ()
		{
			// Item order here is the visible order of the File menu. Separators are tied to
			// optional groups (database, acquire) so that leaving a feature out does not leave two
			// separators next to each other.
			MyToolStripMenuItem fileItem = new MyToolStripMenuItem ();
			
			//'New' menu
			if (m_appPresenter.Project != ProjectType.FillerPilot && m_appPresenter.Project != ProjectType.PDFFiller)
				fileItem.DropDownItems.Add (createNewItem());

			//'Open' item
			fileItem.DropDownItems.Add (createOpenItem());
			
			// 'Open Project' item
			if (m_appPresenter.UserInterface == UserInterface.Dockable)
			{
				fileItem.DropDownItems.Add (createOpenUserProjectItems ());
			}

			// 'Open Examples' item
			if (m_appPresenter.Project != ProjectType.FillerPilot && m_appPresenter.Project != ProjectType.PDFFiller)
				fileItem.DropDownItems.Add(createOpenExamplesItem());
			// This separator is always added, even when the filler editions omit New and Open
			// Examples, so the menu then shows Open followed by a separator.
			fileItem.DropDownItems.Add(createToolStripSeparator());

			// 'Open From Database' item
			if (m_appPresenter.DatabaseIncluded)
			{
				fileItem.DropDownItems.Add(createOpenDatabaseItem());
				fileItem.DropDownItems.Add (createToolStripSeparator());
			}

			//'Acquire' item
			if (m_appPresenter.Project != ProjectType.FillerPilot && m_appPresenter.Project != ProjectType.PDFFiller)
			{
				fileItem.DropDownItems.Add (createAcquireItem());
				fileItem.DropDownItems.Add (createToolStripSeparator());
			}

			//'Save' item
			fileItem.DropDownItems.Add(createSaveItem());
			//'SaveAs' item
			fileItem.DropDownItems.Add(createSaveAsItem());
			//'SaveAsForm' item
			if (m_appPresenter.Project == ProjectType.FormPilotOffice ||
				m_appPresenter.Project == ProjectType.FillerPilot ||
				m_appPresenter.Project == ProjectType.FormPilotPro ||
				m_appPresenter.Project == ProjectType.FormPilotHome)
				fileItem.DropDownItems.Add(createSaveAsFormItem());
			//'SaveAsPdf' item
			fileItem.DropDownItems.Add(createSaveAsPdfItem());
			
			// 'Export' item
			fileItem.DropDownItems.Add(createExportItem());

			// 'Save Project' item
			if (m_appPresenter.UserInterface == UserInterface.Dockable)
			{
				fileItem.DropDownItems.Add (createSaveUserProjectItems ());
			}

			// Separator before Send is unconditional, closing the save group whatever optional
			// items it had.
			fileItem.DropDownItems.Add(createToolStripSeparator());
			
			//'Send' menu
			fileItem.DropDownItems.Add(createSendItem());

			fileItem.DropDownItems.Add(createToolStripSeparator());
			//'Print' item
			fileItem.DropDownItems.Add (createPrintItem());
			//'PrintPreview' item
			fileItem.DropDownItems.Add (createPrintPreviewItem());
			//'PageSetup' item
			fileItem.DropDownItems.Add (createPageSetupItem());

			fileItem.DropDownItems.Add(createToolStripSeparator());
			//'Close' item
			fileItem.DropDownItems.Add(createCloseItem());
			fileItem.DropDownItems.Add(createToolStripSeparator());
			//'RecentFiles' item
			fileItem.DropDownItems.Add(createRecentFilesItem());
			fileItem.DropDownItems.Add(createToolStripSeparator());
			//'Exit' item
			fileItem.DropDownItems.Add(createExitItem());

			// Text is assigned after the children are added; it comes from resources so it follows
			// the UI language.
			fileItem.Text = PDFDocumentComponents.Properties.Resource.FILE_MENU;
			return fileItem;
		}
		
		/// <summary>
		/// This is the creator method for the "New" Sub Menu Item.
		/// This aggregates the menu's child items.
		/// </summary>
		/// <returns>The "New" sub menu.</returns>
		private MyToolStripMenuItem createNewItem ()
		{
			MyToolStripMenuItem newItem = new MyToolStripMenuItem ();
			newItem.DropDownItems.Add (createNewEmptyItem ());
			// The multipage entry sits between Empty and From Image, only for the office and pro
			// editions.
			if ((m_appPresenter.Project == ProjectType.FormPilotOffice) ||
				(m_appPresenter.Project == ProjectType.FormPilotPro))
			{
				newItem.DropDownItems.Add (createNewMultipageItem ());
			}
			newItem.DropDownItems.Add (createNewFromImageItem ());
			newItem.Text = PDFDocumentComponents.Properties.Resource.NEW_MENU;

			return newItem;
		}
		
		/// <summary>
		/// Creates the open user project (*.mp2) menu item.
		/// </summary>
		/// <returns>The open user project menu item.</returns>
		private MyToolStripMenuItem createOpenUserProjectItems ()
		{
			MyToolStripMenuItem openUserProjectItem = createMyToolStripMenuItem(
				PDFDocumentComponents.Properties.Resource.OPEN_PROJECT_MENU,
				"open_project.png",
				OpenUserProjectCommand.Instance());

			return openUserProjectItem;
		}

        /// <summary>
        /// Creates the save user project (*.mp2) menu item.
        /// </summary>
        /// <returns>The save user project menu item.</returns>
        private MyToolStripMenuItem createSaveUserProjectItems()
        {
            MyToolStripMenuItem saveUserProjectItem = createMyToolStripMenuItem(
                PDFDocumentComponents.Properties.Resource.SAVE_PROJECT_MENU,
                SaveUserProjectCommand.Instance());

            return saveUserProjectItem;
        }

		/// <summary>
		/// This is the creator method for the "From Image" Sub Menu Item.
		/// </summary>
		/// <returns>The "From Image" sub menu.</returns>
		private MyToolStripMenuItem createNewFromImageItem ()
		{
			MyToolStripMenuItem newFromImageItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.FROMIMAGE_MENU,
				NewFromImageCommand.Instance());
			return newFromImageItem;
		}

		/// <summary>
		/// This is the creator method for the "Acquire" Sub Menu Item.
		/// </summary>
		/// <returns>The "Acquire" sub menu.</returns>
		private MyToolStripMenuItem createAcquireItem ()
		{
			MyToolStripMenuItem acquireItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.ACQUIRE,
				AcquireCommand.Instance());
			return acquireItem;
		}
		
		/// <summary>
		/// This is the creator method for the "New Empty" Sub Menu Item.
		/// </summary>
		/// <returns>The "New Empty" sub menu.</returns>
		private MyToolStripMenuItem createNewEmptyItem ()
		{
			MyToolStripMenuItem newEmptyItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.EMPTY_MENU,
				"new_empty.png",
				NewEmptyCommand.Instance());
			// The key string is the text shown beside the item, and the Keys value is the
			// accelerator that triggers it.
			addShortcutKeyData (newEmptyItem, 
				"Ctrl+N", Keys.N | Keys.Control);
			
			return newEmptyItem;
		}
		
		/// <summary>
		/// This is the creator method for the "New Multipage" Sub Menu Item.
		/// </summary>
		/// <returns>The "New MultiPage" sub menu.</returns>
		private MyToolStripMenuItem createNewMultipageItem ()
		{
			MyToolStripMenuItem newMultipageItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.MULTIPAGE_MENU,
				"new_multipage.png",
				NewMultiPageCommand.Instance());
			// Only the shortcut text is given, without a Keys value; the base class decides what
			// that overload does.
			addShortcutKeyData (newMultipageItem, "Ctrl+M");

			return newMultipageItem;
		}

		/// <summary>
		/// This is the creator method for the "Open" Sub Menu Item.
		/// </summary>
		/// <returns>The "Open" sub menu.</returns>
		private MyToolStripMenuItem createOpenItem ()
		{
			MyToolStripMenuItem openItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.OPEN_MENU,
				"open.png",
				OpenCommand.Instance());
			addShortcutKeyData (openItem, 
				"Ctrl+O", Keys.O | Keys.Control);

			return openItem;
		}

		
		/// <summary>
		/// This is the creator method for the "OpenExamples" Sub Menu Item.
		/// </summary>
		/// <returns>The "OpenExamples" sub menu.</returns>
		private MyToolStripMenuItem createOpenExamplesItem ()
		{
			MyToolStripMenuItem openExamplesItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.OPENEXAMPLES,
				OpenExamplesCommand.Instance());
			return openExamplesItem;
		}

		/// <summary>
		/// This is the creator method for the "OpenDatabase" Sub Menu Item.
		/// </summary>
		/// <returns>The "OpenDatabase" sub menu.</returns>
		private MyToolStripMenuItem createOpenDatabaseItem ()
		{
			MyToolStripMenuItem openDatabaseItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.DATABASE,
				"database.png",
				OpenDatabaseTabPageCommand.Instance());
			return openDatabaseItem;
		}
		
		/// <summary>
		/// This is the creator method for the "Export" Sub Menu Item.
		/// </summary>
		/// <returns>The "Export" sub menu.</returns>
		private MyToolStripMenuItem createExportItem ()
		{
			MyToolStripMenuItem exportItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.EXPORT,
				exportCommand);
			return exportItem;
		}

		/// <summary>
		/// This is the creator method for the "Save" Sub Menu Item.
		/// </summary>
		/// <returns>The "Save" sub menu.</returns>
		private MyToolStripMenuItem createSaveItem ()
		{
			MyToolStripMenuItem saveItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.SAVE_MENU,
				"save.png",
				saveCommandBase1);
			addShortcutKeyData (saveItem, 
				"Ctrl+S", Keys.S | Keys.Control);

			return saveItem;
		}

		/// <summary>
		/// This is the creator method for the "SaveAs" Sub Menu Item.
		/// </summary>
		/// <returns>The "SaveAs" sub menu.</returns>
		private MyToolStripMenuItem createSaveAsItem ()
		{
			MyToolStripMenuItem saveAsItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.SAVEAS_MENU,
				saveCommandBase2);

			return saveAsItem;
		}

		/// <summary>
		/// This is the creator method for the "SaveAsForm" Sub Menu Item.
		/// </summary>
		/// <returns>The "SaveAsForm" sub menu.</returns>
		private MyToolStripMenuItem createSaveAsFormItem ()
		{
			MyToolStripMenuItem saveAsFormItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.SAVEASFORM_MENU,
				saveCommandBase3);

			return saveAsFormItem;
		}

		/// <summary>
		/// This is the creator method for the "SaveAsPDF" Sub Menu Item.
		/// </summary>
		/// <returns>The "SaveAsPdf" sub menu.</returns>
		private MyToolStripMenuItem createSaveAsPdfItem ()
		{
			MyToolStripMenuItem saveAsPdfItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.SAVEASPDF_MENU,
				"save_pdf.png",
				saveCommandBase4);

			return saveAsPdfItem;
		}

		/// <summary>
		/// This is the creator method for the "Print" Sub Menu Item.
		/// </summary>
		/// <returns>The "Print" sub menu.</returns>
		private MyToolStripMenuItem createPrintItem ()
		{
			MyToolStripMenuItem printItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.PRINT_MENU,
				"print.png",
				PrintCommand.Instance());
			addShortcutKeyData (printItem, 
				"Ctrl+P", Keys.P | Keys.Control);

			return printItem;
		}

		/// <summary>
		/// This is the creator method for the "PrintPreview" Sub Menu Item.
		/// </summary>
		/// <returns>The "PrintPreview" sub menu.</returns>
		private MyToolStripMenuItem createPrintPreviewItem ()
		{
			MyToolStripMenuItem printPreviewItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.PRINTPREVIEW_MENU,
				PrintPreviewCommand.Instance());

			return printPreviewItem;
		}

		/// <summary>
		/// This is the creator method for the "PageSetup" Sub Menu Item.
		/// </summary>
		/// <returns>The "PageSetup" sub menu.</returns>
		private MyToolStripMenuItem createPageSetupItem ()
		{
			MyToolStripMenuItem pageSetupItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.PAGESETUP,
				PageSetupCommand.Instance());

			return pageSetupItem;
		}
		
		/// <summary>
		/// This is the creator method for the "Close" Sub Menu Item.
		/// </summary>
		/// <returns>The "Close" sub menu.</returns>
		private MyToolStripMenuItem createCloseItem ()
		{
			MyToolStripMenuItem closeItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.CLOSE_MENU,
				closeCommand);

			return closeItem;
		}
		
		/// <summary>
		/// This is the creator method for the "RecentFiles" Sub Menu Item.
		/// </summary>
		/// <returns>The "RecentFiles" sub menu.</returns>
		private MyToolStripMenuItem createRecentFilesItem ()
		{
			// The field must be assigned before UpdateRecentFilesSubmenu, which fills this exact
			// object; later updates clear and refill it in place, so the same instance stays in
			// the File menu.
			recentFilesMenuItem = new MyToolStripMenuItem ();
			UpdateRecentFilesSubmenu ();
			recentFilesMenuItem.Text = PDFDocumentComponents.Properties.Resource.RECENTFILES_MENU;

			return recentFilesMenuItem;
		}

		/// <summary>
		/// Updates RecentFiles submenu items.
		/// </summary>
		private void UpdateRecentFilesSubmenu ()
		{
			// Cleared first so repeated updates replace entries instead of appending duplicates.
			// With no app presenter the submenu is left empty.
			recentFilesMenuItem.DropDownItems.Clear ();
			
			if (m_appPresenter != null)
			{
				// Entries are added in the order the presenter returns them. An empty list gives
				// an empty submenu, and a duplicate path would appear twice, since nothing here
				// filters them.
				List <string> recentFiles = 
					m_appPresenter.GetLastOpenedFiles ();

				for (int i = 0; i < recentFiles.Count; ++i)
				{
					MyToolStripMenuItem recentFilesItem = 
						createRecentFileItem (recentFiles [i]);
					recentFilesMenuItem.DropDownItems.Add (recentFilesItem);
				}
			}
		}

		/// <summary>
		/// Creates the recent file item for the "Recent Files" menu.
		/// </summary>
		/// <param name="fileName">The recent file.</param>
		/// <returns>The subitem of the submenu "Recent Files".</returns>
		private MyToolStripMenuItem createRecentFileItem (string fileName)
		{
			// A new command per file, because each item must remember its own file name; the
			// shared singleton pattern used elsewhere could hold only one.
			OpenRecentFileCommand openRecentFileCommand = 
				new OpenRecentFileCommand ();
			// The app presenter is copied at creation, so these items rely on the rebuild in
			// Update to pick up a new presenter.
			openRecentFileCommand.AppPresenter = m_appPresenter;
			openRecentFileCommand.FileName = fileName;
			// The full file name is used as the item text, so long paths appear as they are
			// stored.
			MyToolStripMenuItem myMenuItem = 
				createMyToolStripMenuItem (fileName, openRecentFileCommand);

			return myMenuItem;
		}

		/// <summary>
		/// This is the creator method for the "Exit" Sub Menu Item.
		/// </summary>
		/// <returns>The "Exit" sub menu.</returns>
		private MyToolStripMenuItem createExitItem ()
		{
			MyToolStripMenuItem exitItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.EXIT_MENU,
				ExitCommand.Instance());
			
			return exitItem;
		}
		
		/// <summary>
		/// This is the creator method for the FormFillingMode menu item.
		/// </summary>
		/// <returns>The FormFillingMode menu</returns>
		private MyToolStripMenuItem createFormFillingModeItem()
		{
			// Added to the View menu only for editions other than the two filler editions; see
			// createViewItem.
			MyToolStripMenuItem fillingmodeItem = createMyToolStripMenuItem(
                PDFDocumentComponents.Properties.Resource.FORMFILLINGMODE,
				ChangeFillerModeCommand.Instance());
			return fillingmodeItem;
		}

		/// <summary>
		/// This is the creator method for the "Send" Sub Menu Items.
		/// </summary>
		/// <returns>The "Send" sub menu.</returns>
		private MyToolStripMenuItem createSendItem ()
		{
			MyToolStripMenuItem sendItem = new MyToolStripMenuItem ();
			sendItem.DropDownItems.AddRange(
				new ToolStripItem []
				{
					createSendByMailItem (),
					createSendByFaxItem()
				});

			sendItem.Text = PDFDocumentComponents.Properties.Resource.SEND_MENU;
			return sendItem;
		}

		/// <summary>
		/// This is the creator method for the "SendByMail" Sub Menu Item.
		/// </summary>
		/// <returns>The "SendByMail" sub menu.</returns>
		private MyToolStripMenuItem createSendByMailItem ()
		{
			MyToolStripMenuItem sendByMailItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.SENDBYMAIL,
				SendMailCommand.Instance());

			return sendByMailItem;
		}

		/// <summary>
		/// This is the creator method for the "SendByFax" Sub Menu Item.
		/// </summary>
		/// <returns>The "SendByFax" sub menu.</returns>
		private MyToolStripMenuItem createSendByFaxItem ()
		{
			MyToolStripMenuItem sendByFaxItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.SENDBYFAX, 
				SendFaxCommand.Instance());

			return sendByFaxItem;
		}

		#endregion

		#region "View" menu items builder methods
		
		/// <summary>
		/// This is the creator method for the "View" Main Menu Item.
		/// This aggregates the menu's child items.
		/// </summary>
		/// <returns>The View Main Menu Item.</returns>
		private MyToolStripMenuItem createViewItem ()
		{
			// Order here is the visible View menu order. The two separators are added
			// unconditionally, so in the filler editions, which omit the grid items, they appear
			// back to back.
			MyToolStripMenuItem viewItem = new MyToolStripMenuItem ();
			
			//'Toolbar' menu
			viewItem.DropDownItems.Add(createToolbarItem());
			
			viewItem.DropDownItems.Add(createDocumentLayoutItem());
			
			if (m_appPresenter.DatabaseIncluded)
				viewItem.DropDownItems.Add(createFillingFromDatabasePanelItem());
			viewItem.DropDownItems.Add(createHighlightFieldsItem());
			if (m_appPresenter.Project != ProjectType.FillerPilot && m_appPresenter.Project != ProjectType.PDFFiller)
				viewItem.DropDownItems.Add(createFormFillingModeItem());
			
			viewItem.DropDownItems.Add(createToolStripSeparator());
			
			if (m_appPresenter.Project != ProjectType.FillerPilot && m_appPresenter.Project != ProjectType.PDFFiller)
			{
				viewItem.DropDownItems.Add (createDrawGridItem());
				viewItem.DropDownItems.Add (createGridStepItem());
				viewItem.DropDownItems.Add (createSnapGridItem());
			}
			
			viewItem.DropDownItems.Add(createToolStripSeparator());
			
			if (m_appPresenter.FormsIncluded)
				viewItem.DropDownItems.Add (createFormsItems ());
            // Pages is always present, unlike the feature-gated panels around it.
            viewItem.DropDownItems.Add(createPagesItems());
			if (m_appPresenter.ShelfIncluded)
				viewItem.DropDownItems.Add (createShelfItem ());
			if (m_appPresenter.TextPropertiesIncluded)
				viewItem.DropDownItems.Add (createPropertiesItem ());
			// Requires both the dockable interface and the database feature, the same condition
			// used when binding its command.
			if (m_appPresenter.UserInterface == UserInterface.Dockable &&
				m_appPresenter.DatabaseIncluded )
				viewItem.DropDownItems.Add (createFillingFromDatabaseFormItem ());
			viewItem.Text = PDFDocumentComponents.Properties.Resource.VIEW;

			return viewItem;
		}
		
		/// <summary>
		/// This is the creator method for the DocumentLayout Sub Menu Item.
		/// </summary>
		/// <returns>The DocumentLayout sub menu.</returns>
		private MyToolStripMenuItem createDocumentLayoutItem()
		{
			MyToolStripMenuItem docLayoutItem = new MyToolStripMenuItem();
			docLayoutItem.DropDownItems.Add(createFlowLayoutItem());
			docLayoutItem.DropDownItems.Add(createTabItem());
			docLayoutItem.Text = PDFDocumentComponents.Properties.Resource.DOCUMENTLAYOUT;
			return docLayoutItem;
		}

		/// <summary>
		/// This is the creator method for the FlowLayout menu item.
		/// </summary>
		/// <returns>The FlowLayout menu</returns>
		private MyToolStripMenuItem createFlowLayoutItem ()
		{
			MyToolStripMenuItem flowLayoutItem = 
				createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.FLOWLA_MENU,
				FlowLayoutCommand.Instance());
			addShortcutKeyData (flowLayoutItem,
				"Ctrl+F", Keys.F | Keys.Control);

			return flowLayoutItem;
		}

		/// <summary>
		/// This is the creator method for the Tab menu item.
		/// </summary>
		/// <returns>The Tab menu</returns>
		private MyToolStripMenuItem createTabItem ()
		{
			MyToolStripMenuItem tabItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.TAB_MENU,
				TabCommand.Instance());
			addShortcutKeyData(tabItem,
				"Ctrl+T", Keys.T | Keys.Control);

			return tabItem;
		}

		/// <summary>
		/// This is the creator method for the Filling from Database Panel menu item.
		/// </summary>
		/// <returns>The Filling from Database Panel menu</returns>
		private MyToolStripMenuItem createFillingFromDatabasePanelItem ()
		{
			MyToolStripMenuItem fillingFromDatabasePanelItem = 
				createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.FILLINGFROMDATABASEPANEL_MENU,
				ShowFillingFromDatabasePanelCommand.Instance());

			return fillingFromDatabasePanelItem;
		}

		/// <summary>
		/// This is the creator method for the "Toolbar" Sub Menu Item.
		/// </summary>
		/// <returns>The Toolbar sub menu.</returns>
		private MyToolStripMenuItem createToolbarItem ()
		{
			MyToolStripMenuItem toolbarItem = new MyToolStripMenuItem ();
			// The separator splits the mutually exclusive display styles from the independent
			// small-icons toggle.
			toolbarItem.DropDownItems.AddRange(
				new ToolStripItem []
				{
					createOnlyImageItem (),
					createOnlyTextItem(),
					createImageAndTextItem(),
					createToolStripSeparator(),
					createSmallIconsItem()
				});
			toolbarItem.Text = PDFDocumentComponents.Properties.Resource.TOOLBAR_MENU;
			
			return toolbarItem;
		}

		/// <summary>
		/// This is the creator method for the "ShowOnlyImage" Sub Menu Item.
		/// </summary>
		/// <returns>The "ShowOnlyImage" sub menu.</returns>
		private MyToolStripMenuItem createOnlyImageItem ()
		{
			MyToolStripMenuItem onlyImageItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.ONLYIMAGE,
				ChangeDisplayStyleImageCommand.Instance());

			return onlyImageItem;
		}

		/// <summary>
		/// This is the creator method for the "ShowOnlyText" Sub Menu Item.
		/// </summary>
		/// <returns>The "ShowOnlyText" sub menu.</returns>
		private MyToolStripMenuItem createOnlyTextItem ()
		{
			MyToolStripMenuItem onlyTextItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.ONLYTEXT,
				ChangeDisplayStyleTextCommand.Instance());

			return onlyTextItem;
		}

		/// <summary>
		/// This is the creator method for the "ShowImageAndText" Sub Menu Item.
		/// </summary>
		/// <returns>The "ShowImageAndText" sub menu.</returns>
		private MyToolStripMenuItem createImageAndTextItem ()
		{
			MyToolStripMenuItem onlyImageItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.IMAGEANDTEXT,
				ChangeDisplayStyleImageAndTextCommand.Instance());

			return onlyImageItem;
		}

		/// <summary>
		/// This is the creator method for the "ShowSmallImages" Sub Menu Item.
		/// </summary>
		/// <returns>The "ShowSmallImages" sub menu.</returns>
		private MyToolStripMenuItem createSmallIconsItem ()
		{
			MyToolStripMenuItem smallImageItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.SMALLICONS,
				ChangeSmallIconsCommand.Instance());
	
			return smallImageItem;
		}

		/// <summary>
		/// This is the creator method for the DrawGrid menu item.
		/// </summary>
		/// <returns>The DrawGrid menu</returns>
		private MyToolStripMenuItem createDrawGridItem()
		{
			MyToolStripMenuItem gridItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.DRAWGRID_MENU,
				"grid.png",
				ChangeDrawGridCommand.Instance());
			// Grid commands are added only for editions other than the two filler editions, and
			// only the shortcut text is supplied.
			addShortcutKeyData(gridItem,
				"Ctrl+G");
			
			return gridItem;
		}

		/// <summary>
		/// This is the creator method for the GridStep menu item.
		/// </summary>
		/// <returns>The GridStep menu</returns>
		private MyToolStripMenuItem createGridStepItem()
		{
			MyToolStripMenuItem gridItem = createMyToolStripMenuItem(
                PDFDocumentComponents.Properties.Resource.GRIDSTEP_MENU,
				ChangeGridStepCommand.Instance());
			addShortcutKeyData (gridItem,
				"Ctrl+Q");
			
			return gridItem;
		}

		/// <summary>
		/// This is the creator method for the SnapGrid menu item.
		/// </summary>
		/// <returns>The SnapGrid menu</returns>
		private MyToolStripMenuItem createSnapGridItem()
		{
			MyToolStripMenuItem gridItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.SNAPGRID_MENU,
				"snap.png",
				ChangeSnapGridCommand.Instance());
			addShortcutKeyData (gridItem,
				"Ctrl+R");
			
			return gridItem;
		}

		/// <summary>
		/// This is the creator method for the highlight fields menu item (On/Off).
		/// </summary>
		/// <returns>The highlight fields menu</returns>
		private MyToolStripMenuItem createHighlightFieldsItem()
		{
			MyToolStripMenuItem highlightItem = createMyToolStripMenuItem(
                PDFDocumentComponents.Properties.Resource.HIGHLIGHTFIELDS_MENU,
				ChangeHighlightFieldsCommand.Instance());
			return highlightItem;
		}
		#endregion

		#region "Options" menu items builder methods
		
		/// <summary>
		/// This is the creator method for the "Options" Main Menu Item.
		/// This aggregates the menu's child items.
		/// </summary>
		/// <returns>The Options Main Menu Item.</returns>
		private MyToolStripMenuItem createOptionsItem ()
		{
			// Options is a top-level item bound directly to a command, with no drop-down, unlike
			// the other three menus.
			MyToolStripMenuItem optionsItem = createMyToolStripMenuItem(
                PDFDocumentComponents.Properties.Resource.OPTIONS,
				ShowOptionsCommand.Instance());
			return optionsItem;
		}
		#endregion
		
		#region "Help" menu items builder methods

		/// <summary>
		/// This is the creator method for the "Help" Main Menu Item.
		/// This aggregates the menu's child items.
		/// </summary>
		/// <returns>The Help Main Menu Item.</returns>
		private MyToolStripMenuItem createHelpItem ()
		{
			MyToolStripMenuItem helpItem = new MyToolStripMenuItem ();
			helpItem.DropDownItems.Add (createHelpContentsItem());
			helpItem.DropDownItems.Add (createToolStripSeparator());
		
			// The two filler editions omit Getting Started, Ordering and Register; Contents, Tech
			// Support and About appear in every edition.
			if (m_appPresenter.Project != ProjectType.FillerPilot && m_appPresenter.Project != ProjectType.PDFFiller)
				helpItem.DropDownItems.Add (createHelpGettingStartedItem ());
			helpItem.DropDownItems.Add (createHelpTechSupportItem ());
			// With Ordering omitted in the filler editions, this separator alone divides support
			// from About.
			helpItem.DropDownItems.Add (createToolStripSeparator ());
			if (m_appPresenter.Project != ProjectType.FillerPilot && m_appPresenter.Project != ProjectType.PDFFiller)
			{
				helpItem.DropDownItems.Add (createHelpOrderingItem ());
				helpItem.DropDownItems.Add (createToolStripSeparator());
			}
			if( m_appPresenter.Project != ProjectType.FillerPilot && m_appPresenter.Project != ProjectType.PDFFiller )
				helpItem.DropDownItems.Add (createRegisterItem ());
			helpItem.DropDownItems.Add (createHelpAboutItem ());
			helpItem.Text = PDFDocumentComponents.Properties.Resource.HELP;

			return helpItem;
		}

		/// <summary>
		/// This is the creator method for the helpContents menuItem.
		/// </summary>
		/// <returns>The helpContents menu</returns>
		private MyToolStripMenuItem createHelpContentsItem ()
		{
			// The file name is relative, so the help file is looked up relative to the process's
			// working directory or the help system's own search, not this assembly.
			helpCommand1.URL = "help.chm";
			helpCommand1.Navigator = HelpNavigator.TableOfContents;
			MyToolStripMenuItem helpContentsItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.CONTENTS,
				helpCommand1);
			// F1 opens the table of contents from anywhere in the form while the menu is attached.
			addShortcutKeyData (helpContentsItem,
				"F1", Keys.F1);

			return helpContentsItem;
		}

		/// <summary>
		/// This is the creator method for the helpGettingStarted menuItem.
		/// </summary>
		/// <returns>The helpGettingStarted menu</returns>
		private MyToolStripMenuItem createHelpGettingStartedItem ()
		{
			helpCommand2.URL = "help.chm";
			helpCommand2.Navigator = HelpNavigator.Topic;
			// With the Topic navigator, Parameters names the page inside the compiled help file to
			// open.
			helpCommand2.Parameters = "getting_started.html";
			MyToolStripMenuItem helpGettingStartedItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.GETTINGSTARTED,
				helpCommand2);

			return helpGettingStartedItem;
		}

		/// <summary>
		/// This is the creator method for the helpTechSupport menuItem.
		/// </summary>
		/// <returns>The helpTechSupport menu</returns>
		private MyToolStripMenuItem createHelpTechSupportItem ()
		{
			helpCommand3.URL = "help.chm";
			helpCommand3.Navigator = HelpNavigator.Topic;
			helpCommand3.Parameters = "support.html";
			MyToolStripMenuItem helpTechSupportItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.TECHSUPPORT,
				helpCommand3);

			return helpTechSupportItem;
		}
		/// <summary>
		/// This is the creator method for the helpOrdering menuItem.
		/// </summary>
		/// <returns>The helpOrdering menu</returns>
		private MyToolStripMenuItem createHelpOrderingItem ()
		{
			helpCommand4.URL = "help.chm";
			helpCommand4.Navigator = HelpNavigator.Topic;
			helpCommand4.Parameters = "Ordering_Information.html";
			MyToolStripMenuItem helpOrderingItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.ORDERINGINFORMATION,
				helpCommand4);

			return helpOrderingItem;
		}
		/// <summary>
		/// This is the creator method for the helpAbout menu.
		/// </summary>
		/// <returns>The helpAbout menu.</returns>
		private MyToolStripMenuItem createHelpAboutItem ()
		{
			MyToolStripMenuItem helpAbout = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.ABOUT_MENU,
				ShowAboutDialogCommand.Instance());

			return helpAbout;
		}

		/// <summary>
		/// This is the creator method for the Register menu item.
		/// </summary>
		/// <returns>The Register menu.</returns>
		private MyToolStripMenuItem createRegisterItem ()
		{
			MyToolStripMenuItem registerItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.REGISTER,
				RegisterCommand.Instance());
			return registerItem;
		}
		/// <summary>
		/// This is the creator method for the Forms menu item.
		/// </summary>
		/// <returns>The Forms menu.</returns>
		private MyToolStripMenuItem createFormsItems ()
		{
			MyToolStripMenuItem formsItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.FORMS_MENU,
				ShowFormsFormCommand.Instance());
			return formsItem;
		}
		/// <summary>
		/// This is the creator method for the Shelf menu item.
		/// </summary>
		/// <returns>The Shelf menu.</returns>
		private MyToolStripMenuItem createShelfItem ()
		{
			MyToolStripMenuItem shelfItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.SHELF_MENU,
				ShowShelfFormCommand.Instance());
			return shelfItem;
		}

        /// <summary>
        /// This is the creator method for the Pages menu item.
        /// </summary>
        /// <returns>The Pages menu.</returns>
        private MyToolStripMenuItem createPagesItems()
        {
            MyToolStripMenuItem pagesItem = createMyToolStripMenuItem(
                PDFDocumentComponents.Properties.Resource.PAGES_MENU,
                ShowPagesFormCommand.Instance());
            return pagesItem;
        }

		/// <summary>
		/// This is the creator method for the Properties menu item.
		/// </summary>
		/// <returns>The Properties menu.</returns>
		private MyToolStripMenuItem createPropertiesItem ()
		{
			MyToolStripMenuItem propertiesItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.PROPERTIES_MENU,
				ShowPropertiesFormCommand.Instance());
			return propertiesItem;
		}

		/// <summary>
		/// This is the creator method for the Filling from Database menu item.
		/// </summary>
		/// <returns>The Filling from Database menu.</returns>
		private MyToolStripMenuItem createFillingFromDatabaseFormItem ()
		{
			MyToolStripMenuItem fillingFromDatabaseFormItem = createMyToolStripMenuItem (
                PDFDocumentComponents.Properties.Resource.FILLINGFROMDATABASE_MENU,
				ShowFillingFromDatabaseFormCommand.Instance());
			return fillingFromDatabaseFormItem;
		}

		#endregion

		#endregion
	
	}
}
