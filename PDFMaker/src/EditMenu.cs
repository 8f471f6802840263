/*
 * Builds the Edit menu: undo and redo, a separator, cut, copy, paste and delete, a separator, then
 * select all. Each entry runs a command object owned by this menu. When the document changes,
 * Update gives undo and redo the document's command history and gives the other five commands the
 * document itself. AllowEditDocument switches all seven commands on or off together. The menu is a
 * lazily created shared instance.
 */
using System.Windows.Forms;
using System.Collections.Generic;

using PDFMaker;
using PDFMaker.Properties;
using PDFDocumentComponents;

namespace PDFMaker
{
    class EditMenu : UIMenu
    {
        #region ** Fields

        private static EditMenu m_instance;

        private GraphicsDocument m_document;

        private UndoCommand m_undoCommand;
        private RedoCommand m_redoCommand;

        private CutCommand m_cutCommand;
        private CopyCommand m_copyCommand;
        private PasteCommand m_pasteCommand;
        private DeleteCommand m_deleteCommand;
        private SelectAllCommand m_selectAllCommand;

        /// <summary>
        /// Starts true, so every command is enabled until editing is switched off.
        /// </summary>
        private bool m_allowEditDocument = true;

        #endregion

        #region ** Construction

        public EditMenu()
            : base()
        {
            
        }

        #endregion

        #region ** Properties

        public GraphicsDocument Document
        {
	        set
            {
                if (m_document == value) return;

                m_document = value;
                Update();
	        }
        }

        /// <summary>
        /// Setting the same value again is ignored. Otherwise each of the seven commands gets the
        /// new Enabled state. This touches every command field, so createCommand must have run
        /// before it is set.
        /// </summary>
        public bool AllowEditDocument
        {
            set
            {
                if (m_allowEditDocument == value) return;

                m_allowEditDocument = value;

                m_undoCommand.Enabled = m_allowEditDocument;
                m_redoCommand.Enabled = m_allowEditDocument;
                m_cutCommand.Enabled = m_allowEditDocument;
                m_copyCommand.Enabled = m_allowEditDocument;
                m_pasteCommand.Enabled = m_allowEditDocument;
                m_deleteCommand.Enabled = m_allowEditDocument;
                m_selectAllCommand.Enabled = m_allowEditDocument;
            }
	    }

        #endregion

        #region ** Methods

        /// <summary>
        /// Creates the menu on first call and returns that same object afterwards.
        /// </summary>
        public static EditMenu Instance()
        {
            if (null == m_instance)
            {
                m_instance = new EditMenu();
            }

            return m_instance;
        } //method

        /// <summary>
        /// Nothing happens until create has filled m_items. Then the history and the document are
        /// both refreshed, so undo, redo and the editing commands follow the current document.
        /// </summary>
        public override void Update()
        {
            if (null == m_items) return;

            setHistory();
            setDocument();
        } //method

        /// <summary>
        /// Every command must exist before create, because each menu item is built around one of
        /// these fields.
        /// </summary>
        protected override void createCommand()
        {
            m_undoCommand = new UndoCommand();
            m_redoCommand = new RedoCommand();

            m_cutCommand = new CutCommand();
            m_copyCommand = new CopyCommand();
            m_pasteCommand = new PasteCommand();
            m_deleteCommand = new DeleteCommand();
            m_selectAllCommand = new SelectAllCommand();
        } //method

        protected override void create()
        {
            List<ToolStripMenuItem> cellOfTable = new List<ToolStripMenuItem>();

            cellOfTable.Add(createEditToolStripMenuItem());
           
            m_items = cellOfTable.ToArray();
        } //method

        #endregion

        #region ** Local methods

        /// <summary>
        /// Undo and redo work on the document's command history. With no document they get null
        /// rather than a stale history.
        /// </summary>
        private void setHistory()
        {
            CommandsHistory history = (null != m_document) ? m_document.CommandsHistory : null;

            m_undoCommand.CommandsHistory = history;
            m_redoCommand.CommandsHistory = history;
        } //method

