using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using measure.conclusions;
using measure.LIS;
using measure.Localisation;
using measure.user_controls;
using Xunit;

namespace measure.Tests
{
    /// <summary>
    /// The program started as RunningProgram starts it, then appSettings simulate_hw = 1 and the
    /// shipped assay and analyte files imported as the assay manager imports them, then the
    /// instrument Ge000001 plugged in: the USB scan binds it to a Device2 whose instrument is the
    /// simulator, which connects and runs the standby assay. The simulator's own barcode and assay
    /// times are set to 0 so that runs take no waiting.
    /// </summary>
    sealed class SimulatedInstrument : IDisposable
    {
        public readonly RunningProgram Program;
        public readonly Device2 Device;
        readonly string testData = Path.Combine(Path.GetTempPath(), "measure-test-" + Guid.NewGuid() + ".sdf");

        public SimulatedInstrument()
        {
            Program = new RunningProgram();
            SetSimulateHw("1");
            string install = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "install");
            string id;
            foreach (string file in Directory.GetFiles(Path.Combine(install, "assays")))
                Assert.Equal(assay.error.ok, new assay(DatabaseConfig.db_connection_string, measure.Program.TLOInstance).read_assay_from_xml_file(file, out id));
            foreach (string file in Directory.GetFiles(Path.Combine(install, "analytes")))
                Assert.Equal(analyte.error.ok, new analyte(DatabaseConfig.db_connection_string).read_from_xml_file(file, out id));

            Environment.SetEnvironmentVariable("FTD2XX_DEVICES", "Ge000001");
            device_tab tab = measure.Program.TLOInstance.device_tab1;
            Device2 device = null;
            Assert.True(SpinWait.SpinUntil(() => (device = tab.get_device_handle_list().Select(tab.get_device).FirstOrDefault(d => d.instrument1 != null)) != null, 30000), "instrument bound");
            Device = device;
            // The user opens the instrument's tab.
            Program.OnUi(() => Program.MainForm.Controls.OfType<Crownwood.DotNetMagic.Controls.TabControl>().Single().SelectedTab = Device.GetTabPage());
            foreach (string time in new[] { "assay_run_time", "barcode_read_time" })
                SetSimulatorTime(time, 0);

            using (SqlCeConnection connection = new SqlCeConnection("Data Source = " + testData))
            {
                connection.Open();
                new SqlCeCommand("CREATE TABLE test (test_name nvarchar(50), chip_barcode nvarchar(20), chip_exists bit, electronics_check bit, optics_check bit, " +
                    "n1 float, n2 float, n3 float, s1 float, s2 float, s3 float)", connection).ExecuteNonQuery();
            }
        }

        public DeviceStatus Status { get { return Device.GetDeviceStatus(); } }

