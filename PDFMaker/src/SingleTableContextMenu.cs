/*
 * Context menu shared by every element whose body is a SingleTable. It offers font, alignment,
 * border, edit-box, fill and stroke commands, plus row and column insertion and deletion. One
 * instance is created lazily by Instance and re-pointed at an element through UIElement, which
 * moves its subscription to the table's SelectedElementsChanged. On each selection change and each
 * Update, the commands are refreshed from the table's selected cells: text-block commands get the
 * cells, shape commands get their bordered rectangles, and row/column commands get the element and
 * its GraphicsPage. With no element bound, all of them receive null.
 */
using System;
using System.Windows.Forms;
using PDFDocumentComponents;
using PDFMaker.Properties ;

namespace PDFMaker
{
    class SingleTableContextMenu : UIElementContextMenu
    {
        #region class members

        /// <summary>
        /// Shared instance handed out by Instance; it is created on the first request and reused
        /// afterwards.
        /// </summary>
        static SingleTableContextMenu m_instance = null;

        /// <summary>
        /// The only two menu items held in fields; the others exist only inside the menu tree.
        /// </summary>
        MyToolStripMenuItem m_changeShowBordersToolStripMenuItem;
        MyToolStripMenuItem m_changeTextsStatesToolStripMenuItem;

        ChangeFontsCommand          m_changeFontsCommand;
        ChangeAlignsLeftCommand     m_changeAlignsLeftCommand;
        ChangeAlignsCenterCommand   m_changeAlignsCenterCommand;
        ChangeAlignsRightCommand    m_changeAlignsRightCommand;
        ChangeShowBordersCommand    m_changeShowBordersCommand;
        ChangeTextsStatesCommand    m_changeTextsStatesCommand;
        ChangeFillColorsCommand     m_changeFillColorsCommand;
        ChangeIsFillsCommand        m_changeIsFillsCommand;
        ChangeStrokeColorsCommand   m_changeStrokeColorsCommand;
        ChangeIsStrokesCommand      m_changeIsStrokesCommand;
        ChangeLineWidthsCommand     m_changeLineWidthsCommand;
        /// <summary>
        /// Row and column commands are built in pairs from one class and told apart by a
        /// constructor flag.
        /// </summary>
        AddRowsCommand              m_addRowsAboveCommand;
        AddRowsCommand              m_addRowsBelowCommand;
        DeleteRowsCommand           m_deleteRowsCommand;
        AddColumnsCommand           m_addColumnsLeftCommand;
        AddColumnsCommand           m_addColumnsRightCommand;
        DeleteColumnsCommand        m_deleteColumnsCommand;

        #endregion

        public SingleTableContextMenu()
        {
        }

        /// <summary>
        /// Overrides the base binding to check the element type and to follow its table's
        /// selection.
        /// </summary>
        public override UIElement UIElement
        {
            get
            {
                return base.UIElement;
            }
            set
            {
                // Null clears the binding. Any non-null element must wrap a SingleTable, otherwise
                // ArgumentException is thrown before any state changes.
                if (null != value && !(value.Body is SingleTable)) throw new ArgumentException("not valid type");

                // Unhooks from the old table before the base setter replaces m_element; otherwise
                // that table would keep calling into this shared menu.
                if (null != m_element)
                {
                    (m_element.Body as SingleTable).SelectedElementsChanged -= SingleTableContextMenu_SelectedElementsChanged;
                }

                base.UIElement = value;

                // m_element is read again after the base setter so the handler attaches to the
                // element now held.
                if (null != m_element)
                {
                    (m_element.Body as SingleTable).SelectedElementsChanged += SingleTableContextMenu_SelectedElementsChanged;
                }
            }
        }

        /// <summary>
        /// Lazy creation with no locking; every caller shares the returned menu.
        /// </summary>
        public static UIElementContextMenu Instance()
        {
            if (null == m_instance)
            {
                m_instance = new SingleTableContextMenu();
            }
            return m_instance;
        }

