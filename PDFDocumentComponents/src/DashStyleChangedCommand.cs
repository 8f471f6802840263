/*
 * Undoable command that changes the dash style of one shape element. The choices sit in m_array:
 * five styles, or only Solid and Dot in two-state mode. GetOldIndex and SetNewIndex translate
 * between positions in that array and styles. Assigning Shape reads the shape's current style into
 * m_oldDashStyle and raises an index-changed event. Execute with history applies the new style
 * only when it differs, pushes a clone into the presenter's history, then rereads the shape so
 * this live command tracks the new value, while UnExecute restores the old style held at clone
 * time.
 */
using System.Drawing.Drawing2D;

namespace PDFDocumentComponents
{
	public class DashStyleChangedCommand : ElementCommandWithoutSizeChanging
	{
		#region variables
		private DashStyle m_oldDashStyle;
		private DashStyle m_dashStyle;
		#endregion

		#region constructor
		public DashStyleChangedCommand()
		{
			initCommand();
		}

		public DashStyleChangedCommand(bool twoState)
		{
			initCommand(twoState);
		}

		/// <summary>
		/// The clone freezes the old and new styles so the history entry can undo after this
		/// instance moves on. m_array is not copied, so the clone always holds the five-style list
		/// set by the parameterless constructor.
		/// </summary>
		public DashStyleChangedCommand Clone()
		{
			DashStyleChangedCommand cloneDashStyleChangedCommand = new DashStyleChangedCommand();
			cloneDashStyleChangedCommand.AllowUpdating = AllowUpdating;
			cloneDashStyleChangedCommand.m_docPresenter = m_docPresenter;
			cloneDashStyleChangedCommand.m_element = m_element;
		    cloneDashStyleChangedCommand.m_oldDashStyle = m_oldDashStyle;
            cloneDashStyleChangedCommand.m_dashStyle = m_dashStyle;
			return cloneDashStyleChangedCommand;
		}

		#endregion

		#region properties
		public UIElement Shape
		{
			set
			{
				// Null is accepted and only leaves the command disabled; a body that is not a
				// Shape throws.
				if (value != null && !(value.Body is Shape))
				{
					throw new System.ArgumentException("not valid type");
				}
				m_element = value;
				getCurrentValue(true);
			}
		}

		public DashStyle DashStyle
		{
			set{m_dashStyle = value;}
		}
		#endregion

		#region ElementCommandWithoutSizeChanging methods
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
			// Returns -1 when the style is not in the list, for example Custom, or Dash in
			// two-state mode.
			return -1;
		}

		#endregion
        #region Command interface methods
        public override void Execute(bool addToHistory)
        {
            if(!canContinue())
            {
                return;
            }
            if(addToHistory)
            {
                // Executed records whether anything changed, so choosing the same style adds no
                // history entry.
                Executed = (m_oldDashStyle != m_dashStyle);
                if(Executed)
                {
                    applyToElement(m_dashStyle);
                    addCommandToHistory();
                    // Reading the shape back after applying makes m_oldDashStyle equal the new
                    // style, so the next Execute compares against it.
                    getCurrentValue(false);
                    updateParentPage();
                }
            }
            else
            {
                // Without history the style is applied unconditionally and nothing is recorded.
                applyToElement(m_dashStyle);
                updateParentPage();
            }
        }

        public override void UnExecute()
        {
            applyToElement(m_oldDashStyle);
            updateParentPage();
        }

        public override bool Reversible()
        {
            return true;
        }

        #endregion

        #region override

        protected override void checkEnableState()
        {
            Enabled = CheckEnabledState(m_element);
        }

        public static bool CheckEnabledState(UIElement element)
        {
            if(element == null)
                return false;

            return true;
        }

        protected override void checkCheckState()
        {
            if(!Enabled)
                return;
            getCurrentValue(false);
        }

        #endregion

        public static Command CreateCommand(DocumentPresenter docPresenter, UIElement element, DashStyle dashStyle)
        {
            DashStyleChangedCommand dashStyleChangedCommand = new DashStyleChangedCommand();
            dashStyleChangedCommand.DocumentPresenter = docPresenter;
            dashStyleChangedCommand.Shape = element;
            dashStyleChangedCommand.DashStyle = dashStyle;
            return dashStyleChangedCommand;
        }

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
			// The event fires only when the stored old style actually changes.
			DashStyle curDashStyle = (m_element.Body as Shape).DashStyle;

			if (m_oldDashStyle == curDashStyle )
			{
				return;
			}

			m_oldDashStyle = curDashStyle;
			raiseEventIndexChanged();
		}

		private void applyToElement(DashStyle dashStyle)
		{
			(m_element.Body as Shape).DashStyle = dashStyle;
		}

		private void addCommandToHistory()
		{
			CommandsHistory cmdHistory = m_docPresenter.CommandsHistory;
			if (cmdHistory!=null)
			{
				cmdHistory.AddCommand(Clone());
			}	
		}

		#endregion
	}
	
}
