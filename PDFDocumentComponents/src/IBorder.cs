using System.Drawing;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Интерфейс для всех рисуемых элементов.
    /// </summary>
    internal interface IBorder
    {
        /// <summary>
        /// Gets or sets the log zoom.
        /// </summary>
        /// <value>
        /// The log zoom.
        /// </value>
        float LogZoom { get; set; }

        /// <summary>
        /// Рисуем.
        /// </summary>
        /// <param name="graphics">Класс рисования</param>
        void Draw(Graphics graphics);
        /// <summary>
        /// Рисуем на определённом участке.
        /// </summary>
        /// <param name="graphics">Класс рисования</param>
        /// <param name="clipRect">Канва рисования с указанной начальной позицией по X и Y а так же высотой и шириной</param>
        void Draw(Graphics graphics, RectangleF clipRect);
        /// <summary>
        /// Рисуем по контуру.
        /// </summary>
        /// <param name="graphics">Класс рисования</param>
        /// <param name="contour">Указание 
        /// рисовать ли по контуру(значение логического типа)</param>
        void Draw(Graphics graphics, bool contour);
        /// <summary>
        /// Рисуем по контуру на определённом участке.
        /// </summary>
        /// <param name="graphics">Класс рисования</param>
        /// <param name="contour">Указание 
        /// рисовать ли по контуру(значение логического типа)</param>
        /// <param name="clipRect">Канва рисования с указанной начальной позицией по X и Y а так же высотой и шириной</param>
        void Draw(Graphics graphics, bool contour, RectangleF clipRect);

        /// <summary>
        /// Устанавлием местоположение курсора мыши, где позиция.
        /// </summary>
        /// <param name="mouseLocation">The mouse location.</param>
        void SetCursor(Point mouseLocation);
        /// <summary>
        /// Возвращает расположение в зависимости от местоположения курсора мыши.
        /// </summary>
        /// <param name="mouseLocation">The mouse location.</param>
        /// <returns>
        /// Расположение относительно границы
        /// </returns>
        Placement GetPlacement(Point mouseLocation);
        /// <summary>
        /// Получить не масштабированный недействительный прямоугольник для границы.
        /// </summary>
        /// <returns>Неправильная территория заданной границы</returns>
        RectangleF GetUnScaledInvalidRectForBorder();
   }
}