        public override void Update()
        {
            // Nothing is refreshed until the base has built its items.
            if (null == m_items)
                return;
            base.Update();

            // The order setPage, setTextBlocks, setShapes is the same as in the selection handler.
            setPage();
            setTextBlocks();
            setShapes();
        }

        protected override void createCommand()
        {
            // Base commands are created first, then the table-specific ones that the create
            // methods below hand to their menu items.
            base.createCommand();

            m_changeFontsCommand        = new ChangeFontsCommand();
            m_changeAlignsLeftCommand   = new ChangeAlignsLeftCommand();
            m_changeAlignsCenterCommand = new ChangeAlignsCenterCommand();
            m_changeAlignsRightCommand  = new ChangeAlignsRightCommand();
            m_changeShowBordersCommand  = new ChangeShowBordersCommand();
            m_changeTextsStatesCommand  = new ChangeTextsStatesCommand();
            m_changeFillColorsCommand   = new ChangeFillColorsCommand();
            m_changeIsFillsCommand      = new ChangeIsFillsCommand();
            m_changeStrokeColorsCommand = new ChangeStrokeColorsCommand();
            m_changeIsStrokesCommand    = new ChangeIsStrokesCommand();
            m_changeLineWidthsCommand   = new ChangeLineWidthsCommand();
            // The flag true means above for rows and left for columns; false means below and
            // right, matching the menu texts these commands are given.
            m_addRowsAboveCommand       = new AddRowsCommand(true);
            m_addRowsBelowCommand       = new AddRowsCommand(false);
            m_deleteRowsCommand         = new DeleteRowsCommand();
            m_addColumnsLeftCommand     = new AddColumnsCommand(true);
            m_addColumnsRightCommand    = new AddColumnsCommand(false);
            m_deleteColumnsCommand      = new DeleteColumnsCommand();
        }

        protected override ToolStripItem[] specialCreate()
        {
            // Menu order: separator, font, align submenu, border and edit-box items, separator,
            // color submenu, separator, insert submenu, then delete rows and delete columns.
            ToolStripItem[] result =
            {
                createToolStripSeparator(),
                createChangeFontToolStripMenuItem(),
                createChangeAlignToolStripMenuItem(),
                createChangeShowBorderToolStripMenuItem(),
                createChangeTextStateToolStripMenuItem(),
                createToolStripSeparator(),
                createColorToolStripMenuItem(),
                createToolStripSeparator(),
                createInsertToolStripMenuItem(),
                createDeleteRowsToolStripMenuItem(),
                createDeleteColumnsToolStripMenuItem(),
            };
            return result;
        }

        private MyToolStripMenuItem createColorToolStripMenuItem()
        {
            MyToolStripMenuItem result = new MyToolStripMenuItem();
            // The fill and stroke on/off toggles come first, then the two colors and the line
            // width.
            result.DropDownItems.AddRange(new ToolStripItem[]
                {
                    createIsFillToolStripMenuItem(),
                    createIsStrokeToolStripMenuItem(),
                    createFillColorToolStripMenuItem(),
                    createStrokeColorToolStripMenuItem(),
                    createLineWidthToolStripMenuItem(),
                }
            );
            result.Text = Resource.COLOR;
            return result;
        }

        private MyToolStripMenuItem createChangeFontToolStripMenuItem()
        {
            // No image file is given here, unlike the align and color items.
            MyToolStripMenuItem result = createMyToolStripMenuItem(Resource.FONT,
                                                                                m_changeFontsCommand);
            return result;
        }

        private MyToolStripMenuItem createChangeAlignToolStripMenuItem()
        {
            MyToolStripMenuItem result = new MyToolStripMenuItem();
            result.DropDownItems.Add(createAlignLeftToolStripMenuItem());
            result.DropDownItems.Add(createAlignCenterToolStripMenuItem());
            result.DropDownItems.Add(createAlignRightToolStripMenuItem());
            result.Text = Resource.ALIGN;
            return result;
        }

        private MyToolStripMenuItem createAlignLeftToolStripMenuItem()
        {
            MyToolStripMenuItem result = createMyToolStripMenuItem(Resource.LEFT,  "align_left.png",
                                                                                m_changeAlignsLeftCommand);
            return result;
        }

