/*
 * Builds and drives the document-layer toolbar: five groups of tool strip items (spell check,
 * image base, edit, zoom and element insertion), each bound to a command object. createCommand
 * builds the commands this toolbar owns and create builds the item arrays. After that, each Update
 * rebinds every command to the current document presenter, its current page presenter and page,
 * and either the application database or none for undo and redo. Most commands are shared objects
 * obtained through Instance(), while the insert commands and the fill colour command belong to
 * this toolbar. The toolbar also follows the current page's EraserRegionChanged event, so the fill
 * colour command keeps that page's eraser region as its shape. Turning AllowEditDocument off
 * disables the editing commands and detaches the toolbar from the document.
 */
using System;
using System.Windows.Forms;
using PDFDocumentComponents.Properties;
using PDFDocumentComponents.Synchronized_Processes.Commands;

namespace PDFDocumentComponents
{
    /// <summary>
    /// A singleton class representing the document layer toolbar(doc layer).
    /// </summary>
    public class DocLayerToolbar : UIToolbar
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="appPresenter">A main application presenter.</param>
        public DocLayerToolbar(MainAppPresenter appPresenter) : base(appPresenter)
        {
        }

        /// <summary>
        /// A field holding an instance of the <c>DocLayerToolbar</c>.
        /// </summary>
        private static DocLayerToolbar m_instance = null;

        /// <summary>
        /// AllowEditDocument property.
        /// </summary>
        private bool _allowEditDocument = true;

        /// <summary>
        /// Whether to allow to edit the current document.
        /// </summary>
        public bool AllowEditDocument
        {
            // Undo and redo are set enabled whatever value is assigned. Cut, copy, delete,
            // snapshot and spell check follow the flag, and paste receives it through its own
            // AllowEditDocument property rather than Enabled.
            set
            {
                _allowEditDocument = value;
                UndoCommand.Instance().Enabled = true;
                RedoCommand.Instance().Enabled = true;
                CutCommand.Instance().Enabled = _allowEditDocument;
                CopyCommand.Instance().Enabled = _allowEditDocument;
                PasteCommand.Instance().AllowEditDocument = _allowEditDocument;
                DeleteCommand.Instance().Enabled = _allowEditDocument;
                MakeSnapshotCommand.Instance().Enabled = _allowEditDocument;
                SpellCheckerCommand.Instance().Enabled = _allowEditDocument;
                // When editing is switched off, the toolbar drops its document presenter and
                // rebinds. Update then gives every command a null presenter, page presenter and
                // page, and points undo and redo at the application database instead. Setting the
                // flag back to true does not restore a presenter here.
                if (!_allowEditDocument)
                {
                    m_docPresenter = null;
                    Update();
                }
            }
        }

        /// <summary>
        /// Returns the instance of the <c>DocLayerToolbar</c>.
        /// </summary>
        /// <param name="appPresenter">A main application presenter.</param>
        /// <returns>Instance of the class.</returns>
        public static DocLayerToolbar Instance(MainAppPresenter appPresenter)
        {
            // Lazy singleton: appPresenter is used only on the first call. Later calls return the
            // existing instance and ignore their argument, even if it is a different presenter.
            if (m_instance == null)
            {
                m_instance = new DocLayerToolbar(appPresenter);
            }
            return m_instance;
        }

        /// <summary>
        /// Returns the document command tool strip items.
        /// </summary>
        public ToolStripItem[] DocItems
        {
            // Like the other item properties below, this is null until create() has run. The array
            // is built once and handed out directly, so callers get the same ToolStripItem objects
            // the toolbar updates.
            get
            {
                return m_docItems;
            }
        }

        /// <summary>
        /// Returns the image base command tool strip items.
        /// </summary>
        public ToolStripItem[] ImageBaseItems
        {
            get
            {
                return m_imageBaseItems;
            }
        }

        /// <summary>
        /// Returns the edit command tool strip items.
        /// </summary>
        public ToolStripItem[] EditItems
        {
            get
            {
                return m_editItems;
            }
        }

        /// <summary>
        /// Returns the zoom command tool strip items.
        /// </summary>
        public ToolStripItem[] ZoomItems
        {
            get
            {
                return m_zoomItems;
            }
        }

