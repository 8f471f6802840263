/*
 * Builds the toolbar for one selected text block and keeps its command objects pointed at the
 * current selection. A single instance is shared through Instance. createCommand creates one
 * command object per control before specialCreate or specialCreateForFiller build the buttons that
 * use them. Each Update passes the document presenter to all fifteen commands and the selected
 * element to the ten text commands. The five frame commands get a new element built from the
 * block's bordered rectangle. A null selection clears all of these links.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Toolbar for a single selected text block: the frame (fill, stroke, line width) and the text
    /// (font family, style, size, alignment, colour).
    /// </summary>
    public class TextToolbar : UIElementToolbar
    {
        /// <summary>
        /// One instance is shared, and the presenter from the first call is the one kept.
        /// </summary>
        private static TextToolbar s_instance;

        /// <summary>
        /// The four style commands each hold one FontStyle flag, and the three alignment commands
        /// each hold one HorizontalAlignment, so every button has its own instance.
        /// </summary>
        private ChangeTextFontStyleCommand m_changeBoldCommand;
        private ChangeTextFontStyleCommand m_changeItalicCommand;
        private ChangeTextFontStyleCommand m_changeUnderlineCommand;
        private ChangeTextFontStyleCommand m_changeStrikeoutCommand;
        private FontFamilyChangedCommand m_fontFamilyChangedCommand;
        private FontSizeChangedCommand m_fontSizeChangedCommand;
        private FontColorChangedCommand m_fontColorChangedCommand;
        private ChangeTextAlignCommand m_changeAlignLeftCommand;
        private ChangeTextAlignCommand m_changeAlignCenterCommand;
        private ChangeTextAlignCommand m_changeAlignRightCommand;

        /// <summary>
        /// These frame commands work on a separate shape element built in setShape, not on the text
        /// block element itself.
        /// </summary>
        private ChangeFillColorCommand m_changeFillColorCommand;
        private ChangeIsFillCommand m_changeIsFillCommand;
        private ChangeStrokeColorCommand m_changeStrokeColorCommand;
        private ChangeIsStrokeCommand m_changeIsStrokeCommand;
        private LineWidthChangedCommand m_lineWidthChangedCommand;

        public TextToolbar(MainAppPresenter appPresenter)
            : base(appPresenter)
        {
        }

        /// <summary>
        /// A body that is not a text block is rejected; null clears the selection.
        /// </summary>
        public override UIElement UIElement
        {
            get { return base.UIElement; }
            set
            {
                // The check runs before the base setter, so m_element only ever holds an element
                // whose body is a TextBlockWithCarriage, and setShape relies on that.
                if (null != value && !(value.Body is TextBlockWithCarriage))
                {
                    throw new ArgumentException("not valid type");
                }
                base.UIElement = value;
            }
        }

        /// <summary>
        /// The presenter passed on later calls is ignored once an instance exists.
        /// </summary>
        public static UIElementToolbar Instance(MainAppPresenter appPresenter)
        {
            if (null == s_instance)
            {
                s_instance = new TextToolbar(appPresenter);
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
            // The base update runs first, then the command links are set in this order: presenter,
            // text block, shape. setShape reads m_element and its page, so it must not run before
            // the selection is in place.
            base.Update();
            setDocumentPresenter();
            setTextBlock();
            setShape();
        }

        protected override void createCommand()
        {
            // All these fields must be set before specialCreate binds the buttons to them.
            base.createCommand();

            // If another style button is added, its command must be created here, before
            // specialCreate references it; otherwise the button is bound to a null command.
            m_changeBoldCommand = new ChangeTextFontStyleCommand(FontStyle.Bold);
            m_changeItalicCommand = new ChangeTextFontStyleCommand(FontStyle.Italic);
            m_changeUnderlineCommand = new ChangeTextFontStyleCommand(FontStyle.Underline);
            m_changeStrikeoutCommand = new ChangeTextFontStyleCommand(FontStyle.Strikeout);
            m_fontFamilyChangedCommand = new FontFamilyChangedCommand();
            m_fontSizeChangedCommand = new FontSizeChangedCommand();
            m_fontColorChangedCommand = new FontColorChangedCommand();
            m_changeAlignLeftCommand = new ChangeTextAlignCommand(HorizontalAlignment.Left);
            m_changeAlignCenterCommand = new ChangeTextAlignCommand(HorizontalAlignment.Center);
            m_changeAlignRightCommand = new ChangeTextAlignCommand(HorizontalAlignment.Right);

            m_changeFillColorCommand = new ChangeFillColorCommand();
            m_changeIsFillCommand = new ChangeIsFillCommand();
            m_changeStrokeColorCommand = new ChangeStrokeColorCommand();
            m_changeIsStrokeCommand = new ChangeIsStrokeCommand();
            m_lineWidthChangedCommand = new LineWidthChangedCommand();
        }

        /// <summary>
        /// Same layout as the multi-selection text toolbar: frame controls first, then the text
        /// controls after a separator.
        /// </summary>
        protected override ToolStripItem[] specialCreate()
        {
            // Each call builds new items, but they all reuse the command fields, so items from
            // this list and from the filler list share the same command objects.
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
            // Same text controls and order as specialCreate, without the frame section; the frame
            // commands are still created and updated, but no control uses them here.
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
            MyToolStripButton res = createMyToolStripButton(Resource.BOLD, "bold.png", m_changeBoldCommand);
            // Only the shortcut data is attached here; how it is used is left to
            // addShortcutKeyData.
            addShortcutKeyData(res, "Ctrl+B");
            return res;
        }

        private MyToolStripButton createItalicToolStripButton()
        {
            MyToolStripButton res = createMyToolStripButton(Resource.ITALIC, "italic.png", m_changeItalicCommand);
            addShortcutKeyData(res, "Ctrl+I");
            return res;
        }

        private MyToolStripButton createUnderlineToolStripButton()
        {
            MyToolStripButton res = createMyToolStripButton(Resource.UNDERLINE, "underline.png", m_changeUnderlineCommand);
            addShortcutKeyData(res, "Ctrl+U");
            return res;
        }

        private MyToolStripButton createStrikeoutToolStripButton()
        {
            // Strikeout is the only style button without a shortcut.
            return createMyToolStripButton(Resource.STRIKEOUT, "strikethrough.png", m_changeStrikeoutCommand);
        }

        private MyToolStripComboBox createFontFamilyToolStripComboBox()
        {
            return createMyToolStripComboBox(Resource.FONTFAM, m_fontFamilyChangedCommand);
        }

        private MyToolStripComboBox createFontSizeToolStripComboBox()
        {
            return createMyToolStripComboBoxForFontSize(Resource.FONTSIZE, m_fontSizeChangedCommand);
        }

        private MyToolStripComboBox createFontColorToolStripComboBox()
        {
            // Font colour uses the general combo box builder, like font family, not a colour
            // button.
            return createMyToolStripComboBox(Resource.FONTCOLOR, m_fontColorChangedCommand);
        }

        private MyToolStripButton createAlignLeftToolStripButton()
        {
            MyToolStripButton res = createMyToolStripButton(Resource.ALLEFT, "align_left.png", m_changeAlignLeftCommand);
            addShortcutKeyData(res, "Ctrl+L");
            return res;
        }

        private MyToolStripButton createAlignCenterToolStripButton()
        {
            MyToolStripButton res = createMyToolStripButton(Resource.ALCENTER, "align_center.png", m_changeAlignCenterCommand);
            // Centre alignment uses Ctrl+E, not a key matching its initial, unlike the left and
            // right buttons.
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
            // All fifteen command fields are listed here. A new command added in createCommand
            // needs a line here, or it keeps the presenter from an earlier update or none at all.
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
            // Only the ten text commands take the element directly; the five frame commands are
            // handled in setShape.
            m_changeBoldCommand.TextBlock = m_element;
            m_changeItalicCommand.TextBlock = m_element;
            m_changeUnderlineCommand.TextBlock = m_element;
            m_changeStrikeoutCommand.TextBlock = m_element;
            m_fontFamilyChangedCommand.TextBlock = m_element;
            m_fontSizeChangedCommand.TextBlock = m_element;
            m_fontColorChangedCommand.TextBlock = m_element;
            m_changeAlignLeftCommand.TextBlock = m_element;
            m_changeAlignCenterCommand.TextBlock = m_element;
            m_changeAlignRightCommand.TextBlock = m_element;
        }

        private void setShape()
        {
            // Stays null when nothing is selected, so all five frame commands are cleared
            // together.
            UIElement shape = null;
            if (null != m_element)
            {
                // The frame commands work on an element made of the bordered rectangle at the
                // text block's place and on its page.
                shape = new UIElement((m_element.Body as TextBlockWithCarriage).BorderedRect, m_element.Location);
                // Copies the page, so the new shape's body belongs to the same page as the text
                // block.
                shape.Body.Page = m_element.Body.Page;
            }
            m_changeFillColorCommand.Shape = shape;
            m_changeIsFillCommand.Shape = shape;
            m_changeStrokeColorCommand.Shape = shape;
            m_changeIsStrokeCommand.Shape = shape;
            m_lineWidthChangedCommand.Shape = shape;
        }

        #endregion
    }
}