        private MyToolStripMenuItem createAlignCenterToolStripMenuItem()
        {
            MyToolStripMenuItem result = createMyToolStripMenuItem(Resource.CENTER,  "align_center.png",
                                                                                m_changeAlignsCenterCommand);
            return result;
        }

        private MyToolStripMenuItem createAlignRightToolStripMenuItem()
        {
            MyToolStripMenuItem result = createMyToolStripMenuItem(Resource.RIGHT, "align_right.png",
                                                                                m_changeAlignsRightCommand);
            return result;
        }

        private MyToolStripMenuItem createChangeShowBorderToolStripMenuItem()
        {
            // Kept in a field as well as returned.
            m_changeShowBordersToolStripMenuItem = createMyToolStripMenuItem(Resource.SHOWBORDER,
                                                                                m_changeShowBordersCommand);
            return m_changeShowBordersToolStripMenuItem;
        }

        private MyToolStripMenuItem createChangeTextStateToolStripMenuItem()
        {
            m_changeTextsStatesToolStripMenuItem = createMyToolStripMenuItem(Resource.ISEDITBOX,
                                                                                m_changeTextsStatesCommand);
            return m_changeTextsStatesToolStripMenuItem;
        }

        private MyToolStripMenuItem createFillColorToolStripMenuItem()
        {
            MyToolStripMenuItem result = createMyToolStripMenuItem(Resource.FILLCOLOR,  "fill_color.png",
                                                                                        m_changeFillColorsCommand);
            return result;
        }

        private MyToolStripMenuItem createIsFillToolStripMenuItem()
        {
            MyToolStripMenuItem result = createMyToolStripMenuItem(Resource.WITHFILL,   "fill.png", 
                                                                                        m_changeIsFillsCommand);
            return result;
        }

        private MyToolStripMenuItem createStrokeColorToolStripMenuItem()
        {
            MyToolStripMenuItem result = createMyToolStripMenuItem(Resource.STROKECOLOR,    "stroke_color.png",
                                                                                            m_changeStrokeColorsCommand);
            return result;
        }

        private MyToolStripMenuItem createIsStrokeToolStripMenuItem()
        {
            MyToolStripMenuItem result = createMyToolStripMenuItem(Resource.WITHSTROKE,    "stroke.png", 
                                                                                            m_changeIsStrokesCommand);
            return result;
        }

        private MyToolStripMenuItem createLineWidthToolStripMenuItem()
        {
            MyToolStripMenuItem result = createMyToolStripMenuItem(Resource.LINEWIDTH,    m_changeLineWidthsCommand);
            return result;
        }

        private MyToolStripMenuItem createInsertToolStripMenuItem()
        {
            MyToolStripMenuItem result = new MyToolStripMenuItem();
            // Insert lists columns left and right before rows above and below.
            result.DropDownItems.Add(createInsertColumnsLeftToolStripMenuItem());
            result.DropDownItems.Add(createInsertColumnsRightToolStripMenuItem());
            result.DropDownItems.Add(createInsertRowsAboveToolStripMenuItem());
            result.DropDownItems.Add(createInsertRowsBelowToolStripMenuItem());
            result.Text = Resource.INSERT;
            return result;
        }

        private MyToolStripMenuItem createInsertRowsAboveToolStripMenuItem()
        {
            MyToolStripMenuItem result = createMyToolStripMenuItem(Resource.ADDROWSABOVE, m_addRowsAboveCommand);
            return result;
        }

        private MyToolStripMenuItem createInsertRowsBelowToolStripMenuItem()
        {
            MyToolStripMenuItem result = createMyToolStripMenuItem(Resource.ADDROWSBELOW, m_addRowsBelowCommand);
            return result;
        }

        private MyToolStripMenuItem createDeleteRowsToolStripMenuItem()
        {
            MyToolStripMenuItem result = createMyToolStripMenuItem(Resource.DELETEROWS, m_deleteRowsCommand);
            return result;
        }

