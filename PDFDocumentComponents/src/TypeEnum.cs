namespace PDFDocumentComponents
{
    /// <summary>
    /// Whether a project has database support.
    /// </summary>
    public enum AdditionalProjectType
    {
        /// <summary>
        /// No database support
        /// </summary>
        NoDatabase,
        /// <summary>
        /// Database support
        /// </summary>
        Database
    }

    public enum AddDeleteColumnsCommandType
    {
        /// <summary>
        /// Adds the columns.
        /// </summary>
        AddColumns,
        /// <summary>
        /// Deletes the columns.
        /// </summary>
        DeleteColumns
    }

    public enum AddDeleteItemCommandType
    {
        /// <summary>
        /// Adds the element.
        /// </summary>
        AddElement,
        /// <summary>
        /// Adds the background.
        /// </summary>
        AddBackground,
        /// <summary>
        /// Deletes the element.
        /// </summary>
        DeleteElement,
        /// <summary>
        /// Deletes the background.
        /// </summary>
        DeleteBackground
    }

    public enum AddDeletePageCommandType
    {
        /// <summary>
        /// Adds the page.
        /// </summary>
        AddPage,
        /// <summary>
        /// Deletes the page.
        /// </summary>
        DeletePage
    }

    public enum AddDeleteRowsCommandType
    {
        /// <summary>
        /// Adds the rows.
        /// </summary>
        AddRows,
        /// <summary>
        /// Deletes the rows.
        /// </summary>
        DeleteRows
    }

    /// <summary>
    /// BOTH comes first, so default(FileType) is BOTH.
    /// </summary>
    public enum FileType
    {
        /// <summary>
        /// Both file types.
        /// </summary>
        BOTH,
        /// <summary>
        /// Xml file type.
        /// </summary>
        XML,
        /// <summary>
        /// Pdf file type.
        /// </summary>
        PDF,
        /// <summary>
        /// Cfp file type.
        /// </summary>
        CFP,
        /// <summary>
        /// Fdc files type.
        /// </summary>
        FDC,
        /// <summary>
        /// Pdt files type.
        /// </summary>
        PDT
    }

    /// <summary>
    /// None is the first member, so an uninitialised Category is None.
    /// </summary>
    public enum Category
    {
        None,
        General,
        Scientific,
        Custom,
        Text
    }

    /// <summary>
    /// Backward and Forward move an item one layer; ToBack and ToFront move it to the end of the
    /// layer order.
    /// </summary>
    public enum ChangeLayerCommandType
    {
        /// <summary>
        /// Backward layer.
        /// </summary>
        Backward,
        /// <summary>
        /// Forward layer.
        /// </summary>
        Forward,
        /// <summary>
        /// To back layer.
        /// </summary>
        ToBack,
        /// <summary>
        /// To front layer.
        /// </summary>
        ToFront
    }

    public enum CropingControlType
    {
        /// <summary>
        /// Thrids croping type.
        /// </summary>
        Thrids,
        /// <summary>
        /// Diagonal croping type.
        /// </summary>
        Diagonal,
        /// <summary>
        /// No rule croping type.
        /// </summary>
        NoRule,
        /// <summary>
        /// Golden section croping type.
        /// </summary>
        GoldenSection
    }

    /// <summary>
    /// Read is the default value of DocState.
    /// </summary>
    public enum DocState
    {
        /// <summary>
        /// Read access to file.
        /// </summary>
        Read,
        /// <summary>
        /// Write access to file.
        /// </summary>
        Write,
        /// <summary>
        /// Exporting and print to file.
        /// </summary>
        Print,
        /// <summary>
        /// No summary is given for Delete; its value is 3, following Print.
        /// </summary>
        Delete
    }

    /// <summary>
    /// None is the last member, not the default; default(DocumentViewType) is FlowLayout.
    /// </summary>
    public enum DocumentViewType
    {
        /// <summary>
        /// Flow layout.
        /// </summary>
        FlowLayout,
        /// <summary>
        /// Tabe control.
        /// </summary>
        Tab,
        /// <summary>
        /// Mean save in memory.
        /// </summary>
        None
    }

    /// <summary>
    /// The filter kind passed to ShowFiltersForm and IDockableAppView.FiltersShow. Gamma is the
    /// default value.
    /// </summary>
    public enum FiltersType
    {
        Gamma,
        Rotation,
        BrightnessContrast,
        RotationClockwise,
        Crop
    }
}
