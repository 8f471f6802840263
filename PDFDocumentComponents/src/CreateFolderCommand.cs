/*
 * Adds a tree node labelled with the NEWFOLDER resource text and puts it into label-edit mode so
 * the user can name it. Where the node goes depends on FileName: a directory gets the node as a
 * child of Node, and any other path gets it as a sibling of Node. Only the tree view changes;
 * nothing is created on disk in this method.
 */
using System;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Class, which implements the logic of adding of new folder or group of related files
    /// </summary>
    public class CreateFolderCommand : Command
    {

        private string m_FileName;
        private TreeNode m_Node;
        private MainAppPresenter m_appPresenter;

        /// <summary>
        /// creates object
        /// </summary>
        public CreateFolderCommand()
        {
        }

        /// <summary>
        /// Gets/sets file name
        /// </summary>
        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }

        /// <summary>
        /// Gets/sets node
        /// </summary>
        public TreeNode Node
        {
            get { return m_Node; }
            set { m_Node = value; }
        }

        /// <summary>
        /// Sets application presenter
        /// </summary>
        public MainAppPresenter AppPresenter
        {
            set { m_appPresenter = value; }
        }

        /// <inheritdoc />
        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
                return;

            try
            {
                string newText = Properties.Resource.NEWFOLDER;

                TreeNode newNode;

                // File.GetAttributes throws for a missing path or a null FileName; that, like a
                // null Node, lands in the catch below and no node is added.
                if ((System.IO.File.GetAttributes(m_FileName) & System.IO.FileAttributes.Directory) == System.IO.FileAttributes.Directory)
                {
                    newNode = m_Node.Nodes.Add(newText);
                }
                else
                {
                    // A top-level node has no Parent, so the sibling goes into the TreeView's root
                    // collection.
                    if (m_Node.Parent == null)
                        newNode = m_Node.TreeView.Nodes.Add(newText);
                    else
                        newNode = m_Node.Parent.Nodes.Add(newText);
                }
                newNode.BeginEdit();
            }
            catch (Exception ex)
            {
                // Failures are only logged; nothing is rethrown to the caller.
                Log.WriteException(ex);
            }
        }

        /// <inheritdoc />
        protected override void checkEnableState()
        {
            Enabled = m_appPresenter != null;
        }
    }
}
