/*
 * Toolbar for table elements. It accepts only lists whose bodies are SingleTable and drives two
 * groups of commands. Ten text commands receive the text blocks selected inside the tables. Five
 * shape commands receive the bordered rectangles of those same blocks. The class derives directly
 * from UIElementsToolbar, so it creates its own shape commands and private factory copies instead
 * of using ShapesToolbar's. Update chains to the base for page and element wiring, then rebuilds
 * both lists from the tables' current selection.
 */
using System;
using System.Windows.Forms;
using PDFDocumentComponents;
using System.Collections.Generic;

namespace PDFMaker
{
    class SingleTablesToolbar : UIElementsToolbar
    {
        /// <summary>
        /// A separate singleton from those of the other toolbars.
        /// </summary>
        static private SingleTablesToolbar m_instance;

        /// <summary>
        /// Text-formatting commands; setTextBlocks gives all ten the same list of selected text
        /// blocks.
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
        /// Shape commands for the borders of the selected blocks. They are separate instances from
        /// the ones ShapesToolbar owns.
        /// </summary>
        private ChangeFillColorsCommand m_changeFillColorsCommand;
        private ChangeIsFillsCommand m_changeIsFillsCommand;
        private ChangeStrokeColorsCommand m_changeStrokeColorsCommand;
        private ChangeIsStrokesCommand m_changeIsStrokesCommand;
        private LineWidthsChangedCommand m_lineWidthsChangedCommand;

        public SingleTablesToolbar()
            : base()
        {
        }

        override public List<UIElement> UIElements 
        {
            get
            {
                return base.UIElements;
            }

            set
            {
                // Only SingleTable bodies are allowed, since setTextBlocks and setShapes call
                // GetSelectedElements on each one. A failing list throws before anything is
                // stored.
                if (null != value)
                {
                    for (int i = 0; i < value.Count; i++)
					{
                        if (!(value[i].Body is SingleTable))
                            throw new System.ArgumentException("not valid type");
                    }
                }

                base.UIElements = value;
            }
        }

        /// <summary>
        /// Hides the base Instance, so the object returned depends on which class the call names.
        /// </summary>
        static new public UIElementsToolbar Instance()
        {
            if (null == m_instance)
            {
                m_instance = new SingleTablesToolbar();
            }
            return m_instance;
        }

        override public void Update()
        {
            // Skips the refresh until create has filled m_items.
            if (null == m_items)
                return;

            base.Update();

            // Both methods query each table's current selection, so each Update reflects the
            // selection at call time rather than when the list was assigned.
            this.setTextBlocks();
            this.setShapes();
        }

