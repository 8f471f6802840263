using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Records used to fill the forms: a number, the field id and name, the content, a comment and
    /// the profiles (comma separated) the record belongs to. The records are kept in an XML file
    /// in the database folder. DataTable holds a copy of the rows last loaded, filtered by the
    /// current profile unless AllProfiles is set. Adding and deleting go through commands, so they
    /// can be undone in the database tab.
    /// </summary>
    public class Database : DatabaseBase
    {
        #region Fields

        private string m_currentProfile = string.Empty;
        private bool m_allProfiles;
        private CommandsHistory m_commandsHistory = new CommandsHistory();

        #endregion

        #region Events

        public event EventHandler CurrentProfileChanged;
        public event EventHandler AllProfilesChanged;

        #endregion

        #region Constructor

        public Database()
        {
            m_tableName = "Records";
            m_baseName = FolderPath.GetDatabaseFolderPath() + "\\Database.xml";

            // The file is created on first use.
            if (!File.Exists(m_baseName))
            {
                createDatabase();
            }
        }

        #endregion

        #region Properties

        public CommandsHistory CommandsHistory
        {
            get
            {
                return m_commandsHistory;
            }
        }

        public string CurrentProfile
        {
            get
            {
                return m_currentProfile;
            }
            set
            {
                if (m_currentProfile == value)
                {
                    return;
                }
                m_currentProfile = value;
                if (CurrentProfileChanged != null)
                {
                    CurrentProfileChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// True to see the records of every profile.
        /// </summary>
        public bool AllProfiles
        {
            get
            {
                return m_allProfiles;
            }
            set
            {
                if (m_allProfiles == value)
                {
                    return;
                }
                m_allProfiles = value;
                if (AllProfilesChanged != null)
                {
                    AllProfilesChanged(this, new EventArgs());
                }
            }
        }

        #endregion

        #region Loading

        /// <summary>
        /// Loads the records of the current profile.
        /// </summary>
        public override void LoadAllData()
        {
            load(delegate(DataRow row) { return true; });
        }

        /// <summary>
        /// Loads the records of the current profile that have the field id.
        /// </summary>
        public void LoadContent(string id, string name)
        {
            load(delegate(DataRow row) { return row["Id"].ToString() == id; });
        }

        /// <summary>
        /// Loads the records of the current profile that have the field name.
        /// </summary>
        public void LoadIdAndContent(string name)
        {
            load(delegate(DataRow row) { return row["Name"].ToString() == name; });
        }

        /// <summary>
        /// Every profile named by a record, once each, in the order found.
        /// </summary>
        public string[] GetAllProfiles()
        {
            List<string> profiles = new List<string>();
            foreach (DataRow row in openTable().Rows)
            {
                foreach (string profile in splitProfiles(row["Profiles"].ToString()))
                {
                    if (!profiles.Contains(profile))
                    {
                        profiles.Add(profile);
                    }
                }
            }
            return profiles.ToArray();
        }

        /// <summary>
        /// One more than the highest record number; 1 for an empty database.
        /// </summary>
        public int GetNextNumber()
        {
            int max = 0;
            foreach (DataRow row in openTable().Rows)
            {
                int number;
                if (int.TryParse(row["Number"].ToString(), out number) && number > max)
                {
                    max = number;
                }
            }
            return max + 1;
        }

        #endregion

        #region Changing

        /// <summary>
        /// Adds a record that can be undone. False when the number is not a number or is taken.
        /// </summary>
        public bool AddRecord(string number, string id, string name, string content, string comment, string profiles)
        {
            return AddRecord(number, id, name, content, comment, profiles, true);
        }

        public bool AddRecord(string number, string id, string name, string content, string comment, string profiles, bool addToHistory)
        {
            int value;
            if (!int.TryParse(number, out value) || findRow(openTable(), number) != null)
            {
                return false;
            }
            if (addToHistory)
            {
                AddRecordCommand command = new AddRecordCommand();
                command.Database = this;
                command.SetData(number, id, name, content, comment, profiles);
                command.Execute();
                return true;
            }

            DataTable table = m_dataSet.Tables[m_tableName];
            DataRow row = table.NewRow();
            row["Number"] = number;
            row["Id"] = id;
            row["Name"] = name;
            row["Content"] = content;
            row["Comment"] = comment;
            row["Profiles"] = profiles;
            table.Rows.Add(row);
            acceptChangesAndSave();
            return true;
        }

        /// <summary>
        /// Deletes a record so that it can be added back by undo.
        /// </summary>
        public void DeleteRecord(string number)
        {
            DeleteRecord(number, true);
        }

        public void DeleteRecord(string number, bool addToHistory)
        {
            DataRow row = findRow(openTable(), number);
            if (row == null)
            {
                return;
            }
            if (addToHistory)
            {
                DeleteRecordCommand command = new DeleteRecordCommand();
                command.Database = this;
                command.SetData(number, row["Id"].ToString(), row["Name"].ToString(), row["Content"].ToString(),
                    row["Comment"].ToString(), row["Profiles"].ToString());
                command.Execute();
                return;
            }
            row.Delete();
            acceptChangesAndSave();
        }

        /// <summary>
        /// Changes the fields of the record with the number; its id stays.
        /// </summary>
        public void UpdateRecordWithId(string number, string name, string content, string comment, string profiles)
        {
            DataRow row = findRow(openTable(), number);
            if (row == null)
            {
                return;
            }
            row["Name"] = name;
            row["Content"] = content;
            row["Comment"] = comment;
            row["Profiles"] = profiles;
            acceptChangesAndSave();
        }

        /// <summary>
        /// Gives records with a local id the common id of their name, where one is known.
        /// </summary>
        internal void ReplaceLocalIds(Dictionary<string, string> globalIds)
        {
            bool changed = false;
            foreach (DataRow row in openTable().Rows)
            {
                string name = row["Name"].ToString();
                if (row["Id"].ToString().StartsWith("Local_") && globalIds.ContainsKey(name))
                {
                    row["Id"] = globalIds[name];
                    changed = true;
                }
            }
            if (changed)
            {
                acceptChangesAndSave();
            }
        }

        #endregion

        #region Protected methods

        protected override void createTable()
        {
            DataTable table = m_dataSet.Tables.Add(m_tableName);
            table.Columns.Add("Number", typeof(string));
            table.Columns.Add("Id", typeof(string));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Content", typeof(string));
            table.Columns.Add("Comment", typeof(string));
            table.Columns.Add("Profiles", typeof(string));
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Reads the file again; a file without records has lost its table, which is made anew.
        /// </summary>
        private DataTable openTable()
        {
            resetAndOpen();
            if (!m_dataSet.Tables.Contains(m_tableName))
            {
                createTable();
            }
            return m_dataSet.Tables[m_tableName];
        }

        private void load(Predicate<DataRow> match)
        {
            DataTable table = openTable();
            m_dataTable = table.Clone();
            foreach (DataRow row in table.Rows)
            {
                if (match(row) && isInCurrentProfile(row))
                {
                    m_dataTable.ImportRow(row);
                }
            }
        }

        private bool isInCurrentProfile(DataRow row)
        {
            if (m_allProfiles || string.IsNullOrEmpty(m_currentProfile))
            {
                return true;
            }
            return splitProfiles(row["Profiles"].ToString()).Contains(m_currentProfile);
        }

        private static List<string> splitProfiles(string profiles)
        {
            List<string> result = new List<string>();
            foreach (string profile in profiles.Split(','))
            {
                string trimmed = profile.Trim();
                if (trimmed.Length != 0)
                {
                    result.Add(trimmed);
                }
            }
            return result;
        }

        private static DataRow findRow(DataTable table, string number)
        {
            foreach (DataRow row in table.Rows)
            {
                if (row["Number"].ToString() == number)
                {
                    return row;
                }
            }
            return null;
        }

        #endregion
    }
}
