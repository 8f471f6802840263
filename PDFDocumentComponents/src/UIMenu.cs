/*
 * Base for menus that hold command-bound menu items and follow the current document. The
 * constructor fixes the setup order: it subscribes to the application presenter's document-change
 * event, builds the subclass's commands, then builds its items, then runs Update. This lets create
 * use the commands and lets Update see the built items. Assigning a different DocumentPresenter
 * runs Update again. CheckItemsStates implementations can walk each top-level item with
 * checkItemState, so every leaf that implements IMyToolStripItem refreshes itself.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace PDFDocumentComponents
{
    public abstract class UIMenu
    {

        #region abstract
        public abstract void Update();

        public abstract void CheckItemsStates();

        protected abstract void createCommand();

        protected abstract void create();
        #endregion

        #region constructor
        /// <summary>
        /// These abstract calls run from the base constructor, before the subclass constructor
        /// body, so overrides can rely only on fields that have initializers or are set here.
        /// </summary>
        protected UIMenu(MainAppPresenter appPresenter)
        {
            setAppPresenter(appPresenter);
            createCommand();
            create();
            Update();
        }
        #endregion

        #region properties
        public DocumentPresenter DocumentPresenter
        {
            // Write-only; assigning the same presenter again is ignored, so Update runs only on an
            // actual change.
            set
            {
                if (m_docPresenter == value)
                    return;
                m_docPresenter = value;
                Update();
            }
        }
        #endregion

        #region protected methods
        /// <summary>
        /// Recursive: an item with sub-items is not asked itself, only its descendants are. For
        /// File &gt; Recent &gt; one entry, only the entry's CheckStates runs. Separators and other
        /// non-menu children are skipped.
        /// </summary>
        protected void checkItemState(ToolStripMenuItem item)
        {
            if (item.DropDownItems.Count == 0)
            {
                if (item is IMyToolStripItem)
                {
                    (item as IMyToolStripItem).CheckStates();
                }
            }
            else
            {
                ToolStripItemCollection collection = item.DropDownItems;
                foreach (ToolStripItem sitem in collection)
                {
                    if (sitem is ToolStripMenuItem)
                    {
                        checkItemState(sitem as ToolStripMenuItem);
                    }

                }
            }
        }

        /// <summary>
        /// A null presenter throws. Passing the current one again returns early, so the handler is
        /// not subscribed twice. The old presenter's handler is removed first, so that presenter no
        /// longer drives this menu.
        /// </summary>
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
            if (m_appPresenter != null)
            {
                m_appPresenter.OnDocumentChanged += new EventHandler(m_form_OnDocumentChanged);
            }
        }

        protected virtual void m_form_OnDocumentChanged(object sender, EventArgs e)
        {

        }

        protected MyToolStripMenuItem createMyToolStripMenuItem(string text, Command command)
        {
            MyToolStripMenuItem item = new MyToolStripMenuItem();
            item.DisplayStyle = ToolStripItemDisplayStyle.Text;
            item.Text = text;
            item.Command = command;

            return item;
        }

        /// <summary>
        /// ImageKey names an image in the owner's ImageList; Silver pixels in it are drawn
        /// transparent.
        /// </summary>
        protected MyToolStripMenuItem createMyToolStripMenuItem(string text, string imageName, Command command)
        {
            MyToolStripMenuItem item = new MyToolStripMenuItem();
            item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            item.ImageKey = imageName;
            item.ImageTransparentColor = Color.Silver;
            item.Text = text;
            item.Command = command;

            return item;
        }

        protected ToolStripSeparator createToolStripSeparator()
        {
            ToolStripSeparator iten = new ToolStripSeparator();
            return iten;
        }

        /// <summary>
        /// ShortcutKeys binds the key combination to the item, while the display string is only the
        /// text shown beside it; the overload below shows text without binding any key.
        /// </summary>
        protected void addShortcutKeyData(MyToolStripMenuItem myToolStripMenuItem, string shortcutKeyDisplayString, Keys shortcutKeys)
        {
            myToolStripMenuItem.ShortcutKeyDisplayString = shortcutKeyDisplayString;
            myToolStripMenuItem.ShortcutKeys = shortcutKeys;
        }

        protected void addShortcutKeyData(MyToolStripMenuItem myToolStripMenuItem, string shortcutKeyDisplayString)
        {
            myToolStripMenuItem.ShortcutKeyDisplayString = shortcutKeyDisplayString;
        }
        #endregion

        #region protected field
        protected bool m_created = false;
        protected DocumentPresenter m_docPresenter;
        protected MainAppPresenter m_appPresenter;
        #endregion
    }
}
