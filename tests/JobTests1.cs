using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Docnet.Core;
using Docnet.Core.Models;
using Docnet.Core.Readers;
using PDFDocumentComponents;
using Xunit;
using R = PDFDocumentComponents.Properties.Resource;

namespace Tests
{
    /// <summary>
    /// Jobs (start, open, save, export, print, send, manage documents) driven through the
    /// main window as the starts build it: its menu items, answered dialogs and the command line.
    /// </summary>
    public class JobTests1
    {
        /// <summary>
        /// Builds the main window of an edition in its own application domain (the menus are
        /// shared per process) and runs one job in it.
        /// </summary>
        public class JobProbe : MarshalByRefObject
        {
            private MainForm m_form;

            private void start(bool home, string commandLine)
            {
                m_form = TestSupport.NewMainForm(home, commandLine);
                m_form.MainAppPresenter.Properties.IsAutolaunch = false;
                m_form.Show();
            }

            private DocumentPresenter selected
            {
                get { return m_form.SelectedDocumentPresenter; }
            }

            /// <summary>
            /// Clicks a menu item, as the user does once the idle window has refreshed its menus;
            /// each reply answers the next dialog: a path is typed as the file name, any other text
            /// presses that button ("OK": the dialog's accept button).
            /// </summary>
            private void click(ToolStripItemCollection items, string[] path, params string[] replies)
            {
                Application.RaiseIdle(EventArgs.Empty);
                ToolStripMenuItem item = null;
                foreach (string text in path)
                {
                    item = items.OfType<ToolStripMenuItem>().First(i => i.Text == text);
                    items = item.DropDownItems;
                }
                Queue<string> answers = new Queue<string>(replies);
                using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
                {
                    timer.Interval = 100;
                    timer.Tick += delegate
                    {
                        foreach (Form open in Application.OpenForms)
                        {
                            if (open.Modal)
                            {
                                reply(open, answers.Count != 0 ? answers.Dequeue() : "Cancel");
                                return;
                            }
                        }
                    };
                    timer.Start();
                    item.PerformClick();
                }
            }

            /// <summary>A main menu item: its path, null, then the replies.</summary>
            private void click(params string[] pathAndReplies)
            {
                int menus = pathAndReplies.TakeWhile(s => s != null).Count();
                click(m_form.MainMenuStrip.Items, pathAndReplies.Take(menus).ToArray(), pathAndReplies.Skip(menus + 1).ToArray());
            }

            private static void reply(Form dialog, string answer)
            {
                foreach (Control control in dialog.Controls)
                {
                    ComboBox name = control as ComboBox;
                    if (answer.StartsWith("/") && ((null != name && name.DropDownStyle == ComboBoxStyle.DropDown) || control is TextBox))
                    {
                        control.Text = answer;
                    }
                    if (control is Button && control.Text.Replace("&", "") == answer)
                    {
                        ((Button)control).PerformClick();
                        return;
                    }
                }
                dialog.AcceptButton.PerformClick();
            }

            /// <summary>The file on the command line; returns its name and element count as opened.</summary>
            public string CommandLine(string fileName)
            {
                start(true, fileName);
                return selected.Document.FileName + " " + ((GraphicsPage)selected.Document.GetPage(0)).ElementsCount;
            }

            /// <summary>File ▸ Save As of a changed new document; returns whether it counts as saved.</summary>
            public bool SaveAs(string fileName)
            {
                start(true, "");
                selected.AddElement(new GraphicsRectangle());
                click(R.FILE_MENU, R.SAVEAS_MENU, null, fileName);
                return selected.CommandsHistory.IsLastSavingState() && m_form.MainAppPresenter.GetLastOpenedFiles()[0] == fileName;
            }