        /// <summary>
        /// Returns the form element command tool strip items.
        /// </summary>
        public ToolStripItem[] AddItems
        {
            get
            {
                return m_addItems;
            }
        }

        #region Method "Update"

        /// <summary>
        /// Does nothing before create() has set m_created, because the item arrays and their
        /// buttons do not exist yet.
        /// </summary>
        public override void Update()
        {
            if (!m_created)
            {
                return;
            }
            // All three steps read m_docPresenter, so the presenters, the clipboard commands' page
            // presenter and the page with its eraser-region subscription always describe the same
            // document. The page step also moves the event subscription.
            updateCommands();
            updatePage();
            updateZoomGroupCommand();
            // Undo and redo get the application database only when no document presenter is set.
            // With a document, their Database is set to null and only their DocumentPresenter,
            // assigned above, carries a value.
            if (m_docPresenter == null)
            {
                updateCommands(m_appPresenter.Database);
            }
            else
            {
                updateCommands(null);
            }
        }

        #endregion

        #region Method "CheckItemsStates"

        /// <summary>
        /// Checks all five groups, including the spell-check and image-base items that
        /// updateDisplayStyle and clickButton do not visit.
        /// </summary>
        public override void CheckItemsStates()
        {
            checkItemState(m_docItems);
            checkItemState(m_imageBaseItems);
            checkItemState(m_editItems);
            checkItemState(m_zoomItems);
            checkItemState(m_addItems);
        }

        #endregion

        #region Method "updateDisplayStyle"

        /// <summary>
        /// Only the edit, zoom and insert groups are restyled; the spell-check and image-base
        /// groups keep the style they were created with.
        /// </summary>
        protected override void updateDisplayStyle()
        {
            if (!m_created)
            {
                return;
            }
            updateDisplayStyle(EditItems);
            updateDisplayStyle(ZoomItems);
            updateDisplayStyle(AddItems);
        }

        #endregion

        #region Method "ClickButton"

        /// <summary>
        /// A shortcut is offered to the edit, zoom and insert groups in turn. The image-base
        /// buttons carry Ctrl+arrow shortcut data but are not searched by this method.
        /// </summary>
        protected override void clickButton(string shortcut)
        {
            clickButton(shortcut, EditItems);
            clickButton(shortcut, ZoomItems);
            clickButton(shortcut, AddItems);
        }

        #endregion

        #region Method "CreateCommand"

        /// <summary>
        /// Builds the commands this toolbar owns. They must exist before create() runs, because the
        /// insert and fill colour buttons are bound to these fields, and before Update, which sets
        /// their presenters. Each insert command is one AddNewElementCommand told what to add by a
        /// string key; for example, the table button's command uses "SingleTable".
        /// </summary>
        protected override void createCommand()
        {
            m_insertImageCommand = new AddNewElementCommand("Image");
            m_insertTextCommand = new AddNewElementCommand("Text");
            m_insertEditBoxCommand = new AddNewElementCommand("EditBox");
            m_insertCheckBoxCommand = new AddNewElementCommand("CheckBox");
            m_insertRadioButtonCommand = new AddNewElementCommand("RadioButton");
            m_insertRectangleCommand = new AddNewElementCommand("Rectangle");
            m_insertEllipseCommand = new AddNewElementCommand("Ellipse");
            m_insertLineCommand = new AddNewElementCommand("Line");
            m_insertArrowCommand = new AddNewElementCommand("Arrow");
            m_insertSizeArrowCommand = new AddNewElementCommand("SizeArrow");
            m_insertPolygonCommand = new AddNewElementCommand("Polygon");
            m_insertFreehandLineCommand = new AddNewElementCommand("FreehandLine");
            m_insertBraceCommand = new AddNewElementCommand("Brace");
            m_insertTableCommand = new AddNewElementCommand("SingleTable");

            // The fill colour command is created with AllowUpdating off. Its Shape is filled from
            // the current page's eraser region in updateEraserSize.
            changeFillColorCommand = new ChangeFillColorCommand();
            changeFillColorCommand.AllowUpdating = false;
        }

