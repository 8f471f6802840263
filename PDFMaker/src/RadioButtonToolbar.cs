using System;
using PDFDocumentComponents;
using System.Windows.Forms;
using PDFMaker.Properties;

namespace PDFMaker
{
    /// <summary>
    /// Класс для тулбара радиокнопки.
    /// </summary>
    class RadioButtonToolbar : ShapeToolbar
    {
        /// <summary>
        /// One instance is shared across the program and is created on the first call to
        /// Instance().
        /// </summary>
        private static RadioButtonToolbar m_instance;
        /// <summary>
        /// Команды для кнопок радиокнопки
        /// </summary>

        private RadioButtonGroupNameChangedCommand m_changeGroupNameCommand;


        /// <summary>
        /// Конструктор, создающий экземпляр
        /// </summary>
        public RadioButtonToolbar()
        {
        }

        /// <summary>
        /// Свойство элемента, в случае задания содержащего радиокнопку
        /// </summary>
        public override UIElement UIElement
        {
            get { return base.UIElement; }
            set
            {
                // A null element is accepted and clears the selection.
                if (null != value)
                {
                    // Any body that is not a radio button throws, and the previous element stays
                    // set.
                    if (!(value.Body is RadioButtonBase))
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
                m_instance = new RadioButtonToolbar();
            }

            return m_instance;
        }

        /// <summary>
        /// Обновление элементов тулбара в текущем состоянии
        /// </summary>
        public override void Update()
        {
            // Before the toolbar items exist there is nothing to update, so the group command is
            // left as it was.
            if (null == m_items)
                return;

            // The base state is refreshed first, and then the group command is pointed at the
            // current radio button.
            base.Update();

            setRadioButton();
        }

        /// <summary>
        /// Создать команды для кнопок тул бара
        /// </summary>
        protected override void createCommand()
        {
            // The base commands are created first. The group command must exist before
            // specialCreate builds the group combo box that uses it.
            base.createCommand();
            m_changeGroupNameCommand = new RadioButtonGroupNameChangedCommand();
        }

        /// <summary>
        /// Создать кнопки тулбара радиокнопки
        /// </summary>
        /// <returns>созданные кнопки тулбара</returns>
        protected override ToolStripItem[] specialCreate()
        {
            // The group name combo box comes first. Fill colour and font colour follow, after a
            // separator.
            return new ToolStripItem[]
            {
                createToolStripSeparator(),
                createGroupNameToolStripComboBox(), 
                createToolStripSeparator(),
                createFillColorToolStripButton(),
                createFontColorToolStripButton()
            };
        }

        /// <summary>
        /// Создать комбобокс с выбором группы, начале которой принадлежит радиокнопка
        /// </summary>
        /// <returns>созданный комбобокс с выбором группы, начале которой принадлежит радиокнопка</returns>
        private MyToolStripComboBox createGroupNameToolStripComboBox()
        {
            // This uses the group name variant of the combo box factory, not the general one.
            MyToolStripComboBox res = createMyToolStripComboBoxForGroupName(Resource.GROUPNAME,
                m_changeGroupNameCommand);
            return res;
        }

        /// <summary>
        /// Задать радиокнопка как радиокнопка текущего элемента, если такая имеется
        /// </summary>
        private void setRadioButton()
        {
            RadioButtonBase radioButton = null;
            // With no element selected, the command gets null.
            if (null != m_element)
            {
                // The setter allows only radio button bodies, so this cast yields a value whenever
                // m_element is set.
                radioButton = m_element.Body as RadioButtonBase;
            }
            m_changeGroupNameCommand.RadioButton = radioButton;
        }
    }
}
