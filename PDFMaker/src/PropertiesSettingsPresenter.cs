/*
 * Exposes the program's user-scoped Settings.Default values through the two presenter interfaces,
 * and Program.runApplication hands an instance of it to MainForm. Every property except ImageAbout
 * reads or writes the one synchronized Settings singleton, so an instance holds no state of its
 * own and any number of instances see the same values. A setter changes only the in-memory value.
 * Nothing reaches disk until Save is called, so any value changed after the last Save is lost when
 * the process exits. ImageAbout is the only read-only member, and it comes from the resource
 * bitmaps rather than from the settings.
 */
using System;
using System.Windows.Forms;
using PDFDocumentComponents;
using PDFMaker.Properties;

namespace PDFMaker
{
    /// <summary>
    /// Реализация интерфейса для настройки общих переменных программы.
    /// </summary>
    public class PropertiesSettingsPresenter : IPropertiesSettingsPresenter, IPropertiesDockFormsSettingsPresenter
    {
        /// <summary>
        /// Конструктор класса PropertiesSettingsPresenter.
        /// </summary>
        public PropertiesSettingsPresenter()
            : base()
        {

        }
        /// <summary>
        /// Показывать окно информации программы.
        /// </summary>
        public bool IsInformation
        {
            // Until a user value has been stored, ApplicationSettingsBase returns the attribute
            // default, which is true here.
            get
            {
                return Settings.Default.IsInformation;
            }
            // Like every setter in this class, this only updates the shared in-memory settings.
            // Save must run afterwards for the change to outlive the process.
            set
            {
                Settings.Default.IsInformation = value;
            }
        }
        /// <summary>
        /// Показывать окно информации программы при запуске.
        /// </summary>
        public bool IsInformationOnStart
        {
            // This flag is stored apart from IsInformation and defaults to false, so changing one
            // leaves the other as it was.
            get
            {
                return Settings.Default.IsInformationOnStart;
            }
            set
            {
                Settings.Default.IsInformationOnStart = value;
            }
        }
        /// <summary>
        /// Выделять поля цветом.
        /// </summary>
        public bool HighlightFields
        {
            // Defaults to false.
            get
            {
                return Settings.Default.HighlightFields;
            }
            set
            {
                Settings.Default.HighlightFields = value;
            }
        }
        /// <summary>
        /// Показывать сетку (линейку).
        /// </summary>
        public bool DrawGrid
        {
            // Defaults to false. It is kept separately from SnapGrid, so the grid can be hidden
            // while snapping stays on, or the other way round.
            get
            {
                return Settings.Default.DrawGrid;
            }
            set
            {
                Settings.Default.DrawGrid = value;
            }
        }
        /// <summary>
        /// Приклеивать (привязывать) элементы к линейке, и к линии сетки.
        /// </summary>
        public bool SnapGrid
        {
            // Defaults to false.
            get
            {
                return Settings.Default.SnapGrid;
            }
            set
            {
                Settings.Default.SnapGrid = value;
            }
        }
        /// <summary>
        /// Ширина линейки.
        /// </summary>
        public int GridWidth
        {
            // Defaults to 1.
            get
            {
                return Settings.Default.GridWidth;
            }
            // Any int is accepted, including zero or a negative value. There is no range check in
            // this class, so any limit must come from the caller.
            set
            {
                Settings.Default.GridWidth = value;
            }
        }
        /// <summary>
        /// Горизонтальный шаг разделения сетки.
        /// </summary>
        public int GridStepHorizontal
        {
            // Defaults to 10. It is stored separately from GridStepVertical, so changing the
            // horizontal step leaves the vertical one unchanged.
            get
            {
                return Settings.Default.GridStepHorizontal;
            }
            // Like GridWidth, this takes any int without a check. A zero step is stored as it is.
            set
            {
                Settings.Default.GridStepHorizontal = value;
            }
        }
        /// <summary>
        /// Вертикальный шаг разделения линейки.
        /// </summary>
        public int GridStepVertical
        {
            // Defaults to 10.
            get
            {
                return Settings.Default.GridStepVertical;
            }
            set
            {
                Settings.Default.GridStepVertical = value;
            }
        }
        /// <summary>
        /// Сопроводительный документ.
        /// </summary>
        public bool IsExplanatoryDocument
        {
            // Defaults to true.
            get
            {
                return Settings.Default.IsExplanatoryDocument;
            }
            set
            {
                Settings.Default.IsExplanatoryDocument = value;
            }
        }
        /// <summary>
        /// Автозагрузка.
        /// </summary>
        public bool IsAutolaunch
        {
            // Defaults to true.
            get
            {
                return Settings.Default.IsAutolaunch;
            }
            set
            {
                Settings.Default.IsAutolaunch = value;
            }
        }
        /// <summary>
        /// Признак URL.
        /// </summary>
        public bool IsURL
        {
            // Defaults to false.
            get
            {
                return Settings.Default.IsURL;
            }
            set
            {
                Settings.Default.IsURL = value;
            }
        }
        /// <summary>
        /// Сжатие файла.
        /// </summary>
        public int Compression
        {
            // The value is passed through as a plain int with a default of 0. No mapping to a
            // named level happens in this class.
            get
            {
                return Settings.Default.Compression;
            }
            set
            {
                Settings.Default.Compression = value;
            }
        }
        /// <summary>
        /// Версия pdf - файла.
        /// </summary>
        public int Version
        {
            // This is a plain int with a default of 1. Callers decide what each number means.
            get
            {
                return Settings.Default.Version;
            }
            set
            {
                Settings.Default.Version = value;
            }
        }
        /// <summary>
        /// Встраивание шрифтов.
        /// </summary>
        public int FontEmbedStyle
        {
            // This is a plain int with a default of 2. No interpretation happens here.
            get
            {
                return Settings.Default.FontEmbedStyle;
            }
            set
            {
                Settings.Default.FontEmbedStyle = value;
            }
        }
        /// <summary>
        /// Рабочая директория.
        /// </summary>
        public string WorkingDirectory
        {
            // The string is passed through unchanged. Whether the directory exists is not checked
            // here.
            get
            {
                return Settings.Default.WorkingDirectory;
            }
            set
            {
                Settings.Default.WorkingDirectory = value;
            }
        }
        /// <summary>
        /// Иконки меню маленького размера.
        /// </summary>
        public bool SmallIcons
        {
            // Defaults to false.
            get
            {
                return Settings.Default.SmallIcons;
            }
            set
            {
                Settings.Default.SmallIcons = value;
            }
        }
        /// <summary>
        /// Текст / иконка.
        /// </summary>
        public ToolStripItemDisplayStyle DisplayStyle
        {
            // The value is stored as the ToolStripItemDisplayStyle enum itself and defaults to
            // Image. A stored value is unboxed straight back to that enum type.
            get
            {
                return Settings.Default.DisplayStyle;
            }
            set
            {
                Settings.Default.DisplayStyle = value;
            }
        }
        /// <summary>
        /// Горизонтальный сплитер.
        /// </summary>
        public int LeftSplitPart
        {
            // Defaults to 177. The value is stored independently of RightSplitPart, and no
            // relation between the two is enforced here.
            get
            {
                return Settings.Default.LeftSplitPart;
            }
            set
            {
                Settings.Default.LeftSplitPart = value;
            }
        }
        /// <summary>
        /// Вертикальный сплитер.
        /// </summary>
        public int RightSplitPart
        {
            // Defaults to 1081.
            get
            {
                return Settings.Default.RightSplitPart;
            }
            set
            {
                Settings.Default.RightSplitPart = value;
            }
        }
        /// <summary>
        /// Показывать панель заполнения базы данных.
        /// </summary>
        public bool ShowFillingFromDatabasePanel
        {
            // Defaults to false.
            get
            {
                return Settings.Default.ShowFillingFromDatabasePanel;
            }
            set
            {
                Settings.Default.ShowFillingFromDatabasePanel = value;
            }
        }
        /// <summary>
        /// Изображение для информации.
        /// </summary>
        public System.Drawing.Bitmap ImageAbout
        {
            get
            {
                // This member has no setter and is not part of the settings, so Save neither
                // stores nor restores it.
                return Resource.pdfmaker_about;
            }
        }
        /// <summary>
        /// Печатать фон (пустые страницы).
        /// </summary>
        public bool PrintBackground
        {
            get
            {
                // Defaults to true.
                return Settings.Default.PrintBackground;
            }
            set
            {
                Settings.Default.PrintBackground = value;
            }
        }
        /// <summary>
        /// Печатать изображение страницы.
        /// </summary>
        public bool PrintAsImage
        {
            get
            {
                // Defaults to false. It is stored separately from PrintBackground, so both flags
                // may be true at once.
                return Settings.Default.PrintAsImage;
            }
            set
            {
                Settings.Default.PrintAsImage = value;
            }
        }
        /// <summary>
        /// Дата и время обновления базы данных.
        /// </summary>
        public string DatabaseUpdatingDateTime
        {
            get
            {
                // The value is kept as a string, not a DateTime, so any parsing or formatting is
                // left to the code that reads it.
                return Settings.Default.DatabaseUpdatingDateTime;
            }
            set
            {
                Settings.Default.DatabaseUpdatingDateTime = value;
            }
        }
        /// <summary>
        /// Язык обновления базы данных.
        /// </summary>
        public string DatabaseUpdatingLanguage
        {
            get
            {
                // This starts empty. Program.Main fills it only while it is still empty, using the
                // registry "Lang" value: "ru-ru" gives "Russian", "de-de" gives "German", and any
                // other value gives "English". A language already chosen is therefore never
                // overwritten at startup. If the registry key is missing, the read throws before
                // the assignment and the value stays empty.
                return Settings.Default.DatabaseUpdatingLanguage;
            }
            set
            {
                Settings.Default.DatabaseUpdatingLanguage = value;
            }
        }
        /// <summary>
        /// Фильтр диалога открытия файла.
        /// </summary>
        public int OpenDialogFilterIndex
        {
            get
            {
                // Defaults to 1.
                return Settings.Default.OpenDialogFilterIndex;
            }
            set
            {
                Settings.Default.OpenDialogFilterIndex = value;
            }
        }

