/*
 * Picks the concrete copy operation each time it runs, from what the document's view has active or
 * selected. An active element yields a text copy when its text block can be reached, and an
 * element copy otherwise. With no active element, a selection on the selected page yields a
 * multi-element copy, and no selection yields a whole-page copy. The Document setter keeps a
 * PageCountChanged subscription in step with the assigned document, so the command is enabled only
 * while that document has at least one page.
 */
using System;
using System.Collections.Generic;
using PDFDocumentComponents;
using System.Windows.Forms;
using PDFMaker.Properties;

namespace PDFMaker
{
    class CopyCommand : Command
    {
        private GraphicsDocument m_document;

        /// <summary>
        /// The inner command chosen by setCommand during Execute.
        /// </summary>
        private Command m_command;


        public CopyCommand()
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
            // A chosen command that reports itself disabled is skipped; a null one means there is
            // nothing to copy.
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
        /// Shared helper: when a text block can be reached from the element, its text is copied
        /// instead of the element; a null element, or no text block, falls back to
        /// CopyElementCommand, which is given the element as it is, null included.
        /// </summary>
        internal static Command GetElementOrTextCopyCommand(UIElement element)
        {
            if (null == element)
            {
                return createCopyElementCommand(element);
            }
            else
            {
                if (UIElementUtilities.CanGetTextFromToTextBlock(element))
                {
                    TextBlockWithCarriage textBlock = UIElementUtilities.GetTextBlock(element);
                    if (null != textBlock)
                    {
                        CopyTextCommand c = new CopyTextCommand(textBlock);
                        return c;
                    }
                }  
                return createCopyElementCommand(element);
            }
        }

        private static Command createCopyElementCommand(UIElement element)
        {
            CopyElementCommand command = new CopyElementCommand();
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
                // A document with zero pages has nothing to copy, so the command is disabled.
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
            if (null == m_document || null == m_document.View) return;
            UIElement element = m_document.View.GetActiveElement();
            if (null != element)
            {
                m_command = GetElementOrTextCopyCommand(element);
            }
            else
            {
                // A view with no selected page leaves nothing to copy.
                if (null == m_document.View.SelectedPageView)
                {
                    m_command = null;
                    return;
                }
                GraphicsPage page = m_document.View.SelectedPageView.Page;
                List<UIElement> elements = m_document.View.GetSelectedElements();

                // Example: two shapes selected on page 1 give a CopyElementsCommand for both; with
                // no selection, a CopyPageCommand for page 1.
                if (null != page && null != elements)
                {
                    CopyElementsCommand command = new CopyElementsCommand();
                    command.Page = page;
                    command.Elements = elements;
                    m_command = command;
                }
                else if (null != page)
                {
                    CopyPageCommand command = new CopyPageCommand();
                    command.Page = page;
                    m_command = command;
                }
            }
        }
        #endregion
    }
}
