/*
 * Binds a menu item to a Command. The command's EnabledChanged and CheckedChanged events keep
 * Enabled and Checked in step, a click runs ExecuteOnClick, and a double-click runs
 * ExecuteByDefault. A static helper walks a menu tree and fills missing images from an ImageList
 * by ImageKey. A null command disables and unchecks the item, and the overrides then only call the
 * base.
 */
using System;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
	public class MyToolStripMenuItem : ToolStripMenuItem, IMyToolStripItem
	{    
        public MyToolStripMenuItem()
        {
            // Without DoubleClickEnabled a ToolStripItem raises no DoubleClick, so OnDoubleClick
            // and ExecuteByDefault would never run.
            DoubleClickEnabled = true;
        }

        #region Implementation of IMyToolStripItem
        private Command command;
        public Command Command
        {
            get
            {
                return command;
            }
            set
            {
                // Detach from the old command so its events stop updating this item.
                if (command != null)
                {
                    command.EnabledChanged -= new EventHandler(command_EnabledChanged);
                    command.CheckedChanged -= new EventHandler(command_CheckedChanged);
                }
                command = value;
                if (command != null)
                {
                    command.EnabledChanged += new EventHandler(command_EnabledChanged);
                    command.CheckedChanged += new EventHandler(command_CheckedChanged);
                    Enabled = command.Enabled;
                    Checked = command.Checked;
                }
                else
                {
                    Enabled = false;
                    Checked = false;
                }
            }
        }
        /// <summary>
        /// Lets the command recompute both states, then copies them onto the item.
        /// </summary>
        public void CheckStates()
        {
            if (command == null)
            {
                return;
            }
            command.CheckEnabledStateForCommand();
            Enabled = command.Enabled;
            command.CheckCheckedStateForCommand();
            Checked = command.Checked;
        }
        #endregion

        /// <summary>
        /// Recurses through DropDownItems. An item that is not a ToolStripMenuItem, such as a
        /// separator, is skipped together with anything under it. An Image already set is kept, and
        /// ImageKey only fills an empty one.
        /// </summary>
        public static void SetImage(ImageList imageList, ToolStripItem item)
        {
            if (!(item is ToolStripMenuItem))
            {
                return;
            }
            if (item.Image == null && !string.IsNullOrEmpty(item.ImageKey))
            {
                item.Image = imageList.Images[item.ImageKey];
            }
            ToolStripItemCollection dropDownItems = (item as ToolStripMenuItem).DropDownItems;
            foreach (ToolStripItem subItem in dropDownItems)
            {
                SetImage(imageList, subItem);
            }
        }

		#region Overrides
        protected override void OnClick(EventArgs e)
        {
            if (command != null)
            {
                command.ExecuteOnClick();
            }
            base.OnClick(e);
        }
        protected override void OnDoubleClick(EventArgs e)
        {
            if (command != null)
            {
                command.ExecuteByDefault();
            }
            base.OnDoubleClick(e);
        }
        #endregion

        #region EventHandlers
        private void command_EnabledChanged(object sender, EventArgs e)
        {
            if (command == null)
            {
                return;
            }
            Enabled = command.Enabled;
        }
        private void command_CheckedChanged(object sender, EventArgs e)
        {
            if (command == null)
            {
                return;
            }
            Checked = command.Checked;
        }
        #endregion
	}
}
