/*
 * Undoable removal of a database record. Execute deletes the record and, when asked, records
 * itself in history; UnExecute adds the record back. Clone copies the presenter, the database and
 * the record fields into a new command.
 */
namespace PDFDocumentComponents
{
	public class DeleteRecordCommand : AddDeleteRecordCommandBase
	{
		#region constructors
		public DeleteRecordCommand():base(){}
		#endregion
		#region overriden methods
		public override AddDeleteRecordCommandBase Clone()
		{
			DeleteRecordCommand command=new DeleteRecordCommand();
			command.AllowUpdating=this.AllowUpdating;
			command.m_docPresenter=this.m_docPresenter;
			command.m_database=this.m_database;
			command.m_number=this.m_number;
			command.m_id=this.m_id;
			command.m_name=this.m_name;
			command.m_content=this.m_content;
			command.m_comment=this.m_comment;
			command.m_profiles=this.m_profiles;
			return command;
		}
		public override void Execute(bool addToHistory)
		{
			if (!canContinue())
			{
				return;
			}
			deleteRecord();
			if (addToHistory)
			{
				tryToAddCommandToHistory();
			}
		}
		public override void UnExecute()
		{
			addRecord();
		}

		#endregion
	}
}
