/*
 * Shows stored graphics as a list that the user can drag from, drop onto, rename and delete. A
 * GraphicsShelf model is kept in step with the ListView items, so that list item n always stands
 * for shelf element n; rename and delete rely on this when they look elements up by index. Open
 * reads the model from shelf.xml in the shelf folder and lists it, and Save points image bodies at
 * the shelf folder and writes the model back. Drops and the Put methods add to the model first and
 * then append a list item. MainAppPresenter must be set before anything is added, since adding
 * reads the project type from it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace PDFDocumentComponents
{
    public class Shelf : ListView
    {
        #region Fields

        //maximal length of an element's text
        private const int CONST_TEXT_LENGTH = 15;

        //path separator
        private const string CONST_SLASH = "\\";

        //appPresenter
        private MainAppPresenter             m_appPresenter;

        //file to save shelf
        private string                       m_fileForSave;

        //shelf data
        private GraphicsShelf                m_graphicsShelf;

        //contextMenu
        private ContextMenu                  m_contextMenu;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public Shelf()
        {
            // The save file sits in the shelf folder under a fixed name. ClearShelfFolder spares
            // any file whose path contains that name.
            m_fileForSave = FolderPath.GetShelfFolderPath() + "\\" + "shelf.xml";
            setProperties();
            m_graphicsShelf = new GraphicsShelf();
            // The menu object must exist before createContextMenu adds its entries. Rename ends up
            // at index 0 and Delete at index 1, which OnItemSelectionChanged relies on.
            m_contextMenu = new ContextMenu();
            createContextMenu();
        }

        #endregion

        #region Properties

        /// <summary>
        /// sets application presenter
        /// </summary>
        public MainAppPresenter MainAppPresenter
        {
            // The constructor does not set this. addElementToShelfGraphics dereferences it, so
            // assign it before any element is put on the shelf, including by Open's first-launch
            // loading.
            set
            {
                m_appPresenter = value;
            }
        }

        #endregion

        #region Methods public

        /// <summary>
        /// Saves shelf to file
        /// </summary>
        public void Save()
        {
            // Single entries hold one element and groups hold a list. Both paths give every image
            // body the shelf folder as AnotherPath before the converter writes, so the written
            // data sees the updated value.
            for (int i = 0; i < m_graphicsShelf.ElementsCount; i++)
            {
                ShelfElement e = m_graphicsShelf.GetElement(i);
                if (e.IsSingle)
                {
                    UIElement element = e.Element;
                    setName(element);
                }
                else
                {
                    List<UIElement> elements = e.Elements;
                    for (int k = 0; k < elements.Count; k++)
                    {
                        setName(elements[k]);
                    }
                }
            }
            XMLConverterTo converter = new XMLConverterToFile(m_fileForSave);
            converter.Write(m_graphicsShelf);
        }

        private bool checkFirstLaunch()
        {
            // Returns whatever Registration.CheckFirstLaunch reports.
            if (Registration.CheckFirstLaunch())
                return true;
            else
                return false;
        }

        /// <summary>
        /// loads shape at the start
        /// </summary>
        private void loadStartShape()
        {
            // Start shapes are loaded through ShelfConverter only when Registration reports a
            // first launch; on every other launch this does nothing.
            if (checkFirstLaunch())
            {
                ShelfConverter shelfConv = new ShelfConverter(this);
                shelfConv.Load();
            }
        }

        /// <summary>
        /// opens shelf
        /// </summary>
        public void Open()
        {
            // With no saved file, the shelf holds only the first-launch shapes, if any.
            if (!File.Exists(m_fileForSave))
            {
                loadStartShape();
                return;
            }
            XMLConverterFrom converter = new XMLConverterFromFile(m_fileForSave);
            GraphicsShelf shelf = converter.ReadShelf();
            // A null result from ReadShelf keeps the current model, which is the one made in the
            // constructor when Open is the first call.
            if (shelf != null)
            {
                m_graphicsShelf = shelf;

            }
            // Lists every model element first, so first-launch loading only runs after the saved
            // entries are shown.
            loadElements();
            loadStartShape();
        }        

        /// <summary>
        /// Checks whether the shelf has an picture
        /// </summary>
        /// <param name="fileName">string, the name of picture</param>
        /// <returns>bool</returns>
        public bool ContainsImageWithThatFileName(string fileName)
        {
            string path;
            string name;
            // Only the file-name part is used afterwards; the path part is ignored.
            XmlUtilities.GetPathAndFileName(fileName, out path, out name);
            // Scans single and grouped entries alike. It stops at the first image whose location
            // ends in the same file name, and returns false when nothing matches.
            for (int i = 0; i < m_graphicsShelf.ElementsCount; i++)
            {
                ShelfElement e = m_graphicsShelf.GetElement(i);
                if (e.IsSingle)
                {
                    UIElement element = e.Element;
                    if (checkNames(element, name))
                    {
                        return true;
                    }
                }
                else
                {
                    List<UIElement> elements = e.Elements;
                    for (int k = 0; k < elements.Count; k++)
                    {
                        UIElement element = elements[k];
                        if (checkNames(element, name))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Clears shelf folder from unused pictures
        /// </summary>
        public void ClearShelfFolder()
        {
            string path = FolderPath.GetShelfFolderPath();
            // Each file costs a full scan of the shelf through ContainsImageWithThatFileName.
            string[] files = Directory.GetFiles(path);
            for (int i = 0; i < files.Length; i++)
            {
                // Keeps the save file and every image still used by a shelf entry. If a delete
                // fails, the error is logged and the loop moves on to the next file.
                if (!files[i].Contains("shelf.xml") && !ContainsImageWithThatFileName(files[i]))
                {
                    try
                    {
                        File.Delete(files[i]);
                    }
                    catch (Exception ex)
                    {
                        Log.WriteException(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Raises event KeyDown
        /// </summary>
        /// <param name="e">KeyEventArgs</param>
        public void RaiseKeyDown(KeyEventArgs e)
        {
            // Lets a host forward key presses. They reach OnKeyDown, and with it the Delete
            // handling, only while the shelf has focus.
            if (Focused)
            {
                this.OnKeyDown(e);
            }
        }

        /// <summary>
        /// Put UIElement on shelf
        /// </summary>
        /// <param name="element"></param>
        public void PutElementOnShelf(UIElement element)
        {
            if (element == null)
            {
                return;
            }
            // The model is updated first and the list item second, so the new item's index matches
            // its shelf element.
            ShelfElement shelfElement = addElementToShelfGraphics(element);
            addElementOnShelfListView(shelfElement);
        }

        /// <summary>
        /// Puts UIElements on shelf
        /// </summary>
        /// <param name="elements">List of UIElement</param>
        public void PutElementsOnShelf(List<UIElement> elements)
        {
            if (elements == null)
            {
                return;
            }
            // An empty list adds nothing. One element is stored as a single entry rather than a
            // group of one, and two or more become one group entry.
            switch (elements.Count)
            {
                case 0:
                {
                    return;
                }
                case 1:
                {
                    ShelfElement shelfElement = addElementToShelfGraphics(elements[0]);
                    addElementOnShelfListView(shelfElement);
                    break;
                }
                default:
                {
                    ShelfElement shelfElement = addElementsToShelfGraphics(elements);
                    addElementOnShelfListView(shelfElement);
                    break;
                }
            }
        }

        #endregion

        #region Methods protected

        /// <summary>
        /// KeyDown event handler
        /// </summary>
        /// <param name="e">KeyEventArgs</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Delete with a selection goes through the confirmation in deleteItems; any other key
            // changes nothing here.
            if (Keys.Delete == e.KeyCode && this.SelectedIndices.Count != 0)
            {
                deleteItems();
            }
            // Every key is marked handled, not only Delete.
            e.Handled = true;
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Listview item selection event handler
        /// </summary>
        /// <param name="e">ListViewItemSelectionChangedEventArgs</param>
        protected override void OnItemSelectionChanged(ListViewItemSelectionChangedEventArgs e)
        {
            if (this.SelectedIndices.Count == 0)
            {
                // Index 0 is Rename and index 1 is Delete, as added in createContextMenu. Both are
                // disabled while nothing is selected.
                m_contextMenu.MenuItems[0].Enabled = false;
                m_contextMenu.MenuItems[1].Enabled = false;
            }
            else
            {
                m_contextMenu.MenuItems[0].Enabled = true;
                m_contextMenu.MenuItems[1].Enabled = true;
            }
            base.OnItemSelectionChanged(e);
        }

        /// <summary>
        /// DoubleClick event handler
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnDoubleClick(EventArgs e)
        {
            // Label editing is turned on in setProperties, so a double-click starts renaming the
            // focused item.
            this.FocusedItem.BeginEdit();
            base.OnDoubleClick(e);
        }

        /// <summary>
        /// AfterLabelEdit event handler
        /// </summary>
        /// <param name="e">LabelEditEventArgs</param>
        protected override void OnAfterLabelEdit(LabelEditEventArgs e)
        {
            // Label is null when the edit ends without a new label, and the model is then left as
            // it is.
            if (e.Label==null)
            {
                return;
            }
            if (string.IsNullOrEmpty(e.Label))
            {
                // An empty label is refused, and the item keeps its old text in both list and
                // model.
                e.CancelEdit = true;
            }
            else
            {
                // e.Item is the list index, which matches the model index.
                ShelfElement element = m_graphicsShelf.GetElement(e.Item);
                // Labels shorter than 15 characters are stored as typed, and longer ones are cut
                // to their first 15. For example, a 17-character label keeps 15 characters, and a
                // label of exactly 15 characters is stored whole.
                if (e.Label.Length<CONST_TEXT_LENGTH)
                {
                    element.Text = e.Label;
                }
                else
                {
                    element.Text = e.Label.Substring(0, CONST_TEXT_LENGTH);
                }
            }
            base.OnAfterLabelEdit(e);
        }

        /// <summary>
        /// ItemDrag event handler
        /// Is used for UIElement and List that contains UIElements
        /// </summary>
        /// <param name="e">ItemDragEventArgs</param>
        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            ListViewItem item = e.Item as ListViewItem;
            if (item == null)
            {
                return;
            }
            // Only a left-button drag starts. The item's Tag, a UIElement or a List of UIElement
            // set in addElementOnShelfListView, becomes the drag data and is offered for copy
            // only.
            if (MouseButtons.Left == e.Button)
            {
                this.DoDragDrop(item.Tag, DragDropEffects.Copy);
            }
            base.OnItemDrag(e);
        }

        /// <summary>
        /// DragEnter event handler
        /// </summary>
        /// <param name="drgevent">DragEventArgs</param>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            // At first this accepts whatever the source allows. OnDragOver then switches the
            // effect off for data that is neither a UIElement nor a list of them.
            drgevent.Effect = drgevent.AllowedEffect;
            base.OnDragEnter(drgevent);
        }

        /// <summary>
        /// DragOver event handler
        /// </summary>
        /// <param name="drgevent">DragEventArgs</param>
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            bool isUIElement = drgevent.Data.GetDataPresent(typeof(UIElement));
            bool isUIElements = drgevent.Data.GetDataPresent(typeof(List<UIElement>));
            if (!isUIElement && !isUIElements)
            {
                drgevent.Effect = DragDropEffects.None;
            }
            base.OnDragOver(drgevent);
        }

        /// <summary>
        /// DragDrop event handler
        /// </summary>
        /// <param name="drgevent">DragEventArgs</param>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            bool isUIElement = drgevent.Data.GetDataPresent(typeof(UIElement));
            bool isUIElements = drgevent.Data.GetDataPresent(typeof(List<UIElement>));
            if (!isUIElement && !isUIElements)
            {
                return;
            }
            // Only copy drops are added. The two checks are independent, so data carrying both
            // formats adds both.
            if (DragDropEffects.Copy == drgevent.Effect)
            {
                if (isUIElement)
                {
                    addOneUIElement(drgevent);
                }
                if (isUIElements)
                {
                    addUIElements(drgevent);
                }
            }
            base.OnDragDrop(drgevent);
        }

        #endregion

        #region Methods private
        private void addOneUIElement(DragEventArgs drgevent)
        {
            UIElement element = (UIElement)drgevent.Data.GetData(typeof(UIElement));
            if (element == null)
            {
                return;
            }
            // hasError starts true, and the method continues only while CheckClipboard leaves it
            // true. A false value after either call ends the drop with nothing added.
            bool hasError = true;
            // The element is stored under the key "UIElement" and then read back. The object that
            // is read back is the one put on the shelf.
            CheckClipboard.SetData(typeof(UIElement).Name, element, ref hasError);
            if (!hasError)
            {
                return;
            }
            element = (UIElement)CheckClipboard.GetData(typeof(UIElement).Name, ref hasError);
            if (!hasError)
            {
                return;
            }
            PutElementOnShelf(element);
        }

        private void addUIElements(DragEventArgs drgevent)
        {
            List<UIElement> elements = (List<UIElement>)drgevent.Data.GetData(typeof(List<UIElement>));
            if (elements == null)
            {
                return;
            }
            bool hasError = true;
            // typeof(List<UIElement>).Name is "List`1", so that is the key used both to store and
            // to read back the list.
            CheckClipboard.SetData(typeof(List<UIElement>).Name, elements, ref hasError);
            if (!hasError)
            {
                return;
            }
            elements = (List<UIElement>)CheckClipboard.GetData(typeof(List<UIElement>).Name, ref hasError);
            if (!hasError)
            {
                return;
            }
            PutElementsOnShelf(elements);
        }

        private void createContextMenu()
        {
            // The order sets the indices that OnItemSelectionChanged uses: Rename at 0 and Delete
            // at 1.
            m_contextMenu.MenuItems.Add(Properties.Resource.RENAME, new EventHandler(rename));
            m_contextMenu.MenuItems.Add(Properties.Resource.DELETE, new EventHandler(deleteItem));
            this.ContextMenu = m_contextMenu;
        }

        private void rename(object sender,EventArgs e)
        {
            if (this.FocusedItem == null)
            {
                return;
            }
            this.FocusedItem.BeginEdit();
        }

        private void deleteItem(object sender, EventArgs e)
        {
            if (this.SelectedIndices.Count != 0)
            {
                deleteItems();
            }
        }

        private void deleteItems()
        {
            string text = Properties.Resource.SHELFDELEL;
            string caption = FolderPath.GetApplicationProductName();
            MessageBoxButtons buttons = MessageBoxButtons.YesNo;
            MessageBoxIcon icon = MessageBoxIcon.Question;
            // Yes removes the selected items, and any other answer leaves the shelf untouched.
            DialogResult result = MessageBox.Show(text, caption, buttons, icon);
            switch (result)
            {
                case DialogResult.Yes:
                {
                    SelectedListViewItemCollection items = this.SelectedItems;
                    foreach (ListViewItem item in items)
                    {
                        // The index is read before the item is removed, so it still names the
                        // matching model element, and the model and the list lose the same
                        // position together. With MultiSelect off as set in setProperties, this
                        // loop sees at most one item.
                        int index = this.Items.IndexOf(item);
                        ShelfElement shelfElement= m_graphicsShelf.GetElement(index);
                        m_graphicsShelf.DeleteElement(shelfElement);
                        this.Items.Remove(item);
                    }
                 break;
                }
                case DialogResult.No:
                {
                    return;
                }
            }
        }

        private void setProperties()
        {
            // AllowDrop lets the drag handlers run, and LabelEdit lets BeginEdit work for Rename
            // and double-click.
            this.View = View.List;
            this.AllowDrop = true;
            this.MultiSelect = false;
            this.LabelEdit = true;
        }

        /// <summary>
        /// Load shelf to ListView
        /// </summary>
        private void loadElements()
        {
            for (int i = 0; i < m_graphicsShelf.ElementsCount; i++)
            {
                ShelfElement shelfElement= m_graphicsShelf.GetElement(i);
                // Items are appended in model order, so list index i matches shelf element i.
                addElementOnShelfListView(shelfElement);
            }
        }        

        /// <summary>
        /// add element on shelf
        /// </summary>
        /// <param name="element">UIElement</param>
        private ShelfElement addElementToShelfGraphics(UIElement element)
        {
            // imageNeeded is true only for the PDFFiller and FillerPilot project types. It is
            // passed into both the text and the image-name calls.
            bool imageNeeded = m_appPresenter.Project == ProjectType.PDFFiller
                || m_appPresenter.Project == ProjectType.FillerPilot;
            // The current list items are passed in when the text is generated.
            string text = ElementImageName.GetText(element.Body, this.Items, imageNeeded);
            string imageName = ElementImageName.GetImageName(element.Body , imageNeeded);
            // A non-empty OldShelfName replaces the generated text.
            if (!string.IsNullOrEmpty(element.Body.OldShelfName))
            {
                text = element.Body.OldShelfName;
            }
            ShelfElement shelfElement = new ShelfElement(element,text,imageName);
            m_graphicsShelf.AddElement(shelfElement);
            return shelfElement;
        }

        /// <summary>
        /// Adds a List of UIElements on shelf
        /// </summary>
        /// <param name="elements">List of UIElements</param>
        private ShelfElement addElementsToShelfGraphics(List<UIElement> elements)
        {
            string text = ElementImageName.GetTextForGroup(this.Items);
            string imageName = ElementImageName.GetImageNameForGroup();
            // Only the first element's OldShelfName counts for a group. The Count check keeps an
            // empty list from reaching elements[0].
            if (elements.Count > 0 && !string.IsNullOrEmpty(elements[0].Body.OldShelfName))
            {
                 text = elements[0].Body.OldShelfName;
            }
            ShelfElement shelfElement = new ShelfElement(elements, text, imageName);
            m_graphicsShelf.AddElement(shelfElement);
            return shelfElement;
        }

        /// <summary>
        /// add element on shelf
        /// </summary>
        /// <param name="shelfElement">ShelfElement</param>
        private void addElementOnShelfListView(ShelfElement shelfElement)
        {
            ListViewItem item = new ListViewItem();
            // The Tag holds the element or the list that OnItemDrag hands out as drag data.
            if (shelfElement.IsSingle)
            {
                item.Tag = shelfElement.Element;
            }
            else
            {
                 item.Tag = shelfElement.Elements;
            }
            item.Text = shelfElement.Text;
            item.ImageKey = shelfElement.ImageKey;
            this.Items.Add(item);
        }

        /// <summary>
        /// Sets new directory for images for save shelf
        /// </summary>
        /// <param name="element">UIElement</param>
        private void setName(UIElement element)
        {
            // Only image bodies are changed; every other body is left as it is.
            if (element.Body is GraphicsImage)
            {
                (element.Body as GraphicsImage).AnotherPath = FolderPath.GetShelfFolderPath();
            }
        }

        /// <summary>
        /// Checks whether the name of element match name of picture
        /// </summary>
        /// <param name="element">UIElement</param>
        /// <param name="name">string, the name of picture</param>
        /// <returns>bool</returns>
        private bool checkNames(UIElement element,string name)
        {
            // Non-image bodies never match.
            if (!(element.Body is GraphicsImage))
            {
                return false;
            }
            GraphicsImage image = element.Body as GraphicsImage;
            if (checkNames(name, image.ImageLocation))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks whether a name is similar as path
        /// </summary>
        /// <param name="name">string</param>
        /// <param name="path">string</param>
        /// <returns>bool</returns>
        private bool checkNames(string name, string path)
        {
            // An image with no location never matches.
            if (path == null)
            {
                return false;
            }
            string pathName = path;
            // Keeps the part after the last backslash, so "C:\shelf\a.png" gives "a.png". A
            // location with no backslash is compared whole.
            if (pathName.Contains(CONST_SLASH))
            {
                int index = pathName.LastIndexOf(CONST_SLASH);
                pathName = pathName.Substring(index + 1);
            }
            // string.Equals is ordinal and case-sensitive, so "A.png" does not match "a.png".
            if (string.Equals(pathName, name))
            {
                return true;
            }
            return false;
        }

        #endregion
    }
}
