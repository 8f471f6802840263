/*
 * Gives shared components access to the application's user settings through two presenter
 * interfaces, with one object serving both. Every property except ImageAbout reads or writes the
 * matching entry of Properties.Settings.Default, so all instances see the same values. Setters
 * change only the in-memory settings until Save is called, and Save then persists every entry at
 * once. ImageAbout is read-only and comes from embedded resources rather than settings. No
 * property validates or converts its value, so whatever a caller writes is stored as given and
 * read back unchanged.
 */
using PDFDocumentComponents;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FormPilotHome
{
  /// <summary>
  /// Implementing both interfaces on one class lets a single instance back both the general
  /// settings and the dock-form settings.
  /// </summary>
  public class PropertiesSettingsPresenter
    : IPropertiesSettingsPresenter
    , IPropertiesDockFormsSettingsPresenter
  {
    public PropertiesSettingsPresenter()
    {
    }

    /// <summary>
    /// The information flags and the grid flags that follow are stored as plain booleans and passed
    /// through unchanged.
    /// </summary>
    public bool IsInformation
    {
      get { return Properties.Settings.Default.IsInformation; }
      set { Properties.Settings.Default.IsInformation = value; }
    }

    public bool IsInformationOnStart
    {
      get { return Properties.Settings.Default.IsInformationOnStart; }
      set { Properties.Settings.Default.IsInformationOnStart = value; }
    }

    public bool HighlightFields
    {
      get { return Properties.Settings.Default.HighlightFields; }
      set { Properties.Settings.Default.HighlightFields = value; }
    }

    public bool DrawGrid
    {
      get { return Properties.Settings.Default.DrawGrid; }
      set { Properties.Settings.Default.DrawGrid = value; }
    }

    public bool SnapGrid
    {
      get { return Properties.Settings.Default.SnapGrid; }
      set { Properties.Settings.Default.SnapGrid = value; }
    }

    /// <summary>
    /// Grid width and step sizes are plain ints with no range check here, so zero or negative
    /// values are kept as written.
    /// </summary>
    public int GridWidth
    {
      get { return Properties.Settings.Default.GridWidth; }
      set { Properties.Settings.Default.GridWidth = value; }
    }

    public int GridStepHorizontal
    {
      get { return Properties.Settings.Default.GridStepHorizontal; }
      set { Properties.Settings.Default.GridStepHorizontal = value; }
    }

    public int GridStepVertical
    {
      get { return Properties.Settings.Default.GridStepVertical; }
      set { Properties.Settings.Default.GridStepVertical = value; }
    }

    public bool IsExplanatoryDocument
    {
      get { return Properties.Settings.Default.IsExplanatoryDocument; }
      set { Properties.Settings.Default.IsExplanatoryDocument = value; }
    }

    public bool IsAutolaunch
    {
      get { return Properties.Settings.Default.IsAutolaunch; }
      set { Properties.Settings.Default.IsAutolaunch = value; }
    }

    public bool IsURL
    {
      get { return Properties.Settings.Default.IsURL; }
      set { Properties.Settings.Default.IsURL = value; }
    }

    /// <summary>
    /// Compression is stored as an int, and the class does not limit its range.
    /// </summary>
    public int Compression
    {
      get { return Properties.Settings.Default.Compression; }
      set { Properties.Settings.Default.Compression = value; }
    }

    // Версия cоздаваемого документа.
    public int Version
    {
      // The version number is stored as an int and passed through without any check against
      // supported values.
      get { return Properties.Settings.Default.Version; }
      set { Properties.Settings.Default.Version = value; }
    }

    // Стиль встраивания шрифтов.
    public int FontEmbedStyle
    {
      // The embedding style is stored as an int, and the class does not define what each value
      // means.
      get { return Properties.Settings.Default.FontEmbedStyle; }
      set { Properties.Settings.Default.FontEmbedStyle = value; }
    }

    // Рабочий каталог.
    public string WorkingDirectory
    {
      // The directory is kept as a string, and the class does not check whether the path exists.
      get { return Properties.Settings.Default.WorkingDirectory; }
      set { Properties.Settings.Default.WorkingDirectory = value; }
    }

    public bool SmallIcons
    {
      get { return Properties.Settings.Default.SmallIcons; }
      set { Properties.Settings.Default.SmallIcons = value; }
    }

    public ToolStripItemDisplayStyle DisplayStyle
    {
      // The setting holds the ToolStripItemDisplayStyle enum directly, so no conversion happens
      // here.
      get { return Properties.Settings.Default.DisplayStyle; }
      set { Properties.Settings.Default.DisplayStyle = value; }
    }

    public int LeftSplitPart
    {
      // The two split sizes are independent ints, and the class does not check that they agree
      // with each other.
      get { return Properties.Settings.Default.LeftSplitPart; }
      set { Properties.Settings.Default.LeftSplitPart = value; }
    }

    public int RightSplitPart
    {
      get { return Properties.Settings.Default.RightSplitPart; }
      set { Properties.Settings.Default.RightSplitPart = value; }
    }

    public bool ShowFillingFromDatabasePanel
    {
      get { return Properties.Settings.Default.ShowFillingFromDatabasePanel; }
      set { Properties.Settings.Default.ShowFillingFromDatabasePanel = value; }
    }

    public Bitmap ImageAbout
    {
      // Has no setter, and no settings entry backs it; each read returns the embedded logo
      // resource.
      get { return Properties.Resource.logoHome; }
    }

    public bool PrintBackground
    {
      // The print options are plain booleans stored in settings.
      get { return Properties.Settings.Default.PrintBackground; }
      set { Properties.Settings.Default.PrintBackground = value; }
    }

    public bool PrintAsImage
    {
      get { return Properties.Settings.Default.PrintAsImage; }
      set { Properties.Settings.Default.PrintAsImage = value; }
    }

    public string DatabaseUpdatingDateTime
    {
      // The date and time are stored as a string and never parsed here, so their format depends
      // entirely on the caller.
      get { return Properties.Settings.Default.DatabaseUpdatingDateTime; }
      set { Properties.Settings.Default.DatabaseUpdatingDateTime = value; }
    }

    public string DatabaseUpdatingLanguage
    {
      get { return Properties.Settings.Default.DatabaseUpdatingLanguage; }
      set { Properties.Settings.Default.DatabaseUpdatingLanguage = value; }
    }

    public int OpenDialogFilterIndex
    {
      // The filter index is stored as given, and the class does not check it against the filters
      // in the dialog.
      get { return Properties.Settings.Default.OpenDialogFilterIndex; }
      set { Properties.Settings.Default.OpenDialogFilterIndex = value; }
    }

    public void Save()
    {
      // Writes every in-memory setting change to storage; values set during a session but never
      // saved are not persisted.
      Properties.Settings.Default.Save();
    }


    public bool FormsIsNotHidden
    {
      // The dock-form visibility properties from here on read and write the settings entries named
      // in their accessors, with each value passed through unchanged.
      get { return Properties.Settings.Default.FormsIsHidden; }
      set { Properties.Settings.Default.FormsIsHidden = value; }
    }

    public bool ShelfIsNotHidden
    {
      get { return Properties.Settings.Default.ShelfIsHidden; }
      set { Properties.Settings.Default.ShelfIsHidden = value; }
    }

    public bool PagesIsNotHidden
    {
      get { return Properties.Settings.Default.PagesIsHidden; }
      set { Properties.Settings.Default.PagesIsHidden = value; }
    }

    public bool PropertiesIsNotHidden
    {
      get { return Properties.Settings.Default.PropertiesIsHidden; }
      set { Properties.Settings.Default.PropertiesIsHidden = value; }
    }

    public bool FillingFromDatabaseIsNotHidden
    {
      get { return Properties.Settings.Default.FillingFromDatabaseIsHidden; }
      set { Properties.Settings.Default.FillingFromDatabaseIsHidden = value; }
    }

    public bool DatabaseViewIsHidden
    {
      get { return Properties.Settings.Default.DatabaseViewIsHidden; }
      set { Properties.Settings.Default.DatabaseViewIsHidden = value; }
    }

    public string ProjectPath {
      // The path is stored as a string with no check.
      get { return Properties.Settings.Default.ProjectPath; }
      set { Properties.Settings.Default.ProjectPath = value; }
    }
  }
}
