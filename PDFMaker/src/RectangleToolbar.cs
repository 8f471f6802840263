using System;
using PDFDocumentComponents;
using System.Windows.Forms;
using PDFMaker.Properties;

namespace PDFMaker
{
    /// <summary>
    /// Класс для тулбара прямоугольника.
    /// </summary>
    class RectangleToolbar : ShapeToolbar
    {
        /// <summary>
        /// One instance is shared across the program and is created on the first call to
        /// Instance().
        /// </summary>
        private static RectangleToolbar m_instance;

        /// <summary>
        /// Конструктор, создающий экземпляр
        /// </summary>
        public RectangleToolbar()
        {
        }

        /// <summary>
        /// Свойство элемента, в случае задания содержащего прямоугольник
        /// </summary>
        public override UIElement UIElement
        {
            get { return base.UIElement; }
            set
            {
                // A null element is accepted and clears the selection.
                if (null != value)
                {
                    // Polygons are accepted as well as rectangles, so this one toolbar serves both
                    // shapes.
                    if (!(value.Body is RectangleBase || value.Body is PolygonBase))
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
                m_instance = new RectangleToolbar();
            }

            return m_instance;
        }


        /// <summary>
        /// Создать кнопки тулбара прямоугольника
        /// </summary>
        /// <returns>созданные кнопки тулбара</returns>
        protected override ToolStripItem[] specialCreate()
        {
            // There is no Update override here. The buttons rely only on the base commands, so the
            // base refresh alone keeps them current.
            return new ToolStripItem[]
            {
                createToolStripSeparator(),
                createIsFillToolStripButton(),
                createIsStrokeToolStripButton(),
                createFillColorToolStripButton(),
                createStrokeColorToolStripButton(),
                createLineWidthToolStripComboBox()
            };
        }
    }
}
