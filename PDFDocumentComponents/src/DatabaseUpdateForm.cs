/*
 * Pulls new languages and moderated names from a MySQL server into the local languages and names
 * tables, for the language chosen in the combo box. Loading the form, or committing a new
 * language, starts a one-second timer whose first tick stops it and runs the update once. The
 * update merges server rows that are missing locally, stores the server's current time as the
 * cutoff for the next run, saves both tables and reloads the combo box. The OK button is disabled
 * when a run starts and enabled again only after a run completes without error.
 */
using System;
using System.Windows.Forms;
using System.Data;

using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Summary description for DatabaseUpdateForm.
	/// </summary>
	public partial class DatabaseUpdateForm : Form
	{
		//-------------------------------------------------------------------------
		// Fields

		private WidespreadNamesTable				m_namesTable;
		private LanguagesTable						m_languagesTable;
		private MainAppPresenter					m_mainAppPresenter;

		/// <summary>
		/// Static, so every instance of the form shares this field; each CreateTimer call replaces
		/// it.
		/// </summary>
		static private Timer			            m_timer;

		//-------------------------------------------------------------------------
		// Methods

		//------------------------------
		// Constructor, etc.

        public DatabaseUpdateForm(MainAppPresenter appPresenter)
		{
			m_mainAppPresenter				= appPresenter;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			// Language
			this.buttonOk.Text					= Resource.OK;

			this.labelLanguage.Text				= Resource.LANGUAGE;

			// Form
			this.Text							= Resource.DATABASEUPDATE;

            					
			
			// Language
			this.labelLoadingProgress.Text		= Resource.LOADINGPROGRESS;


			//============================================


			m_namesTable						= appPresenter.NamesTable;
			// The saved updating language is assigned to the names table before its data is
			// loaded.
			m_namesTable.Language				= appPresenter.Properties.DatabaseUpdatingLanguage;

			m_namesTable.LoadAllData();

			//----------------

			m_languagesTable					= new LanguagesTable();

			// Selected Language 
			string selectedLanguage				= m_mainAppPresenter.Properties.DatabaseUpdatingLanguage;

			// Fill Languages combobox
			this.fillLanguagesComboBox();

			// When the saved language is not among the stored languages, it is added so it can still be selected.
			if (!this.comboBoxLanguage.Items.Contains(selectedLanguage))
				this.comboBoxLanguage.Items.Add(selectedLanguage);

			// The language was added above if it was missing, so IndexOf always finds it here.
			this.comboBoxLanguage.SelectedIndex		= this.comboBoxLanguage.Items.IndexOf(selectedLanguage);
		}


        private void fillLanguagesComboBox()
		{
			m_languagesTable.LoadAllData();
		
			// Clearing first means the list holds only the rows just reloaded from storage.
			this.comboBoxLanguage.Items.Clear();

			foreach (System.Data.DataRow dataRow in m_languagesTable.DataSet.Tables["Languages"].Rows)
			{
				this.comboBoxLanguage.Items.Add(dataRow["Language"].ToString());
			}
		}

        //------------------------------

		private void DatabaseUpdateForm_FormClosed(object sender, FormClosedEventArgs e)
		{
		}

		//------------------------------
		
		// Methods (private)

		//------------------------------

		private void doDatabaseUpdate()
		{
			// Progress Bar
			this.progressBar.Minimum = 0;
			// Ten Increment(1) calls follow on the success path, so the bar is full exactly when
			// the update finishes.
			this.progressBar.Maximum = 10;
			this.progressBar.Value	 = 0;

			try
			{
				this.progressBar.Increment(1);
				// The server name comes from the "NamesDatabaseServer" application setting.
				string server = System.Configuration.ConfigurationManager.AppSettings["NamesDatabaseServer"];
				// The connection is not opened here; each adapter's Fill opens and closes it as
				// needed.
				MySql.Data.MySqlClient.MySqlConnection con = new MySql.Data.MySqlClient.MySqlConnection("datasource=" + server + ";username=<username>;password=<password>;database=filler"); 

				this.progressBar.Increment(1);
				// Languages

				System.Collections.ArrayList	languagesArrayList;

				languagesArrayList				= new System.Collections.ArrayList();

					int count = m_languagesTable.DataSet.Tables["Languages"].Rows.Count;

					if (count > 0)
						foreach (System.Data.DataRow languageDataRow in m_languagesTable.DataSet.Tables["Languages"].Rows) 
						languagesArrayList.Add(languageDataRow["Language"].ToString());

					this.progressBar.Increment(1);

					MySql.Data.MySqlClient.MySqlDataAdapter MyDA0 = new MySql.Data.MySqlClient.MySqlDataAdapter("SELECT Language FROM Languages;", con);

						System.Data.DataSet sqlDataSet0 = new DataSet();
					            MyDA0.Fill(sqlDataSet0, "Languages");


					this.progressBar.Increment(1);

					// Only server languages that are not already stored locally are added, so
					// repeated runs create no duplicates.
					foreach (System.Data.DataRow languageDataRow in sqlDataSet0.Tables["Languages"].Rows) 
					{
					    string langName = languageDataRow["Language"].ToString();

						if (!languagesArrayList.Contains(langName))
						{
                            System.Data.DataRow dataRow = m_languagesTable.DataSet.Tables["Languages"].NewRow();

							dataRow["Language"]	= langName;

							m_languagesTable.DataSet.Tables["Languages"].Rows.Add(dataRow);
						}
					}

					this.progressBar.Increment(1);

				// Names

				string dateTime = m_mainAppPresenter.Properties.DatabaseUpdatingDateTime;
				string language = this.comboBoxLanguage.SelectedItem.ToString();

				// Both dates are formatted as fixed-width, zero-padded strings, so comparing them
				// as text follows time order; for example, '2020-01-05 09:00:00' is greater than
				// '2020-01-04 23:59:59'. Only names created strictly after the stored cutoff are
				// returned.
				string sqlCommandText = "SELECT ID, Name, Comment, Language FROM General WHERE Moderated=1 AND Language = @language AND DATE_FORMAT(Created, '%Y-%m-%d %H:%i:%s') > DATE_FORMAT(@dateTime, '%Y-%m-%d %H:%i:%s');";
				MySql.Data.MySqlClient.MySqlDataAdapter MyDA = new MySql.Data.MySqlClient.MySqlDataAdapter(sqlCommandText, con);
				MyDA.SelectCommand.Parameters.AddWithValue("@language", language);
				MyDA.SelectCommand.Parameters.AddWithValue("@dateTime", dateTime);

					System.Data.DataSet sqlDataSet = new DataSet();
				            MyDA.Fill(sqlDataSet, "General");

					this.progressBar.Increment(1);

					System.Collections.ArrayList	namesArrayList;

					namesArrayList				= new System.Collections.ArrayList();

						count = m_namesTable.DataSet.Tables["Names"].Rows.Count;

						if (count > 0)
							foreach (System.Data.DataRow nameDateRow in m_namesTable.DataSet.Tables["Names"].Rows)
								namesArrayList.Add(nameDateRow["Name"].ToString());
						
					this.progressBar.Increment(1);

					// Adding all newly created names

					foreach (System.Data.DataRow generalDataRow in sqlDataSet.Tables["General"].Rows) 
					{
					    string name = generalDataRow["Name"].ToString();

						// A name is skipped if one with the same Name text already exists locally,
						// whatever its ID or language.
						if (!namesArrayList.Contains(name))
						{
							System.Data.DataRow nameDataRow				= m_namesTable.DataSet.Tables["Names"].NewRow();

							nameDataRow["Id"]							= generalDataRow["ID"].ToString();
							nameDataRow["Name"]							= name;
							nameDataRow["Comment"]						= generalDataRow["Comment"].ToString();
							nameDataRow["Language"]						= generalDataRow["Language"].ToString();
							// Global marks rows that came from the server.
							nameDataRow["Global"]						= true;

							m_namesTable.DataSet.Tables["Names"].Rows.Add(nameDataRow);
						}
					}

					this.progressBar.Increment(1);

					// Fetching date-time for next time

					MySql.Data.MySqlClient.MySqlDataAdapter MyDA3 = new MySql.Data.MySqlClient.MySqlDataAdapter("SELECT DATE_FORMAT(NOW(), '%Y-%m-%d %H:%i:%s')", con);

					System.Data.DataSet sqlDataSet3 = new DataSet();
					            MyDA3.Fill(sqlDataSet3, "DateTimeTable");

					// The server's current time becomes the cutoff that the next run passes as
					// @dateTime.
					m_mainAppPresenter.Properties.DatabaseUpdatingDateTime = sqlDataSet3.Tables["DateTimeTable"].Rows[0][0].ToString();

				// Saving data form memory into local database
				this.progressBar.Increment(1);

				// The rows merged above stay in memory only until these two calls save them.
				m_namesTable.AcceptChangesAndSave();
				m_languagesTable.AcceptChangesAndSave();

				//=====================================================

				string updatedAppLanguage = this.comboBoxLanguage.SelectedItem.ToString();

				// Reloading picks up the languages saved above, and the current choice is kept
				// even if it is not stored.
				this.fillLanguagesComboBox();

				if (!this.comboBoxLanguage.Items.Contains(updatedAppLanguage))
					this.comboBoxLanguage.Items.Add(updatedAppLanguage);

				this.comboBoxLanguage.SelectedIndex		= this.comboBoxLanguage.Items.IndexOf(updatedAppLanguage);

				this.progressBar.Increment(1);

				this.buttonOk.Enabled		= true;

				this.labelLoadingProgress.Text		= Resource.LOADINGCOMPLETE;
			}
			catch (MySql.Data.MySqlClient.MySqlException ex)
			{
				// Only MySqlException is caught; the OK button stays disabled and rows added
				// before the failure are not saved by this run.
				MessageBox.Show(ex.Message);
			}
		}

		//------------------------------

		private void DatabaseUpdateForm_Load(object sender, EventArgs e)
		{
			this.CreateTimer();
		}

		//------------------------------

		private void CreateTimer() 
		{
			m_timer						= new Timer();
			m_timer.Interval			= 1000;
			// Each call subscribes TimeEvent on a new Timer, so every tick handler belongs to
			// exactly one timer.
			m_timer.Tick				+= new EventHandler(TimeEvent);
			m_timer.Start();
		}

		//------------------------------

		private void TimeEvent (object sender, EventArgs e) 
		{
			((Timer)sender).Stop();

			// The timer is stopped before the update, so each CreateTimer call leads to exactly
			// one update.
			this.doDatabaseUpdate();
		}

		//------------------------------

		private void buttonLoad_Click(object sender, EventArgs e)
		{
			// OK stays disabled until the new update finishes without error.
			this.buttonOk.Enabled		= false;

			this.doDatabaseUpdate();
		}

		//------------------------------

		private void comboBoxLanguage_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.buttonOk.Enabled						= false;
			
			// The committed language is stored in the properties so that the constructor selects
			// it the next time the form opens.
			m_mainAppPresenter.Properties.DatabaseUpdatingLanguage	= this.comboBoxLanguage.SelectedItem.ToString();

			// The update is scheduled through the timer rather than called directly, so it runs
			// after this event handler returns.
			this.CreateTimer();
		}
	}
}