        public void SetSimulatorTime(string field, int seconds)
        {
            typeof(sim_InstrumentServer).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Device.instrument1, seconds);
        }

        public void WaitFor(DeviceStatus status)
        {
            Assert.True(SpinWait.SpinUntil(() => Status == status, 30000), "status " + status + ", is " + Status);
        }

        /// <summary>Test rows (barcode, s1-s3, n1-n3 per chip) stored in a test table and read as the simulator form reads them.</summary>
        public void UseTestRows(params object[][] chips)
        {
            using (SqlCeConnection connection = new SqlCeConnection("Data Source = " + testData))
            {
                connection.Open();
                new SqlCeCommand("DELETE FROM test", connection).ExecuteNonQuery();
                foreach (object[] chip in chips)
                {
                    SqlCeCommand insert = new SqlCeCommand("INSERT INTO test VALUES ('run', @barcode, 1, 1, 1, @n1, @n2, @n3, @s1, @s2, @s3)", connection);
                    string[] names = { "@barcode", "@s1", "@s2", "@s3", "@n1", "@n2", "@n3" };
                    for (int i = 0; i < names.Length; i++)
                        insert.Parameters.AddWithValue(names[i], chip[i]);
                    insert.ExecuteNonQuery();
                }
            }
            test_dsTableAdapters.testTableAdapter adapter = new test_dsTableAdapters.testTableAdapter();
            adapter.Connection.ConnectionString = "Data Source=" + testData;
            Device.set_test_row(adapter.GetData().ToList());
        }

        public static void SaveLot(string barcode)
        {
            lot_barcode lotBarcode = new lot_barcode();
            Assert.Equal(lot_barcode.error.ok, lotBarcode.decode(barcode));
            Assert.Equal(lot.error.ok, lot.SaveToDatabase(lotBarcode));
        }

        /// <summary>Start on the device tab, then OK to the insert-chips message.</summary>
        public void Start()
        {
            MethodInfo click = typeof(ucDevice2).GetMethod("startAssayPanel_Click", BindingFlags.NonPublic | BindingFlags.Instance);
            Program.OnUi(() => click.Invoke(Device.GetUcDevice(), new object[] { null, EventArgs.Empty }));
            AnswerMessage(LanguageResource.GetString("insert_chips_4"));
        }

        /// <summary>
        /// Waits for the device's message and presses its OK button until the message goes: the
        /// device's wait forgets a press made just before the wait begins.
        /// </summary>
        public void AnswerMessage(string text)
        {
            ucDeviceMessage message = Device.GetUcDevice().Message;
            Func<bool> shown = () => Program.OnUi(() => message.Visible && RunningProgram.Find(message, "label1").Text.StartsWith(text));
            Assert.True(SpinWait.SpinUntil(shown, 30000), "message " + text);
            do
                Program.Click(message, "buttonOk");
            while (!SpinWait.SpinUntil(() => !shown(), 2000));
        }

        public int Count(string sql, params object[] values)
        {
            return Convert.ToInt32(RunningProgram.Scalar(sql, values));
        }

        /// <summary>Runs the chips of the test rows from standby and returns the results panel once it shows.</summary>
        public AssayResultPanel RunToResults(params object[][] chips)
        {
            UseTestRows(chips);
            WaitFor(DeviceStatus.STANDBY);
            Start();
            AssayResultPanel results = Device.GetUcDevice().Controls.OfType<AssayResultPanel>().Single();
            Assert.True(SpinWait.SpinUntil(() => Program.OnUi(() => results.Visible), 30000), "results shown");
            return results;
        }

        /// <summary>
        /// Sets appSettings simulate_hw (null removes it) in the configuration the program reads:
        /// Mono's, held in memory from the test's configuration file.
        /// </summary>
        internal static void SetSimulateHw(string value)
        {
            object system = typeof(ConfigurationManager).GetProperty("ConfigurationSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Configuration config = (Configuration)system.GetType().GetProperty("Configuration", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(system);
            config.AppSettings.Settings.Remove("simulate_hw");
            if (value != null)
                config.AppSettings.Settings.Add("simulate_hw", value);
        }

        public void Dispose()
        {
            Program.Dispose();
            Environment.SetEnvironmentVariable("FTD2XX_DEVICES", null);
            SetSimulateHw(null);
            File.Delete(testData);
        }
    }

    public class DeviceTests
    {
        // Lot 00001 of assay 01 and analyte 001 (qualitative: label 1 the target with higher limit 50,
        // label 2 the control with 0), expiring 03/2092; lot 00002 the same, expired 01/2009.
        const string Lot = "100001010010000000999999500000000099999900099958";
        const string ExpiredLot = "100002010010000000999999500000000099999900000147";

        [Fact]
        public void InstrumentConnectsAndReachesStandbyOnTheShippedStandbyAssay()
        {
            using (SimulatedInstrument instrument = new SimulatedInstrument())
            {
                Assert.IsType<sim_InstrumentServer>(instrument.Device.instrument1);
                instrument.WaitFor(DeviceStatus.STANDBY);
                Assert.True(instrument.Device.standby_run_done);
                Assert.True(SpinWait.SpinUntil(() => instrument.Program.OnUi(() => instrument.Device.GetTabPage().Title) == instrument.Device.instrument1.Name, 10000), "tab named after the instrument");
            }
        }

        [Fact]
        public void AnInstrumentAttachedAtStartIsNamedOnItsTabAfterTheDatabaseUpdateMessage()
        {
            // The shipped files in the install folders make the start show the database update
            // message; the instrument connects and reaches standby while it is open.
            string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "install"), install = Path.GetDirectoryName(directories.assayInstallPath);
            foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(install, file.Substring(shipped.Length + 1))));
                File.Copy(file, Path.Combine(install, file.Substring(shipped.Length + 1)), true);
            }
            SimulatedInstrument.SetSimulateHw("1");
            try
            {
                using (RunningProgram program = new RunningProgram("Ge000001"))
                {
                    Device2 device = Program.TLOInstance.device_tab1.get_device(0);
                    Assert.True(SpinWait.SpinUntil(() => device.GetDeviceStatus() == DeviceStatus.STANDBY, 60000), "standby");
                    Form message = program.WaitForForm(f => f.GetType().Name == "MessageBoxForm");
                    program.OnUi(() => { message.Close(); return 0; });
                    Assert.True(SpinWait.SpinUntil(() => program.OnUi(() => device.GetTabPage().Title) == device.instrument1.Name, 10000), "tab named after the instrument");
                    // The simulator window that simulate_hw opened at start is closed by the
                    // program's Application.Exit, which the test's own loop does not take.
                    program.OnUi(() => { Program.TLOInstance.sim.Close(); return 0; });
                }
            }
            finally
            {
                SimulatedInstrument.SetSimulateHw(null);
                Directory.Delete(install, true);
            }
        }

        [Fact]
        public void FourChipsRunFromTestRowsToStoredResultsAndConclusions()
        {
            using (SimulatedInstrument instrument = new SimulatedInstrument())
            {
                instrument.Program.LogIn("admin", "Admin123");
                SimulatedInstrument.SaveLot(Lot);
                // Label 1 gives s1 * 100 / n1 - 50, positive above 10 and negative below -10; label 2
                // (the control) gives s2 * 100 / n2, positive above 0.
                AssayResultPanel results = instrument.RunToResults(
                    new object[] { "0000100011", 800, 1000, 0, 1000, 1000, 1000 },
                    new object[] { "0000100021", 200, 1000, 0, 1000, 1000, 1000 },
                    new object[] { "0000100031", 500, 1000, 0, 1000, 1000, 1000 },
                    new object[] { "0000100041", 200, 0, 0, 1000, 1000, 1000 });
                string text = instrument.Program.OnUi(() => results.textBox1.Text);
                Assert.Contains("POSITIVE", text);
                Assert.Contains("NEGATIVE", text);

                Assert.Equal(1, instrument.Count("SELECT COUNT(*) FROM assay_run WHERE assay_id = '01' AND run_finished = 1"));
                Assert.Equal(4, instrument.Count("SELECT COUNT(*) FROM chip_data WHERE lot_id = '00001'"));
                Assert.Equal(4, instrument.Count("SELECT COUNT(*) FROM assay_run_result"));
                Assert.Equal(24, instrument.Count("SELECT COUNT(*) FROM assay_run_data"));
                Assert.Equal(800, instrument.Count("SELECT d.signal FROM assay_run_data d JOIN chip_data c ON c.chip_result_id = d.data_id " +
                    "WHERE c.chip_position = 1 AND d.lab = 1 AND d.cycle = 1"));
                Assert.Equal(new[] { e_conclusion.positive, e_conclusion.negative, e_conclusion.borderline, e_conclusion.pcr_inhibition },
                    Enumerable.Range(1, 4).Select(p => (e_conclusion)instrument.Count("SELECT result FROM chip_data WHERE chip_position = @p0", p)).ToArray());

                // The run's PDF report and LIS file are written before the results are shown.
                string run = new Database.DatabaseContext(DatabaseConfig.db_connection_string).Assay_runs.Single().Run_number;
                List<string> texts = ReportTests.PdfTexts(Path.Combine(directories.automatic_report_path, "Report-" + run + ".pdf")).Select(t => t.Trim()).ToList();
                Assert.Contains("Run number:".PadRight(20) + run, texts);
                // Each chip's result follows its analyte, Target.
                Assert.Equal(new[] { "+ POSITIVE", "- NEGATIVE", "? BORDERLINE", "! PCR INHIBITION" }, texts.Where((t, i) => i > 0 && texts[i - 1] == "Target"));
                string lis = Path.Combine(directories.automatic_lis_report_path, LISFileWriter.ParseFilename(true, instrument.Device.instrument1, run));
                string[][] lines = File.ReadAllLines(lis).Select(l => ReportTests.LisFields(l, Properties.Settings.Default.LisSeparatorChar)).ToArray();
                // A line a chip of a valid conclusion: not the PCR-inhibited chip 4.
                Assert.Equal(new[] { "1", "2", "3" }, lines.Select(l => l[4]));
                Assert.All(lines, l => Assert.Equal(run, l[1]));

                instrument.Program.Click(results, "buttonOk");
                instrument.WaitFor(DeviceStatus.STANDBY);
            }
        }

        [Fact]
        public void RunWithAnExpiredLotIsRefused()
        {
            using (SimulatedInstrument instrument = new SimulatedInstrument())
            {
                using (SqlCeConnection connection = new SqlCeConnection(DatabaseConfig.db_connection_string))
                {
                    connection.Open();
                    // A customer user (CUST_USER).
                    SqlCeCommand insert = new SqlCeCommand("INSERT INTO [user] (user_id, user_name, first_name, last_name, role_id, password, created_date, updated_date, updated_by) " +
                        "VALUES ('b0000000-0000-4000-8000-000000000002', 'nurse', 'A', 'Nurse', 'a0000000-0000-4000-8000-000000000004', @password, '2024-01-01', '2024-01-01', 'admin')", connection);
                    insert.Parameters.AddWithValue("@password", frmLogin.EncodePassword("Nurse123"));
                    insert.ExecuteNonQuery();
                }
                instrument.Program.LogIn("nurse", "Nurse123");
                SimulatedInstrument.SaveLot(ExpiredLot);
                instrument.UseTestRows(Enumerable.Range(1, 4).Select(i => new object[] { "00002000" + i + "1", 800, 1000, 0, 1000, 1000, 1000 }).ToArray());
                instrument.WaitFor(DeviceStatus.STANDBY);
                instrument.Start();

                instrument.WaitFor(DeviceStatus.CANCELLED);
                instrument.AnswerMessage(LanguageResource.GetString("expired_chips1"));
                instrument.WaitFor(DeviceStatus.STANDBY);
                Assert.Equal(0, instrument.Count("SELECT COUNT(*) FROM assay_run"));
            }
        }

        [Fact]
        public void CleaningRunEnds()
        {
            using (SimulatedInstrument instrument = new SimulatedInstrument())
            {
                instrument.Program.LogIn("admin", "Admin123");
                // A cleaning cassette: the cleaning barcode in position 1, no barcodes in 2 to 4.
                instrument.UseTestRows(new object[] { "0000300018", 0, 0, 0, 0, 0, 0 }, new object[] { "", 0, 0, 0, 0, 0, 0 },
                    new object[] { "", 0, 0, 0, 0, 0, 0 }, new object[] { "", 0, 0, 0, 0, 0, 0 });
                instrument.WaitFor(DeviceStatus.STANDBY);
                instrument.Start();

                instrument.WaitFor(DeviceStatus.CLEANING);
                instrument.AnswerMessage(LanguageResource.GetString("cleaning_successfull"));
                instrument.WaitFor(DeviceStatus.STANDBY);
                Assert.Equal(0, instrument.Count("SELECT COUNT(*) FROM assay_run"));
            }
        }

        [Fact]
        public void StoppingARunEndsIt()
        {
            using (SimulatedInstrument instrument = new SimulatedInstrument())
            {
                instrument.Program.LogIn("admin", "Admin123");
                SimulatedInstrument.SaveLot(Lot);
                instrument.UseTestRows(Enumerable.Range(1, 4).Select(i => new object[] { "00001000" + i + "1", 800, 1000, 0, 1000, 1000, 1000 }).ToArray());
                instrument.WaitFor(DeviceStatus.STANDBY);
                instrument.SetSimulatorTime("assay_run_time", 30);
                instrument.Start();

                instrument.WaitFor(DeviceStatus.RUNNING);
                // The simulator clears an earlier stop when its assay starts; it then looks for one
                // once a second. The stop is the one Cancel and the program's shutdown give.
                Thread.Sleep(1000);
                instrument.Device.break_run();
                instrument.WaitFor(DeviceStatus.CANCELLED);
                Assert.Equal(1, instrument.Count("SELECT COUNT(*) FROM assay_run WHERE run_finished = 0"));
                Assert.Equal(0, instrument.Count("SELECT COUNT(*) FROM assay_run_result"));
                // Once the message is read, the instrument heats to standby again.
                instrument.SetSimulatorTime("assay_run_time", 0);
                instrument.AnswerMessage(LanguageResource.GetString("error_stopped"));
                instrument.WaitFor(DeviceStatus.STANDBY);
            }
        }
    }
}
