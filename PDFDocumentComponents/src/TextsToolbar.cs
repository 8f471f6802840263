/*
 * Builds the toolbar for a multi-selection of text blocks and keeps its buttons and combo boxes
 * bound to the current document and selection. createCommand makes one command per control.
 * specialCreate lays out the frame and text controls, and specialCreateForFiller lays out only the
 * text controls. Both use the same create methods, so their controls share the same command
 * objects. On each Update every command gets the document presenter. The ten text commands get the
 * selected blocks, and the five frame commands get a new list of shapes wrapping each block's
 * bordered rectangle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Toolbar for several selected text blocks: the frame (fill, stroke, line width) and the text
    /// (font family, style, size, alignment, colour).
    /// </summary>
    public class TextsToolbar : UIElementsToolbar
    {
        /// <summary>
        /// One instance is shared, and the presenter from the first call is the one kept.
        /// </summary>
        private static TextsToolbar s_instance;

        /// <summary>
        /// The four style commands are one class told apart by the FontStyle each toggles, one per
        /// button.
        /// </summary>
        private ChangeTextFontStylesCommand m_changeBoldCommand;
        private ChangeTextFontStylesCommand m_changeItalicCommand;
        private ChangeTextFontStylesCommand m_changeUnderlineCommand;
        private ChangeTextFontStylesCommand m_changeStrikeoutCommand;
        /// <summary>
        /// Family, size and colour are driven by combo boxes rather than buttons.
        /// </summary>
        private FontFamiliesChangedCommand m_fontFamilyChangedCommand;
        private FontSizesChangedCommand m_fontSizeChangedCommand;
        private FontColorsChangedCommand m_fontColorChangedCommand;
        /// <summary>
        /// One command per alignment, bound to the left, centre and right buttons.
        /// </summary>
        private ChangeTextAlignsCommand m_changeAlignLeftCommand;
        private ChangeTextAlignsCommand m_changeAlignCenterCommand;
        private ChangeTextAlignsCommand m_changeAlignRightCommand;

        /// <summary>
        /// These commands act on the text blocks' bordered rectangles, not on the text itself.
        /// </summary>
        private ChangeFillColorsCommand m_changeFillColorCommand;
        private ChangeIsFillsCommand m_changeIsFillCommand;
        private ChangeStrokeColorsCommand m_changeStrokeColorCommand;
        private ChangeIsStrokesCommand m_changeIsStrokeCommand;
        /// <summary>
        /// Paired with the line-width combo box in specialCreate.
        /// </summary>
        private LineWidthsChangedCommand m_lineWidthChangedCommand;

        public TextsToolbar(MainAppPresenter appPresenter)
            : base(appPresenter)
        {
        }

        /// <summary>
        /// A list holding anything but text blocks is rejected as a whole; null clears the
        /// selection.
        /// </summary>
        public override List<UIElement> UIElements
        {
            get { return base.UIElements; }
            set
            {
                if (null != value)
                {
                    // The whole list is checked before base.UIElements is touched, so a rejected
                    // list leaves the previous selection in place; an empty list is accepted.
                    for (int i = 0; i < value.Count; i++)
                    {
                        if (!(value[i].Body is TextBlockWithCarriage))
                        {
                            throw new ArgumentException("not valid type");
                        }
                    }
                }
                // Every body stored here is a TextBlockWithCarriage, which setShape relies on for
                // its as cast.
                base.UIElements = value;
            }
        }

        /// <summary>
        /// Lazy creation; a later call with another presenter still returns the toolbar built for
        /// the first.
        /// </summary>
        public static UIElementsToolbar Instance(MainAppPresenter appPresenter)
        {
            if (null == s_instance)
            {
                s_instance = new TextsToolbar(appPresenter);
            }
            return s_instance;
        }

        public override void Update()
        {
            // Before the toolbar items exist there is nothing to refresh.
            if (null == m_items)
            {
                return;
            }
            // The base update runs first; the setters below then read m_docPresenter and
            // m_elements as it leaves them.
            base.Update();
            setDocumentPresenter();
            setTextBlock();
            // Called last; builds a new shape list on each update.
            setShape();
        }

        protected override void createCommand()
        {
            // All these fields must be set before specialCreate binds the buttons to them.
            base.createCommand();

            // The FontStyle passed here decides which style each button toggles.
            m_changeBoldCommand = new ChangeTextFontStylesCommand(FontStyle.Bold);
            m_changeItalicCommand = new ChangeTextFontStylesCommand(FontStyle.Italic);
            m_changeUnderlineCommand = new ChangeTextFontStylesCommand(FontStyle.Underline);
            m_changeStrikeoutCommand = new ChangeTextFontStylesCommand(FontStyle.Strikeout);
            m_fontFamilyChangedCommand = new FontFamiliesChangedCommand();
            m_fontSizeChangedCommand = new FontSizesChangedCommand();
            m_fontColorChangedCommand = new FontColorsChangedCommand();
            m_changeAlignLeftCommand = new ChangeTextAlignsCommand(HorizontalAlignment.Left);
            m_changeAlignCenterCommand = new ChangeTextAlignsCommand(HorizontalAlignment.Center);
            m_changeAlignRightCommand = new ChangeTextAlignsCommand(HorizontalAlignment.Right);

            m_changeFillColorCommand = new ChangeFillColorsCommand();
            m_changeIsFillCommand = new ChangeIsFillsCommand();
            m_changeStrokeColorCommand = new ChangeStrokeColorsCommand();
            m_changeIsStrokeCommand = new ChangeIsStrokesCommand();
            m_lineWidthChangedCommand = new LineWidthsChangedCommand();
        }

        /// <summary>
        /// Same layout as the single text toolbar: frame controls first, then the text
        /// controls after a separator.
        /// </summary>
        protected override ToolStripItem[] specialCreate()
        {
            // Seventeen items: a separator, four frame buttons and the line-width combo box, a
            // second separator, then the font family box, four style buttons, the size box, three
            // alignment buttons and the font-colour box.
            return new ToolStripItem[]
            {
                createToolStripSeparator(),
                createMyToolStripButton(Resource.WITHFILL, "fill.png", m_changeIsFillCommand),
                createMyToolStripButton(Resource.WITHSTROKE, "stroke.png", m_changeIsStrokeCommand),
                createMyToolStripButton(Resource.FILLCOLOR, "fill_color.png", m_changeFillColorCommand),
                createMyToolStripButton(Resource.STROKECOLOR, "stroke_color.png", m_changeStrokeColorCommand),
                createMyToolStripComboBoxForLineWidth(Resource.LINEWIDTH, m_lineWidthChangedCommand),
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
        }

        /// <summary>
        /// While filling only the text controls are offered.
        /// </summary>
        protected override ToolStripItem[] specialCreateForFiller()
        {
            // Eleven items; the frame controls are left out, yet Update still assigns the frame
            // commands.
            return new ToolStripItem[]
            {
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
        }

        #region Create toolstrip items

        private MyToolStripButton createBoldToolStripButton()
        {
            // Each call builds a new button around the shared bold command and attaches the
            // shortcut data Ctrl+B to it.
            MyToolStripButton res = createMyToolStripButton(Resource.BOLD, "bold.png", m_changeBoldCommand);
            addShortcutKeyData(res, "Ctrl+B");
            return res;
        }

        private MyToolStripButton createItalicToolStripButton()
        {
            // Italic follows the same pattern with Ctrl+I.
            MyToolStripButton res = createMyToolStripButton(Resource.ITALIC, "italic.png", m_changeItalicCommand);
            addShortcutKeyData(res, "Ctrl+I");
            return res;
        }

        private MyToolStripButton createUnderlineToolStripButton()
        {
            // Underline follows the same pattern with Ctrl+U.
            MyToolStripButton res = createMyToolStripButton(Resource.UNDERLINE, "underline.png", m_changeUnderlineCommand);
            addShortcutKeyData(res, "Ctrl+U");
            return res;
        }

        /// <summary>
        /// Unlike bold, italic and underline, strikeout gets no shortcut data.
        /// </summary>
        private MyToolStripButton createStrikeoutToolStripButton()
        {
            return createMyToolStripButton(Resource.STRIKEOUT, "strikethrough.png", m_changeStrikeoutCommand);
        }

        private MyToolStripComboBox createFontFamilyToolStripComboBox()
        {
            // Family and colour boxes use the generic combo-box factory, while size uses its own
            // factory.
            return createMyToolStripComboBox(Resource.FONTFAM, m_fontFamilyChangedCommand);
        }

        private MyToolStripComboBox createFontSizeToolStripComboBox()
        {
            return createMyToolStripComboBoxForFontSize(Resource.FONTSIZE, m_fontSizeChangedCommand);
        }

        private MyToolStripComboBox createFontColorToolStripComboBox()
        {
            return createMyToolStripComboBox(Resource.FONTCOLOR, m_fontColorChangedCommand);
        }

        private MyToolStripButton createAlignLeftToolStripButton()
        {
            // Alignment shortcuts are Ctrl+L for left, Ctrl+E for centre and Ctrl+R for right.
            MyToolStripButton res = createMyToolStripButton(Resource.ALLEFT, "align_left.png", m_changeAlignLeftCommand);
            addShortcutKeyData(res, "Ctrl+L");
            return res;
        }

        private MyToolStripButton createAlignCenterToolStripButton()
        {
            MyToolStripButton res = createMyToolStripButton(Resource.ALCENTER, "align_center.png", m_changeAlignCenterCommand);
            addShortcutKeyData(res, "Ctrl+E");
            return res;
        }

        private MyToolStripButton createAlignRightToolStripButton()
        {
            MyToolStripButton res = createMyToolStripButton(Resource.ALRIGHT, "align_right.png", m_changeAlignRightCommand);
            addShortcutKeyData(res, "Ctrl+R");
            return res;
        }

        #endregion

        #region Update commands

        private void setDocumentPresenter()
        {
            // All fifteen commands, text and frame alike, get the same presenter.
            m_changeBoldCommand.DocumentPresenter = m_docPresenter;
            m_changeItalicCommand.DocumentPresenter = m_docPresenter;
            m_changeUnderlineCommand.DocumentPresenter = m_docPresenter;
            m_changeStrikeoutCommand.DocumentPresenter = m_docPresenter;
            m_fontFamilyChangedCommand.DocumentPresenter = m_docPresenter;
            m_fontSizeChangedCommand.DocumentPresenter = m_docPresenter;
            m_fontColorChangedCommand.DocumentPresenter = m_docPresenter;
            m_changeAlignLeftCommand.DocumentPresenter = m_docPresenter;
            m_changeAlignCenterCommand.DocumentPresenter = m_docPresenter;
            m_changeAlignRightCommand.DocumentPresenter = m_docPresenter;
            m_changeFillColorCommand.DocumentPresenter = m_docPresenter;
            m_changeIsFillCommand.DocumentPresenter = m_docPresenter;
            m_changeStrokeColorCommand.DocumentPresenter = m_docPresenter;
            m_changeIsStrokeCommand.DocumentPresenter = m_docPresenter;
            m_lineWidthChangedCommand.DocumentPresenter = m_docPresenter;
        }

        private void setTextBlock()
        {
            // The ten text commands receive the selected elements; the five frame commands are
            // left to setShape.
            m_changeBoldCommand.TextBlocks = m_elements;
            m_changeItalicCommand.TextBlocks = m_elements;
            m_changeUnderlineCommand.TextBlocks = m_elements;
            m_changeStrikeoutCommand.TextBlocks = m_elements;
            m_fontFamilyChangedCommand.TextBlocks = m_elements;
            m_fontSizeChangedCommand.TextBlocks = m_elements;
            m_fontColorChangedCommand.TextBlocks = m_elements;
            m_changeAlignLeftCommand.TextBlocks = m_elements;
            m_changeAlignCenterCommand.TextBlocks = m_elements;
            m_changeAlignRightCommand.TextBlocks = m_elements;
        }

        private void setShape()
        {
            // A null selection gives null shapes and clears the frame commands; an empty selection
            // gives an empty list.
            List<UIElement> shapes = null;
            if (null != m_elements)
            {
                // Shapes line up index for index with the text blocks. Each wraps the block's
                // bordered rectangle at the block's place and on its page.
                shapes = new List<UIElement>(m_elements.Count);
                for (int i = 0; i < m_elements.Count; i++)
                {
                    // For two blocks, for example, shapes[0] wraps the BorderedRect of
                    // m_elements[0] at m_elements[0].Location and shapes[1] does the same for
                    // index 1, so index i in both lists is the same block.
                    UIElement shape = new UIElement((m_elements[i].Body as TextBlockWithCarriage).BorderedRect, m_elements[i].Location);
                    // Copying the page places the shape on the same page as its block.
                    shape.Body.Page = m_elements[i].Body.Page;
                    shapes.Add(shape);
                }
            }
            // The five frame commands share this one list, which is replaced on each update.
            m_changeFillColorCommand.Shapes = shapes;
            m_changeIsFillCommand.Shapes = shapes;
            m_changeStrokeColorCommand.Shapes = shapes;
            m_changeIsStrokeCommand.Shapes = shapes;
            m_lineWidthChangedCommand.Shapes = shapes;
        }

        #endregion
    }
}
