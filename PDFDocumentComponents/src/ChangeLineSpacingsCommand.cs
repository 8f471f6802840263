/*
 * Applies one line spacing to several text blocks by building a ChangeLineSpacingCommand for each
 * element and running them through a MacroCommand. The new value comes from the LineSpacing
 * property or, if none was assigned, from the shared spacing dialog prefilled with the blocks'
 * common spacing. The element list must be set through TextBlocks before use, because both the
 * spacing lookup and the command building index into it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    public class ChangeLineSpacingsCommand : ElementsCommandWithoutSizeChanging
    {
        #region Datas

        /// <summary>
        /// The arguments later passed to its CreateCommand match
        /// ChangeLineSpacingCommand.CreateCommand: presenter, element and spacing.
        /// </summary>
        MacroCommand m_commandForAll = new MacroCommand(typeof(ChangeLineSpacingCommand));

        float m_oldLineSpacing;
        float m_newLineSpacing;
        bool isAutomatically = false;

        #endregion

        #region Constructors

        public ChangeLineSpacingsCommand() : base()
        { }

        #endregion

        #region Properties

        public List<UIElement> TextBlocks
        {
            set
            {
                // Assigning the same list again is ignored; a new list, or null, is also passed to
                // the macro as its object set.
                if ((this.m_elements == value))
                    return;
                this.m_elements = value;
                m_commandForAll.AddObjects((this.m_elements != null) ? new List<object>(this.m_elements.ToArray()) : null);
            }
        }

        public float LineSpacing
        {
            get
            {
                // Returns the remembered old spacing, which is 0 when the selected blocks
                // disagree.
                return this.m_oldLineSpacing;
            }
            set
            {
                m_newLineSpacing = value;
                isAutomatically = true;
            }
        }

        #endregion

        #region Methods
        
        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
                return;

            getAndSaveOldLineSpacing();

            // A value set through LineSpacing suppresses the dialog once, then the flag is
            // cleared.
            if (this.isAutomatically)
                this.isAutomatically = false;
            else
            {
                // When the blocks have mixed spacings, the dialog opens prefilled with 0.
                if (!ChangeLineSpacingCommand.ChangeLineSpacing(
                    this.m_oldLineSpacing, ref m_newLineSpacing))
                    return;
            }

            List<Command> commandList = createAllCommand();
            m_commandForAll.DocumentPresenter = this.m_docPresenter;
            // Each child command runs Execute() and records itself; ExecuteAllCommand chains them
            // into one undo step, which updateLastCommand then updates.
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

            getAndSaveOldLineSpacing();
        }

        private void getAndSaveOldLineSpacing()
        {
            // Takes the first block's spacing and drops to 0 at the first mismatch; e.g. 1.5, 1.5,
            // 2 gives 0, while 1.5, 1.5 gives 1.5. At least one element is required.
            this.m_oldLineSpacing = (this.m_elements[0].Body as TextBlockWithCarriage).LineSpacing;
            for (Int32 i = 1; i < this.m_elements.Count; ++i)
                if (
                    this.m_oldLineSpacing != (this.m_elements[i].Body as TextBlockWithCarriage).LineSpacing
                    )
                {
                    this.m_oldLineSpacing = 0;
                    break;
                }
        }

        protected List<Command> createAllCommand()
        {
            List<Command> commandsForAll = new List<Command>(this.m_elements.Count);
            for (Int32 i = 0; i < this.m_elements.Count; ++i)
            {
                Command command = m_commandForAll.CreateCommand(
                    new object[] { this.m_docPresenter, this.m_elements[i], this.m_newLineSpacing });

                // With more than one element, each child has AllowUpdating cleared; a single
                // element keeps its default.
                if (this.m_elements.Count != 1)
                    command.AllowUpdating = false;

                commandsForAll.Add(command);
            }
            return commandsForAll;
        }
        
        #endregion
    }
}
