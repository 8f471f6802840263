/*
 * Builds and refreshes the menu objects for one main form, chosen by flag groups. CreateMenu gets
 * each menu's instance and hands the file and view menus the form and the edit and document menus
 * the current document; the options and help menus get neither. UpdateMenu later sends the same
 * form or a freshly read document and calls Update, but only on menus already created, so
 * CreateMenu must run first with matching flags. The document is read from the form's DocumentView
 * at call time and is null when there is no view.
 */
using System;
using PDFDocumentComponents;

namespace PDFMaker
{
    class ChangeableMenu
    {
        private FileMenu m_fileMenu = null;
        private ViewMenu m_viewMenu = null;
        private EditMenu m_editMenu = null;
        private DocumentMenu m_documentMenu = null;
        private OptionsMenu m_optionsMenu = null;
        private HelpMenu m_helpMenu = null;
        private MainForm m_form;
        private bool m_allowEditDocument = false;
        
        public ChangeableMenu(MainForm form)
        {
            // getDocument and the create and update helpers all dereference the form, so it is
            // required up front.
            if (null == form) throw new System.ArgumentNullException("form");
            m_form = form;
        }

        public FileMenu FileMenu
        {
            get { return m_fileMenu; }
        }

        public ViewMenu ViewMenu
        {
            get { return m_viewMenu; }
        }

        public EditMenu EditMenu
        {
            get { return m_editMenu; }
        }

        public DocumentMenu DocumentMenu
        {
            get { return m_documentMenu; }
        }

        public OptionsMenu OptionsMenu
        {
            get { return m_optionsMenu; }
        }

        public HelpMenu HelpMenu
        {
            get { return m_helpMenu; }
        }

        public bool AllowEditDocument
        {
            get { return m_allowEditDocument; }
            set { m_allowEditDocument = value; }
        }

        /// <summary>
        /// Only the app flag (file, view, options, help) and the doc flag (edit, document) select
        /// menus; the page and elem flags select none.
        /// </summary>
        public void CreateMenu(bool app, bool doc, bool page, bool elem)
        {
            if (app)
            {
                createFileMenu();
                createViewMenu();
                createOptionsMenu();
                createHelpMenu();
            }

            if (doc)
            {
                createEditMenu();
                createDocumentMenu();
            }

            if (page) { }
            
            if (elem) { }
        }

        /// <summary>
        /// The app flag refreshes only the file and view menus, not options or help. Example:
        /// UpdateMenu(false, true, false, false) reads the document once for each of the edit and
        /// document menus, then calls Update on them.
        /// </summary>
        public void UpdateMenu(bool app, bool doc, bool page, bool elem)
        {
            if (app)
            {
                updateFileMenu();
                updateViewMenu();
            }

            if (doc)
            {
                updateEditMenu();
                updateDocumentMenu();
            }

            if (page) { }

            if (elem) { }
        }

        private GraphicsDocument getDocument()
        {
            // With no DocumentView there is no document, so the edit and document menus receive
            // null.
            if (null == m_form.DocumentView) return null;
            GraphicsDocument document = m_form.DocumentView.Document;
            return document;
        }

        private void createFileMenu()
        {
            FileMenu fileMenu = FileMenu.Instance();
            fileMenu.Form = m_form;
            m_fileMenu = fileMenu;
        }

        private void createViewMenu()
        {
            ViewMenu viewMenu = ViewMenu.Instance();
            viewMenu.Form = m_form;
            m_viewMenu = viewMenu;
        }

        private void createEditMenu()
        {
            EditMenu editMenu = EditMenu.Instance();
            editMenu.Document = getDocument();
            m_editMenu = editMenu;
        }

        private void createDocumentMenu()
        {
            DocumentMenu documentMenu = DocumentMenu.Instance();
            documentMenu.Document = getDocument();
            m_documentMenu = documentMenu;
        }

        private void createOptionsMenu()
        {
            OptionsMenu optionsMenu = OptionsMenu.Instance();
            m_optionsMenu = optionsMenu;
        }

        private void createHelpMenu()
        {
            HelpMenu helpMenu = HelpMenu.Instance();
            m_helpMenu = helpMenu;
        }

        private void updateFileMenu()
        {
            if (null==m_fileMenu) return;
            m_fileMenu.Form = m_form;
            m_fileMenu.Update();
        }

        private void updateViewMenu()
        {
            if (null==m_viewMenu) return;
            m_viewMenu.Form = m_form;
            m_viewMenu.Update();
        }

        private void updateEditMenu()
        {
            // A menu that CreateMenu never built is skipped here rather than created.
            if (null==m_editMenu) return;
            // Reading the document again lets the menu follow the view's current document after it
            // changes.
            m_editMenu.Document = getDocument();
            m_editMenu.Update();
        }

        private void updateDocumentMenu()
        {
            if (null == m_documentMenu) return;
            m_documentMenu.Document = getDocument();
            m_documentMenu.Update();
        }
    }
}