        /// <summary>
        /// Cut, copy, paste, delete and select all act on the document itself. A null document is
        /// passed through unchanged.
        /// </summary>
        private void setDocument()
        {
            m_cutCommand.Document = m_document;
            m_copyCommand.Document = m_document;
            m_pasteCommand.Document = m_document;
            m_deleteCommand.Document = m_document;

            m_selectAllCommand.Document = m_document;
        } //method

        /// <summary>
        /// The parent item carries the Edit text. Its drop-down order and separators define the
        /// menu layout.
        /// </summary>
        private MyToolStripMenuItem createEditToolStripMenuItem()
        {
            MyToolStripMenuItem item = new MyToolStripMenuItem();

            item.DropDownItems.AddRange(new ToolStripItem [] {
                                            createUndoToolStripMenuItem(),
                                            createRedoToolStripMenuItem(),
                                            createToolStripSeparator(),
                                            createCutToolStripMenuItem(),
                                            createCopyToolStripMenuItem(),
                                            createPasteToolStripMenuItem(),
                                            createDeleteToolStripMenuItem(),
                                            createToolStripSeparator(),
                                            createSelectAllToolStripMenuItem()
                                        });

            item.Text = Resource.EDIT;

            return item;
        } //method

        private MyToolStripMenuItem createUndoToolStripMenuItem()
        {
            MyToolStripMenuItem item =
                createMyToolStripMenuItem(Resource.UNDO_MENU, "undo.png", m_undoCommand);
            // The first argument is display text only. The Keys value binds just the first listed
            // combination, Ctrl+Z.
            addShortcutKeyData(item, "Ctrl+Z", Keys.Z | Keys.Control);
            return item;
        } //method

        private MyToolStripMenuItem createRedoToolStripMenuItem()
        {
            MyToolStripMenuItem item =
                createMyToolStripMenuItem(Resource.REDO_MENU, "redo.png", m_redoCommand);
            addShortcutKeyData(item, "Ctrl+Y", Keys.Y | Keys.Control);
            return item;
        } //method

        private MyToolStripMenuItem createCutToolStripMenuItem()
        {
            MyToolStripMenuItem item =
                createMyToolStripMenuItem(Resource.CUT_MENU, "cut.png", m_cutCommand);
            // The text shows two key combinations, but only Ctrl+X is passed as Keys.
            addShortcutKeyData(item, "Ctrl+X, Shift+Del", Keys.X | Keys.Control);
            return item;
        } //method

        private MyToolStripMenuItem createCopyToolStripMenuItem()
        {
            MyToolStripMenuItem item =
                createMyToolStripMenuItem(Resource.COPY_MENU, "copy.png", m_copyCommand);
            // Only Ctrl+C is given as Keys. Ctrl+Ins appears in the text alone.
            addShortcutKeyData(item, "Ctrl+C, Ctrl+Ins", Keys.C | Keys.Control);
            return item;
        } //method

        private MyToolStripMenuItem createPasteToolStripMenuItem()
        {
            MyToolStripMenuItem item =
                createMyToolStripMenuItem(Resource.PASTE_MENU, "paste.png", m_pasteCommand);
            // Only Ctrl+V is given as Keys. Shift+Ins appears in the text alone.
            addShortcutKeyData(item, "Ctrl+V, Shift+Ins", Keys.V | Keys.Control);
            return item;
        } //method

        private MyToolStripMenuItem createDeleteToolStripMenuItem()
        {
            MyToolStripMenuItem item =
                createMyToolStripMenuItem(Resource.DELETE_MENU, "delete.png", m_deleteCommand);
            // Only Ctrl+D is given as Keys. Delete appears in the text alone.
            addShortcutKeyData(item, "Ctrl+D, Delete", Keys.D | Keys.Control);
            return item;
        } //method

        private MyToolStripMenuItem createSelectAllToolStripMenuItem()
        {
            MyToolStripMenuItem item =
                createMyToolStripMenuItem(Resource.SELECTALL_MENU, m_selectAllCommand);
            addShortcutKeyData(item, "Ctrl+A", Keys.A | Keys.Control);
            return item;
        } //method

        #endregion
    } //class
} //namespace
