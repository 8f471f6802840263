/*
 * Toolbar button that mirrors a Command's Enabled and Checked state and forwards clicks to it.
 * Assigning Command detaches the old command's change handlers, attaches the new one's and copies
 * its current state. A null command leaves the button disabled and unchecked. A single click runs
 * ExecuteOnClick and a double click runs ExecuteByDefault, each before the base handler raises its
 * events.
 */
using System;
using System.Windows.Forms;
using PDFDocumentComponents;

namespace PDFMaker
{
    class MyToolStripButton : ToolStripButton, IMyToolStripItem
    {
        private Command m_command;

        public MyToolStripButton()
            : base()
        {
            // Without this, ToolStripItem never raises double clicks and OnDoubleClick would not
            // run.
            DoubleClickEnabled = true;
        }

        public Command Command
        {
            get { return m_command; }
            set
            {
                // Detaching first stops a replaced command from still changing this button and
                // from holding a reference to it.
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
                    this.Enabled = false;
                    this.Checked = false;
                };
            }
        }

        protected override void OnClick(EventArgs e)
        {
            if (null != m_command)
            {
                m_command.ExecuteOnClick();
            }
            base.OnClick(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            if (null != m_command)
            {
                m_command.ExecuteByDefault();
            }
            base.OnDoubleClick(e);
        }

        private void m_command_EnabledChanged(object sender, EventArgs e)
        {
            // The null check covers a change event arriving after Command was set to null.
            if (null != m_command) this.Enabled = m_command.Enabled;
        }

        private void m_command_CheckedChanged(object sender, EventArgs e)
        {
            if (null != m_command) this.Checked = m_command.Checked;
        }
    }
}
