/*
 * Tests saving as PDF, exporting pages to JPEG, opening a password-protected PDF, saving under
 * capital extensions and the password confirmation of the document properties dialog. Commands
 * that show modal dialogs run inside answerDialogs, whose timer fills in and accepts each dialog
 * while the command waits on it. The open helper gives each test a presenter of the home edition,
 * and protectedPdf writes the two-page protected PDF that the opening and wrong-password tests
 * read. OpenProbe builds the main window inside TestSupport.InDomain. Each test deletes the files
 * it wrote in a finally block.
 */
extern alias Home;

using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Docnet.Core;
using Docnet.Core.Models;
using Docnet.Core.Readers;
using PDFDocumentComponents;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Save as PDF, export to images and opening a PDF.
    /// </summary>
    public class PdfTests
    {
        /// <summary>
        /// Answers the modal dialogs a command shows: a file dialog with the file name, a password
        /// form with the password, each with its OK button.
        /// </summary>
        private static void answerDialogs(Action run, string fileName, string password)
        {
            // A Windows Forms timer raises Tick through the message loop of this thread, so it
            // keeps firing while a modal dialog's own loop runs inside run; disposing it after run
            // returns stops it.
            using (Timer answer = new Timer())
            {
                answer.Interval = 100;
                answer.Tick += delegate
                {
                    foreach (Form open in Application.OpenForms)
                    {
                        // Only modal forms with an accept button get answered, so the test's own
                        // host form is skipped; the return after the click answers at most one
                        // dialog per tick.
                        if (open.Modal && null != open.AcceptButton)
                        {
                            foreach (Control control in open.Controls)
                            {
                                // Text goes only into text boxes and editable (DropDown style)
                                // combo boxes; drop-down-list combos such as a type chooser keep
                                // their selection.
                                ComboBox name = control as ComboBox;
                                if ((null != name && name.DropDownStyle == ComboBoxStyle.DropDown) || control is TextBox)
                                {
                                    // A PasswordForm gets the password and any other dialog gets
                                    // the file name, so a caller passes null for whichever it
                                    // doesn't expect.
                                    control.Text = (open is PasswordForm) ? password : fileName;
                                }
                            }
                            open.AcceptButton.PerformClick();
                            return;
                        }
                    }
                };
                answer.Start();
                // run blocks on this thread until every dialog it opens has been accepted by the
                // ticks above.
                run();
            }
        }

        /// <summary>
        /// A presenter of the home edition with its view on a shown form, the document opened in it.
        /// </summary>
        private static DocumentPresenter open(Form form, GraphicsDocument document)
        {
            // The home edition with no database, with its properties presenter taken through the
            // Home alias.
            MainAppPresenter appPresenter = new MainAppPresenter(ProjectType.FormPilotHome, AdditionalProjectType.NoDatabase, UserInterface.Standard);
            appPresenter.Properties = new Home::FormPilotHome.PropertiesSettingsPresenter();
            appPresenter.Properties.IsAutolaunch = false;
            return TestSupport.Open(form, appPresenter, document);
        }

        /// <summary>
        /// A two-page document protected by a user password, written through DocumentConverter.
        /// </summary>
        private static string protectedPdf(string password)
        {
            GraphicsDocument document = new GraphicsDocument(DocumentBase.Resolution, 0, 0, false);
            // The last argument true makes this second page the landscape one; the opening test
            // expects it to be wider than tall.
            document.NewPage(DocumentBase.Resolution, 0, 0, true);
            document.UserPassword = password;
            string fileName = TestSupport.TempFile("pdf_", ".pdf");
            // Written straight through the converter, so no save dialog has to be answered.
            new DocumentConverter(document).ConvertDocument().SaveToFile(fileName, false);
            return fileName;
        }

        [Fact]
        public void SavingAsPdfWritesTheTextOfATextFieldAsTextOnAPageOfTheSameSize()
        {
            GraphicsDocument document = new GraphicsDocument(DocumentBase.Resolution, 0, 0, false);
            TextBlockWithCarriage text = new TextBlockWithCarriage();
            text.IsEditBlock = true;
            text.SetText("Invoice 4711");
            GraphicsPage page = (GraphicsPage)document.GetPage(0);
            page.AddElement(new UIElement(text, new PointF(50, 60)));
            // A line next to the text field checks that other elements don't stop the text from
            // reaching the PDF.
            page.AddElement(new UIElement(new GraphicsLine(), new PointF(50, 100)));
            string fileName = TestSupport.TempFile("pdf_", ".pdf");
            using (Form form = new Form())
            {
                SaveCommandBase saveAsPdf = new SaveCommandBase(SaveCommandType.SaveAs);
                saveAsPdf.FileType = FileType.PDF;
                DocumentPresenter presenter = open(form, document);
                saveAsPdf.DocumentPresenter = presenter;
                saveAsPdf.AppPresenter = presenter.MainAppPresenter;
                answerDialogs(saveAsPdf.Execute, fileName, null);
            }
            try
            {
                // A scaling of 1.0 gives page sizes in PDF points, which is why Letter reads as
                // 612 by 792.
                using (IDocReader reader = DocLib.Instance.GetDocReader(fileName, new PageDimensions(1.0)))
                using (IPageReader pdfPage = reader.GetPageReader(0))
                {
                    Assert.Equal(1, reader.GetPageCount());
                    Assert.Contains("Invoice 4711", pdfPage.GetText());
                    // Letter: 8.5 x 11 inches of 72 points.
                    Assert.Equal(new Size(612, 792), new Size(pdfPage.GetPageWidth(), pdfPage.GetPageHeight()));
                }
            }
            finally
            {
                File.Delete(fileName);
            }
        }

        [Theory]
        [InlineData(".jpeg")]
        [InlineData(".JPEG")]
        public void ExportWritesOneJpegFileAPage(string extension)
        {
            // Two 200 by 100 pages, so the export must write two files.
            GraphicsDocument document = new GraphicsDocument(DocumentBase.Resolution, 200, 100, false);
            document.NewPage(DocumentBase.Resolution, 200, 100, false);
            string fileName = TestSupport.TempFile("pdf_", extension);
            // The second page goes to the name plus "_0.jpeg" in lower case whatever case the
            // chosen extension had, e.g. pdf_x.JPEG gives pdf_x_0.jpeg.
            string second = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fileName) + "_0.jpeg");
            using (Form form = new Form())
            {
                ExportCommand export = new ExportCommand();
                DocumentPresenter presenter = open(form, document);
                export.DocumentPresenter = presenter;
                export.AppPresenter = presenter.MainAppPresenter;
                answerDialogs(export.Execute, fileName, null);
            }
            try
            {
                foreach (string exported in new string[] { fileName, second })
                {
                    using (Image image = Image.FromFile(exported))
                    {
                        Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg.Guid, image.RawFormat.Guid);
                        Assert.Equal(new Size(200, 100), image.Size);
                        // The empty page is white paper (JPEG may give 252 to 255).
                        Assert.Equal(Color.White.ToArgb(), ((Bitmap)image).GetPixel(100, 50).ToArgb() | 0x030303);
                    }
                }
            }
            finally
            {
                File.Delete(fileName);
                File.Delete(second);
            }
        }

        /// <summary>
        /// Opens a PDF in the main window of the PDF maker in its own application domain (the menus
        /// are shared per process), answering the password prompt.
        /// </summary>
        public class OpenProbe : MarshalByRefObject
        {
            public int[] Open(string fileName, string password)
            {
                using (MainForm form = TestSupport.NewMainForm(false, ""))
                {
                    form.Show();
                    // OpenCommand is one shared instance, so it must be pointed at this window's
                    // presenter before it runs.
                    OpenCommand.Instance().AppPresenter = form.MainAppPresenter;
                    // The file name is passed to Execute directly, so only the password prompt
                    // needs an answer.
                    answerDialogs(() => OpenCommand.Instance().Execute(true, fileName), null, password);
                    GraphicsDocument document = form.SelectedDocumentPresenter.Document;
                    // Index 1 is the second page, the landscape one; its background image and page
                    // width are returned with the page count.
                    Size background = ((GraphicsImage)document.GetPage(1).Background.Body).Image.Size;
                    return new int[] { document.PageCount, background.Width, background.Height,
                        document.GetPage(1).GetPageSize().Width };
                }
            }
        }

        [Fact]
        public void OpeningAProtectedTwoPagePdfAsksThePasswordAndGivesTwoPagesWithTheirImages()
        {
            string fileName = protectedPdf("secret");
            try
            {
                int[] opened = TestSupport.InDomain("pdf", (OpenProbe probe) => probe.Open(fileName, "secret"));
                // The second page is landscape Letter: 11 x 8.5 inches at the screen's resolution.
                int width = 11 * (int)Math.Round(DocumentBase.Resolution * 1.0);
                Assert.Equal(2, opened[0]);
                Assert.InRange(opened[1], width - 2, width + 2);
                // A background wider than tall shows the landscape orientation survived the round
                // trip.
                Assert.True(opened[1] > opened[2]);
                Assert.InRange(opened[3], width - 2, width + 2);
            }
            finally
            {
                File.Delete(fileName);
            }
        }

        [Fact]
        public void AWrongPasswordIsToldApartFromAFileThatIsNoPdf()
        {
            string fileName = protectedPdf("secret");
            string noPdf = TestSupport.TempFile("pdf_", ".pdf");
            File.WriteAllText(noPdf, "not a PDF");
            try
            {
                PDFConverter converter = new PDFConverter();
                // The same false result from Open is told apart only by WasWrongPassword: true for
                // the protected file with a wrong password.
                Assert.False(converter.Open(fileName, "wrong"));
                Assert.True(converter.WasWrongPassword);

                // A file that is no PDF also fails, but not as a wrong password, and leaves a
                // message in Log.
                Assert.False(converter.Open(noPdf, ""));
                Assert.False(converter.WasWrongPassword);
                Assert.NotEmpty(converter.Log);
            }
            finally
            {
                File.Delete(fileName);
                File.Delete(noPdf);
            }
        }

        [Fact]
        public void SavingADocumentWhoseNameEndsInCapitalsWritesIt()
        {
            GraphicsDocument document = new GraphicsDocument(DocumentBase.Resolution, 0, 0, false);
            // The upper-case .FDC extension is what this test is about.
            string fileName = TestSupport.TempFile("pdf_", ".FDC");
            document.FileName = fileName;
            using (Form form = new Form())
            {
                DocumentPresenter presenter = open(form, document);
                presenter.AddElement(new GraphicsRectangle());
                SaveCommandBase save = new SaveCommandBase(SaveCommandType.Save);
                save.DocumentPresenter = presenter;
                save.AppPresenter = presenter.MainAppPresenter;
                save.Execute();
            }
            try
            {
                // Reading the file back as a document shows it was written in the document format
                // despite the capital extension.
                Assert.NotNull(GraphicsDocument.OpenFromFile(fileName));
            }
            finally
            {
                File.Delete(fileName);
            }

            // The photo edition's Save As writes the page picture under a capital extension too.
            GraphicsDocument photo = new GraphicsDocument(DocumentBase.Resolution, 40, 20, false);
            ((GraphicsPage)photo.GetPage(0)).Background = new UIElement(new GraphicsImage(new Bitmap(40, 20)), PointF.Empty);
            string pictureName = TestSupport.TempFile("pdf_", ".PNG");
            using (Form form = new Form())
            {
                SaveImageCommand saveAs = new SaveImageCommand(SaveCommandType.SaveAs);
                DocumentPresenter presenter = open(form, photo);
                saveAs.DocumentPresenter = presenter;
                saveAs.AppPresenter = presenter.MainAppPresenter;
                answerDialogs(saveAs.Execute, pictureName, null);
            }
            try
            {
                using (Image picture = Image.FromFile(pictureName))
                {
                    // The file's real format is compared, so a PNG under ".PNG" passes and any
                    // other format written under that name fails.
                    Assert.Equal(System.Drawing.Imaging.ImageFormat.Png.Guid, picture.RawFormat.Guid);
                }
            }
            finally
            {
                File.Delete(pictureName);
            }
        }

        [Fact]
        public void PasswordWhoseConfirmationDiffersIsNotTaken()
        {
            using (DocumentPropertiesDialog dialog = new DocumentPropertiesDialog())
            {
                // A fresh document's PDF properties, whose user password starts empty.
                dialog.PDFProperties = new GraphicsDocument(DocumentBase.Resolution, 0, 0, false).PDFProperties;
                using (TestSupport.Answer<DocumentPropertiesDialog>(d =>
                {
                    d.Controls.Find("userPasswordTextBox", true)[0].Text = "secret";
                    // The confirmation differs from the password by two swapped letters.
                    d.Controls.Find("confirmUserPasswordTextBox", true)[0].Text = "secert";
                    d.DialogResult = DialogResult.OK;
                }))
                {
                    Assert.Equal(DialogResult.OK, dialog.ShowDialog());
                }
                // The dialog closed with OK, yet the mismatched password was not stored.
                Assert.True(string.IsNullOrEmpty(dialog.PDFProperties.UserPassword));
            }
        }
    }
}
