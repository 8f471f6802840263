/*
 * Creates and refreshes the application, document and image layer menus, keeping the last instance
 * of each. Each menu is obtained from its class's Instance method and given the currently selected
 * document presenter. For a PhotoPilot project only the image layer menu is built or updated.
 * Otherwise boolean flags choose the app and document layers. The update methods act only on menus
 * that an earlier create call has stored.
 */
using System;

namespace PDFDocumentComponents
{
    public class ChangeableMenu
    {
        //Constructor
        public ChangeableMenu(MainAppPresenter appPresenter)
        {
            // A null presenter throws here, so later code can read the project type and selected
            // document presenter without a null check.
            if (appPresenter == null)
            {
               throw new ArgumentNullException("appPresenter");
            }

            this.mainAppPresenter = appPresenter;
        }

        /// <summary>
        /// Null until CreateMenu runs for a PhotoPilot project.
        /// </summary>
        public ImageLayerMenu ImageLayerMenu
        {
            get
            {
                return this.imageLayerMenu;
            }
        }

        public AppLayerMenu AppLayerMenu
        {
            get
            {
                return this.appLayerMenu;
            }
        }

        public DocLayerMenu DocLayerMenu
        {
            get
            {
                return this.docLayerMenu;
            }
        }

        // Create Menu in App and Doc Layer
        public void CreateMenu(bool app, bool doc, bool page, bool elem)
        {
            // The project type overrides the flags. For PhotoPilot only the image layer menu is
            // built, and app and doc are ignored.
            if (this.mainAppPresenter.Project == ProjectType.PhotoPilot)
            {
                this.CreateImageLayerMenu();
                return;
            }

            // The two flags are independent; passing both builds both menus, and passing neither
            // builds none.
            if (app)
            {
                this.CreateAppLayerMenu();
            }
            if (doc)
            {
                this.CreateDocLayerMenu();
            }
        }

        // Update Menu in App and Doc Layer
        public void UpdateMenu(bool app, bool doc, bool page, bool elem)
        {
            // Same project override as CreateMenu, so for PhotoPilot an update never touches the
            // app or doc layer menus.
            if (this.mainAppPresenter.Project == ProjectType.PhotoPilot)
            {
                this.UpdateImageLayerMenu();
                return;
            }

            if (app)
            {
                this.UpdateAppLayerMenu();
            }
            if (doc)
            {
                this.UpdateDocLayerMenu();
            }
            // A page change also refreshes the document layer menu. Excluding doc avoids a second
            // refresh when doc and page are both true. For example doc=false, page=true updates it
            // once, and doc=true, page=true also updates it once.
            if (page && !doc)
            {
                this.UpdateDocLayerMenu();
            }
        }

        /// <summary>
        /// Each menu is asked to check its item states only if it has been created. The image layer
        /// menu can be null here while the other two are set, or the reverse.
        /// </summary>
        public void CheckItemsStates()
        {
            if (this.AppLayerMenu != null)
            {
                this.AppLayerMenu.CheckItemsStates();
            }

            if (this.DocLayerMenu != null)
            {
                this.DocLayerMenu.CheckItemsStates();
            }

            if (this.ImageLayerMenu != null)
            {
                this.ImageLayerMenu.CheckItemsStates();
            }
        }

        private DocumentPresenter SelectedDocumentPresenter()
        {
            DocumentPresenter selectedDocumentPresenter = this.mainAppPresenter.SelectedDocumentPresenter;
            return selectedDocumentPresenter;
        }

        private void CreateImageLayerMenu()
        {
            ImageLayerMenu imageLayerMenu = ImageLayerMenu.Instance(this.mainAppPresenter);
            DocumentPresenter documentPresenter = this.SelectedDocumentPresenter();
            if (documentPresenter != null)
            {
                // If no document is selected, the image layer menu keeps whatever document
                // presenter it already had.
                imageLayerMenu.DocumentPresenter = documentPresenter;
            }
            this.imageLayerMenu = imageLayerMenu;
        }

        private void CreateAppLayerMenu()
        {
            AppLayerMenu appLayerMenu = PDFDocumentComponents.AppLayerMenu.Instance(this.mainAppPresenter);
            DocumentPresenter documentPresenter = this.SelectedDocumentPresenter();
            // Unlike the image layer, the app layer menu is given the selected presenter even when
            // that is null.
            appLayerMenu.DocumentPresenter = documentPresenter;
            this.appLayerMenu = appLayerMenu;
        }

        private void CreateDocLayerMenu()
        {
            DocLayerMenu docLayerMenu = PDFDocumentComponents.DocLayerMenu.Instance(this.mainAppPresenter);
            DocumentPresenter documentPresenter = this.SelectedDocumentPresenter();
            docLayerMenu.DocumentPresenter = documentPresenter;
            this.docLayerMenu = docLayerMenu;
        }

        private void UpdateImageLayerMenu()
        {
            // Does nothing until CreateMenu has built the image layer menu; update never creates
            // it.
            if (this.imageLayerMenu == null)
            {
                return;
            }

            DocumentPresenter documentPresenter = this.SelectedDocumentPresenter();
            if (documentPresenter != null)
            {
                this.imageLayerMenu.DocumentPresenter = documentPresenter;
            }
            this.imageLayerMenu.Update();
        }

        private void UpdateAppLayerMenu()
        {
            if (this.appLayerMenu == null)
            {
                return;
            }

            DocumentPresenter documentPresenter = this.SelectedDocumentPresenter();
            this.appLayerMenu.DocumentPresenter = documentPresenter;
            // The document presenter is set before Update, so the refresh reads the current
            // selection.
            this.appLayerMenu.Update();
        }

        private void UpdateDocLayerMenu()
        {
            if (this.docLayerMenu == null)
            {
                return;
            }

            DocumentPresenter documentPresenter = this.SelectedDocumentPresenter();
            this.docLayerMenu.DocumentPresenter = documentPresenter;
            this.docLayerMenu.Update();
        }

        /// <summary>
        /// The three menu fields are written only by the create methods and read by the update
        /// methods and CheckItemsStates.
        /// </summary>
        AppLayerMenu appLayerMenu;

        DocLayerMenu docLayerMenu;

        ImageLayerMenu imageLayerMenu;

        MainAppPresenter mainAppPresenter;
    }
}
