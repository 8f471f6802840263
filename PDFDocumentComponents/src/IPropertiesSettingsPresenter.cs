/*
 * Extends the panel-visibility settings with editor, grid, PDF output, toolbar, layout, printing
 * and database-update settings. Every property can be set, except the read-only ImageAbout bitmap.
 * Save is the only method, and it is the point where an implementation can persist the values
 * assigned through the setters.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using AForge.Imaging.Filters;

using PDFDocumentComponents;

namespace PDFDocumentComponents
{
    public interface IPropertiesSettingsPresenter : IPropertiesDockFormsSettingsPresenter
    {
        bool IsInformation { get; set; }
        bool HighlightFields { get; set; }
        bool DrawGrid { get; set; }
        bool SnapGrid { get; set; }
        int GridWidth { get; set; }
        int GridStepHorizontal { get; set; }
        int GridStepVertical { get; set; }
        bool IsExplanatoryDocument { get; set; }
        bool IsAutolaunch { get; set; }
        bool IsURL { get; set; }
        int Compression { get; set; }
        int Version { get; set; }
        int FontEmbedStyle { get; set; }
        string WorkingDirectory { get; set; }
        bool SmallIcons { get; set; }
        /// <summary>
        /// This uses the WinForms ToolStripItemDisplayStyle, so its values (None, Text, Image,
        /// ImageAndText) can be assigned directly to toolbar items.
        /// </summary>
        ToolStripItemDisplayStyle DisplayStyle { get; set; }
        int LeftSplitPart { get; set; }
        int RightSplitPart { get; set; }

        //FillingFromDatabase
        bool ShowFillingFromDatabasePanel { get; set; }
 
        //About
        Bitmap ImageAbout { get; }

        //print bg
        bool PrintBackground { get; set; }
        bool IsInformationOnStart { get; set; }

        //database
        string DatabaseUpdatingDateTime { get; set; }
        string DatabaseUpdatingLanguage { get; set; }

        int OpenDialogFilterIndex { get; set; }

        bool PrintAsImage { get; set; }

        void Save();
    }
}
