/*
 * Keeps a list of languages in a table named Languages, stored in Languages.xml inside the
 * database folder, using the DatabaseBase helpers. The constructor builds the file path and calls
 * createDatabase when the file does not exist yet. GetAllLanguages reloads the table on every call
 * and returns its Language values without repeats. AcceptChangesAndSave passes through to the base
 * save routine.
 */
using System.IO;
using System.Text;
using System.Collections.Generic;

using System.Data;

namespace PDFDocumentComponents
{
	public class LanguagesTable : DatabaseBase
	{
		public LanguagesTable()
		{
			m_tableName = "Languages";

			StringBuilder sb = new StringBuilder();
			sb.Append(FolderPath.GetDatabaseFolderPath());
			sb.Append("\\");
			sb.Append("Languages.xml");
			m_baseName = sb.ToString();

			if (!File.Exists(m_baseName))
			{
				this.createDatabase();
			}
		}

		#region Implement Interface
		public override void LoadAllData()
		{
			resetAndOpen();

			if (!m_dataSet.Tables.Contains(m_tableName))
			{
				createTable();
			}
			else
			{
				// m_dataTable is a copy, so changes made to it stay apart from the table held in
				// m_dataSet.
				m_dataTable = m_dataSet.Tables[m_tableName].Copy();
			}
		}
		#endregion

		public List<string> GetAllLanguages()
		{
			LoadAllData();

			List<string> languageList = new List<string>();
			string language;

			foreach (DataRow dr in m_dataTable.Rows)
			{
				language = dr["Language"].ToString();

				// List.Contains keeps the first-seen order and drops repeats, so rows English,
				// French, English give [English, French].
				if (!languageList.Contains(language))
				{
					languageList.Add(language);
				}
			}
			return languageList;
		}

		// Commit the table to the file.
		public void AcceptChangesAndSave()
		{
			acceptChangesAndSave();
		}

		protected override void createTable()
		{
			DataTable tableLanguages = m_dataSet.Tables.Add(m_tableName);

			tableLanguages.Columns.Add("Language", typeof(string));

			// The working table is a copy of the newly added empty table, the same as in the
			// LoadAllData path.
			m_dataTable = tableLanguages.Copy();
		}
	}
}
