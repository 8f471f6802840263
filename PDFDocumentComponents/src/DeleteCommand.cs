/*
 * Deletes what is selected on the current page. Execute rebuilds the delegate command each time: a
 * single-element delete when an element is active, and otherwise a bulk delete of the selected
 * elements. The command is enabled only while both presenters are set and the page presenter
 * reports a selection.
 */
using System.Collections.Generic;

namespace PDFDocumentComponents
{
	public class DeleteCommand : Command
	{
		private static DeleteCommand m_uniqueObj;
		private PagePresenter m_pagePresenter;
		private Command m_command;
		public DeleteCommand()
		{

		}

		public static DeleteCommand Instance()
		{
			if (m_uniqueObj == null)
				m_uniqueObj = new DeleteCommand();
			return m_uniqueObj;
		}
		public PagePresenter PagePresenter
		{
			set { m_pagePresenter = value; }
		}

		#region overriden methods
		public override void Execute(bool addToHistory)
		{
			if (!canContinue())
			{
				return;
			}
			updateCommand();
			// If neither branch of updateCommand assigns, m_command still holds the command built
			// by an earlier call, and that one runs.
			if (m_command != null)
			{
				m_command.Execute();
			}
		}
		protected override void checkEnableState()
		{
			Enabled = ! (m_docPresenter == null || m_pagePresenter == null || ! m_pagePresenter.IsThereSelectedElements());			
		}

		#endregion
		#region private methods
		private void updateCommand()
		{
			// The page is taken from the document presenter here, not from the PagePresenter
			// property that the enabled check uses.
			PagePresenter pagePresenter = m_docPresenter.GetCurrentPagePresenter();
			UIElement element = pagePresenter.GetActiveElement();
			if (element != null)
			{
				DeleteElementOrTextCommand command = DeleteElementOrTextCommand.Instance();
				command.DocumentPresenter = m_docPresenter;
				command.Element = element;
				m_command = command;
				return;
			}
			List<UIElement> elements = pagePresenter.GetSelectedElements();
			if (elements != null)
			{
				AddDeleteItemsCommandBase command = new AddDeleteItemsCommandBase(AddDeleteItemCommandType.DeleteElement);
				command.DocumentPresenter = (DocumentPresenter)m_docPresenter;
				command.Page = pagePresenter.Page;
				command.Elements = elements;
				m_command = command;
				return;
			}
		}
		#endregion

	}
	
}
