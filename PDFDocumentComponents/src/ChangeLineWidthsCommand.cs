/*
 * Sets one line width on several shapes by building a ChangeLineWidthCommand for each shape and
 * executing them together through a MacroCommand. There is no preset value, so Execute asks the
 * user through ChangeLineWidthCommand.ChangeLineWidth, prefilled with the shapes' common width,
 * and stops if the dialog is not confirmed. Shapes must be assigned first, since the width lookup
 * and the command building index into that list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    public class ChangeLineWidthsCommand : ElementsCommandWithoutSizeChanging
    {
        #region Datas

        MacroCommand m_commandForAll = new MacroCommand(typeof(ChangeLineWidthCommand));

        float m_oldWidth;
        float m_newWidth;

        #endregion

        #region Constructors

        public ChangeLineWidthsCommand() : base()
        { }

        #endregion

        #region Properties

        /// <summary>
        /// Assigning the same list again is ignored; a new list, or null, is also given to the
        /// macro as its object set.
        /// </summary>
        public List<UIElement> Shapes
        {
            set
            {
                if ((this.m_elements == value))
                    return;
                this.m_elements = value;
                m_commandForAll.AddObjects((this.m_elements != null) ? new List<object>(this.m_elements.ToArray()) : null);
            }
        }
        
        #endregion

        #region Methods

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
                return;
            
            getAndSaveOldLineWidth();

            // A false result means the dialog was not confirmed, and every shape is left
            // untouched.
            if (!ChangeLineWidthCommand.ChangeLineWidth(this.m_oldWidth, ref m_newWidth))
                    return;
            
            List<Command> commandList = createAllCommand();

            // The presenter is handed to the macro just before running, so the children work
            // against the current document.
            m_commandForAll.DocumentPresenter = this.m_docPresenter;
            m_commandForAll.ExecuteAllCommand(commandList, false);

            updateLastCommand();
        }

        protected override void checkEnableState()
        {
            m_commandForAll.CheckEnabledStateForCommand();
            Enabled = m_commandForAll.Enabled;
        }
        
        private void getAndSaveOldLineWidth()
        {
            // Widths are compared against the first shape's; at the first mismatch both old and
            // new widths become 1, e.g. 0.5 and 2 prefill the dialog with 1. Matching widths keep
            // the common value and leave m_newWidth as it was.
            m_oldWidth = (this.m_elements[0].Body as Shape).LineWidth;
            for (Int32 i = 1; i < this.m_elements.Count; ++i)
                if (
                    m_oldWidth != (this.m_elements[i].Body as Shape).LineWidth
                    )
                {
                    m_oldWidth = m_newWidth = 1;
                    return;
                }
        }

        protected List<Command> createAllCommand()
        {
            List<Command> commandsForAll = new List<Command>(this.m_elements.Count);
            for (Int32 i = 0; i < this.m_elements.Count; ++i)
            {
                // Each child receives the presenter, its own shape and the single chosen width.
                Command command = m_commandForAll.CreateCommand(
                    new object[] { this.m_docPresenter, this.m_elements[i], this.m_newWidth });

                // With several shapes, each child has AllowUpdating cleared; a single shape keeps
                // its default.
                if (this.m_elements.Count != 1)
                    command.AllowUpdating = false;
                
                commandsForAll.Add(command);
            }
            return commandsForAll;
        }
        
        #endregion
    }
}