        #endregion

        #region Method "Create"

        /// <summary>
        /// Fills the five item arrays, then sets m_created, which unlocks Update and
        /// updateDisplayStyle. Each array's element order, separators included, is the order the
        /// items are built in.
        /// </summary>
        protected override void create()
        {
            m_docItems = createDocItems();
            m_imageBaseItems = createImageBaseItems();
            m_editItems = createEditItems();
            m_zoomItems = createZoomItems();
            m_addItems = createAddItems();
            m_created = true;
        }

        #endregion

        #region Method "updateCommands"

        /// <summary>
        /// Pushes the current document presenter, which may be null, into every command the toolbar
        /// uses. Most targets are process-wide Instance() objects, so whatever this method assigns
        /// last is what every holder of those objects sees.
        /// </summary>
        private void updateCommands()
        {
            UndoCommand.Instance().DocumentPresenter = m_docPresenter;
            RedoCommand.Instance().DocumentPresenter = m_docPresenter;

            CutCommand.Instance().DocumentPresenter = m_docPresenter;
            CopyCommand.Instance().DocumentPresenter = m_docPresenter;
            PasteCommand.Instance().DocumentPresenter = m_docPresenter;
            DeleteCommand.Instance().DocumentPresenter = m_docPresenter;
            MakeSnapshotCommand.Instance().DocumentPresenter = m_docPresenter;
            SpellCheckerCommand.Instance().DocumentPresenter = m_docPresenter;

            ShowHideImageBaseCommand.Instance().DocumentPresenter = m_docPresenter;
            MakeLeftStepForImageBaseCommand.Instance().DocumentPresenter = m_docPresenter;
            MakeRightStepForImageBaseCommand.Instance().DocumentPresenter = m_docPresenter;
            MakeTopStepForImageBaseCommand.Instance().DocumentPresenter = m_docPresenter;
            MakeBottomStepForImageBaseCommand.Instance().DocumentPresenter = m_docPresenter;
            EraserCommand.Instance().DocumentPresenter = m_docPresenter;
            UneraserCommand.Instance().DocumentPresenter = m_docPresenter;
            EraserSizeChangedCommand.Instance().DocumentPresenter = m_docPresenter;

            ChangeZoomCommand.Instance().DocumentPresenter = m_docPresenter;
            IncreaseZoomCommand.Instance().DocumentPresenter = m_docPresenter;
            // Zoom in and zoom out are linked to the ChangeZoomCommand singleton again on every
            // update, not just once.
            IncreaseZoomCommand.Instance().ChangeZoomCommand = ChangeZoomCommand.Instance();
            DecreaseZoomCommand.Instance().DocumentPresenter = m_docPresenter;
            DecreaseZoomCommand.Instance().ChangeZoomCommand = ChangeZoomCommand.Instance();

            m_insertImageCommand.DocumentPresenter = m_docPresenter;
            m_insertTextCommand.DocumentPresenter = m_docPresenter;
            m_insertEditBoxCommand.DocumentPresenter = m_docPresenter;
            m_insertCheckBoxCommand.DocumentPresenter = m_docPresenter;
            m_insertRadioButtonCommand.DocumentPresenter = m_docPresenter;
            m_insertRectangleCommand.DocumentPresenter = m_docPresenter;
            m_insertEllipseCommand.DocumentPresenter = m_docPresenter;
            m_insertLineCommand.DocumentPresenter = m_docPresenter;
            m_insertArrowCommand.DocumentPresenter = m_docPresenter;
            m_insertSizeArrowCommand.DocumentPresenter = m_docPresenter;
            m_insertPolygonCommand.DocumentPresenter = m_docPresenter;
            m_insertFreehandLineCommand.DocumentPresenter = m_docPresenter;
            m_insertBraceCommand.DocumentPresenter = m_docPresenter;
            m_insertTableCommand.DocumentPresenter = m_docPresenter;
            // One-time start-up action guarded by a static flag shared by all DocLayerToolbar
            // objects. The first update that has a document presenter runs the text insert command
            // once and then clears the flag.
            if (isNeedInitEditBox && m_docPresenter != null)
            {
                // For these two project types the text insert is skipped, and the method returns
                // early after binding the fill colour command. The flag stays true, so this check
                // runs again on every later update that has a document.
                if (m_docPresenter.MainAppPresenter.Project == ProjectType.PrivoLio || m_docPresenter.MainAppPresenter.Project == ProjectType.FillerPilot)
                {
                    changeFillColorCommand.DocumentPresenter = m_docPresenter;
                    return;
                }
                // Runs after the text insert command's presenter was assigned above, so it acts on
                // the current document.
                m_insertTextCommand.ExecuteOnClick();
                isNeedInitEditBox = false;
            }

            // Also reached when no document is open, in which case the fill colour command is
            // given null.
            changeFillColorCommand.DocumentPresenter = m_docPresenter;
        }

