/*
 * Starts the application, or hands the command line to a copy that is already running. All
 * arguments are joined into one string, each followed by a space. If another process with the same
 * name exists, that string goes to its main window in a WM_COPYDATA message (0x4A) and this
 * process kills itself. Otherwise it checks registration, takes the UI culture from the current
 * user's "Lang" registry value (falling back to en-US) and runs MainForm with the string. Failures
 * during startup and exceptions on the UI thread both end in handleException, which logs, shows an
 * error box and exits.
 */
using System;
using System.Windows.Forms;
using System.Text;
using PDFDocumentComponents;
using System.Runtime.InteropServices;
using System.Security.Policy;
using Microsoft.Win32;
using System.Threading;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace PDFMaker
{
    static class Program
    {
        [DllImport("User32.dll")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, int wParam, ref Win32.COPYDATASTRUCT lParam);

        [STAThread]
        static void Main(string[] args)
        {
            string cmd = string.Empty;

            if (args.Length > 0)
            {
                // Every argument gets a trailing space, so args {"a.pdf", "/p"} give "a.pdf /p ",
                // and no arguments give an empty string.
                for (int i = 0; i < args.Length; i++) cmd += args[i] + ' ';
            }

            // A true result means the command line was forwarded and this process is being killed,
            // so nothing below may run.
            if (checkProcess(cmd)) return;

            try
            {
                PDFDocumentComponents.Registration.CheckRegistration();

                try
                {
                    // A missing key (rk is null), a missing value or an unknown culture name all
                    // throw here, and the catch below picks en-US.
                    RegistryKey rk = Registry.CurrentUser.OpenSubKey("Software\\PDF Maker Pilot");
                    string lang = (string)rk.GetValue("Lang");
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(lang);
                    rk.Close();
                }
                catch
                {
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                }

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.ThreadException += Application_ThreadException;
                // CatchException sends UI-thread exceptions to the ThreadException handler instead
                // of ending the process at once.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                Application.Run(new MainForm(cmd));
            }
            catch (Exception e)
            {
                handleException(e);
            }
        }

        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            handleException(e.Exception);
        }

        static void handleException(Exception e)
        {
            try
            {
                PDFDocumentComponents.Log.WriteException(e);

                StringBuilder msg = new StringBuilder();

                msg.AppendLine(PDFMaker.Properties.Resource.ERROR);
                msg.AppendLine(PDFMaker.Properties.Resource.CLOASEAPP);

                string caption = "Error";
                MessageBox.Show(msg.ToString(), caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Exit sits in finally, so the application closes even if logging or the message
                // box throws.
                Application.Exit();
            }
        }

        static bool checkProcess(string cmd)
        {
            Process[] ps = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);

            if (ps.Length > 1)
            {
                // ps[0] may be this very process, which has no window yet, so a zero handle falls
                // back to ps[1].
                IntPtr an_HWND = ps[0].MainWindowHandle;

                if (an_HWND == IntPtr.Zero)
                    an_HWND = ps[1].MainWindowHandle;

                Win32.COPYDATASTRUCT cpd;
                cpd = new Win32.COPYDATASTRUCT();

                // The byte count matches the ANSI buffer, its closing null included.
                cpd.cbData = Encoding.Default.GetByteCount(cmd) + 1;
                cpd.dwData = (IntPtr)0x4A;
                cpd.lpData = Marshal.StringToHGlobalAnsi(cmd);

                SendMessage(an_HWND, 0x4A, 0, ref cpd);
                // SendMessage returns only after the target window has handled the message, so the
                // buffer can be freed right after.
                Marshal.FreeHGlobal(cpd.lpData);

                Process.GetCurrentProcess().Kill();

                return true;
            }

            return false;
        }
    }
}
