/*
 * Shows a maximised print preview of the current document and, if the user presses the preview's
 * print button, hands off to PrintCommand to print. A single shared instance is reached through
 * Instance(). The constructor swaps the preview's own print button for one that only closes the
 * preview and sets resultPrint, and Execute checks that flag after the modal dialog returns.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Drawing;

using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
    public class PrintPreviewCommand : PrintCommandBase
    {
        /// <summary>
        /// Created on the first Instance() call and reused afterwards.
        /// </summary>
        private static PrintPreviewCommand instance = null;
        private PrintPreviewDialog ppmForm = new PrintPreviewDialog();
        /// <summary>
        /// Set by printClick and reset at each Execute, so an earlier print does not carry over.
        /// </summary>
        private bool resultPrint = false;
        private Icon javaIcon;

        public PrintPreviewCommand()
            : base()
        {
            m_isDisplay = true;
            ppmForm.WindowState = FormWindowState.Maximized;
            CustomToolbarItems();
        }

        public static PrintPreviewCommand Instance()
        {
            if (instance == null)
            {
                instance = new PrintPreviewCommand();
            }

            return instance;
        }

        public Icon Icon
        {
            set
            {
                javaIcon = value;
                ppmForm.Icon = javaIcon;
            }
        }

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
                return;

            // The preview always covers the whole document, page 1 through PageCount.
            CurrentPage = 0;

            PrintDocument.PrinterSettings.FromPage = 1;
            PrintDocument.PrinterSettings.ToPage = Document.PageCount;

            ppmForm.Document = PrintDocument;
            resultPrint = false;
            ppmForm.ShowDialog();

            if (resultPrint == true)
            {
                // PrintCommand is a separate singleton, so the presenter is passed on before each
                // run.
                PrintCommand.Instance().DocumentPresenter = this.m_docPresenter;
                PrintCommand.Instance().Execute();
            }
        }


        void CustomToolbarItems()
        {
            // Mono's preview has a ToolBar first, whose first button (Tag 0) only logs: the print
            // goes through printClick there, its Tag cleared so the preview ignores it.
            ToolBar toolBar = ppmForm.Controls[0] as ToolBar;
            if (toolBar != null)
            {
                ToolBarButton printButton = toolBar.Buttons[0];
                printButton.Tag = null;
                toolBar.ButtonClick += delegate(object sender, ToolBarButtonClickEventArgs e)
                {
                    if (e.Button == printButton)
                    {
                        printClick(sender, e);
                    }
                };
                return;
            }
            // Otherwise Controls[1] is taken to be the preview's ToolStrip; a new item copying its
            // first item's text and image calls printClick instead.
            ToolStrip toolStripMy = new ToolStrip();
            toolStripMy.Items.Add("");
            ToolStripItem customItem = toolStripMy.Items[0];
            customItem.Text = ((ToolStrip)ppmForm.Controls[1]).Items[0].Text;
            customItem.Image = ((ToolStrip)ppmForm.Controls[1]).Items[0].Image;
            customItem.Click += new EventHandler(printClick);
            // Adding an item to another ToolStrip moves it, so taking Items[0] on each pass drains
            // the preview strip into toolStripMy in order.
            int count = ((ToolStrip)ppmForm.Controls[1]).Items.Count;
            for (int i = 0; i < count; i++)
            {
                ToolStripItem toolItem = (((ToolStrip)ppmForm.Controls[1]).Items[0]);
                toolStripMy.Items.Add(toolItem);
            }
            ((ToolStrip)ppmForm.Controls[1]).Items.Clear();
            ((ToolStrip)ppmForm.Controls[1]).Items.Add(toolStripMy.Items[0]);
            // toolStripMy now holds the custom item followed by every original item; the custom
            // item is moved first, then Items[1] count-1 times, leaving the original print button
            // behind.
            for (int i = 0; i < count - 1; i++)
            {
                ((ToolStrip)ppmForm.Controls[1]).Items.Add(toolStripMy.Items[1]);
            }

        }
        private void printClick(object sender, EventArgs e)
        {
            // Closing ends ShowDialog in Execute, which then reads resultPrint.
            ppmForm.Close();
            resultPrint = true;
        }
    }
}