        /// <summary>
        /// Сохранить данные.
        /// </summary>
        public void Save()
        {
            // This persists every user-scoped value, including the DatabaseUpdatingLanguage that
            // Program.Main may have set. Without this call, all changes made through the setters
            // are lost when the process exits.
            Settings.Default.Save();
        }
        /// <summary>
        /// Показывать окно форм.
        /// </summary>
        public bool FormsIsNotHidden
        {
            get
            {
                return Settings.Default.FormsIsHidden;
            }
            set
            {
                Settings.Default.FormsIsHidden = value;
            }
        }
        /// <summary>
        /// Показывать окно полки.
        /// </summary>
        public bool ShelfIsNotHidden
        {
            get
            {
                return Settings.Default.ShelfIsHidden;
            }
            set
            {
                Settings.Default.ShelfIsHidden = value;
            }
        }
        /// <summary>
        /// Показывать окно страниц.
        /// </summary>
        public bool PagesIsNotHidden
        {
            get
            {
                return Settings.Default.PagesIsHidden;
            }
            set
            {
                Settings.Default.PagesIsHidden = value;
            }
        }
        /// <summary>
        /// Показывать окно свойств выделенного элемента.
        /// </summary>
        public bool PropertiesIsNotHidden
        {
            get
            {
                return Settings.Default.PropertiesIsHidden;
            }
            set
            {
                Settings.Default.PropertiesIsHidden = value;
            }
        }
        /// <summary>
        /// Показывать окно для заполнения на основе связанных данных.
        /// </summary>
        public bool FillingFromDatabaseIsNotHidden
        {
            get
            {
                return Settings.Default.FillingFromDatabaseIsHidden;
            }
            set
            {
                Settings.Default.FillingFromDatabaseIsHidden = value;
            }
        }
        /// <summary>
        /// Показывать окно базы данных.
        /// </summary>
        public bool DatabaseViewIsHidden
        {
            // Defaults to true.
            get
            {
                return Settings.Default.DatabaseViewIsHidden;
            }
            set
            {
                Settings.Default.DatabaseViewIsHidden = value;
            }
        }
        /// <summary>
        /// Путь к папке с данными проекта.
        /// </summary>
        public string ProjectPath
        {
            get
            {
                // The path string is passed through unchanged, and it is not validated here.
                return Settings.Default.ProjectPath;
            }
            set
            {
                Settings.Default.ProjectPath = value;
            }
        }
    }
}
