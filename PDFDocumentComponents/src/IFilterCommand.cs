using System;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Интерфейс IFilterCommand.
    /// </summary>
    public interface IFilterCommand
    {
        /// <summary>
        /// Occurs when [image element changed].
        /// </summary>
        event EventHandler ImageElementChanged;
    }
}
