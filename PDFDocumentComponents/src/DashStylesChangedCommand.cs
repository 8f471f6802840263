/*
 * Changes the dash style of several shapes at once. A MacroCommand builds one
 * DashStyleChangedCommand per shape, and the children are run together. Assigning Shapes passes
 * the list to the macro command and computes a combined old style that drives the index-changed
 * event. The style array and the index mapping match the single-shape command.
 */
using System.Collections.Generic;
using System.Drawing.Drawing2D;

namespace PDFDocumentComponents
{
	public class DashStylesChangedCommand : ElementsCommandWithoutSizeChanging
	{
		#region variables
		private DashStyle m_oldDashStyle;
		private DashStyle m_dashStyle;
		private bool m_twoState;
		/// <summary>
		/// The argument array later passed to its CreateCommand matches the parameters of
		/// DashStyleChangedCommand.CreateCommand.
		/// </summary>
		private MacroCommand m_macroCommand = new MacroCommand(typeof(DashStyleChangedCommand));
		#endregion

		#region constructor
		public DashStylesChangedCommand()
		{
			initCommand();
		}

		public DashStylesChangedCommand(bool twoState)
		{
			m_twoState = twoState;
			initCommand(twoState);
		}
		#endregion

		#region properties
		public List<UIElement> Shapes
		{
			set
			{
				// Reassigning the same list reference does nothing, so the macro command's objects
				// and the old style are not refreshed.
				if (m_elements == value)
				{
					return;
				}
				
				m_elements = value;
				List<object> elements = 
					m_elements != null ? new List<object>(m_elements.ToArray()) : null;
				m_macroCommand.AddObjects(elements);
				getCurrentValue(true);
			}
		}
		#endregion

		#region ElementsCommandWithoutSizeChanging methods
		public override int GetOldIndex()
		{
			return arrayIndexByDashStyle(m_oldDashStyle);
		}

		public override void SetNewIndex(int index)
		{
			m_dashStyle = (DashStyle)m_array[index];
		}

		private int arrayIndexByDashStyle(DashStyle dashStyle)
		{
			for (int i = 0; i < m_array.Length; i++)
			{
				if (dashStyle == (DashStyle)m_array[i])
				{
					return i;
				}
			}
			return -1;
		}

		#endregion

		#region Command methods
		public override void Execute(bool addToHistory)
		{
			if (!canContinue())
			{
				return;
			}
			
			List<Command> commands = createAllCommand();
			// The macro command needs the current document presenter before it runs the per-shape
			// commands.
			m_macroCommand.DocumentPresenter = m_docPresenter;
			m_macroCommand.ExecuteAllCommand(commands, false);
			updateLastCommand();
		}

		protected override void checkEnableState()
		{
			m_macroCommand.CheckEnabledStateForCommand();
			Enabled = m_macroCommand.Enabled;
		}

		protected override void checkCheckState()
		{
			if (!Enabled) 
			{
				return;
			}

			getCurrentValue(false);
		}

		#endregion
		#region private methods

		private void initCommand()
		{		  
			object [] dashstyles =	
				{
					DashStyle.Solid, 
					DashStyle.Dash,
					DashStyle.Dot,
					DashStyle.DashDot,
					DashStyle.DashDotDot
				};
		
			m_array = dashstyles;
		}

		private void initCommand(bool twoState)
		{
			if (!twoState)
			{
				initCommand();
			}
			else
			{
				object [] dashstyles =	
					{
						DashStyle.Solid, 
						DashStyle.Dot
					};
		
				m_array = dashstyles;

			}
		}


		private void getCurrentValue(bool checkBefore)
		{	
			if (checkBefore)
			{
				checkEnableState();
				if (!Enabled)
				{
					return;
				}
			}

			// If every shape shares a style, that style is used; any mismatch becomes Custom,
			// which GetOldIndex maps to -1. For example, Solid, Solid, Dot yields Custom.
			DashStyle dashStyle = (m_elements[0].Body as Shape).DashStyle;

			for (int i = 1; i < m_elements.Count; i++)
			{
				if (dashStyle != (m_elements[i].Body as Shape).DashStyle)
				{
					dashStyle = DashStyle.Custom;
					break;
				}
			}

			if (m_oldDashStyle == dashStyle)
			{
				return;
			}

			m_oldDashStyle = dashStyle;
			raiseEventIndexChanged();
		}

		protected List<Command> createAllCommand()
		{
			List<Command> commandsRange = new List<Command>(m_elements.Count);

			for (int i = 0; i < m_elements.Count; i++)
			{
				Command command = m_macroCommand.CreateCommand(new object[] { m_docPresenter, m_elements[i], m_dashStyle });
				// With more than one shape, each child command has updating turned off; a single
				// shape keeps its own updating.
				if (m_elements.Count != 1)
				{
					command.AllowUpdating = false;
				}

				commandsRange.Add(command);
			}

			return commandsRange;
		}

		#endregion
	}
}
