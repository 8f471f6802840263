/*
 * Context menu for single table elements whose actions apply to the cells selected inside the
 * tables, not to the tables as wholes. createCommand builds eleven commands, and specialCreate
 * binds them to font, alignment, border, edit-box and colour items. On Update, setTextBlocks gives
 * the six text commands the selected TextBlockWithCarriage cells of every table. setShapes gives
 * the five colour commands each of those cells' BorderedRect. The setter admits only SingleTable
 * bodies, and Instance returns one lazily created menu.
 */
using System.Collections.Generic;
using PDFDocumentComponents;
using System.Windows.Forms;

namespace PDFMaker
{
    class SingleTablesContextMenu : UIElementsContextMenu
    {
        static SingleTablesContextMenu m_instance;

        /// <summary>
        /// Assigned by createChangeShowBorderToolStripMenuItem and
        /// createChangeTextStateToolStripMenuItem when the items are built. Both are null before
        /// then.
        /// </summary>
        MyToolStripMenuItem m_changeShowBordersToolStripMenuItem;
        MyToolStripMenuItem m_changeTextsStatesToolStripMenuItem;

        /// <summary>
        /// The first six commands receive text blocks in setTextBlocks. The last five, from fill
        /// colours on, receive shapes in setShapes.
        /// </summary>
        ChangeFontsCommand m_changeFontsCommand;
        ChangeAlignsLeftCommand m_changeAlignsLeftCommand;
        ChangeAlignsCenterCommand m_changeAlignsCenterCommand;
        ChangeAlignsRightCommand m_changeAlignsRightCommand;
        ChangeShowBordersCommand m_changeShowBordersCommand;
        ChangeTextsStatesCommand m_changeTextsStatesCommand;
        ChangeFillColorsCommand m_changeFillColorsCommand;
        ChangeIsFillsCommand m_changeIsFillsCommand;
        ChangeStrokeColorsCommand m_changeStrokeColorsCommand;
        ChangeIsStrokesCommand m_changeIsStrokesCommand;
        ChangeLineWidthsCommand m_changeLineWidthsCommand;
        
        public SingleTablesContextMenu()
        {
            
        }

        public override List<UIElement> UIElements
        {
            get
            {
                return base.UIElements;
            }
            // Each body must be a SingleTable. Otherwise ArgumentException is thrown before
            // base.UIElements is assigned, and the old list stays. A null list is passed on
            // unchecked. The casts in setTextBlocks and setShapes rely on this check.
            set
            {
                if (null != value)
                {
                    for (int i = 0; i < value.Count; ++i)
                    {
                        if (!(value[i].Body is SingleTable))
                            throw new System.ArgumentException("not valid type");
                    }
                }
                base.UIElements = value;
            }
        }

        /// <summary>
        /// Lazy single instance kept in this class's own static field.
        /// </summary>
        public static new UIElementsContextMenu Instance()
        {
            if (null == m_instance)
            {
                m_instance = new SingleTablesContextMenu();
            }
            return m_instance;
        }

        /// <summary>
        /// Returns early while m_items is null. After the base refresh, it re-reads the table
        /// selections twice: once for the text commands and once for the border shapes.
        /// </summary>
        public override void Update()
        {
            if (null == m_items) 
                return;
            
            base.Update();

            setTextBlocks();
            setShapes();
            
        }

        /// <summary>
        /// Base commands are set up first; the eleven fields below are this menu's own and are null
        /// until this runs.
        /// </summary>
        protected override void createCommand()
        {
            base.createCommand();

            m_changeFontsCommand = new ChangeFontsCommand();
            m_changeAlignsLeftCommand = new ChangeAlignsLeftCommand();
            m_changeAlignsCenterCommand = new ChangeAlignsCenterCommand();
            m_changeAlignsRightCommand = new ChangeAlignsRightCommand();
            m_changeShowBordersCommand = new ChangeShowBordersCommand();
            m_changeTextsStatesCommand = new ChangeTextsStatesCommand();
            m_changeFillColorsCommand = new ChangeFillColorsCommand();
            m_changeIsFillsCommand = new ChangeIsFillsCommand();
            m_changeStrokeColorsCommand = new ChangeStrokeColorsCommand();
            m_changeIsStrokesCommand = new ChangeIsStrokesCommand();
            m_changeLineWidthsCommand = new ChangeLineWidthsCommand();
        }

