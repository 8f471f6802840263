using System;
using PDFDocumentComponents;
using System.Windows.Forms;
using PDFMaker.Properties;

namespace PDFMaker
{
    /// <summary>
    /// Класс для тулбара текстового элемента.
    /// </summary>
    class TextToolbar : UIElementToolbar
    {
        /// <summary>
        /// One instance is shared across the program and is created on the first call to
        /// Instance().
        /// </summary>
        private static TextToolbar m_instance;

        /// <summary>
        /// Команды для кнопок текстового элемента
        /// </summary>

        private ChangeBoldCommand m_changeBoldCommand;
        private ChangeItalicCommand m_changeItalicCommand;
        private ChangeUnderlineCommand m_changeUnderlineCommand;
        private ChangeStrikeoutCommand m_changeStrikeoutCommand;
        private FontFamilyChangedCommand m_fontFamilyChangedCommand;
        private FontSizeChangedCommand m_fontSizeChangedCommand;
        private FontColorChangedCommand m_fontColorChangedCommand;
        private ChangeAlignLeftCommand m_changeAlignLeftCommand;
        private ChangeAlignCenterCommand m_changeAlignCenterCommand;
        private ChangeAlignRightCommand m_changeAlignRightCommand;

        /// <summary>
        /// These commands act on the text block's bordered rectangle, not on the text itself.
        /// </summary>
        private ChangeFillColorCommand m_changeFillColorCommand;
        private ChangeIsFillCommand m_changeIsFillCommand;
        private ChangeStrokeColorCommand m_changeStrokeColorCommand;
        private ChangeIsStrokeCommand m_changeIsStrokeCommand;
        private LineWidthChangedCommand m_lineWidthChangedCommand;


        /// <summary>
        /// Конструктор, создающий экземпляр
        /// </summary>
        public TextToolbar()
        {
        }

        /// <summary>
        /// Свойство элемента, в случае задания содержащего текстовый элемент
        /// </summary>
        public override UIElement UIElement
        {
            get { return base.UIElement; }
            set
            {
                // A null element is accepted and clears the selection for every command.
                if (null != value)
                {
                    // This check is what lets setShape dereference the "as" cast without a null
                    // test.
                    if (!(value.Body is TextBlockWithCarriage))
                        throw new ArgumentException("not valid type");
                }
                base.UIElement = value;
            }
        }

        /// <summary>
        /// Получить экземпляр
        /// </summary>
        /// <returns>неконстантная ссылка на элемент класса ТулБар</returns>
        public static UIElementToolbar Instance()
        {
            // The instance is created lazily on first use and reused for every later call.
            if (null == m_instance)
            {
                m_instance = new TextToolbar();
            }

            return m_instance;
        }

        /// <summary>
        /// Обновление элементов тулбара в текущем состоянии
        /// </summary>
        public override void Update()
        {
            // Before the toolbar items exist there is nothing to refresh, and the commands keep
            // their previous targets.
            if (null == m_items)
                return;

            base.Update();

            // The text commands and the shape commands both read m_element, so they refer to the
            // same block.
            setTextBlock();
            setShape();
        }

        /// <summary>
        /// Создать команды для кнопок тул бара
        /// </summary>
        protected override void createCommand()
        {
            // The base commands are created first, and then every command the buttons below take
            // as an argument.
            base.createCommand();

            // All these fields must be set before specialCreate. Otherwise the buttons would be
            // bound to null commands.
            m_changeBoldCommand = new ChangeBoldCommand();
            m_changeItalicCommand = new ChangeItalicCommand();
            m_changeUnderlineCommand = new ChangeUnderlineCommand();
            m_changeStrikeoutCommand = new ChangeStrikeoutCommand();
            m_fontFamilyChangedCommand = new FontFamilyChangedCommand();
            m_fontSizeChangedCommand = new FontSizeChangedCommand();
            m_fontColorChangedCommand = new FontColorChangedCommand();
            m_changeAlignLeftCommand = new ChangeAlignLeftCommand();
            m_changeAlignCenterCommand = new ChangeAlignCenterCommand();
            m_changeAlignRightCommand = new ChangeAlignRightCommand();

            m_changeFillColorCommand = new ChangeFillColorCommand();
            m_changeIsFillCommand = new ChangeIsFillCommand();
            m_changeStrokeColorCommand = new ChangeStrokeColorCommand();
            m_changeIsStrokeCommand = new ChangeIsStrokeCommand();
            m_lineWidthChangedCommand = new LineWidthChangedCommand();
        }