        #endregion

        #region Method "updatePage"

        /// <summary>
        /// Only the cut, copy, delete and paste commands take a page presenter. It is the
        /// document's current page presenter, or null when no document is open.
        /// </summary>
        private void updatePage()
        {
            PagePresenter pagePresenter = null;
            if (m_docPresenter != null)
            {
                pagePresenter = m_docPresenter.GetCurrentPagePresenter();
            }

            CutCommand.Instance().PagePresenter = pagePresenter;
            CopyCommand.Instance().PagePresenter = pagePresenter;
            DeleteCommand.Instance().PagePresenter = pagePresenter;
            PasteCommand.Instance().PagePresenter = pagePresenter;
        }

        #endregion

        #region Method "updateImageBaseCommands"

        /// <summary>
        /// Moves the toolbar onto the current page. It detaches from the previous page's
        /// EraserRegionChanged event, resolves the new page and hands it to spell check and every
        /// image-base command. It then refreshes the fill colour shape and subscribes again.
        /// </summary>
        private void updateZoomGroupCommand()
        {
            // Unsubscribing before m_page is overwritten keeps a single handler on a single page.
            // Without this step the old page would keep calling OnPageEraserChanged, and updating
            // on the same page would stack duplicate handlers.
            if (m_page != null)
            {
                m_page.EraserRegionChanged -= OnPageEraserChanged;
            }
            m_page = null;

            if (m_docPresenter != null)
            {
                PagePresenter pagePresenter = m_docPresenter.GetCurrentPagePresenter();
                // A document without a current page presenter leaves m_page null, which clears the
                // page on every command below.
                if (pagePresenter != null)
                {
                    m_page = pagePresenter.Page;
                }
            }
            SpellCheckerCommand.Instance().Page = m_page;

            ShowHideImageBaseCommand.Instance().Page = m_page;
            MakeLeftStepForImageBaseCommand.Instance().Page = m_page;
            MakeRightStepForImageBaseCommand.Instance().Page = m_page;
            MakeTopStepForImageBaseCommand.Instance().Page = m_page;
            MakeBottomStepForImageBaseCommand.Instance().Page = m_page;
            EraserCommand.Instance().Page = m_page;
            UneraserCommand.Instance().Page = m_page;
            EraserSizeChangedCommand.Instance().Page = m_page;
            // Sets the shape now rather than waiting for the event, so switching pages at once
            // gives the fill colour command the new page's region, or null.
            updateEraserSize(m_page);
            if (m_page != null)
            {
                m_page.EraserRegionChanged += OnPageEraserChanged;
            }
        }

        /// <summary>
        /// Raised by the subscribed page when its eraser region changes. The sender is cast to
        /// PageBase; any other sender yields null and clears the shape.
        /// </summary>
        private void OnPageEraserChanged(object sender, EventArgs e)
        {
            updateEraserSize(sender as PageBase);
        }

        /// <summary>
        /// The fill colour command's Shape mirrors the page's EraserRegion, or is null when there
        /// is no page. For example, after moving to another page, Shape is that page's region until
        /// its next EraserRegionChanged event refreshes it.
        /// </summary>
        private void updateEraserSize(PageBase page)
        {
            if (page != null)
            {
                changeFillColorCommand.Shape = page.EraserRegion;
            }
            else
            {
                changeFillColorCommand.Shape = null;
            }
        }

