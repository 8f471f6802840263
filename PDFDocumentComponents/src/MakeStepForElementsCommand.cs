/*
 * Moves a list of elements by one shared offset as a single macro. Assigning Elements registers
 * the elements with a MacroCommand built for MakeStepForElementCommand. Execute then creates one
 * step command per element through that macro, runs them all together, and finishes with
 * updateLastCommand.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PDFDocumentComponents
{
    public class MakeStepForElementsCommand : ElementsCommandWithoutSizeChanging
    {
        protected System.Drawing.Point m_offset = new System.Drawing.Point(0, 0);
        /// <summary>
        /// The macro is typed to MakeStepForElementCommand, so the commands it creates are
        /// single-element steps.
        /// </summary>
        protected MacroCommand m_macroCommand = new MacroCommand(typeof(MakeStepForElementCommand));

        public MakeStepForElementsCommand()
        {}

        public System.Collections.Generic.List<PDFDocumentComponents.UIElement> Elements
        {
            set 
            {
                // Assigning the same list reference again is ignored, so the elements are not
                // registered with the macro twice.
                if (m_elements == value)
                    return;
                m_elements = value;

                // The macro receives its own copy of the list, or null when the elements are
                // cleared.
                m_macroCommand.AddObjects(
                        m_elements != null ?
                        new List<object>(m_elements.ToArray()) :
                        null);
            }
        }
        public System.Drawing.Point Offset
        {
            get { return m_offset; }
            set { m_offset = value; }
        }

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
                return;

            List<Command> comamndArray = createAllCommand();
            m_macroCommand.DocumentPresenter = m_docPresenter;
            m_macroCommand.ExecuteAllCommand(comamndArray, false);
            updateLastCommand();
        }

        protected override void checkEnableState()
        {
            // Enabled mirrors the macro's state, which is recomputed first.
            m_macroCommand.CheckEnabledStateForCommand();
            Enabled = m_macroCommand.Enabled;
        }

        protected List<Command> createAllCommand()
        {
            // Reads m_elements.Count, so Elements must have been assigned a list.
            List<Command> ret = new List<Command>(m_elements.Count);
            for (int i = 0; i < m_elements.Count; i++)
            {
                // The argument order presenter, element, offset matches
                // MakeStepForElementCommand.CreateCommand.
                Command command = m_macroCommand.CreateCommand(new object[] { m_docPresenter, m_elements[i], m_offset });
                // With several elements, per-element border refreshes are switched off: three
                // elements give three commands, all with AllowUpdating false. A single element
                // keeps its own refresh.
                if (m_elements.Count != 1)
                    command.AllowUpdating = false;

                ret.Add(command);
            }
            return ret;
        }
    }
}
