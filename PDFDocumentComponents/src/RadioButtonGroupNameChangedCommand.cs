/*
 * Undoable command that changes the group name of one radio button, working through a list of
 * known group names indexed by position. A caller assigns the element and picks a name by index or
 * through GroupName. checkCheckState keeps the recorded old name in step with the button and
 * rebuilds the list when that name is missing from it. Execute applies the new name and, when
 * recording, stores a clone in the document's history so UnExecute can put the old name back.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace PDFDocumentComponents
{
    public class RadioButtonGroupNameChangedCommand : ElementCommandWithoutSizeChanging
    {
        /// <summary>
        /// _OldName mirrors the button's current group name, and _NewName is the name Execute
        /// applies.
        /// </summary>
        private string _OldName;
        private string _NewName;

        public RadioButtonGroupNameChangedCommand()
            : base()
        {
            populate();
        }

        /// <summary>
        /// History receives this copy, so later changes to this instance's names do not alter the
        /// recorded entry.
        /// </summary>
        public RadioButtonGroupNameChangedCommand Clone()
        {
            RadioButtonGroupNameChangedCommand command = new RadioButtonGroupNameChangedCommand();
            command.AllowUpdating = AllowUpdating;
            command.m_docPresenter = this.m_docPresenter;
            command.m_element = this.m_element;
            command._OldName = this._OldName;
            command._NewName = this._NewName;
            return command;
        }

        public UIElement RadioButton
        {
            set
            {
                // Assigning the same element again returns early. A non-null element whose body is
                // not a radio button throws ArgumentException and leaves the current element in
                // place.
                if (base.m_element == value) return;
                if (value != null && !(value.Body is RadioButtonBase))
                {
                    throw new ArgumentException("not valid type");
                }
                base.m_element = value;
            }
        }

        /// <summary>
        /// Reading gives the button's current (old) name, while writing sets the name Execute will
        /// apply.
        /// </summary>
        public string GroupName
        {
            get
            {
                return _OldName;
            }
            set
            {
                _NewName = value;
            }
        }

        public override int GetOldIndex()
        {
            return getIndex(_OldName);
        }

        public override void SetNewIndex(int index)
        {
            _NewName = (string)m_array[index];
        }

        private int getIndex(string groupName)
        {
            // Null or empty names, and names not in the list, yield -1. Matching is ordinal and
            // case-sensitive, so "Group1" does not match "group1".
            if (string.IsNullOrEmpty(groupName))
            {
                return -1;
            }
            for (int i = 0; i < m_array.Length; i++)
            {
                string name = m_array[i] as string;
                if (groupName.Equals(name))
                {
                    return i;
                }
            }
            return -1;
        }

        #region Command Members

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }
            if (addToHistory)
            {
                // When recording, a name equal to the current one is a no-op and adds no history
                // entry. Without recording, the name is applied unconditionally. The parent page
                // is refreshed in both cases.
                Executed = _OldName != _NewName;
                if (Executed)
                {
                    executeCommand(_NewName);
                    addCommandToHistory();
                }
            }
            else
            {
                executeCommand(_NewName);
            }
            updateParentPage();
        }

        public override void UnExecute()
        {
            executeCommand(_OldName);
            updateParentPage();
        }

        public override Boolean Reversible()
        {
            return true;
        }

        protected override void checkEnableState()
        {
            this.Enabled = CheckEnabledState(m_element);
        }

        #endregion Command Members

        public static Boolean CheckEnabledState(UIElement element)
        {
            if (element == null) return false;
            return true;
        }

        protected override void checkCheckState()
        {
            if (!this.Enabled) return;
            checkChanged();
        }

        public static Command CreateCommand(DocumentPresenter docPresenter, UIElement element, string groupName)
        {
            RadioButtonGroupNameChangedCommand command = new RadioButtonGroupNameChangedCommand();
            command.DocumentPresenter = docPresenter;
            command.RadioButton = element;
            command.GroupName = groupName;

            return command;
        }

        #region index refresh

        private void populate()
        {
            // Rebuilds the name list for the current element from the helper on the change
            // command.
            List<string> names = ChangeRadioButtonGroupNameCommand.GetGroupNames(this.m_element);
            this.m_array = GetGroupNamesArray(names);
        }

        #endregion index refresh

        public static string[] GetGroupNamesArray(List<string> groupNames)
        {
            string[] array = null;
            // A null list yields a one-entry default array, so there is always a name to offer. An
            // empty list yields an empty array.
            if (groupNames == null)
            {
                string name = "group_1";
                array = new string[] { name };              
            }
            else
            {
                int count = groupNames.Count;
                array = new string[count];
                for (int i = 0; i < count; i++)
                {
                    array[i] = groupNames[i];
                }
            }
            return array;
        }

        private void checkChanged()
        {
            var rb = m_element.Body as RadioButtonBase;
            // Runs only when the button's name differs from the recorded one. For example, if the
            // button is now in "b" while _OldName is "a", _OldName becomes "b", the list is
            // rebuilt if "b" is absent, and listeners are told the index changed.
            if (this._OldName == rb.GroupName) return;
            this._OldName = rb.GroupName;

            bool exist = false;
            for (int i = 0; i < m_array.Length; i++)
            {
                if (m_array[i].Equals(_OldName))
                {
                    exist = true;
                }
            }
            if (!exist)
            {
                populate();
            }

            raiseEventIndexChanged();
        }

        public void Populate()
        {
            populate();
        }

        private void executeCommand(string groupName)
        {
            RadioButtonBase radioButton = this.m_element.Body as RadioButtonBase;
            radioButton.GroupName = groupName;
        }

        private void addCommandToHistory()
        {
            CommandsHistory ch = m_docPresenter.CommandsHistory;
            if (ch != null)
            {
                ch.AddCommand(this.Clone());
            }
        }
    }

}
