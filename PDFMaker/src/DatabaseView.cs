/*
 * Lets the user edit the records of a Database in a grid, filtered by profile, and fill a blank
 * document from them. Assigning Database attaches its DatabaseChanged event and runs the four
 * update methods. Each record button follows the same order: save a grid row index in
 * m_currentRowIndex, write through a Database method, reload the grid with updateDatabaseView
 * (which restores that index), then refresh the edit boxes and the profile list. Fill first saves
 * the open document if it has a file name, opens the blank file through OpenCommand, then runs
 * FillCommand on the MainForm's document.
 */
#region Using Directives

using PDFDocumentComponents;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

#endregion Using Directives

namespace PDFMaker
{
    #region Class DatabaseView

    /// <summary>
    /// Most handlers use m_database without a null check, so the Database property must be set
    /// before the user can interact with the control.
    /// </summary>
    public class DatabaseView : UserControl
    {
        #region Public Constructors

        public DatabaseView()
        {
            InitializeComponent();

            // Runs after InitializeComponent because it replaces the designer's fixed texts on
            // controls that only exist from that point.
            InitializeStrings();
        }

        #endregion Public Constructors

        #region Public Properties

        public Database Database
        {
            set
            {
                // Because null is rejected here, m_database stays non-null once any database has
                // been assigned.
                if (null == value) throw new ArgumentNullException(@"Database");

                // Assigning the same database again returns early so the DatabaseChanged handler
                // is not attached twice.
                if (m_database == value) return;

                // The handler is detached from the previous database so its changes no longer
                // refresh this view.
                if (null != m_database)
                {
                    m_database.DatabaseChanged -= m_database_DatabaseChanged;
                }

                m_database = value;

                // From here on, any DatabaseChanged event runs the same three-step reload as the
                // record buttons.
                m_database.DatabaseChanged += m_database_DatabaseChanged;

                // Views are refreshed in this order because updateRecordView reads the grid's
                // current row, which exists only after updateDatabaseView has rebound the grid.
                updateBlankView();

                updateDatabaseView();

                updateRecordView();

                updateProfileView();
            }
        }

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// The designer's container is disposed only on an explicit dispose, not from the finalizer
        /// path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Protected Methods