        /// <summary>
        /// Positions: separator, font, align submenu, show-border, edit-box toggle, separator,
        /// Color submenu.
        /// </summary>
        protected override ToolStripItem[] specialCreate()
        {
            ToolStripItem[] result = new ToolStripItem[]
            {
                createToolStripSeparator(), //0
                createChangeFontToolStripMenuItem(), //1
                createChangeAlignToolStripMenuItem(), //2
                createChangeShowBorderToolStripMenuItem(), //3
                createChangeTextStateToolStripMenuItem(), //4
                createToolStripSeparator(), //5
                createColorToolStripMenuItem() //6
            };

            return result;
        }
        
        /// <summary>
        /// These calls resolve to this class's private creators, so the colour entries drive the
        /// shape commands that target cell borders. The order is fill on/off, stroke on/off, fill
        /// colour, stroke colour, line width.
        /// </summary>
        private MyToolStripMenuItem createColorToolStripMenuItem()
        {
            MyToolStripMenuItem result = new MyToolStripMenuItem();
            result.DropDownItems.AddRange(new ToolStripItem[]{
                createIsFillToolStripMenuItem(),
                createIsStrokeToolStripMenuItem(),
                createFillColorToolStripMenuItem(),
                createStrokeColorToolStripMenuItem(),
                createLineWidthToolStripMenuItem() });
            result.Text = Properties.Resource.COLOR;
            return result;
        }

        private MyToolStripMenuItem createChangeFontToolStripMenuItem()
        {
            MyToolStripMenuItem result = createMyToolStripMenuItem(
                PDFMaker.Properties.Resource.FONT,
                m_changeFontsCommand);
            return result;
        }

        /// <summary>
        /// Groups the three alignment commands under an ALIGN item, in the order left, center,
        /// right.
        /// </summary>
        private MyToolStripMenuItem createChangeAlignToolStripMenuItem()
        {
            MyToolStripMenuItem result = new MyToolStripMenuItem();
            result.DropDownItems.Add(createAlignLeftToolStripButton());
            result.DropDownItems.Add(createAlignCenterToolStripButton());
            result.DropDownItems.Add(createAlignRightToolStripButton());
            result.Text = PDFMaker.Properties.Resource.ALIGN;
            return result;
        }

        /// <summary>
        /// The string is an icon file name passed with the label and command.
        /// </summary>
        private MyToolStripMenuItem createAlignLeftToolStripButton()
        {
            MyToolStripMenuItem result = createMyToolStripMenuItem(
                PDFMaker.Properties.Resource.LEFT,
                "align_left.png",
                m_changeAlignsLeftCommand);
            return result;
        }

        private MyToolStripMenuItem createAlignCenterToolStripButton()
        {
            MyToolStripMenuItem result = createMyToolStripMenuItem(
                PDFMaker.Properties.Resource.CENTER, 
                "align_center.png",
                m_changeAlignsCenterCommand);
            return result;
        }

        private MyToolStripMenuItem createAlignRightToolStripButton()
        {
            MyToolStripMenuItem result = createMyToolStripMenuItem(
                PDFMaker.Properties.Resource.RIGHT, 
                "align_right.png",
                m_changeAlignsRightCommand);
            return result;
        }

        /// <summary>
        /// Stores the created item in its field as well as returning it.
        /// </summary>
        private MyToolStripMenuItem createChangeShowBorderToolStripMenuItem()
        {
            m_changeShowBordersToolStripMenuItem = createMyToolStripMenuItem(
                PDFMaker.Properties.Resource.SHOWBORDER,
                m_changeShowBordersCommand);
            return m_changeShowBordersToolStripMenuItem;
        }

        /// <summary>
        /// The ISEDITBOX label is bound to ChangeTextsStatesCommand, and the item is kept in its
        /// field.
        /// </summary>
        private MyToolStripMenuItem createChangeTextStateToolStripMenuItem()
        {
            m_changeTextsStatesToolStripMenuItem = createMyToolStripMenuItem(
                PDFMaker.Properties.Resource.ISEDITBOX,
                m_changeTextsStatesCommand);
            return m_changeTextsStatesToolStripMenuItem;
        }

        private MyToolStripMenuItem createFillColorToolStripMenuItem()
        {
            MyToolStripMenuItem result = createMyToolStripMenuItem(
                PDFMaker.Properties.Resource.FILLCOLOR,
                "fill_color.png",
                m_changeFillColorsCommand);
            return result;
        }

