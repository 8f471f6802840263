using System;
using PDFDocumentComponents;
using System.Windows.Forms;
using PDFMaker.Properties;

namespace PDFMaker
{
    /// <summary>
    /// Класс для тулбара размерной схемы.
    /// </summary>
    class SizeArrowToolbar : ShapeToolbar
    {
        /// <summary>
        /// One instance is shared across the program and is created on the first call to
        /// Instance().
        /// </summary>
        private static SizeArrowToolbar m_instance;
        /// <summary>
        /// Команды для кнопок размерной схемы
        /// </summary>

        private ChangeRotationSizeArrowCommand m_changeRotationSizeArrowCommand;


        /// <summary>
        /// Конструктор, создающий экземпляр
        /// </summary>
        public SizeArrowToolbar()
        {
        }

        /// <summary>
        /// Свойство элемента, в случае задания содержащего размерную схему
        /// </summary>
        public override UIElement UIElement
        {
            get { return base.UIElement; }
            set
            {
                // A null element is accepted and clears the selection.
                if (null != value)
                {
                    // Only size arrow bodies pass. Any other body throws before the base setter
                    // runs.
                    if (!(value.Body is SizeArrowBase))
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
                m_instance = new SizeArrowToolbar();
            }

            return m_instance;
        }

        /// <summary>
        /// Обновление элементов тулбара в текущем состоянии
        /// </summary>
        public override void Update()
        {
            // Before the toolbar items exist there is nothing to update, so the rotation command
            // keeps its target.
            if (null == m_items)
                return;

            base.Update();

            // This runs after base.Update so the rotation command sees the same element as the
            // base buttons.
            setSizeArrow();
        }

        /// <summary>
        /// Создать команды для кнопок тул бара
        /// </summary>
        protected override void createCommand()
        {
            // The base commands are created first. The rotation command must exist before the
            // rotate button is built from it.
            base.createCommand();
            m_changeRotationSizeArrowCommand = new ChangeRotationSizeArrowCommand();
        }

        /// <summary>
        /// Создать кнопки тулбара размерной схемы
        /// </summary>
        /// <returns>созданные кнопки тулбара</returns>
        protected override ToolStripItem[] specialCreate()
        {
            // This is the same layout as the multi-selection size arrow toolbar: stroke colour,
            // line width, then rotation.
            return new ToolStripItem[]
            {
                createToolStripSeparator(),
                createStrokeColorToolStripButton(),
                createLineWidthToolStripComboBox(),
                createToolStripSeparator(),
                createRotateToolStripButton()
            };
        }

        /// <summary>
        /// Задать размерная схема как размерная схема текущего элемента, если такая имеется
        /// </summary>
        private void setSizeArrow()
        {
            SizeArrowBase sArrow = null;
            // With no element selected, the command gets null.
            if (null != m_element)
            {
                sArrow = m_element.Body as SizeArrowBase;
            }
            m_changeRotationSizeArrowCommand.SArrow = sArrow;
        }
 
        /// <summary>
        /// Создать кнопку по выбору поворота
        /// </summary>
        /// <returns>созданная кнопка по выбору поворота</returns>
        private MyToolStripButton createRotateToolStripButton()
        {
            MyToolStripButton res = createMyToolStripButton(Resource.ROTATE, "rotate_cw.png",
                m_changeRotationSizeArrowCommand);
            return res;
        }
    }
}
