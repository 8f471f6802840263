/*
 * Rebuilds its inner cut command on each run from the view's current state, then executes it if it
 * is enabled. An active element becomes a text cut when a text block can be reached from it, and
 * otherwise an element cut tied to the element's page. With no active element, a selection on the
 * selected page is cut as a group, and no selection cuts the whole page from the document. Enabled
 * follows the page count of the assigned document through its PageCountChanged event.
 */
using System;
using System.Collections.Generic;
using PDFDocumentComponents;
using System.Windows.Forms;
using PDFMaker.Properties;

namespace PDFMaker
{
    class CutCommand : Command
    {
        private GraphicsDocument m_document;

        private Command m_command;


        public CutCommand()
            : base()
        {
            checkEnableState();
        }

        #region property
        public GraphicsDocument Document
        {
            set
            {
                // The old document is unsubscribed, so only the current document's page count
                // drives Enabled.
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
            // A disabled inner command is skipped; a null one means there was nothing to cut.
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
        /// Also reachable from outside this class; a text block inside the element takes priority,
        /// so its text is cut rather than the element itself.
        /// </summary>
        internal static Command GetElementOrTextCutCommand(UIElement element)
        {
            if (null == element)
            {
                return createCutElementCommand(element);
            }
            else
            {
                if (UIElementUtilities.CanGetTextFromToTextBlock(element))
                {
                    TextBlockWithCarriage textBlock = UIElementUtilities.GetTextBlock(element);
                    if (null != textBlock)
                    {
                        CutTextCommand command = new CutTextCommand(textBlock);
                        return command;
                    }
                }
                return createCutElementCommand(element);
            }
        }

        /// <summary>
        /// The page comes from the element's body; it is null for a null element or when Body.Page
        /// is not a GraphicsPage.
        /// </summary>
        private static Command createCutElementCommand(UIElement element)
        {
            GraphicsPage page = null;
            if (null != element)
            {
                page = element.Body.Page as GraphicsPage;
            }
            CutElementCommand command = new CutElementCommand();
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
                m_command = GetElementOrTextCutCommand(element);
            }
            else
            {
                // A view with no selected page leaves nothing to cut.
                if (null == m_document.View.SelectedPageView) return;
                List<UIElement> elements = m_document.View.GetSelectedElements();
                // A null list means no selection, which falls through to cutting the whole
                // selected page; the page cut is given the document as well as the page.
                if (null != elements)
                {
                    CutElementsCommand command = new CutElementsCommand();
                    command.Page = m_document.View.SelectedPageView.Page;
                    command.Elements = elements;
                    m_command = command;
                }
                else 
                {
                    GraphicsPage page = m_document.View.SelectedPageView.Page;
                    if (null != page)
                    {
                        CutPageCommand command = new CutPageCommand();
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
