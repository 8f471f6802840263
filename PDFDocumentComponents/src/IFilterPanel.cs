using System;
using System.Drawing;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Интерфейс IFilterPanel
    /// </summary>
    public interface IFilterPanel
    {
        /// <summary>
        /// Occurs when [image changed].
        /// </summary>
        event EventHandler ImageChanged;
        /// <summary>
        /// Occurs when [cancel image changed].
        /// </summary>
        event EventHandler CancelImageChanged;
        /// <summary>
        /// Occurs when [apply image changed].
        /// </summary>
        event EventHandler ApplyImageChanged;

        /// <summary>
        /// Sets the image.
        /// </summary>
        Bitmap Image { set; }

        /// <summary>
        /// Применяет фильтр.
        /// </summary>
        /// <returns>Битмап после применения фильтра.</returns>
        Bitmap ApplyFilter();
    }
}