        /// <summary>
        /// Создать кнопки тулбара текстового элемента
        /// </summary>
        /// <returns>созданные кнопки тулбара</returns>
        protected override ToolStripItem[] specialCreate()
        {
            // This is the same layout as the multi-selection text toolbar: shape controls first,
            // then text controls after a separator.
            return new ToolStripItem[]
            {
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
        }

        /// <summary>
        /// Создать кнопку выбора жирного начертания в тулбаре
        /// </summary>
        /// <returns>созданная кнопка</returns>
        private MyToolStripButton createBoldToolStripButton()
        {
            MyToolStripButton res = createMyToolStripButton(Resource.BOLD,
                "bold.png",
                m_changeBoldCommand);
            addShortcutKeyData(res, "Ctrl+B");
            return res;
        }

        /// <summary>
        /// Создать кнопку выбора курсивного начертания в тулбаре
        /// </summary>
        /// <returns>созданная кнопка</returns>
        private MyToolStripButton createItalicToolStripButton()
        {
            MyToolStripButton res = createMyToolStripButton(Resource.ITALIC,
                "italic.png",
                m_changeItalicCommand);
            addShortcutKeyData(res, "Ctrl+I");
            return res;
        }

        /// <summary>
        /// Создать кнопку выбора подчеркивания в тулбаре
        /// </summary>
        /// <returns>созданная кнопка</returns>
        private MyToolStripButton createUnderlineToolStripButton()
        {
            MyToolStripButton res = createMyToolStripButton(Resource.UNDERLINE,
                "underline.png", m_changeUnderlineCommand);
            addShortcutKeyData(res, "Ctrl+U");
            return res;
        }

        /// <summary>
        /// Создать кнопку выбора зачеркивания в тулбаре
        /// </summary>
        /// <returns>созданная кнопка</returns>
        private MyToolStripButton createStrikeoutToolStripButton()
        {
            // Unlike bold, italic and underline, strikeout gets no shortcut.
            MyToolStripButton res = createMyToolStripButton(Resource.STRIKEOUT,
                "strikethrough.png", m_changeStrikeoutCommand);
            return res;
        }

        /// <summary>
        /// Создать комбобокс выбора семейства шрифта в тулбаре
        /// </summary>
        /// <returns>созданный комбобокс</returns>
        private MyToolStripComboBox createFontFamilyToolStripComboBox()
        {
            MyToolStripComboBox res = createMyToolStripComboBox(Resource.FONTFAM, m_fontFamilyChangedCommand);
            return res;
        }

        /// <summary>
        /// Создать комбобокс выбора размера шрифта в тулбаре
        /// </summary>
        /// <returns>созданный комбобокс</returns>
        private MyToolStripComboBox createFontSizeToolStripComboBox()
        {
            // Font size uses its own combo box factory. Family and colour use the general one.
            MyToolStripComboBox res = createMyToolStripComboBoxForFontSize(Resource.FONTSIZE, m_fontSizeChangedCommand);
            return res;
        }

        /// <summary>
        /// Создать комбобокс выбора цвета шрифта в тулбаре
        /// </summary>
        /// <returns>созданный комбобокс</returns>
        private MyToolStripComboBox createFontColorToolStripComboBox()
        {
            MyToolStripComboBox res = createMyToolStripComboBox(Resource.FONTCOLOR, m_fontColorChangedCommand);
            return res;
        }

        /// <summary>
        /// Создать кнопку выбора выравнивания по левому краю в тулбаре
        /// </summary>
        /// <returns>созданная кнопка</returns>
        private MyToolStripButton createAlignLeftToolStripButton()
        {
            MyToolStripButton res = createMyToolStripButton(Resource.ALLEFT,
                "align_left.png",
                m_changeAlignLeftCommand);
            addShortcutKeyData(res, "Ctrl+L");
            return res;
        }

        /// <summary>
        /// Создать кнопку выбора выравнивания по центру в тулбаре
        /// </summary>
        /// <returns>созданная кнопка</returns>
        private MyToolStripButton createAlignCenterToolStripButton()
        {
            MyToolStripButton res = createMyToolStripButton(Resource.ALCENTER,
                "align_center.png",
                m_changeAlignCenterCommand);
            // Ctrl+E is used for centring, because Ctrl+C is the usual copy shortcut.
            addShortcutKeyData(res, "Ctrl+E");
            return res;
        }

        /// <summary>
        /// Создать кнопку выбора выравнивания по правому краю в тулбаре
        /// </summary>
        /// <returns>созданная кнопка</returns>
        private MyToolStripButton createAlignRightToolStripButton()
        {
            MyToolStripButton res = createMyToolStripButton(Resource.ALRIGHT,
                "align_right.png",
                m_changeAlignRightCommand);
            addShortcutKeyData(res, "Ctrl+R");
            return res;
        }

        /// <summary>
        /// Создать кнопку выбора цвета заливки в тулбаре
        /// </summary>
        /// <returns>созданная кнопка</returns>
        private MyToolStripButton createFillColorToolStripButton()
        {
            MyToolStripButton res = createMyToolStripButton(Resource.FILLCOLOR,
                "fill_color.png",
                m_changeFillColorCommand);

            return res;
        }

        /// <summary>
        /// Создать кнопку выбора заливки в тулбаре
        /// </summary>
        /// <returns>созданная кнопка</returns>
        private MyToolStripButton createIsFillToolStripButton()
        {
            MyToolStripButton res = createMyToolStripButton(Resource.WITHFILL,
                "fill.png",
                m_changeIsFillCommand);

            return res;
        }

        /// <summary>
        /// Создать кнопку выбора цвета границы в тулбаре
        /// </summary>
        /// <returns>созданная кнопка</returns>
        private MyToolStripButton createStrokeColorToolStripButton()
        {
            MyToolStripButton res = createMyToolStripButton(Resource.STROKECOLOR,
                "stroke_color.png",
                m_changeStrokeColorCommand);

            return res;
        }

        /// <summary>
        /// Создать кнопку выбора границы в тулбаре
        /// </summary>
        /// <returns>созданная кнопка</returns>
        private MyToolStripButton createIsStrokeToolStripButton()
        {
            MyToolStripButton res = createMyToolStripButton(Resource.WITHSTROKE,
                "stroke.png",
                m_changeIsStrokeCommand);

            return res;
        }

        /// <summary>
        /// Создать комбобокс выбора толщины линии в тулбаре
        /// </summary>
        /// <returns>созданный комбобокс</returns>
        private MyToolStripComboBox createLineWidthToolStripComboBox()
        {
            MyToolStripComboBox res = createMyToolStripComboBoxForLineWidth(Resource.LINEWIDTH, m_lineWidthChangedCommand);
            return res;
        }

        /// <summary>
        /// Задать текстовый элемент как текстовый элемент, содержащий текущий элемент, если такой имеется
        /// </summary>
        private void setTextBlock()
        {
            TextBlockWithCarriage textBlock = null;
            // With no element selected, every text command gets null.
            if (null != m_element)
            {
                textBlock = m_element.Body as TextBlockWithCarriage;
            }
            // All ten commands are pointed at the same block.
            m_changeBoldCommand.TextBlock = textBlock;
            m_changeItalicCommand.TextBlock = textBlock;
            m_changeUnderlineCommand.TextBlock = textBlock;
            m_changeStrikeoutCommand.TextBlock = textBlock;
            m_fontFamilyChangedCommand.TextBlock = textBlock;
            m_fontSizeChangedCommand.TextBlock = textBlock;
            m_fontColorChangedCommand.TextBlock = textBlock;
            m_changeAlignLeftCommand.TextBlock = textBlock;
            m_changeAlignCenterCommand.TextBlock = textBlock;
            m_changeAlignRightCommand.TextBlock = textBlock;
        }

        /// <summary>
        /// Задать текстовый элемент содержащий текущий элемент, если такой имеется
        /// </summary>
        private void setShape()
        {
            Shape shape = null;
            // With no element selected, every shape command gets null.
            if (null != m_element)
            {
                // The setter admits only TextBlockWithCarriage, so the cast is non-null here and
                // the shape is the block's bordered rectangle.
                shape = (m_element.Body as TextBlockWithCarriage).BorderedRect as Shape;
            }
            m_changeFillColorCommand.Shape = shape;
            m_changeIsFillCommand.Shape = shape;
            m_changeStrokeColorCommand.Shape = shape;
            m_changeIsStrokeCommand.Shape = shape;
            m_lineWidthChangedCommand.Shape = shape;
        }
    }
}
