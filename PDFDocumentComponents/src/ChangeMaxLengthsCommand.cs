/*
 * Applies one maximum length to several text blocks by creating a ChangeMaxLengthCommand for each
 * element and executing them through a MacroCommand. The value comes from the MaxLength property
 * when one was assigned, otherwise from the shared dialog prefilled with the blocks' common limit.
 * TextBlocks must be assigned first, because the limit lookup and the command building index into
 * that list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    public class ChangeMaxLengthsCommand : ElementsCommandWithoutSizeChanging
    {
        #region Datas

        /// <summary>
        /// The arguments later passed to its CreateCommand match
        /// ChangeMaxLengthCommand.CreateCommand: presenter, element and limit.
        /// </summary>
        MacroCommand m_commandForAll = new MacroCommand(typeof(ChangeMaxLengthCommand));

        int m_oldMaxLength;
        int m_newMaxLength;
        bool isAutomatically = false;

        #endregion

        #region Constructors

        public ChangeMaxLengthsCommand() : base()
        { }

        #endregion

        #region Properties

        public List<UIElement> TextBlocks
        {
            set
            {
                // Assigning the same list again is ignored; any other list, including null, is
                // also given to the macro.
                if ((this.m_elements == value))
                    return;
                this.m_elements = value;
                m_commandForAll.AddObjects((this.m_elements != null) ? new List<object>(this.m_elements.ToArray()) : null);
            }
        }

        public int MaxLength
        {
            get
            {
                // Returns the remembered old limit, which is -1 when the blocks disagree.
                return this.m_oldMaxLength;
            }
            set
            {
                m_newMaxLength = value;
                isAutomatically = true;
            }
        }

        #endregion

        #region Methods
        
        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
                return;

            getAndSaveOldMaxLength();

            // A preset value skips the dialog once; the flag is cleared so the next run asks
            // again.
            if (this.isAutomatically)
                this.isAutomatically = false;
            else
            {
                // With mixed limits, the dialog opens showing -1.
                if (!ChangeMaxLengthCommand.ChangeMaxLength(
                    this.m_oldMaxLength, ref m_newMaxLength))
                    return;
            }

            List<Command> commandList = createAllCommand();
            m_commandForAll.DocumentPresenter = this.m_docPresenter;
            // Each child runs Execute() and records itself; ExecuteAllCommand chains them into one
            // undo step, which updateLastCommand then updates.
            m_commandForAll.ExecuteAllCommand(commandList, false);

            updateLastCommand();
        }

        protected override void checkEnableState()
        {
            m_commandForAll.CheckEnabledStateForCommand();
            Enabled = m_commandForAll.Enabled;
        }

        protected override void checkCheckState()
        {
            if (!Enabled)
                return;

            getAndSaveOldMaxLength();
        }

        private void getAndSaveOldMaxLength()
        {
            // Starts from the first block's limit and switches to -1 at the first difference; e.g.
            // 10, 10, 50 gives -1, and 10, 10 gives 10. The list must not be empty.
            this.m_oldMaxLength = (this.m_elements[0].Body as TextBlockWithCarriage).MaxLength;
            for (Int32 i = 1; i < this.m_elements.Count; ++i)
                if (
                    this.m_oldMaxLength != (this.m_elements[i].Body as TextBlockWithCarriage).MaxLength
                    )
                {
                    this.m_oldMaxLength = -1;
                    break;
                }
        }

        protected List<Command> createAllCommand()
        {
            List<Command> commandsForAll = new List<Command>(this.m_elements.Count);
            for (Int32 i = 0; i < this.m_elements.Count; ++i)
            {
                Command command = m_commandForAll.CreateCommand(
                    new object[] { this.m_docPresenter, this.m_elements[i], this.m_newMaxLength });

                // With more than one block, children have AllowUpdating cleared; a single block
                // keeps its default.
                if (this.m_elements.Count != 1)
                    command.AllowUpdating = false;

                commandsForAll.Add(command);
            }
            return commandsForAll;
        }
        
        #endregion
    }
}
