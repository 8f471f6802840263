using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Sets the font of all the text of a text block, picked in the font dialog or preset by the
    /// multi-selection command. The block may grow with the font, so its size is kept for undo.
    /// The statics read the font state of a block for the font combo boxes; sizes there are in
    /// points, while the blocks keep their fonts in page pixels (DocumentBase.Resolution).
    /// </summary>
    public class ChangeFontCommand : ElementCommandWithSizeChanging
    {
        #region Fields

        private FontsRelations m_oldFonts;
        private FontsRelations m_newFonts;
        private Font m_font;

        /// <summary>
        /// Set when the font is given, so Execute shows no dialog.
        /// </summary>
        private bool m_isAutomatically;

        #endregion

        #region Constructors

        public ChangeFontCommand()
        {
        }

        public ChangeFontCommand Clone()
        {
            ChangeFontCommand command = new ChangeFontCommand();
            command.AllowUpdating = this.AllowUpdating;
            command.m_docPresenter = this.m_docPresenter;
            command.m_element = this.m_element;
            command.m_oldFonts = this.m_oldFonts;
            command.m_newFonts = this.m_newFonts;
            command.m_oldSize = this.m_oldSize;
            command.m_newSize = this.m_newSize;
            command.m_oldUnScaledInvalidRect = this.m_oldUnScaledInvalidRect;
            command.m_newUnScaledInvalidRect = this.m_newUnScaledInvalidRect;

            return command;
        }

        #endregion

        #region Properties

        public UIElement TextBlock
        {
            set
            {
                if (value != null && !(value.Body is TextBlockWithCarriage))
                {
                    throw new ArgumentException("not valid type");
                }
                m_element = value;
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

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }

            if (addToHistory)
            {
                if (m_isAutomatically)
                {
                    m_isAutomatically = false;
                }
                else if (!ChangeFont(GetFont(m_element, true) ?? textBlock.CreateGeneralFontForAllText(), ref m_font))
                {
                    return;
                }

                m_oldFonts = textBlock.FontsRelations.Clone();
                m_oldUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
                m_oldSize = m_element.Body.Size;
                textBlock.SetFontForAllText(m_font);
                m_newFonts = textBlock.FontsRelations.Clone();
                m_newUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
                m_newSize = m_element.Body.Size;

                Executed = true;
                addCloneToHistory();
            }
            else
            {
                // The stored fonts are cloned again, so later edits cannot alter them.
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

        public static Command CreateCommand(DocumentPresenter docPresenter, UIElement element, Font font)
        {
            ChangeFontCommand command = new ChangeFontCommand();
            command.DocumentPresenter = docPresenter;
            command.TextBlock = element;
            command.m_font = font;
            command.m_isAutomatically = true;

            return command;
        }

        private void addCloneToHistory()
        {
            CommandsHistory history = m_docPresenter.CommandsHistory;
            if (history != null)
            {
                history.AddCommand(this.Clone());
            }
        }

        #endregion

        #region Font statics

        /// <summary>
        /// The font dialog, opened on the old font (shown in points). False when it is cancelled;
        /// newFont, in page pixels, is then left as it is.
        /// </summary>
        public static bool ChangeFont(Font oldFont, ref Font newFont)
        {
            using (FontDialog fontDialog = new FontDialog())
            {
                fontDialog.Font = new Font(oldFont.FontFamily, getSizeInPoints(oldFont), oldFont.Style,
                    GraphicsUnit.Point, oldFont.GdiCharSet, oldFont.GdiVerticalFont);
                if (fontDialog.ShowDialog() == DialogResult.OK)
                {
                    newFont = FontUtilities.GetFontInPixel(fontDialog.Font);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The text a size combo box shows for a size in points, e.g. "10.5"; empty for 0, the
        /// size of mixed text.
        /// </summary>
        public static string GetSizeValue(float sizeInPoints)
        {
            if (sizeInPoints <= 0)
            {
                return string.Empty;
            }
            return sizeInPoints.ToString();
        }

        /// <summary>
        /// The size in points shared by all the text of the blocks, or 0 when it differs.
        /// </summary>
        public static float GetFontSizeInPoints(List<UIElement> elements)
        {
            float size = 0;
            for (int i = 0; i < elements.Count; i++)
            {
                float elementSize = GetFontSizeInPoints(elements[i], true);
                if (i != 0 && elementSize != size)
                {
                    return 0;
                }
                size = elementSize;
            }
            return size;
        }

        /// <summary>
        /// The size in points of all the text, or of the selection, or 0 when it is mixed.
        /// </summary>
        public static float GetFontSizeInPoints(UIElement element, bool forAllText)
        {
            Font font = GetFont(element, forAllText);
            if (font != null)
            {
                return getSizeInPoints(font);
            }
            if (!forAllText)
            {
                return 0;
            }
            // Runs of several fonts may still share one size; 1 means they do not.
            TextBlockWithCarriage textBlock = element.Body as TextBlockWithCarriage;
            float size = textBlock.FontsRelations.GetGeneralFontSizeAtPositions(0, textBlock.Text.Length);
            if (size == 1f)
            {
                return 0;
            }
            return (float)Math.Round(size * 72 / DocumentBase.Resolution, 1);
        }

        /// <summary>
        /// The colour of all the text, or of the selection; Color.Empty when it is mixed.
        /// </summary>
        public static Color GetColor(UIElement element, bool forAllText)
        {
            TextBlockWithCarriage textBlock = element.Body as TextBlockWithCarriage;
            if (forAllText)
            {
                return textBlock.GetFontColorForAllText();
            }
            return textBlock.GetFontColor();
        }

        /// <summary>
        /// The one font of all the text, or of the selection; null when several fonts are used.
        /// An empty block gives the font that text typed into it would take.
        /// </summary>
        public static Font GetFont(UIElement element, bool forAllText)
        {
            TextBlockWithCarriage textBlock = element.Body as TextBlockWithCarriage;
            Font font = forAllText ? textBlock.GetFontForAllText() : textBlock.GetFont();
            if (font == null && textBlock.Text.Length == 0)
            {
                font = textBlock.CreateGeneralFontForAllText();
            }
            return font;
        }

        /// <summary>
        /// The font family of all the text, or of the selection; null when several are used.
        /// </summary>
        public static FontFamily GetFontFamily(UIElement element, bool forAllText)
        {
            Font font = GetFont(element, forAllText);
            if (font != null)
            {
                return font.FontFamily;
            }
            if (!forAllText)
            {
                return null;
            }
            TextBlockWithCarriage textBlock = element.Body as TextBlockWithCarriage;
            return textBlock.FontsRelations.GetGeneralFontFamilyAtPositions(0, textBlock.Text.Length);
        }

        /// <summary>
        /// Pixel fonts are measured at the page resolution; e.g. 16 px at 96 dpi is 12 pt.
        /// </summary>
        private static float getSizeInPoints(Font font)
        {
            if (font.Unit != GraphicsUnit.Pixel)
            {
                return font.SizeInPoints;
            }
            return (float)Math.Round(font.Size * 72 / DocumentBase.Resolution, 1);
        }

        #endregion
    }
}