        #endregion

        #region Methods "updateCommands"

        /// <summary>
        /// Only undo and redo take a database. Update passes the application database when no
        /// document presenter exists and null otherwise.
        /// </summary>
        private void updateCommands(Database database)
        {
            UndoCommand.Instance().Database = database;
            RedoCommand.Instance().Database = database;
        }

        #endregion

        #region Method "createDocItems"

        /// <summary>
        /// A single spell-check button, with no leading separator.
        /// </summary>
        private ToolStripItem[] createDocItems()
        {
            ToolStripItem[] items = new ToolStripItem[]
            {
                    createSpellCheckerCommand()
            };
            return items;
        }

        #endregion

        #region Method "createImageBaseItems"

        /// <summary>
        /// Twelve items in three runs split by separators: show/hide; the four one-step moves; then
        /// eraser, uneraser, the eraser size box and the fill colour button.
        /// </summary>
        private ToolStripItem[] createImageBaseItems()
        {
            ToolStripItem[] items = new ToolStripItem[]
            {
                    createToolStripSeparator(),
                    createShowHideImageBaseCommand(),
                    createToolStripSeparator(),
                    createMakeLeftStepForImageBaseCommand(),
                    createMakeRightStepForImageBaseCommand(),
                    createMakeTopStepForImageBaseCommand(),
                    createMakeBottomStepForImageBaseCommand(),
                    createToolStripSeparator(),
                    createEraserCommand(),
                    createUneraserCommand(),
                    createEraserSizeToolStripComboBox(),
                    createFillColorToolStripButton()
            };
            return items;
        }

        #endregion

        #region Method "createEditItems"

        /// <summary>
        /// The leading separator sets this group apart from the items placed before it. Undo and
        /// redo follow the clipboard, delete and snapshot buttons after a second separator.
        /// </summary>
        private ToolStripItem[] createEditItems()
        {
            ToolStripItem[] items = new ToolStripItem[]
            {
                    createToolStripSeparator(),
                    createCutCommand(),
                    createCopyCommand(),
                    createPasteCommand(),
                    createDeleteCommand(),
                    createMakeSnapshotCommand(),
                    createToolStripSeparator(),
                    createUndoCommand(),
                    createRedoCommand()
            };
            return items;
        }

        #endregion

        #region Method "createSpellCheckerCommand"

        private MyToolStripButton createSpellCheckerCommand()
        {
            // Each button is made by createMyToolStripButton from a resource caption, an icon file
            // name and the command it triggers.
            var button = createMyToolStripButton(Resource.SPELLCHECKING, "spelling.png", SpellCheckerCommand.Instance());
            return button;
        }

        #endregion

        #region Method "createShowHideImageBaseCommand"

        private MyToolStripButton createShowHideImageBaseCommand()
        {
            var button = createMyToolStripButton(Resource.SHOWORHIDEIMAGEBASE, "show_hide_image_base.png", ShowHideImageBaseCommand.Instance());
            return button;
        }

        #endregion

        #region Method "createEraserImageBaseCommand"

        private MyToolStripButton createEraserCommand()
        {
            var button = createMyToolStripButton(Resource.ERASER, "eraser.png", EraserCommand.Instance());
            return button;
        }

        #endregion

        #region Method "createUneraserImageBaseCommand"

        private MyToolStripButton createUneraserCommand()
        {
            var button = createMyToolStripButton(Resource.UNERASER, "uneraser.png", UneraserCommand.Instance());
            return button;
        }

        #endregion

        #region Method "createEraserSizeToolStripComboBoxImageBaseCommand"

        /// <summary>
        /// Protected, like createFillColorToolStripButton. It binds the EraserSizeChangedCommand
        /// singleton to a combo box instead of a button.
        /// </summary>
        protected MyToolStripComboBox createEraserSizeToolStripComboBox()
        {
            var comboBox = createMyToolStripComboBox(Resource.ERASER_SIZE, EraserSizeChangedCommand.Instance());
            return comboBox;
        }

        #endregion

        #region Method "createMakeLeftStepForImageBaseCommand"

