/*
 * Starts the application: Main fixes the culture and exception handling, refuses to run twice, and
 * shows a splash on its own thread. StartAll then updates the database, builds the shared
 * top_level_object and main form, and raises AllLoaded before the main thread's message loop runs
 * until exit. The static logging helpers all go through that object and do nothing until StartAll
 * has assigned it, so calls made earlier are dropped.
 */
using System;
using System.Windows.Forms;
using log4net.Config;
using System.Threading;
using measure.Database;
using System.IO;

namespace measure
{
    static class Program
    {
        /// <summary>
        /// Set once in StartAll; it stays null before that and when construction fails.
        /// </summary>
        private static top_level_object tlo;
        public static top_level_object TLOInstance {
            get {
                return tlo;
            }
        }

        public static void RunLog(string s, string instrumentSerial)
        {
            try
            {
                if (tlo == null)
                    return;

                // Finds the first device whose instrument serial text equals instrumentSerial; any
                // exception, including one raised when no device matches, is swallowed so logging
                // never stops the caller.
                tlo.device_tab1.device_list
                    .Find(d => (d.instrument1.SerialNumber.ToString() ?? "") == instrumentSerial)
                    .RunLog(s);
            }
            catch (Exception)
            {

            }
        }

        public static void LogError(string s)
        {
            if (tlo == null)
                return;

            tlo.log.Error(s);
        }

        public static void LogError(Exception e)
        {
            if (tlo == null)
                return;

            tlo.log.Error(e.Message + "\r\n" + e.StackTrace);
        }

        /// <summary>
        /// Opens a file or folder in the program the desktop gives it. Away from Windows that is
        /// xdg-open, which Mono's own shell execute does not start, on the path with its
        /// backslashes as slashes.
        /// </summary>
        public static void OpenWithDesktop(string path)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                System.Diagnostics.Process.Start(path);
            else
                System.Diagnostics.Process.Start("xdg-open", "\"" + path.Replace('\\', '/') + "\"");
        }

        public static void LogInfo(string s)
        {
            if (tlo == null)
                return;

            tlo.log.Info(s);
        }

        public static void LogAudit(string s)
        {
            if (tlo == null)
                return;

            tlo.audit1.Info(s);
        }

        private static System.Threading.Mutex program_mutex;
        private static bool already_running() {
            // Asking for initial ownership only grants it to the process that creates the named
            // mutex; in a second process WaitOne with a zero timeout returns false at once, so the
            // warning shows and Main returns. The static field keeps the mutex referenced for the
            // life of the process.
            program_mutex = new System.Threading.Mutex(true, "program_mutex");
            if (!program_mutex.WaitOne(0, false)) {
                MessageBox.Show(Localisation.LanguageResource.GetString("sw_already_running"));
                return true;
            }
            return false;
        }