        private MyToolStripMenuItem createInsertColumnsLeftToolStripMenuItem()
        {
            MyToolStripMenuItem result = createMyToolStripMenuItem(Resource.ADDCOLUMNSLEFT, m_addColumnsLeftCommand);
            return result;
        }

        private MyToolStripMenuItem createInsertColumnsRightToolStripMenuItem()
        {
            MyToolStripMenuItem result = createMyToolStripMenuItem(Resource.ADDCOLUMNSRIGHT, m_addColumnsRightCommand);
            return result;
        }

        private MyToolStripMenuItem createDeleteColumnsToolStripMenuItem()
        {
            MyToolStripMenuItem result = createMyToolStripMenuItem(Resource.DELETECOLUMNS, m_deleteColumnsCommand);
            return result;
        }

        private void SingleTableContextMenu_SelectedElementsChanged(object sender, EventArgs e)
        {
            // Selection changes refresh every command binding, using the same three steps as
            // Update.
            setPage();
            setTextBlocks();
            setShapes();
        }

        private void setPage()
        {
            GraphicsPage page = null;

            if (null != m_element)
            {
                // A body whose page is not a GraphicsPage leaves page null, as when no element is
                // bound.
                page = m_element.Body.Page as GraphicsPage;
            }

            // Only the row and column commands take the page.
            m_addRowsAboveCommand.Page = page;
            m_addRowsBelowCommand.Page = page;
            m_deleteRowsCommand.Page = page;
            m_addColumnsLeftCommand.Page = page;
            m_addColumnsRightCommand.Page = page;
            m_deleteColumnsCommand.Page = page;
        }

        private void setTextBlocks()
        {
            System.Collections.Generic.List<TextBlockWithCarriage> _textblocks = null;

            if (null != m_element)
            {
                // The table's current selection; the same list instance goes to all six text-block
                // commands.
                _textblocks = (m_element.Body as SingleTable).GetSelectedElements();
            }

            m_changeFontsCommand.TextBlocks         = _textblocks;
            m_changeAlignsLeftCommand.TextBlocks    = _textblocks;
            m_changeAlignsCenterCommand.TextBlocks  = _textblocks;
            m_changeAlignsRightCommand.TextBlocks   = _textblocks;
            m_changeShowBordersCommand.TextBlocks   = _textblocks;
            m_changeTextsStatesCommand.TextBlocks   = _textblocks;

            // Row and column commands also receive the element itself, null included.
            m_addRowsAboveCommand.Element = m_element;
            m_addRowsBelowCommand.Element = m_element;
            m_deleteRowsCommand.Element = m_element;
            m_addColumnsLeftCommand.Element = m_element;
            m_addColumnsRightCommand.Element = m_element;
            m_deleteColumnsCommand.Element = m_element;
        }

        private void setShapes()
        {
            System.Collections.Generic.List<TextBlockWithCarriage> _textblocks = null;

            if (null != m_element)
            {
                // Re-reads the selection instead of sharing the list built in setTextBlocks.
                _textblocks = (m_element.Body as SingleTable).GetSelectedElements();
            }

            System.Collections.Generic.List<Shape> _shapes = null;
            if (null != _textblocks)
            {
                // Builds a parallel list where shape i is the BorderedRect of selected cell i, so
                // the fill, stroke and line-width commands act on the cell borders. Example: two
                // selected cells give two shapes in the same order.
                _shapes = new System.Collections.Generic.List<Shape>(_textblocks.Count );
                for (int i = 0; i < _textblocks.Count; i++)
                {
                    _shapes.Insert(i, _textblocks[i].BorderedRect);
                }
            }

            // A null selection gives null shapes to all five shape commands.
            m_changeFillColorsCommand.Shapes    = _shapes;
            m_changeIsFillsCommand.Shapes       = _shapes;
            m_changeStrokeColorsCommand.Shapes  = _shapes;
            m_changeIsStrokesCommand.Shapes     = _shapes;
            m_changeLineWidthsCommand.Shapes    = _shapes;
        }
    }
}