        private MyToolStripButton createMakeLeftStepForImageBaseCommand()
        {
            var button = createMyToolStripButton(Resource.LEFT, "move_left_image_base.png", MakeLeftStepForImageBaseCommand.Instance());
            // All four image-base step buttons get Ctrl plus the matching arrow key as shortcut
            // data.
            addShortcutKeyData(button, "Ctrl+Left");
            return button;
        }

        #endregion

        #region Method "createMakeRightStepForImageBaseCommand"

        private MyToolStripButton createMakeRightStepForImageBaseCommand()
        {
            var button = createMyToolStripButton(Resource.RIGHT, "move_right_image_base.png", MakeRightStepForImageBaseCommand.Instance());
            addShortcutKeyData(button, "Ctrl+Right");
            return button;
        }

        #endregion

        #region Method "createMakeTopStepForImageBaseCommand"

        private MyToolStripButton createMakeTopStepForImageBaseCommand()
        {
            var button = createMyToolStripButton(Resource.TOP, "move_top_image_base.png", MakeTopStepForImageBaseCommand.Instance());
            addShortcutKeyData(button, "Ctrl+Up");
            return button;
        }

        #endregion

        #region Method "createMakeBottomStepForImageBaseCommand"

        private MyToolStripButton createMakeBottomStepForImageBaseCommand()
        {
            var button = createMyToolStripButton(Resource.BOTTOM, "move_bottom_image_base.png", MakeBottomStepForImageBaseCommand.Instance());
            addShortcutKeyData(button, "Ctrl+Down");
            return button;
        }

        #endregion

        #region Method "createUndoCommand"

        private MyToolStripButton createUndoCommand()
        {
            var button = createMyToolStripButton(Resource.UNDO, "undo.png", UndoCommand.Instance());
            addShortcutKeyData(button, "Ctrl+Z");
            return button;
        }

        #endregion

        #region Method "createRedoCommand"

        private MyToolStripButton createRedoCommand()
        {
            var button = createMyToolStripButton(Resource.REDO, "redo.png", RedoCommand.Instance());
            addShortcutKeyData(button, "Ctrl+Y");
            return button;
        }

        #endregion

        #region Method "createMakeSnapshotCommand"

        private MyToolStripButton createMakeSnapshotCommand()
        {
            var button = createMyToolStripButton(Resource.SNAPSHOT, "screenshot.png", MakeSnapshotCommand.Instance());
            return button;
        }

        #endregion

        #region Method "createCutCommand"

        private MyToolStripButton createCutCommand()
        {
            var button = createMyToolStripButton(Resource.CUT, "cut.png", CutCommand.Instance());
            // Two alternative combinations are passed in one comma-separated string, as for copy,
            // paste and delete.
            addShortcutKeyData(button, "Ctrl+X, Shift+Del");
            return button;
        }

        #endregion

        #region Method "createCopyCommand"

        private MyToolStripButton createCopyCommand()
        {
            var button = createMyToolStripButton(Resource.COPY, "copy.png", CopyCommand.Instance());
            addShortcutKeyData(button, "Ctrl+C, Ctrl+Ins");
            return button;
        }

        #endregion

        #region Method "createPasteCommand"

        private MyToolStripButton createPasteCommand()
        {
            var button = createMyToolStripButton(Resource.PASTE, "paste.png", PasteCommand.Instance());
            addShortcutKeyData(button, "Ctrl+V, Shift+Ins");
            return button;
        }

        #endregion

        #region Method "createDeleteCommand"

        private MyToolStripButton createDeleteCommand()
        {
            var button = createMyToolStripButton(Resource.DELETE, "delete.png", DeleteCommand.Instance());
            addShortcutKeyData(button, "Ctrl+D, Delete");
            return button;
        }

        #endregion

        #region Method "createZoomItems"

        private ToolStripItem[] createZoomItems()
        {
            // Zoom out comes before zoom in, followed by the zoom level combo box.
            ToolStripItem[] items = new ToolStripItem[]
            {
                    createToolStripSeparator(),
                    createDecreaseZoomCommand(),
                    createIncreaseZoomCommand(),
                    createChangeZoomCommand()
            };
            return items;
        }

        #endregion

