/*
 * Exercises the document presenter on a real form and the main window's menus. Each form test
 * builds a two-page graphics document and opens it through TestSupport.Open. It then checks the
 * page presenters, tab selection, reordering pages by dragging tabs, and undo of an added element.
 * The edition test runs EditionProbe through TestSupport.InDomain once per edition flag. It
 * compares the collected menu captions with resource strings. Every form is disposed by its using
 * block, so no control outlives its test.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using PDFDocumentComponents;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The document presenter over its tab view, and the main window of both editions.
    /// </summary>
    public class PresenterTests
    {
        /// <summary>
        /// Callers expect two pages here: the first comes with the constructor, which is given zero
        /// width and height, and the second is the 400 by 300 page added by NewPage.
        /// </summary>
        private static GraphicsDocument twoPages()
        {
            GraphicsDocument document = new GraphicsDocument(DocumentBase.Resolution, 0, 0, false);
            document.NewPage(DocumentBase.Resolution, 400, 300, false);
            return document;
        }

        [Fact]
        public void PresenterMakesOnePagePresenterPerPageAndFollowsTheSelectedPage()
        {
            using (Form form = new Form())
            {
                GraphicsDocument document = twoPages();
                DocumentPresenter presenter = TestSupport.Open(form, document);
                int changes = 0;
                // Counting the raised events lets the test prove that one assignment of the index
                // fires exactly one change.
                presenter.SelectedPageIndexChanged += delegate { changes++; };

                // There is one presenter per page, in page order, so index 1 wraps the document's
                // second page object itself.
                Assert.Equal(2, presenter.PagePresenters.Length);
                Assert.Same(document.GetPage(1), presenter.PagePresenters[1].Page);
                Assert.Equal(0, presenter.SelectedPageIndex);
                Assert.Same(presenter.PagePresenters[0], presenter.GetCurrentPagePresenter());

                // Setting the index must also move the tab view's selection and the current
                // presenter, not only raise the event.
                presenter.SelectedPageIndex = 1;
                Assert.Equal(1, changes);
                Assert.Equal(1, presenter.DocumentView.SelectedIndex);
                Assert.Same(presenter.PagePresenters[1], presenter.GetCurrentPagePresenter());
                // Looking a presenter up by page object must give the same instance as looking it
                // up by index.
                Assert.Same(presenter.PagePresenters[1], presenter.GetPagePresenter(document.GetPage(1)));
            }
        }

        [Fact]
        public void DraggingAPageTabReordersTheDocumentAndItsPresenters()
        {
            using (Form form = new Form())
            {
                GraphicsDocument document = twoPages();
                PageBase first = document.GetPage(0);
                PageBase second = document.GetPage(1);
                DocumentPresenter presenter = TestSupport.Open(form, document);
                // Find searches the form's controls for the tab control that Open placed there.
                DraggingTabControl tabs = TestSupport.Find<DraggingTabControl>(form);

                // The first tab is dragged over the second: the press records the tabs' bounds
                // (DoDragDrop itself waits for a real mouse), the drag data holds the tab.
                List<System.Drawing.RectangleF> bounds = (List<System.Drawing.RectangleF>)typeof(DraggingTabControl)
                    .GetField("_tabRects", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tabs);
                // The bounds are filled by hand, in tab order, so that the drag-over handler can
                // map the screen point to tab 1.
                bounds.Add(tabs.GetTabRect(0));
                bounds.Add(tabs.GetTabRect(1));
                // The point lies 3 pixels inside the second tab's top-left corner. It is converted
                // to screen coordinates because DragEventArgs carries screen positions.
                System.Drawing.Point over = tabs.PointToScreen(System.Drawing.Point.Round(tabs.GetTabRect(1).Location) + new System.Drawing.Size(3, 3));
                // Calls the non-public drag-over handler directly, with the first tab page as drag
                // data and no effect set yet.
                typeof(DraggingTabControl).GetMethod("OnDragOver", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(tabs, new object[] { new DragEventArgs(new DataObject(tabs.TabPages[0]), 0, over.X, over.Y, DragDropEffects.All, DragDropEffects.None) });

                // Hovering alone is enough to swap the pages in the document. The presenters
                // follow, and the selection moves with the dragged page to index 1.
                Assert.Same(second, document.GetPage(0));
                Assert.Same(first, document.GetPage(1));
                Assert.Same(first, presenter.PagePresenters[1].Page);
                Assert.Equal(1, presenter.SelectedPageIndex);
            }
        }

        [Fact]
        public void ElementAddedThroughThePresenterIsUndoneByItsHistory()
        {
            using (Form form = new Form())
            {
                GraphicsDocument document = twoPages();
                DocumentPresenter presenter = TestSupport.Open(form, document);
                GraphicsPage page = (GraphicsPage)document.GetPage(0);

                // The element goes onto the selected page, page 0 here, and the command is
                // recorded in CommandsHistory.
                presenter.AddElement(new GraphicsRectangle());
                Assert.Equal(1, page.ElementsCount);

                // Undo removes the element and Redo puts it back on the same page object.
                presenter.CommandsHistory.Undo();
                Assert.Equal(0, page.ElementsCount);
                presenter.CommandsHistory.Redo();
                Assert.Equal(1, page.ElementsCount);
            }
        }

        /// <summary>
        /// Builds the main window as a start does, in its own application domain, because the
        /// menus are shared per process; returns the captions of the File and View menus.
        /// </summary>
        public class EditionProbe : MarshalByRefObject
        {
            /// <summary>
            /// Only one level of drop-down items is collected, so items of nested submenus are left
            /// out. The cast assumes every top-level item is a ToolStripMenuItem.
            /// </summary>
            public string[] MenuTexts(bool home)
            {
                List<string> texts = new List<string>();
                // The empty second argument opens the window without a file. The form is disposed
                // before the captions are returned.
                using (MainForm form = TestSupport.NewMainForm(home, ""))
                {
                    foreach (ToolStripItem menu in form.MainMenuStrip.Items)
                    {
                        foreach (ToolStripItem item in ((ToolStripMenuItem)menu).DropDownItems)
                        {
                            texts.Add(item.Text);
                        }
                    }
                }
                return texts.ToArray();
            }
        }

        private static string[] menuTexts(bool home)
        {
            // Runs the probe through InDomain under the name "edition" and hands back its caption
            // array.
            return TestSupport.InDomain("edition", (EditionProbe probe) => probe.MenuTexts(home));
        }

        [Fact]
        public void MainWindowOfEachEditionOffersItsOwnMenuItems()
        {
            // The flag true builds the home edition and false the other one. The assertions below
            // show that the save-as-form, forms and properties items appear only with true, while
            // the shelf appears in both.
            string[] home = menuTexts(true);
            string[] maker = menuTexts(false);
            string saveAsForm = PDFDocumentComponents.Properties.Resource.SAVEASFORM_MENU;
            string forms = PDFDocumentComponents.Properties.Resource.FORMS_MENU;
            string properties = PDFDocumentComponents.Properties.Resource.PROPERTIES_MENU;
            string shelf = PDFDocumentComponents.Properties.Resource.SHELF_MENU;
            string database = PDFDocumentComponents.Properties.Resource.DATABASE;

            Assert.Contains(saveAsForm, home);
            Assert.Contains(forms, home);
            Assert.Contains(properties, home);
            Assert.Contains(shelf, home);

            Assert.DoesNotContain(saveAsForm, maker);
            Assert.DoesNotContain(forms, maker);
            Assert.DoesNotContain(properties, maker);
            Assert.Contains(shelf, maker);

            // Neither edition offers the database item.
            Assert.DoesNotContain(database, home);
            Assert.DoesNotContain(database, maker);
        }
    }
}
