using System;
using System.Collections.Generic;
using PDFDocumentComponents;
using System.Windows.Forms;
using PDFMaker.Properties;

namespace PDFMaker
{
    /// <summary>
    /// Класс для тулбара со списком размерных схем.
    /// </summary>
    class SizeArrowsToolbar : ShapesToolbar
    {
        /// <summary>
        /// One instance is shared across the program and is created on the first call to
        /// Instance().
        /// </summary>
        private static SizeArrowsToolbar m_instance;
        /// <summary>
        /// Команды для кнопок списка размерных схем
        /// </summary>

        private ChangeRotationSizeArrowsCommand m_changeRotationSizeArrowsCommand;

        /// <summary>
        /// Конструктор, создающий экземпляр
        /// </summary>
        public SizeArrowsToolbar()
        {
        }

        /// <summary>
        /// Свойство элементов, в случае задания содержащих размерную схему
        /// </summary>
        public override List<UIElement> UIElements
        {
            // The getter returns the base list unchanged. Only the setter adds the type check.
            get { return base.UIElements; }
            set
            {
                // A null list is accepted and clears the selection, so the commands get null on
                // the next Update.
                if (null != value)
                {
                    // Every element is checked before anything is stored. One wrong element
                    // rejects the whole list and leaves the previous selection in place.
                    for (int i = 0; i < value.Count; i++)
                    {
                        // Only size arrow bodies are allowed, so the "as SizeArrowBase" cast in
                        // setSizeArrows never yields null for a stored element.
                        if (!(value[i].Body is SizeArrowBase))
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
                m_instance = new SizeArrowsToolbar();
            }

            return m_instance;
        }

        /// <summary>
        /// Обновление элементов тулбара в текущем состоянии
        /// </summary>
        public override void Update()
        {
            // Until the toolbar items exist there is nothing to refresh, so the commands keep
            // their previous targets.
            if (null == m_items)
                return;

            // The base state is refreshed first, and only then is the selection handed to the
            // rotation command.
            base.Update();

            setSizeArrows();
        }

        /// <summary>
        /// Создать команды для кнопок тул бара
        /// </summary>
        protected override void createCommand()
        {
            // The base commands are created first, so the shared buttons that specialCreate asks
            // the base for have their commands.
            base.createCommand();
            // The rotate button passes this field to createMyToolStripButton, so the field must be
            // set before specialCreate runs.
            m_changeRotationSizeArrowsCommand = new ChangeRotationSizeArrowsCommand();
        }

        /// <summary>
        /// Создать кнопки тулбара со списком размерных схем
        /// </summary>
        /// <returns>созданные кнопки тулбара</returns>
        protected override ToolStripItem[] specialCreate()
        {
            // The buttons appear in this order: stroke colour, line width, then rotation after its
            // own separator.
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
        /// Задать размерная схема как размерная схема текущих элементов, если такая имеется
        /// </summary>
        private void setSizeArrows()
        {
            // An empty or missing selection is passed on as null rather than as an empty list.
            List<SizeArrowBase> sArrows = null;
            if (null != m_elements && 0 != m_elements.Count)
            {
                sArrows = new List<SizeArrowBase>(m_elements.Count);
                for (int i = 0; i < m_elements.Count; i++)
                {
                    // Inserting at index i on a list that already holds i items appends, so the
                    // order of m_elements is kept.
                    sArrows.Insert(i, m_elements[i].Body as SizeArrowBase);
                }
            }
            // The command gets this list itself and not a copy.
            m_changeRotationSizeArrowsCommand.SArrows = sArrows;
        }

        /// <summary>
        /// Создать кнопку по выбору поворота
        /// </summary>
        /// <returns>созданная кнопка по выбору поворота</returns>
        private MyToolStripButton createRotateToolStripButton()
        {
            MyToolStripButton res = createMyToolStripButton(Resource.ROTATE, "rotate_cw.png",
                m_changeRotationSizeArrowsCommand);
            return res;
        }
    }
}
