/*
 * Rebuilds its inner delete command on every run from the view's active element, selection or
 * selected page, and executes it only when it is enabled. An active element is deleted as text
 * when a text block can be reached from it, as the page background when it is that page's
 * Background, or as an ordinary element otherwise. With no active element, a selection is deleted
 * as a group, and no selection deletes the selected page from the document. Enabled tracks whether
 * the assigned document has any pages, through its PageCountChanged event.
 */
using System;
using System.Collections.Generic;
using PDFDocumentComponents;
using System.Windows.Forms;
using PDFMaker.Properties;

namespace PDFMaker
{
    class DeleteCommand : Command
    {
        private GraphicsDocument m_document;

        private Command m_command;


        public DeleteCommand()
            : base()
        {
            checkEnableState();
        }

        #region property
        public GraphicsDocument Document
        {
            set
            {
                if (null != m_document)
                {
                    m_document.PageCountChanged -= new EventHandler(m_document_PageCountChanged);
                }

                m_document = value;

                if (null != m_document)
                {
                    m_document.PageCountChanged += new EventHandler(m_document_PageCountChanged);
                }
                checkEnableState();
            }
            get
            {
                return m_document;
            }
        }
        #endregion

        #region Command member
        public override void Execute(bool addToHistory)
        {
            setCommand();
            // A disabled inner command is skipped; a null one means there was nothing to delete.
            if (null != m_command && !m_command.Enabled)
            {
                return;
            }
            if (null != m_command)
            {
                m_command.Execute();
            }
        }

        public override void UnExecute()
        {
        }

        public override bool Reversible()
        {
            return false;
        }

        #endregion

        #region private method

        /// <summary>
        /// Also reachable from outside this class; text inside the element is deleted in preference
        /// to the element itself.
        /// </summary>
        internal static Command GetElementOrTextDeleteCommand(UIElement element)
        {
            if (null == element)
            {
                return createDeleteCommand(element);
            }
            else
            {
                if (UIElementUtilities.CanGetTextFromToTextBlock(element))
                {
                    TextBlockWithCarriage textBlock = UIElementUtilities.GetTextBlock(element);
                    if (null != textBlock)
                    {
                        DeleteTextCommand command = new DeleteTextCommand(textBlock);
                        return command;
                    }
                }
                return createDeleteCommand(element);
            }
        }


        /// <summary>
        /// Chooses between the two element deletions that share AddDeleteItemCommandBase, and gives
        /// either one the same Page and Element.
        /// </summary>
        private static Command createDeleteCommand(UIElement element)
        {
            GraphicsPage page = null;
            if (null != element)
            {
                page = element.Body.Page as GraphicsPage;
            }

            AddDeleteItemCommandBase command;

            // An element without a page is never treated as a background, so it takes
            // DeleteElementCommand; only the exact object stored as page.Background gets
            // DeleteBackgroundCommand. Example: deleting the background of page 2 yields a
            // DeleteBackgroundCommand for page 2.
            if (null == page || page.Background != element)
            {
               command = new DeleteElementCommand();
            }
            else
            {
               command = new DeleteBackgroundCommand();
            }

            command.Page = page;
            command.Element = element;
            return command;
        }

        protected override void checkEnableState()
        {
            if (null == m_document)
            {
                Enabled = false;
            }
            else
            {
                // Zero pages disables the command, as does having no document.
                if (0 == m_document.PageCount)
                {
                    Enabled = false;
                }
                else
                {
                    Enabled = true;
                }
            }
        }

        
        private void m_document_PageCountChanged(object sender, EventArgs e)
        {
            checkEnableState();
        }

        private void setCommand()
        {
            // With no document or view, m_command stays cleared and nothing runs.
            m_command = null;
            if (null == m_document || null == m_document.View) return;
            UIElement element = m_document.View.GetActiveElement();
            if (null != element)
            {
                m_command = GetElementOrTextDeleteCommand(element);
            }
            else
            {
                // A view with no selected page leaves nothing to delete.
                if (null == m_document.View.SelectedPageView) return;
                List<UIElement> elements = m_document.View.GetSelectedElements();
                // A null list means no selection, so the whole selected page is deleted; like the
                // page cut, that command is handed the document too.
                if (null != elements)
                {
                    DeleteElementsCommand command = new DeleteElementsCommand();
                    command.Page = m_document.View.SelectedPageView.Page;
                    command.Elements = elements;
                    m_command = command;
                }
                else
                {
                    GraphicsPage page = m_document.View.SelectedPageView.Page;
                    if (null != page)
                    {
                        DeletePageCommand command = new DeletePageCommand();
                        command.Document = m_document;
                        command.Page = page;
                        m_command = command;
                    }
                }
            }
        }
        #endregion

    }
}
