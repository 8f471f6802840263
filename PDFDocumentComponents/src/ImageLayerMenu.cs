/*
 * Builds the File, View and Help drop-down menus for an image-layer view and keeps the command
 * objects behind their items pointed at the current application and document presenters. create()
 * builds the three top-level items, wiring each entry to a command object: either one of the seven
 * this menu makes in createCommand() or one obtained through a command type's Instance(). Update()
 * runs only after create() has set m_created, then pushes m_appPresenter and m_docPresenter into
 * the commands, rebuilds the Recent Files submenu and passes on the toolbar customization.
 * Update() re-runs when the document changes or when editing is turned off, so the commands always
 * see the latest presenters.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace PDFDocumentComponents
{
    public class ImageLayerMenu : UIMenu
    {
		/// <summary>
		/// Holds the one menu handed out by Instance(); it stays null until the first call.
		/// </summary>
		private static ImageLayerMenu instance = null;

		/// <summary>
		/// The three top-level menus are null until create() runs and are exposed through the
		/// read-only properties below.
		/// </summary>
		private MyToolStripMenuItem fileItem;	//File
		private MyToolStripMenuItem viewItem;	//View		
		private MyToolStripMenuItem helpItem;	//Help	

		/// <summary>
		/// These help commands belong to this menu; their help file, navigator and topic are set
		/// only when their items are built in create().
		/// </summary>
		private HelpCommand contentsHelpCommand;
		private HelpCommand gettingStartedHelpCommand;
		private HelpCommand techSupportHelpCommand;
		private HelpCommand orderingInfoHelpCommand;

		/// <summary>
		/// Kept so that updateRecentFiles() can clear and refill this submenu in place after it has
		/// been added to the File menu.
		/// </summary>
		private MyToolStripMenuItem recentFilesItem;    //Recent Files
		/// <summary>
		/// Save and Save As are two separate objects of the same command type, told apart only by
		/// the SaveCommandType passed to each.
		/// </summary>
		private SaveImageCommand saveCommand;
		private SaveImageCommand saveAsCommand;
		private CloseCommand closeCommand;
		/// <summary>
		/// Starts true and is only ever written, through the setter below.
		/// </summary>
		private bool allowEditDocument = true;

        public ImageLayerMenu(MainAppPresenter appPresenter) : base(appPresenter)
        {
		}

		/// <summary>
		/// Lazily creates the menu on the first call. Later calls return that same object and
		/// ignore their appPresenter argument, so the presenter given first is the one the menu
		/// keeps.
		/// </summary>
		public static ImageLayerMenu Instance(MainAppPresenter appPresenter)
        {
			if (instance == null)
            {
				instance = new ImageLayerMenu(appPresenter);
			}
			return instance;
		}

		public MyToolStripMenuItem FileItem
        {
			get
            {
				return fileItem;
			}
		}

		public MyToolStripMenuItem ViewItem
		{
			get
			{
				return viewItem;
			}
		}

		public MyToolStripMenuItem HelpItem
        {
			get
            {
				return helpItem;
			}
		}

		/// <summary>
		/// Write-only. Setting false clears m_docPresenter and runs Update(), so every command
		/// wired in updateDocumentPresenter() is given a null document presenter. Setting true only
		/// stores the flag and does not restore a presenter.
		/// </summary>
		public bool AllowEditDocument
		{
			set
            {
				allowEditDocument = value;
				if (!allowEditDocument)
				{
					m_docPresenter = null;
					Update();
				}
			}
		}

		/// <summary>
		/// Does nothing until create() has set m_created. The guard matters because
		/// updateRecentFiles() dereferences recentFilesItem, which exists only once the File menu
		/// has been built.
		/// </summary>
		public override void Update()
        {
			if (!m_created)
            {
				return;
			}
			updateAppPresenter();
			updateDocumentPresenter();
			updateRecentFiles();
			updateToolbarCustomization();
		}

		/// <summary>
		/// Runs checkItemState on each top-level menu in turn: File, View, Help.
		/// </summary>
		public override void CheckItemsStates()
        {
			checkItemState(fileItem);
			checkItemState(viewItem);
			checkItemState(helpItem);
		}

		/// <summary>
		/// Makes the command objects this menu owns, as opposed to those fetched through
		/// Instance(). create() passes these fields to menu items and the update methods write into
		/// them, so they must exist before either runs.
		/// </summary>
		protected override void createCommand()
        {
			saveCommand = new SaveImageCommand(SaveCommandType.Save);
			saveAsCommand = new SaveImageCommand(SaveCommandType.SaveAs);
			closeCommand = new CloseCommand();
			contentsHelpCommand = new HelpCommand();
			gettingStartedHelpCommand = new HelpCommand();
			techSupportHelpCommand = new HelpCommand();
			orderingInfoHelpCommand = new HelpCommand();
			return;
		}

		/// <summary>
		/// Builds the three menus in File, View, Help order and only then marks the menu as
		/// created, which is what unlocks Update().
		/// </summary>
		protected override void create()
		{
			fileItem = createFileMenu();
			viewItem = createViewMenu();
			helpItem = createHelpMenu();
			m_created = true;
		}

		/// <summary>
		/// Re-runs the full Update() on each document change, so every command is handed whatever
		/// m_docPresenter holds at that moment.
		/// </summary>
		protected override void m_form_OnDocumentChanged(object sender, System.EventArgs e)
        {
			Update();
		}

		/// <summary>
		/// Copies m_appPresenter into the commands that take an application presenter. The project
		/// commands are wired only in the dockable interface, the same condition createFileMenu()
		/// uses to add their items.
		/// </summary>
		private void updateAppPresenter()
        {
			NewEmptyCommand.Instance().AppPresenter = m_appPresenter;
			OpenCommand.Instance().AppPresenter = m_appPresenter;
			if (m_appPresenter.UserInterface == UserInterface.Dockable)
			{
				OpenUserProjectCommand.Instance().AppPresenter = m_appPresenter;
				SaveUserProjectCommand.Instance().AppPresenter = m_appPresenter;
			}
			saveCommand.AppPresenter = m_appPresenter;
			saveAsCommand.AppPresenter = m_appPresenter;
			// Print preview gets only the presenter's Icon, not the presenter itself, and only
			// when a presenter exists.
			if (m_appPresenter != null)
			{
				PrintPreviewCommand.Instance().Icon = m_appPresenter.Icon;
			}
			closeCommand.AppPresenter = m_appPresenter;
			SendMailCommand.Instance().AppPresenter = m_appPresenter;
			ExitCommand.Instance().AppPresenter = m_appPresenter;
			ChangeDisplayStyleImageCommand.Instance().AppPresenter = m_appPresenter;
			ChangeDisplayStyleTextCommand.Instance().AppPresenter = m_appPresenter;
			ChangeDisplayStyleImageAndTextCommand.Instance().AppPresenter = m_appPresenter;
			ChangeSmallIconsCommand.Instance().AppPresenter = m_appPresenter;
			RegisterCommand.Instance().AppPresenter = m_appPresenter;
			ChangeFillerModeCommand.Instance().AppPresenter = m_appPresenter;
			return;
		}

		/// <summary>
		/// Copies m_docPresenter, which may be null after AllowEditDocument is set to false, into
		/// every document-aware command, including the four help commands.
		/// </summary>
		private void updateDocumentPresenter()
        {
			NewEmptyCommand.Instance().DocumentPresenter = m_docPresenter;
			OpenCommand.Instance().DocumentPresenter = m_docPresenter;

			saveCommand.DocumentPresenter = m_docPresenter;
			saveAsCommand.DocumentPresenter = m_docPresenter;

			SendMailCommand.Instance().DocumentPresenter = m_docPresenter;
			SendFaxCommand.Instance().DocumentPresenter = m_docPresenter;
			PrintCommand.Instance().DocumentPresenter = m_docPresenter;
			PrintPreviewCommand.Instance().DocumentPresenter = m_docPresenter;
			closeCommand.DocumentPresenter = m_docPresenter;

			ExitCommand.Instance().DocumentPresenter = m_docPresenter;
			ChangeDisplayStyleImageCommand.Instance().DocumentPresenter = m_docPresenter;
			ChangeDisplayStyleTextCommand.Instance().DocumentPresenter = m_docPresenter;
			ChangeDisplayStyleImageAndTextCommand.Instance().DocumentPresenter = m_docPresenter;
			ChangeSmallIconsCommand.Instance().DocumentPresenter = m_docPresenter;

			ChangeDrawGridCommand.Instance().DocumentPresenter = m_docPresenter;
			ChangeGridStepCommand.Instance().DocumentPresenter = m_docPresenter;
			ChangeSnapGridCommand.Instance().DocumentPresenter = m_docPresenter;
			ChangeHighlightFieldsCommand.Instance().DocumentPresenter = m_docPresenter;

			// These flags are the same ones createViewMenu() checks, so the show-form commands get
			// the application presenter under the same conditions that add their items. The pages
			// command is set unconditionally, matching its always-present item.
			if (m_appPresenter.FormsIncluded)
			{
				ShowFormsFormCommand.Instance().AppPresenter = m_appPresenter;
			}
			ShowPagesFormCommand.Instance().AppPresenter = m_appPresenter;
			if (m_appPresenter.ShelfIncluded)
			{
				ShowShelfFormCommand.Instance().AppPresenter = m_appPresenter;
			}
			if (m_appPresenter.TextPropertiesIncluded)
			{
				ShowPropertiesFormCommand.Instance().AppPresenter = m_appPresenter;
			}
			// The select-image command has no item in these menus; it receives the presenter only
			// for this one project type.
			if (m_appPresenter.Project == ProjectType.PhotoPilot)
			{
				SelectImageCommand.Instance().AppPresenter = m_appPresenter;
			}
			contentsHelpCommand.DocumentPresenter = m_docPresenter;
			gettingStartedHelpCommand.DocumentPresenter = m_docPresenter;
			techSupportHelpCommand.DocumentPresenter = m_docPresenter;
			orderingInfoHelpCommand.DocumentPresenter = m_docPresenter;

			ShowAboutDialogCommand.Instance().DocumentPresenter = m_docPresenter;
			RegisterCommand.Instance().DocumentPresenter = m_docPresenter;

			return;
		}

		/// <summary>
		/// Takes the customization from the application presenter, or null when there is none, and
		/// hands it to the four toolbar display commands that the Toolbar submenu uses.
		/// </summary>
		private void updateToolbarCustomization()
        {
			ToolbarCustomization i = null;
			if (m_appPresenter != null)
			{
				i = m_appPresenter.ToolbarCustomization;
			}
			ChangeDisplayStyleImageCommand.Instance().ToolbarCustomization = i;
			ChangeDisplayStyleTextCommand.Instance().ToolbarCustomization = i;
			ChangeDisplayStyleImageAndTextCommand.Instance().ToolbarCustomization = i;
			ChangeSmallIconsCommand.Instance().ToolbarCustomization = i;
			return;
		}

		/// <summary>
		/// Lays out File as: New (skipped for the two project types tested below), Open, Open
		/// Project (dockable only), separator, Save, Save As, Save Project (dockable only),
		/// separator, Send, separator, Print, Print Preview, separator, Close, separator, Recent
		/// Files, separator, Exit.
		/// </summary>
		private MyToolStripMenuItem createFileMenu()
		{
			MyToolStripMenuItem toolStripMenuItem = new MyToolStripMenuItem();
			if (m_appPresenter.Project != ProjectType.FillerPilot && m_appPresenter.Project != ProjectType.PDFFiller)
			{
                ToolStripItem toolStripMenuItem2 = createNewMenu();
				toolStripMenuItem.DropDownItems.Add(toolStripMenuItem2);
			}
            ToolStripItem toolStripMenuItem3 = createOpenItem();
            toolStripMenuItem.DropDownItems.Add(toolStripMenuItem3);
			if (m_appPresenter.UserInterface == UserInterface.Dockable)
			{
                ToolStripItem toolStripMenuItem4 = createOpenProjectItem();
				toolStripMenuItem.DropDownItems.Add(toolStripMenuItem4);
			}
            ToolStripItem toolStripMenuItem5 = createToolStripSeparator();
            toolStripMenuItem.DropDownItems.Add(toolStripMenuItem5);
            ToolStripItem toolStripMenuItem6 = createSaveItem();
            toolStripMenuItem.DropDownItems.Add(toolStripMenuItem6);
            ToolStripItem toolStripMenuItem7 = createSaveAsItem();
			toolStripMenuItem.DropDownItems.Add(toolStripMenuItem7);
			if (m_appPresenter.UserInterface == UserInterface.Dockable)
			{
                ToolStripItem toolStripMenuItem8 = createSaveProjectItem();
				toolStripMenuItem.DropDownItems.Add(toolStripMenuItem8);
			}
            ToolStripItem toolStripMenuItem9 = createToolStripSeparator();
			toolStripMenuItem.DropDownItems.Add(toolStripMenuItem9);
            ToolStripItem toolStripMenuItem10 = createSendMenu();
			toolStripMenuItem.DropDownItems.Add(toolStripMenuItem10);
            ToolStripItem toolStripMenuItem11 = createToolStripSeparator();
			toolStripMenuItem.DropDownItems.Add(toolStripMenuItem11);
            ToolStripItem toolStripMenuItem12 = createPrintItem();
			toolStripMenuItem.DropDownItems.Add(toolStripMenuItem12);
            ToolStripItem toolStripMenuItem13 = createPrintPreviewItem();
			toolStripMenuItem.DropDownItems.Add(toolStripMenuItem13);
            ToolStripItem toolStripMenuItem14 = createToolStripSeparator();
			toolStripMenuItem.DropDownItems.Add(toolStripMenuItem14);
            ToolStripItem toolStripMenuItem15 = createCloseItem();
			toolStripMenuItem.DropDownItems.Add(toolStripMenuItem15);
            ToolStripItem toolStripMenuItem16 = createToolStripSeparator();
			toolStripMenuItem.DropDownItems.Add(toolStripMenuItem16);
            ToolStripItem toolStripMenuItem17 = createRecentFilesMenu();
			toolStripMenuItem.DropDownItems.Add(toolStripMenuItem17);
            ToolStripItem toolStripMenuItem18 = createToolStripSeparator();
			toolStripMenuItem.DropDownItems.Add(toolStripMenuItem18);
            ToolStripItem toolStripMenuItem19 = createExitItem();
			toolStripMenuItem.DropDownItems.Add(toolStripMenuItem19);
			// The text is set last, after every child has been added.
			toolStripMenuItem.Text = Properties.Resource.FILE_MENU;
			return toolStripMenuItem;
		}

		/// <summary>
		/// New is a submenu with a single child, the empty-document item.
		/// </summary>
		private MyToolStripMenuItem createNewMenu()
        {
			MyToolStripMenuItem toolStripMenuItem = new MyToolStripMenuItem();
            ToolStripItem toolStripMenuItem2 = createNewEmptyItem();
			toolStripMenuItem.DropDownItems.Add(toolStripMenuItem2);
			toolStripMenuItem.Text = Properties.Resource.NEW_MENU;
			return toolStripMenuItem;
		}

		private MyToolStripMenuItem createNewEmptyItem()
		{
			MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.EMPTY_MENU, "new_empty.png", NewEmptyCommand.Instance());
			// The shortcut is given both as display text and as a Keys value. The grid items in
			// the View menu pass only the text.
			addShortcutKeyData(toolStripMenuItem, "Ctrl+N", Keys.Control | Keys.N);
			return toolStripMenuItem;
		}

		private MyToolStripMenuItem createOpenProjectItem()
		{
			MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.OPEN_PROJECT_MENU, "open_project.png", OpenUserProjectCommand.Instance());
			return toolStripMenuItem;
		}

		private MyToolStripMenuItem createSaveProjectItem()
		{
			MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.SAVE_PROJECT_MENU, SaveUserProjectCommand.Instance());
			return toolStripMenuItem;
		}

		private MyToolStripMenuItem createOpenItem()
		{
			MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.OPEN_MENU, "open.png", OpenCommand.Instance());
			addShortcutKeyData(toolStripMenuItem, "Ctrl+O", Keys.Control | Keys.O);
			return toolStripMenuItem;
		}

		private MyToolStripMenuItem createSaveItem()
		{
			MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.SAVE_MENU, "save.png", saveCommand);
			addShortcutKeyData(toolStripMenuItem, "Ctrl+S", Keys.Control | Keys.S);
			return toolStripMenuItem;
		}

		private MyToolStripMenuItem createSaveAsItem()
		{
			MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.SAVEAS_MENU, saveAsCommand);
			return toolStripMenuItem;
		}

		private MyToolStripMenuItem createPrintItem()
		{
			MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.PRINT_MENU, "print.png", PrintCommand.Instance());
			addShortcutKeyData(toolStripMenuItem, "Ctrl+P", Keys.Control | Keys.P);
			return toolStripMenuItem;
		}

		private MyToolStripMenuItem createPrintPreviewItem()
		{
			MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.PRINTPREVIEW_MENU, PrintPreviewCommand.Instance());
			return toolStripMenuItem;
		}

		private MyToolStripMenuItem createCloseItem()
		{
			MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.CLOSE_MENU, closeCommand);
			return toolStripMenuItem;
		}

		/// <summary>
		/// Sets up the field-held submenu and fills it straight away, so the first File menu
		/// already lists the recent files that exist at build time.
		/// </summary>
		private MyToolStripMenuItem createRecentFilesMenu()
		{
			recentFilesItem = new MyToolStripMenuItem();
			updateRecentFiles();
			recentFilesItem.Text = Properties.Resource.RECENTFILES_MENU;
			return recentFilesItem;
		}

		/// <summary>
		/// Clears and rebuilds the whole list on each call rather than diffing it. For example, if
		/// GetLastOpenedFiles() returns three paths, three items are added in that order, each with
		/// a fresh command. With no application presenter the submenu is left empty.
		/// </summary>
		private void updateRecentFiles()
		{
			recentFilesItem.DropDownItems.Clear();
			if (m_appPresenter != null)
			{
				List<string> lastOpenedFiles = m_appPresenter.GetLastOpenedFiles();
				for (int i = 0; i < lastOpenedFiles.Count; i++)
				{
					MyToolStripMenuItem toolStripMenuItem = createRecentFileItem(lastOpenedFiles[i]);
					recentFilesItem.DropDownItems.Add(toolStripMenuItem);
				}
			}
		}

		/// <summary>
		/// Each recent entry gets its own new command that carries the file name and the
		/// application presenter current at build time. The file name is also used as the item's
		/// visible text.
		/// </summary>
		private MyToolStripMenuItem createRecentFileItem(string fileName)
		{
			OpenRecentFileCommand openRecentFileCommand = new OpenRecentFileCommand();
			openRecentFileCommand.AppPresenter = m_appPresenter;
			openRecentFileCommand.FileName = fileName;
            
            MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(fileName, openRecentFileCommand);
			return toolStripMenuItem;
		}

		private MyToolStripMenuItem createExitItem()
		{
			MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.EXIT_MENU, ExitCommand.Instance());
			return toolStripMenuItem;
		}

		/// <summary>
		/// Send holds two entries added in one AddRange call: mail first, then fax.
		/// </summary>
		private MyToolStripMenuItem createSendMenu()
		{
			MyToolStripMenuItem toolStripMenuItem = new MyToolStripMenuItem();
            ToolStripItemCollection dropDownItems = toolStripMenuItem.DropDownItems;
			ToolStripItem[] array = new ToolStripItem[2];
			array[0] = createSendByMailItem();
			array[1] = createSendByFaxItem();
			dropDownItems.AddRange(array);
			toolStripMenuItem.Text = Properties.Resource.SEND_MENU;
			return toolStripMenuItem;
		}

		private MyToolStripMenuItem createSendByMailItem()
		{
			MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.SENDBYMAIL, SendMailCommand.Instance());
			return toolStripMenuItem;
		}

		private MyToolStripMenuItem createSendByFaxItem()
		{
			MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.SENDBYFAX, SendFaxCommand.Instance());
			return toolStripMenuItem;
		}

		/// <summary>
		/// Lays out View as: Toolbar submenu, separator, draw grid, grid step, snap grid,
		/// separator, then the optional Forms item, the always-present Pages item, and the optional
		/// Shelf and Properties items, each gated by its presenter flag.
		/// </summary>
		private MyToolStripMenuItem createViewMenu()
		{
			MyToolStripMenuItem toolStripMenuItem = new MyToolStripMenuItem();
			toolStripMenuItem.DropDownItems.Add(createToolbarMenu());
			toolStripMenuItem.DropDownItems.Add(createToolStripSeparator());
			toolStripMenuItem.DropDownItems.Add(createDrawGridItem());
			toolStripMenuItem.DropDownItems.Add(createGridStepItem());
			toolStripMenuItem.DropDownItems.Add(createSnapGridItem());
			toolStripMenuItem.DropDownItems.Add(createToolStripSeparator());
			if (m_appPresenter.FormsIncluded)
			{
				toolStripMenuItem.DropDownItems.Add(createFormsItem());
			}
			toolStripMenuItem.DropDownItems.Add(createPagesItem());
			if (m_appPresenter.ShelfIncluded)
			{
				toolStripMenuItem.DropDownItems.Add(createShelfItem());
			}
			if (m_appPresenter.TextPropertiesIncluded)
			{
				toolStripMenuItem.DropDownItems.Add(createPropertiesItem());
			}
			toolStripMenuItem.Text = Properties.Resource.VIEW;
			return toolStripMenuItem;
		}

		private MyToolStripMenuItem createFillingFromDatabasePanelItem()
		{
			MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.FILLINGFROMDATABASEPANEL_MENU, ShowFillingFromDatabasePanelCommand.Instance());
			return toolStripMenuItem;
		}

		/// <summary>
		/// The Toolbar submenu holds the three display-style choices (image only, text only, image
		/// and text), a separator, and the small-icons toggle, all added at once from a five-slot
		/// array.
		/// </summary>
		private MyToolStripMenuItem createToolbarMenu()
		{
			MyToolStripMenuItem toolStripMenuItem = new MyToolStripMenuItem();
			ToolStripItemCollection dropDownItems = toolStripMenuItem.DropDownItems;
			ToolStripItem[] array = new ToolStripItem[5];
			array[0] = createOnlyImageItem();
			array[1] = createOnlyTextItem();
			array[2] = createImageAndTextItem();
			array[3] = createToolStripSeparator();
			array[4] = createSmallIconsItem();
			dropDownItems.AddRange(array);
			toolStripMenuItem.Text = Properties.Resource.TOOLBAR_MENU;
			return toolStripMenuItem;
		}

		private MyToolStripMenuItem createOnlyImageItem()
		{
			MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.ONLYIMAGE, ChangeDisplayStyleImageCommand.Instance());
			return toolStripMenuItem;
		}

		private MyToolStripMenuItem createOnlyTextItem()
		{
			MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.ONLYTEXT, ChangeDisplayStyleTextCommand.Instance());
			return toolStripMenuItem;
		}

		private MyToolStripMenuItem createImageAndTextItem()
		{
			MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.IMAGEANDTEXT, ChangeDisplayStyleImageAndTextCommand.Instance());
			return toolStripMenuItem;
		}

		private MyToolStripMenuItem createSmallIconsItem()
		{
			MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.SMALLICONS, ChangeSmallIconsCommand.Instance());
			return toolStripMenuItem;
		}

		private MyToolStripMenuItem createDrawGridItem()
		{
			MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.DRAWGRID_MENU, "grid.png", ChangeDrawGridCommand.Instance());
			// Only the shortcut text is passed here, with no Keys value, unlike the File and Help
			// items.
			addShortcutKeyData(toolStripMenuItem, "Ctrl+G");
			return toolStripMenuItem;
		}

		private MyToolStripMenuItem createGridStepItem()
		{
			MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.GRIDSTEP_MENU, ChangeGridStepCommand.Instance());
			addShortcutKeyData(toolStripMenuItem, "Ctrl+Q");
			return toolStripMenuItem;
		}

		private MyToolStripMenuItem createSnapGridItem()
		{
			MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.SNAPGRID_MENU, "snap.png", ChangeSnapGridCommand.Instance());
			addShortcutKeyData(toolStripMenuItem, "Ctrl+R");
			return toolStripMenuItem;
		}

		private MyToolStripMenuItem createOptionsItem()
		{
			MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.OPTIONS, ShowOptionsCommand.Instance());
			return toolStripMenuItem;
		}

		/// <summary>
		/// For the two project types tested below, Help reads Contents, separator, Tech Support,
		/// separator, About. For every other type it reads Contents, separator, Getting Started,
		/// Tech Support, separator, Ordering Information, separator, Register, About. The same
		/// condition appears three times so the separator after Ordering Information comes and goes
		/// with that item.
		/// </summary>
		private MyToolStripMenuItem createHelpMenu()
		{
			MyToolStripMenuItem toolStripMenuItem = new MyToolStripMenuItem();
			toolStripMenuItem.DropDownItems.Add(createContentsItem());
			toolStripMenuItem.DropDownItems.Add(createToolStripSeparator());
			if (m_appPresenter.Project != ProjectType.FillerPilot && m_appPresenter.Project != ProjectType.PDFFiller)
			{
				toolStripMenuItem.DropDownItems.Add(createGettingStartedItem());
			}
			toolStripMenuItem.DropDownItems.Add(createTechSupportItem());
			toolStripMenuItem.DropDownItems.Add(createToolStripSeparator());
			if (m_appPresenter.Project != ProjectType.FillerPilot && m_appPresenter.Project != ProjectType.PDFFiller)
			{
				toolStripMenuItem.DropDownItems.Add(createOrderingInfoItem());
				toolStripMenuItem.DropDownItems.Add(createToolStripSeparator());
			}
			if (m_appPresenter.Project != ProjectType.FillerPilot && m_appPresenter.Project != ProjectType.PDFFiller)
			{
				toolStripMenuItem.DropDownItems.Add(createRegisterItem());
			}
			toolStripMenuItem.DropDownItems.Add(createAboutItem());
			toolStripMenuItem.Text = Properties.Resource.HELP;
			return toolStripMenuItem;
		}

		/// <summary>
		/// Configures the help command it wraps, opening the topic page named in Parameters inside
		/// help.chm. When this item is skipped for a project type, the command keeps its unset help
		/// file and topic.
		/// </summary>
		private MyToolStripMenuItem createGettingStartedItem()
		{
			gettingStartedHelpCommand.URL = "help.chm";
			gettingStartedHelpCommand.Navigator = System.Windows.Forms.HelpNavigator.Topic;
			gettingStartedHelpCommand.Parameters = "getting_started.html";
			MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.GETTINGSTARTED, gettingStartedHelpCommand);
			return toolStripMenuItem;
		}

		/// <summary>
		/// Opens help.chm at its table of contents, so no topic is given. It is also the only Help
		/// entry with a shortcut, F1.
		/// </summary>
		private MyToolStripMenuItem createContentsItem()
		{
			contentsHelpCommand.URL = "help.chm";
			contentsHelpCommand.Navigator = HelpNavigator.TableOfContents;
			MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.CONTENTS, contentsHelpCommand);
			addShortcutKeyData(toolStripMenuItem, "F1", Keys.F1);
			return toolStripMenuItem;
		}

		/// <summary>
		/// Built for every project type; opens the support topic page inside help.chm.
		/// </summary>
		private MyToolStripMenuItem createTechSupportItem()
		{
			techSupportHelpCommand.URL = "help.chm";
			techSupportHelpCommand.Navigator = System.Windows.Forms.HelpNavigator.Topic;
			techSupportHelpCommand.Parameters = "support.html";
			MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.TECHSUPPORT, techSupportHelpCommand);
			return toolStripMenuItem;
		}

		/// <summary>
		/// Like Getting Started, this is configured only when the project type lets the item be
		/// built.
		/// </summary>
		private MyToolStripMenuItem createOrderingInfoItem()
		{
			orderingInfoHelpCommand.URL = "help.chm";
			orderingInfoHelpCommand.Navigator = System.Windows.Forms.HelpNavigator.Topic;
			orderingInfoHelpCommand.Parameters = "Ordering_Information.html";
			MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.ORDERINGINFORMATION, orderingInfoHelpCommand);
			return toolStripMenuItem;
		}

		private MyToolStripMenuItem createAboutItem()
		{
			MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.ABOUT_MENU, ShowAboutDialogCommand.Instance());
			return toolStripMenuItem;
		}

		/// <summary>
		/// Built only for project types other than the two tested in createHelpMenu().
		/// RegisterCommand still receives both presenters from the update methods either way.
		/// </summary>
		private MyToolStripMenuItem createRegisterItem()
		{
			MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.REGISTER, RegisterCommand.Instance());
			return toolStripMenuItem;
		}

		/// <summary>
		/// Added only when FormsIncluded is true on the application presenter.
		/// </summary>
		private MyToolStripMenuItem createFormsItem()
		{
			MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.FORMS_MENU, ShowFormsFormCommand.Instance());
			return toolStripMenuItem;
		}

		/// <summary>
		/// Added only when ShelfIncluded is true.
		/// </summary>
		private MyToolStripMenuItem createShelfItem()
		{
			MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.SHELF_MENU, ShowShelfFormCommand.Instance());
			return toolStripMenuItem;
		}

		/// <summary>
		/// The only one of these panel items with no flag, so it is built in every configuration.
		/// </summary>
		private MyToolStripMenuItem createPagesItem()
		{
			MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.PAGES_MENU, ShowPagesFormCommand.Instance());
			return toolStripMenuItem;
		}

		/// <summary>
		/// Added only when TextPropertiesIncluded is true.
		/// </summary>
		private MyToolStripMenuItem createPropertiesItem()
		{
			MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.PROPERTIES_MENU, ShowPropertiesFormCommand.Instance());
			return toolStripMenuItem;
		}
	}

}
