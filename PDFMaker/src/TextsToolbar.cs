using System;
using System.Collections.Generic;
using PDFDocumentComponents;
using System.Windows.Forms;
using PDFMaker.Properties;

namespace PDFMaker
{
    /// <summary>
    /// Класс для тулбара со списком текстовых элементов.
    /// </summary>
    class TextsToolbar : UIElementsToolbar
    {
        /// <summary>
        /// One instance is shared across the program and is created on the first call to
        /// Instance().
        /// </summary>
        private static TextsToolbar m_instance;

        /// <summary>
        /// Команды для кнопок текстового элемента
        /// </summary>

        private ChangeBoldsCommand m_changeBoldsCommand;
        /// <summary>
        /// Each button has its own multi-selection command. All of them receive the same list of
        /// text blocks.
        /// </summary>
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
        /// These commands act on the bordered rectangles of the text blocks, not on the text
        /// itself.
        /// </summary>
        private ChangeFillColorsCommand m_changeFillColorsCommand;
        private ChangeIsFillsCommand m_changeIsFillsCommand;
        private ChangeStrokeColorsCommand m_changeStrokeColorsCommand;
        private ChangeIsStrokesCommand m_changeIsStrokesCommand;
        private LineWidthsChangedCommand m_lineWidthsChangedCommand;


        /// <summary>
        /// Конструктор, создающий экземпляр
        /// </summary>
        public TextsToolbar()
        {
        }

        /// <summary>
        /// Свойство элементов, в случае задания содержащих текстовый элемент
        /// </summary>
        public override List<UIElement> UIElements
        {
            get { return base.UIElements; }
            set
            {
                // A null list is accepted and clears the selection for every command.
                if (null != value)
                {
                    // All elements are checked before the list is stored, so one non-text element
                    // rejects the whole selection.
                    for (int i = 0; i < value.Count; i++)
                    {
                        // This check is what lets setShapes dereference the "as" cast without a
                        // null test.
                        if(!(value[i].Body is TextBlockWithCarriage))
                            throw new ArgumentException("not valid type");
                    }
                }
                base.UIElements = value;
            }
        }

        /// <summary>
        /// Получить экземпляр
        /// </summary>
        /// <returns>неконстантная ссылка на элемент класса ТулБар</returns>
        public static UIElementsToolbar Instance()
        {
            // The instance is created lazily on first use and reused for every later call.
            if (null == m_instance)
            {
                m_instance = new TextsToolbar();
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

            // Text commands and shape commands are fed separately. Both read the same m_elements,
            // so they always refer to the same selection.
            setTextBlocks();
            setShapes();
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
        /// Создать кнопки тулбара текстового элемента
        /// </summary>
        /// <returns>созданные кнопки тулбара</returns>
        protected override ToolStripItem[] specialCreate()
        {
            // The shape controls come first and the text controls follow, after a second
            // separator.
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
                m_changeBoldsCommand);
            // The shortcut text is attached to the button through addShortcutKeyData.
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
                m_changeItalicsCommand);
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
                "underline.png", m_changeUnderlinesCommand);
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
                "strikethrough.png", m_changeStrikeoutsCommand);
            return res;
        }

        /// <summary>
        /// Создать комбобокс выбора семейства шрифта в тулбаре
        /// </summary>
        /// <returns>созданный комбобокс</returns>
        private MyToolStripComboBox createFontFamilyToolStripComboBox()
        {
            // The general combo box factory is used here. Font size and line width use their own
            // variants.
            MyToolStripComboBox res = createMyToolStripComboBox(Resource.FONTFAM, m_fontFamiliesChangedCommand);
            return res;
        }

        /// <summary>
        /// Создать комбобокс выбора размера шрифта в тулбаре
        /// </summary>
        /// <returns>созданный комбобокс</returns>
        private MyToolStripComboBox createFontSizeToolStripComboBox()
        {
            MyToolStripComboBox res = createMyToolStripComboBoxForFontSize(Resource.FONTSIZE, m_fontSizesChangedCommand);
            return res;
        }

        /// <summary>
        /// Создать комбобокс выбора цвета шрифта в тулбаре
        /// </summary>
        /// <returns>созданный комбобокс</returns>
        private MyToolStripComboBox createFontColorToolStripComboBox()
        {
            // Font colour is a combo box here, while fill and stroke colour are buttons.
            MyToolStripComboBox res = createMyToolStripComboBox(Resource.FONTCOLOR, m_fontColorsChangedCommand);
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
                m_changeAlignsLeftCommand);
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
                m_changeAlignsCenterCommand);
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
                m_changeAlignsRightCommand);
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
                m_changeFillColorsCommand);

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
                m_changeIsFillsCommand);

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
                m_changeStrokeColorsCommand);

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
                m_changeIsStrokesCommand);

            return res;
        }

        /// <summary>
        /// Создать комбобокс выбора толщины линии в тулбаре
        /// </summary>
        /// <returns>созданный комбобокс</returns>
        private MyToolStripComboBox createLineWidthToolStripComboBox()
        {
            MyToolStripComboBox res = createMyToolStripComboBoxForLineWidth(Resource.LINEWIDTH, m_lineWidthsChangedCommand);
            return res;
        }

        /// <summary>
        /// Задать текстовые элементы в качестве текстовых элементов, содержащих текущие элементы, если они имеются
        /// </summary>
        private void setTextBlocks()
        {
            List<TextBlockWithCarriage> textBlocks = null;
            // An empty or missing selection becomes null for every text command, not an empty
            // list.
            if (null != m_elements && 0 != m_elements.Count)
            {
                textBlocks = new List<TextBlockWithCarriage>(m_elements.Count);
                for (int i = 0; i < m_elements.Count; i++)
                {
                    // Inserting at index i on a list of i items appends, so the element order is
                    // kept.
                    textBlocks.Insert(i, m_elements[i].Body as TextBlockWithCarriage);
                }
            }
            // All ten commands share this one list instance.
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
        /// Задать текстовый элемент содержащий текущие элементы, если такой имеется
        /// </summary>
        private void setShapes()
        {
            List<Shape> shapes = null;
            // This uses the same emptiness rule as setTextBlocks, so the shape and text commands
            // are null at the same time.
            if (null != m_elements && 0 != m_elements.Count)
            {
                shapes = new List<Shape>(m_elements.Count);
                for (int i = 0; i < m_elements.Count; i++)
                {
                    // The cast cannot fail, because the setter admits only TextBlockWithCarriage.
                    // Each entry is the block's bordered rectangle.
                    shapes.Insert(i,
                        (m_elements[i].Body as TextBlockWithCarriage).BorderedRect as Shape);
                }
            }
            // All five shape commands share this one list instance.
            m_changeFillColorsCommand.Shapes = shapes;
            m_changeIsFillsCommand.Shapes = shapes;
            m_changeStrokeColorsCommand.Shapes = shapes;
            m_changeIsStrokesCommand.Shapes = shapes;
            m_lineWidthsChangedCommand.Shapes = shapes;
        }
    }
}