        #region Private Methods

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.profileGroupBox = new System.Windows.Forms.CollapsibleGroupBox();
            this.profileTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.allProfileCheckBox = new System.Windows.Forms.CheckBox();
            this.profileComboBox = new System.Windows.Forms.ComboBox();
            this.profileLabel = new System.Windows.Forms.Label();
            this.blankGroupBox = new System.Windows.Forms.CollapsibleGroupBox();
            this.blankTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.blankLabel = new System.Windows.Forms.Label();
            this.blankTextBox = new System.Windows.Forms.TextBox();
            this.reviewButton = new System.Windows.Forms.Button();
            this.fillButton = new System.Windows.Forms.Button();
            this.databaseViewSplitContainer = new System.Windows.Forms.SplitContainer();
            this.databaseGroupBox = new System.Windows.Forms.CollapsibleGroupBox();
            this.databaseDataGridView = new System.Windows.Forms.DataGridView();
            this.additionalTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.recordGroupBox = new System.Windows.Forms.CollapsibleGroupBox();
            this.recordTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.profilesTextBox = new System.Windows.Forms.TextBox();
            this.profilesLabel = new System.Windows.Forms.Label();
            this.nameLabel = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.contentLabel = new System.Windows.Forms.Label();
            this.contentTextBox = new System.Windows.Forms.TextBox();
            this.recordFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.updateRecordButton = new System.Windows.Forms.Button();
            this.newRecordButton = new System.Windows.Forms.Button();
            this.addRecordButton = new System.Windows.Forms.Button();
            this.removeRecordButton = new System.Windows.Forms.Button();
            this.commentLabel = new System.Windows.Forms.Label();
            this.commentTextBox = new System.Windows.Forms.TextBox();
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
            this.recordTableLayoutPanel.SuspendLayout();
            this.recordFlowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // mainTableLayoutPanel
            //
            this.mainTableLayoutPanel.ColumnCount = 1;
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.Controls.Add(this.profileGroupBox, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.blankGroupBox, 0, 1);
            this.mainTableLayoutPanel.Controls.Add(this.databaseViewSplitContainer, 0, 2);
            this.mainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            this.mainTableLayoutPanel.RowCount = 3;
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 55F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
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
            this.profileGroupBox.IsCollapsedChanged += new System.EventHandler(this.profileGroupBox_IsCollapsedChanged);
            //
            // profileTableLayoutPanel
            //
            this.profileTableLayoutPanel.ColumnCount = 3;
            this.profileTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.profileTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.profileTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.profileTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.profileTableLayoutPanel.Controls.Add(this.allProfileCheckBox, 2, 0);
            this.profileTableLayoutPanel.Controls.Add(this.profileComboBox, 1, 0);
            this.profileTableLayoutPanel.Controls.Add(this.profileLabel, 0, 0);
            this.profileTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.profileTableLayoutPanel.Location = new System.Drawing.Point(3, 16);
            this.profileTableLayoutPanel.Name = "profileTableLayoutPanel";
            this.profileTableLayoutPanel.RowCount = 2;
            this.profileTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.profileTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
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
            this.allProfileCheckBox.CheckedChanged += new System.EventHandler(this.allProfileCheckBox_CheckedChanged);
            //
            // profileComboBox
            //
            this.profileComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.profileComboBox.FormattingEnabled = true;
            this.profileComboBox.Location = new System.Drawing.Point(173, 3);
            this.profileComboBox.Name = "profileComboBox";
            this.profileComboBox.Size = new System.Drawing.Size(527, 21);
            this.profileComboBox.TabIndex = 0;
            this.profileComboBox.SelectedIndexChanged += new System.EventHandler(this.profileComboBox_SelectedIndexChanged);
            //
            // profileLabel
            //
            this.profileLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.profileLabel.AutoSize = true;
            this.profileLabel.Location = new System.Drawing.Point(123, 7);
            this.profileLabel.Name = "profileLabel";
            this.profileLabel.Size = new System.Drawing.Size(44, 13);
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
            this.blankGroupBox.IsCollapsedChanged += new System.EventHandler(this.blankGroupBox_IsCollapsedChanged);
            //
            // blankTableLayoutPanel
            //
            this.blankTableLayoutPanel.ColumnCount = 5;
            this.blankTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.blankTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 90F));
            this.blankTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.blankTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.blankTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 173F));
            this.blankTableLayoutPanel.Controls.Add(this.blankLabel, 0, 0);
            this.blankTableLayoutPanel.Controls.Add(this.blankTextBox, 1, 0);
            this.blankTableLayoutPanel.Controls.Add(this.reviewButton, 2, 0);
            this.blankTableLayoutPanel.Controls.Add(this.fillButton, 4, 0);
            this.blankTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.blankTableLayoutPanel.Location = new System.Drawing.Point(3, 16);
            this.blankTableLayoutPanel.Name = "blankTableLayoutPanel";
            this.blankTableLayoutPanel.RowCount = 1;
            this.blankTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.blankTableLayoutPanel.Size = new System.Drawing.Size(873, 30);
            this.blankTableLayoutPanel.TabIndex = 0;
            //
            // blankLabel
            //
            this.blankLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.blankLabel.AutoSize = true;
            this.blankLabel.Location = new System.Drawing.Point(130, 8);
            this.blankLabel.Name = "blankLabel";
            this.blankLabel.Size = new System.Drawing.Size(37, 13);
            this.blankLabel.TabIndex = 0;
            this.blankLabel.Text = "Blank:";
            //
            // blankTextBox
            //
            this.blankTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.blankTextBox.Location = new System.Drawing.Point(173, 3);
            this.blankTextBox.Name = "blankTextBox";
            this.blankTextBox.Size = new System.Drawing.Size(318, 20);
            this.blankTextBox.TabIndex = 1;
            this.blankTextBox.TextChanged += new System.EventHandler(this.blankTextBox_TextChanged);
            //
            // reviewButton
            //
            this.reviewButton.Location = new System.Drawing.Point(497, 3);
            this.reviewButton.Name = "reviewButton";
            this.reviewButton.Size = new System.Drawing.Size(75, 23);
            this.reviewButton.TabIndex = 2;
            this.reviewButton.Text = "Review";
            this.reviewButton.UseVisualStyleBackColor = true;
            this.reviewButton.Click += new System.EventHandler(this.reviewButton_Click);
            //
            // fillButton
            //
            this.fillButton.Location = new System.Drawing.Point(703, 3);
            this.fillButton.Name = "fillButton";
            this.fillButton.Size = new System.Drawing.Size(75, 23);
            this.fillButton.TabIndex = 3;
            this.fillButton.Text = "Fill";
            this.fillButton.UseVisualStyleBackColor = true;
            this.fillButton.Click += new System.EventHandler(this.fillButton_Click);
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
            this.databaseViewSplitContainer.SplitterDistance = 300;
            this.databaseViewSplitContainer.TabIndex = 4;
            //
            // databaseGroupBox
            //
            this.databaseGroupBox.Controls.Add(this.databaseDataGridView);
            this.databaseGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.databaseGroupBox.Location = new System.Drawing.Point(0, 0);
            this.databaseGroupBox.Name = "databaseGroupBox";
            this.databaseGroupBox.Size = new System.Drawing.Size(879, 300);
            this.databaseGroupBox.TabIndex = 1;
            this.databaseGroupBox.TabStop = false;
            this.databaseGroupBox.Text = "Database";
            this.databaseGroupBox.IsCollapsedChanged += new System.EventHandler(this.databaseGroupBox_IsCollapsedChanged);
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
            this.databaseDataGridView.Size = new System.Drawing.Size(873, 281);
            this.databaseDataGridView.TabIndex = 0;
            this.databaseDataGridView.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.databaseDataGridView_RowEnter);
            this.databaseDataGridView.CurrentCellChanged += new System.EventHandler(this.databaseDataGridView_CurrentCellChanged);
            //
            // additionalTableLayoutPanel
            //
            this.additionalTableLayoutPanel.ColumnCount = 1;
            this.additionalTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.additionalTableLayoutPanel.Controls.Add(this.recordGroupBox, 0, 0);
            this.additionalTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.additionalTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.additionalTableLayoutPanel.Name = "additionalTableLayoutPanel";
            this.additionalTableLayoutPanel.RowCount = 2;
            this.additionalTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 175F));
            this.additionalTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.additionalTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.additionalTableLayoutPanel.Size = new System.Drawing.Size(879, 163);
            this.additionalTableLayoutPanel.TabIndex = 3;
            //
            // recordGroupBox
            //
            this.recordGroupBox.Controls.Add(this.recordTableLayoutPanel);
            this.recordGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.recordGroupBox.Location = new System.Drawing.Point(3, 3);
            this.recordGroupBox.Name = "recordGroupBox";
            this.recordGroupBox.Size = new System.Drawing.Size(873, 169);
            this.recordGroupBox.TabIndex = 2;
            this.recordGroupBox.TabStop = false;
            this.recordGroupBox.Text = "Record";
            this.recordGroupBox.IsCollapsedChanged += new System.EventHandler(this.recordGroupBox_IsCollapsedChanged);
            //
            // recordTableLayoutPanel
            //
            this.recordTableLayoutPanel.ColumnCount = 2;
            this.recordTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.recordTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.recordTableLayoutPanel.Controls.Add(this.profilesTextBox, 1, 3);
            this.recordTableLayoutPanel.Controls.Add(this.profilesLabel, 0, 3);
            this.recordTableLayoutPanel.Controls.Add(this.nameLabel, 0, 0);
            this.recordTableLayoutPanel.Controls.Add(this.nameTextBox, 1, 0);
            this.recordTableLayoutPanel.Controls.Add(this.contentLabel, 0, 1);
            this.recordTableLayoutPanel.Controls.Add(this.contentTextBox, 1, 1);
            this.recordTableLayoutPanel.Controls.Add(this.recordFlowLayoutPanel, 1, 4);
            this.recordTableLayoutPanel.Controls.Add(this.commentLabel, 0, 2);
            this.recordTableLayoutPanel.Controls.Add(this.commentTextBox, 1, 2);
            this.recordTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.recordTableLayoutPanel.Location = new System.Drawing.Point(3, 16);
            this.recordTableLayoutPanel.Name = "recordTableLayoutPanel";
            this.recordTableLayoutPanel.RowCount = 6;
            this.recordTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.recordTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.recordTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.recordTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.recordTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.recordTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.recordTableLayoutPanel.Size = new System.Drawing.Size(867, 150);
            this.recordTableLayoutPanel.TabIndex = 1;
            //
            // profilesTextBox
            //
            this.profilesTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.profilesTextBox.Location = new System.Drawing.Point(173, 84);
            this.profilesTextBox.Name = "profilesTextBox";
            this.profilesTextBox.Size = new System.Drawing.Size(691, 20);
            this.profilesTextBox.TabIndex = 3;
            this.profilesTextBox.TextChanged += new System.EventHandler(this.profilesTextBox_TextChanged);
            //
            // profilesLabel
            //
            this.profilesLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.profilesLabel.AutoSize = true;
            this.profilesLabel.Location = new System.Drawing.Point(123, 88);
            this.profilesLabel.Name = "profilesLabel";
            this.profilesLabel.Size = new System.Drawing.Size(44, 13);
            this.profilesLabel.TabIndex = 0;
            this.profilesLabel.Text = "Profiles:";
            //
            // nameLabel
            //
            this.nameLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(129, 7);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(38, 13);
            this.nameLabel.TabIndex = 0;
            this.nameLabel.Text = "Name:";
            //
            // nameTextBox
            //
            this.nameTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nameTextBox.Location = new System.Drawing.Point(173, 3);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(691, 20);
            this.nameTextBox.TabIndex = 0;
            this.nameTextBox.TextChanged += new System.EventHandler(this.nameTextBox_TextChanged);
            //
            // contentLabel
            //
            this.contentLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.contentLabel.AutoSize = true;
            this.contentLabel.Location = new System.Drawing.Point(120, 34);
            this.contentLabel.Name = "contentLabel";
            this.contentLabel.Size = new System.Drawing.Size(47, 13);
            this.contentLabel.TabIndex = 0;
            this.contentLabel.Text = "Content:";
            //
            // contentTextBox
            //
            this.contentTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentTextBox.Location = new System.Drawing.Point(173, 30);
            this.contentTextBox.Name = "contentTextBox";
            this.contentTextBox.Size = new System.Drawing.Size(691, 20);
            this.contentTextBox.TabIndex = 1;
            this.contentTextBox.TextChanged += new System.EventHandler(this.contentTextBox_TextChanged);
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
            this.recordFlowLayoutPanel.Size = new System.Drawing.Size(691, 31);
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
            this.updateRecordButton.Click += new System.EventHandler(this.updateRecordButton_Click);
            //
            // newRecordButton
            //
            this.newRecordButton.Location = new System.Drawing.Point(84, 3);
            this.newRecordButton.Name = "newRecordButton";
            this.newRecordButton.Size = new System.Drawing.Size(75, 23);
            this.newRecordButton.TabIndex = 1;
            this.newRecordButton.Text = "New";
            this.newRecordButton.UseVisualStyleBackColor = true;
            this.newRecordButton.Click += new System.EventHandler(this.newRecordButton_Click);
            //
            // addRecordButton
            //
            this.addRecordButton.Location = new System.Drawing.Point(165, 3);
            this.addRecordButton.Name = "addRecordButton";
            this.addRecordButton.Size = new System.Drawing.Size(75, 23);
            this.addRecordButton.TabIndex = 2;
            this.addRecordButton.Text = "Add";
            this.addRecordButton.UseVisualStyleBackColor = true;
            this.addRecordButton.Click += new System.EventHandler(this.addRecordButton_Click);
            //
            // removeRecordButton
            //
            this.removeRecordButton.Location = new System.Drawing.Point(246, 3);
            this.removeRecordButton.Name = "removeRecordButton";
            this.removeRecordButton.Size = new System.Drawing.Size(75, 23);
            this.removeRecordButton.TabIndex = 3;
            this.removeRecordButton.Text = "Remove";
            this.removeRecordButton.UseVisualStyleBackColor = true;
            this.removeRecordButton.Click += new System.EventHandler(this.removeRecordButton_Click);
            //
            // commentLabel
            //
            this.commentLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.commentLabel.AutoSize = true;
            this.commentLabel.Location = new System.Drawing.Point(113, 61);
            this.commentLabel.Name = "commentLabel";
            this.commentLabel.Size = new System.Drawing.Size(54, 13);
            this.commentLabel.TabIndex = 0;
            this.commentLabel.Text = "Comment:";
            //
            // commentTextBox
            //
            this.commentTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.commentTextBox.Location = new System.Drawing.Point(173, 57);
            this.commentTextBox.Name = "commentTextBox";
            this.commentTextBox.Size = new System.Drawing.Size(691, 20);
            this.commentTextBox.TabIndex = 2;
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
            this.recordTableLayoutPanel.ResumeLayout(false);
            this.recordTableLayoutPanel.PerformLayout();
            this.recordFlowLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code

        private void blankTextBox_TextChanged(object sender, EventArgs e)
        {
            // File.Exists runs on every keystroke, so Fill turns on as soon as the typed path
            // names an existing file.
            checkEnableFillButton();
        }

        private void blankGroupBox_IsCollapsedChanged(object sender, EventArgs e)
        {
            if (blankGroupBox.IsCollapsed)
            {
                // The 6 added to the group box height covers the cell margins of the table layout
                // row, so the box is not clipped.
                mainTableLayoutPanel.RowStyles[1] = new RowStyle(SizeType.Absolute, blankGroupBox.CollapsedHeight + 6);
            }
            else
            {
                // ExpandedHeightIfDockFill is used because the group box fills its table cell, so
                // the row itself must grow back to fit it.
                mainTableLayoutPanel.RowStyles[1] = new RowStyle(SizeType.Absolute, blankGroupBox.ExpandedHeightIfDockFill + 6);
            }
        }

        private void databaseGroupBox_IsCollapsedChanged(object sender, EventArgs e)
        {
            if (databaseGroupBox.IsCollapsed)
            {
                // The splitter distance is remembered before collapsing so expanding restores the
                // height the user last had, not the initial value.
                m_expandedHeight = databaseViewSplitContainer.SplitterDistance;

                // With the default of 25, the collapsed box keeps only a strip of the top panel
                // and the record panel gets the rest.
                databaseViewSplitContainer.SplitterDistance = m_collapsedHeight;
            }
            else
            {
                databaseViewSplitContainer.SplitterDistance = m_expandedHeight;
            }
        }

        private void recordGroupBox_IsCollapsedChanged(object sender, EventArgs e)
        {
            if (recordGroupBox.IsCollapsed)
            {
                // Same sizing rule as the blank box, applied to row 0 of the lower panel, which
                // holds the record box.
                additionalTableLayoutPanel.RowStyles[0] = new RowStyle(SizeType.Absolute, recordGroupBox.CollapsedHeight + 6);
            }
            else
            {
                additionalTableLayoutPanel.RowStyles[0] = new RowStyle(SizeType.Absolute, recordGroupBox.ExpandedHeightIfDockFill + 6);
            }
        }

        private void profileGroupBox_IsCollapsedChanged(object sender, EventArgs e)
        {
            if (profileGroupBox.IsCollapsed)
            {
                // Row 0 of the main table holds the profile box; its height follows the collapsed
                // state in the same way.
                mainTableLayoutPanel.RowStyles[0] = new RowStyle(SizeType.Absolute, profileGroupBox.CollapsedHeight + 6);
            }
            else
            {
                mainTableLayoutPanel.RowStyles[0] = new RowStyle(SizeType.Absolute, profileGroupBox.ExpandedHeightIfDockFill + 6);
            }
        }

        private void profilesTextBox_TextChanged(object sender, EventArgs e)
        {
            // Both checks run because the same three fields control both buttons.
            checkEnableAddRecordButton();

            checkEnableUpdateRecordButton();
        }

        private void checkEnableAddRecordButton()
        {
            var editedName = !string.IsNullOrEmpty(nameTextBox.Text);

            var editedContent = !string.IsNullOrEmpty(contentTextBox.Text);

            var editedProfiles = !string.IsNullOrEmpty(profilesTextBox.Text);

            // Name, content and profiles must be non-empty to add a record; the comment may be
            // empty.
            addRecordButton.Enabled = (editedName && editedContent && editedProfiles);
        }

        private void checkEnableUpdateRecordButton()
        {
            // Update needs both a selected row and all three required fields filled; the comment
            // is optional.
            var hasNoRecord = (0 == databaseDataGridView.Rows.Count);

            // CurrentRow can be null while rows exist, for example before any cell has been made
            // current.
            var hasCurrentRow = (null != databaseDataGridView.CurrentRow);

            var editedName = !string.IsNullOrEmpty(nameTextBox.Text);

            var editedContent = !string.IsNullOrEmpty(contentTextBox.Text);

            var editedProfiles = !string.IsNullOrEmpty(profilesTextBox.Text);

            updateRecordButton.Enabled = (!hasNoRecord && hasCurrentRow && editedName && editedContent && editedProfiles);
        }

        private void checkEnableRemoveRecordButton()
        {
            var hasNoRecord = (0 == databaseDataGridView.Rows.Count);

            // Remove needs only one row in the grid; it reads the record from CurrentRow in
            // removeRecordDatabase.
            removeRecordButton.Enabled = !hasNoRecord;
        }

        private void newRecordButton_Click(object sender, EventArgs e)
        {
            // Clearing the boxes fires their TextChanged handlers, which disable Add and Update
            // until the fields are filled again.
            nameTextBox.Text = string.Empty;

            contentTextBox.Text = string.Empty;

            commentTextBox.Text = string.Empty;

            // The new record defaults to the profile selected in the combo box; it is empty when
            // no profile is selected.
            profilesTextBox.Text = Convert.ToString(profileComboBox.SelectedItem);
        }

        private void addRecordButton_Click(object sender, EventArgs e)
        {
            // Saving RowCount (one past the current last row) lets restoreCurrentRowIndex clamp it
            // to the new last row, so the added record becomes current. Example: 4 rows before
            // adding, index 4 is saved, and the row at index 4 is the new record after reload.
            saveCurrentRowIndex(databaseDataGridView.RowCount);

            addRecordDatabase();

            updateDatabaseView();

            updateRecordView();

            updateProfileView();
        }

        private void addRecordDatabase()
        {
            // A fresh GUID string is used as the key, so two records with the same name and
            // content are still separate records.
            var Id = Guid.NewGuid().ToString();

            // The comment is passed as typed, and may be empty.
            m_database.AddRecord(Id, nameTextBox.Text, contentTextBox.Text, commentTextBox.Text, profilesTextBox.Text);
        }

        private void removeRecordButton_Click(object sender, EventArgs e)
        {
            // The index is saved before deletion so the selection stays at the same position
            // afterwards, falling back to the new last row when the removed row was last.
            saveCurrentRowIndex(databaseDataGridView.CurrentRow.Index);

            removeRecordDatabase();

            updateDatabaseView();

            updateRecordView();

            updateProfileView();
        }

        private void removeRecordDatabase()
        {
            // The record is read through the row bound to the grid's current row, so the grid's
            // sort order does not affect which record is deleted.
            var row = ((DataRowView)databaseDataGridView.CurrentRow.DataBoundItem).Row;

            // The GUID written by addRecordDatabase is the key passed to DeleteRecord.
            var Id = row["Id"].ToString();

            m_database.DeleteRecord(Id);
        }

        private void allProfileCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            // The flag is set before the reload so LoadAllData in updateDatabaseView reads the new
            // value; the profile list is not rebuilt here.
            m_database.AllProfiles = allProfileCheckBox.Checked;

            updateDatabaseView();

            updateRecordView();
        }

        private void checkEnableFillButton()
        {
            // Fill is enabled only when the blank path names an existing file; an empty path
            // yields false.
            fillButton.Enabled = System.IO.File.Exists(blankTextBox.Text);
        }

        private void nameTextBox_TextChanged(object sender, System.EventArgs e)
        {
            checkEnableAddRecordButton();

            checkEnableUpdateRecordButton();
        }

        private void contentTextBox_TextChanged(object sender, System.EventArgs e)
        {
            checkEnableAddRecordButton();

            checkEnableUpdateRecordButton();
        }

        private void databaseDataGridView_CurrentCellChanged(object sender, System.EventArgs e)
        {
            // Changing the current cell can change CurrentRow, which is one of the Update button's
            // conditions.
            checkEnableUpdateRecordButton();
        }

        private void databaseDataGridView_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // The entered row's index is passed on because in RowEnter the grid's CurrentRow may
            // still be the row being left.
            updateRecordView(e.RowIndex);
        }

        /// <summary>
        /// The blank is opened first so the fill is applied to the freshly opened document rather
        /// than the previous one.
        /// </summary>
        private void fillButton_Click(object sender, EventArgs e)
        {
            openDocument();

            fillDocument();

            updateDatabaseView();

            updateRecordView();

            updateProfileView();
        }

        private void fillDocument()
        {
            var mainForm = ParentForm as MainForm;
            // Without a MainForm as parent there is no document to fill, so nothing happens.
            if (null == mainForm) return;

            var fillCommand = new FillCommand();
            fillCommand.Database = m_database;
            // The document is read after openDocument has run, so it is the blank that was just
            // opened.
            fillCommand.Document = mainForm.DocumentView.Document;
            // When the command is not enabled, nothing is filled and the document tab is not
            // shown.
            if (fillCommand.Enabled)
            {
                fillCommand.Execute();

                mainForm.SetDocumentTabPage();
            }
        }

        private void openDocument()
        {
            var fileName = blankTextBox.Text;
            // An empty blank path skips both the save and the open, and fillDocument then works on
            // whatever document is already open.
            if (string.IsNullOrEmpty(fileName)) return;

            var mainForm = this.ParentForm as MainForm;
            if (null == mainForm) return;

            // A document that already has a file name is saved before opening the blank, so edits
            // to it are kept.
            if (null != mainForm.DocumentView && null != mainForm.DocumentView.Document)
            {
                var saveCommand = new SaveCommand();
                saveCommand.Document = mainForm.DocumentView.Document;
                saveCommand.Form = mainForm;
                if (saveCommand.Enabled && !string.IsNullOrEmpty(saveCommand.Document.FileName))
                {
                    saveCommand.Execute();
                }
            }

            var openCommand = new OpenCommand();
            openCommand.Form = mainForm;
            if (openCommand.Enabled)
            {
                // The file name comes straight from the blank box; fillButton can only be clicked
                // while that file exists.
                openCommand.Execute(true, fileName);
            }
        }

        private void InitializeStrings()
        {
            // Resource strings replace the English texts set in InitializeComponent.
            databaseGroupBox.Text = Properties.Resource.DATABASE;

            recordGroupBox.Text = Properties.Resource.RECORD;

            profileGroupBox.Text = Properties.Resource.PROFILE;

            nameLabel.Text = Properties.Resource.NAME;

            contentLabel.Text = Properties.Resource.CONTENT;

            commentLabel.Text = Properties.Resource.COMMENT;

            profilesLabel.Text = Properties.Resource.PROFILES;

            updateRecordButton.Text = Properties.Resource.UPDATE;

            newRecordButton.Text = Properties.Resource.NEW;

            addRecordButton.Text = Properties.Resource.ADD;

            removeRecordButton.Text = Properties.Resource.REMOVE;

            // Label texts are built from several resource strings, so their word order follows
            // that of the resources.
            profileLabel.Text = Properties.Resource.CURRENT + " " + Properties.Resource.PROFILE + ":";

            allProfileCheckBox.Text = Properties.Resource.ALL + " " + Properties.Resource.PROFILES;

            blankGroupBox.Text = Properties.Resource.BLANK;

            blankLabel.Text = Properties.Resource.BLANK;

            reviewButton.Text = Properties.Resource.REVIEW;

            fillButton.Text = Properties.Resource.FILL;
        }

        private void m_database_DatabaseChanged(object sender, EventArgs e)
        {
            // Changes made elsewhere to the database are shown through the same reload the record
            // buttons use.
            updateDatabaseView();

            updateRecordView();

            updateProfileView();
        }

        private void restoreCurrentRowIndex()
        {
            // The saved index can point past the end after a removal or a profile switch; clamping
            // to RowCount - 1 keeps the selection on the last row instead. With an empty grid this
            // yields -1, which setCurrentRow ignores.
            if (databaseDataGridView.RowCount <= m_currentRowIndex)
            {
                // Example: 3 rows and a saved index of 5 gives 2, the last row.
                m_currentRowIndex = databaseDataGridView.RowCount - 1;
            }

            setCurrentRow(m_currentRowIndex);
        }

        private void reviewButton_Click(object sender, EventArgs e)
        {
            var fileDialog = new OpenFileDialog();
            // The filter string comes from resources, so the dialog lists only the file types it
            // names.
            fileDialog.Filter = Properties.Resource.XMLFILES;
            if (DialogResult.OK == fileDialog.ShowDialog())
            {
                // Setting the text fires blankTextBox_TextChanged, which rechecks whether Fill can
                // be enabled; a cancelled dialog leaves the old path in place.
                blankTextBox.Text = fileDialog.FileName;
            }
        }

        private void saveCurrentRowIndex(int index)
        {
            // The saved value lives across the reload in updateDatabaseView, which reads it back
            // in restoreCurrentRowIndex.
            m_currentRowIndex = index;
        }

        /// <summary>
        /// Out-of-range indexes, including -1 for an empty grid, are ignored; otherwise the
        /// "Number" cell of that row becomes current, which also fires RowEnter.
        /// </summary>
        private void setCurrentRow(int index)
        {
            if (0 <= index && index < databaseDataGridView.RowCount)
            {
                // Any visible cell would do to make a row current; the "Number" column must exist
                // in the bound table for this lookup.
                databaseDataGridView.CurrentCell = databaseDataGridView.Rows[index].Cells[@"Number"];
            }
        }

        private void setColumnHeader(string columnName, string columnHeader)
        {
            // Columns[name] gives null for a name that is not in the bound table, so headers for
            // missing columns are skipped.
            var column = databaseDataGridView.Columns[columnName];
            if (null != column)
            {
                column.HeaderText = columnHeader;
            }
        }

        private void setColumnsHeaders()
        {
            // Column names are matched against the data table's columns; the header texts are
            // localized.
            setColumnHeader(@"Number", Properties.Resource.NUMBER);

            setColumnHeader(@"Name", Properties.Resource.NAME);

            setColumnHeader(@"Content", Properties.Resource.CONTENT);

            setColumnHeader(@"Comment", Properties.Resource.COMMENT);

            setColumnHeader(@"Profiles", Properties.Resource.PROFILES);

            setColumnHeader(@"Id", Properties.Resource.ID);
        }

        private void updateBlankView()
        {
            // Only the Fill button depends on the blank path, so refreshing the blank view means
            // rechecking it.
            checkEnableFillButton();
        }

        /// <summary>
        /// Reloads all data and rebinds the grid, then restores the selection and recomputes the
        /// button states from the new rows.
        /// </summary>
        private void updateDatabaseView()
        {
            // The data is reloaded from the database on every refresh, so the grid never shows
            // stale edits.
            m_database.LoadAllData();

            // Rebinding resets the grid's current row, which is why restoreCurrentRowIndex
            // follows.
            databaseDataGridView.DataSource = m_database.DataTable;

            databaseDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

            // Headers must be set after binding, because binding creates the columns again.
            setColumnsHeaders();

            restoreCurrentRowIndex();

            databaseDataGridView.Update();

            checkEnableUpdateRecordButton();

            checkEnableAddRecordButton();

            // Each button check runs against the rebound rows and the restored current row.
            checkEnableRemoveRecordButton();
        }

        private void updateProfileView()
        {
            profileComboBox.Items.Clear();

            // Clearing and refilling the list fires SelectedIndexChanged on the combo box in the
            // usual WinForms way.
            profileComboBox.Items.AddRange(m_database.GetAllProfiles());

            // Keeps the database's current profile when it still exists; otherwise the first
            // listed profile becomes current, so a removed profile does not stay selected.
            if (profileComboBox.Items.Contains(m_database.CurrentProfile))
            {
                // Setting SelectedItem to the current profile fires SelectedIndexChanged, which
                // reloads the grid for that profile.
                profileComboBox.SelectedItem = m_database.CurrentProfile;
            }
            else if (0 != profileComboBox.Items.Count)
            {
                // The current profile is set before SelectedIndex, so the SelectedIndexChanged
                // handler that follows finds the database already on that profile.
                m_database.CurrentProfile = profileComboBox.Items[0].ToString();

                profileComboBox.SelectedIndex = 0;
            }
        }

        private void profileComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // SelectedItem is null after Items.Clear in updateProfileView; ToString on it would
            // throw if this handler ran then.
            var text = profileComboBox.SelectedItem.ToString();
            // An empty profile name leaves the database's current profile unchanged.
            if (string.IsNullOrEmpty(text)) return;

            // The profile is stored before the reload so LoadAllData reads the data for the new
            // profile.
            m_database.CurrentProfile = text;

            updateDatabaseView();

            updateRecordView();
        }

        private void updateRecordButton_Click(object sender, EventArgs e)
        {
            // The index is saved so the edited record stays selected after the reload, provided
            // its position does not change.
            saveCurrentRowIndex(databaseDataGridView.CurrentRow.Index);

            updateRecordDatabase();

            updateDatabaseView();

            updateRecordView();

            updateProfileView();
        }

        private void updateRecordDatabase()
        {
            // As in removeRecordDatabase, the record comes from the data row bound to the current
            // grid row.
            var row = ((DataRowView)databaseDataGridView.CurrentRow.DataBoundItem).Row;

            // The lowercase "id" key resolves because DataTable column lookup by name falls back
            // to a case-insensitive match.
            var Id = row["id"].ToString();

            // Every field is written from the edit boxes, so the comment box's current text
            // replaces the stored comment too.
            m_database.UpdateRecordWithId(Id, nameTextBox.Text, contentTextBox.Text, commentTextBox.Text, profilesTextBox.Text);
        }

        private void updateRecordView()
        {
            // Without a current row, as with an empty grid, the edit fields keep their previous
            // text.
            if (null == databaseDataGridView.CurrentRow) return;

            // The index is that of the grid row, which may differ from the data table's row order
            // when the grid is sorted.
            var index = databaseDataGridView.CurrentRow.Index;

            updateRecordView(index);
        }

        /// <summary>
        /// Copies the fields of the row bound to the grid row index into the edit boxes.
        /// </summary>
        private void updateRecordView(int index)
        {
            // DataBoundItem is a DataRowView because DataSource is a DataTable; its Row is the
            // stored record.
            var row = ((DataRowView)databaseDataGridView.Rows[index].DataBoundItem).Row;

            var table = row.Table;

            // Columns are looked up by name, so the edit boxes do not depend on column order.
            var column = table.Columns[@"Name"];
            nameTextBox.Text = row[column].ToString();

            column = table.Columns[@"Content"];
            contentTextBox.Text = row[column].ToString();

            column = table.Columns[@"Comment"];
            commentTextBox.Text = row[column].ToString();

            column = table.Columns[@"Profiles"];
            profilesTextBox.Text = row[column].ToString();
        }

        #endregion Private Methods

        #region Private Fields

        /// <summary>
        /// Splitter distance used while the database group box is collapsed.
        /// </summary>
        private int m_collapsedHeight = 25;

        /// <summary>
        /// Holds designer components that Dispose releases.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Starts at 0, so the first load selects the first row when there is one.
        /// </summary>
        private int m_currentRowIndex;

        /// <summary>
        /// Set only through the Database property; the same object is shared with FillCommand.
        /// </summary>
        private Database m_database;

        /// <summary>
        /// Holds the splitter distance to restore on expanding; it is overwritten each time the box
        /// collapses.
        /// </summary>
        private int m_expandedHeight = 25;

        private System.Windows.Forms.TextBox profilesTextBox;

        private System.Windows.Forms.Label profilesLabel;

        private System.Windows.Forms.Button addRecordButton;

        private System.Windows.Forms.Label commentLabel;

        private System.Windows.Forms.TableLayoutPanel profileTableLayoutPanel;

        private System.Windows.Forms.ComboBox profileComboBox;

        private System.Windows.Forms.Label profileLabel;

        /// <summary>
        /// The four collapsible group boxes raise IsCollapsedChanged, which resizes their layout
        /// rows or the splitter.
        /// </summary>
        private System.Windows.Forms.CollapsibleGroupBox blankGroupBox;

        private System.Windows.Forms.TableLayoutPanel blankTableLayoutPanel;

        private System.Windows.Forms.Label blankLabel;

        private System.Windows.Forms.TextBox blankTextBox;

        private System.Windows.Forms.Button reviewButton;

        private System.Windows.Forms.Button fillButton;
        private System.Windows.Forms.Button newRecordButton;
        private System.Windows.Forms.TableLayoutPanel recordTableLayoutPanel;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label contentLabel;
        private System.Windows.Forms.TextBox contentTextBox;
        private System.Windows.Forms.FlowLayoutPanel recordFlowLayoutPanel;
        private System.Windows.Forms.Button updateRecordButton;
        private System.Windows.Forms.Button removeRecordButton;
        private System.Windows.Forms.TextBox commentTextBox;
        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        private System.Windows.Forms.SplitContainer databaseViewSplitContainer;
        private System.Windows.Forms.CollapsibleGroupBox recordGroupBox;
        private System.Windows.Forms.CollapsibleGroupBox databaseGroupBox;
        /// <summary>
        /// The grid is read-only and single-select; records change only through the Update, Add and
        /// Remove buttons.
        /// </summary>
        private System.Windows.Forms.DataGridView databaseDataGridView;
        private System.Windows.Forms.TableLayoutPanel additionalTableLayoutPanel;
        /// <summary>
        /// Its checked state is copied into Database.AllProfiles whenever it changes.
        /// </summary>
        private System.Windows.Forms.CheckBox allProfileCheckBox;
        private System.Windows.Forms.CollapsibleGroupBox profileGroupBox;

        #endregion Private Fields
    }

    #endregion Class DatabaseView
}