            /// <summary>
            /// Two documents, the second changed and holding the focus; File ▸ Close answered
            /// Cancel, then No; returns the document count after each.
            /// </summary>
            public int[] Close()
            {
                start(true, "");
                selected.AddElement(new GraphicsRectangle());
                m_form.CreateDocument();
                selected.AddElement(new GraphicsEllipse());
                ((Control)selected.DocumentView).Focus();
                click(R.FILE_MENU, R.CLOSE_MENU, null, "Cancel");
                int afterCancel = m_form.MainAppPresenter.DocumentPresentersList.Count;
                click(R.FILE_MENU, R.CLOSE_MENU, null, "No");
                return new int[] { afterCancel, m_form.MainAppPresenter.DocumentPresentersList.Count,
                    ((GraphicsPage)selected.Document.GetPage(0)).ElementsCount };
            }

            /// <summary>The document tab's menu ▸ Open Containing Folder for a saved document.</summary>
            public void OpenContainingFolder(string fileName)
            {
                start(true, fileName);
                UIContextMenu menu = TabDocumentContextMenu.Instance(m_form.MainAppPresenter);
                menu.DocumentPresenter = selected;
                menu.CheckItemsStates();
                menu.Items.First(i => i.Text == R.OPENCONTAININGFOLDER).PerformClick();
            }

            /// <summary>File ▸ Export of a two-page document of the PDF maker, its second page blue.</summary>
            public void Export(string fileName)
            {
                start(false, "");
                selected.Document.NewPage(DocumentBase.Resolution, 200, 100, false);
                ((GraphicsPage)selected.Document.GetPage(1)).BackColor = Color.Blue;
                click(R.FILE_MENU, R.EXPORT, null, fileName);
            }

            /// <summary>File ▸ Print of the print job given on the command line, with the preset options.</summary>
            public void Print(string iniFile)
            {
                start(true, iniFile);
                click(R.FILE_MENU, R.PRINT_MENU, null, "OK", "OK");
            }

            /// <summary>
            /// Send ▸ By Fax twice for a two-page job of the PDF maker, previewed instead of
            /// printed; returns the pages printed each time.
            /// </summary>
            public int[] FaxTwice(string iniFile)
            {
                start(false, iniFile);
                int[] pages = new int[2];
                for (int i = 0; i < 2; i++)
                {
                    PreviewPrintController preview = new PreviewPrintController();
                    DirectPrintCommand.Instance().PrintDocument.PrintController = preview;
                    click(R.FILE_MENU, R.SEND_MENU, R.SENDBYFAX, null, "OK", "OK");
                    pages[i] = preview.GetPreviewPageInfo().Length;
                }
                return pages;
            }
        }

        private static JobProbe probe()
        {
            return TestSupport.NewProbe<JobProbe>("job");
        }

