using System;
using System.Windows.Forms;
using PDFDocumentComponents;

namespace PDFMaker
{
    /// <summary>
    /// Menu item that mirrors a Command's Enabled and Checked state and runs it on click or
    /// double-click.
    /// </summary>
    class MyToolStripMenuItem : ToolStripMenuItem, IMyToolStripItem
    {
        private Command m_command;

        public MyToolStripMenuItem()
            : base()
        {
            DoubleClickEnabled = true;
        }

        public Command Command
        {
            get { return m_command; }
            set
            {
                // Unhook the previous command first so a replaced command no longer drives this
                // item.
                if (null != m_command)
                {
                    m_command.EnabledChanged -= m_command_EnabledChanged;
                    m_command.CheckedChanged -= m_command_CheckedChanged;
                }
                m_command = value;
                if (null != m_command)
                {
                    m_command.EnabledChanged += m_command_EnabledChanged;
                    m_command.CheckedChanged += m_command_CheckedChanged;
                    this.Enabled = m_command.Enabled;
                    this.Checked = m_command.Checked;
                }
                else
                {
                    // With no command bound the item is shown disabled and unchecked.
                    this.Enabled = false;
                    this.Checked = false;
                };
            }
        }

        /// <summary>
        /// Recursively fills in missing images from imageList by ImageKey; an image already set is
        /// never replaced, and non-menu items such as separators are skipped along with their
        /// children.
        /// </summary>
        public static void SetImage(ImageList imageList, ToolStripItem item)
        {
            // Don't proceed if the item isn't a ToolStripMenuItem since only ToolStripMenuItem
            // items can have a DropDownItems collection.
            if (!(item is ToolStripMenuItem)) return;

            // Only set the item.Image if the item currently doesn't have an Image and
            // if there is an image available within the ImageKey
            if (item.Image == null && !String.IsNullOrEmpty(item.ImageKey)) item.Image = imageList.Images[item.ImageKey];

            // Loop through all the ToolStripMenuItems ToolStripItems DropDown
            // collection to set the item images
            ToolStripItemCollection tsicItems = ((ToolStripMenuItem)item).DropDownItems;
            // Recursion depth equals the menu nesting depth.
            foreach (ToolStripItem itmTSI in tsicItems)
            {
                // Do the recursive call to load each menu item image
                SetImage(imageList, itmTSI);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            if (null != m_command)
            {
                m_command.ExecuteOnClick();
            }
            // The command runs before base.OnClick, so Click subscribers see its effects.
            base.OnClick(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            if (null != m_command)
            {
                // A double-click also raises a single click first, so the command may run both
                // ExecuteOnClick and ExecuteByDefault.
                m_command.ExecuteByDefault();
            }
            base.OnDoubleClick(e);
        }

        private void m_command_EnabledChanged(object sender, EventArgs e)
        {
            if (null != m_command) this.Enabled = m_command.Enabled;
        }

        private void m_command_CheckedChanged(object sender, EventArgs e)
        {
            if (null != m_command) this.Checked = m_command.Checked;
        }
    }
}
