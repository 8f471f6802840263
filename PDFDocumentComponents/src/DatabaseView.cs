/*
 * A Windows Forms control that shows the records of a Database in a read-only grid and edits them
 * through name, content, comment and profiles fields. It also picks a blank document, either from
 * the presenter's opened documents or from a file path, and runs a fill command on it with the
 * database. The Database, NamesTable and AppPresenter setters subscribe to change events, and
 * almost every action ends by reloading the grid, reselecting a remembered row and refreshing
 * profiles and names. The shared fieldsSettingFlag stops handlers from reacting to text and
 * selection changes the code itself makes. A row started with New stays in addingRow until most
 * other actions commit it to the database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using PDFDocumentComponents.Properties;
namespace PDFDocumentComponents
{
    public class DatabaseView : UserControl
    {
        #region Initialization
        /// <summary>
        /// Builds the child controls first, so that InitializeTexts can overwrite the designer
        /// texts with strings from the resources.
        /// </summary>
        public DatabaseView()
        {
            this.InitializeComponent();
            InitializeTexts();
        }
        #endregion
        #region Data Members
        /// <summary>
        /// Splitter distance used for the database panel while its group box is collapsed; nothing
        /// in this class changes it.
        /// </summary>
        private int recordPanelHeight = 25;
        /// <summary>
        /// Splitter distance saved just before the database group box collapses, so that expanding
        /// it restores the user's size.
        /// </summary>
        private int databasePanelHeight = 25;
        /// <summary>
        /// Full paths of the presenter's opened documents. Entry i appears in blanksComboBox at
        /// index i + 1, because index 0 holds "None".
        /// </summary>
        List<string> openedDocuments = new List<string>();
        private MainAppPresenter presenter;
        private Database database;
        private WidespreadNamesTable namesTable;
        /// <summary>
        /// Grid row index that RestoreCurrentRow reselects after each reload; it is clamped to the
        /// last row when the grid shrinks.
        /// </summary>
        private int currentIndex;
        /// <summary>
        /// Set when committing a New row fails; the next cell click clears it and reloads the grid
        /// from the database.
        /// </summary>
        private bool addRowError;
        /// <summary>
        /// Reentrancy guard. It is set while code changes controls or the table itself, so the
        /// resulting change events return early instead of cascading.
        /// </summary>
        private bool fieldsSettingFlag;
        /// <summary>
        /// Placeholder DataRow added to the DataTable by the New button. The text-changed handlers
        /// copy field edits into it until CommitAddingRow turns it into a real record.
        /// </summary>
        private DataRow addingRow;
        #endregion
        #region Properties
        /// <summary>
        /// Write-only property. Moving event subscriptions from the old database to the new one
        /// means only the current database can trigger refreshes, and the whole view is rebuilt
        /// right after.
        /// </summary>
        public Database Database
        {
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Database");
                }
                if (this.database == value)
                {
                    return;
                }
                if (this.database != null)
                {
                    this.database.AllProfilesChanged -= this.OnDatabaseAllProfilesChanged;
                    this.database.CurrentProfileChanged -= this.OnDatabaseCurrentProfileChanged;
                    this.database.DatabaseChanged -= this.OnDatabaseChanged;
                }
                this.database = value;
                if (this.database != null)
                {
                    this.database.DatabaseChanged += this.OnDatabaseChanged;
                    this.database.CurrentProfileChanged += this.OnDatabaseCurrentProfileChanged;
                    this.database.AllProfilesChanged += this.OnDatabaseAllProfilesChanged;
                }
                this.RefreshBlank();
                this.OnDatabaseCurrentProfileChanged();
                this.ShowCurrentRecord();
                this.RefreshProfiles();
                this.RefreshNames();
            }
        }
        /// <summary>
        /// Write-only property; OnNameTableChanged is subscribed to the names table's
        /// DatabaseChanged event, and the name list is refreshed at once.
        /// </summary>
        public WidespreadNamesTable NamesTable
        {
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("NamesTable");
                }
                if (this.namesTable == value)
                {
                    return;
                }
                if (this.namesTable != null)
                {
                    this.namesTable.DatabaseChanged -= this.OnNameTableChanged;
                }
                this.namesTable = value;
                if (this.namesTable != null)
                {
                    this.namesTable.DatabaseChanged += this.OnNameTableChanged;
                }              
                this.RefreshNames();
            }
        }
        /// <summary>
        /// Accepts null, which only detaches the handler; RefreshOpenedDocuments then returns early
        /// because no presenter is left.
        /// </summary>
        public MainAppPresenter AppPresenter
        {
            set
            {
                if (this.presenter != null)
                {
                    this.presenter.OnDocumentsCountChanged -= this.OnDocumentsCountChanged;
                }
                this.presenter = value;
                if (this.presenter != null)
                {
                    this.presenter.OnDocumentsCountChanged += this.OnDocumentsCountChanged;
                }
                this.RefreshOpenedDocuments();
            }
        }
        #endregion
        #region Event Handling methods
        /// <summary>
        /// The name list is rebuilt each time visibility changes, so names added elsewhere appear
        /// when the view is shown again.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            this.RefreshNames();
        }
        private void OnDocumentsCountChanged(object sender, EventArgs e)
        {
            this.RefreshOpenedDocuments();
        }
        /// <summary>
        /// Skips the rebuild when the presenter returns the same list object. Otherwise it fills
        /// the combo with bare file names from XmlUtilities.GetPathAndFileName and then puts "None"
        /// at index 0, shifting every document to index i + 1.
        /// </summary>
        private void RefreshOpenedDocuments()
        {
            if (this.presenter == null)
            {
                return;
            }
            var opennedDocs = this.presenter.OpenedDocuments;
            if (opennedDocs.Equals(this.openedDocuments)) { return; }
            this.openedDocuments = opennedDocs;
            if (this.openedDocuments != null)
            {
                this.blanksComboBox.Items.Clear();
                for(int i=0; i < this.openedDocuments.Count; i++)
                {
                    var fileName = this.openedDocuments[i];
                    string path;
                    string name;
                    XmlUtilities.GetPathAndFileName(fileName, out path, out name);
                    this.blanksComboBox.Items.Insert(i, name);
                    this.blanksComboBox.SelectedIndex = 0;
                }
                this.blanksComboBox.Items.Insert(0, "None");
            }
        }
        /// <summary>
        /// Turns the combo index back into a path with the same offset. For example, index 3 shows
        /// openedDocuments[2]; index 0 ("None") clears the path.
        /// </summary>
        private void SetBlankPathFromSelection()
        {
            if (this.blanksComboBox.SelectedIndex == 0)
            {
                this.blankTextBox.Text = string.Empty;
            }
            else if (1 <= this.blanksComboBox.SelectedIndex)
            {
                var doc = this.openedDocuments[this.blanksComboBox.SelectedIndex - 1];
                this.blankTextBox.Text = doc;
            }  
        }
        /// <summary>
        /// Writing blankTextBox.Text below raises OnBlankTextBoxTextChanged, which returns at once
        /// because the flag is set, so the combo and the text box cannot ping-pong.
        /// </summary>
        private void OnBlanksComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.fieldsSettingFlag) { return; }
            { this.fieldsSettingFlag = true;
                this.SetBlankPathFromSelection();
                this.UpdateFillButtonState();
                this.fieldsSettingFlag = false;
            }
        }
        /// <summary>
        /// Full refresh for changes made outside this view; it is skipped while this view is
        /// changing the database itself.
        /// </summary>
        private void OnDatabaseChanged(object sender, EventArgs e)
        {
            if (this.fieldsSettingFlag) { return; }
            this.OnDatabaseCurrentProfileChanged();
            this.ShowCurrentRecord();
            this.RefreshProfiles();
            this.RefreshNames();
        }
        private void OnNameTableChanged(object sender, EventArgs e)
        {
            if (this.fieldsSettingFlag) { return; }
            this.RefreshNames();
        }
        /// <summary>
        /// Called after InitializeComponent, so these resource strings replace the designer's
        /// literal texts.
        /// </summary>
        private void InitializeTexts()
        {
            this.databaseGroupBox.Text = Resource.DATABASE;
            this.recordGroupBox.Text = Resource.RECORD;
            this.profileGroupBox.Text = Resource.PROFILE;
            this.nameLabel.Text = Resource.NAME;
            this.contentLabel.Text = Resource.CONTENT;
            this.commentLabel.Text = Resource.COMMENT;
            this.profilesLabel.Text = Resource.PROFILES;
            this.updateRecordButton.Text = Resource.UPDATE;
            this.newRecordButton.Text = Resource.NEW;
            this.addRecordButton.Text = Resource.ADD;
            this.removeRecordButton.Text = Resource.REMOVE;
            this.profileLabel.Text = Resource.PROFILE + ":";
            this.allProfileCheckBox.Text = Resource.ALLPROFILES;
            this.blankGroupBox.Text = Resource.BLANK;
            this.blankLabel.Text = Resource.BLANK;
            this.reviewButton.Text = Resource.REVIEW;
            this.fillButton.Text = Resource.FILL;
            this.profileListLabel.Text = Resource.PROFILELIST;
        }
        /// <summary>
        /// Refills the profile combo, the profile list and the profiles auto-completion from one
        /// GetAllProfiles call. When the database's current profile is not among them, the first
        /// profile becomes current. Setting SelectedIndex also raises SelectedIndexChanged, which
        /// runs OnProfileComboBoxDropDownClosed.
        /// </summary>
        private void RefreshProfiles() //profiles need refresh
        {
            string[] profiles = this.database.GetAllProfiles();
            this.profileComboBox.Items.Clear();
            this.profileComboBox.Items.AddRange(profiles);
            if (this.profileComboBox.Items.Contains(this.database.CurrentProfile))
            {
                this.profileComboBox.Text = this.database.CurrentProfile;
            }
            else if (this.profileComboBox.Items.Count != 0)
            {
                this.database.CurrentProfile = this.profileComboBox.Items[0].ToString();
                this.profileComboBox.SelectedIndex = 0;          
            }
            this.profilesListBox.Items.Clear();
            this.profilesListBox.Items.AddRange(profiles);
            AutoCompleteStringCollection autoCompletion = new AutoCompleteStringCollection();
            autoCompletion.AddRange(profiles);        
            this.profilesTextBox.AutoCompleteCustomSource = autoCompletion;
        }
        /// <summary>
        /// Wired to the combo's SelectedIndexChanged, so it runs on every selection change. A
        /// pending New row is committed first, then the chosen profile is made current and the grid
        /// is reloaded for it.
        /// </summary>
        private void OnProfileComboBoxDropDownClosed(object sender, EventArgs e)
        {
            if (this.fieldsSettingFlag) { return; }
            this.CommitAddingRow();
            { this.fieldsSettingFlag = true;
                var curProfile = this.profileComboBox.SelectedItem.ToString();
                if (!string.IsNullOrEmpty(curProfile))
                {
                    this.database.CurrentProfile = curProfile;
                    this.OnDatabaseCurrentProfileChanged();
                    this.ShowCurrentRecord();   
                }
                this.fieldsSettingFlag = false;
            }
        }
        /// <summary>
        /// Mirrors a current-profile change from the database into the combo; the guard keeps the
        /// combo's own selection handler from writing the profile back.
        /// </summary>
        private void OnDatabaseCurrentProfileChanged(object sender, EventArgs e)
        {
            if (this.fieldsSettingFlag) { return; }
            { this.fieldsSettingFlag = true;
                var curProfile = this.database.CurrentProfile;
                if (!string.IsNullOrEmpty(curProfile))
                {
                    this.profileComboBox.Text = curProfile;
                    this.OnDatabaseCurrentProfileChanged();
                    this.ShowCurrentRecord();
                }
                this.fieldsSettingFlag = false;
            }
        }
        /// <summary>
        /// While "all profiles" is checked, the profile combo is disabled; the database flag is set
        /// before the reload so the grid shows the matching record set.
        /// </summary>
        private void OnAllProfilesCheckedChanged(object sender, EventArgs e)
        {
            if (this.fieldsSettingFlag) { return; }
            CommitAddingRow();
            this.fieldsSettingFlag = true;
            this.database.AllProfiles = this.allProfileCheckBox.Checked;
            this.profileComboBox.Enabled = !this.allProfileCheckBox.Checked;
            this.OnDatabaseCurrentProfileChanged();
            this.ShowCurrentRecord();
            this.fieldsSettingFlag = false;
        }
        /// <summary>
        /// Setting Checked here raises CheckedChanged, and OnAllProfilesCheckedChanged returns
        /// because the flag is already set, so the value is not written back to the database.
        /// </summary>
        private void OnDatabaseAllProfilesChanged(object sender, EventArgs e)
        {
            if (this.fieldsSettingFlag) { return; }
            this.fieldsSettingFlag = true;
            this.allProfileCheckBox.Checked = this.database.AllProfiles;
            this.profileComboBox.Enabled = !this.allProfileCheckBox.Checked;
            if (this.profileComboBox.Enabled)
            {
                this.profileComboBox.Text = this.database.CurrentProfile;
            }
            this.OnDatabaseCurrentProfileChanged();
            this.ShowCurrentRecord();
            this.fieldsSettingFlag = false;
        }
        /// <summary>
        /// The central reload: reads data into the DataTable, rebinds the grid and then sets
        /// headers. Headers must be set after binding because rebinding can generate the columns
        /// again. The remembered row is reselected before the button states are computed, since
        /// those states depend on the row count and the current row.
        /// </summary>
        private void OnDatabaseCurrentProfileChanged()
        {
            this.database.LoadAllData();
            this.databaseDataGridView.DataSource = this.database.DataTable;
            this.databaseDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.SetColumnHeaders();
            this.RestoreCurrentRow();
            this.databaseDataGridView.Update();
            this.UpdateUpdateButtonState();
            this.UpdateAddButtonState();
            this.UpdateRemoveButtonState();
        }
        /// <summary>
        /// Maps the table's column names to localized headers; a column missing from the table is
        /// skipped.
        /// </summary>
        private void SetColumnHeaders()
        {
            this.FindColumnAndSetHeaderText("Number", Resource.NUMBER);
            this.FindColumnAndSetHeaderText("Name", Resource.NAME);
            this.FindColumnAndSetHeaderText("Content", Resource.CONTENT);
            this.FindColumnAndSetHeaderText("Comment", Resource.COMMENT);
            this.FindColumnAndSetHeaderText("Profiles", Resource.PROFILES);
            this.FindColumnAndSetHeaderText("Id", Resource.ID);
        }
        /// <summary>
        /// The name indexer of the grid's column collection returns null for an unknown name, which
        /// the check handles. The Id column is only hidden, so it stays readable from the bound
        /// rows.
        /// </summary>
        private void FindColumnAndSetHeaderText(string columnName, string columnHeader)
        {
            var column = this.databaseDataGridView.Columns[columnName];
            if (null != column)
            {
                column.HeaderText = columnHeader;
                if (columnName == "Id")
                {
                    column.Visible = false;
                }
            }
        }
        /// <summary>
        /// Moving to another row while a New row is pending commits that row instead of loading the
        /// entered row into the fields.
        /// </summary>
        private void OnDataGridViewRowEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (null != this.addingRow)
            {
                this.CommitAddingRow();
            }
            else
            {
                this.ShowRecord(e.RowIndex);
            }
        }
        /// <summary>
        /// Does nothing while the flag is set, so selecting the placeholder inside
        /// OnCreateDocumentButtonClick does not commit it at once. With a typed comment only the id
        /// is looked up by name; with an empty comment the names table also supplies the comment.
        /// The placeholder is removed from the table before AddRecord, so the record does not
        /// appear twice.
        /// </summary>
        private void CommitAddingRow()
        {
            if (this.addingRow != null && !this.fieldsSettingFlag)
            {
                var number = this.database.GetNextNumber();
                string id;
                var comment = this.commentTextBox.Text;
                if (!string.IsNullOrEmpty(comment))
                {
                    id = this.presenter.NamesTable.GetIdByName(this.nameComboBox.Text);
                }
                else
                {
                    id = this.presenter.NamesTable.GetIdAndCommentByName(this.nameComboBox.Text, out comment);
                }             
                var name = this.nameComboBox.Text;
                var content = this.contentTextBox.Text;
                var profiles = this.profilesTextBox.Text;
                this.fieldsSettingFlag = true;
                if (-1 != this.database.DataTable.Rows.IndexOf(this.addingRow))
                {
                    this.database.DataTable.Rows.Remove(this.addingRow);
                }
                var ok = this.database.AddRecord(number.ToString(), id, name, content, comment, profiles);
                if (!ok)
                {
                    this.addRowError = true;
                }
                this.fieldsSettingFlag = false;
                this.addingRow = null;
            }
        }
        /// <summary>
        /// Gives the current row its own selection colours and keeps the Update button in step with
        /// the current row.
        /// </summary>
        private void OnDatabaseDataGridViewCurrentCellChanged(object sender, EventArgs e)
        {
            this.UpdateUpdateButtonState();
            if (this.databaseDataGridView.CurrentRow == null)
            {
                return;
            }
            if (-1 != this.databaseDataGridView.CurrentRow.Index)
            {
                this.databaseDataGridView.CurrentRow.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.Bisque;
                this.databaseDataGridView.CurrentRow.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            }
        }
        /// <summary>
        /// Does nothing when the grid has no current row, for example after binding an empty table.
        /// </summary>
        private void ShowCurrentRecord()
        {
            if (null == this.databaseDataGridView.CurrentRow)
            {
                return;
            }
            var index = this.databaseDataGridView.CurrentRow.Index;
            this.ShowRecord(index);
        }
        /// <summary>
        /// index is a grid row index; the record is read from the data row bound to that grid
        /// row, so sorting the grid does not change which record is shown.
        /// </summary>
        private void ShowRecord(int index)
        {
            // A DBNull cell gives an empty string through ToString, so empty columns clear the
            // matching field.
            var row = ((DataRowView)this.databaseDataGridView.Rows[index].DataBoundItem).Row;
            var table = row.Table;
            var column = table.Columns["Name"];
            this.nameComboBox.Text = row[column].ToString();
            column = table.Columns["Content"];
            this.contentTextBox.Text = row[column].ToString();
            column = table.Columns["Comment"];
            this.commentTextBox.Text = row[column].ToString();
            column = table.Columns["Profiles"];
            this.profilesTextBox.Text = row[column].ToString();
        }
        //update button
        private void OnUpdateButtonClick(object sender, EventArgs e)
        {
            // The pending row is committed and the row index remembered before the update, so the
            // same row is selected again after the reload.
            this.CommitAddingRow();
            this.SetCurrentIndex(this.databaseDataGridView.CurrentRow.Index);
            this.UpdateRecord();
            this.OnDatabaseCurrentProfileChanged();
            this.ShowCurrentRecord();
            this.RefreshProfiles();
        }
        private void SetCurrentIndex(int index)
        {
            this.currentIndex = index;
        }
        /// <summary>
        /// Clamps the remembered index to the last row. Example: index 4 with 4 rows left becomes
        /// 3. With no rows it becomes -1, which SelectRow ignores.
        /// </summary>
        private void RestoreCurrentRow()
        {
            if (this.databaseDataGridView.RowCount <= this.currentIndex)
            {
                this.currentIndex = this.databaseDataGridView.RowCount - 1;
            }
            this.SelectRow(this.currentIndex);
        }
        /// <summary>
        /// Selects a row by moving the current cell to its Number column; this raises RowEnter, and
        /// the handler loads the row into the fields.
        /// </summary>
        private void SelectRow(int index)
        {
            if (0 <= index && index < this.databaseDataGridView.RowCount)
            {
                this.databaseDataGridView.CurrentCell = this.databaseDataGridView.Rows[index].Cells["Number"];
            }
        }
        /// <summary>
        /// The Number cell of the current grid row is the key passed to the database; the id is
        /// left to UpdateRecordWithId.
        /// </summary>
        private void UpdateRecord()
        {
            var index = this.databaseDataGridView.CurrentRow.Index;
            var number = this.databaseDataGridView.CurrentRow.Cells["Number"].Value.ToString();
            this.database.UpdateRecordWithId(number, this.nameComboBox.Text,
                this.contentTextBox.Text, this.commentTextBox.Text, this.profilesTextBox.Text);
        }
        /// <summary>
        /// First press: adds a placeholder row with the next number and the current profiles text,
        /// then selects it and clears name, content and comment. The flag stays set throughout, so
        /// the RowEnter raised by the selection does not commit it yet. Further presses only clear
        /// the fields and reset profiles to the selected profile.
        /// </summary>
        private void OnCreateDocumentButtonClick(object sender, EventArgs e)
        {
            if (null == this.addingRow)
            {
                this.fieldsSettingFlag = true;
                var number = this.database.GetNextNumber();
                var profiles = this.profilesTextBox.Text;
                this.addingRow = this.database.DataTable.NewRow();
                if (null != addingRow)
                {
                    addingRow["Number"] = number;
                    addingRow["Profiles"] = profiles;
                }
                this.database.DataTable.Rows.Add(this.addingRow);
                this.databaseDataGridView.DataSource = this.database.DataTable;
                this.databaseDataGridView.Update();
                this.databaseDataGridView.Rows[this.databaseDataGridView.RowCount - 1].Selected = true;
                this.databaseDataGridView.CurrentCell = this.databaseDataGridView.Rows[this.databaseDataGridView.RowCount - 1].Cells["Number"];
                this.nameComboBox.Text = string.Empty;
                this.contentTextBox.Text = string.Empty;
                this.commentTextBox.Text = string.Empty;
                this.fieldsSettingFlag = false;
            }
            else
            {
                this.nameComboBox.Text = string.Empty;
                this.contentTextBox.Text = string.Empty;
                this.commentTextBox.Text = string.Empty;            
                if(profileComboBox.Items.Count > 0)
                {
                    this.profilesTextBox.Text = profileComboBox.SelectedItem.ToString();
                }
                else
                {
                    profilesTextBox.Text = string.Empty; 
                }
            }
        }
        /// <summary>
        /// Drops the reference to any pending placeholder and adds a record straight from the
        /// fields. The index is set to the old row count, so after the reload the clamp selects the
        /// last row. Example: 5 rows give index 5, and 6 rows after the add select row 5.
        /// </summary>
        private void OnAddButtonClick(object sender, EventArgs e)
        {
            if (null != this.addingRow)
            {
                this.addingRow = null;
            }
            this.SetCurrentIndex(this.databaseDataGridView.RowCount);
            this.AddNewRecord();
            this.OnDatabaseCurrentProfileChanged();
            this.ShowCurrentRecord();
            this.RefreshProfiles();
        }
        /// <summary>
        /// Unlike CommitAddingRow, the id comes from this view's own names table and the comment is
        /// taken from the field as typed.
        /// </summary>
        private void AddNewRecord()
        { 
            var number = this.database.GetNextNumber();
            var id = this.namesTable.GetIdByName(this.nameComboBox.Text);
            this.database.AddRecord(number.ToString(), id, this.nameComboBox.Text,
                this.contentTextBox.Text, this.commentTextBox.Text, this.profilesTextBox.Text);
        }
        /// <summary>
        /// Any pending New row is committed first. An index at or past the table's row count only
        /// moves the remembered index back one row and deletes nothing. Otherwise the record is
        /// deleted by its Number, and the reload's clamp moves the selection up when the last row
        /// was removed.
        /// </summary>
        private void OnRemoveRecordButtonClick(object sender, EventArgs e)
        {
            this.CommitAddingRow();
            if (this.database.DataTable.Rows.Count <= this.databaseDataGridView.CurrentRow.Index)
            {
                this.SetCurrentIndex(this.databaseDataGridView.CurrentRow.Index - 1);
            }
            else
            {
                this.SetCurrentIndex(this.databaseDataGridView.CurrentRow.Index);             
                this.DeleteCurrentRecord();
            }
            this.OnDatabaseCurrentProfileChanged();
            this.ShowCurrentRecord();
            this.RefreshProfiles();
        }
        /// <summary>
        /// Records are deleted by the Number value shown in the current grid row.
        /// </summary>
        private void DeleteCurrentRecord()
        {
            var number = this.databaseDataGridView.CurrentRow.Cells["Number"].Value.ToString();
            this.database.DeleteRecord(number);
        }
        /// <summary>
        /// This handler and the content, profiles and comment handlers mirror their field into the
        /// pending New row, so the placeholder in the grid shows what is typed.
        /// </summary>
        private void OnNameComboBoxTextChanged(object sender, EventArgs e)
        {
            this.UpdateAddButtonState();
            this.UpdateUpdateButtonState();
            if (null != this.addingRow)
            {
                this.addingRow["Name"] = this.nameComboBox.Text;
            }
        }
        private void OnContentTextBoxTextChanged(object sender, EventArgs e)
        {
            this.UpdateAddButtonState();
            this.UpdateUpdateButtonState();
            if (null != this.addingRow)
            {
                this.addingRow["Content"] = this.contentTextBox.Text;
            }
        }
        private void OnProfilesTextBoxTextChanged(object sender, EventArgs e)
        {
            this.UpdateAddButtonState();
            this.UpdateUpdateButtonState();
            if (null != this.addingRow)
            {
                this.addingRow["Profiles"] = this.profilesTextBox.Text;
            }
        }
        /// <summary>
        /// Fits the layout row to the box's collapsed or expanded height plus 6 pixels; the blank
        /// and record group boxes use the same rule for their rows.
        /// </summary>
        private void OnProfileGroupBoxStateChanged(object sender, EventArgs e)
        {
            if (this.profileGroupBox.IsCollapsed)
            {
                this.mainTableLayoutPanel.RowStyles[0] = new RowStyle(SizeType.Absolute, this.profileGroupBox.CollapsedHeight + 6);
            }
            else
            {
                this.mainTableLayoutPanel.RowStyles[0] = new RowStyle(SizeType.Absolute, this.profileGroupBox.ExpandedHeightIfDockFill + 6);
            }

        }
        private void OnBlankGroupBoxStateChanged(object sender, EventArgs e)
        {
            if (this.blankGroupBox.IsCollapsed)
            {
                this.mainTableLayoutPanel.RowStyles[1] = new RowStyle(SizeType.Absolute, this.blankGroupBox.CollapsedHeight+6);
            }
            else
            {
                this.mainTableLayoutPanel.RowStyles[1] = new RowStyle(SizeType.Absolute, this.blankGroupBox.ExpandedHeightIfDockFill + 6);
            }
        }
        /// <summary>
        /// Stores the current splitter distance before collapsing, so the expand branch can put it
        /// back.
        /// </summary>
        private void OnDatabaseGroupBoxStateChanged(object sender, EventArgs e)
        {
            if (this.databaseGroupBox.IsCollapsed)
            {
                this.databasePanelHeight = this.databaseViewSplitContainer.SplitterDistance;
                this.databaseViewSplitContainer.SplitterDistance = this.recordPanelHeight;
            }
            else
            {
                this.databaseViewSplitContainer.SplitterDistance = this.databasePanelHeight;
            }
        }
        private void OnRecordGroupBoxStateChanged(object sender, EventArgs e)
        {
            if (this.recordGroupBox.IsCollapsed)
            {
                this.additionalTableLayoutPanel.RowStyles[0] = new RowStyle(SizeType.Absolute, this.recordGroupBox.CollapsedHeight + 6);
            }
            else
            {
                this.additionalTableLayoutPanel.RowStyles[0] = new RowStyle(SizeType.Absolute, this.recordGroupBox.ExpandedHeightIfDockFill + 6);
            }
        }
        /// <summary>
        /// Add needs name, content and profiles to be non-empty; the comment may stay empty.
        /// </summary>
        private void UpdateAddButtonState()
        {
            bool nameOk = !string.IsNullOrEmpty(this.nameComboBox.Text);
            bool contentOk = !string.IsNullOrEmpty(this.contentTextBox.Text);
            bool profilesOk = !string.IsNullOrEmpty(this.profilesTextBox.Text);
            this.addRecordButton.Enabled =
                nameOk && contentOk &&
                profilesOk;
        }
        /// <summary>
        /// Update also needs a non-empty grid with a current row, because UpdateRecord reads the
        /// Number cell of that row.
        /// </summary>
        private void UpdateUpdateButtonState()
        {
            bool isEmpty = 0 == this.databaseDataGridView.Rows.Count;
            bool isCurrentRow = null != this.databaseDataGridView.CurrentRow;
            bool nameOk = !string.IsNullOrEmpty(this.nameComboBox.Text);
            bool contentOk = !string.IsNullOrEmpty(this.contentTextBox.Text);
            bool profilesOk = !string.IsNullOrEmpty(this.profilesTextBox.Text);
            this.updateRecordButton.Enabled = (!isEmpty) && isCurrentRow &&
                nameOk && contentOk && profilesOk;
        }
        private void UpdateRemoveButtonState()
        {
            bool isEmpty = 0 == this.databaseDataGridView.Rows.Count;
            this.removeRecordButton.Enabled = !isEmpty;
        }
        private void RefreshBlank() //blank need refresh
        {
            UpdateFillButtonState();
        }
        /// <summary>
        /// Keeps the combo in step with a typed or browsed path; the guard keeps the combo's
        /// handler from writing the path back.
        /// </summary>
        private void OnBlankTextBoxTextChanged(object sender, EventArgs e)
        {
            if (this.fieldsSettingFlag) { return; }
            this.fieldsSettingFlag = true;
            this.SelectBlankFromPath();
            this.UpdateFillButtonState();
            this.fieldsSettingFlag = false;
        }
        /// <summary>
        /// Compares full paths. A path that is not among the opened documents gives IndexOf -1, so
        /// the combo shows "None" at index 0. Example: openedDocuments[2] selects index 3.
        /// </summary>
        private void SelectBlankFromPath()
        {
            string currentName = this.blankTextBox.Text;
            int index = this.openedDocuments.IndexOf(currentName);
            this.blanksComboBox.SelectedIndex = index + 1;
        }
        /// <summary>
        /// The chosen file goes through blankTextBox, so its change handler also updates the combo
        /// and the Fill button.
        /// </summary>
        private void OnReviewButtonClick(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = Resource.XMLPDTFILES;
            if (DialogResult.OK == dialog.ShowDialog())
            {
                this.blankTextBox.Text = dialog.FileName;
            }
        }
        /// <summary>
        /// Fill is enabled only while the text box names an existing file.
        /// </summary>
        private void UpdateFillButtonState()
        {
            this.fillButton.Enabled = System.IO.File.Exists(this.blankTextBox.Text);
        }
        /// <summary>
        /// The pending row is committed before filling so it is part of the data used; the grid is
        /// reloaded afterwards.
        /// </summary>
        private void OnFillButtonClick(object sender, EventArgs e)
        {
            this.CommitAddingRow();
            this.OpenBlank();
            this.FillDocument();
            this.OnDatabaseCurrentProfileChanged();
            this.ShowCurrentRecord();
            this.RefreshProfiles();
        }
        /// <summary>
        /// A combo choice only switches the presenter to that opened document. A typed path first
        /// saves the selected document when the save command is enabled and the document has a file
        /// name, and then opens the path through the shared OpenCommand instance.
        /// </summary>
        private void OpenBlank()
        {
            if (1 <= this.blanksComboBox.SelectedIndex)
            {
                this.presenter.SetSelectedDocument(this.blanksComboBox.SelectedIndex - 1);
                return;
            }
            var path = this.blankTextBox.Text;
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            if (null == this.presenter)
            {
                return;
            }
            if(this.presenter.SelectedDocumentPresenter != null && this.presenter.SelectedDocumentPresenter.Document != null)
            {
                var blankDoc = this.presenter.SelectedDocumentPresenter.Document;
                var saveBlankCommand = new SaveCommandBase(SaveCommandType.Save);
                saveBlankCommand.DocumentPresenter = this.presenter.SelectedDocumentPresenter;
                saveBlankCommand.AppPresenter = this.presenter;
                if (saveBlankCommand.Enabled && !string.IsNullOrEmpty(blankDoc.FileName))
                {
                    saveBlankCommand.Execute();
                }
            }
            OpenCommand.Instance().DocumentPresenter = this.presenter.SelectedDocumentPresenter;
            OpenCommand.Instance().AppPresenter = this.presenter;
            if (OpenCommand.Instance().Enabled)
            {
                OpenCommand.Instance().Execute(true, path);
            }
            this.blankTextBox.Text = path;
        }     
        /// <summary>
        /// FillCommand is a shared instance, so the presenter, database and document are set again
        /// on every call.
        /// </summary>
        private void FillDocument()
        {
            if(this.presenter == null)
            {
                return;
            }
            var fillCommand = FillCommand.Instance();
            fillCommand.DocumentPresenter = this.presenter.SelectedDocumentPresenter;
            fillCommand.Database = this.database;
            fillCommand.Document = this.presenter.SelectedDocumentPresenter.Document;
            if (fillCommand.Enabled)
            {
                fillCommand.Execute();
            }
        }
        /// <summary>
        /// Profiles are stored as one string joined by ", ". The substring test is only a quick
        /// filter, and the exact match decides. Example: text "A, AB" and selection "B" contain "B"
        /// but match no entry, so the text becomes "A, AB, B".
        /// </summary>
        private void OnProfilesListBoxDoubleClick(object sender, EventArgs e)
        {
            var selectedProfile = (string)this.profilesListBox.SelectedItem;
            if(string.IsNullOrEmpty(selectedProfile)) { return; }           
            var profilesStr = this.profilesTextBox.Text;
            var profiles = profilesStr.Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
            if (profilesStr.Contains(selectedProfile))
            {
                for (int i = 0; i < profiles.Length; i++)
                {
                    if (profiles[i].Equals(selectedProfile))
                    {
                        // There is no need to add a new profile
                        return;
                    }
                }
            }
            if (profiles.Length == 0)
            {
                this.profilesTextBox.Text = selectedProfile;
            }
            else
            {
                this.profilesTextBox.Text += ", " + selectedProfile;
            }
        }
        /// <summary>
        /// Runs only when the presenter has both a database and a names table. An empty
        /// auto-completion list leaves the previous source in place rather than clearing it.
        /// </summary>
        private void RefreshNames()
        {
            if(this.presenter == null)
            {
                return;
            }
            if (this.presenter.Database != null && this.presenter.NamesTable != null)
            {
                List<string> names = presenter.GetAllNamesForComboBox();
                this.nameComboBox.Items.Clear();
                if (names.Count != 0)
                {
                    this.nameComboBox.Items.AddRange(names.ToArray());
                }
                List<string> autoString = presenter.GetAllNamesForComboBoxAutoCompletion();
                if (autoString.Count != 0)
                {
                    var autoCompletion = new AutoCompleteStringCollection();
                    autoCompletion.AddRange(autoString.ToArray());
                    this.nameComboBox.AutoCompleteCustomSource = autoCompletion;
                }
            }
        }
        private void OnCommentTextBoxTextChanged(object sender, EventArgs e)
        {
            if (null != addingRow)
            {
                this.addingRow["Comment"] = this.commentTextBox.Text;
            }
        }
        /// <summary>
        /// The Delete key goes through the same path as the Remove button, so a pending New row is
        /// committed first.
        /// </summary>
        private void OnDataGridViewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Delete && null != this.databaseDataGridView.CurrentRow)
            {
                this.OnRemoveRecordButtonClick(this, new EventArgs());
            }
        }
        /// <summary>
        /// After a failed commit, the next click reloads the grid from the database, so rows that
        /// were not stored disappear.
        /// </summary>
        private void OnDataGridViewCellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (this.addRowError)
            {
                this.addRowError = false;
                this.OnDatabaseCurrentProfileChanged();
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region WindowsFormControls
        /// <summary>
        /// Container for designer components; Dispose releases it with the control.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Button removeRecordButton;
        private Button updateRecordButton;
        private FlowLayoutPanel recordFlowLayoutPanel;
        private TextBox commentTextBox;
        private Label commentLabel;
        private TextBox contentTextBox;
        private Label contentLabel;
        private ComboBox nameComboBox;
        private Label nameLabel;
        private TableLayoutPanel recordTableLayoutPanel;
        private DataGridView databaseDataGridView;
        private CheckBox allProfileCheckBox;
        private ComboBox profileComboBox;
        private Label profileLabel;
        private TableLayoutPanel profileTableLayoutPanel;
        private CollapsibleGroupBox recordGroupBox;
        private CollapsibleGroupBox databaseGroupBox;
        private CollapsibleGroupBox profileGroupBox;
        private TableLayoutPanel mainTableLayoutPanel;
        private TextBox profilesTextBox;
        private Label profilesLabel;
        private Button addRecordButton;
        private CollapsibleGroupBox blankGroupBox;
        private TableLayoutPanel blankTableLayoutPanel;
        private Label blankLabel;
        private TextBox blankTextBox;
        private Button reviewButton;
        private Button fillButton;
        private Button newRecordButton;
        private SplitContainer databaseViewSplitContainer;
        private TableLayoutPanel additionalTableLayoutPanel;
        private ComboBox blanksComboBox;
        private TableLayoutPanel underRecordTableLayoutPanel;
        private ListBox profilesListBox;
        private TableLayoutPanel tableLayoutPanel1;
        private Label profileListLabel;
        /// <summary>
        /// Lays out the profile, blank and database sections. The grid is read-only and edited only
        /// by code, and users cannot add or delete rows in it, so rows change only through the
        /// buttons and the Delete key. The name combo allows at most 50 characters.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainTableLayoutPanel = new TableLayoutPanel();
            this.profileGroupBox = new CollapsibleGroupBox();
            this.profileTableLayoutPanel = new TableLayoutPanel();
            this.allProfileCheckBox = new CheckBox();
            this.profileComboBox = new ComboBox();
            this.profileLabel = new Label();
            this.blankGroupBox = new CollapsibleGroupBox();
            this.blankTableLayoutPanel = new TableLayoutPanel();
            this.blankLabel = new Label();
            this.blankTextBox = new TextBox();
            this.reviewButton = new Button();
            this.fillButton = new Button();
            this.blanksComboBox = new ComboBox();
            this.databaseViewSplitContainer = new SplitContainer();
            this.databaseGroupBox = new CollapsibleGroupBox();
            this.databaseDataGridView = new DataGridView();
            this.additionalTableLayoutPanel = new TableLayoutPanel();
            this.recordGroupBox = new CollapsibleGroupBox();
            this.underRecordTableLayoutPanel = new TableLayoutPanel();
            this.recordTableLayoutPanel = new TableLayoutPanel();
            this.profilesTextBox = new TextBox();
            this.profilesLabel = new Label();
            this.nameLabel = new Label();
            this.nameComboBox = new ComboBox();
            this.contentLabel = new Label();
            this.contentTextBox = new TextBox();
            this.recordFlowLayoutPanel = new FlowLayoutPanel();
            this.updateRecordButton = new Button();
            this.newRecordButton = new Button();
            this.addRecordButton = new Button();
            this.removeRecordButton = new Button();
            this.commentLabel = new Label();
            this.commentTextBox = new TextBox();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.profileListLabel = new Label();
            this.profilesListBox = new ListBox();
            this.mainTableLayoutPanel.SuspendLayout();
            this.profileGroupBox.SuspendLayout();
            this.profileTableLayoutPanel.SuspendLayout();
            this.blankGroupBox.SuspendLayout();
            this.blankTableLayoutPanel.SuspendLayout();
            this.databaseViewSplitContainer.Panel1.SuspendLayout();
            this.databaseViewSplitContainer.Panel2.SuspendLayout();
            this.databaseViewSplitContainer.SuspendLayout();
            this.databaseGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.databaseDataGridView)).BeginInit();
            this.additionalTableLayoutPanel.SuspendLayout();
            this.recordGroupBox.SuspendLayout();
            this.underRecordTableLayoutPanel.SuspendLayout();
            this.recordTableLayoutPanel.SuspendLayout();
            this.recordFlowLayoutPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            this.mainTableLayoutPanel.ColumnCount = 1;
            this.mainTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.Controls.Add(this.profileGroupBox, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.blankGroupBox, 0, 1);
            this.mainTableLayoutPanel.Controls.Add(this.databaseViewSplitContainer, 0, 2);
            this.mainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            this.mainTableLayoutPanel.RowCount = 3;
            this.mainTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.mainTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 55F));
            this.mainTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.Size = new System.Drawing.Size(885, 578);
            this.mainTableLayoutPanel.TabIndex = 2;
            // 
            // profileGroupBox
            // 
            this.profileGroupBox.Controls.Add(this.profileTableLayoutPanel);
            this.profileGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.profileGroupBox.Location = new System.Drawing.Point(3, 3);
            this.profileGroupBox.Name = "profileGroupBox";
            this.profileGroupBox.Size = new System.Drawing.Size(879, 44);
            this.profileGroupBox.TabIndex = 0;
            this.profileGroupBox.TabStop = false;
            this.profileGroupBox.Text = "Profile";
            this.profileGroupBox.IsCollapsedChanged += new EventHandler(this.OnProfileGroupBoxStateChanged);
            // 
            // profileTableLayoutPanel
            // 
            this.profileTableLayoutPanel.ColumnCount = 3;
            this.profileTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.profileTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.profileTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.profileTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.profileTableLayoutPanel.Controls.Add(this.allProfileCheckBox, 2, 0);
            this.profileTableLayoutPanel.Controls.Add(this.profileComboBox, 1, 0);
            this.profileTableLayoutPanel.Controls.Add(this.profileLabel, 0, 0);
            this.profileTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.profileTableLayoutPanel.Location = new System.Drawing.Point(3, 16);
            this.profileTableLayoutPanel.Name = "profileTableLayoutPanel";
            this.profileTableLayoutPanel.RowCount = 2;
            this.profileTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.profileTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.profileTableLayoutPanel.Size = new System.Drawing.Size(873, 25);
            this.profileTableLayoutPanel.TabIndex = 5;
            // 
            // allProfileCheckBox
            // 
            this.allProfileCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.allProfileCheckBox.AutoSize = true;
            this.allProfileCheckBox.Location = new System.Drawing.Point(769, 3);
            this.allProfileCheckBox.Name = "allProfileCheckBox";
            this.allProfileCheckBox.Size = new System.Drawing.Size(37, 21);
            this.allProfileCheckBox.TabIndex = 2;
            this.allProfileCheckBox.Text = "All";
            this.allProfileCheckBox.UseVisualStyleBackColor = true;
            this.allProfileCheckBox.CheckedChanged += new EventHandler(this.OnAllProfilesCheckedChanged);
            // 
            // profileComboBox
            // 
            this.profileComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.profileComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.profileComboBox.FormattingEnabled = true;
            this.profileComboBox.Location = new System.Drawing.Point(173, 3);
            this.profileComboBox.Name = "profileComboBox";
            this.profileComboBox.Size = new System.Drawing.Size(527, 21);
            this.profileComboBox.TabIndex = 0;
            this.profileComboBox.SelectedIndexChanged += new EventHandler(this.OnProfileComboBoxDropDownClosed);
            // 
            // profileLabel
            // 
            this.profileLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.profileLabel.AutoSize = true;
            this.profileLabel.Location = new System.Drawing.Point(119, 7);
            this.profileLabel.Name = "profileLabel";
            this.profileLabel.Size = new System.Drawing.Size(48, 13);
            this.profileLabel.TabIndex = 0;
            this.profileLabel.Text = "Current:";
            // 
            // blankGroupBox
            // 
            this.blankGroupBox.Controls.Add(this.blankTableLayoutPanel);
            this.blankGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.blankGroupBox.Location = new System.Drawing.Point(3, 53);
            this.blankGroupBox.Name = "blankGroupBox";
            this.blankGroupBox.Size = new System.Drawing.Size(879, 49);
            this.blankGroupBox.TabIndex = 3;
            this.blankGroupBox.TabStop = false;
            this.blankGroupBox.Text = "Blank";
            this.blankGroupBox.IsCollapsedChanged += new EventHandler(this.OnBlankGroupBoxStateChanged);
            // 
            // blankTableLayoutPanel
            // 
            this.blankTableLayoutPanel.ColumnCount = 6;
            this.blankTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.blankTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 65F));
            this.blankTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.blankTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.blankTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.blankTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 113F));
            this.blankTableLayoutPanel.Controls.Add(this.blankLabel, 0, 0);
            this.blankTableLayoutPanel.Controls.Add(this.blankTextBox, 1, 0);
            this.blankTableLayoutPanel.Controls.Add(this.reviewButton, 2, 0);
            this.blankTableLayoutPanel.Controls.Add(this.fillButton, 5, 0);
            this.blankTableLayoutPanel.Controls.Add(this.blanksComboBox, 3, 0);
            this.blankTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.blankTableLayoutPanel.Location = new System.Drawing.Point(3, 16);
            this.blankTableLayoutPanel.Name = "blankTableLayoutPanel";
            this.blankTableLayoutPanel.RowCount = 1;
            this.blankTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.blankTableLayoutPanel.Size = new System.Drawing.Size(873, 30);
            this.blankTableLayoutPanel.TabIndex = 0;
            // 
            // blankLabel
            // 
            this.blankLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.blankLabel.AutoSize = true;
            this.blankLabel.Location = new System.Drawing.Point(61, 8);
            this.blankLabel.Name = "blankLabel";
            this.blankLabel.Size = new System.Drawing.Size(36, 13);
            this.blankLabel.TabIndex = 0;
            this.blankLabel.Text = "Blank:";
            // 
            // blankTextBox
            // 
            this.blankTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.blankTextBox.Location = new System.Drawing.Point(103, 3);
            this.blankTextBox.Name = "blankTextBox";
            this.blankTextBox.Size = new System.Drawing.Size(358, 20);
            this.blankTextBox.TabIndex = 1;
            this.blankTextBox.TextChanged += new EventHandler(this.OnBlankTextBoxTextChanged);
            // 
            // reviewButton
            // 
            this.reviewButton.Location = new System.Drawing.Point(467, 3);
            this.reviewButton.Name = "reviewButton";
            this.reviewButton.Size = new System.Drawing.Size(75, 23);
            this.reviewButton.TabIndex = 2;
            this.reviewButton.Text = "Review";
            this.reviewButton.UseVisualStyleBackColor = true;
            this.reviewButton.Click += new EventHandler(this.OnReviewButtonClick);
            // 
            // fillButton
            // 
            this.fillButton.Location = new System.Drawing.Point(763, 3);
            this.fillButton.Name = "fillButton";
            this.fillButton.Size = new System.Drawing.Size(75, 23);
            this.fillButton.TabIndex = 3;
            this.fillButton.Text = "Fill";
            this.fillButton.UseVisualStyleBackColor = true;
            this.fillButton.Click += new EventHandler(this.OnFillButtonClick);
            // 
            // blanksComboBox
            // 
            this.blanksComboBox.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.blanksComboBox.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.blanksComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.blanksComboBox.FormattingEnabled = true;
            this.blanksComboBox.Location = new System.Drawing.Point(567, 3);
            this.blanksComboBox.Name = "blanksComboBox";
            this.blanksComboBox.Size = new System.Drawing.Size(162, 21);
            this.blanksComboBox.TabIndex = 4;
            this.blanksComboBox.SelectedIndexChanged += new EventHandler(this.OnBlanksComboBoxSelectedIndexChanged);
            // 
            // databaseViewSplitContainer
            // 
            this.databaseViewSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.databaseViewSplitContainer.Location = new System.Drawing.Point(3, 108);
            this.databaseViewSplitContainer.Name = "databaseViewSplitContainer";
            this.databaseViewSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // databaseViewSplitContainer.Panel1
            // 
            this.databaseViewSplitContainer.Panel1.Controls.Add(this.databaseGroupBox);
            // 
            // databaseViewSplitContainer.Panel2
            // 
            this.databaseViewSplitContainer.Panel2.Controls.Add(this.additionalTableLayoutPanel);
            this.databaseViewSplitContainer.Size = new System.Drawing.Size(879, 467);
            this.databaseViewSplitContainer.SplitterDistance = 286;
            this.databaseViewSplitContainer.TabIndex = 4;
            // 
            // databaseGroupBox
            // 
            this.databaseGroupBox.Controls.Add(this.databaseDataGridView);
            this.databaseGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.databaseGroupBox.Location = new System.Drawing.Point(0, 0);
            this.databaseGroupBox.Name = "databaseGroupBox";
            this.databaseGroupBox.Size = new System.Drawing.Size(879, 286);
            this.databaseGroupBox.TabIndex = 1;
            this.databaseGroupBox.TabStop = false;
            this.databaseGroupBox.Text = "Database";
            this.databaseGroupBox.IsCollapsedChanged += new EventHandler(this.OnDatabaseGroupBoxStateChanged);
            // 
            // databaseDataGridView
            // 
            this.databaseDataGridView.AllowUserToAddRows = false;
            this.databaseDataGridView.AllowUserToDeleteRows = false;
            this.databaseDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.databaseDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.databaseDataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.databaseDataGridView.Location = new System.Drawing.Point(3, 16);
            this.databaseDataGridView.MultiSelect = false;
            this.databaseDataGridView.Name = "databaseDataGridView";
            this.databaseDataGridView.ReadOnly = true;
            this.databaseDataGridView.Size = new System.Drawing.Size(873, 267);
            this.databaseDataGridView.TabIndex = 0;
            this.databaseDataGridView.RowEnter += new DataGridViewCellEventHandler(this.OnDataGridViewRowEnter);
            this.databaseDataGridView.CellClick += new DataGridViewCellEventHandler(this.OnDataGridViewCellClick);
            this.databaseDataGridView.CurrentCellChanged += new EventHandler(this.OnDatabaseDataGridViewCurrentCellChanged);
            this.databaseDataGridView.KeyUp += new KeyEventHandler(this.OnDataGridViewKeyUp);
            // 
            // additionalTableLayoutPanel
            // 
            this.additionalTableLayoutPanel.ColumnCount = 1;
            this.additionalTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.additionalTableLayoutPanel.Controls.Add(this.recordGroupBox, 0, 0);
            this.additionalTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.additionalTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.additionalTableLayoutPanel.Name = "additionalTableLayoutPanel";
            this.additionalTableLayoutPanel.RowCount = 2;
            this.additionalTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 175F));
            this.additionalTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.additionalTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.additionalTableLayoutPanel.Size = new System.Drawing.Size(879, 177);
            this.additionalTableLayoutPanel.TabIndex = 3;
            // 
            // recordGroupBox
            // 
            this.recordGroupBox.Controls.Add(this.underRecordTableLayoutPanel);
            this.recordGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.recordGroupBox.Location = new System.Drawing.Point(3, 3);
            this.recordGroupBox.Name = "recordGroupBox";
            this.recordGroupBox.Size = new System.Drawing.Size(873, 169);
            this.recordGroupBox.TabIndex = 2;
            this.recordGroupBox.TabStop = false;
            this.recordGroupBox.Text = "Record";
            this.recordGroupBox.IsCollapsedChanged += new EventHandler(this.OnRecordGroupBoxStateChanged);
            // 
            // underRecordTableLayoutPanel
            // 
            this.underRecordTableLayoutPanel.ColumnCount = 2;
            this.underRecordTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.underRecordTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.underRecordTableLayoutPanel.Controls.Add(this.recordTableLayoutPanel, 0, 0);
            this.underRecordTableLayoutPanel.Controls.Add(this.tableLayoutPanel1, 1, 0);
            this.underRecordTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.underRecordTableLayoutPanel.Location = new System.Drawing.Point(3, 16);
            this.underRecordTableLayoutPanel.Name = "underRecordTableLayoutPanel";
            this.underRecordTableLayoutPanel.RowCount = 1;
            this.underRecordTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.underRecordTableLayoutPanel.Size = new System.Drawing.Size(867, 150);
            this.underRecordTableLayoutPanel.TabIndex = 2;
            // 
            // recordTableLayoutPanel
            // 
            this.recordTableLayoutPanel.ColumnCount = 2;
            this.recordTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.recordTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.recordTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.recordTableLayoutPanel.Controls.Add(this.profilesTextBox, 1, 3);
            this.recordTableLayoutPanel.Controls.Add(this.profilesLabel, 0, 3);
            this.recordTableLayoutPanel.Controls.Add(this.nameLabel, 0, 0);
            this.recordTableLayoutPanel.Controls.Add(this.nameComboBox, 1, 0);
            this.recordTableLayoutPanel.Controls.Add(this.contentLabel, 0, 1);
            this.recordTableLayoutPanel.Controls.Add(this.contentTextBox, 1, 1);
            this.recordTableLayoutPanel.Controls.Add(this.recordFlowLayoutPanel, 1, 4);
            this.recordTableLayoutPanel.Controls.Add(this.commentLabel, 0, 2);
            this.recordTableLayoutPanel.Controls.Add(this.commentTextBox, 1, 2);
            this.recordTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.recordTableLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this.recordTableLayoutPanel.Name = "recordTableLayoutPanel";
            this.recordTableLayoutPanel.RowCount = 6;
            this.recordTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.recordTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.recordTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.recordTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.recordTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.recordTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.recordTableLayoutPanel.Size = new System.Drawing.Size(691, 144);
            this.recordTableLayoutPanel.TabIndex = 1;
            // 
            // profilesTextBox
            // 
            this.profilesTextBox.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.profilesTextBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
            this.profilesTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.profilesTextBox.Location = new System.Drawing.Point(173, 84);
            this.profilesTextBox.Name = "profilesTextBox";
            this.profilesTextBox.Size = new System.Drawing.Size(515, 20);
            this.profilesTextBox.TabIndex = 3;
            this.profilesTextBox.TextChanged += new EventHandler(this.OnProfilesTextBoxTextChanged);
            // 
            // profilesLabel
            // 
            this.profilesLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.profilesLabel.AutoSize = true;
            this.profilesLabel.Location = new System.Drawing.Point(121, 88);
            this.profilesLabel.Name = "profilesLabel";
            this.profilesLabel.Size = new System.Drawing.Size(46, 13);
            this.profilesLabel.TabIndex = 0;
            this.profilesLabel.Text = "Profiles:";
            // 
            // nameLabel
            // 
            this.nameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(129, 7);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(38, 13);
            this.nameLabel.TabIndex = 0;
            this.nameLabel.Text = "Name:";
            // 
            // nameComboBox
            // 
            this.nameComboBox.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.nameComboBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
            this.nameComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nameComboBox.Location = new System.Drawing.Point(173, 3);
            this.nameComboBox.MaxLength = 50;
            this.nameComboBox.Name = "nameComboBox";
            this.nameComboBox.Size = new System.Drawing.Size(515, 21);
            this.nameComboBox.TabIndex = 0;
            this.nameComboBox.TextChanged += new EventHandler(this.OnNameComboBoxTextChanged);
            // 
            // contentLabel
            // 
            this.contentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.contentLabel.AutoSize = true;
            this.contentLabel.Location = new System.Drawing.Point(117, 34);
            this.contentLabel.Name = "contentLabel";
            this.contentLabel.Size = new System.Drawing.Size(50, 13);
            this.contentLabel.TabIndex = 0;
            this.contentLabel.Text = "Content:";
            // 
            // contentTextBox
            // 
            this.contentTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentTextBox.Location = new System.Drawing.Point(173, 30);
            this.contentTextBox.Name = "contentTextBox";
            this.contentTextBox.Size = new System.Drawing.Size(515, 20);
            this.contentTextBox.TabIndex = 1;
            this.contentTextBox.TextChanged += new EventHandler(this.OnContentTextBoxTextChanged);
            // 
            // recordFlowLayoutPanel
            // 
            this.recordFlowLayoutPanel.Controls.Add(this.updateRecordButton);
            this.recordFlowLayoutPanel.Controls.Add(this.newRecordButton);
            this.recordFlowLayoutPanel.Controls.Add(this.addRecordButton);
            this.recordFlowLayoutPanel.Controls.Add(this.removeRecordButton);
            this.recordFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.recordFlowLayoutPanel.Location = new System.Drawing.Point(173, 111);
            this.recordFlowLayoutPanel.Name = "recordFlowLayoutPanel";
            this.recordFlowLayoutPanel.Size = new System.Drawing.Size(515, 31);
            this.recordFlowLayoutPanel.TabIndex = 4;
            // 
            // updateRecordButton
            // 
            this.updateRecordButton.Location = new System.Drawing.Point(3, 3);
            this.updateRecordButton.Name = "updateRecordButton";
            this.updateRecordButton.Size = new System.Drawing.Size(75, 23);
            this.updateRecordButton.TabIndex = 0;
            this.updateRecordButton.Text = "Update";
            this.updateRecordButton.UseVisualStyleBackColor = true;
            this.updateRecordButton.Click += new EventHandler(this.OnUpdateButtonClick);
            // 
            // newRecordButton
            // 
            this.newRecordButton.Location = new System.Drawing.Point(84, 3);
            this.newRecordButton.Name = "newRecordButton";
            this.newRecordButton.Size = new System.Drawing.Size(75, 23);
            this.newRecordButton.TabIndex = 1;
            this.newRecordButton.Text = "New";
            this.newRecordButton.UseVisualStyleBackColor = true;
            this.newRecordButton.Click += new EventHandler(this.OnCreateDocumentButtonClick);
            // 
            // addRecordButton
            // 
            this.addRecordButton.Location = new System.Drawing.Point(165, 3);
            this.addRecordButton.Name = "addRecordButton";
            this.addRecordButton.Size = new System.Drawing.Size(75, 23);
            this.addRecordButton.TabIndex = 2;
            this.addRecordButton.Text = "Add";
            this.addRecordButton.UseVisualStyleBackColor = true;
            this.addRecordButton.Click += new EventHandler(this.OnAddButtonClick);
            // 
            // removeRecordButton
            // 
            this.removeRecordButton.Location = new System.Drawing.Point(246, 3);
            this.removeRecordButton.Name = "removeRecordButton";
            this.removeRecordButton.Size = new System.Drawing.Size(75, 23);
            this.removeRecordButton.TabIndex = 3;
            this.removeRecordButton.Text = "Remove";
            this.removeRecordButton.UseVisualStyleBackColor = true;
            this.removeRecordButton.Click += new EventHandler(this.OnRemoveRecordButtonClick);
            // 
            // commentLabel
            // 
            this.commentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.commentLabel.AutoSize = true;
            this.commentLabel.Location = new System.Drawing.Point(111, 61);
            this.commentLabel.Name = "commentLabel";
            this.commentLabel.Size = new System.Drawing.Size(56, 13);
            this.commentLabel.TabIndex = 0;
            this.commentLabel.Text = "Comment:";
            // 
            // commentTextBox
            // 
            this.commentTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.commentTextBox.Location = new System.Drawing.Point(173, 57);
            this.commentTextBox.Name = "commentTextBox";
            this.commentTextBox.Size = new System.Drawing.Size(515, 20);
            this.commentTextBox.TabIndex = 2;
            this.commentTextBox.TextChanged += new EventHandler(this.OnCommentTextBoxTextChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.profileListLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.profilesListBox, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(700, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(164, 144);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // profileListLabel
            // 
            this.profileListLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.profileListLabel.AutoSize = true;
            this.profileListLabel.Location = new System.Drawing.Point(3, 7);
            this.profileListLabel.Name = "profileListLabel";
            this.profileListLabel.Size = new System.Drawing.Size(46, 13);
            this.profileListLabel.TabIndex = 3;
            this.profileListLabel.Text = "Profiles:";
            // 
            // profilesListBox
            // 
            this.profilesListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.profilesListBox.FormattingEnabled = true;
            this.profilesListBox.Location = new System.Drawing.Point(3, 30);
            this.profilesListBox.Name = "profilesListBox";
            this.profilesListBox.ScrollAlwaysVisible = true;
            this.profilesListBox.Size = new System.Drawing.Size(158, 108);
            this.profilesListBox.TabIndex = 2;
            this.profilesListBox.DoubleClick += new EventHandler(this.OnProfilesListBoxDoubleClick);
            // 
            // DatabaseView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Name = "DatabaseView";
            this.Size = new System.Drawing.Size(885, 578);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.profileGroupBox.ResumeLayout(false);
            this.profileTableLayoutPanel.ResumeLayout(false);
            this.profileTableLayoutPanel.PerformLayout();
            this.blankGroupBox.ResumeLayout(false);
            this.blankTableLayoutPanel.ResumeLayout(false);
            this.blankTableLayoutPanel.PerformLayout();
            this.databaseViewSplitContainer.Panel1.ResumeLayout(false);
            this.databaseViewSplitContainer.Panel2.ResumeLayout(false);
            this.databaseViewSplitContainer.ResumeLayout(false);
            this.databaseGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.databaseDataGridView)).EndInit();
            this.additionalTableLayoutPanel.ResumeLayout(false);
            this.recordGroupBox.ResumeLayout(false);
            this.underRecordTableLayoutPanel.ResumeLayout(false);
            this.recordTableLayoutPanel.ResumeLayout(false);
            this.recordTableLayoutPanel.PerformLayout();
            this.recordFlowLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