        private MyToolStripMenuItem createIsFillToolStripMenuItem()
        {
            MyToolStripMenuItem result = createMyToolStripMenuItem(
                PDFMaker.Properties.Resource.WITHFILL, 
                "fill.png",
                m_changeIsFillsCommand);
            return result;
        }

        private MyToolStripMenuItem createStrokeColorToolStripMenuItem()
        {
            MyToolStripMenuItem result = createMyToolStripMenuItem(
                PDFMaker.Properties.Resource.STROKECOLOR,
                "stroke_color.png",
                m_changeStrokeColorsCommand);
            return result;
        }

        private MyToolStripMenuItem createIsStrokeToolStripMenuItem()
        {
            MyToolStripMenuItem result = createMyToolStripMenuItem(
                PDFMaker.Properties.Resource.WITHSTROKE, 
                "stroke.png",
                m_changeIsStrokesCommand);
            return result;
        }

        private MyToolStripMenuItem createLineWidthToolStripMenuItem()
        {
            MyToolStripMenuItem result = createMyToolStripMenuItem(
                PDFMaker.Properties.Resource.LINEWIDTH,
                m_changeLineWidthsCommand);
            return result;
        }

        /// <summary>
        /// Refreshes both command groups, as the end of Update does, but without the m_items guard
        /// or base refresh.
        /// </summary>
        void SingleTableContextMenu_SelectedElementsChanged(object sender, System.EventArgs e)
        {
            setTextBlocks();
            setShapes();
        }

        /// <summary>
        /// Gathers the cells selected in every table into one list. For example, tables with 2 and
        /// 3 selected cells give 5 blocks, with the first table's cells first. With no elements,
        /// RTBCs stays null. With elements but nothing selected, it is an empty list.
        /// </summary>
        private void setTextBlocks()
        {
            List<TextBlockWithCarriage> RTBCs = null;
            if (m_elements != null && 0 != m_elements.Count)
            {
                // No capacity is given because the number of selected cells is only known after
                // each table is asked.
                RTBCs = new List<TextBlockWithCarriage>();
                for (int i = 0; i < m_elements.Count; ++i)
                {
                    List<TextBlockWithCarriage > list = (m_elements[i].Body as SingleTable).GetSelectedElements();
                    // A table that returns null adds nothing, while the others are still
                    // collected.
                    if(null != list)
                        RTBCs.AddRange(list);
                }
            }
            
            // The six text commands share one list object.
            m_changeFontsCommand.TextBlocks = RTBCs;
            m_changeAlignsLeftCommand.TextBlocks = RTBCs;
            m_changeAlignsCenterCommand.TextBlocks = RTBCs;
            m_changeAlignsRightCommand.TextBlocks = RTBCs;
            m_changeShowBordersCommand.TextBlocks = RTBCs;
            m_changeTextsStatesCommand.TextBlocks = RTBCs;

        }

        /// <summary>
        /// Repeats the selection walk from setTextBlocks and then maps each cell to its
        /// BorderedRect. The result is one shape per selected cell, in the same order; for example,
        /// 5 blocks give 5 shapes.
        /// </summary>
        private void setShapes()
        {
            List<TextBlockWithCarriage> RTBCs = null;
            if (m_elements != null && 0 != m_elements.Count)
            {
                RTBCs = new List<TextBlockWithCarriage>();
                for (int i = 0; i < m_elements.Count; ++i)
                {
                    List<TextBlockWithCarriage> list = (m_elements[i].Body as SingleTable).GetSelectedElements();
                    if (null != list)
                        RTBCs.AddRange(list);
                }
            }

            List<Shape> Shapes = null;
            // Shapes is null exactly when RTBCs is null, meaning no elements. An empty selection
            // gives an empty Shapes list.
            if (null != RTBCs)
            {
                Shapes = new List<Shape>(RTBCs.Count);
                for (int i = 0; i < RTBCs.Count; ++i)
                {
                    // Appends at index i, so Shapes[i] is the border of RTBCs[i].
                    Shapes.Insert(i, RTBCs[i].BorderedRect);
                }
            }

            // The five colour commands share one list object.
            m_changeFillColorsCommand.Shapes = Shapes;
            m_changeIsFillsCommand.Shapes = Shapes;
            m_changeStrokeColorsCommand.Shapes = Shapes;
            m_changeIsStrokesCommand.Shapes = Shapes;
            m_changeLineWidthsCommand.Shapes = Shapes;
        }
    }
}
