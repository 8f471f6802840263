/*
 * Toolbar for formatting a selected table element. Its text commands change the font style, size,
 * colour and alignment of the selected cells. Its shape commands change the fill, stroke and line
 * width of those cells' bordered rectangles. The UIElement setter accepts only elements whose Body
 * is a SingleTable and keeps a SelectedElementsChanged handler on the current table. When the
 * element, the selection or the toolbar is updated, setTextBlocks and setShapes re-read the
 * table's selected cells and hand them to the fifteen commands; Instance returns one shared
 * toolbar.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PDFDocumentComponents;
using PDFMaker.Properties;

namespace PDFMaker
{
    // Singleton
    internal class SingleTableToolbar : UIElementToolbar
    {
        #region Private fields

        /// <summary>
        /// The one toolbar returned by Instance.
        /// </summary>
        private static SingleTableToolbar m_instance = null;

        /// <summary>
        /// These first ten commands receive the selected cells' text blocks in setTextBlocks.
        /// </summary>
        private ChangeBoldsCommand m_changeBoldsCommand;
        private ChangeItalicsCommand m_changeItalicsCommand;
        private ChangeUnderlinesCommand m_changeUnderlinesCommand;
        private ChangeStrikeoutsCommand m_changeStrikeoutsCommand;
        private FontFamiliesChangedCommand m_fontFamiliesChangedCommand;
        private FontSizesChangedCommand m_fontSizesChangedCommand;
        private FontColorsChangedCommand m_fontColorsChangedCommand;
        private ChangeAlignsLeftCommand m_changeAlignsLeftCommand;
        private ChangeAlignsCenterCommand m_changeAlignsCenterCommand;
        private ChangeAlignsRightCommand m_changeAlignsRightCommand;
        /// <summary>
        /// These five receive each selected cell's BorderedRect in setShapes, not the text blocks.
        /// </summary>
        private ChangeFillColorsCommand m_changeFillColorsCommand;
        private ChangeIsFillsCommand m_changeIsFillsCommand;
        private ChangeStrokeColorsCommand m_changeStrokeColorsCommand;
        private ChangeIsStrokesCommand m_changeIsStrokesCommand;
        private LineWidthsChangedCommand m_lineWidthsChangedCommand;
        #endregion

        #region Constructors and destructor

        public SingleTableToolbar()
        {
        }
        #endregion

        #region Public attributes

        /// <summary>
        /// Null clears the table. Any element whose Body is not a SingleTable throws
        /// ArgumentException before anything changes, so the old subscription stays intact.
        /// </summary>
        public override UIElement UIElement
        {
            get
            {
                return base.UIElement;
            }

            set
            {
                if (null != value)
                {
                    if (!(value.Body is SingleTable))
                        throw new System.ArgumentException("not valid type");
                }

                // The handler is removed from the old table before the base setter replaces
                // m_element; otherwise the old table would keep calling into this toolbar.
                if (null != m_element)
                {
                    (m_element.Body as SingleTable).SelectedElementsChanged -= new EventHandler(SingleTableContextMenu_SelectedElementsChanged);
                }
                base.UIElement = value;

                // m_element is read again after the base setter, so the handler goes on whatever
                // element the base stored; the cast relies on the type check above.
                if (null != m_element)
                {
                    (m_element.Body as SingleTable).SelectedElementsChanged += new EventHandler(SingleTableContextMenu_SelectedElementsChanged);
                }
            }
        } 
        #endregion

        #region Public methods

        // Singleton
        public static UIElementToolbar Instance()
        {
            // Returns the shared toolbar typed as UIElementToolbar; the first call creates it.
            if (null == m_instance)
            {
                m_instance = new SingleTableToolbar();
            }
            return m_instance;
        }

        public override void Update()
        {
            // Nothing is wired before the items exist.
            if (null == m_items)
                return;
            // The base refresh runs first, then the current selection is pushed to both command
            // groups.
            base.Update();

            setTextBlocks();
            setShapes();
        }

        #endregion

        #region Protected methods

        protected override void createCommand()
        {
            // Base commands first, then this toolbar's fifteen; the factories in specialCreate
            // read these fields, so they must exist before specialCreate runs.
            base.createCommand();

            m_changeBoldsCommand = new ChangeBoldsCommand();
            m_changeItalicsCommand = new ChangeItalicsCommand();
            m_changeUnderlinesCommand = new ChangeUnderlinesCommand();
            m_changeStrikeoutsCommand = new ChangeStrikeoutsCommand();
            m_fontFamiliesChangedCommand = new FontFamiliesChangedCommand();
            m_fontSizesChangedCommand = new FontSizesChangedCommand();
            m_fontColorsChangedCommand = new FontColorsChangedCommand();
            m_changeAlignsLeftCommand = new ChangeAlignsLeftCommand();
            m_changeAlignsCenterCommand = new ChangeAlignsCenterCommand();
            m_changeAlignsRightCommand = new ChangeAlignsRightCommand();
            m_changeFillColorsCommand = new ChangeFillColorsCommand();
            m_changeIsFillsCommand = new ChangeIsFillsCommand();
            m_changeStrokeColorsCommand = new ChangeStrokeColorsCommand();
            m_changeIsStrokesCommand = new ChangeIsStrokesCommand();
            m_lineWidthsChangedCommand = new LineWidthsChangedCommand();
        }

        /// <summary>
        /// Returns 17 items: a separator, the five shape controls, another separator, then the ten
        /// text controls. Font size and line width use dedicated combo box subclasses.
        /// </summary>
        protected override ToolStripItem[] specialCreate()
        {
            ToolStripItem[] items = new ToolStripItem[] {
                                    createToolStripSeparator(),
                                    createIsFillToolStripButton(),
                                    createIsStrokeToolStripButton(),
                                    createFillColorToolStripButton(),
                                    createStrokeColorToolStripButton(),
                                    createLineWidthToolStripComboBox(),
                                    createToolStripSeparator(),
                                    createFontFamilyToolStripComboBox(),
                                    createBoldToolStripButton(),
                                    createItalicToolStripButton(),
                                    createUnderlineToolStripButton(),
                                    createStrikeoutToolStripButton(),
                                    createFontSizeToolStripComboBox(),
                                    createAlignLeftToolStripButton(),
                                    createAlignCenterToolStripButton(),
                                    createAlignRightToolStripButton(),
                                    createFontColorToolStripComboBox()
                                    };
            return items;
        }
        #endregion

        #region Private methods

        private MyToolStripButton createBoldToolStripButton()
        {
            MyToolStripButton toolStripButton = createMyToolStripButton(Resource.BOLD, "bold.png", m_changeBoldsCommand);
            // Bold, italic, underline and the three alignments each get a Ctrl shortcut label
            // through addShortcutKeyData; strikeout has none.
            addShortcutKeyData(toolStripButton, "Ctrl+B");
            return toolStripButton;
        }

        private MyToolStripButton createItalicToolStripButton()
        {
            MyToolStripButton toolStripButton = createMyToolStripButton(Resource.ITALIC, "italic.png", m_changeItalicsCommand);
            addShortcutKeyData(toolStripButton, "Ctrl+I");
            return toolStripButton;
        }

        private MyToolStripButton createUnderlineToolStripButton()
        {
            MyToolStripButton toolStripButton = createMyToolStripButton(Resource.UNDERLINE, "underline.png", m_changeUnderlinesCommand);
            addShortcutKeyData(toolStripButton, "Ctrl+U");
            return toolStripButton;
        }

        private MyToolStripButton createStrikeoutToolStripButton()
        {
            MyToolStripButton toolStripButton = createMyToolStripButton(Resource.STRIKEOUT, "strikethrough.png", m_changeStrikeoutsCommand);
            return toolStripButton;
        }

        private MyToolStripComboBox createFontFamilyToolStripComboBox()
        {
            MyToolStripComboBox comboBox = createMyToolStripComboBox(Resource.FONTFAM, m_fontFamiliesChangedCommand);
            return comboBox;
        }

        private MyToolStripComboBox createFontSizeToolStripComboBox()
        {
            // The font size box is a MyToolStripComboBoxForFontSize, returned through its
            // MyToolStripComboBox base type; line width follows the same pattern.
            MyToolStripComboBoxForFontSize comboBox = createMyToolStripComboBoxForFontSize(Resource.FONTSIZE, m_fontSizesChangedCommand);
            return comboBox;
        }

        private MyToolStripComboBox createFontColorToolStripComboBox()
        {
            MyToolStripComboBox comboBox = createMyToolStripComboBox(Resource.FONTCOLOR, m_fontColorsChangedCommand);
            return comboBox;
        }

        private MyToolStripButton createAlignLeftToolStripButton()
        {
            MyToolStripButton toolStripButton = createMyToolStripButton(Resource.ALLEFT, "align_left.png", m_changeAlignsLeftCommand);
            addShortcutKeyData(toolStripButton, "Ctrl+L");
            return toolStripButton;
        }

        private MyToolStripButton createAlignCenterToolStripButton()
        {
            MyToolStripButton toolStripButton = createMyToolStripButton(Resource.ALCENTER, "align_center.png", m_changeAlignsCenterCommand);
            addShortcutKeyData(toolStripButton, "Ctrl+E");
            return toolStripButton;
        }

        private MyToolStripButton createAlignRightToolStripButton()
        {
            MyToolStripButton toolStripButton = createMyToolStripButton(Resource.ALRIGHT, "align_right.png", m_changeAlignsRightCommand);
            addShortcutKeyData(toolStripButton, "Ctrl+R");
            return toolStripButton;
        }

        private MyToolStripButton createFillColorToolStripButton()
        {
            MyToolStripButton toolStripButton = createMyToolStripButton(Resource.FILLCOLOR, "fill_color.png", m_changeFillColorsCommand);
            return toolStripButton;
        }

        private MyToolStripButton createIsFillToolStripButton()
        {
            MyToolStripButton toolStripButton = createMyToolStripButton(Resource.WITHFILL, "fill.png", m_changeIsFillsCommand);
            return toolStripButton;
        }

        private MyToolStripButton createStrokeColorToolStripButton()
        {
            MyToolStripButton toolStripButton = createMyToolStripButton(Resource.STROKECOLOR, "stroke_color.png", m_changeStrokeColorsCommand);
            return toolStripButton;
        }

        private MyToolStripButton createIsStrokeToolStripButton()
        {
            MyToolStripButton toolStripButton = createMyToolStripButton(Resource.WITHSTROKE, "stroke.png", m_changeIsStrokesCommand);
            return toolStripButton;
        }

        private MyToolStripComboBox createLineWidthToolStripComboBox()
        {
            MyToolStripComboBoxForLineWidth comboBox = createMyToolStripComboBoxForLineWidth(Resource.LINEWIDTH, m_lineWidthsChangedCommand);
            return comboBox;
        }

        /// <summary>
        /// Fires when the table's cell selection changes and refreshes both command groups without
        /// running base.Update.
        /// </summary>
        private void SingleTableContextMenu_SelectedElementsChanged(object sender, EventArgs e)
        {
            setTextBlocks();
            setShapes();
        }

        /// <summary>
        /// All ten text commands receive the same list instance, or null when no table is set.
        /// </summary>
        private void setTextBlocks()
        {
            List<TextBlockWithCarriage> textBlocks = null;
            if (null != m_element)
            {
                // The cast cannot yield null here, because the setter accepted only SingleTable
                // bodies.
                textBlocks = (m_element.Body as SingleTable).GetSelectedElements();
            }

            m_changeBoldsCommand.TextBlocks = textBlocks;
            m_changeItalicsCommand.TextBlocks = textBlocks;
            m_changeUnderlinesCommand.TextBlocks = textBlocks;
            m_changeStrikeoutsCommand.TextBlocks = textBlocks;
            m_fontFamiliesChangedCommand.TextBlocks = textBlocks;
            m_fontSizesChangedCommand.TextBlocks = textBlocks;
            m_fontColorsChangedCommand.TextBlocks = textBlocks;
            m_changeAlignsLeftCommand.TextBlocks = textBlocks;
            m_changeAlignsCenterCommand.TextBlocks = textBlocks;
            m_changeAlignsRightCommand.TextBlocks = textBlocks;
        }

        private void setShapes()
        {
            List<TextBlockWithCarriage> textBlocks = null;
            if (null != m_element)
            {
                textBlocks = (m_element.Body as SingleTable).GetSelectedElements();
            }

            // shapes stays null with no table; an empty selection gives an empty list instead.
            List<Shape> shapes = null;
            if (null != textBlocks)
            {
                shapes = new List<Shape>(textBlocks.Count);
                for (int i = 0; i < textBlocks.Count; i++)
                {
                    // Inserting at index i always appends, so shapes keeps the selection order:
                    // three selected cells give their three BorderedRect values in the same
                    // positions.
                    shapes.Insert(i, textBlocks[i].BorderedRect);
                }
            }

            // The five shape commands receive the same list instance.
            m_changeFillColorsCommand.Shapes = shapes;
            m_changeIsFillsCommand.Shapes = shapes;
            m_changeStrokeColorsCommand.Shapes = shapes;
            m_changeIsStrokesCommand.Shapes = shapes;
            m_lineWidthsChangedCommand.Shapes = shapes;
        }
        #endregion
    }
}
