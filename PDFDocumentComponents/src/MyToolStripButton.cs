/*
 * Toolbar button bound to a Command. It mirrors the command's Enabled and Checked state through
 * its events. A single click runs ExecuteOnClick, and a double click, switched on in the
 * constructor, runs ExecuteByDefault.
 */
using System;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
	public class MyToolStripButton : ToolStripButton,IMyToolStripItem
	{
		Command m_Command;

		public MyToolStripButton() :
			base()
		{
			DoubleClickEnabled = true;
		}

		#region IMyToolStripItem Members

		public Command Command
		{
			get
			{
				return m_Command;
			}
			// The handlers are detached from the old command before switching, so that command no
			// longer updates this button. A null value disables and unchecks it.
			set
			{
				if (m_Command != null){
					m_Command.EnabledChanged -= OnEnabledChanged;
					m_Command.CheckedChanged -= OnCheckedChanged;
				}
				
				m_Command = value;
				if (m_Command != null)
				{
					m_Command.EnabledChanged += OnEnabledChanged;
					m_Command.CheckedChanged += OnCheckedChanged;
					Enabled = m_Command.Enabled;
					Checked = m_Command.Checked;
				}
				else
				{
					Enabled = false;
					Checked = false;
				}
			}
		}

		/// <summary>
		/// Asks the command to recompute each state, then copies the result.
		/// </summary>
		public void CheckStates()
		{
			if (m_Command == null)
				return;

			m_Command.CheckEnabledStateForCommand();
			Enabled=m_Command.Enabled;

			m_Command.CheckCheckedStateForCommand();
			Checked=m_Command.Checked;
		}

		#endregion

		#region override methods

		/// <summary>
		/// The command runs before base raises the Click event.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			if (m_Command != null)
				m_Command.ExecuteOnClick();
			base.OnClick(e);
		}
    
		protected override void OnDoubleClick(EventArgs e)
		{
			if (m_Command != null)
				m_Command.ExecuteByDefault();
			base.OnDoubleClick(e);
		}

		#endregion

		#region event hadlers

		private void OnEnabledChanged(object sender, EventArgs e)
		{
			if (m_Command == null)
				return;
			Enabled = m_Command.Enabled;
		}

		private void OnCheckedChanged(object sender, EventArgs e)
		{
			if (m_Command == null)
				return;
			Checked = m_Command.Checked;
		}
 
        #endregion

	}
}