        #region Method "createIncreaseZoomCommand"

        private MyToolStripButton createIncreaseZoomCommand()
        {
            var button = createMyToolStripButton(Resource.ZOOMIN, "zoom_in.png", IncreaseZoomCommand.Instance());
            return button;
        }

        #endregion

        #region Method "createDecreaseZoomCommand"

        private MyToolStripButton createDecreaseZoomCommand()
        {
            var button = createMyToolStripButton(Resource.ZOOMOUT, "zoom_out.png", DecreaseZoomCommand.Instance());
            return button;
        }

        #endregion

        #region Method "createChangeZoomCommand"

        private MyToolStripComboBox createChangeZoomCommand()
        {
            // Uses the zoom-specific combo box helper rather than createMyToolStripComboBox,
            // unlike the eraser size box.
            var comboBox = createMyToolStripComboBoxForZoom(Resource.ZOOM, ChangeZoomCommand.Instance());
            return comboBox;
        }

        #endregion

        #region Method "createAddItems"

        private ToolStripItem[] createAddItems()
        {
            // Seventeen items in four runs split by separators: image; text and form fields with
            // the table; closed and freehand shapes with the brace; then line, arrow and size
            // arrow.
            ToolStripItem[] items = new ToolStripItem[]
            {
                    createInsertImageCommand(),
                    createToolStripSeparator(),
                    createInsertTextCommand(),
                    createInsertEditBoxCommand(),
                    createInsertCheckBoxCommand(),
                    createInsertRadioButtonCommand(),
                    createInsertTableCommand(),
                    createToolStripSeparator(),
                    createInsertRectangleCommand(),
                    createInsertEllipseCommand(),
                    createInsertPolygonCommand(),
                    createInsertFreehandLineCommand(),
                    createInsertBraceCommand(),
                    createToolStripSeparator(),
                    createInsertLineCommand(),
                    createInsertArrowCommand(),
                    createInsertSizeArrowCommand()
            };
            return items;
        }

        #endregion

        #region Method "createInsertImageCommand"

        private MyToolStripButton createInsertImageCommand()
        {
            // Unlike the edit buttons, the insert buttons use this toolbar's own command fields
            // rather than Instance() objects, so createCommand must have filled these fields
            // first.
            var button = createMyToolStripButton(Resource.IMAGE, "image.png", m_insertImageCommand);
            return button;
        }

        #endregion

        #region Method "createInsertTextCommand"

        private MyToolStripButton createInsertTextCommand()
        {
            var button = createMyToolStripButton(Resource.TEXT, "label.png", m_insertTextCommand);
            return button;
        }

        #endregion

        #region Method "createInsertEditBoxCommand"

        private MyToolStripButton createInsertEditBoxCommand()
        {
            var button = createMyToolStripButton(Resource.EDITBOX, "textbox.png", m_insertEditBoxCommand);
            return button;
        }

        #endregion

        #region Method "createInsertCheckBoxCommand"

        private MyToolStripButton createInsertCheckBoxCommand()
        {
            var button = createMyToolStripButton(Resource.CHECKBOX, "checkbox.png", m_insertCheckBoxCommand);
            return button;
        }

        #endregion

        #region Method "createInsertRadioButtonCommand"

        private MyToolStripButton createInsertRadioButtonCommand()
        {
            var button = createMyToolStripButton(Resource.RADIOBUTTON, "radiobutton.png", m_insertRadioButtonCommand);
            return button;
        }

        #endregion

        #region Method "createInsertRectangleCommand"

        private MyToolStripButton createInsertRectangleCommand()
        {
            var button = createMyToolStripButton(Resource.RECTANGLE, "rectangle.png", m_insertRectangleCommand);
            return button;
        }

        #endregion

        #region Method "createInsertEllipseCommand"

        private MyToolStripButton createInsertEllipseCommand()
        {
            var button = createMyToolStripButton(Resource.ELLIPSE, "ellipse.png", m_insertEllipseCommand);
            return button;
        }

        #endregion

        #region Method "createInsertLineCommand"

        private MyToolStripButton createInsertLineCommand()
        {
            var button = createMyToolStripButton(Resource.LINE, "line.png", m_insertLineCommand);
            return button;
        }