        override protected void createCommand()
        {
            // The base freeze and ordering commands are created first, then the fifteen commands
            // this toolbar adds.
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

        protected override ToolStripItem[] specialCreate()
        {
            // Shape items, then text items, each group after a separator. 5 general plus these 17
            // makes 22 items in m_items.
            ToolStripItem[] parts =
            { 
                this.createToolStripSeparator(),
                this.createIsFillToolStripButton(),
                this.createIsStrokeToolStripButton(),
                this.createFillColorToolStripButton(),
                this.createStrokeColorToolStripButton(),
                this.createLineWidthToolStripComboBox(),
                this.createToolStripSeparator(),
                this.createFontFamilyToolStripComboBox(),
                this.createBoldToolStripButton(),
                this.createItalicToolStripButton(),
                this.createUnderlineToolStripButton(),
                this.createStrikeoutToolStripButton(),
                this.createFontSizeToolStripComboBox(),
                this.createAlignLeftToolStripButton(),
                this.createAlignCenterToolStripButton(),
                this.createAlignRightToolStripButton(),
                this.createFontColorToolStripComboBox()
            };

            return parts;
        }

        private MyToolStripButton createBoldToolStripButton()
        {
          // Passes the label Ctrl+B to addShortcutKeyData for this button; italic, underline and
          // the align buttons do the same with their own keys, while strikeout gets none.
          MyToolStripButton button =
            this.createMyToolStripButton(Properties.Resource.BOLD, "bold.png", m_changeBoldsCommand);
          addShortcutKeyData(button, "Ctrl+B");
          return button;
        }

        private MyToolStripButton createItalicToolStripButton()
        {
          MyToolStripButton button =
            this.createMyToolStripButton(Properties.Resource.ITALIC, "italic.png", m_changeItalicsCommand);
          addShortcutKeyData(button, "Ctrl+I");
          return button;
        }

        private MyToolStripButton createUnderlineToolStripButton()
        {
          MyToolStripButton button =
            this.createMyToolStripButton(Properties.Resource.UNDERLINE, "underline.png", m_changeUnderlinesCommand);
          addShortcutKeyData(button, "Ctrl+U");
          return button;
        }

        private MyToolStripButton createStrikeoutToolStripButton()
        {
          MyToolStripButton button =
            this.createMyToolStripButton(Properties.Resource.STRIKEOUT, "strikethrough.png", m_changeStrikeoutsCommand);
          return button;
        }

        private MyToolStripComboBox createFontFamilyToolStripComboBox()
        {
          MyToolStripComboBox combo =
            this.createMyToolStripComboBox(Properties.Resource.FONTFAM, m_fontFamiliesChangedCommand);
          return combo;
        }

        private MyToolStripComboBox createFontSizeToolStripComboBox()
        {
          MyToolStripComboBoxForFontSize combo =
            this.createMyToolStripComboBoxForFontSize(Properties.Resource.FONTSIZE, m_fontSizesChangedCommand);
          return combo;
        }

        private MyToolStripComboBox createFontColorToolStripComboBox()
        {
          // Built with the plain combo factory under the FONTCOLOR label and bound to the
          // font-colors command.
          MyToolStripComboBox combo =
            this.createMyToolStripComboBox(Properties.Resource.FONTCOLOR, m_fontColorsChangedCommand);
          return combo;
        }

        private MyToolStripButton createAlignLeftToolStripButton()
        {
            // Left, center and right each have their own command. All three receive the same
            // text-block list.
            MyToolStripButton button =
              this.createMyToolStripButton(Properties.Resource.ALLEFT, "align_left.png", m_changeAlignsLeftCommand);
          addShortcutKeyData(button, "Ctrl+L");
          return button;
        }

        private MyToolStripButton createAlignCenterToolStripButton()
        {
            MyToolStripButton button =
              this.createMyToolStripButton(Properties.Resource.ALCENTER, "align_center.png", m_changeAlignsCenterCommand);
          addShortcutKeyData(button, "Ctrl+E");
          return button;
        }

        private MyToolStripButton createAlignRightToolStripButton()
        {
          MyToolStripButton button =
            this.createMyToolStripButton(Properties.Resource.ALRIGHT, "align_right.png", m_changeAlignsRightCommand);
          addShortcutKeyData(button, "Ctrl+R");
          return button;
        }

        /// <summary>
        /// Private copies of ShapesToolbar's factories, bound to this class's own command fields.
        /// </summary>
        private MyToolStripButton createFillColorToolStripButton()
        {
          MyToolStripButton button =
            this.createMyToolStripButton(Properties.Resource.FILLCOLOR, "fill_color.png", m_changeFillColorsCommand);
          return button;
        }

        private MyToolStripButton createIsFillToolStripButton()
        {
          MyToolStripButton button =
            this.createMyToolStripButton(Properties.Resource.WITHFILL, "fill.png", m_changeIsFillsCommand);
          return button;
        }

        private MyToolStripButton createStrokeColorToolStripButton()
        {
          MyToolStripButton button =
            this.createMyToolStripButton(Properties.Resource.STROKECOLOR, "stroke_color.png", m_changeStrokeColorsCommand);
          return button;
        }

        private MyToolStripButton createIsStrokeToolStripButton()
        {
          MyToolStripButton button =
            this.createMyToolStripButton(Properties.Resource.WITHSTROKE, "stroke.png", m_changeIsStrokesCommand);
          return button;
        }

        private MyToolStripComboBox createLineWidthToolStripComboBox()
        {
          MyToolStripComboBoxForLineWidth combo =
              this.createMyToolStripComboBoxForLineWidth(Properties.Resource.LINEWIDTH, m_lineWidthsChangedCommand);
          return combo;
        }

        /// <summary>
        /// Recomputes both lists from the tables' current selection, the same two steps that Update
        /// performs after the base refresh.
        /// </summary>
        private void SingleTableContextMenu_SelectedElementsChanged(object sender, EventArgs e)
        {
            this.setTextBlocks();
            this.setShapes();
        }

        /// <summary>
        /// Concatenates the selected text blocks of every table in m_elements into one list and
        /// hands that list to all ten text commands.
        /// </summary>
        private void setTextBlocks()
        {
            List<TextBlockWithCarriage> textBlocks = null;
            // A null or empty m_elements gives the commands null. Tables with nothing selected
            // still give an empty, non-null list.
            if (m_elements != null && 0 != m_elements.Count)
            {
                textBlocks = new List<TextBlockWithCarriage>();
                for (int i = 0; i < m_elements.Count; i++)
                {
                    // The as-cast relies on the setter's SingleTable check.
                    List<TextBlockWithCarriage> elementsForAdd = (m_elements[i].Body as SingleTable).GetSelectedElements();

                    // Tables that report no selection as null are skipped rather than causing an
                    // exception in AddRange.
                    if (null == elementsForAdd)
                        continue;

                    textBlocks.AddRange(elementsForAdd);
                }
            }

            // One list object is shared by all ten commands.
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

        /// <summary>
        /// Rebuilds the selected text blocks the same way setTextBlocks does, then maps each block
        /// to its BorderedRect for the shape commands.
        /// </summary>
        private void setShapes()
        {
            List<TextBlockWithCarriage> textBlocks = null;
            if (m_elements != null && 0 != m_elements.Count)
            {
                textBlocks = new List<TextBlockWithCarriage>();
                for (int i = 0; i < m_elements.Count; i++)
                {
                    List<TextBlockWithCarriage> elementsForAdd = (m_elements[i].Body as SingleTable).GetSelectedElements();

                    if (null == elementsForAdd)
                        continue;

                    textBlocks.AddRange(elementsForAdd);
                }
            }

            List<Shape> shapes = null;

            // textBlocks is null only when m_elements is null or empty. Otherwise shapes has one
            // entry per selected block, possibly zero.
            if (null != textBlocks)
            {
                shapes = new List<Shape>(textBlocks.Count);
                for (int i = 0; i < textBlocks.Count; i++)
                {
                    // For example, two tables returning 2 blocks and null give textBlocks of 2 and
                    // shapes of 2 rectangles, in the same order.
                    shapes.Insert(i, textBlocks[i].BorderedRect);
                }
            }
           
            // The font-color shape command is not among these; only fill, stroke and line-width
            // commands receive the rectangles.
            m_changeFillColorsCommand.Shapes = shapes;
            m_changeIsFillsCommand.Shapes = shapes;
            m_changeStrokeColorsCommand.Shapes = shapes;
            m_changeIsStrokesCommand.Shapes = shapes;
            m_lineWidthsChangedCommand.Shapes = shapes;
        }
    }
} 
