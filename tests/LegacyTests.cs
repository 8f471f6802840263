using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using PDFDocumentComponents;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Spell check of a page, scanning a page into a new document, and opening an old document
    /// whose format can't be read.
    /// </summary>
    public class LegacyTests
    {
        /// <summary>
        /// Answers the modal window whose class is named windowClass, at every tick while it is
        /// open, and stops once answer returns true.
        /// </summary>
        private static Timer answer(string windowClass, Func<Form, bool> answerWindow)
        {
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                {
                    if (open.GetType().Name == windowClass)
                    {
                        if (answerWindow(open))
                        {
                            timer.Stop();
                        }
                        return;
                    }
                }
            };
            timer.Start();
            return timer;
        }

        [Fact]
        public void SpellCheckOffersTheMisspeltWordsAndReplacesThem()
        {
            using (Form form = new Form())
            {
                GraphicsDocument document = new GraphicsDocument(DocumentBase.Resolution, 0, 0, false);
                GraphicsPage page = (GraphicsPage)document.GetPage(0);
                // Two blocks; the first correction of the first one makes its text longer.
                TextBlockWithCarriage first = new TextBlockWithCarriage();
                first.SetText("Plese sign the tset form");
                page.AddElement(new UIElement(first, new PointF(10, 10)));
                TextBlockWithCarriage second = new TextBlockWithCarriage();
                second.SetText("Thank yuo");
                page.AddElement(new UIElement(second, new PointF(10, 50)));
                DocumentPresenter presenter = TestSupport.Open(form, document);

                SpellCheckerCommand command = SpellCheckerCommand.Instance();
                command.Page = page;
                command.DocumentPresenter = presenter;
                Dictionary<string, string> choices = new Dictionary<string, string>
                {
                    { "Plese", "Please" }, { "tset", "test" }, { "yuo", "you" }
                };
                List<string> shown = new List<string>();
                // The user takes the right word from the suggestions, then closes the finished
                // check.
                using (answer("NHunspellCheckAllWindow", delegate (Form dialog)
                {
                    Button change = (Button)dialog.Controls["changeButton"];
                    if (!change.Enabled)
                    {
                        ((Button)dialog.Controls["closeButton"]).PerformClick();
                        return true;
                    }
                    string word = ((TextBox)dialog.Controls["contextBox"]).SelectedText;
                    ListBox suggestions = (ListBox)dialog.Controls["suggestionsList"];
                    shown.Add(word + (suggestions.Items.Contains(choices[word]) ? " offered" : " not offered"));
                    suggestions.SelectedItem = choices[word];
                    change.PerformClick();
                    return false;
                }))
                {
                    command.Execute();
                }

                Assert.Equal(new string[] { "Plese offered", "tset offered", "yuo offered" }, shown);
                Assert.Equal("Please sign the test form", first.Text);
                Assert.Equal("Thank you", second.Text);
                // Each corrected block is one step of the document's history.
                presenter.CommandsHistory.Undo();
                presenter.CommandsHistory.Undo();
                Assert.Equal("Plese sign the tset form", first.Text);
                Assert.Equal("Thank yuo", second.Text);
            }
        }

        /// <summary>
        /// Runs the main window in its own application domain, because the menus are shared per
        /// process.
        /// </summary>
        public class MainWindowProbe : MarshalByRefObject
        {
            /// <summary>
            /// Clicks File ▸ Acquire with the scanner folder set; returns the pixel size of the
            /// background of the new document's page and the number of open documents.
            /// </summary>
            public int[] Acquire(string scannerFolder)
            {
                Environment.SetEnvironmentVariable("SCANNER_FOLDER", scannerFolder);
                using (MainForm form = TestSupport.NewMainForm(true, ""))
                {
                    ToolStripItem acquire = null;
                    foreach (ToolStripItem menu in form.MainMenuStrip.Items)
                    {
                        foreach (ToolStripItem item in ((ToolStripMenuItem)menu).DropDownItems)
                        {
                            if (item.Text == PDFDocumentComponents.Properties.Resource.ACQUIRE)
                            {
                                acquire = item;
                            }
                        }
                    }
                    acquire.PerformClick();
                    PageBase page = form.SelectedDocumentPresenter.Document.GetPage(0);
                    Image background = ((GraphicsImage)page.Background.Body).Image;
                    return new int[] { background.Width, background.Height, form.DocumentPresentersList.Count };
                }
            }

            /// <summary>
            /// Opens the file as the program opens a known file, answering the message box;
            /// returns the messages shown, the documents open after it, and those open after a
            /// new document was made.
            /// </summary>
            public string[] Open(string fileName)
            {
                using (MainForm form = TestSupport.NewMainForm(true, ""))
                {
                    List<string> messages = new List<string>();
                    // Mono's message box keeps its text in the field msgbox_text.
                    FieldInfo text = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic)
                        .GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    using (answer("MessageBoxForm", delegate (Form box)
                    {
                        messages.Add((string)text.GetValue(box));
                        box.Close();
                        return true;
                    }))
                    {
                        OpenCommand.Instance().Execute(true, fileName);
                    }
                    int afterOpen = form.DocumentPresentersList.Count;
                    form.CreateDocument();
                    messages.Add(afterOpen.ToString());
                    messages.Add(form.DocumentPresentersList.Count.ToString());
                    return messages.ToArray();
                }
            }
        }

        [Fact]
        public void AcquireMakesADocumentWithTheScannedPageAsBackground()
        {
            string folder = TestSupport.TempFolder("scanner_");
            using (Bitmap scan = new Bitmap(240, 320))
            {
                using (Graphics g = Graphics.FromImage(scan))
                {
                    g.Clear(Color.White);
                    g.DrawString("Page 1", SystemFonts.DefaultFont, Brushes.Black, 20, 20);
                }
                scan.Save(Path.Combine(folder, "page1.png"), ImageFormat.Png);
            }
            try
            {
                Assert.Equal(new int[] { 240, 320, 1 },
                    TestSupport.InDomain("legacy", (MainWindowProbe window) => window.Acquire(folder)));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void UnreadableOldDocumentShowsTheErrorAndTheProgramGoesOn()
        {
            // Not XML, so not the present format: it goes to the reader of the old format.
            string fileName = TestSupport.TempFile("old_", ".pdt");
            File.WriteAllBytes(fileName, new byte[] { 0x50, 0x44, 0x54, 0x00, 0x01, 0x02, 0x03 });
            try
            {
                string[] result = TestSupport.InDomain("legacy", (MainWindowProbe window) => window.Open(fileName));
                Assert.Equal(new string[] { PDFDocumentComponents.Properties.Resource.DOCUMENTERROR, "0", "1" }, result);
            }
            finally
            {
                File.Delete(fileName);
            }
        }
    }
}
