using System;
using System.Windows.Forms;

namespace PDFDocumentComponents.Synchronized_Processes.Commands
{
	/// <summary>
	///  Command for change the Zoom of Document. Zoom in.
	/// </summary>
	public class IncreaseZoomCommand : Command
	{
		/// <summary>
		/// Singleton.
		/// </summary>
		private static IncreaseZoomCommand m_increaseZoomCommand;

		/// <summary>
		/// Instead of constructor. Singleton. 
		/// </summary>
		/// <returns></returns>
		public static IncreaseZoomCommand Instance()
		{
			if (m_increaseZoomCommand == null)
			{
				m_increaseZoomCommand = new IncreaseZoomCommand();
			}
			return m_increaseZoomCommand;
		}

		/// <summary>
		/// Constructor. Use static Instance function instead.
		/// </summary>
		public IncreaseZoomCommand()
		{
		}

		private ChangeZoomCommand m_changeZoomCommand;

		/// <summary>
		/// Sets used ChangeZoomCommand.
		/// </summary>
		public ChangeZoomCommand ChangeZoomCommand
		{
			set
			{
				m_changeZoomCommand = value;
				m_changeZoomCommand.EnabledChanged += new EventHandler(m_changeZoomCommand_EnabledChanged);
				this.Enabled = m_changeZoomCommand.Enabled;
			}
		}

		/// <summary>
		/// Increase zoom.
		/// </summary>
		/// <param name="addToHistory"></param>
		public override void Execute(bool addToHistory)
		{
			if (!canContinue())
			{
				return;
			}
			if (m_changeZoomCommand.BetweenIndexes)
			{
				m_changeZoomCommand.NewIndex = m_changeZoomCommand.OldIndex;
			}
			else
			{
				if (m_changeZoomCommand.OldIndex < m_changeZoomCommand.Array.Length - 1)
				{
					m_changeZoomCommand.NewIndex = m_changeZoomCommand.OldIndex + 1;
				}
				else
				{
					return;
				}
			}
			m_changeZoomCommand.Execute();
		}

		/// <summary>
		/// Change Enable field.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_changeZoomCommand_EnabledChanged(object sender, EventArgs e)
		{
			this.Enabled = m_changeZoomCommand.Enabled;
		}
	}
}
