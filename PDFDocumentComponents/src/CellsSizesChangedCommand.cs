using System;
using System.Collections.Generic;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Records a drag of a grid line of a table. The column widths and row heights are taken
    /// when Table is set, before the drag; Execute compares them with the current ones and
    /// records the change when there is one.
    /// </summary>
    public class CellsSizesChangedCommand : ElementCommandWithSizeChanging
    {
        #region Datas

        private List<float> m_oldSizes;
        private object m_oldStructure;
        private object m_newStructure;

        #endregion

        #region Constructors

        public CellsSizesChangedCommand()
        {
        }

        internal CellsSizesChangedCommand Clone()
        {
            CellsSizesChangedCommand cloneCommand = new CellsSizesChangedCommand();

            cloneCommand.AllowUpdating = this.AllowUpdating;
            cloneCommand.m_docPresenter = this.m_docPresenter;
            cloneCommand.m_element = this.m_element;
            cloneCommand.m_oldStructure = this.m_oldStructure;
            cloneCommand.m_newStructure = this.m_newStructure;
            cloneCommand.m_oldUnScaledInvalidRect = this.m_oldUnScaledInvalidRect;
            cloneCommand.m_newUnScaledInvalidRect = this.m_newUnScaledInvalidRect;

            return cloneCommand;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The table element; setting it takes the snapshot of its cells sizes.
        /// </summary>
        public UIElement Table
        {
            set
            {
                if (value != null && !(value.Body is SingleTable))
                {
                    throw new ArgumentException("not valid type");
                }
                m_element = value;
                if (m_element != null)
                {
                    saveOldState();
                }
            }
        }

        protected SingleTable table
        {
            get
            {
                return m_element.Body as SingleTable;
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
                // Recorded only if a width or a height really changed.
                Executed = !equalSizes(m_oldSizes, getSizes());
                if (!Executed)
                {
                    return;
                }
                m_newStructure = table.GetStructure();
                m_newUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();

                updateParentPage();
                cloneAndAddToHistory();

                // A further Execute of this instance records only what changes after this one.
                saveOldState();
            }
            else
            {
                table.SetStructure(m_newStructure);
                updateParentPage();
            }
        }

        public override void UnExecute()
        {
            table.SetStructure(m_oldStructure);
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

        private void saveOldState()
        {
            m_oldSizes = getSizes();
            m_oldStructure = table.GetStructure();
            m_oldUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
        }

        /// <summary>
        /// The column widths followed by the row heights.
        /// </summary>
        private List<float> getSizes()
        {
            List<float> sizes = new List<float>();
            for (int i = 0; i < table.Columns; i++)
            {
                sizes.Add(table.GetColumnWidth(i));
            }
            for (int i = 0; i < table.Rows; i++)
            {
                sizes.Add(table.GetRowHeight(i));
            }
            return sizes;
        }

        private static bool equalSizes(List<float> first, List<float> second)
        {
            if (first.Count != second.Count)
            {
                return false;
            }
            for (int i = 0; i < first.Count; i++)
            {
                if (first[i] != second[i])
                {
                    return false;
                }
            }
            return true;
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
