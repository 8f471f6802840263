using System;
using System.Windows.Forms;
using PDFMaker.Properties;
using PDFDocumentComponents;
using FormPilotHome;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Globalization;
using System.Threading;

namespace PDFMaker
{
    static class Program
    {
        /// <summary>
        /// Сплэш скрин, форма задставки.
        /// </summary>
        private static SplashScreen m_splash;

        /// <summary>
        /// Проверка на наличие еще одного запущенного экземпляра программы.
        /// </summary>
        /// <param name="cmd">Параметры запуска.</param>
        /// <returns>true - есть еще одно запущенное приложение; false - нет других запущенных экземпляров.</returns>
        private static bool checkProcess(string cmd)
        {
            //Пытаемся получить уже запущенный процесс.
            System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName(
                System.Diagnostics.Process.GetCurrentProcess().ProcessName);
            //Если уже запущено более одного процесса.
            if (processes.Length > 1)
            {
                // The order returned by GetProcessesByName is not fixed, and the new copy has no
                // main window yet. A zero handle in the first entry is therefore skipped, and the
                // second entry is tried. With three or more copies, only the first two are looked
                // at.
                IntPtr thisProcessHandle = processes[0].MainWindowHandle;
                if (thisProcessHandle == IntPtr.Zero)
                {
                    thisProcessHandle = processes[1].MainWindowHandle;
                }
                //Передать параметры программы в другой запущенный экземпляр.
                Win32.COPYDATASTRUCT data;
                data.dwData = (IntPtr)74;
                data.cbData = System.Text.Encoding.Default.GetByteCount(cmd) + 1;
                // The arguments are copied as ANSI into unmanaged memory. The receiver gets this
                // buffer, not a .NET string.
                data.lpData = Marshal.StringToHGlobalAnsi(cmd);
                // Message 74 is WM_COPYDATA. SendMessage waits until the other window has handled
                // it, so the buffer may be freed only after this returns.
                Program.SendMessage(thisProcessHandle, 74, 0, ref  data);
                Marshal.FreeHGlobal(data.lpData);
                // This copy ends here, before the licence check, the splash screen or any window
                // is created.
                System.Diagnostics.Process.GetCurrentProcess().Kill();
                return true;
            }
            return false;
        }

        /// <summary>
        /// The ref struct is marshalled as a pointer in lParam, which is the form WM_COPYDATA
        /// expects.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, int wParam, ref Win32.COPYDATASTRUCT lParam); 

       /// <summary>
       /// Главный метод, с которого запускается программа.
       /// </summary>
       /// <param name="args">Параметры запуска.</param>
        [STAThread]
        static void Main(string[] args)
        {
            //Получаем параметры запуска.
            string commandLine = string.Empty;
            // Arguments are joined with single spaces and their quoting is lost: {"a b.pdf",
            // "c.pdf"} gives "a b.pdf c.pdf". With no arguments, the string stays empty.
            if (args.Length > 0)
            {
                // The loop stops before the last argument so that no trailing space is added.
                for (int i = 0; i < args.Length - 1; i++)
                {
                    commandLine += args[i] + ' ';
                }
                commandLine += args[args.Length - 1];
            }
            //Проверяем на наличие уже запущенного процесса.
            if (checkProcess(commandLine))
                return;
            
            try
            {
                //Путь - константа для размещения данных программы в реестре.
                Registration.SubKey = @"Software\PDF Maker Pilot";
                //Название проекта - константа, для идентификации подписи файла лицензии.
                Registration.ProjName = "PDFMaker";
                //Имя пользователя - константа по умолчанию.
                Registration.UserName = "AlbeRo";
                //Имя программы - константа для написания в заголовке программы.
                Registration.ProductName = "PDF Maker Pilot";
                //Подтип проекта.
                Registration.Project = ProjectType.PDFMaker;
                //Проверяем локальную лицензию на наличие.
                Registration.CheckRegistration();
                //Получаем язык интерфейса программы.
                try
                {
                    // A missing key gives null and the next line throws. The catch below then
                    // picks en-US.
                    RegistryKey reg = Registry.CurrentUser.OpenSubKey(Registration.SubKey);
                    string lang = (string)reg.GetValue("Lang");
                    // Only an empty value is filled, so a language stored earlier is kept. The
                    // match is exact: "ru-RU" falls through to English.
                    if (Settings.Default.DatabaseUpdatingLanguage == "")
                    {
                        if (lang == "ru-ru")
                        {
                            Settings.Default.DatabaseUpdatingLanguage = "Russian";
                        }
                        else if (lang == "de-de")
                        { 
                            Settings.Default.DatabaseUpdatingLanguage = "German";
                        }
                        else
                        {
                            Settings.Default.DatabaseUpdatingLanguage = "English";
                        }
                    }
                    // This must run before any form or resource string is created, since Resource
                    // lookups with no Culture set use CurrentUICulture. If lang is null or not a
                    // known culture, this throws after the database language has already been set.
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(lang);
                    reg.Close();
                }
                catch (System.Exception exc)
                {
                    Log.WriteException(exc);
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                }
                //Запуск
                Application.EnableVisualStyles();
                // Both this call and SetUnhandledExceptionMode must come before the first window,
                // which the splash screen creates in runApplication.
                Application.SetCompatibleTextRenderingDefault(false);
                //Обработка исключений.
                Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
                // Exceptions on the UI thread go to Application_ThreadException instead of ending
                // the process.
                Application.SetUnhandledExceptionMode(System.Windows.Forms.UnhandledExceptionMode.CatchException);

                runApplication(commandLine);
            }
            catch (System.Exception exc)
            {
                // This catches failures outside the message loop, such as the licence check or
                // building the main form.
                handleException(exc);
            }
        }

