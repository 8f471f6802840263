/*
 * Lowers the zoom by one index by setting NewIndex on a shared ChangeZoomCommand and running it.
 * This command's enabled state mirrors that command through its EnabledChanged event. Instance
 * returns one lazily created object, though the public constructor also allows separate ones.
 */
using System;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
	public class DecreaseZoomCommand : Command
	{
		#region private fields
		private static DecreaseZoomCommand m_uniqueObj;
		private ChangeZoomCommand m_changeZoomCommand;
		#endregion
		#region constructor
		public DecreaseZoomCommand()
		{
		}
		#endregion
		#region public methods
		public static DecreaseZoomCommand Instance()
		{
			if (m_uniqueObj == null)
				m_uniqueObj = new DecreaseZoomCommand();
			return m_uniqueObj;
		}
		public ChangeZoomCommand ChangeZoomCommand
		{
			// Each assignment adds another handler to the given command. It must be set before
			// Execute, which dereferences it.
			set 
			{
				m_changeZoomCommand = value;
				m_changeZoomCommand.EnabledChanged += new EventHandler(changeZoomCommand_EnabledChanged);
				this.Enabled = m_changeZoomCommand.Enabled;
			}
		}
		#endregion

		#region Command Members

		public override void Execute(bool addToHistory)
		{
			if (!canContinue())
			{
				return;
			}
			// When BetweenIndexes is true and the index is 0, the command still runs with NewIndex
			// equal to OldIndex. Otherwise index 0 returns without running anything.
			if (m_changeZoomCommand.BetweenIndexes)
			{
				if (m_changeZoomCommand.OldIndex != 0)
				{
					m_changeZoomCommand.NewIndex = m_changeZoomCommand.OldIndex - 1;  
				}
				else
				{
					m_changeZoomCommand.NewIndex = m_changeZoomCommand.OldIndex;
				}
			}
			else
			{
				if (m_changeZoomCommand.OldIndex != 0)
					m_changeZoomCommand.NewIndex = m_changeZoomCommand.OldIndex - 1;
				else
					return;
			}
			m_changeZoomCommand.Execute();
		}
		#endregion
		#region private methods
		private void changeZoomCommand_EnabledChanged(object sender, EventArgs e)
		{
			Enabled = m_changeZoomCommand.Enabled;
		}
		#endregion
	}
}
