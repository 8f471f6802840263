using System;
using System.Drawing;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Represents a command for changing font color
    /// </summary>
    public class FontColorChangedCommand : ElementCommandWithSizeChanging
    {
        /// <summary>
        /// The two ColorsRelations fields hold the block before and after the change.
        /// Execute(false) and UnExecute replay only these and the sizes.
        /// </summary>
        private bool m_forAllText;
        private Color m_currentColor;
        private Color m_newColor;
        private ColorsRelations m_oldColorsRelations;
        private ColorsRelations m_newColorsRelations;

        /// <summary>
        /// Initializes an instance of FontColorChangedCommand
        /// </summary>
        public FontColorChangedCommand()
        {
            initArray();
        }

        /// <summary>
        /// Returns a copy of this command
        /// </summary>
        public FontColorChangedCommand Clone()
        {
            // The clone carries the snapshots and sizes, but not the color fields or m_forAllText.
            // Only the first Execute and the palette state use those.
            FontColorChangedCommand command = new FontColorChangedCommand();
            command.AllowUpdating = AllowUpdating;
            command.m_docPresenter = m_docPresenter;
            command.m_element = m_element;                        
            command.m_oldSize = m_oldSize;
            command.m_newSize = m_newSize;
            command.m_oldColorsRelations = m_oldColorsRelations;
            command.m_newColorsRelations = m_newColorsRelations;
            command.m_oldUnScaledInvalidRect = m_oldUnScaledInvalidRect;
            command.m_newUnScaledInvalidRect = m_newUnScaledInvalidRect;
            return command;
        }

        /// <summary>
        /// Sets the ui element that should be processed by this command
        /// </summary>
        public UIElement TextBlock
        {
            set
            {
                // null is accepted and disables the command through CheckEnabledState. Any other
                // body must be a TextBlockWithCarriage.
                if (value != null && !(value.Body is TextBlockWithCarriage))
                    throw new ArgumentException("not valid type");

                m_element = value;
                initGeneralColor(true);
            }
        }

        /// <summary>
        /// Sets a value indicating whether the color applies to all text
        /// </summary>
        public bool ForAllText
        {
            set
            {
                m_forAllText = value;
                initGeneralColor(true);
            }
        }

        /// <summary>
        /// Returns a text box of the ui element that should be changed
        /// </summary>
        protected TextBlockWithCarriage textBlock
        {
            get
            {
                return m_element.Body as TextBlockWithCarriage;
            }
        }

        /// <summary>
        /// Returns the index for the current color
        /// </summary>
        public override int GetOldIndex()
        {
            return findColor(m_currentColor);
        }

        /// <summary>
        /// Sets the new index
        /// </summary>
        public override void SetNewIndex(int index)
        {
            // index must be within the 16-entry palette; any other value throws.
            m_newColor = (Color)m_array[index];
        }

        /// <summary>
        /// Compares by ARGB, so a named color and an equal FromArgb color match. Returns -1 for a
        /// color outside the palette.
        /// </summary>
        private int findColor(Color color)
        {
            for (int i = 0; i < m_array.Length; i++)
            {
                if (color.ToArgb() == ((Color)m_array[i]).ToArgb())
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Processes this command. May affect other commands in the command history. 
        /// <param name="addToHistory">Indicates whether this command added to the commands history</param>
        /// </summary>
        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
                return;

            if (addToHistory)
            {
                // With the same color nothing changes, Executed stays false and no history entry
                // is added.
                bool processed = m_currentColor.ToArgb() != m_newColor.ToArgb();

                Executed = processed;

                if (processed)
                {
                    // The snapshots must be taken before changeFontColor. The size is recorded too
                    // because the change may resize the block.
                    m_oldColorsRelations = textBlock.ColorsRelations.Clone();
                    m_oldUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
                    m_oldSize = m_element.Body.Size;

                    changeFontColor(m_newColor);

                    m_newColorsRelations = textBlock.ColorsRelations.Clone();
                    m_newUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
                    m_newSize = m_element.Body.Size;

                    // History gets a clone, taken after both snapshots, so this instance can be
                    // retargeted later without altering the recorded entry.
                    addCurrentCommandToHistory();//add new command

                    // Re-reads the block's color so GetOldIndex reports the new color.
                    initGeneralColor(false);
                    updateParentPage();
                }
            }
            else
            {
                // Snapshots are cloned when applied, so later edits to the block cannot alter the
                // stored copy and redo can be repeated.
                textBlock.ColorsRelations = m_newColorsRelations.Clone();
                m_element.Body.Size = m_newSize;
                updateParentPage();
            }
        }

        /// <summary>
        /// Undoes this command
        /// </summary>
        public override void UnExecute()
        {
            textBlock.ColorsRelations = m_oldColorsRelations.Clone();
            m_element.Body.Size = m_oldSize;
            updateParentPage();
        }

        /// <summary>
        /// Returns true if this command can be undone
        /// </summary>
        public override bool Reversible()
        {
            return true;
        }

        /// <summary>
        /// Check enable state
        /// </summary>
        protected override void checkEnableState()
        {
            Enabled = CheckEnabledState(m_element);
        }

        /// <summary>
        /// Check enable state
        /// </summary>
        public static bool CheckEnabledState(UIElement element)
        {
            if (element == null)
                return false;

            return true;
        }

        /// <summary>
        /// Check check state
        /// </summary>
        protected override void checkCheckState()
        {
            if (!Enabled)
                return;

            initGeneralColor(false);
        }

        /// <summary>
        /// Creates a new instance of the FontColorChangedCommand
        /// <param name="docPresenter">Document presenter to share the commands history with</param>
        /// <param name="element">Ui element</param>
        /// <param name="color">Color index</param>
        /// <param name="forAllText">Indicates whether all text should be changed</param>
        /// <returns>The created command</returns>
        /// </summary>
        public static Command CreateCommand(DocumentPresenter docPresenter, UIElement element,
            int color, bool forAllText)
        {
            FontColorChangedCommand command = new FontColorChangedCommand();
            command.DocumentPresenter = docPresenter;
            command.TextBlock = element;
            command.ForAllText = forAllText;
            // The index is set last, after TextBlock and ForAllText have read the current color.
            command.SetNewIndex(color);

            return command;
        }

        private void initArray()
        {
            m_array = new object[]
			    {
				    Color.Black,
				    Color.Maroon,
				    Color.Green,
				    Color.Olive,
				    Color.Navy,
				    Color.Purple,
				    Color.Teal,
				    Color.Gray,
				    Color.Silver,
				    Color.Red,
				    Color.Lime,
				    Color.Yellow,
                    Color.Blue,
				    Color.Fuchsia,
				    Color.Aqua,
                    Color.White
            };
        }

        private void initGeneralColor(bool checkBefore)
        {
            if (checkBefore)
            {
                checkEnableState();

                if (!Enabled)
                    return;
            }

            Color curColor = ChangeFontCommand.GetColor(m_element, m_forAllText);
            // == on Color also compares names. A named color and an equal ARGB value therefore
            // count as different here and still raise the event.
            if (m_currentColor == curColor)
                return;

            m_currentColor = curColor;

            raiseEventIndexChanged();
        }

        private void changeFontColor(Color fontColor)
        {
            if (m_forAllText)
                textBlock.SetFontColorForAllText(fontColor);
            else
                textBlock.SetFontColor(fontColor);
        }


        /// <summary>
        /// Without a history the change is still applied but cannot be undone.
        /// </summary>
        private void addCurrentCommandToHistory()
        {
            CommandsHistory commandsHistory = m_docPresenter.CommandsHistory;

            if (commandsHistory != null)
                commandsHistory.AddCommand(Clone());
        }
    }
}
