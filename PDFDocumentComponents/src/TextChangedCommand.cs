using System;
using System.Drawing;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Records a change of the content of a text block. The content (text, fonts and colours of
    /// its runs, caret and size) is taken when the command is created, before the change;
    /// Execute records the change when the text differs.
    /// </summary>
    public class TextChangedCommand : ElementCommandWithSizeChanging
    {
        #region Datas

        private Content m_oldContent;
        private Content m_newContent;

        #endregion

        #region Constructors

        public TextChangedCommand(UIElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            if (!(element.Body is TextBlockWithCarriage))
            {
                throw new ArgumentException("not valid type");
            }
            m_element = element;
            m_oldContent = new Content(textBlock);
            m_oldUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();
        }

        #endregion

        #region Properties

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
                m_newContent = new Content(textBlock);

                // Recorded only if the text really changed.
                Executed = (m_oldContent.Text != m_newContent.Text);
                if (!Executed)
                {
                    return;
                }
                m_newUnScaledInvalidRect = m_element.GetUnScaledInvalidRectForElement();

                updateParentPage();
                addToCommandsHistory();
            }
            else
            {
                m_newContent.Restore(textBlock);
                updateParentPage();
            }
        }

        public override void UnExecute()
        {
            m_oldContent.Restore(textBlock);
            updateParentPage();
        }

        public override bool Reversible()
        {
            return true;
        }

        protected override void checkEnableState()
        {
            Enabled = (m_element != null);
        }

        private void addToCommandsHistory()
        {
            CommandsHistory commandsHistory = m_docPresenter.CommandsHistory;
            if (commandsHistory != null)
            {
                commandsHistory.AddCommand(this);
            }
        }

        #endregion

        #region Content

        /// <summary>
        /// A copy of what a text block shows: its text with the fonts and colours of the runs,
        /// the caret and the size of the box.
        /// </summary>
        private class Content
        {
            public readonly string Text;
            private readonly FontsRelations m_fonts;
            private readonly ColorsRelations m_colors;
            private readonly int m_caretPosition;
            private readonly SizeF m_size;

            public Content(TextBlockWithCarriage block)
            {
                Text = block.Text;
                m_fonts = block.FontsRelations.Clone();
                m_colors = block.ColorsRelations.Clone();
                m_caretPosition = block.CaretPosition;
                m_size = block.Size;
            }

            public void Restore(TextBlockWithCarriage block)
            {
                // The layout needs a Graphics, as for every editing call.
                block.Graphics = TextBlockBase.TempGraphics;
                block.SetText(Text);
                block.FontsRelations = m_fonts.Clone();
                block.ColorsRelations = m_colors.Clone();
                block.CaretPosition = m_caretPosition;
                block.SetAnySize(m_size);
            }
        }

        #endregion
    }
}
