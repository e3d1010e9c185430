using System;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using measure.Localisation;
using Xunit;
using MagicTabControl = Crownwood.DotNetMagic.Controls.TabControl;

namespace measure.Tests
{
    /// <summary>
    /// The main program started as Program.Main starts it, on a fresh database made from the
    /// schema the build uses: the splash screen on its own thread, Program.StartAll, then a message
    /// loop on the start-up thread. StartAll shows the main window, whose Shown handler opens the
    /// login dialog before StartAll returns. The loop after it is the test's own (Main's Application.Run returns on
    /// the quit that Application.Exit posts, and under Mono that reaches only the thread that first
    /// used WinForms in the process); the test ends it once the program has quit.
    /// </summary>
    public sealed class RunningProgram : IDisposable
    {
        public readonly string Database = NewDatabase();
        public readonly Thread SplashThread;
        public readonly Thread UiThread;
        volatile bool loopEnds;

        public main_form MainForm { get { return Program.TLOInstance.main_form1; } }

        /// <summary>
        /// The program's folders are under Application.StartupPath, the test host's folder under
        /// dotnet test: the templates and their cell map go there once, as the build puts them beside measure.exe.
        /// </summary>
        static RunningProgram()
        {
            Directory.CreateDirectory(directories.report_templates_path);
            Directory.CreateDirectory(directories.localisation_path);
            foreach (string template in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "templates")))
            {
                File.Copy(template, Path.Combine(directories.report_templates_path, Path.GetFileName(template)), true);
            }
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Localisation", "template_cell_mapping.txt"), Path.Combine(directories.localisation_path, "template_cell_mapping.txt"), true);
        }

        public RunningProgram(string devices = null)
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            // The instruments attached at start: none unless given.
            Environment.SetEnvironmentVariable("FTD2XX_DEVICES", devices);

            ManualResetEvent splashShown = new ManualResetEvent(false);
            SplashThread = new Thread(() =>
            {
                forms.Splash splash = new forms.Splash();
                splash.Shown += (s, e) => splashShown.Set();
                Application.Run(splash);
            }) { IsBackground = true };
            SplashThread.Start();
            Assert.True(splashShown.WaitOne(30000), "splash shown");

            // Raised after the start-up has read simulate_hw, which a test may set only then.
            ManualResetEvent allLoaded = new ManualResetEvent(false);
            Action loaded = () => allLoaded.Set();
            Program.AllLoaded += loaded;
            UiThread = new Thread(() =>
            {
                Program.StartAll();
                while (!loopEnds)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
            }) { IsBackground = true };
            UiThread.SetApartmentState(ApartmentState.STA);
            UiThread.Start();
            Assert.True(allLoaded.WaitOne(60000), "main window made");
            Program.AllLoaded -= loaded;
        }

        /// <summary>A fresh temp database made from the build's schema, made the program's database.</summary>
        public static string NewDatabase()
        {
            string database = Path.Combine(Path.GetTempPath(), "measure-" + Guid.NewGuid() + ".sdf");
            string schema = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "002_measure", "db", "schema.sql");
            using (SqlCeConnection connection = new SqlCeConnection("Data Source = " + database))
            {
                connection.Open();
                new SqlCeCommand(File.ReadAllText(schema), connection).ExecuteNonQuery();
            }
            DatabaseConfig.db_connection_string = "Data Source = " + database + ";";
            return database;
        }

        public T OnUi<T>(Func<T> f)
        {
            return (T)MainForm.Invoke(f);
        }

        /// <summary>The open form the condition picks, once it is there.</summary>
        public Form WaitForForm(Func<Form, bool> which)
        {
            Form form = null;
            Assert.True(SpinWait.SpinUntil(() => (form = OnUi(() => Application.OpenForms.Cast<Form>().FirstOrDefault(which))) != null, 30000));
            return form;
        }

        public static Control Find(Control parent, string name)
        {
            return parent.Controls.Find(name, true).Single();
        }

        /// <summary>Logs in through the login dialog that is open over the main window.</summary>
        public void LogIn(string user, string password)
        {
            Form login = WaitForForm(f => f is frmLogin);
            OnUi(() => Find(login, "tbUserName").Text = user);
            OnUi(() => Find(login, "tbPassword").Text = password);
            Click(login, "btLogin");
            Assert.True(SpinWait.SpinUntil(() => OnUi(() => !login.Visible), 30000), "logged in");
        }

        /// <summary>The first value that the SQL, with its values as @p0, @p1, ..., selects from the program's database.</summary>
        public static object Scalar(string sql, params object[] values)
        {
            using (SqlCeConnection connection = new SqlCeConnection(DatabaseConfig.db_connection_string))
            {
                connection.Open();
                SqlCeCommand command = new SqlCeCommand(sql, connection);
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                return command.ExecuteScalar();
            }
        }

        /// <summary>Clicks on the program's thread without waiting, as a click that opens a dialog must.</summary>
        public void Click(Control parent, string button)
        {
            MainForm.BeginInvoke(new Action(() => ((Button)Find(parent, button)).PerformClick()));
        }

        /// <summary>Quits as the user does: Quit (on the main menu or the login dialog), then Yes in close_form.</summary>
        public void Quit(Control quitOn, string quitButton)
        {
            Click(quitOn, quitButton);
            Form closeForm = WaitForForm(f => f is close_form);
            Click(closeForm, "btYes");
            Assert.True(SpinWait.SpinUntil(() => MainForm.IsDisposed && !MainForm.IsShutdownThreadAlive, 60000), "main window closed");
        }

        public void Dispose()
        {
            if (Program.TLOInstance == null || MainForm == null)
                return;
            if (!MainForm.IsDisposed && !MainForm.IsShutdownThreadAlive)
                MainForm.Invoke(new Action(MainForm.StartShutdown));
            SpinWait.SpinUntil(() => MainForm.IsDisposed, 60000);
            loopEnds = true;
            UiThread.Join(10000);
            UserCredentials.logout();
            File.Delete(Database);
        }
    }

    public class StartTests
    {
        [Fact]
        public void StartsToTheMainWindowWithTheLoginOverItOnAFreshDatabase()
        {
            using (RunningProgram program = new RunningProgram())
            {
                Assert.True(program.SplashThread.Join(30000), "splash closed on AllLoaded");
                main_form main = program.MainForm;
                Form login = program.WaitForForm(f => f is frmLogin);

                Assert.True(program.OnUi(() => main.Visible && login.Visible));
                Assert.StartsWith(LanguageResource.GetString("application_name") + " ", program.OnUi(() => main.Text));
                // No instrument is attached: the main menu is the only tab.
                MagicTabControl tabs = main.Controls.OfType<MagicTabControl>().Single();
                Assert.Equal(new[] { LanguageResource.GetString("main_menu") },
                    program.OnUi(() => tabs.TabPages.Cast<Crownwood.DotNetMagic.Controls.TabPage>().Select(p => p.Title).ToArray()));
                Assert.True(program.OnUi(() => main.Bounds.Contains(login.Bounds)), "login over the main window");

                // The start-up updates ran on the database: the demo lot is installed, and the
                // backup reminder set the backup date of a workstation with no runs.
                Assert.Equal(1L, Convert.ToInt64(RunningProgram.Scalar("SELECT COUNT(*) FROM lot WHERE lot_id = @p0", conclusions.conclusion.demoLotId)));
                DateTime backup = Convert.ToDateTime(RunningProgram.Scalar("SELECT last_backup_date FROM configuration"));
                Assert.True((DateTime.Now - backup).TotalMinutes < 5);
            }
        }

        [Fact]
        public void LogsInByRoleRefusesAWrongPasswordLogsOutAndQuitsThroughCloseForm()
        {
            using (RunningProgram program = new RunningProgram())
            {
                main_form main = program.MainForm;
                uc_main_menu menu = main.uc_main_menu1;
                string[] buttons = { "bt_assay_manager", "bt_settings", "bt_service", "bt_parameters", "bt_quality_control" };

                Form login = program.WaitForForm(f => f is frmLogin);
                program.OnUi(() => RunningProgram.Find(login, "tbUserName").Text = "admin");
                program.OnUi(() => RunningProgram.Find(login, "tbPassword").Text = "admin123");
                program.Click(login, "btLogin");
                Form refused = program.WaitForForm(f => f.GetType().Name == "MessageBoxForm");
                Assert.Equal(UserCredentials.role.NO_ROLE, UserCredentials.userRole);
                Assert.False(program.OnUi(() => buttons.Any(b => RunningProgram.Find(menu, b).Visible)));
                program.OnUi(() => { refused.Close(); return 0; });
                // The refusal clears the password once the message is closed.
                Assert.True(SpinWait.SpinUntil(() => program.OnUi(() => RunningProgram.Find(login, "tbPassword").Text == ""), 30000));

                program.OnUi(() => RunningProgram.Find(login, "tbPassword").Text = "Admin123");
                program.Click(login, "btLogin");
                Assert.True(SpinWait.SpinUntil(() => program.OnUi(() => !login.Visible), 30000), "login closed");
                Assert.Equal(UserCredentials.role.BELNETOR_ADMIN, UserCredentials.userRole);
                Assert.Equal("admin", program.OnUi(() => RunningProgram.Find(menu, "lb_login").Text));
                Assert.True(program.OnUi(() => buttons.All(b => RunningProgram.Find(menu, b).Visible)));

                program.Click(menu, "logoutButton");
                login = program.WaitForForm(f => f is frmLogin);
                Assert.Equal(UserCredentials.role.NO_ROLE, UserCredentials.userRole);
                Assert.False(program.OnUi(() => buttons.Any(b => RunningProgram.Find(menu, b).Visible)));

                Thread usbScan = (Thread)typeof(main_form).GetField("usb_scan_thread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
                Assert.True(usbScan.IsAlive);
                program.Quit(login, "btQuit");
                Assert.False(main.IsShutdownThreadAlive);
                Assert.False(usbScan.IsAlive);
                Assert.DoesNotContain(Program.TLOInstance.device_tab1.get_device_handle_list(),
                    handle => Program.TLOInstance.device_tab1.thread_is_running(handle));
            }
        }
    }
}