        #endregion

        #region Method "createInsertArrowCommand"

        private MyToolStripButton createInsertArrowCommand()
        {
            var button = createMyToolStripButton(Resource.ARROW, "arrow.png", m_insertArrowCommand);
            return button;
        }

        #endregion

        #region Method "createInsertSizeArrowCommand"

        private MyToolStripButton createInsertSizeArrowCommand()
        {
            var button = createMyToolStripButton(Resource.SIZEARROW, "size_arrow.png", m_insertSizeArrowCommand);
            return button;
        }

        #endregion

        #region Method "createInsertPolygonCommand"

        private MyToolStripButton createInsertPolygonCommand()
        {
            var button = createMyToolStripButton(Resource.POLYGON, "polygon.png", m_insertPolygonCommand);
            return button;
        }

        #endregion

        #region Method "createInsertFreehandLineCommand"

        private MyToolStripButton createInsertFreehandLineCommand()
        {
            var button = createMyToolStripButton(Resource.FREEHANDLINE, "freehand_line.png", m_insertFreehandLineCommand);
            return button;
        }

        #endregion

        #region Method "createInsertBraceCommand"

        private MyToolStripButton createInsertBraceCommand()
        {
            var button = createMyToolStripButton(Resource.BRACE, "brace_left.png", m_insertBraceCommand);
            return button;
        }

        #endregion

        #region Method "createInsertTableCommand"

        private MyToolStripButton createInsertTableCommand()
        {
            var button = createMyToolStripButton(Resource.SINGLETABLE, "table.png", m_insertTableCommand);
            return button;
        }

        #endregion

        #region Method "createChangeFillColorCommand"

        /// <summary>
        /// Bound to this toolbar's own fill colour command, whose Shape tracks the current page's
        /// eraser region.
        /// </summary>
        protected MyToolStripButton createFillColorToolStripButton()
        {
            var button = createMyToolStripButton(Resource.FILLCOLOR, "fill_color.png", changeFillColorCommand);
            return button;
        }

        #endregion

        /// <summary>
        /// Static: once updateCommands clears it, it stays cleared for every DocLayerToolbar. It
        /// stays set while only the two excluded project types have been seen.
        /// </summary>
        private static bool isNeedInitEditBox = true;

        #region ToolStrpItems

        /// <summary>
        /// One AddNewElementCommand per insert button. Each is keyed by an element name in
        /// createCommand and given the document presenter in updateCommands.
        /// </summary>
        private AddNewElementCommand m_insertImageCommand;

        private AddNewElementCommand m_insertTextCommand;

        private AddNewElementCommand m_insertEditBoxCommand;

        private AddNewElementCommand m_insertCheckBoxCommand;

        private AddNewElementCommand m_insertRadioButtonCommand;

        private AddNewElementCommand m_insertRectangleCommand;

        private AddNewElementCommand m_insertEllipseCommand;

        private AddNewElementCommand m_insertLineCommand;

        private AddNewElementCommand m_insertArrowCommand;

        private AddNewElementCommand m_insertSizeArrowCommand;

        private AddNewElementCommand m_insertPolygonCommand;

        private AddNewElementCommand m_insertFreehandLineCommand;

        private AddNewElementCommand m_insertBraceCommand;

        private AddNewElementCommand m_insertTableCommand;

        /// <summary>
        /// The page currently subscribed to. It is kept so its EraserRegionChanged handler can be
        /// removed when the current page changes.
        /// </summary>
        private GraphicsPage m_page;

        /// <summary>
        /// Owned by this toolbar rather than shared. It receives the document presenter and the
        /// current page's eraser region as its Shape.
        /// </summary>
        private ChangeFillColorCommand changeFillColorCommand;

        /// <summary>
        /// These arrays are built once in create() and are null before it runs.
        /// </summary>
        private ToolStripItem[] m_docItems;

        private ToolStripItem[] m_imageBaseItems;

        private ToolStripItem[] m_editItems;

        private ToolStripItem[] m_zoomItems;

        private ToolStripItem[] m_addItems;

        #endregion
    }
}
