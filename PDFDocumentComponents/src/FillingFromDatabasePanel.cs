/*
 * A one-row strip for filling the selected document from the database, with a profile list, an
 * all-profiles check box, a Fill button and a collapse button. Setting Database subscribes the
 * panel to three database events, and each of them rebuilds the controls through refreshProfiles.
 * The controls write their changes back to the database, and the m_updating flag stops that echo
 * while a refresh runs. Fill only does something after AppPresenter has been assigned and a
 * document is selected.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Strip under the documents that fills the selected document from the database: the profile
    /// to take the contents from (or all profiles), a Fill button, and a button that collapses the
    /// strip.
    /// </summary>
    public class FillingFromDatabasePanel : UserControl
    {
        #region Fields

        private MainAppPresenter m_appPresenter;
        private Database m_database;
        private bool m_isCollapsed;
        /// <summary>
        /// Set while the controls are written from the database, so their change handlers do not
        /// write the same values back.
        /// </summary>
        private bool m_updating;

        private IContainer components = null;
        private FlowLayoutPanel m_flowLayoutPanel;
        private Label m_profileLabel;
        private ComboBox m_profileComboBox;
        private CheckBox m_allProfilesCheckBox;
        private Button m_fillButton;
        private Button m_collapseButton;

        #endregion

        #region Constructors

        public FillingFromDatabasePanel()
        {
            InitializeComponent();
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised only when IsCollapsed really changes value, so collapsing a strip that is already
        /// collapsed sends nothing.
        /// </summary>
        public event EventHandler IsCollapsedChanged;

        #endregion

        #region Properties

        public MainAppPresenter AppPresenter
        {
            set { m_appPresenter = value; }
        }

        public Database Database
        {
            set
            {
                // The old database is unsubscribed first, so it no longer refreshes this panel
                // after being replaced; the same new delegates compare equal to the ones added, so
                // removal matches.
                if (null != m_database)
                {
                    m_database.AllProfilesChanged -= new EventHandler(m_database_ProfilesChanged);
                    m_database.CurrentProfileChanged -= new EventHandler(m_database_ProfilesChanged);
                    m_database.DatabaseChanged -= new EventHandler(m_database_ProfilesChanged);
                }
                m_database = value;
                if (null != m_database)
                {
                    m_database.AllProfilesChanged += new EventHandler(m_database_ProfilesChanged);
                    m_database.CurrentProfileChanged += new EventHandler(m_database_ProfilesChanged);
                    m_database.DatabaseChanged += new EventHandler(m_database_ProfilesChanged);
                }
                // Runs for a null value too, which empties the list and disables the controls.
                refreshProfiles();
            }
        }

        /// <summary>
        /// A collapsed strip takes no room; the window gives its row no height.
        /// </summary>
        public bool IsCollapsed
        {
            get { return m_isCollapsed; }
            set
            {
                if (m_isCollapsed == value)
                {
                    return;
                }
                m_isCollapsed = value;
                if (null != IsCollapsedChanged)
                {
                    IsCollapsedChanged(this, new EventArgs());
                }
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Shows the profiles of the database and which of them is used.
        /// </summary>
        private void refreshProfiles()
        {
            // Clearing the items and setting Text or Checked can raise the change handlers, which
            // return early while this flag is set.
            m_updating = true;
            m_profileComboBox.Items.Clear();
            if (null != m_database)
            {
                m_profileComboBox.Items.AddRange(m_database.GetAllProfiles());
                m_profileComboBox.Text = m_database.CurrentProfile;
                m_allProfilesCheckBox.Checked = m_database.AllProfiles;
            }
            // The list stays disabled while all profiles are used; with no database, the list, the
            // check box and Fill are all disabled.
            m_profileComboBox.Enabled = (null != m_database) && !m_allProfilesCheckBox.Checked;
            m_allProfilesCheckBox.Enabled = (null != m_database);
            m_fillButton.Enabled = (null != m_database);
            m_updating = false;
        }

        private void m_database_ProfilesChanged(object sender, EventArgs e)
        {
            refreshProfiles();
        }

        private void m_profileComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem can be null after the items are cleared, and writing that back would
            // send an empty profile.
            if (m_updating || null == m_profileComboBox.SelectedItem)
            {
                return;
            }
            m_database.CurrentProfile = m_profileComboBox.SelectedItem.ToString();
        }

        private void m_allProfilesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (m_updating)
            {
                return;
            }
            m_database.AllProfiles = m_allProfilesCheckBox.Checked;
            // Keeps the same enable rule that refreshProfiles applies.
            m_profileComboBox.Enabled = !m_allProfilesCheckBox.Checked;
        }

        /// <summary>
        /// Fills the selected document with the contents of the chosen profile.
        /// </summary>
        private void m_fillButton_Click(object sender, EventArgs e)
        {
            // With no presenter or no selected document, the click does nothing.
            if (null == m_appPresenter || null == m_appPresenter.SelectedDocumentPresenter)
            {
                return;
            }
            // The command's presenter, database and document are set again on every click, so
            // Execute always works on the current selection and database.
            FillCommand fillCommand = FillCommand.Instance();
            fillCommand.DocumentPresenter = m_appPresenter.SelectedDocumentPresenter;
            fillCommand.Database = m_database;
            fillCommand.Document = m_appPresenter.SelectedDocumentPresenter.Document;
            fillCommand.Execute();
        }

        private void m_collapseButton_Click(object sender, EventArgs e)
        {
            // Goes through the property, so IsCollapsedChanged fires and the window can take away
            // the strip's row.
            IsCollapsed = true;
        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The flow panel fills the strip and WrapContents false keeps its four controls on one
        /// row, while the collapse button is docked at the right edge.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_flowLayoutPanel = new FlowLayoutPanel();
            this.m_profileLabel = new Label();
            this.m_profileComboBox = new ComboBox();
            this.m_allProfilesCheckBox = new CheckBox();
            this.m_fillButton = new Button();
            this.m_collapseButton = new Button();
            this.m_flowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_profileLabel
            // 
            this.m_profileLabel.AutoSize = true;
            this.m_profileLabel.Anchor = AnchorStyles.Left;
            this.m_profileLabel.Name = "profileLabel";
            this.m_profileLabel.Text = Resource.PROFILE + ":";
            // 
            // m_profileComboBox
            // 
            this.m_profileComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_profileComboBox.Name = "profileComboBox";
            this.m_profileComboBox.Size = new System.Drawing.Size(160, 21);
            this.m_profileComboBox.SelectedIndexChanged += new EventHandler(this.m_profileComboBox_SelectedIndexChanged);
            // 
            // m_allProfilesCheckBox
            // 
            this.m_allProfilesCheckBox.AutoSize = true;
            this.m_allProfilesCheckBox.Name = "allProfilesCheckBox";
            this.m_allProfilesCheckBox.Text = Resource.ALLPROFILES;
            this.m_allProfilesCheckBox.CheckedChanged += new EventHandler(this.m_allProfilesCheckBox_CheckedChanged);
            // 
            // m_fillButton
            // 
            this.m_fillButton.AutoSize = true;
            this.m_fillButton.Name = "fillButton";
            this.m_fillButton.Text = Resource.FILL;
            this.m_fillButton.Click += new EventHandler(this.m_fillButton_Click);
            // 
            // m_collapseButton
            // 
            this.m_collapseButton.Dock = DockStyle.Right;
            this.m_collapseButton.FlatStyle = FlatStyle.Flat;
            this.m_collapseButton.Name = "collapseButton";
            this.m_collapseButton.Size = new System.Drawing.Size(23, 23);
            this.m_collapseButton.Text = "x";
            this.m_collapseButton.Click += new EventHandler(this.m_collapseButton_Click);
            // 
            // m_flowLayoutPanel
            // 
            this.m_flowLayoutPanel.Controls.AddRange(new Control[] {
                this.m_profileLabel,
                this.m_profileComboBox,
                this.m_allProfilesCheckBox,
                this.m_fillButton});
            this.m_flowLayoutPanel.Dock = DockStyle.Fill;
            this.m_flowLayoutPanel.Name = "flowLayoutPanel";
            this.m_flowLayoutPanel.WrapContents = false;
            // 
            // FillingFromDatabasePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_flowLayoutPanel);
            this.Controls.Add(this.m_collapseButton);
            this.Name = "FillingFromDatabasePanel";
            this.Size = new System.Drawing.Size(581, 29);
            this.m_flowLayoutPanel.ResumeLayout(false);
            this.m_flowLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
