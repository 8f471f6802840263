using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Base for all context menus. Like UIMenu, the constructor sets the presenter and then calls
    /// createCommand, create and Update, so these run before any subclass constructor body; the
    /// commands must exist before create binds the items to them.
    /// </summary>
    public abstract class UIContextMenu
    {
        #region abstract
        public abstract void Update();

        protected abstract void createCommand();

        protected abstract void create();
        #endregion

        #region constructor
        protected UIContextMenu(MainAppPresenter appPresenter)
        {
            setAppPresenter(appPresenter);
            createCommand();
            create();
            Update();
        }
        #endregion

        #region properties
        public ToolStripItem[] Items
        {
            get
            {
                return m_items;
            }
        }

        public DocumentPresenter DocumentPresenter
        {
            set
            {
                // The same presenter again does nothing; a null presenter still updates the
                // commands.
                if (m_docPresenter == value)
                {
                    return;
                }
                m_docPresenter = value;
                Update();
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// The items for a new menu, taken off the menu they were last shown on: Mono's Items.Add
        /// leaves them there, drawn on neither menu.
        /// </summary>
        public ToolStripItem[] TakeItems()
        {
            foreach (ToolStripItem item in m_items)
            {
                item.Owner = null;
            }
            return m_items;
        }

        /// <summary>
        /// Refreshes the enabled and checked states of all items, those in submenus included.
        /// </summary>
        public void CheckItemsStates()
        {
            if (m_items == null)
            {
                return;
            }
            foreach (ToolStripItem item in m_items)
            {
                if (item is ToolStripMenuItem)
                {
                    checkItemState(item as ToolStripMenuItem);
                }
            }
        }
        #endregion

        #region protected methods
        protected void setAppPresenter(MainAppPresenter appPresenter)
        {
            if (appPresenter == null)
            {
                throw new ArgumentNullException("appPresenter");
            }
            if (m_appPresenter == appPresenter)
            {
                return;
            }
            if (m_appPresenter != null)
            {
                m_appPresenter.OnDocumentChanged -= new EventHandler(m_form_OnDocumentChanged);
            }
            m_appPresenter = appPresenter;
            m_appPresenter.OnDocumentChanged += new EventHandler(m_form_OnDocumentChanged);
        }

        protected virtual void m_form_OnDocumentChanged(object sender, EventArgs e)
        {
        }

        protected MyToolStripMenuItem createMyToolStripMenuItem(string text, Command command)
        {
            MyToolStripMenuItem item = new MyToolStripMenuItem();
            item.Text = text;
            item.Command = command;

            return item;
        }

        protected MyToolStripMenuItem createMyToolStripMenuItem(string text, string imageName, Command command)
        {
            MyToolStripMenuItem item = new MyToolStripMenuItem();
            item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            item.ImageKey = imageName;
            // Silver pixels in the icon images are drawn as transparent.
            item.ImageTransparentColor = Color.Silver;
            item.Text = text;
            item.Command = command;

            return item;
        }

        protected void setTextMyToolStripMenuItem(MyToolStripMenuItem item, string text)
        {
            item.Text = text;
        }

        protected ToolStripSeparator createToolStripSeparator()
        {
            return new ToolStripSeparator();
        }
        #endregion

        #region private methods
        private void checkItemState(ToolStripMenuItem item)
        {
            if (item.DropDownItems.Count == 0)
            {
                if (item is IMyToolStripItem)
                {
                    (item as IMyToolStripItem).CheckStates();
                }
                return;
            }
            foreach (ToolStripItem subItem in item.DropDownItems)
            {
                if (subItem is ToolStripMenuItem)
                {
                    checkItemState(subItem as ToolStripMenuItem);
                }
            }
        }
        #endregion

        #region protected fields
        protected ToolStripItem[] m_items;
        protected DocumentPresenter m_docPresenter;
        protected MainAppPresenter m_appPresenter;
        #endregion
    }
}
