using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Класс для локализации
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event)]
    public class LocalisedDisplayNameAttribute : DisplayNameAttribute
    {
        #region Конструкторы

        /// <summary>
        /// Создает экземпляр класса <see cref="LocalisedDisplayNameAttribute"/> (resourceName).
        /// </summary>
        /// <param name="resourceName">Имя ресурса.</param>
        public LocalisedDisplayNameAttribute(string resourceName)
            : base(GetMessageFromResource(resourceName))
        {
        }
        #endregion

        #region Методы

        /// <summary>
        /// Получает Message из ресурса.
        /// </summary>
        /// <param name="resourceName">Имя ресурса.</param>
        /// <returns>
        /// Имя ресурса. 
        /// </returns>
        private static string GetMessageFromResource(string resourceName)
        {
            // Looked up when the attribute instance is created, in Resource.Culture as it is at
            // that moment. A null culture means the current UI culture. A name missing from the
            // resources gives null.
            return Properties.Resource.ResourceManager.GetString(resourceName, Properties.Resource.Culture);
        }
        #endregion
    }
}
