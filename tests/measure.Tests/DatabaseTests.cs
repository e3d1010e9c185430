/*
 * Runs the program's startup update, login, run numbering and archive filter against a new
 * database per test. Each test object makes its database in the field initializer. Dispose logs
 * the static user out and removes the install folder and the database file, so no state carries
 * into the next test. UpdateDatabase reaches the program's private startup routine by reflection;
 * WriteInstallFiles feeds it assay and analyte files, and InstalledNames reads back what it
 * stored. NewRun builds run rows that the run-number and filter tests insert directly.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Reflection;
using measure.conclusions;
using measure.Database;
using measure.Localisation;
using Xunit;

namespace measure.Tests
{
    /// <summary>
    /// The program's database layer on a fresh database made from the build's schema (one per
    /// test, deleted after it).
    /// </summary>
    public class DatabaseTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own database file.
        /// </summary>
        readonly string database = RunningProgram.NewDatabase();

        public void Dispose()
        {
            // UserCredentials is static; without this logout, a role acquired in one test would
            // carry into the next.
            UserCredentials.logout();
            // The parent of the assay install folder goes with all it holds; tests that wrote no
            // install files leave nothing to delete.
            if (Directory.Exists(Path.GetDirectoryName(directories.assayInstallPath)))
                Directory.Delete(Path.GetDirectoryName(directories.assayInstallPath), true);
            File.Delete(database);
        }

        static string UpdateDatabase()
        {
            // Returns the startup routine's report: the list of installed names, or an empty
            // string when nothing was installed.
            return (string)typeof(Program).GetMethod("UpdateDatabase", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        /// <summary>An assay file and an analyte file in their install folders, written as the assay manager exports them.</summary>
        static void WriteInstallFiles(string assayName, string analyteName, DateTime updated)
        {
            // Rows are built in detached tables only to be exported. Id 91 names the assay file
            // and 991 the analyte file, and updated fills the dates that decide whether the
            // installer takes a file.
            Directory.CreateDirectory(directories.assayInstallPath);
            Directory.CreateDirectory(directories.analyteInstallPath);
            db.assayRow assayRow = new db.assayDataTable().AddassayRow("91", assayName, "", "<assay />", updated, updated, "test");
            new assay(DatabaseConfig.db_connection_string, null).save_assay_to_xml_file(Path.Combine(directories.assayInstallPath, "91.as"), assayRow);
            db.analyteRow analyteRow = new db.analyteDataTable().AddanalyteRow("991", analyteName, "S1", "", "", updated, updated, "test", 1, 1, 0, "", "", "");
            new analyte(DatabaseConfig.db_connection_string).save_to_xml_file(Path.Combine(directories.analyteInstallPath, "991.an"), analyteRow);
        }

        static string InstalledNames()
        {
            string assayName, analyteName;
            // Both lookups must succeed; the names are joined as "assay, analyte" for comparison.
            Assert.Equal(assay.error.ok, new assay(DatabaseConfig.db_connection_string, null).get_assay_name("91", out assayName));
            Assert.Equal(analyte.error.ok, new analyte(DatabaseConfig.db_connection_string).get_analyte_name("991", out analyteName));
            return assayName + ", " + analyteName;
        }

        /// <summary>A run as Device2.AddNewRunToDatabase makes it, its end time at its start.</summary>
        static Assay_run NewRun(string runNumber, DateTime started, bool finished)
        {
            return new Assay_run { Assay_run_id = Guid.NewGuid(), Assay_id = "98", Run_number = runNumber, Created_date = started,
                Run_started = started, Run_ended = started, Updated_date = started, Operator_name = "admin", Instrument_name = "GE",
                Instrument_serial_number = "12345678", Notes = "???", Updated_by = "admin", Run_finished = finished, Oc_parameters = "" };
        }

        [Fact]
        public void StartupUpdatesAFreshDatabaseAndInstallsTheAssayAndAnalyteFiles()
        {
            // The schema text before the update, compared with the text after it.
            string schema = (string)RunningProgram.Scalar("SELECT group_concat(sql, ';') FROM sqlite_master");
            WriteInstallFiles("Test assay", "Test analyte", new DateTime(2020, 1, 1));

            // A name is starred when it is installed for the first time; a replacement, as in the
            // next test, is listed plain.
            Assert.Equal(LanguageResource.GetString("database_update_successful") + ":\r\nAnalytes: Test analyte*\r\nAssays: Test assay*", UpdateDatabase());

            // The schema is at the v3 widths: the migrations changed nothing.
            Assert.Equal(schema, RunningProgram.Scalar("SELECT group_concat(sql, ';') FROM sqlite_master"));
            Assert.Equal(3L, Convert.ToInt64(RunningProgram.Scalar("SELECT db_version FROM configuration")));
            // The demo lot is present after the first update.
            Assert.Equal(1L, Convert.ToInt64(RunningProgram.Scalar("SELECT COUNT(*) FROM lot WHERE lot_id = @p0", conclusion.demoLotId)));
            Assert.Equal("Test assay, Test analyte", InstalledNames());
        }

        [Fact]
        public void InstallersTakeOnlyNewOrNewerFilesAndTheDemoLotStays()
        {
            // Files dated 2020 go in first. The same files again give an empty report; files dated
            // 2021 replace them; files dated 2019 are older and are skipped, so the 2021 names
            // stay.
            WriteInstallFiles("Old assay", "Old analyte", new DateTime(2020, 1, 1));
            UpdateDatabase();

            // The next start finds the same files: nothing is installed, the demo lot is kept.
            Assert.Equal("", UpdateDatabase());
            Assert.Equal(1L, Convert.ToInt64(RunningProgram.Scalar("SELECT COUNT(*) FROM lot WHERE lot_id = @p0", conclusion.demoLotId)));

            WriteInstallFiles("New assay", "New analyte", new DateTime(2021, 1, 1));
            Assert.Equal(LanguageResource.GetString("database_update_successful") + ":\r\nAnalytes: New analyte\r\nAssays: New assay", UpdateDatabase());
            Assert.Equal("New assay, New analyte", InstalledNames());

            WriteInstallFiles("Older assay", "Older analyte", new DateTime(2019, 1, 1));
            Assert.Equal("", UpdateDatabase());
            Assert.Equal("New assay, New analyte", InstalledNames());
        }

        [Fact]
        public void AUserLogsInByNameInAnyCaseAndEncodedPasswordAndAWrongPasswordGetsNoRole()
        {
            string connection = DatabaseConfig.db_connection_string;
            // The name matches in any case and comes back as the stored "admin"; the password is
            // compared in its encoded form.
            UserCredentials.AcquireRole("ADMIN", frmLogin.EncodePassword("Admin123"), connection);
            Assert.Equal(UserCredentials.role.BELNETOR_ADMIN, UserCredentials.userRole);
            Assert.Equal("admin", UserCredentials.userName);
            Assert.Equal(UserCredentials.roleID, new user(null).find_user("Admin").role_id);

            // After that login, a wrong password or name gets no role, in the user editor and in the login.
            Assert.Equal(UserCredentials.role.NO_ROLE, UserCredentials.get_role_in_edit_user("admin", frmLogin.EncodePassword("admin123"), connection));
            // A failed AcquireRole also clears the role left by the earlier success.
            UserCredentials.AcquireRole("admin", frmLogin.EncodePassword("admin123"), connection);
            Assert.Equal(UserCredentials.role.NO_ROLE, UserCredentials.userRole);
            Assert.Equal(UserCredentials.role.NO_ROLE, UserCredentials.get_role("nobody", frmLogin.EncodePassword("Admin123"), connection));
        }

        [Fact]
        public void RunNumbersCountOnThroughTheDayPastTheStoredRunsAndRestartOnANewDay()
        {
            // A run number is the date as yyyyMMdd, a hyphen and a two-digit count; each call
            // takes the next one.
            string today = DateTime.Now.ToString("yyyyMMdd");
            Assert.Equal(today + "-01", DatabaseUtils.GetNextRunNumber());
            Assert.Equal(today + "-02", DatabaseUtils.GetNextRunNumber());

            DatabaseContext context = DatabaseConfig.GetNewContext();
            // A stored run numbered 07 moves the count past it, so the next is 08 and not 03.
            context.Assay_runs.InsertOnSubmit(NewRun(today + "-07", DateTime.Now, true));
            context.SubmitChanges();
            Assert.Equal(today + "-08", DatabaseUtils.GetNextRunNumber());

            // A counter left from an earlier day starts again from the day's stored runs.
            RunningProgram.Scalar("UPDATE counter SET counter_date = '2020-01-01 10:00:00', counter_number = 50");
            Assert.Equal(today + "-08", DatabaseUtils.GetNextRunNumber());
        }

        /// <summary>
        /// The archive screen's "last N runs" filter (the range runs from the oldest to the newest
        /// of them), and its QC variant, which counts only runs with a control result.
        /// </summary>
        [Fact]
        public void TheLastRunsFilterSelectsTheNewestFinishedRuns()
        {
            DatabaseContext context = DatabaseConfig.GetNewContext();
            DateTime now = DateTime.Now;
            for (int i = 1; i <= 4; i++)
            {
                // Run i starts i - 5 hours from now, so run 1 is the oldest and run 4 the newest.
                Assay_run run = NewRun("20200101-0" + i, now.AddHours(i - 5), true);
                context.Assay_runs.InsertOnSubmit(run);
                // Runs 1 and 3 hold a control chip (passed, failed), run 2 a sample (no QC result), run 4 an electronic check.
                short qc = (short)(i == 1 ? e_qc_result.QC_passed : i == 2 ? e_qc_result.QC_no_result : e_qc_result.QC_failed);
                context.Chip_datas.InsertOnSubmit(new Chip_data { Chip_result_id = Guid.NewGuid(), Assay_run_id = run.Assay_run_id, Chip_position = 1, Sample_name = "",
                    Sample_type = (short)(i == 4 ? e_sample_type.electronic_control : e_sample_type.unknown), Qc_result = qc, Created_date = now, Updated_date = now, Updated_by = "admin" });
            }
            context.SubmitChanges();
            string first, last;
            // QC variant: the three newest runs with a control result are 1, 3 and 4, so the range
            // runs from 01 to 04 and passes over run 2.
            assay_run.GetLatestNRunNumbers(3, out first, out last, true);
            Assert.Equal("20200101-01 20200101-04", first + " " + last);
            // The two newest with a result are 3 and 4.
            assay_run.GetLatestNRunNumbers(2, out first, out last, true);
            Assert.Equal("20200101-03 20200101-04", first + " " + last);

            List<SqlCeParameter> parameters;
            // The archive screen's filter, built as a WHERE clause and appended to the query; with
            // run_amount 2 it keeps the two newest runs.
            string where = new query_options(null) { scope = true, last_runs = true, run_amount = 2 }.where_string(null, false, out parameters, report.report_type.raw);
            using (SqlCeConnection connection = new SqlCeConnection(DatabaseConfig.db_connection_string))
            {
                connection.Open();
                SqlCeDataReader reader = new SqlCeCommand("SELECT run_number FROM assay_run" + where + " ORDER BY run_number", connection).ExecuteReader();
                List<string> selected = new List<string>();
                while (reader.Read())
                    selected.Add(reader.GetString(0));
                Assert.Equal(new[] { "20200101-03", "20200101-04" }, selected);
            }
        }
    }
}
