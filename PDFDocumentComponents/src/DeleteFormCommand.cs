/*
 * Deletes the file or whole folder at FileName after a yes/no confirmation, then removes the
 * matching tree node. Choosing No leaves both the disk and the tree untouched. Any exception,
 * including one for a missing path, is logged rather than shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace PDFDocumentComponents
{
	public class DeleteFormCommand : Command
	{
		#region private fields 
		private string m_filename;
		private TreeNode m_node;
		private MainAppPresenter m_appPresenter;
		#endregion
		#region constructors
		public DeleteFormCommand()
		{

		}
		#endregion
		#region properties
		public string FileName
		{
			get { return m_filename; }
			set { m_filename = value;}
		}
		public TreeNode Node
		{
			get { return m_node; }
			set { m_node = value; }
		}
        public MainAppPresenter AppPresenter
        {
            set { m_appPresenter = value; }
        }
		#endregion
		#region public methods
		public override void Execute(bool addToHistory)
		{
			if (!canContinue())
			{
				return;
			}
			try
			{
				// GetAttributes throws for a path that does not exist, so control jumps to the
				// catch before any prompt appears.
				if ((File.GetAttributes(m_filename) & FileAttributes.Directory) == FileAttributes.Directory)
				{
					if (MessageBox.Show(Properties.Resource.REMOVEFOLDER, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						// The delete is recursive, so subfolders and their files are removed too.
						Directory.Delete(m_filename, true);
					}
					else
					{
						return;
					}
				}
				else if (MessageBox.Show(Properties.Resource.REMOVEFORM, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					File.Delete(m_filename);
				}
				else
				{
					return;
				}
				// This is reached only when a delete call returned without throwing.
				m_node.Remove();
			}
			catch (Exception ex)
			{
				Log.WriteException(ex);
			}
		}
		#endregion
		#region protected methods
		protected override void checkEnableState()
		{
			Enabled = ! (m_appPresenter == null);
		}
		#endregion
	}	
}
