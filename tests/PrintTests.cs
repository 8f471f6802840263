using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using PDFDocumentComponents;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs only where the CUPS PDF printer "PDF" (set up by .ci/run and the README) exists.
    /// </summary>
    public sealed class PdfPrinterFactAttribute : FactAttribute
    {
        public PdfPrinterFactAttribute()
        {
            foreach (string printer in PrinterSettings.InstalledPrinters)
            {
                if (printer == "PDF")
                {
                    return;
                }
            }
            Skip = "no CUPS printer \"PDF\"";
        }
    }

    /// <summary>
    /// Printing, sending by e-mail and the print-job start, through the main window.
    /// </summary>
    public class PrintTests
    {
        /// <summary>
        /// Builds the main window of an edition in its own application domain (the menus are shared
        /// per process) and runs one job in it, answering its dialogs with their OK button.
        /// </summary>
        public class PrintProbe : MarshalByRefObject
        {
            private static void answerDialogs(Command command)
            {
                using (System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer())
                {
                    answer.Interval = 100;
                    answer.Tick += delegate
                    {
                        foreach (Form open in Application.OpenForms)
                        {
                            if (open.Modal && null != open.AcceptButton)
                            {
                                open.AcceptButton.PerformClick();
                                return;
                            }
                        }
                    };
                    answer.Start();
                    command.Execute();
                }
            }

            /// <summary>
            /// Opens a job file as the command line; returns the page count, or -1 when the first
            /// page has no page image as its background.
            /// </summary>
            public int OpenJob(bool home, string iniFile)
            {
                using (MainForm form = TestSupport.NewMainForm(home, iniFile))
                {
                    form.Show();
                    GraphicsDocument document = form.SelectedDocumentPresenter.Document;
                    return document.GetPage(0).Background.Body is GraphicsImage ? document.PageCount : -1;
                }
            }

            /// <summary>Prints a new one-page document with a rectangle through File ▸ Print.</summary>
            public void Print()
            {
                using (MainForm form = TestSupport.NewMainForm(true, ""))
                {
                    form.CreateDocument();
                    form.SelectedDocumentPresenter.AddElement(new GraphicsRectangle());
                    PrintCommand.Instance().DocumentPresenter = form.SelectedDocumentPresenter;
                    answerDialogs(PrintCommand.Instance());
                }
            }

            /// <summary>Sends a changed document named fileName by e-mail (File ▸ Send ▸ By mail).</summary>
            public void Mail(string fileName)
            {
                using (MainForm form = TestSupport.NewMainForm(true, ""))
                {
                    form.CreateDocument();
                    form.SelectedDocumentPresenter.Document.FileName = fileName;
                    form.SelectedDocumentPresenter.AddElement(new GraphicsRectangle());
                    SendMailCommand.Instance().AppPresenter = form.MainAppPresenter;
                    SendMailCommand.Instance().DocumentPresenter = form.SelectedDocumentPresenter;
                    answerDialogs(SendMailCommand.Instance());
                }
            }
        }

        [PdfPrinterFact]
        public void PrintingAOnePageDocumentOnThePdfPrinterGivesAOnePagePdf()
        {
            // cups-pdf writes to the PDF folder of the user's home (its default Out).
            string output = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            HashSet<string> before = new HashSet<string>(Directory.Exists(output) ? Directory.GetFiles(output, "*.pdf") : new string[0]);

            TestSupport.InDomain("print", (PrintProbe probe) => { probe.Print(); return 0; });

            // The job is done when its PDF is written to the end.
            string printed = null;
            string pdf = null;
            for (int i = 0; i < 120 && null == printed; i++)
            {
                Thread.Sleep(500);
                foreach (string file in Directory.Exists(output) ? Directory.GetFiles(output, "*.pdf") : new string[0])
                {
                    if (!before.Contains(file) &&
                        (pdf = File.ReadAllText(file, System.Text.Encoding.GetEncoding(28591))).TrimEnd().EndsWith("%%EOF"))
                    {
                        printed = file;
                        break;
                    }
                }
            }
            Assert.NotNull(printed);
            Assert.StartsWith("%PDF", pdf);
            Assert.Single(Regex.Matches(pdf, @"/Type\s*/Page(?!s)"));
            File.Delete(printed);
        }

        [Fact]
        public void JobFileWithTwoPageImagesOpensAsTwoPagesAndAsOnePageInTheHomeEdition()
        {
            string folder = TestSupport.TempFolder("print_");
            try
            {
                // As the virtual printer leaves a job: its settings and one image per page.
                Bitmap[] pages = new Bitmap[2];
                for (int i = 0; i < 2; i++)
                {
                    pages[i] = new Bitmap(85, 110);
                    pages[i].SetPixel(i, i, Color.Black);
                }
                string ini = TestSupport.PrintJob(folder, "PDF Maker Pilot", pages);

                Assert.Equal(2, TestSupport.InDomain("print", (PrintProbe probe) => probe.OpenJob(false, ini)));
                Assert.Equal(1, TestSupport.InDomain("print", (PrintProbe probe) => probe.OpenJob(true, ini)));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void SendingByMailSavesTheDocumentAndHandsItToMapi()
        {
            string folder = TestSupport.TempFolder("print_");
            string log = Path.Combine(folder, "sent.txt");
            string fileName = Path.Combine(folder, "mail.fdc");
            string previous = Environment.GetEnvironmentVariable("MAPI_SENT_LOG");
            Environment.SetEnvironmentVariable("MAPI_SENT_LOG", log);
            try
            {
                TestSupport.InDomain("print", (PrintProbe probe) => { probe.Mail(fileName); return 0; });

                Assert.True(File.Exists(fileName));
                Assert.Equal(new string[] { fileName }, File.ReadAllLines(log));
            }
            finally
            {
                Environment.SetEnvironmentVariable("MAPI_SENT_LOG", previous);
                Directory.Delete(folder, true);
            }
        }
    }
}
