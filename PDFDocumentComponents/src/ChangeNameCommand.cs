using System.Windows.Forms;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Renames an element: its name and the field name of its database binding. A preset Name
    /// is used for one run without a dialog; otherwise NameDialog asks for the name.
    /// </summary>
    public class ChangeNameCommand : ElementCommandWithoutSizeChanging
    {
        #region Datas

        private string m_oldName;
        private string m_newName;
        private FieldID m_oldFieldID;
        private FieldID m_newFieldID;
        private bool m_oldIsDefindUserName;
        private bool m_newIsDefindUserName;
        private bool isAutomatically = false;
        private bool m_charAdding = false;

        #endregion

        #region Constructors

        public ChangeNameCommand() : base()
        {
        }

        /// <summary>
        /// The history gets an independent copy carrying all the old and new values.
        /// </summary>
        internal ChangeNameCommand Clone()
        {
            ChangeNameCommand cloneCommand = new ChangeNameCommand();

            cloneCommand.AllowUpdating = this.AllowUpdating;
            cloneCommand.m_docPresenter = this.m_docPresenter;
            cloneCommand.m_element = this.m_element;
            cloneCommand.m_oldName = this.m_oldName;
            cloneCommand.m_newName = this.m_newName;
            cloneCommand.m_oldFieldID = this.m_oldFieldID;
            cloneCommand.m_newFieldID = this.m_newFieldID;
            cloneCommand.m_oldIsDefindUserName = this.m_oldIsDefindUserName;
            cloneCommand.m_newIsDefindUserName = this.m_newIsDefindUserName;

            return cloneCommand;
        }

        #endregion

        #region Properties

        public UIElement Element
        {
            set
            {
                m_element = value;
            }
        }

        /// <summary>
        /// The element's name as read by the last state check; a value set here is used by the
        /// next Execute without the dialog.
        /// </summary>
        public string Name
        {
            get
            {
                return m_newName;
            }
            set
            {
                m_newName = value;
                isAutomatically = true;
            }
        }

        /// <summary>
        /// Set when the preset name is a new one, typed by the user rather than chosen from the
        /// known names; the element is then marked as having a user-defined name. It holds for
        /// one run.
        /// </summary>
        public bool CharAdding
        {
            set
            {
                m_charAdding = value;
            }
        }

        #endregion

        #region Methods

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }

            if (addToHistory)
            {
                m_oldName = m_element.Body.Name;
                m_oldFieldID = m_element.FieldID;
                m_oldIsDefindUserName = m_element.Body.IsDefindUserName;

                if (this.isAutomatically)
                {
                    this.isAutomatically = false;
                }
                else
                {
                    // If the dialog is cancelled, the command does nothing and nothing is
                    // recorded.
                    if (!changeName(m_oldName, ref m_newName))
                    {
                        return;
                    }
                    m_charAdding = !FieldNameTypeConverter.ContainsThatName(m_newName);
                }
                bool charAdding = m_charAdding;
                m_charAdding = false;

                // Execute command, only if the name really changed
                Executed = (m_oldName != m_newName);
                if (!Executed)
                {
                    return;
                }
                m_newFieldID = getFieldID(m_newName);
                m_newIsDefindUserName = charAdding;

                setName(m_newName, m_newFieldID, m_newIsDefindUserName);
                updateParentPage();
                cloneAndAddToHistory();
            }
            else
            {
                setName(m_newName, m_newFieldID, m_newIsDefindUserName);
                updateParentPage();
            }
        }

        public override void UnExecute()
        {
            setName(m_oldName, m_oldFieldID, m_oldIsDefindUserName);
            updateParentPage();
        }

        public override bool Reversible()
        {
            return true;
        }

        protected override void checkEnableState()
        {
            Enabled = (m_element != null);
        }

        protected override void checkCheckState()
        {
            if (!Enabled)
            {
                return;
            }
            m_newName = m_element.Body.Name;
        }

        private void setName(string name, FieldID fieldID, bool isDefindUserName)
        {
            m_element.Body.Name = name;
            m_element.FieldID = fieldID;
            m_element.Body.IsDefindUserName = isDefindUserName;
        }

        /// <summary>
        /// The binding keeps its id without a names table; with one, the id of the new name is
        /// looked up there (an unknown name gets a new local id).
        /// </summary>
        private FieldID getFieldID(string name)
        {
            MainAppPresenter appPresenter = m_docPresenter.MainAppPresenter;
            if (appPresenter == null || appPresenter.NamesTable == null)
            {
                return new FieldID(m_oldFieldID.ID, name);
            }
            return new FieldID(appPresenter.NamesTable.GetIdByName(name), name);
        }

        /// <summary>
        /// A false result means the dialog was cancelled and newName is untouched.
        /// </summary>
        private static bool changeName(string oldName, ref string newName)
        {
            NameDialog nameDlg = new NameDialog();

            nameDlg.FieldName = oldName;
            if (nameDlg.ShowDialog() == DialogResult.OK)
            {
                newName = nameDlg.FieldName;
                return true;
            }

            return false;
        }

        private void cloneAndAddToHistory()
        {
            CommandsHistory commandsHistory = m_docPresenter.CommandsHistory;
            if (commandsHistory != null)
            {
                commandsHistory.AddCommand(this.Clone());
            }
        }

        #endregion
    }
}
