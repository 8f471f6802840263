/*
 * Collects the selected text blocks, asks once for a font through ChangeFontCommand's dialog, then
 * builds one ChangeFontCommand per block and hands the list to a MacroCommand to run. The
 * TextBlocks setter is the only place the blocks reach the macro, so it must be set before the
 * enable check or Execute. The dialog starts from the font of the first block only.
 */
using System.Collections.Generic;
using System.Drawing;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Sets one font, picked once in the font dialog, on all the text of the selected text
    /// blocks as one undo step, with one ChangeFontCommand per block run through a macro command.
    /// </summary>
    public class ChangeFontsCommand : ElementsCommandWithoutSizeChanging
    {
        #region Fields

        private Font m_newFont;
        /// <summary>
        /// Gets the blocks from TextBlocks, decides Enabled, and creates and runs the per-block
        /// commands.
        /// </summary>
        private MacroCommand m_commands = new MacroCommand(typeof(ChangeFontCommand));

        #endregion

        #region Constructors

        public ChangeFontsCommand()
        {
        }

        #endregion

        #region Properties

        public List<UIElement> TextBlocks
        {
            set
            {
                if (m_elements == value)
                {
                    return;
                }
                m_elements = value;
                // The macro takes objects, so the blocks are copied into a List<object>; a null
                // list passes null.
                m_commands.AddObjects(m_elements != null ? new List<object>(m_elements.ToArray()) : null);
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

            // The dialog opens on the font of the first block.
            Font oldFont = ChangeFontCommand.GetFont(m_elements[0], true) ??
                (m_elements[0].Body as TextBlockWithCarriage).CreateGeneralFontForAllText();
            // m_newFont is filled by ref and used for every block; when ChangeFont returns false,
            // no command runs.
            if (!ChangeFontCommand.ChangeFont(oldFont, ref m_newFont))
            {
                return;
            }

            List<Command> commands = createAllCommand();
            m_commands.DocumentPresenter = m_docPresenter;
            m_commands.ExecuteAllCommand(commands, false);
            updateLastCommand();
        }

        protected override void checkEnableState()
        {
            m_commands.CheckEnabledStateForCommand();
            Enabled = m_commands.Enabled;
        }

        protected List<Command> createAllCommand()
        {
            List<Command> commands = new List<Command>(m_elements.Count);
            for (int i = 0; i < m_elements.Count; i++)
            {
                Command command = m_commands.CreateCommand(m_docPresenter, m_elements[i], m_newFont);
                // With several blocks, each sub-command has AllowUpdating turned off; a single
                // block keeps its own setting.
                if (m_elements.Count != 1)
                {
                    command.AllowUpdating = false;
                }
                commands.Add(command);
            }
            return commands;
        }

        #endregion
    }
}