        /// <summary>
        /// Метод для запуска основного приложения.
        /// </summary>
        /// <param name="commandLine">Параметры запуска.</param>
        private static void runApplication(string commandLine)
        {
            // The splash is shown before the main form is built. It has no message loop of its own
            // and is closed from form_Load.
            m_splash = new SplashScreen();
            m_splash.Show();
            //Интерфейс представления настроек программы;
            IPropertiesSettingsPresenter propertiesSettingsPresenter = new PropertiesSettingsPresenter();
            //Интерфейс информации о программе.
            IAboutProgram aboutProgram = new AboutProgram();
            //Создаем основную форму.
            MainForm mainForm = new MainForm(commandLine, aboutProgram, propertiesSettingsPresenter, ProjectType.PDFMaker, AdditionalProjectType.NoDatabase, UserInterface.Standard);
            mainForm.Icon = Resource.pdfmaker_icon;
            // The handler must be attached before Application.Run, or the splash screen would stay
            // open.
            mainForm.Load += new EventHandler(form_Load);
            //Передаем программе параметры запуска.
            Application.Run(mainForm);
        }
        /// <summary>
        /// При загрузке основной формы.
        /// </summary>
        /// <param name="sender">Вызывающий объект.</param>
        /// <param name="e">Параметры события.</param>
        static void form_Load(object sender, EventArgs e)
        {
            //Закрыть сплэш скрин.
            m_splash.Close();
        }

        /// <summary>
        /// Обработка исключения.
        /// </summary>
        /// <param name="sender">Вызывающий объект.</param>
        /// <param name="e">Параметры события.</param>
        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e) 
        {
            handleException(e.Exception);
        }

        /// <summary>
        /// Обработка исключения.
        /// </summary>
        /// <param name="e">Исключение.</param>
        private static void handleException(Exception e)
        {
            try
            { 
                // The exception is logged first, so a record exists even if building or showing
                // the message fails.
                Log.WriteException(e);
                System.Text.StringBuilder messageText = new System.Text.StringBuilder();
                messageText.AppendLine(Properties.Resource.ERROR);
                messageText.AppendLine(Properties.Resource.CLOASEAPP);
                string logPath = FolderPath.GetLogsFolderPath();
                messageText.AppendLine(Properties.Resource.SENDLOGFILE + " " + logPath);
                // The caption is fixed English text; only the body comes from localized resources.
                string capt = "Error";
                MessageBox.Show(messageText.ToString(), capt, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The program exits after every handled exception, even when logging or the
                // message box throws.
                Application.Exit();
            }
        }
    }
}
