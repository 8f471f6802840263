/*
 * Builds the Document, Image Base and Edit drop-down menus and keeps the shared command singletons
 * pointed at the current document presenter, page presenter and page. create builds the items once
 * and sets m_created; Update, run on every document change, then rewires all commands and does
 * nothing before creation. Which items appear depends on the project type at creation time.
 * AllowEditDocument toggles the edit commands, and when editing is turned off it drops the
 * document presenter, so commands are rewired to null and undo/redo fall back to the application
 * database.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
	public class DocLayerMenu : UIMenu
	{
		#region private fields
		private static DocLayerMenu m_docLayerMenu;
		private MyToolStripMenuItem m_datocMenu;
		private MyToolStripMenuItem m_imageBaseMenu;
		private MyToolStripMenuItem m_editMenu;
		private bool m_allowEditDocument = true;
		/// <summary>
		/// These are instances owned by this menu rather than shared singletons. The delete-page
		/// and signature commands are rewired in Update alongside the singletons.
		/// </summary>
		private AddDeletePageCommandBase m_addPageCommand;
		private AddDeletePageCommandBase m_deletePageCommand;
		private AddNewElementCommand m_addSignatureCommand;
		#endregion
		#region constructor
		public DocLayerMenu(MainAppPresenter appPresenter)
			: base(appPresenter)
		{
		}
		#endregion
		#region properties
		/// <summary>
		/// These three getters return null until create has run.
		/// </summary>
		public MyToolStripMenuItem DocItem
		{
			get { return m_datocMenu; }
		}
		public MyToolStripMenuItem ImageBaseItem
		{
			get { return m_imageBaseMenu; }
		}
		public MyToolStripMenuItem EditItem
		{
			get { return m_editMenu; }
		}
		#endregion
		#region public methods
		/// <summary>
		/// Undo and redo are re-enabled whatever the value. Paste gets the flag through its own
		/// property instead of through Enabled.
		/// </summary>
		public bool AllowEditDocument
		{
			set
			{
				m_allowEditDocument = value;
                UndoCommand.Instance().Enabled = true;
                RedoCommand.Instance().Enabled = true;	
				CutCommand.Instance().Enabled = m_allowEditDocument;
				CopyCommand.Instance().Enabled = m_allowEditDocument;
				PasteCommand.Instance().AllowEditDocument = m_allowEditDocument;
				DeleteCommand.Instance().Enabled = m_allowEditDocument;
				SelectAllCommand.Instance().Enabled = m_allowEditDocument;
                UnFreezeAllCommand.Instance().Enabled = m_allowEditDocument;
                SelectAllTextBlocksCommand.Instance().Enabled = m_allowEditDocument;
				SpellCheckerCommand.Instance().Enabled = m_allowEditDocument;
				// Clearing the document presenter before Update detaches every command from the
				// document and makes undo/redo use the application database. For example, turning
				// editing off while a document is open leaves cut, copy and paste with no
				// presenter.
				if (!m_allowEditDocument)
				{
					m_docPresenter = null;
					Update();
				}
			}
		}
		/// <summary>
		/// Lazily creates the single menu; the presenter argument matters only on the first call.
		/// </summary>
		public static DocLayerMenu Instance(MainAppPresenter appPresenter)
		{
			if (m_docLayerMenu == null)
				m_docLayerMenu = new DocLayerMenu(appPresenter);
			return m_docLayerMenu;
		}

		public override void Update()
		{
			// Document change events can call Update before create has run; this guard skips
			// wiring until the menu items exist.
			if (!m_created)
				return;
			initDocCommands();
			initEditCommands();
			initDocPageCommands();
			initDocPageIndependentCommands();
			// With no document presenter, undo and redo work on the application database. With
			// one, their database is set to null while initEditCommands has already given them the
			// presenter.
			if (m_docPresenter == null)
                initUndoAndRedoCommands(m_appPresenter.Database);
			else
                initUndoAndRedoCommands(null);
		}

		public override void CheckItemsStates()
		{
			checkItemState(m_datocMenu);
			checkItemState(m_imageBaseMenu);
			checkItemState(m_editMenu);
		}
		#endregion

		#region protected methods
		protected override void createCommand()
		{
			m_addPageCommand = new AddDeletePageCommandBase(AddDeletePageCommandType.AddPage);
			m_deletePageCommand = new AddDeletePageCommandBase(AddDeletePageCommandType.DeletePage);
			// The signature item runs an AddNewElementCommand for an "Image" element, and the same
			// object is rewired on each Update.
			m_addSignatureCommand = new AddNewElementCommand("Image");
		}

		protected override void create()
		{
			m_datocMenu = createDocMenu();
			m_imageBaseMenu = createImageBaseMenu();
			m_editMenu = createEditMenu();
			// Setting m_created last lets Update start wiring only once all three menus exist.
			m_created = true;
		}

		protected override void m_form_OnDocumentChanged(object sender, EventArgs e)
		{
			// Every document change rewires all commands through Update.
			Update();
		}
		#endregion

		#region private methods
		#region update methods
		/// <summary>
		/// Assigns the current presenter, possibly null, to each document command. Because the
		/// singletons are shared, this overwrites whatever presenter was set on them before.
		/// </summary>
		private void initDocCommands()
		{
			AddNewEmptyPageCommand.Instance().DocumentPresenter = m_docPresenter;
			AddPagesCommand.Instance().DocumentPresenter = m_docPresenter;
			AddNewPageFromImageCommand.Instance().DocumentPresenter = m_docPresenter;
			m_deletePageCommand.DocumentPresenter = m_docPresenter;
			ShowDocumentPropertiesCommand.Instance().DocumentPresenter = m_docPresenter;
            ShowHideImageBaseCommand.Instance().DocumentPresenter = m_docPresenter;
            MakeLeftStepForImageBaseCommand.Instance().DocumentPresenter = m_docPresenter;
            MakeRightStepForImageBaseCommand.Instance().DocumentPresenter = m_docPresenter;
            MakeTopStepForImageBaseCommand.Instance().DocumentPresenter = m_docPresenter;
            MakeBottomStepForImageBaseCommand.Instance().DocumentPresenter = m_docPresenter;
            m_addSignatureCommand.DocumentPresenter = m_docPresenter;
		}
		/// <summary>
		/// Undo and redo get the presenter here and their database separately in
		/// initUndoAndRedoCommands, which Update runs last.
		/// </summary>
		private void initEditCommands()
		{
            UndoCommand.Instance().DocumentPresenter = m_docPresenter;
            RedoCommand.Instance().DocumentPresenter = m_docPresenter;
			CutCommand.Instance().DocumentPresenter = m_docPresenter;
			CopyCommand.Instance().DocumentPresenter = m_docPresenter;
			PasteCommand.Instance().DocumentPresenter = m_docPresenter;
			DeleteCommand.Instance().DocumentPresenter = m_docPresenter;
			SelectAllCommand.Instance().DocumentPresenter = m_docPresenter;
            UnFreezeAllCommand.Instance().DocumentPresenter = m_docPresenter;
            SelectAllTextBlocksCommand.Instance().DocumentPresenter = m_docPresenter;
			SpellCheckerCommand.Instance().DocumentPresenter = m_docPresenter;
		}
		/// <summary>
		/// Cut, copy, paste and delete get the current page presenter, or null when no document is
		/// open. DeleteCommand, for example, uses it to decide whether it is enabled.
		/// </summary>
		private void initDocPageCommands()
		{
			PagePresenter pp = null;
			if (m_docPresenter != null)
				pp = m_docPresenter.GetCurrentPagePresenter();
			CutCommand.Instance().PagePresenter = pp;
			CopyCommand.Instance().PagePresenter = pp;
			PasteCommand.Instance().PagePresenter = pp;
			DeleteCommand.Instance().PagePresenter = pp;
		}
		/// <summary>
		/// The page is resolved in two steps, so a missing document or a missing page presenter
		/// both yield a null page.
		/// </summary>
		private void initDocPageIndependentCommands()
		{
			GraphicsPage doc_page = null;
			if (m_docPresenter != null)
			{
				PagePresenter page_presenter = m_docPresenter.GetCurrentPagePresenter();
				if (page_presenter != null)
					doc_page = page_presenter.Page;
			}
			// The delete-page, spell-check and image-base commands act on this page, or on null
			// when there is none.
			m_deletePageCommand.Page = doc_page;
            SpellCheckerCommand.Instance().Page = doc_page;
            ShowHideImageBaseCommand.Instance().Page = doc_page;
            MakeLeftStepForImageBaseCommand.Instance().Page = doc_page;
            MakeRightStepForImageBaseCommand.Instance().Page = doc_page;
            MakeTopStepForImageBaseCommand.Instance().Page = doc_page;
            MakeBottomStepForImageBaseCommand.Instance().Page = doc_page;
		}
        /// <summary>
        /// Undo and redo always receive the same database value.
        /// </summary>
        private void initUndoAndRedoCommands(Database database)
		{
            UndoCommand.Instance().Database = database;
            RedoCommand.Instance().Database = database;
		}
		#endregion
		#region create menu

		private MyToolStripMenuItem createDocMenu()
		{
			// Spell check comes first in every project. PDFFiller gets Add Signature in place of
			// Document Properties, and the page add/delete items appear only outside FillerPilot,
			// PDFFiller and FormPilotHome.
			MyToolStripMenuItem result = new MyToolStripMenuItem();
            result.DropDownItems.Add(spellCheckCommand());
			result.DropDownItems.Add(createToolStripSeparator());			
			if (m_appPresenter.Project == ProjectType.PDFFiller)
			{
				result.DropDownItems.Add(addSignatureCommand());
			}
			else
				result.DropDownItems.Add(docPropertiesCommand());
			if (m_appPresenter.Project != ProjectType.FillerPilot && m_appPresenter.Project != ProjectType.PDFFiller && m_appPresenter.Project!=ProjectType.FormPilotHome)
			{
				result.DropDownItems.Add(createToolStripSeparator());
				result.DropDownItems.Add(addEmptyPageCommand());
				result.DropDownItems.Add(addPageCommand());
                result.DropDownItems.Add(addPageFromImageCommand());
                result.DropDownItems.Add(deletePageCommand());
			}
			result.Text = Properties.Resource.DOC_MENU;
			return result;
		}
		/// <summary>
		/// Holds a show/hide item and a Move submenu with four Ctrl+arrow steps.
		/// </summary>
		private MyToolStripMenuItem createImageBaseMenu()
		{
			MyToolStripMenuItem result = new MyToolStripMenuItem();
            result.DropDownItems.Add(showHideImageBaseCommand());
            result.DropDownItems.Add(moveImageBaseMenu());
            result.Text = Properties.Resource.IMAGEBASE;
			return result;
		}
		private MyToolStripMenuItem createEditMenu()
		{
			// Undo, redo, cut, copy, paste and delete appear in every project. The select-all
			// items and unfreeze are left out for FillerPilot and PDFFiller.
			MyToolStripMenuItem result = new MyToolStripMenuItem();
            result.DropDownItems.AddRange(
                new System.Windows.Forms.ToolStripItem[]{
			        undoCommand(),
			        redoCommand(),
			        createToolStripSeparator(),			 
			        cutCommand(),
			        copyCommand(),
			        pasteCommand(),
			        deleteCommand()});
			if (m_appPresenter.Project != ProjectType.FillerPilot && m_appPresenter.Project!=ProjectType.PDFFiller )
			{
				result.DropDownItems.Add(createToolStripSeparator());
				result.DropDownItems.Add(selectAllCommand());
				result.DropDownItems.Add(selectAllTextBlocksCommand());
				result.DropDownItems.Add(unFreezeAllCommand());
			}
			result.Text = Properties.Resource.EDIT;
			return result;
		}
		private MyToolStripMenuItem addSignatureCommand()
		{
			// The label joins two resource strings with a space.
			MyToolStripMenuItem result = (MyToolStripMenuItem)createMyToolStripMenuItem(Properties.Resource.ADD + " " + Properties.Resource.SIGNATURE,"signature.png",m_addSignatureCommand);			
			return result;
		}
		private MyToolStripMenuItem docPropertiesCommand()
		{
			MyToolStripMenuItem result = (MyToolStripMenuItem)createMyToolStripMenuItem(Properties.Resource.DOCPROPERTIES, ShowDocumentPropertiesCommand.Instance());
			return result;
		}
		private MyToolStripMenuItem spellCheckCommand()
		{
			MyToolStripMenuItem result = (MyToolStripMenuItem)createMyToolStripMenuItem(Properties.Resource.SPELLCHECKING, "spelling.png", SpellCheckerCommand.Instance());
			return result;
		}
		private MyToolStripMenuItem addEmptyPageCommand()
		{
			MyToolStripMenuItem result = (MyToolStripMenuItem)createMyToolStripMenuItem(Properties.Resource.ADDEMPTYPAGE_MENU, AddNewEmptyPageCommand.Instance());
			return result;
		}
		private MyToolStripMenuItem addPageCommand()
		{
			MyToolStripMenuItem result = (MyToolStripMenuItem)createMyToolStripMenuItem(Properties.Resource.ADDPAGES_MENU, AddPagesCommand.Instance());
			return result;
		}
        private MyToolStripMenuItem addPageFromImageCommand()
        {
            MyToolStripMenuItem result = (MyToolStripMenuItem)createMyToolStripMenuItem(Properties.Resource.ADDPAGEFROMIMAGE_MENU, AddNewPageFromImageCommand.Instance());
            return result;
        }
		private MyToolStripMenuItem deletePageCommand()
		{
			MyToolStripMenuItem result = (MyToolStripMenuItem)createMyToolStripMenuItem(Properties.Resource.DELETEPAGE_MENU, "delete.png", m_deletePageCommand);
			return result;
		}
        private MyToolStripMenuItem showHideImageBaseCommand()
		{
            MyToolStripMenuItem result = (MyToolStripMenuItem)createMyToolStripMenuItem(Properties.Resource.SHOWORHIDEIMAGEBASE, "show_hide_image_base.png", ShowHideImageBaseCommand.Instance());
			return result;
		}
        private MyToolStripMenuItem moveImageBaseMenu()
		{
            // A submenu that runs no command of its own and is titled by the MOVE resource.
            MyToolStripMenuItem result = new MyToolStripMenuItem();
            result.DropDownItems.Add(moveImageBaseLeferMenuItem());
            result.DropDownItems.Add(moveImageBaseRightMenuItem());
            result.DropDownItems.Add(moveImageBaseTopMenuItem());
            result.DropDownItems.Add(moveImageBaseBottomMenuItem());
			result.Text = Properties.Resource.MOVE;
			return result;
		}
        private MyToolStripMenuItem moveImageBaseLeferMenuItem()
		{
            // The arrow shortcuts step the image base; the same pattern repeats for right, top and
            // bottom.
            MyToolStripMenuItem result = (MyToolStripMenuItem)createMyToolStripMenuItem(Properties.Resource.LEFT, "move_left_image_base.png", MakeLeftStepForImageBaseCommand.Instance());
            addShortcutKeyData(result, "Ctrl+Left", Keys.Control | Keys.Left);
			return result;
		}
        private MyToolStripMenuItem moveImageBaseRightMenuItem()
		{
            MyToolStripMenuItem result = (MyToolStripMenuItem)createMyToolStripMenuItem(Properties.Resource.RIGHT, "move_right_image_base.png", MakeRightStepForImageBaseCommand.Instance());
            addShortcutKeyData(result, "Ctrl+Right", Keys.Control | Keys.Right);
			return result;
		}
        private MyToolStripMenuItem moveImageBaseTopMenuItem()
		{
            MyToolStripMenuItem result = (MyToolStripMenuItem)createMyToolStripMenuItem(Properties.Resource.TOP, "move_top_image_base.png", MakeTopStepForImageBaseCommand.Instance());
            addShortcutKeyData(result, "Ctrl+Up", Keys.Control | Keys.Up);
			return result;
		}
        private MyToolStripMenuItem moveImageBaseBottomMenuItem()
		{
            MyToolStripMenuItem result = (MyToolStripMenuItem)createMyToolStripMenuItem(Properties.Resource.BOTTOM, "move_bottom_image_base.png", MakeBottomStepForImageBaseCommand.Instance());
            addShortcutKeyData(result, "Ctrl+Down", Keys.Control | Keys.Down);
			return result;
		}
		private MyToolStripMenuItem undoCommand()
		{
			// Undo and redo lead the Edit menu, with Ctrl+Z and Ctrl+Y.
			MyToolStripMenuItem result = (MyToolStripMenuItem)createMyToolStripMenuItem(Properties.Resource.UNDO_MENU, "undo.png", UndoCommand.Instance());
			addShortcutKeyData(result, "Ctrl+Z", Keys.Control | Keys.Z);
			return result;
		}
		private MyToolStripMenuItem redoCommand()
		{
			MyToolStripMenuItem result = (MyToolStripMenuItem)createMyToolStripMenuItem(Properties.Resource.REDO_MENU, "redo.png", RedoCommand.Instance());
			addShortcutKeyData(result, "Ctrl+Y", Keys.Control | Keys.Y);
			return result;
		}
		private MyToolStripMenuItem cutCommand()
		{
			MyToolStripMenuItem result = (MyToolStripMenuItem)createMyToolStripMenuItem(Properties.Resource.CUT_MENU, "cut.png", CutCommand.Instance());
			// The display text can list more keys than the single combination passed: cut shows
			// "Ctrl+X, Shift+Del", but Ctrl+X is the key value given.
			addShortcutKeyData(result, "Ctrl+X, Shift+Del", Keys.Control | Keys.X);
			return result;
		}
		private MyToolStripMenuItem copyCommand()
		{
			MyToolStripMenuItem result = (MyToolStripMenuItem)createMyToolStripMenuItem(Properties.Resource.COPY_MENU, "copy.png", CopyCommand.Instance());
			addShortcutKeyData(result, "Ctrl+C, Ctrl+Ins", Keys.Control | Keys.C);
			return result;
		}
		private MyToolStripMenuItem pasteCommand()
		{
			MyToolStripMenuItem result = (MyToolStripMenuItem)createMyToolStripMenuItem(Properties.Resource.PASTE_MENU, "paste.png", PasteCommand.Instance());
			addShortcutKeyData(result, "Ctrl+V, Shift+Ins", Keys.Control | Keys.V);
			return result;
		}
		private MyToolStripMenuItem deleteCommand()
		{
			MyToolStripMenuItem result = (MyToolStripMenuItem)createMyToolStripMenuItem(Properties.Resource.DELETE_MENU, "delete.png", DeleteCommand.Instance());
			// The menu shows Ctrl+D and Delete, while the key value passed is Ctrl+D.
			addShortcutKeyData(result, "Ctrl+D, Delete", Keys.Control | Keys.D);
			return result;
		}
		private MyToolStripMenuItem selectAllCommand()
		{
			MyToolStripMenuItem result = (MyToolStripMenuItem)createMyToolStripMenuItem(Properties.Resource.SELECTALL_MENU, SelectAllCommand.Instance());
			addShortcutKeyData(result, "Ctrl+A", Keys.Control | Keys.A);
			return result;
		}
        /// <summary>
        /// Unfreeze and select-all-text items get no shortcut.
        /// </summary>
        private MyToolStripMenuItem unFreezeAllCommand()
		{
            MyToolStripMenuItem result = (MyToolStripMenuItem)createMyToolStripMenuItem(Properties.Resource.UNFREEZEALL_MENU, UnFreezeAllCommand.Instance());
			return result;
		}
        private MyToolStripMenuItem selectAllTextBlocksCommand()
		{
            MyToolStripMenuItem result = (MyToolStripMenuItem)createMyToolStripMenuItem(Properties.Resource.SELECTALL_TEXT_MENU, SelectAllTextBlocksCommand.Instance());
			return result;
		}
		#endregion
		#endregion
	}
}
