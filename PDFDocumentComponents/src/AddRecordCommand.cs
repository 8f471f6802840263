/*
 * Adds a record to a database on Execute and deletes it on UnExecute; the record's data and the
 * add and delete logic live in AddDeleteRecordCommandBase.
 */
namespace PDFDocumentComponents
{
    public class AddRecordCommand : AddDeleteRecordCommandBase
    {
        public AddRecordCommand()
        {
        }
        /// <summary>
        /// Builds a new AddRecordCommand carrying the same presenter, database and record fields,
        /// so the clone adds and deletes the same record.
        /// </summary>
        public override AddDeleteRecordCommandBase Clone()
        {
            AddRecordCommand addRecordCommand = new AddRecordCommand();
            addRecordCommand.AllowUpdating = AllowUpdating;
            addRecordCommand.m_docPresenter = m_docPresenter;
            addRecordCommand.m_database = m_database;
            addRecordCommand.m_number = m_number;
            addRecordCommand.m_id = m_id;
            addRecordCommand.m_name = m_name;
            addRecordCommand.m_content = m_content;
            addRecordCommand.m_comment = m_comment;
            addRecordCommand.m_profiles = m_profiles;
            return addRecordCommand;
        }

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }
            addRecord();
            // The command is recorded only when addToHistory is set; UnExecute reverses it by
            // deleting the record.
            if (addToHistory)
            {
                tryToAddCommandToHistory();
            }
        }

        public override void UnExecute()
        {
            deleteRecord();
        }
    }
}
