/*
 * Toggles Multiline on several text blocks by creating a ChangeMultilineCommand for each element
 * and running them through one MacroCommand. Enabled and Checked both come from the macro after it
 * is asked to recompute them. TextBlocks must be assigned before Execute, because the commands are
 * built from that list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    public class ChangeMultilinesCommand : ElementsCommandWithoutSizeChanging
    {
        #region Datas

        MacroCommand m_commandForAll = new MacroCommand(typeof(ChangeMultilineCommand));
        
        #endregion
        

        #region Constructors

        public ChangeMultilinesCommand() : base()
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
        #endregion
        
        #region Methods

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
                return;

           
            List<Command> commandList = createAllCommand();
            m_commandForAll.DocumentPresenter = this.m_docPresenter;
            m_commandForAll.ExecuteAllCommand(commandList, true);

            updateLastCommand();
        }

        protected override void checkEnableState()
        {
            m_commandForAll.CheckEnabledStateForCommand();
            Enabled = m_commandForAll.Enabled;
        }

        protected override void checkCheckState()
        {
            m_commandForAll.CheckCheckedStateForCommand();
            Checked = m_commandForAll.Checked;
        }

        protected List<Command> createAllCommand()
        {
            List<Command> commandsForAll = new List<Command>(this.m_elements.Count);
            for (Int32 i = 0; i < this.m_elements.Count; ++i)
            {
                // Only the presenter and the element are passed, matching
                // ChangeMultilineCommand.CreateCommand. Each child flips its own block, so in a
                // mixed selection every block is inverted separately rather than set to one value.
                Command command = m_commandForAll.CreateCommand(
                    new object[] { this.m_docPresenter, this.m_elements[i] });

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
