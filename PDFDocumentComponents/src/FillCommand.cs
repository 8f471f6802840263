/*
 * Fills text fields of the document from the database. Execute walks every element of every page.
 * Elements with both a field name and ID whose body is an editable TextBlockWithCarriage are
 * looked up, first by ID and name and then by name alone, and their text is set through a
 * TextChangedCommand. The user is asked before different non-empty text is overwritten and picks a
 * row when several match. A ChainPosition passed by reference marks the first executed change
 * Begin and the last End.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
	public class FillCommand : Command
	{
		#region Instances
		private static FillCommand m_object;
		private GraphicsDocument m_document;
		private Database m_database;
		/// <summary>
		/// Remember the user's overwrite answer for the rest of one Execute run; both are reset at
		/// its start.
		/// </summary>
		private bool m_doSomethingForAll;
		private bool m_doSomething;
		#endregion
		#region Constructors
		public FillCommand()
		{
		}

		public static FillCommand Instance()
		{
			if (m_object == null)
			{
				m_object = new FillCommand();
			}
			return m_object;
		}
		#endregion

		#region Properties
		public GraphicsDocument Document
		{
			get
			{
				return m_document;
			}
			set
			{
				m_document = value;
			}
		}

		public Database Database
		{
			set
			{
				m_database = value;
			}
		}
		#endregion

		public override void Execute(bool addToHistory)
		{
			if (!canContinue())
			{
				return;
			}
			m_doSomethingForAll = false;
			m_doSomething = false;

			ChainPosition chainPosition = ChainPosition.None;

			for (int i = 0; i < m_document.PageCount; i++)
			{
				GraphicsPage page = m_document.GetPage(i) as GraphicsPage;
				for (int j = 0; j < page.ElementsCount; j++)
				{
					// Begin stays pending from the first element until some change executes and
					// takes it.
					if (i == 0 && j == 0)
					{
						chainPosition = ChainPosition.Begin;
					}
					// At the last element a still-pending Begin means nothing has changed yet, so
					// it becomes None, and in a one-element document the single change gets None.
					// Otherwise End is set for the last change.
					if (m_document.PageCount - 1 == i && page.ElementsCount - 1 == j)
					{
						if (chainPosition == ChainPosition.None)
						{
							chainPosition = ChainPosition.End;
						}
						else
						{
							chainPosition = ChainPosition.None;
						}
					}
					UIElement element = page.GetElement(j);
					setElementContent(element, ref chainPosition);
				}
				updateLastCommand();

				// These checks cover a first or last page with no elements, where the inner loop
				// never runs.
				if (i == 0 && page.ElementsCount == 0)
				{
					chainPosition = ChainPosition.Begin;
				}
				if (m_document.PageCount - 1 == i && page.ElementsCount == 0)
				{
					if (chainPosition == ChainPosition.None)
					{
						chainPosition = ChainPosition.End;
					}
					else
					{
						chainPosition = ChainPosition.None;
					}
				}
			}
			// End still set means the last element made no change, so it is applied here.
			if (ChainPosition.End == chainPosition)
			{
				setChainPosition(chainPosition);
			}
			
		}

		protected override void checkEnableState()
		{
			this.Enabled = (m_document != null && m_document.PageCount != 0 && m_database != null) ? true : false;
		}

		private void setElementContent(UIElement element, ref ChainPosition chainPosition)
		{
			if (String.IsNullOrEmpty(element.FieldID.Name) || String.IsNullOrEmpty(element.FieldID.ID))
			{
				return;
			}
			if (!(element.Body is TextBlockWithCarriage))
			{
				return;
			}
			if (!(element.Body as TextBlockWithCarriage).IsEditBlock)
			{
				return;
			}
			searchFieldContent(element, ref chainPosition);
		}

        private void searchFieldContent(UIElement element, ref ChainPosition chainPosition)
        {
			string id = element.FieldID.ID;
			string name = element.FieldID.Name;
			// IDs not starting with "Global" are replaced by the ID the names table holds for this
			// name.
			if (!id.StartsWith("Global"))
			{
				id = m_docPresenter.MainAppPresenter.NamesTable.GetIdByName(name);
			}
			m_database.LoadContent(id, name);
			DataTable dataTable = m_database.DataTable;
			if (dataTable.Rows.Count == 0)
			{
                // No rows for the ID, so the search is retried by name alone.
                searchFieldContentWithoutID(element, ref chainPosition);
				return;
			}
			string content = getContent(dataTable, out id);
			setContent(element, name, content, ref chainPosition);
		}

		private void searchFieldContentWithoutID(UIElement element, ref ChainPosition chainPosition)
		{
			string id = element.FieldID.ID;
			string name = element.FieldID.Name;
			if (!id.StartsWith("Global"))
			{
				id = m_docPresenter.MainAppPresenter.NamesTable.GetIdByName(name);
			}
			m_database.LoadIdAndContent(name);
			DataTable dataTable = m_database.DataTable;
			if (dataTable.Rows.Count == 0)
			{
				// With no match by name, an empty record is added only when IsDefindUserName is
				// true on the body.
				if (element.Body.IsDefindUserName)
				{
					string content = String.Empty;
					addRecordToDB(name, content);
				}
				return;
			}
			
			string content1 = getContent(dataTable, out id);
			setContent(element, name, content1, ref chainPosition);
			// A row chosen here replaces the element's FieldID with that row's Id.
			if (!String.IsNullOrEmpty(id))
			{
				element.FieldID = new FieldID(id, name);
			}
		}

		private void setContent(UIElement element, string name, string content, ref ChainPosition chainPosition)
		{
			string oldText = (element.Body as TextBlockWithCarriage).Text;
            // Empty text is replaced without asking, and equal text is left alone.
            if (!String.IsNullOrEmpty(oldText))
            {
				if (oldText.Equals(content))
                {
                    return;
                }
                if (!m_doSomethingForAll)
                {
                    ReplaceQuestionDialog dialog = new ReplaceQuestionDialog(name);
                    DialogResult result = dialog.ShowDialog();
                    // OK replaces and Ignore skips, and either choice is kept for the rest of the
                    // run when the dialog's Repeat is set; any other result skips this field only.
                    switch (result)
                    {
                        case DialogResult.OK:
                            m_doSomething = true;
                            m_doSomethingForAll = dialog.Repeat;
                            break;
                        case DialogResult.Ignore:
                            m_doSomething = false;
                            m_doSomethingForAll = dialog.Repeat;
                            break;
                        default:
                            m_doSomething = false;
                            break;
                    }
                }
                if (!m_doSomething) return;
			}

			TextChangedCommand command = new TextChangedCommand(element);
			command.AllowUpdating = false;
			command.DocumentPresenter = m_docPresenter;
			(element.Body as TextBlockWithCarriage).Graphics = TextBlockBase.TempGraphics;
			(element.Body as TextBlockWithCarriage).SetText(content);
			command.Execute();
			// Only an executed change takes the pending chain mark; the changes after it get None
			// until End.
			if (command.Executed)
			{
				setChainPosition(chainPosition);
				chainPosition = ChainPosition.None;
			}
		}

		private void addRecordToDB(string name, string text)
		{
			if (String.IsNullOrEmpty(name))
			{
				return;
			}
			// The record gets the next number from the database, the ID and comment the names
			// table holds for the name, and the current profile.
			int nextNumber = m_database.GetNextNumber();
			string comment;
			string id = m_docPresenter.MainAppPresenter.NamesTable.GetIdAndCommentByName(name, out comment);
			m_database.AddRecord(nextNumber.ToString(), id, name, text, comment, m_database.CurrentProfile);
		}

		private string getContent(DataTable dataTable, out string id)
		{
			switch (dataTable.Rows.Count)
			{
				case 0:
					id = String.Empty;
					return "";
				case 1:
					id = dataTable.Rows[0]["Id"].ToString();
					return dataTable.Rows[0]["Content"].ToString();
				default:
					ChooseContentDialog dialog = new ChooseContentDialog();
					string[] array = new string[dataTable.Rows.Count];
					for (int i = 0; i < dataTable.Rows.Count; i++)
					{
						array[i] = dataTable.Rows[i]["Content"].ToString();
					}
					dialog.ContentArray = array;
					// A cancelled dialog or no selection gives empty content and ID.
					if (DialogResult.OK == dialog.ShowDialog() && -1 != dialog.Index)
					{
						id = dataTable.Rows[dialog.Index]["Id"].ToString();
						return dataTable.Rows[dialog.Index]["Content"].ToString();
					}
					id = String.Empty;
					return "";
			}
		}
	}
}
