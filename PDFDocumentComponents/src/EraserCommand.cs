/*
 * Turns eraser mode on and off, through one shared, lazily created instance. Execute flips Checked
 * and copies it into the main app presenter's EraserState. When switching on, it first cancels any
 * pending new element, resets the current page's mode, and runs the uneraser command if that
 * command is checked. The command is enabled only when there is a document and a page with a
 * background has been set.
 */
namespace PDFDocumentComponents
{
    public class EraserCommand : Command
    {
        static EraserCommand m_eraserCommand;
        protected GraphicsPage m_page;

        public EraserCommand()
        {
        }

        /// <summary>
        /// The instance is created on first call and shared after that. The constructor is public,
        /// though, so other instances can still be made directly.
        /// </summary>
        public static EraserCommand Instance()
        {
            if (m_eraserCommand == null)
            {
                m_eraserCommand = new EraserCommand();
            }
            return m_eraserCommand;
        }

        /// <summary>
        /// The page must be set before the enabled check can pass, because checkEnableState
        /// requires a page with a background.
        /// </summary>
        public GraphicsPage Page
        {
            set { m_page = value; }
        }

        #region implementation of Command
        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
            {
                return;
            }

            // Not checked yet means this call switches the eraser on. Modes that clash with it are
            // cleared first.
            if (!this.Checked)
            {
                AddNewElementCommand.ResetAddingNewElement(m_docPresenter);
                PagePresenter currentpage = m_docPresenter.GetCurrentPagePresenter();
                if (currentpage != null)
                {
                    currentpage.SetModeAfterPositionLocation();
                }

                if (UneraserCommand.Instance().Checked)
                    UneraserCommand.Instance().Execute();               
            }
            // The state is toggled on every call that gets past canContinue, so two calls in a row
            // restore the old state.
            this.Checked = !Checked; 
            if (m_docPresenter != null && m_docPresenter.MainAppPresenter != null)
            {
                m_docPresenter.MainAppPresenter.EraserState = Checked;
            }
        }

        protected override void checkEnableState()
        {
            // All four conditions must hold. A page without a background keeps the eraser disabled
            // even when a document is open.
            this.Enabled = (m_docPresenter != null && m_docPresenter.Document != null && m_page != null && m_page.Background != null) ? true: false;
        }
        #endregion
    }
}
