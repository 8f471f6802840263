/*
 * Base for menus that build their commands and then their menu items during construction and
 * expose those items through Items. Subclasses refresh the items in Update, and the helpers create
 * text-only or image-and-text items, separators and shortcut labels.
 */
using System.Windows.Forms;
using System.Drawing;
using PDFDocumentComponents;

namespace PDFMaker
{
    abstract class UIMenu
    {
        protected ToolStripMenuItem[] m_items;

        public abstract void Update();

        protected abstract void createCommand();

        protected abstract void create();
        
        protected UIMenu()
        {
            // Commands are created before items so that create can bind items to them. Both run
            // before any subclass constructor body, so neither can rely on state set there.
            createCommand();
            create();
        }

        public ToolStripMenuItem[] Items
        {
            get { return m_items; }
        }

        protected MyToolStripMenuItem createMyToolStripMenuItem(string text, Command command)
        {
            MyToolStripMenuItem myToolStripMenuItem = new MyToolStripMenuItem();
            myToolStripMenuItem.DisplayStyle = ToolStripItemDisplayStyle.Text;
            myToolStripMenuItem.Text = text;
            myToolStripMenuItem.Command = command;
            return myToolStripMenuItem;
        }

        protected MyToolStripMenuItem createMyToolStripMenuItem(string text, string imageName, Command command)
        {
            MyToolStripMenuItem myToolStripMenuItem = new MyToolStripMenuItem();
            myToolStripMenuItem.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            // The key names an image in the owning ToolStrip's ImageList, and Silver pixels are
            // drawn transparent.
            myToolStripMenuItem.ImageKey = imageName;
            myToolStripMenuItem.ImageTransparentColor = Color.Silver;
            myToolStripMenuItem.Text = text;
            myToolStripMenuItem.Command = command;
            return myToolStripMenuItem;
        }

        protected ToolStripSeparator createToolStripSeparator()
        {
            ToolStripSeparator toolStripSeparator = new ToolStripSeparator();
            return toolStripSeparator;
        }

        protected void addShortcutKeyData(MyToolStripMenuItem myToolStripMenuItem, 
            string shortcutKeyDisplayString, Keys shortcutKeys)
        {
            // ShortcutKeys binds the actual key combination, while the display string only sets
            // the text shown beside the item.
            myToolStripMenuItem.ShortcutKeyDisplayString = shortcutKeyDisplayString;
            myToolStripMenuItem.ShortcutKeys = shortcutKeys;            
        }

        protected void addShortcutKeyData(MyToolStripMenuItem myToolStripMenuItem, 
            string shortcutKeyDisplayString)
        {
            // Only the shown text is set, so this overload binds no key combination.
            myToolStripMenuItem.ShortcutKeyDisplayString = shortcutKeyDisplayString;
        }        
    }
}
