/*
 * Pastes clipboard content into the current document, choosing by content in a fixed order: a
 * copied page, a list of elements, a single element, text, and finally an image. Everything except
 * a page goes into the selected page view of the document's view, so without a selection only a
 * page can be pasted. Enabled is recomputed in the same order when the document is assigned, when
 * its page count changes and when the CheckClipboard watcher reports a clipboard change. Execute
 * pastes through dedicated sub-commands or by adding elements to the page view directly.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Drawing;
using PDFDocumentComponents;

namespace PDFMaker
{
    /// <summary>
    /// Класс реализует команду вставки из буфера обмена.
    /// </summary>
    class PasteCommand : Command
    {
        /// <summary>
        /// Документ.
        /// </summary>
        private GraphicsDocument m_document = null;
        /// <summary>
        /// Проверка буфера обмена.
        /// </summary>
        CheckClipboard m_checkClipboard = new CheckClipboard();

        /// <summary>
        /// Конструктор - создает объект. 
        /// </summary>
        public PasteCommand()
            : base()
        {
            // Order matters here: the timer is initialised, the handler attached, the watcher
            // started, and only then the state checked; with no document yet that check disables
            // the command.
            m_checkClipboard.InitializeTimer();
            m_checkClipboard.ClipboardChanged += new EventHandler(m_checkClipboard_ClipboardChanged);
            m_checkClipboard.Start();
            checkEnableState();
        }
        /// <summary>
        /// Значение включается или нет.
        /// </summary>
        public bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                // While enabled the watcher is stopped, and while disabled it runs; once enabled,
                // the state is rechecked only when the document or its page count changes.
                base.Enabled = value;
                if (Enabled)
                {
                    m_checkClipboard.Stop();
                }
                else
                {
                    m_checkClipboard.Start();
                }
            }
        }
        /// <summary>
        /// Установить текущий документ.
        /// </summary>
        public GraphicsDocument Document
        { 
            get { return m_document; }
            set
            {
                // Detaches from the previous document first so its page-count changes no longer
                // reach this command; assigning the same document again still leaves one
                // subscription.
                if (null != m_document)
                {
                    m_document.PageCountChanged -= new EventHandler(m_document_PageCountChanged);
                }
                m_document = value;
                if (null != m_document)
                {
                    m_document.PageCountChanged += new EventHandler(m_document_PageCountChanged);
                }
                // Rechecks at once, so a null document disables the command.
                checkEnableState();
            }
        }
        /// <summary>
        /// Выполнить команду
        /// </summary>
        /// <param name="addToHistory">true - добавить в историю.</param>
        public override void Execute(bool addToHistory = true)
        {
            pasteFromClipboard();
        }
        /// <summary>
        /// Отменить пелложенную команду.
        /// </summary>
        public override void UnExecute()
        {
        }
        /// <summary>
        /// Команда является реверсивной.
        /// </summary>
        /// <returns>Реверсивная - true.</returns>
        public override bool Reversible()
        {
            // Reported as not reversible, and UnExecute accordingly does nothing.
            return false;
        }

        /// <summary>
        /// Проверить.
        /// </summary>
        protected override void checkEnableState()
        {
            // With no document or no view, nothing can be pasted.
            if (m_document == null || null == m_document.View)
            {
                Enabled = false;
            }           
            else
            {
                bool correct = true;
                // Clipboard formats are keyed by the type's short Name, such as "GraphicsPage"
                // here; for List<UIElement> the Name is "List`1", the same as for any List<T>.
                string className = typeof(GraphicsPage).Name;
                if (CheckClipboard.ContainsData(className, ref correct))
                {
                    // A format that is present but reported through correct as unusable disables
                    // the command instead of falling through to the next format.
                    if (correct) Enabled = true;
                    else Enabled = false;
                }
                else if (null == m_document.View.SelectedPageView)
                {
                    // Elements, text and images need a selected page view to go into, so without
                    // one only a page on the clipboard can enable the command.
                    Enabled = false;
                }
                else
                {
                    className = typeof(List<UIElement>).Name;
                    if (CheckClipboard.ContainsData(className, ref correct))
                    {
                        if (correct) Enabled = true;
                        else Enabled = false;
                    }
                    else
                    {
                        // After the element checks come text and then image; if neither is present
                        // either, Enabled keeps the value it had before this call.
                        className = typeof(UIElement).Name;
                        if (CheckClipboard.ContainsData(className, ref correct))
                        {
                            if (correct) Enabled = true;
                            else Enabled = false;
                        }
                        else if (CheckClipboard.ContainsText(ref correct))
                        {
                            if (correct) Enabled = true;
                            else Enabled = false;
                        }
                        else if (CheckClipboard.ContainsImage(ref correct))
                        {
                            if (correct) Enabled = true;
                            else Enabled = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Вставить страницу.
        /// </summary>
        private void pastePage()
        {
            // Pasting a page needs only the document, not a selected page view.
            PastePageCommand pasteCommand = new PastePageCommand();
            pasteCommand.Document = m_document;
            pasteCommand.Execute();
        }
        /// <summary>
        /// Вставить элементы.
        /// </summary>
        private void pasteUIElements()
        {
            // The target is the page behind the selected page view; pasteFromClipboard has already
            // checked that one is selected.
            GraphicsPage page = m_document.View.SelectedPageView.Page;
            PasteElementsCommand pasteCommand = new PasteElementsCommand();
            pasteCommand.Page = page;
            pasteCommand.Execute();
        }
        /// <summary>
        /// Вставить элемент.
        /// </summary>
        private void pasteUIElement()
        {
            GraphicsPage page = m_document.View.SelectedPageView.Page;
            PasteElementCommand pasteCommand = new PasteElementCommand();
            pasteCommand.Page = page;
            pasteCommand.Execute();
        }
        /// <summary>
        /// Вставить текст.
        /// </summary>
        private void pasteText()
        {
            // Text goes into the active element's text block; when UIElementUtilities reports that
            // the active element needs one, a default-size TextBlockWithCarriage is added to the
            // page view first.
            UIElement element = m_document.View.SelectedPageView.GetActiveElement();
            if (UIElementUtilities.IsNeedCreateDefaultTextBlock(element))
            {
                TextBlockWithCarriage tb = new TextBlockWithCarriage();
                tb.Size = tb.GetDefaultSize();
                m_document.View.SelectedPageView.AddElement(tb);
                // Read again after adding, so GetTextBlock works on the element active now rather
                // than the one found before.
                element = m_document.View.SelectedPageView.GetActiveElement();
            }
            TextBlockWithCarriage textBlock = UIElementUtilities.GetTextBlock(element);
            // If no text block can be obtained, the text is not pasted.
            if (null != textBlock)
            {
                PasteTextCommand pasteCommand = new PasteTextCommand(textBlock);
                pasteCommand.Execute();
            }
        }
        /// <summary>
        /// Вставить изображение.
        /// </summary>
        private void pasteImage()
        {
            bool correct = true;
            // The image is fetched afresh here; an unusable or null result ends the paste with
            // nothing added.
            Image image = CheckClipboard.GetImage(ref correct);
            if (!correct || null == image) return;
            ImageBase graphicsImage = new GraphicsImage(image);
            m_document.View.SelectedPageView.AddElement(graphicsImage);
        }
        /// <summary>
        /// Вставить данные из буфера обмена.
        /// </summary>
        private void pasteFromClipboard()
        {
            // Same guard and same format order as checkEnableState, so Execute acts on the content
            // that enabled the command.
            if (m_document == null || null == m_document.View) return;
            
            bool correct = true;
            string className = typeof(GraphicsPage).Name;
            if (CheckClipboard.ContainsData(className, ref correct))
            {
                if (correct) pastePage();
            }
            else
            {
                // Every paste past this point goes into the selected page view, so none is done
                // without one.
                if (null == m_document.View.SelectedPageView) return;
                className = typeof(List<UIElement>).Name;
                if (CheckClipboard.ContainsData(className, ref correct))
                {
                    if (correct) pasteUIElements();
                }
                else
                {
                    className = typeof(UIElement).Name;
                    if (CheckClipboard.ContainsData(className, ref correct))
                    {
                        if (correct) pasteUIElement();
                    }
                    else if (CheckClipboard.ContainsText(ref correct))
                    {
                        if (correct) pasteText();
                    }
                    else if (CheckClipboard.ContainsImage(ref correct))
                    {
                        if (correct) pasteImage();
                    }
                }
            }          
        }
        /// <summary>
        /// Обработчик события - изменился буфер обмена.
        /// </summary>
        /// <param name="sender">Отправитель события.</param>
        /// <param name="e">Аргументы.</param>
        private void m_checkClipboard_ClipboardChanged(object sender, EventArgs e)
        {
            // Only the enabled state is refreshed; pasting itself happens only on Execute.
            checkEnableState();
        }
        /// <summary>
        /// Обработчик события - изменилось количество страниц.
        /// </summary>
        /// <param name="sender">Отправитель события.</param>
        /// <param name="e">Аргументы.</param>
        private void m_document_PageCountChanged(object sender, EventArgs e)
        {
            // A page-count change rechecks the state, and this still happens while the command is
            // enabled and the clipboard watcher is stopped.
            checkEnableState();
        }
    }
}
