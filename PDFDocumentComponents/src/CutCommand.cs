/*
 * Singleton cut command that chooses a concrete cut command from the current page's state and then
 * runs it. Execute builds that command each time. An active element goes to the shared
 * CutElementOrTextCommand singleton; otherwise the selected elements go to a new
 * CutElementsCommand. The PagePresenter property only feeds the enable check, while the page that
 * is actually cut is read from the document presenter.
 */
#region using

using System.Collections.Generic;

#endregion

namespace PDFDocumentComponents
{
	public class CutCommand : Command
	{
		#region variables
		private static CutCommand g_instance;
		private PagePresenter m_pagePresenter;
		private Command m_deleteCommand;
		#endregion


		#region constructor
		public CutCommand()
		{
		}
		#endregion

		#region static methods
		public static CutCommand Instance()
		{
			if (g_instance == null)
			{
				g_instance = new CutCommand();
			}

			return g_instance;
		}
		#endregion

		#region properties
		public PagePresenter PagePresenter
		{
			set
			{
				m_pagePresenter = value;
			}
		}
		#endregion

		#region methods
		public override void Execute(bool addToHistory)
		{
			if (!canContinue())
			{
				return;
			}
			createDeleteCommand();

			if (m_deleteCommand != null)
			{
				m_deleteCommand.Execute();
			}
		}

		protected override void checkEnableState()
		{
			// Enabled only when both presenters are set and the page presenter reports a
			// selection.
			if (m_docPresenter == null ||
				m_pagePresenter == null ||
				!m_pagePresenter.IsThereSelectedElements())
			{
				Enabled = false;
			}
			else
			{
				Enabled = true;
			}
		}

		private void createDeleteCommand()
		{
			PagePresenter pagePresenter = m_docPresenter.GetCurrentPagePresenter();
			UIElement element = pagePresenter.GetActiveElement();

			if (element != null)
			{
				// This sets state on the shared singleton before using it, so its
				// DocumentPresenter and Element change for every other holder of that instance.
				CutElementOrTextCommand.Instance().DocumentPresenter = m_docPresenter;
				CutElementOrTextCommand.Instance().Element = element;
				m_deleteCommand = CutElementOrTextCommand.Instance();
			}
			else
			{
				List<UIElement> elements = pagePresenter.GetSelectedElements();
				if (elements != null)
				{
					CutElementsCommand deleteElementsCommand = new CutElementsCommand();
					deleteElementsCommand.DocumentPresenter = m_docPresenter;
					deleteElementsCommand.Page = pagePresenter.Page;
					deleteElementsCommand.Elements = elements;
					m_deleteCommand = deleteElementsCommand;
				}
			}
		}
		#endregion							 
	}
}
