/*
 * Starts the program. Command-line arguments are joined into one string, and if another process
 * with the same name is already running, that string is sent to its window and this process ends.
 * Otherwise registration values are set, the UI culture is taken from the registry, exceptions on
 * the UI thread are routed to one handler, and the main form runs until it closes. handleException
 * is the shared failure path: it logs the exception, tells the user where the log files are, and
 * exits the application.
 */
using PDFDocumentComponents;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace FormPilotHome
{
    static class Program
    {
        /// <summary>
        /// Точка входа для приложения
        /// </summary>
        /// 
        [STAThread]
        static void Main(string[] args)
        {
            string commandLine = string.Empty;
            if (args.Length > 0)
            {
                // Every argument but the last gets a trailing space, and then the last is added on
                // its own, so {"a.pdf", "x"} becomes "a.pdf x" with no trailing space; with no
                // arguments the line stays empty.
                for (int i = 0; i < args.Length - 1; i++)
                {
                    commandLine += args[i] + ' ';
                }
                commandLine += args[args.Length - 1];
            }
            // Runs before any registration or UI setup, so a second launch only forwards its
            // command line and never builds a window of its own.
            if (checkProcess(commandLine))
            {
              return;
            }
            try
            {
              Registration.SubKey = "Software\\Form Pilot Home 3";
              Registration.ProjName = "FormPilotHome";
              Registration.UserName = "AlbeRo";
              Registration.ProductName = "Form Pilot Home";
              Registration.Project = ProjectType.FormPilotHome;
              Registration.CheckRegistration();

                // Устанавливаем язык.
              try
              {
                 // If the subkey is absent, regKey is null and the next line throws; a missing or
                 // invalid Lang value also throws. The catch then logs the error and falls back to
                 // en-US, so startup continues in every case.
                 Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Registration.SubKey);
                 string lang = (string)regKey.GetValue("Lang");
                 System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(lang);
                 regKey.Close();
              }
              catch (Exception e)
              {
                Log.WriteException(e);
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
              }
              
              // These calls must come before runApplication creates any window, because
              // SetCompatibleTextRenderingDefault and SetUnhandledExceptionMode throw once a
              // window exists.
              Application.EnableVisualStyles();
              Application.SetCompatibleTextRenderingDefault(false);
              // In CatchException mode, exceptions raised on the UI thread reach
              // Application_ThreadException instead of the default error dialog; exceptions on
              // other threads are not routed here.
              Application.ThreadException += Application_ThreadException;
              Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

              runApplication(commandLine);
            }
            catch ( Exception e )
            {
              // Covers registration and everything that runs inside Application.Run.
              handleException(e);
            }
        }

        /// <summary>
        /// Инициализирует обязательные компоненты программы и запускает её на выполнение.
        /// </summary>
        private static void runApplication(string commandLine)
        {
          // MainForm receives the settings and about data through interfaces, and is fixed to the
          // Home project type, no database and the standard interface.
          IPropertiesSettingsPresenter settings = new PropertiesSettingsPresenter();
          IAboutProgram aboutProgram = new AboutProgram();
          MainForm mainForm = new MainForm(
            commandLine,
            aboutProgram,
            settings,
            PDFDocumentComponents.ProjectType.FormPilotHome,
            AdditionalProjectType.NoDatabase,
            UserInterface.Standard);
            mainForm.Icon = FormPilotHome.Properties.Resource.icoHome;
            mainForm.Load += new EventHandler(form_Load);
            // Blocks until the main form closes.
            Application.Run(mainForm);
        }

        private static void form_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Обработчик необработанного исключения.
        /// </summary>
        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            handleException(e.Exception);
        }

        /// <summary>
        /// Обработка исключения.
        /// </summary>
        private static void handleException(Exception e)
        {
            try
            {
                // The exception is logged first, so the record exists even if building or showing
                // the message fails.
                Log.WriteException(e);

                StringBuilder message = new StringBuilder();
                message.AppendLine(Properties.Resource.ERROR);
                message.AppendLine(Properties.Resource.CLOASEAPP);
                string logFilesPath = FolderPath.GetLogsFolderPath();
                message.AppendLine(Properties.Resource.SENDLOGFILE + " " + logFilesPath);
                string caption = "Error";
                MessageBox.Show(message.ToString(), caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Placed in finally so that Exit runs even when logging or the message box throws.
                Application.Exit();
            }
        }

        /// <summary>
        /// Does processing of commandline.
        /// If the process is already exist it's gived commandline to main window 
        /// of the process, and then the current process is closed, else return false.
        /// </summary>
        /// <param name="cmd">Commandline of file.</param>
        /// <returns>True if the process is already exist, false else.</returns>
        private static bool checkProcess(string cmd)
        {
          // The result includes this process, so a length above one means at least one other
          // instance with the same name exists.
          Process[] localByName = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);
          if (localByName.Length > 1)
          {
            // If the first entry has no main window, for example this process, which has not
            // created one yet, the second entry's handle is used.
            IntPtr hwnd = localByName[0].MainWindowHandle;
            if (hwnd == IntPtr.Zero)
              hwnd = localByName[1].MainWindowHandle;

            Win32.COPYDATASTRUCT cds;
            cds = default(Win32.COPYDATASTRUCT);
            cds.dwData = (IntPtr)74;
            // One is added to the byte count so that the terminating zero written by
            // StringToHGlobalAnsi is included.
            cds.cbData = Encoding.Default.GetByteCount(cmd) + 1;
            cds.lpData = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(cmd);

            SendMessage(hwnd, 74, 0, ref cds);

            // SendMessage returns only after the target window has handled the message, so the
            // unmanaged copy can be freed here.
            System.Runtime.InteropServices.Marshal.FreeHGlobal(cds.lpData);
            // This instance ends itself after forwarding the command line; Main stops on a true
            // result.
            Process.GetCurrentProcess().Kill();
            return true;
          }
          return false;
        }

        /// <summary>
        /// Declares the user32 SendMessage function, with lParam passed by reference as the
        /// copy-data structure.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, int wParam, ref Win32.COPYDATASTRUCT lParam);
    }
}
