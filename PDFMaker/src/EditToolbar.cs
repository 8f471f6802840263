/*
 * Builds the edit buttons of a toolbar: a separator, undo and redo, another separator, then cut,
 * copy, paste and delete. This mirrors the Edit menu but has no select all. The buttons run
 * command objects owned by this toolbar. Update wires undo and redo to the document's command
 * history and the other four commands to the document. AllowEditDocument enables or disables all
 * six together. The toolbar is a lazily created shared instance.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using PDFDocumentComponents;
using PDFMaker;
using PDFMaker.Properties;

namespace PDFMaker
{
    class EditToolbar : UIToolbar
    {
        #region ** Fields

        private static EditToolbar m_instance;

        private GraphicsDocument m_document;

        private UndoCommand m_undoCommand;
        private RedoCommand m_redoCommand;

        private CutCommand m_cutCommand;
        private CopyCommand m_copyCommand;
        private PasteCommand m_pasteCommand;
        private DeleteCommand m_deleteCommand;

        /// <summary>
        /// Starts true, so every button's command is enabled until editing is switched off.
        /// </summary>
        private bool m_allowEditDocument = true;

        #endregion

        #region ** Construction

        public EditToolbar()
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
        /// Repeating the current value is ignored. Otherwise each of the six commands takes the new
        /// Enabled state. createCommand must have run first, because every command field is touched
        /// here.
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
            }
        }

        #endregion

        #region ** Methods

        /// <summary>
        /// Creates the toolbar on first call and returns that same object afterwards.
        /// </summary>
        public static EditToolbar Instance()
        {
            if (null == m_instance)
            {
                m_instance = new EditToolbar();
            }

            return m_instance;
        } //method

        /// <summary>
        /// Skipped until create has filled m_items. After that, both the history and the document
        /// follow the current document.
        /// </summary>
        public override void Update()
        {
            if (null == m_items) return;

            setHistory();
            setDocument();
        } //method

        /// <summary>
        /// These commands must exist before create builds the buttons around them.
        /// </summary>
        protected override void createCommand()
        {
            m_undoCommand = new UndoCommand();
            m_redoCommand = new RedoCommand();

            m_cutCommand = new CutCommand();
            m_copyCommand = new CopyCommand();
            m_pasteCommand = new PasteCommand();
            m_deleteCommand = new DeleteCommand();
        } //method

        protected override void create()
        {
            List<ToolStripItem> cellOfTable = new List<ToolStripItem>();

            cellOfTable.AddRange(createEditToolStripButton());

            m_items = cellOfTable.ToArray();
        } //method

        #endregion

        #region ** Local methods

        /// <summary>
        /// With no document, undo and redo receive null instead of keeping an old history.
        /// </summary>
        private void setHistory()
        {
            CommandsHistory history = (null != m_document) ? m_document.CommandsHistory : null;

            m_undoCommand.CommandsHistory = history;
            m_redoCommand.CommandsHistory = history;
        } //method

        private void setDocument()
        {
            m_cutCommand.Document = m_document;
            m_copyCommand.Document = m_document;
            m_pasteCommand.Document = m_document;
            m_deleteCommand.Document = m_document;
        } //method

        /// <summary>
        /// The leading separator sets these buttons apart from whatever precedes them on the strip.
        /// </summary>
        private ToolStripItem[] createEditToolStripButton()
        {
            ToolStripItem[] items;
            items = new ToolStripItem[] {
                createToolStripSeparator(),
                createUndoToolStripButton(),
                createRedoToolStripButton(),
                createToolStripSeparator(),
                createCutToolStripButton(),
                createCopyToolStripButton(),
                createPasteToolStripButton(),
                createDeleteToolStripButton()
            };

            return items;
        } //method

        private MyToolStripButton createUndoToolStripButton()
        {
            MyToolStripButton button =
                createMyToolStripButton(Resource.UNDO, "undo.png", m_undoCommand);
            // Unlike the menu, buttons take only the shortcut text and no Keys value.
            addShortcutKeyData(button, "Ctrl+Z");
            return button;
        } //method

        private MyToolStripButton createRedoToolStripButton()
        {
            MyToolStripButton button =
                createMyToolStripButton(Resource.REDO, "redo.png", m_redoCommand);
            addShortcutKeyData(button, "Ctrl+Y");
            return button;
        } //method

        private MyToolStripButton createCutToolStripButton()
        {
            MyToolStripButton button =
                createMyToolStripButton(Resource.CUT, "cut.png", m_cutCommand);
            addShortcutKeyData(button, "Ctrl+X, Shift+Del");
            return button;
        } //method

        private MyToolStripButton createCopyToolStripButton()
        {
            MyToolStripButton button =
                createMyToolStripButton(Resource.COPY, "copy.png", m_copyCommand);
            addShortcutKeyData(button, "Ctrl+C, Ctrl+Ins");
            return button;
        } //method

        private MyToolStripButton createPasteToolStripButton()
        {
            MyToolStripButton button =
                createMyToolStripButton(Resource.PASTE, "paste.png", m_pasteCommand);
            addShortcutKeyData(button, "Ctrl+V, Shift+Ins");
            return button;
        } //method

        private MyToolStripButton createDeleteToolStripButton()
        {
            MyToolStripButton button =
                createMyToolStripButton(Resource.DELETE, "delete.png", m_deleteCommand);
            addShortcutKeyData(button, "Ctrl+D, Delete");
            return button;
        } //method

        #endregion
    } //class
} //namespace
