/*
 * Declares what a main application window offers its callers. It raises data-less change events
 * and exposes read-only state about the open documents, the selected tab and the database panels.
 * It also has commands to create, open, save and close documents and projects, switch views and
 * tabs, and restyle the toolbar. Because it extends IDockableAppView, any implementation also has
 * to provide that interface's members.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using WeifenLuo.WinFormsUI.Docking;

using PDFDocumentComponents;

namespace PDFDocumentComponents
{
    public interface IMainAppView : IDockableAppView
    {
        /// <summary>
        /// These events all use plain EventHandler, so they carry no data; handlers must read the
        /// new state back from properties such as DocumentViewType, SelectedTabType or
        /// DocumentPresentersList.
        /// </summary>
        event EventHandler OnDocumentViewChanged;
        event EventHandler OnDocumentChanged;
        event EventHandler OnDatabaseTabPageViewStateChanged;
        event EventHandler OnDocumentsCountChanged;
        event EventHandler OnSelectedTabChanged;

        DocumentPresenter SelectedDocumentPresenter { get; }
        DocumentViewType DocumentViewType { get; }
        ToolbarCustomization ToolbarCustomization { get; set; }

        /// <summary>
        /// IsDisposed, Icon, Handle, Activate, Focus and Close match the signatures of Form
        /// members, so a Form subclass can satisfy them with its inherited public members.
        /// </summary>
        bool IsDisposed { get; }
        Icon Icon { get; set; }
        bool IsDatabaseOpened { get; set; }
        bool IsFillingFromDatabasePanelOpened { get; }
        List<string> OpenedDocuments { get; }
        IntPtr Handle { get; }

        TabType SelectedTabType { get; }
        List<DocumentPresenter> DocumentPresentersList { get; }

        void OpenForms();
        void PutElementOnShelf(UIElement element);
        void PutElementsOnShelf(List<UIElement> elements);
        void SetSelectedDocument(int index);
        void OpenFillingFromDatabasePanel();
        void CloseFillingFromDatabasePanel();

        void OpenDatabaseTab();
        void CloseDatabaseTab();

        void AddNewDocumentIfNeed();
        /// <summary>
        /// Only CreateDocument and CreateDocumentFromFile return the new GraphicsDocument; the
        /// background and PDF variants return void, so callers needing the result must use the
        /// returning methods.
        /// </summary>
        GraphicsDocument CreateDocument();
        void CreateDocumentWithBackground(GraphicsImage image);
        void CreateDocumentFromPDF(string fileName);
        GraphicsDocument CreateDocumentFromFile(string fileName);
        void CloseDocument();
        bool ContainsThatTempFileName(string tempFileName);
        bool OpenUserProject(string fileName);
        void SaveUserProject(string fileName);
        void SetFormTitle();
        void UpdateLastOpenedFile();
        bool IsCurrentFile(string file);
        void SetDocumentView(DocumentViewType type);
        void SetActive(DocumentPresenter docPresenter);
        void RaiseCmdKey(Keys keyData);
        void UpdateToolbarImageList();
        void UpdateToolbarDisplayStyle();
        void SelectImage(GraphicsImage image);
        void Activate();
        bool Focus();
        void Close();
    }
}
