/*
 * Base for undoable commands that add or delete one record in a Database, using the six text
 * fields set through SetData. Subclasses combine addRecord and deleteRecord as opposite operations
 * and register a clone in the database's command history.
 */
namespace PDFDocumentComponents
{
    public abstract class AddDeleteRecordCommandBase : Command
    {
        protected Database m_database;
        protected string m_number;
        protected string m_id;
        protected string m_name;
        protected string m_content;
        protected string m_comment;
        protected string m_profiles;

        public abstract AddDeleteRecordCommandBase Clone();

        protected AddDeleteRecordCommandBase() { }

        public Database Database { set { m_database = value; } }

        public void SetData(string number, string id, string name, string content, string comment, string profiles)
        {
            m_number = number;
            m_id = id;
            m_name = name;
            m_content = content;
            m_comment = comment;
            m_profiles = profiles;
        }

        public override bool Reversible() { return true; }

        protected void addRecord() { m_database.AddRecord(m_number, m_id, m_name, m_content, m_comment, m_profiles, false); }
        /// <summary>
        /// Deletion identifies the record by its number alone; the other five fields are not used.
        /// </summary>
        protected void deleteRecord() { m_database.DeleteRecord(m_number, false); }

        /// <summary>
        /// The command is enabled only once a Database has been assigned.
        /// </summary>
        protected override void checkEnableState() { Enabled = (m_database != null); }

        protected void tryToAddCommandToHistory()
        {
            // A clone is added rather than this instance; when the database has no history,
            // nothing is recorded.
            CommandsHistory history = m_database.CommandsHistory;
            if (history != null)
                history.AddCommand(Clone());
        }
    }
}
