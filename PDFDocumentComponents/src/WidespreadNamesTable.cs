/*
 * Name-to-id table kept in WidespreadNamesTable.xml under the database folder, with columns Id,
 * Name, Comment, Language and Global. Each lookup reloads the data, scans the working copy
 * m_dataTable for rows in the current Language, and returns the first matching id. An unknown name
 * gets a new "Local_" id, which is stored as a new row and saved. New rows go into the data set's
 * table and m_dataTable is then recopied, so the copy is never edited directly.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.IO;

namespace PDFDocumentComponents
{
    public class WidespreadNamesTable : DatabaseBase
    {
        #region Constructor
        public WidespreadNamesTable()
        {
            m_tableName = "Names";

            StringBuilder sb = new StringBuilder();
            sb.Append(FolderPath.GetDatabaseFolderPath());
            sb.Append("\\");
            sb.Append("WidespreadNamesTable.xml");

            m_baseName = sb.ToString();

            // The file is created only when missing; an existing file is read later by
            // LoadAllData.
            if (!File.Exists(m_baseName))
                createDatabase();
        }

        #endregion

        #region Public Properties
        public string Language
        {
            // Until this is set, m_language is empty. Lookups then match only rows whose Language
            // is empty or DBNull, because DBNull.ToString() is "".
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentException("Language");
                }
                m_language = value;
            }
        }
        #endregion

        #region public Methods

        public override void LoadAllData()
        {
            resetAndOpen();

            // A missing table is created empty. Otherwise m_dataTable is a detached copy, so
            // changes made to it do not reach the data set.
            if (!m_dataSet.Tables.Contains(m_tableName))
            {
                createTable();
            }
            else
            {
                m_dataTable = m_dataSet.Tables[m_tableName].Copy();
            }
        }

        /// <summary>
        /// Reloads on every call and keeps first-seen order; a name stored twice for the language
        /// appears once.
        /// </summary>
        public List<string> GetAllNames()
        {
            LoadAllData();
            List<string> theResult = new List<string>();

            foreach (DataRow row in m_dataTable.Rows)
            {
                if (m_language.Equals(row["Language"].ToString()))
                {
                    string name = row["Name"].ToString();

                    if (!theResult.Contains(name))
                    {
                        theResult.Add(name);
                    }
                }
            }

            return theResult;
        }

        /// <summary>
        /// Names starting with "editBox_" or "Text" return an empty id and are never looked up or
        /// stored. Name matching is exact and case-sensitive.
        /// </summary>
        public string GetIdByName(string name)
        {
            if (name.StartsWith("editBox_"))
                return string.Empty;

            if (name.StartsWith("Text"))
                return string.Empty;

            LoadAllData();

            foreach (DataRow row in m_dataTable.Rows)
            {
                if (m_language.Equals(row["Language"].ToString()))
                {
                    string curName = row["Name"].ToString();
                    if (name.Equals(curName))
                    {
                        string resultId = row["Id"].ToString();
                        return resultId;
                    }
                }
            }

            // This lookup has a side effect: an unmatched name is added and saved. For an empty
            // name AddRecord adds nothing, yet the generated id is still returned.
            String id = "Local_" + Guid.NewGuid().ToString();
            String comment = string.Empty;
            AddRecord(id, name, comment);
            return id;                      
           
        }

        /// <summary>
        /// Same lookup, but it also returns the stored comment. Only the "editBox_" prefix is
        /// excluded, so "Text..." names are looked up and may be added. A new record keeps the
        /// empty comment.
        /// </summary>
        public string GetIdAndCommentByName(string name, out string comment)
        {
            comment = string.Empty;

            if (name.StartsWith("editBox_"))
                return string.Empty;

            LoadAllData();

            foreach (DataRow row in m_dataTable.Rows)
            {
                if (m_language.Equals(row["Language"].ToString()))
                {
                    string curName = row["Name"].ToString();
                    if (name.Equals(curName))
                    {
                        comment = row["Comment"].ToString();
                        string resultId = row["Id"].ToString();
                        return resultId;
                    }
                }
            }

            String id = "Local_" + Guid.NewGuid().ToString();
            AddRecord(id, name, comment);
            return id;                      
        }

        /// <summary>
        /// Requires the table to exist in m_dataSet, as it does after LoadAllData. It does not
        /// check for an existing row with the same id or name, and Global is false for every row
        /// added here.
        /// </summary>
        public bool AddRecord(String id, String name, String comment)
        {
            if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(name))
            {
                return false;
            }

            DataRow theRow = m_dataSet.Tables[m_tableName].NewRow();
            theRow["Id"] = id;
            theRow["Name"] = name;
            theRow["Comment"] = comment;
            theRow["Language"] = m_language;
            theRow["Global"] = false;


            m_dataSet.Tables[m_tableName].Rows.Add(theRow);
            m_dataTable = m_dataSet.Tables[m_tableName].Copy();
            acceptChangesAndSave();

            return true;
        }

        public void AcceptChangesAndSave()
        {
            acceptChangesAndSave();
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Adds the table to the data set and gives m_dataTable a copy with the same empty schema.
        /// </summary>
        protected override void createTable()
        {
            DataTable theTable = m_dataSet.Tables.Add(m_tableName);
            theTable.Columns.Add("Id", typeof(string));
            theTable.Columns.Add("Name", typeof(string));
            theTable.Columns.Add("Comment", typeof(string));
            theTable.Columns.Add("Language", typeof(string));
            theTable.Columns.Add("Global", typeof(Boolean));

            m_dataTable = theTable.Copy();
        }
        #endregion

        #region private fields
        private string m_language = string.Empty;
        #endregion
    }
}
