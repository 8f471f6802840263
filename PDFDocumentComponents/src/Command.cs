using System;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Base of every menu, toolbar and context-menu command. Execute(true) is a run started by the
    /// user, which records a copy of a reversible command in the history; Execute(false) is the
    /// redo of a recorded command and UnExecute its undo. Enabled and Checked drive the state of
    /// the items bound to the command; the array members serve the combo boxes.
    /// </summary>
    public abstract class Command
    {
        #region Fields

        protected DocumentPresenter m_docPresenter;

        /// <summary>
        /// Entries of a combo box bound to the command (strings, colours or dash styles).
        /// </summary>
        protected object[] m_array;

        /// <summary>
        /// Value shown by the combo box when the current value lies between the entries.
        /// </summary>
        protected object m_anotherValue;

        protected bool m_betweenIndexes;

        private bool m_enabled;
        private bool m_checked;

        #endregion

        #region Events

        public event EventHandler EnabledChanged;
        public event EventHandler CheckedChanged;
        public event EventHandler IndexChanged;

        #endregion

        #region Constructors

        protected Command()
        {
            AllowUpdating = true;
        }

        #endregion

        #region Properties

        public DocumentPresenter DocumentPresenter
        {
            set
            {
                m_docPresenter = value;
            }
        }

        /// <summary>
        /// Set by a run that really changed something.
        /// </summary>
        public bool Executed { get; set; }

        /// <summary>
        /// False for the parts of a batch: they only invalidate their page, and the last history
        /// entry refreshes the view afterwards (see updateLastCommand).
        /// </summary>
        public bool AllowUpdating { get; set; }

        public bool IsInHistory { get; set; }

        public bool Enabled
        {
            get
            {
                return m_enabled;
            }
            set
            {
                if (m_enabled == value)
                {
                    return;
                }
                m_enabled = value;
                if (EnabledChanged != null)
                {
                    EnabledChanged(this, new EventArgs());
                }
            }
        }

        public bool Checked
        {
            get
            {
                return m_checked;
            }
            set
            {
                if (m_checked == value)
                {
                    return;
                }
                m_checked = value;
                if (CheckedChanged != null)
                {
                    CheckedChanged(this, new EventArgs());
                }
            }
        }

        public object[] Array
        {
            get
            {
                return m_array;
            }
        }

        /// <summary>
        /// Type of the combo-box entries, taken from the first entry; null without entries.
        /// </summary>
        public Type Type
        {
            get
            {
                if (m_array == null || m_array.Length == 0 || m_array[0] == null)
                {
                    return null;
                }
                return m_array[0].GetType();
            }
        }

        public virtual object AnotherValue
        {
            get
            {
                return m_anotherValue;
            }
        }

        public bool BetweenIndexes
        {
            get
            {
                return m_betweenIndexes;
            }
        }

        #endregion

        #region Execution

        /// <summary>
        /// A run started by the user.
        /// </summary>
        public void Execute()
        {
            Execute(true);
        }

        /// <param name="addToHistory">True for a run by the user, false for a redo from the
        /// history.</param>
        public abstract void Execute(bool addToHistory);

        /// <summary>
        /// Undoes a recorded run.
        /// </summary>
        public virtual void UnExecute()
        {
        }

        public virtual bool Reversible()
        {
            return false;
        }

        public virtual void ExecuteOnClick()
        {
            Execute();
        }

        public virtual void ExecuteByDefault()
        {
        }

        /// <summary>
        /// Refreshes the view after an undo or redo, without changing anything.
        /// </summary>
        public virtual void OnlyUpdate()
        {
        }

        #endregion

        #region States

        public void CheckEnabledStateForCommand()
        {
            checkEnableState();
        }

        public void CheckCheckedStateForCommand()
        {
            checkCheckState();
        }

        protected virtual void checkEnableState()
        {
        }

        protected virtual void checkCheckState()
        {
        }

        /// <summary>
        /// Refreshes the enabled state and tells whether the command may run.
        /// </summary>
        protected bool canContinue()
        {
            checkEnableState();
            return Enabled;
        }

        #endregion

        #region Combo box

        public virtual int GetOldIndex()
        {
            return -1;
        }

        public virtual void SetNewIndex(int index)
        {
        }

        protected void raiseEventIndexChanged()
        {
            if (IndexChanged != null)
            {
                IndexChanged(this, new EventArgs());
            }
        }

        #endregion

        #region History

        /// <summary>
        /// After a batch whose parts ran with AllowUpdating false, lets the last history entry
        /// refresh the view.
        /// </summary>
        protected void updateLastCommand()
        {
            if (m_docPresenter == null)
            {
                return;
            }
            m_docPresenter.CommandsHistory.UpdateLastCommand();
        }

        /// <summary>
        /// Marks the last history entry as the begin or the end of a chain.
        /// </summary>
        protected void setChainPosition(ChainPosition chainPosition)
        {
            if (m_docPresenter == null)
            {
                return;
            }
            m_docPresenter.CommandsHistory.SetCurrentCommandChainPosition(chainPosition);
        }

        #endregion
    }
}
