extern alias Home;
extern alias Maker;

using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using PDFDocumentComponents;

namespace Tests
{
    /// <summary>
    /// What several test classes set up alike: the main window of an edition, a document opened
    /// in a presenter, an application domain of its own for a window test, answered dialogs, files.
    /// </summary>
    internal static class TestSupport
    {
        /// <summary>
        /// The main window of an edition, as its start builds it, with the edition's registry key.
        /// </summary>
        internal static MainForm NewMainForm(bool home, string commandLine)
        {
            if (home)
            {
                Registration.SubKey = "Software\\Form Pilot Home 3";
                return new MainForm(commandLine, new Home::FormPilotHome.AboutProgram(),
                    new Home::FormPilotHome.PropertiesSettingsPresenter(), ProjectType.FormPilotHome,
                    AdditionalProjectType.NoDatabase, UserInterface.Standard);
            }
            Registration.SubKey = @"Software\PDF Maker Pilot";
            return new MainForm(commandLine, new Maker::FormPilotHome.AboutProgram(),
                new Maker::PDFMaker.PropertiesSettingsPresenter(), ProjectType.PDFMaker,
                AdditionalProjectType.NoDatabase, UserInterface.Standard);
        }

        /// <summary>
        /// A presenter of the PDF maker with its view on a shown form, the document opened in it.
        /// </summary>
        internal static DocumentPresenter Open(Form form, GraphicsDocument document)
        {
            return Open(form, new MainAppPresenter(ProjectType.PDFMaker, AdditionalProjectType.NoDatabase, UserInterface.Standard), document);
        }

        /// <summary>
        /// A presenter of the given application with its view on a shown form, the document
        /// opened in it.
        /// </summary>
        internal static DocumentPresenter Open(Form form, MainAppPresenter appPresenter, GraphicsDocument document)
        {
            DocumentPresenter presenter = new DocumentPresenter();
            presenter.MainAppPresenter = appPresenter;
            TabDocumentControl view = new TabDocumentControl(presenter);
            view.Dock = DockStyle.Fill;
            form.Controls.Add(view);
            form.Show();
            presenter.Document = document;
            return presenter;
        }

        /// <summary>
        /// A probe of type T made in an application domain of its own, which is left loaded:
        /// under Mono the unload of a domain that showed a main window finalizes the toolbars'
        /// combo boxes that are off their strips, which fails on their fonts and times it out.
        /// </summary>
        internal static T NewProbe<T>(string domainName) where T : MarshalByRefObject
        {
            AppDomain domain = AppDomain.CreateDomain(domainName, null, AppDomain.CurrentDomain.SetupInformation);
            return (T)domain.CreateInstanceAndUnwrap(typeof(T).Assembly.FullName, typeof(T).FullName);
        }

        /// <summary>
        /// Runs a job on a probe of type T made in an application domain of its own, which is
        /// unloaded afterwards; returns what the job returned.
        /// </summary>
        internal static TResult InDomain<T, TResult>(string domainName, Func<T, TResult> job) where T : MarshalByRefObject
        {
            AppDomain domain = AppDomain.CreateDomain(domainName, null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                return job((T)domain.CreateInstanceAndUnwrap(typeof(T).Assembly.FullName, typeof(T).FullName));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// Answers the next dialog of type T (a message box is a Form) with the given action, as
        /// the user would.
        /// </summary>
        internal static Timer Answer<T>(Action<T> action) where T : Form
        {
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                {
                    if (open is T && !(open is MainForm))
                    {
                        timer.Stop();
                        action((T)open);
                        return;
                    }
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// The first control of type T below the parent, depth first.
        /// </summary>
        internal static T Find<T>(Control parent) where T : Control
        {
            foreach (Control control in parent.Controls)
            {
                T found = (control as T) ?? Find<T>(control);
                if (null != found)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// The element as written to the XML of pages and shelf elements and read back.
        /// </summary>
        internal static UIElement ThroughXml(UIElement element)
        {
            // Pages and shelf elements write each element with XmlSerializer(typeof(UIElement)).
            XmlSerializer serializer = new XmlSerializer(typeof(UIElement));
            StringBuilder xml = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(xml))
            {
                serializer.Serialize(writer, element);
            }
            using (XmlReader reader = XmlReader.Create(new StringReader(xml.ToString())))
            {
                return (UIElement)serializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// A new file name in the temporary folder, starting with the prefix.
        /// </summary>
        internal static string TempFile(string prefix, string extension)
        {
            return Path.Combine(Path.GetTempPath(), prefix + Guid.NewGuid().ToString("N") + extension);
        }

        /// <summary>
        /// A new empty folder in the temporary folder, its name starting with the prefix.
        /// </summary>
        internal static string TempFolder(string prefix)
        {
            string folder = TempFile(prefix, "");
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// A print job as the virtual printer leaves it in the folder: Letter portrait, one page
        /// image a page; returns its settings file.
        /// </summary>
        internal static string PrintJob(string folder, string deviceName, params Bitmap[] pages)
        {
            string ini = "[Device]\r\nDeviceName=" + deviceName + "\r\n\r\n[Document]\r\nName=Invoice\r\nJobID=3\r\n" +
                "Orientation=1\r\nPaperSize=1\r\nPaperSizeName=Letter\r\nPaperWidth=2159\r\nPaperLength=2794\r\nPages=" +
                pages.Length + "\r\nCopies=1\r\n\r\n[EMF]\r\n";
            for (int i = 0; i < pages.Length; i++)
            {
                string page = Path.Combine(folder, "page" + i + ".png");
                pages[i].Save(page, ImageFormat.Png);
                ini += "File" + i + "=" + page + "\r\n";
            }
            File.WriteAllText(Path.Combine(folder, "job.ini"), ini);
            return Path.Combine(folder, "job.ini");
        }
    }
}
