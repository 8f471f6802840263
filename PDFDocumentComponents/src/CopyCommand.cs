/*
 * Copies the current page's selection by building a second command and running it at once. When
 * there is an active element, the shared CopyElementOrTextCommand instance does the copy;
 * otherwise a new CopyElementsCommand gets the selected elements. Callers set PagePresenter, but
 * that value only feeds the enable check. The copy itself uses the page presenter returned by the
 * document presenter.
 */
using System.Collections.Generic;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Command that copies specified selected elements to the internal clipboard.
    /// </summary>
    public class CopyCommand : Command
    {
        #region singleton part
        
        /// <summary>
        /// Created on first call to Instance; the public constructor can still make separate
        /// instances.
        /// </summary>
        private static CopyCommand m_instance;
        
        #endregion

        private PagePresenter m_pagePresenter;
        /// <summary>
        /// Holds the command chosen by createCommand on the last Execute; it is not cleared between
        /// calls.
        /// </summary>
        private Command m_copyCommand;

        /// <summary>
        /// creates object
        /// </summary>
        public CopyCommand()
        {
        }

        /// <summary>
        /// Gets singleton instance
        /// </summary>
        /// <returns></returns>
        public static CopyCommand Instance()
        {
            if (m_instance == null)
            {
                m_instance = new CopyCommand();
            }
            return m_instance;
        }

        /// <summary>
        /// sets PagePresenter for which operation should be done
        /// </summary>
        public PagePresenter PagePresenter
        {
            set { m_pagePresenter = value; }
        }

        /// <inheritdoc />
        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
                return;

            // The chosen command is run right away; the addToHistory argument is not passed on.
            createCommand();

            if (m_copyCommand != null)
            {
                m_copyCommand.Execute();
            }
        }

        /// <inheritdoc />
        protected override void checkEnableState()
        {
            // Enabled only when both presenters are set and the supplied page presenter reports at
            // least one selected element.
            Enabled = !(m_docPresenter == null || m_pagePresenter == null ||
                        !m_pagePresenter.IsThereSelectedElements());
        }

        /// <summary>
        /// creates command to operate
        /// </summary>
        private void createCommand()
        {
            var pagePresenter = m_docPresenter.GetCurrentPagePresenter();
            var selectedElement = pagePresenter.GetActiveElement();
            if (selectedElement != null)
            {
                // The shared instance is reused, so each call overwrites its DocumentPresenter and
                // Element.
                var copyCommand = CopyElementOrTextCommand.Instance();
                copyCommand.DocumentPresenter = m_docPresenter;
                copyCommand.Element = selectedElement;
                m_copyCommand = copyCommand;
                return;
            }

            // This is reached only when there is no active element; if GetSelectedElements returns
            // null, m_copyCommand keeps whatever an earlier call assigned.
            List<UIElement> elements = pagePresenter.GetSelectedElements();
            if (elements != null)
            {
                var command = new CopyElementsCommand();
                command.DocumentPresenter = m_docPresenter;
                command.Page = pagePresenter.Page;
                command.Elements = elements;
                m_copyCommand = command;
            }
        }
    }
}
