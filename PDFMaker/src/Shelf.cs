/*
 * Keeps a list view of stored elements backed by a GraphicsShelf, where each ShelfElement holds
 * one UIElement or a group, and the list item at index i mirrors shelf element i. Elements arrive
 * by dragging UIElement or List<UIElement> data onto the view; each drop passes through
 * CheckClipboard SetData and GetData, and the object read back becomes a new ShelfElement plus a
 * list item whose Tag carries it for dragging out again. Open loads shelf.xml from the shelf
 * folder and lists its elements, and Save points every image element at that folder before writing
 * the XML back. ClearShelfFolder deletes folder files that no shelved image names.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using PDFDocumentComponents;
using PDFMaker.Properties;

namespace PDFMaker
{
    public class Shelf : ListView
    {
        /// <summary>
        /// Full path of shelf.xml inside the shelf folder, fixed at construction.
        /// </summary>
        private string m_fileName;

        /// <summary>
        /// Starts empty; Open replaces it only when the read returns a shelf.
        /// </summary>
        private GraphicsShelf m_shelf = new GraphicsShelf();

        public Shelf()
        {
            m_fileName = FolderPath.GetShelfFolderPath() + "\\shelf.xml";

            Initialize();
        }

        /// <summary>
        /// Before writing, every GraphicsImage, whether single or inside a group, gets AnotherPath
        /// set to the shelf folder.
        /// </summary>
        public void Save()
        {
            for (int index = 0; index < m_shelf.ElementsCount; index++)
            {
                ShelfElement shelfElement = m_shelf.GetElement(index);
                if (shelfElement.IsSingle)
                {
                    UIElement e = shelfElement.Element;
                    setImageAnotherPath(e);
                }
                else
                {
                    List<UIElement> list = shelfElement.Elements;

                    for (int index2 = 0; index2 < list.Count; index2++)
                    {
                        setImageAnotherPath(list[index2]);
                    }
                }
            }

            XMLConverterTo saver = new XMLConverterToFile(m_fileName);
            saver.Write(m_shelf);
        }

        public void Open()
        {
            // A missing file leaves the empty shelf and adds no list items.
            if (!File.Exists(m_fileName)) return;

            XMLConverterFrom converter = new XMLConverterFromFile(m_fileName);

            GraphicsShelf shelf = converter.ReadShelf();

            // A null read keeps the current shelf, which fullShelf then lists.
            if (null != shelf)
            {
                m_shelf = shelf;
            }

            // fullShelf appends one item per shelf element to whatever Items already holds.
            fullShelf();
        }

        /// <summary>
        /// Takes the name part from XmlUtilities.GetPathAndFileName and compares it, ignoring case,
        /// with the part after the last backslash of each shelved image's ImageLocation, in single
        /// elements and groups alike.
        /// </summary>
        public bool ContainsImageWithThatFileName(string fileName)
        {
            string path;
            string name;

            XmlUtilities.GetPathAndFileName(fileName, out path, out name);

            for (int index1 = 0; index1 < m_shelf.ElementsCount; index1++)
            {
                ShelfElement shelfElement = m_shelf.GetElement(index1);
                if (shelfElement.IsSingle)
                {
                    UIElement e = shelfElement.Element;
                    if (containsImage(e, name)) return true;
                }
                else
                {
                    List<UIElement> list = shelfElement.Elements;

                    for (int index2 = 0; index2 < list.Count; index2++)
                    {
                        UIElement e = list[index2];
                        if (containsImage(e, name)) return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Any file whose path contains shelf.xml is kept; every other file goes unless a shelved
        /// image uses its name, and elements added since the last Save already count as in use.
        /// </summary>
        public void ClearShelfFolder()
        {
            string dir = FolderPath.GetShelfFolderPath();

            string[] arr = Directory.GetFiles(dir);
            
            for (int index = 0; index < arr.Length; index++)
            {
                if (arr[index].Contains("shelf.xml")) continue;

                if (!ContainsImageWithThatFileName(arr[index]))
                {
                    File.Delete(arr[index]);
                }
            }
        }

        /// <summary>
        /// Lets other controls forward a key press to this view's Delete handling.
        /// </summary>
        public void RaiseKeyDown(KeyEventArgs e)
        {
            OnKeyDown(e);
        }
        
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Delete with at least one selected item asks for confirmation before anything is
            // removed.
            if (Keys.Delete == e.KeyCode && 0 != SelectedIndices.Count)
            {
                string message = Resource.SHELFDELEL;
                string title = "PDF Maker Pilot";
                MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                MessageBoxIcon icon = MessageBoxIcon.Question;

                switch (MessageBox.Show(message, title, buttons, icon))
                {
                case DialogResult.Yes:
                    {
                        System.Windows.Forms.ListView.SelectedListViewItemCollection c = SelectedItems;

                        foreach (ListViewItem item in c)
                        {
                            // The shelf element is found by the item's index before the item is
                            // removed, keeping list and shelf aligned index for index.
                            int index = Items.IndexOf(item);
                            ShelfElement shelfElement = m_shelf.GetElement(index);
                            m_shelf.DeleteElement(shelfElement);
                            Items.Remove(item);
                        }
                    }
                    break;
                case DialogResult.No:
                    break;
                }
            }

            // Every key is marked handled, whatever it is, before the base method runs.
            e.Handled = true;
            
            base.OnKeyDown(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            // Double-clicking starts label editing on the focused item.
            FocusedItem.BeginEdit();
            
            base.OnDoubleClick(e);
        }

        protected override void OnAfterLabelEdit(LabelEditEventArgs e)
        {
            // A null Label means the edit ended without a new value, so nothing is stored.
            if (null == e.Label) return;
            
            // An empty label is rejected and the old text kept.
            if (string.IsNullOrEmpty(e.Label))
            {
                e.CancelEdit = true;
            }
            else
            {
                // e.Item is the item's index, which is also the shelf element's index.
                ShelfElement shelfElement = m_shelf.GetElement(e.Item);
                
                // Stored text is capped at 15 characters: a 20-character label keeps its first 15.
                if (e.Label.Length < 15)
                {
                    shelfElement.Text = e.Label;
                }
                else
                {
                    shelfElement.Text = e.Label.Substring(0, 15);
                }
            }

            base.OnAfterLabelEdit(e);
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            ListViewItem item = e.Item as ListViewItem;
            if (null == item) return;

            // A left-button drag carries the item's Tag, one UIElement or a List<UIElement>, as
            // copy data.
            if (MouseButtons.Left == e.Button)
            {
                DoDragDrop(item.Tag, DragDropEffects.Copy);
            }

            base.OnItemDrag(e);
        }
        
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            // Entry accepts whatever the source allows; OnDragOver then sets None for data of any
            // other type.
            drgevent.Effect = drgevent.AllowedEffect;

            base.OnDragEnter(drgevent);
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            bool isElement = drgevent.Data.GetDataPresent(typeof(UIElement));
            bool isElements = drgevent.Data.GetDataPresent(typeof(List<UIElement>));

            if (!isElement && !isElements)
            {
                drgevent.Effect = DragDropEffects.None;
            }

            base.OnDragOver(drgevent);
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            bool isElement = drgevent.Data.GetDataPresent(typeof(UIElement));
            bool isElements = drgevent.Data.GetDataPresent(typeof(List<UIElement>));

            if (!isElement && !isElements) return;

            // Only copy drops are added, which matches the Copy effect OnItemDrag offers.
            if (DragDropEffects.Copy == drgevent.Effect)
            {
                if (isElement)
                {
                    onDragDropElement(drgevent);
                }

                if (isElements)
                {
                    onDragDropElements(drgevent);
                }
            }

            base.OnDragDrop(drgevent);
        }

        private void onDragDropElement(DragEventArgs drgevent)
        {
            UIElement element = (UIElement)drgevent.Data.GetData(typeof(UIElement));
            if (null == element) return;
            bool pass = true;
            // The dropped element goes through CheckClipboard and is read back, and the object
            // read back is what gets shelved; a false pass at either step, or a null result, drops
            // it.
            CheckClipboard.SetData(typeof(UIElement).Name, element, ref pass);
            if (!pass) return;
            element = (UIElement)CheckClipboard.GetData(typeof(UIElement).Name, ref pass);
            if (!pass) return;
            if (null == element) return;
            ShelfElement shelfElement = createNewShelfItem(element);
            addNewItem(shelfElement);
        }

        private void onDragDropElements(DragEventArgs drgevent)
        {
            List<UIElement> elements = (List<UIElement>)
                    drgevent.Data.GetData(typeof(List<UIElement>));
            if (null == elements) return;
            bool pass = true;
            CheckClipboard.SetData(typeof(List<UIElement>).Name, elements, ref pass);
            if (!pass) return;
            elements = (List<UIElement>)CheckClipboard.GetData(typeof(List<UIElement>).Name, ref pass);
            if (!pass) return;
            if (null == elements) return;
            // An empty list adds nothing, one element is shelved as a single item, and two or more
            // as a group.
            switch (elements.Count)
            {
            case (0):
                break;
            case (1):
                {
                    ShelfElement shelfElement = createNewShelfItem(elements[0]);
                    addNewItem(shelfElement);
                }
                break;
            default:
                {
                    ShelfElement shelfElement = createNewShelfItem(elements);
                    addNewItem(shelfElement);
                }
                break;
            }
        }

        /// <summary>
        /// List view, drops allowed, single selection and editable labels; the Delete and
        /// label-edit handlers rely on the last two.
        /// </summary>
        private void Initialize()
        {
            View = View.List;

            AllowDrop = true;

            MultiSelect = false;

            LabelEdit = true;
        }

        private void fullShelf()
        {
            for (int index = 0; index < m_shelf.ElementsCount; index++)
            {
                ShelfElement shelfElement = m_shelf.GetElement(index);
                addNewItem(shelfElement);
            }
        }

        /// <summary>
        /// Adds the element to m_shelf at once, and addNewItem then adds the list item, keeping
        /// both in the same order; ElementImageName picks the text with the current Items passed
        /// in.
        /// </summary>
        private ShelfElement createNewShelfItem(UIElement element)
        {
            string text = ElementImageName.GetText(element.Body, Items);
            string imageKey = ElementImageName.GetImageName(element.Body);

            ShelfElement shelfElement = new ShelfElement(element, text,
                imageKey);

            m_shelf.AddElement(shelfElement);

            return shelfElement;
        }

        private ShelfElement createNewShelfItem(List<UIElement> elements)
        {
            string text = ElementImageName.GetTextForGroup(Items);
            string imageKey = ElementImageName.GetImageNameForGroup();

            ShelfElement shelfElement = new ShelfElement(elements, text,
                imageKey);

            m_shelf.AddElement(shelfElement);

            return shelfElement;
        }

        /// <summary>
        /// Tag holds the single element or the group list, the same two types OnDragOver accepts,
        /// so an item can be dropped back onto a shelf.
        /// </summary>
        private void addNewItem(ShelfElement shelfElement)
        {
            ListViewItem item = new ListViewItem();
            if (shelfElement.IsSingle)
                item.Tag = shelfElement.Element;
            else
                item.Tag = shelfElement.Elements;
            item.Text = shelfElement.Text;
            item.ImageKey = shelfElement.ImageKey;
            Items.Add(item);
        }

        /// <summary>
        /// Only image bodies are changed; other element types are left as they are.
        /// </summary>
        private void setImageAnotherPath(UIElement element)
        {
            if (element.Body is GraphicsImage)
            {
                (element.Body as GraphicsImage).AnotherPath = FolderPath.GetShelfFolderPath();
            }
        }

        private bool containsImage(UIElement element, string name)
        {
            if (!(element.Body is GraphicsImage)) return false;
            GraphicsImage image = element.Body as GraphicsImage;
            if (isThisImageFileName(name, image.ImageLocation)) return true;
            return false;
        }

        /// <summary>
        /// Uses the part after the last backslash, or the whole path when there is none, and
        /// compares it with name ignoring case; a null path never matches.
        /// </summary>
        private bool isThisImageFileName(string name, string path)
        {
            if (null == path) return false;

            string fileName = path;

            if (fileName.Contains("\\"))
            {
                int num = fileName.LastIndexOf("\\");
                fileName = fileName.Substring(num + 1);
            }

            if (0 == string.Compare(fileName, name, true))
                return true;

            return false;
        }
    }
}
