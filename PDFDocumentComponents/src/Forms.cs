/*
 * Builds a tree of the forms folder and lets the user open forms, add folders and delete entries
 * from it. Open fills the tree, with the root Tag holding the forms folder path and every other
 * node holding the full path of its subfolder or form file. A node whose Tag is null is a folder
 * not yet created. Its name is edited in place, and AfterLabelEdit then creates the directory and
 * stores the path. The right-click handler sets the selected node before the context menu opens,
 * and the Opening handler enables each item from that node's Tag and parent.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    /// <summary>
    /// The forms library panel: a tree of the folders and saved forms under the forms folder. A
    /// double click opens a form; the context menu opens a form, adds a folder (named in place)
    /// and deletes a form or folder.
    /// </summary>
    public class Forms : UserControl
    {
        #region Fields

        /// <summary>
        /// The extensions "save as form" writes, depending on the edition.
        /// </summary>
        private static readonly string[] s_formExtensions = new string[] { "*.fdc", "*.cfp" };

        /// <summary>
        /// The three commands get the presenter only through the MainAppPresenter setter. Each menu
        /// action sets a command's node and path and then runs it.
        /// </summary>
        private OpenToEditCommand m_openToEditCommand = new OpenToEditCommand();
        private CreateFolderCommand m_createFolderCommand = new CreateFolderCommand();
        private DeleteFormCommand m_deleteFormCommand = new DeleteFormCommand();

        private IContainer components = null;
        private TreeView m_treeView;
        private ContextMenuStrip m_contextMenu;
        private ToolStripMenuItem m_openMenuItem;
        private ToolStripMenuItem m_newFolderMenuItem;
        private ToolStripMenuItem m_deleteMenuItem;

        #endregion

        #region Constructors

        public Forms()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Write-only; the same presenter goes to all three commands.
        /// </summary>
        public MainAppPresenter MainAppPresenter
        {
            set
            {
                m_openToEditCommand.AppPresenter = value;
                m_createFolderCommand.AppPresenter = value;
                m_deleteFormCommand.AppPresenter = value;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Reads the forms folder anew, for example after a form has been saved into it.
        /// </summary>
        public void Open()
        {
            // GetFormsFolderPath creates the folder when it is missing, so a first run shows an
            // empty root instead of failing.
            string formsFolder = FolderPath.GetFormsFolderPath();

            // Clearing first means repeated calls rebuild the tree rather than append to it.
            // BeginUpdate and EndUpdate let the tree redraw only once.
            m_treeView.BeginUpdate();
            m_treeView.Nodes.Clear();
            TreeNode root = new TreeNode(Properties.Resource.FORMS);
            root.Tag = formsFolder;
            addFolderContent(root, formsFolder);
            m_treeView.Nodes.Add(root);
            root.Expand();
            m_treeView.EndUpdate();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Adds the subfolders, then the forms, of a folder; each node keeps its full path in Tag.
        /// </summary>
        private void addFolderContent(TreeNode node, string folder)
        {
            // Recurses once per nesting level. Within a node, subfolders come before forms, each
            // group in the order the file system returns them.
            foreach (string subfolder in Directory.GetDirectories(folder))
            {
                TreeNode folderNode = new TreeNode(Path.GetFileName(subfolder));
                folderNode.Tag = subfolder;
                addFolderContent(folderNode, subfolder);
                node.Nodes.Add(folderNode);
            }
            // Each extension pattern is read in its own pass. For example, a folder holding b.fdc
            // and a.cfp lists b, then a.
            foreach (string extension in s_formExtensions)
            {
                foreach (string file in Directory.GetFiles(folder, extension))
                {
                    TreeNode formNode = new TreeNode(Path.GetFileNameWithoutExtension(file));
                    formNode.Tag = file;
                    node.Nodes.Add(formNode);
                }
            }
        }

        private static bool isForm(TreeNode node)
        {
            // Folder nodes fail File.Exists because their paths are directories, and unnamed
            // folder nodes have a null Tag. So only form nodes pass.
            return (null != node) && (node.Tag is string) && File.Exists(node.Tag as string);
        }

        private void openForm(TreeNode node)
        {
            if (!isForm(node))
            {
                return;
            }
            m_openToEditCommand.FileName = node.Tag as string;
            m_openToEditCommand.Execute();
        }

        private void m_treeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A right click selects the node first, so the menu acts on the node under the mouse.
            if (MouseButtons.Right == e.Button)
            {
                m_treeView.SelectedNode = e.Node;
            }
        }

        private void m_treeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            openForm(e.Node);
        }

        private void m_contextMenu_Opening(object sender, CancelEventArgs e)
        {
            TreeNode node = m_treeView.SelectedNode;
            m_openMenuItem.Enabled = isForm(node);
            // A new folder needs a parent path. The root passes because its Tag is the forms
            // folder.
            m_newFolderMenuItem.Enabled = (null != node) && (null != node.Tag);
            // The forms folder itself is never deleted.
            m_deleteMenuItem.Enabled = (null != node) && (null != node.Tag) && (null != node.Parent);
        }

        private void m_openMenuItem_Click(object sender, EventArgs e)
        {
            openForm(m_treeView.SelectedNode);
        }

        private void m_newFolderMenuItem_Click(object sender, EventArgs e)
        {
            // The command adds a node without a path and starts editing its name; the folder is
            // made when the editing ends.
            m_createFolderCommand.Node = m_treeView.SelectedNode;
            m_createFolderCommand.FileName = m_treeView.SelectedNode.Tag as string;
            m_createFolderCommand.Execute();
        }

        private void m_deleteMenuItem_Click(object sender, EventArgs e)
        {
            m_deleteFormCommand.Node = m_treeView.SelectedNode;
            m_deleteFormCommand.FileName = m_treeView.SelectedNode.Tag as string;
            m_deleteFormCommand.Execute();
        }

        private void m_treeView_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Only a new folder, which has no path yet, is named in place.
            e.CancelEdit = (null != e.Node.Tag);
        }

        private void m_treeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            TreeNode node = e.Node;
            // No label means the user kept the proposed name.
            string name = (null == e.Label) ? node.Text : e.Label;
            // The parent's Tag is the folder the new one goes into. For example, a parent Tag of
            // ...\Forms and the name Invoices give ...\Forms\Invoices.
            string folder = Path.Combine(node.Parent.Tag as string, name);
            try
            {
                // CancelEdit is set before Remove so the edited label is not applied to a node
                // that is leaving the tree.
                if (Directory.Exists(folder))
                {
                    // The folder is shown already.
                    e.CancelEdit = true;
                    node.Remove();
                    return;
                }
                Directory.CreateDirectory(folder);
                // Once the Tag is set, the node counts as a real folder. BeforeLabelEdit then
                // refuses renames, and the New Folder and Delete items become available for it.
                node.Tag = folder;
            }
            catch (Exception ex)
            {
                // A name the file system refuses leaves no folder and no node.
                Log.WriteException(ex);
                e.CancelEdit = true;
                node.Remove();
            }
        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// LabelEdit is switched on so new folders can be named in place; BeforeLabelEdit limits it
        /// to untagged nodes. HideSelection is off so the node the menu acts on stays highlighted
        /// while the menu is open.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.m_treeView = new TreeView();
            this.m_contextMenu = new ContextMenuStrip(this.components);
            this.m_openMenuItem = new ToolStripMenuItem();
            this.m_newFolderMenuItem = new ToolStripMenuItem();
            this.m_deleteMenuItem = new ToolStripMenuItem();
            this.m_contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_openMenuItem
            // 
            this.m_openMenuItem.Name = "openMenuItem";
            this.m_openMenuItem.Text = Properties.Resource.OPEN;
            this.m_openMenuItem.Click += new EventHandler(this.m_openMenuItem_Click);
            // 
            // m_newFolderMenuItem
            // 
            this.m_newFolderMenuItem.Name = "newFolderMenuItem";
            this.m_newFolderMenuItem.Text = Properties.Resource.NEWFOLDER;
            this.m_newFolderMenuItem.Click += new EventHandler(this.m_newFolderMenuItem_Click);
            // 
            // m_deleteMenuItem
            // 
            this.m_deleteMenuItem.Name = "deleteMenuItem";
            this.m_deleteMenuItem.Text = Properties.Resource.DELETE;
            this.m_deleteMenuItem.Click += new EventHandler(this.m_deleteMenuItem_Click);
            // 
            // m_contextMenu
            // 
            this.m_contextMenu.Items.AddRange(new ToolStripItem[] {
                this.m_openMenuItem,
                this.m_newFolderMenuItem,
                this.m_deleteMenuItem});
            this.m_contextMenu.Name = "contextMenu";
            this.m_contextMenu.Opening += new CancelEventHandler(this.m_contextMenu_Opening);
            // 
            // m_treeView
            // 
            this.m_treeView.ContextMenuStrip = this.m_contextMenu;
            this.m_treeView.Dock = DockStyle.Fill;
            this.m_treeView.HideSelection = false;
            this.m_treeView.LabelEdit = true;
            this.m_treeView.Location = new System.Drawing.Point(0, 0);
            this.m_treeView.Name = "treeView";
            this.m_treeView.Size = new System.Drawing.Size(150, 300);
            this.m_treeView.TabIndex = 0;
            this.m_treeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.m_treeView_NodeMouseClick);
            this.m_treeView.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.m_treeView_NodeMouseDoubleClick);
            this.m_treeView.BeforeLabelEdit += new NodeLabelEditEventHandler(this.m_treeView_BeforeLabelEdit);
            this.m_treeView.AfterLabelEdit += new NodeLabelEditEventHandler(this.m_treeView_AfterLabelEdit);
            // 
            // Forms
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_treeView);
            this.Name = "Forms";
            this.Size = new System.Drawing.Size(150, 300);
            this.m_contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
