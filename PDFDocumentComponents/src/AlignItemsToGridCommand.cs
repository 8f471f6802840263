/*
 * Snaps several elements to the grid by creating one AlignItemToGridCommand per element and
 * running them together through a MacroCommand. The Elements setter feeds the list to the macro
 * and refreshes Enabled, which the macro computes. Execute builds the commands, runs them with
 * false, then calls updateLastCommand.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
namespace PDFDocumentComponents
{
    public class AlignItemsToGridCommand : ElementsCommandWithoutSizeChanging
    {
        private MacroCommand m_macroCommand = new MacroCommand(typeof(AlignItemToGridCommand));

        public AlignItemsToGridCommand()
        {
        }

        public List<UIElement> Elements
        {
            set
            {
                if (this.m_elements == value)
                {
                    return;
                }
                this.m_elements = value;
                // A null list is passed on as null; otherwise the macro gets a new object list
                // copied from the elements.
                this.m_macroCommand.AddObjects((this.m_elements != null) ? new List<object>(this.m_elements.ToArray()) : null);
                this.checkEnableState();
            }
        }
        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }
            List<Command> list = this.createAllCommand();
            this.m_macroCommand.DocumentPresenter = this.m_docPresenter;
            this.m_macroCommand.ExecuteAllCommand(list, false);
            this.updateLastCommand();
        }

        protected override void checkEnableState()
        {
            this.m_macroCommand.CheckEnabledStateForCommand();
            this.Enabled = this.m_macroCommand.Enabled;
        }

        protected List<Command> createAllCommand()
        {
            List<Command> list = new List<Command>(m_elements.Count);
            for (int i = 0; i < this.m_elements.Count; i++)
            {
                // Arguments go in the order presenter, then element, matching the parameters of
                // AlignItemToGridCommand.CreateCommand.
                Command command = this.m_macroCommand.CreateCommand(new object[]
				{
					this.m_docPresenter,
					this.m_elements[i]
				});
                // With more than one element, each sub-command has AllowUpdating turned off; a
                // single element keeps its default.
                if (this.m_elements.Count != 1)
                {
                    command.AllowUpdating = false;
                }
                list.Add(command);
            }
            return list;
        }
    }
}
