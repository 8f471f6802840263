/*
 * Turns a pick in the font family list into an undoable change of one text block. The constructor
 * fills the list of family names, and the TextBlock and ForAllText setters look up the block's
 * current family and report its list index whenever it changes. Execute with history on takes
 * snapshots of the fonts, drawn area and size before and after applying the family, then stores a
 * clone in the commands history. Redo through Execute(false) and undo through UnExecute only put
 * those snapshots back.
 */
using System;
using System.Drawing;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Font family combo box command of one text block: sets the family picked in the list on
    /// all the text or on the selection, keeping size and style. The block may resize, so its
    /// size is kept for undo.
    /// </summary>
    public class FontFamilyChangedCommand : ElementCommandWithSizeChanging
    {
        #region Fields

        private bool m_forAllText;
        private FontsRelations m_oldFonts;
        private FontsRelations m_newFonts;
        private int m_oldIndex = -1;
        private int m_newIndex = -1;

        #endregion

        #region Constructors

        public FontFamilyChangedCommand()
        {
            loadArray();
        }

        /// <summary>
        /// Copies only what replay needs: fonts, sizes and drawn areas. The list indices and
        /// m_forAllText keep their defaults, since Execute(false) and UnExecute never read them.
        /// </summary>
        public FontFamilyChangedCommand Clone()
        {
            FontFamilyChangedCommand command = new FontFamilyChangedCommand();
            command.AllowUpdating = AllowUpdating;
            command.m_docPresenter = m_docPresenter;
            command.m_element = m_element;
            command.m_oldSize = m_oldSize;
            command.m_newSize = m_newSize;
            command.m_oldFonts = m_oldFonts;
            command.m_newFonts = m_newFonts;
            command.m_oldUnScaledInvalidRect = m_oldUnScaledInvalidRect;
            command.m_newUnScaledInvalidRect = m_newUnScaledInvalidRect;

            return command;
        }

        #endregion

        #region Properties

        public UIElement TextBlock
        {
            // Null is accepted and leaves the command disabled, because checkCheckState(true)
            // stops once checkEnableState finds no element.
            set
            {
                if (value != null && !(value.Body is TextBlockWithCarriage))
                {
                    throw new ArgumentException("not valid type");
                }
                m_element = value;
                checkCheckState(true);
            }
        }

        public bool ForAllText
        {
            // The lookup is done again because the family read from the block depends on whether
            // all the text or only the selection counts.
            set
            {
                m_forAllText = value;
                checkCheckState(true);
            }
        }

        protected TextBlockWithCarriage textBlock
        {
            get
            {
                return m_element.Body as TextBlockWithCarriage;
            }
        }

        #endregion

        #region Methods

        public override int GetOldIndex()
        {
            return m_oldIndex;
        }

        public override void SetNewIndex(int index)
        {
            m_newIndex = index;
        }

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }

            if (addToHistory)
            {
                // Picking the family already shown does nothing and records nothing.
                Executed = m_newIndex != -1 && m_oldIndex != m_newIndex;
                if (!Executed)
                {
                    return;
                }
                // Taken before setFontFamily, because the block may change its size when the new
                // family is set.
                m_oldFonts = textBlock.FontsRelations.Clone();
                m_oldUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
                m_oldSize = m_element.Body.Size;
                setFontFamily(new FontFamily(m_array[m_newIndex] as string));
                m_newFonts = textBlock.FontsRelations.Clone();
                m_newUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
                m_newSize = m_element.Body.Size;
                addHistory();
                // Reads the family that is now applied into m_oldIndex, so picking the same entry
                // again is seen as no change.
                checkCheckState(false);
            }
            else
            {
                // Assigns a clone and not the stored snapshot itself, so the snapshot stays on
                // hand for the next undo or redo.
                textBlock.FontsRelations = m_newFonts.Clone();
                m_element.Body.Size = m_newSize;
            }

            updateParentPage();
        }

        public override void UnExecute()
        {
            textBlock.FontsRelations = m_oldFonts.Clone();
            m_element.Body.Size = m_oldSize;

            updateParentPage();
        }

        public override bool Reversible()
        {
            return true;
        }

        protected override void checkEnableState()
        {
            Enabled = CheckEnabledState(m_element);
        }

        public static bool CheckEnabledState(UIElement element)
        {
            if (element == null)
            {
                return false;
            }
            return true;
        }

        protected override void checkCheckState()
        {
            // Without an element there is no family to look up.
            if (!Enabled)
            {
                return;
            }
            checkCheckState(false);
        }

        /// <summary>
        /// The order counts: TextBlock and ForAllText each read the current index, so the scope is
        /// set after the element and the wanted index comes last.
        /// </summary>
        public static Command CreateCommand(DocumentPresenter docPresenter, UIElement element, int familyIndex, bool forAllText)
        {
            FontFamilyChangedCommand command = new FontFamilyChangedCommand();
            command.DocumentPresenter = docPresenter;
            command.TextBlock = element;
            command.ForAllText = forAllText;
            command.SetNewIndex(familyIndex);

            return command;
        }

        /// <summary>
        /// The list index is the position in FontFamily.Families, as in
        /// FontFamiliesChangedCommand.
        /// </summary>
        private void loadArray()
        {
            FontFamily[] families = FontFamily.Families;
            string[] array = new string[families.Length];
            for (int i = 0; i < families.Length; i++)
            {
                array[i] = families[i].Name;
            }
            m_array = array;
        }

        /// <summary>
        /// Gives -1 for a null family and for a name not in the list; a name listed twice gives its
        /// first position.
        /// </summary>
        private int getIndex(FontFamily fontFamily)
        {
            if (fontFamily == null)
            {
                return -1;
            }
            return System.Array.IndexOf(m_array, fontFamily.Name);
        }

        /// <summary>
        /// Finds the list index of the block's family; the combo box is told only when it
        /// changed. A mixed family gives -1.
        /// </summary>
        private void checkCheckState(bool checkBefore)
        {
            if (checkBefore)
            {
                checkEnableState();
                if (!Enabled)
                {
                    return;
                }
            }
            int index = getIndex(ChangeFontCommand.GetFontFamily(m_element, m_forAllText));
            if (m_oldIndex == index)
            {
                return;
            }
            m_oldIndex = index;
            raiseEventIndexChanged();
        }

        /// <summary>
        /// Text of several fonts takes the general font of the block (its common size, else the
        /// dominating one) in the new family. A style the family lacks is replaced by one it has.
        /// </summary>
        private void setFontFamily(FontFamily fontFamily)
        {
            // Example: a Bold Italic font moved to a family that has Regular and Bold only: Bold
            // Italic is not available, so GetAppropriateFontStyle tries the bold bit alone and
            // gives Bold. Size, unit and character set are kept.
            Font font = ChangeFontCommand.GetFont(m_element, m_forAllText) ?? textBlock.CreateGeneralFontForAllText();
            FontStyle style = font.Style;
            if (!fontFamily.IsStyleAvailable(style))
            {
                style = FontUtilities.GetAppropriateFontStyle(fontFamily, font);
            }
            font = new Font(fontFamily, font.Size, style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
            if (m_forAllText)
            {
                textBlock.SetFontForAllText(font);
            }
            else
            {
                textBlock.SetFont(font);
            }
        }

        private void addHistory()
        {
            // Without a history the family stays applied, but it is not recorded and cannot be
            // undone.
            CommandsHistory commandsHistory = m_docPresenter.CommandsHistory;
            if (commandsHistory != null)
            {
                commandsHistory.AddCommand(Clone());
            }
        }

        #endregion
    }
}