        [Fact]
        public void FileGivenOnTheCommandLineOpensAtStart()
        {
            string folder = TestSupport.TempFolder("job_");
            try
            {
                GraphicsDocument document = new GraphicsDocument(DocumentBase.Resolution, 0, 0, false);
                ((GraphicsPage)document.GetPage(0)).AddElement(new UIElement(new GraphicsRectangle(), new PointF(10, 10)));
                string fileName = Path.Combine(folder, "form.fdc");
                document.SaveToFile(fileName);

                Assert.Equal(fileName + " 1", probe().CommandLine(fileName));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void SaveAsWritesTheDocumentMarksItSavedAndAddsItToTheRecentFiles()
        {
            string folder = TestSupport.TempFolder("job_");
            try
            {
                string fileName = Path.Combine(folder, "form.fdc");

                Assert.True(probe().SaveAs(fileName));
                Assert.Equal(1, ((GraphicsPage)GraphicsDocument.OpenFromFile(fileName).GetPage(0)).ElementsCount);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ClosingAChangedDocumentAsksToSaveCancelKeepsItAndNoClosesIt()
        {
            // The closed document is the last tab and holds the focus, which Mono's tab control
            // once failed on.
            Assert.Equal(new int[] { 2, 1, 1 }, probe().Close());
        }

        [Fact]
        public void OpenContainingFolderHandsTheDocumentsFolderToTheFileBrowser()
        {
            string folder = TestSupport.TempFolder("job_");
            string log = Path.Combine(folder, "opened.txt");
            string path = Environment.GetEnvironmentVariable("PATH");
            // The file browser's stand-in lies beside the tests (stubs/explorer).
            Environment.SetEnvironmentVariable("PATH", AppDomain.CurrentDomain.BaseDirectory + Path.PathSeparator + path);
            Environment.SetEnvironmentVariable("EXPLORER_LOG", log);
            try
            {
                string fileName = Path.Combine(folder, "form.fdc");
                new GraphicsDocument(DocumentBase.Resolution, 0, 0, false).SaveToFile(fileName);

                probe().OpenContainingFolder(fileName);
                for (int i = 0; i < 50 && !File.Exists(log); i++)
                {
                    Thread.Sleep(100);
                }
                Assert.Equal(new string[] { folder }, File.ReadAllLines(log));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                Environment.SetEnvironmentVariable("EXPLORER_LOG", null);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ExportToTiffWritesEveryPageAsAFrameOfOneFile()
        {
            string folder = TestSupport.TempFolder("job_");
            try
            {
                string fileName = Path.Combine(folder, "pages.tiff");
                probe().Export(fileName);

                using (Image image = Image.FromFile(fileName))
                {
                    Assert.Equal(2, image.GetFrameCount(FrameDimension.Page));
                    image.SelectActiveFrame(FrameDimension.Page, 1);
                    Assert.Equal(new Size(200, 100), image.Size);
                    Assert.Equal(Color.Blue.ToArgb(), ((Bitmap)image).GetPixel(100, 50).ToArgb());
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [PdfPrinterFact]
        public void PrintedJobIsOnItsOwnPaperWithItsPageImageAtPageSize()
        {
            string folder = TestSupport.TempFolder("job_");
            string output = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            HashSet<string> before = new HashSet<string>(Directory.Exists(output) ? Directory.GetFiles(output, "*.pdf") : new string[0]);
            try
            {
                // The page image is black in its bottom-right fifth.
                Bitmap page = new Bitmap(850, 1100);
                using (Graphics graphics = Graphics.FromImage(page))
                {
                    graphics.Clear(Color.White);
                    graphics.FillRectangle(Brushes.Black, 680, 880, 170, 220);
                }
                probe().Print(TestSupport.PrintJob(folder, "Form Pilot Home", page));

                string printed = null;
                for (int i = 0; i < 120 && null == printed; i++)
                {
                    Thread.Sleep(500);
                    printed = Directory.GetFiles(output, "*.pdf").FirstOrDefault(f => !before.Contains(f) &&
                        File.ReadAllText(f, System.Text.Encoding.GetEncoding(28591)).TrimEnd().EndsWith("%%EOF"));
                }
                Assert.NotNull(printed);
                using (IDocReader reader = DocLib.Instance.GetDocReader(printed, new PageDimensions(1.0)))
                using (IPageReader pdfPage = reader.GetPageReader(0))
                {
                    // Letter, not the printer's A4.
                    Assert.Equal(new Size(612, 792), new Size(pdfPage.GetPageWidth(), pdfPage.GetPageHeight()));
                    // The image's black corner lies inside the page, not off it (BGRA, blank is
                    // transparent).
                    byte[] pixels = pdfPage.GetImage();
                    int pixel = ((int)(792 * 0.9) * 612 + (int)(612 * 0.9)) * 4;
                    Assert.Equal(new byte[] { 0, 255 }, new byte[] { pixels[pixel + 1], pixels[pixel + 3] });
                }
                File.Delete(printed);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [PdfPrinterFact]
        public void SendingByFaxTwicePrintsEveryPageBothTimes()
        {
            string folder = TestSupport.TempFolder("job_");
            try
            {
                Assert.Equal(new int[] { 2, 2 }, probe().FaxTwice(
                    TestSupport.PrintJob(folder, "Form Pilot Home", new Bitmap(85, 110), new Bitmap(85, 110))));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