        private static void HandleDatabaseUpdateMessage(string message, main_log log)
        {
            // An empty message means UpdateDatabase installed nothing, so no dialog is shown.
            if (message == "")
                return;
            // Branches on the localized prefixes that UpdateDatabase puts at the start of its
            // messages; any other text throws, which StartAll's catch turns into a startup error.
            if (message.Contains(Localisation.LanguageResource.GetString("database_update_failed")))
            {
                MessageBox.Show(message,
                    Localisation.LanguageResource.GetString("error"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                log.Error(message);
            }
            else if (message.Contains(Localisation.LanguageResource.GetString("database_update_successful")))
            {
                MessageBox.Show(message,
                    Localisation.LanguageResource.GetString("info"),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                log.Info(message);
            }
            else
                throw new ApplicationException("Unknown database update message: " + message);
        }

        private static string UpdateDatabase()
        {
            try
            {
                // The steps run in this order and the first one to throw skips the rest; the error
                // is returned as text, not thrown, so startup goes on.
                DatabaseUtils.UpdateChipSerialLength();
                DatabaseUtils.EmptyDeviceNameFix();
                SixChannelUpdate.Update();
                AssayInstaller.InstallDemoLot();

                var installedAnalytes = AnalyteInstaller.Install();
                var installedAssays = AssayInstaller.Install();

                // Example: analytes A and B and no assays give the success text, then "Analytes:
                // A, B" and an empty "Assays: " entry, each on its own line.
                if (installedAnalytes.Length == 0 && installedAssays.Length == 0)
                    return "";
                else
                    return Localisation.LanguageResource.GetString("database_update_successful")
                        + ":\r\n"
                        + "Analytes: " + String.Join(", ", installedAnalytes)
                        + "\r\n"
                        + "Assays: " + String.Join(", ", installedAssays);
            }
            catch (Exception e)
            {
                return Localisation.LanguageResource.GetString("database_update_failed")
                    + ": " + e.Message;
            }
        }

        private static void InitEnvironment()
        {
            // Ensure english numeric formatting
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");

            // Add the event handler for handling UI thread exceptions to the event.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            // Exceptions on threads running a WinForms message loop are shown in a dialog instead
            // of ending the process.
            Application.ThreadException += new ThreadExceptionEventHandler(new ThreadExceptionHandler().ApplicationThreadException);

            Application.SetCompatibleTextRenderingDefault(false);

            // Under Mono the thread that first uses WinForms receives the quit that
            // Application.Exit posts from the shutdown thread, so this thread, whose message loop
            // waits for it, starts WinForms before the splash thread does.
            Application.DoEvents();
        }

        public class ThreadExceptionHandler
        {
            public void ApplicationThreadException(object sender, ThreadExceptionEventArgs e)
            {
                MessageBox.Show(e.Exception.ToString(), "Unhandled exception: ",
                           MessageBoxButtons.OK,
                           MessageBoxIcon.Error);
            }
        }

        public static event Action AllLoaded;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            InitEnvironment();

            if (already_running())
                return;

            // The splash runs its own message loop on a separate thread so it stays responsive
            // while StartAll works on this one.
            var thread = new Thread(delegate()
            {
                Application.Run(new forms.Splash());
            });
            thread.Start();
            
            StartAll();
            // Runs this thread's loop with no main form, so it returns only when Application.Exit
            // is called; the stop entries are logged after that.
            Application.Run();

            LogInfo("program stopped");
            LogAudit(Localisation.LanguageResource.GetString("program_stopped"));
        }

        public static void OnAllLoaded()
        {
            AllLoaded();
        }

        public static void StartAll()
        {
            try
            {
                // The log4net configuration path is relative, so it resolves against the current
                // working directory.
                XmlConfigurator.Configure(new FileInfo("log4net_config.xml"));

                // Defaults an empty LIS export folder to the user's desktop and saves the setting.
                if (Properties.Settings.Default.LisExportFolder == "")
                {
                    Properties.Settings.Default.LisExportFolder =
                       Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                    Properties.Settings.Default.Save();
                }

                // Runs before top_level_object exists, so its outcome is kept as text and reported
                // only once tlo.log is available.
                string database_update_message = UpdateDatabase();

                tlo = new top_level_object();
                tlo.main_form1 = new main_form();
                show_simulator_form(tlo);

                // Raised before the main form is shown and also raised from the catch below, so
                // subscribers are notified whether startup succeeds or fails.
                AllLoaded();

                HandleDatabaseUpdateMessage(database_update_message, tlo.log);
                LogInfo("program started");
                LogAudit(Localisation.LanguageResource.GetString("program_started"));
                tlo.main_form1.Show();
            }
            catch (Exception e)
            {
                AllLoaded();
                var error = Localisation.LanguageResource.GetString("exception");
                var message = "Unhandled exception: " + e.Message + e.StackTrace;
                MessageBox.Show(message);
                // tlo is null if the failure happened before it was constructed; then nothing is
                // logged. Without a main form the process exits directly.
                if (tlo != null)
                {
                    tlo.log.Error(message);
                }
                if (tlo != null && tlo.main_form1 != null)
                    tlo.main_form1.StartShutdown();
                else
                    Environment.Exit(1);
            }
        }


        #region Debug stuff
        static private void show_simulator_form(top_level_object tlo1) {
            System.Collections.Specialized.NameValueCollection appSettings = System.Configuration.ConfigurationSettings.AppSettings;
            
            // The simulator window opens only when the simulate_hw app setting is exactly "1".
            if (appSettings["simulate_hw"] == "1") {
                tlo1.sim = new simulator(tlo1);
                tlo1.sim.Show();
            }
        }
        #endregion
    }
}
