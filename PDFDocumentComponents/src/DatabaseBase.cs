using System;
using System.Data;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Base for a table stored as an XML file at m_baseName. Subclasses supply the schema in
    /// createTable and the loading in LoadAllData.
    /// </summary>
    public class DatabaseBase
    {
		//-------------------------------------------------------------------------
		// Fileds

		protected string m_baseName;
		protected string m_tableName;
		protected DataSet m_dataSet = new DataSet();
		protected DataTable m_dataTable = new DataTable();

		//-------------------------------------------------------------------------
		// Properties

		public DataSet DataSet 
		{ 
			get { return m_dataSet; }
		}

		public DataTable DataTable 
		{ 
			get { return m_dataTable; }
		}

		//-------------------------------------------------------------------------
		// Methods (public)

		// Constructor

		public DatabaseBase() 
		{
        }

        //------------------------------

		// Events

		public event EventHandler DatabaseChanged;

		//------------------------------

		public virtual void LoadAllData()
		{
		}

		//-------------------------------------------------------------------------
		// Methods (protected)

		protected void createDatabase()
		{
			// DataSet
			m_dataSet = new DataSet("Database");

			// The file is written without the schema, so a table without rows is not in it; the
			// readers add the table again when it is missing.
			createTable();

			m_dataSet.WriteXml(m_baseName);
		}

		//------------------------------

		protected virtual void createTable()
		{
		}

		//------------------------------

		protected void acceptChangesAndSave()
		{
			// Rows are marked unchanged before writing, so the saved state and the in-memory state
			// agree.
			m_dataSet.AcceptChanges();
			m_dataSet.WriteXml(m_baseName);

			// Raised only after the file is written, so handlers see the saved data.
			if (DatabaseChanged != null)
				DatabaseChanged(this, new EventArgs());
		}

		//------------------------------

		protected void resetAndOpen()
		{
			// Reset drops tables and schema first. ReadXml would otherwise merge into the tables
			// already loaded.
			m_dataSet.Reset();
			
			m_dataSet.ReadXml(m_baseName);
		}
    }
}
