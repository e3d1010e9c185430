/*
 * Checks the database miner against the small SQL Server Compact database that MinerDatabase
 * builds: the main form's test query, the ExcelParser sheet, CreateExcel's table export and the
 * GEDatabaseAdapter filters. xUnit creates one MinerDatabase for the MinerTests class and disposes
 * it after the last test, so every test reads the same rows. The expected values in chipSignals
 * are worked out from the fixture's signals, leak factor and lot cutoffs, so changing the fixture
 * data means recomputing them.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Belnetor.DatabaseMiner;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace measure.Tests
{
    /// <summary>
    /// A small database with the tables and column types the miner reads: three runs on one
    /// instrument (leak factor 13107/65535 * 1000/2000 = 0.1) and one lot (cutoffs 150, 120, 80).
    /// Run 12-01 has two whole chips, 12-02 one whole chip and one with only five rows, 12-03 is
    /// not finished.
    /// </summary>
    public sealed class MinerDatabase : IDisposable
    {
        /// <summary>
        /// The field's name File hides System.IO.File inside this class, which is why Dispose
        /// spells out the namespace.
        /// </summary>
        public readonly string File = Path.Combine(Path.GetTempPath(), "miner-" + Guid.NewGuid() + ".sdf");
        // As the database picker builds it.
        public string ConnectionString { get { return "Data Source = " + File + " ; Password = secret"; } }

        public MinerDatabase()
        {
            using (SqlCeConnection connection = new SqlCeConnection(ConnectionString))
            {
                connection.Open();
                Exec(connection, @"CREATE TABLE device (serial_number nvarchar(100) PRIMARY KEY, params nvarchar(4000));
                    CREATE TABLE lot (lot_id nvarchar(10) PRIMARY KEY, analyte_id1 nvarchar(10), label1_hl_value float, label2_hl_value float, label3_hl_value float);
                    CREATE TABLE analyte (analyte_id nvarchar(10) PRIMARY KEY, name nvarchar(80));
                    CREATE TABLE assay_run (assay_run_id uniqueidentifier PRIMARY KEY, run_number nvarchar(20) NOT NULL, instrument_name nvarchar(80) NOT NULL,
                        run_started datetime NOT NULL, run_ended datetime NOT NULL, run_finished bit, instrument_serial_number nvarchar(100));
                    CREATE TABLE chip_data (chip_result_id uniqueidentifier, assay_run_id uniqueidentifier, chip_position smallint NOT NULL,
                        sample_name nvarchar(150) NOT NULL, lot_id nvarchar(10), PRIMARY KEY (chip_result_id, assay_run_id));
                    CREATE TABLE assay_run_result (result_id uniqueidentifier, assay_run_id uniqueidentifier, PRIMARY KEY (result_id, assay_run_id));
                    CREATE TABLE assay_run_data (assay_run_id uniqueidentifier NOT NULL, data_id uniqueidentifier, Chi int, Lab int, Cycle int, Signal float, label_name nvarchar(10));");
                Exec(connection, "INSERT INTO device VALUES (@p0, @p1)", "GE000001",
                    "<InstrumentParameters><FlashCount FlashcountEu=\"1000\" FlashcountTb=\"2000\" /><LeakageTbEu value=\"13107\" /></InstrumentParameters>");
                // The cutoffs 150, 120 and 80 belong to eu, fam and tb. The expected ratios
                // subtract them divided by 100.
                Exec(connection, "INSERT INTO lot VALUES (@p0, @p1, @p2, @p3, @p4)", "L1", "A1", 150.0, 120.0, 80.0);
                Exec(connection, "INSERT INTO analyte VALUES (@p0, @p1)", "A1", "MRSA");
                Guid run1 = Run(connection, "12-01", 10, true), run2 = Run(connection, "12-02", 11, true), run3 = Run(connection, "12-03", 12, false);
                Chip(connection, run1, 1, "S1", 10000, 4000, 8000, 5000, 2005, 1003);
                Chip(connection, run1, 2, "S2", 12000, 6000, 9000, 3000, 3005, 1505);
                Chip(connection, run2, 1, "S3", 11000, 5000, 7000, 7000, 1005, 2005);
                // Only five signals are given, so the tb den row is missing. This is the chip the
                // miner leaves out as invalid.
                Chip(connection, run2, 3, "S4", 11000, 5000, 7000, 7000, 1005);
                Chip(connection, run3, 1, "S5", 10000, 4000, 8000, 5000, 2005, 1003);
            }
        }

        static void Exec(SqlCeConnection connection, string sql, params object[] values)
        {
            // Parameters are named p0, p1 and so on by position to match the @p placeholders, so
            // values must be passed in placeholder order.
            SqlCeCommand command = new SqlCeCommand(sql) { Connection = connection };
            command.Parameters.AddRange(values.Select((v, i) => new SqlCeParameter("p" + i, v)).ToArray());
            command.ExecuteNonQuery();
        }

        static Guid Run(SqlCeConnection connection, string runNumber, int day, bool finished)
        {
            Guid id = Guid.NewGuid();
            // Every run is on GE000001, named Left, and lasts one hour from 10:00 on the given
            // January 2012 day. This makes 12-03, on the 12th, the newest run.
            Exec(connection, "INSERT INTO assay_run VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                id, runNumber, "Left", new DateTime(2012, 1, day, 10, 0, 0), new DateTime(2012, 1, day, 11, 0, 0), finished, "GE000001");
            return id;
        }

        // Signals in the order eu, fam, tb, each cycle 1 (hyb) then cycle 2 (den).
        static void Chip(SqlCeConnection connection, Guid run, short position, string sample, params double[] signals)
        {
            // Each chip gets a chip_data row and an assay_run_result row with the same id, then
            // one assay_run_data row per signal. For index i, Lab is i / 2 + 1, the label is eu,
            // fam or tb by i / 2, and Cycle is i % 2 + 1; for example, i = 3 is Lab 2, fam, cycle
            // 2.
            Guid id = Guid.NewGuid();
            Exec(connection, "INSERT INTO chip_data VALUES (@p0, @p1, @p2, @p3, @p4)", id, run, position, sample, "L1");
            Exec(connection, "INSERT INTO assay_run_result VALUES (@p0, @p1)", id, run);
            for (int i = 0; i < signals.Length; i++)
                Exec(connection, "INSERT INTO assay_run_data VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                    run, id, (int)position, i / 2 + 1, i % 2 + 1, signals[i], new[] { "eu", "fam", "tb" }[i / 2]);
        }

        public void Dispose()
        {
            System.IO.File.Delete(File);
        }
    }

    public class MinerTests : IClassFixture<MinerDatabase>
    {
        // eu hyb/den (leak corrected), fam hyb/den, tb hyb/den, eu hyb/den uncorrected, eu/fam/tb ratio less cutoff
        static readonly double[][] chipSignals = {
            new double[] { 9799, 3899, 8000, 5000, 2005, 1003, 10000, 4000, 1.013, 0.4, 1.199 },
            new double[] { 11699, 5849, 9000, 3000, 3005, 1505, 12000, 6000, 0.5, 1.8, 1.197 },
            new double[] { 10899, 4799, 7000, 7000, 1005, 2005, 11000, 5000, 0.771, -0.2, -0.299 },
        };
        readonly MinerDatabase db;

        public MinerTests(MinerDatabase db)
        {
            this.db = db;
            // The miner opens empty.xls by relative path, from its own folder.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        }

        [Fact]
        public void MainFormOpensAndItsTestQueryFillsTheTextBox()
        {
            // The miner reads its connection string from a static field on its internal Program
            // class, so the test sets it through reflection before the query runs.
            Type program = typeof(MainForm).Assembly.GetType("Belnetor.DatabaseMiner.Program");
            program.GetField("connectionString").SetValue(null, db.ConnectionString);
            using (MainForm form = new MainForm())
            {
                form.Show();
                typeof(MainForm).GetMethod("testButton_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
                string[] lines = ((TextBox)typeof(MainForm).GetField("textBox1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form))
                    .Text.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                // The chip with five rows is left out as invalid.
                Assert.Equal("ROW COUNT: 3", lines[0]);
                // Each line after the count is one chip, split on '|'. The run number comes first,
                // and the eleven chipSignals values start at index 2.
                string[][] rows = lines.Skip(1).Select(l => l.Split('|')).ToArray();
                Assert.Equal(new[] { "12-01", "12-01", "12-02" }, rows.Select(r => r[0]));
                // For the first chip, eu hyb is 10000 − 0.1 × tb hyb 2005 = 9799.5, expected as
                // 9799, and 9799 / 3899 − 1.5 gives the eu ratio 1.013. Fam gives 8000 / 5000 −
                // 1.2 = 0.4, and tb gives 2005 / 1003 − 0.8 = 1.199.
                for (int chip = 0; chip < 3; chip++)
                    for (int i = 0; i < 11; i++)
                        Assert.Equal(chipSignals[chip][i], double.Parse(rows[chip][2 + i]), 3);
            }
        }

        [Fact]
        public void ExcelParserWritesOneColumnPerRun()
        {
            string file = Path.Combine(Path.GetTempPath(), "signals-" + Guid.NewGuid() + ".xls");
            new ExcelParser(file, new GEDatabaseAdapter(), db.ConnectionString);
            ISheet sheet;
            using (FileStream stream = File.OpenRead(file))
                sheet = new HSSFWorkbook(stream).GetSheetAt(0);
            File.Delete(file);
            // cell takes one-based row and column numbers and returns null when the row or the
            // cell was never created. The Assert.Null checks rely on this.
            Func<int, int, ICell> cell = (row, col) => sheet.GetRow(row - 1)?.GetCell(col - 1);

            // Sample names in the chip positions' rows, then the run header in rows 5 to 10.
            Assert.Equal(new[] { "S1", "S2", "GE000001", "L1", "**********", "12-01", "Left", "**********" },
                new[] { 1, 2, 5, 6, 7, 8, 9, 10 }.Select(r => cell(r, 1).StringCellValue));
            // Column 2 is run 12-02. Its position 3 chip, S4, is the invalid one, so row 3 stays
            // empty, and there is no third column for 12-03.
            Assert.Equal(new[] { "S3", "12-02" }, new[] { 1, 8 }.Select(r => cell(r, 2).StringCellValue));
            Assert.Null(cell(3, 2));
            Assert.Null(cell(1, 3));
            // Six signals a chip from row 11 + 6 * (position - 1): tb, fam, eu (leak corrected), hyb then den.
            int[] order = { 4, 5, 2, 3, 0, 1 };
            // Chip position 1 fills rows 11 to 16 and position 2 fills rows 17 to 22. In column 2,
            // the rows for position 3, 23 to 28, stay empty.
            for (int i = 0; i < 6; i++)
            {
                Assert.Equal(chipSignals[0][order[i]], cell(11 + i, 1).NumericCellValue);
                Assert.Equal(chipSignals[1][order[i]], cell(17 + i, 1).NumericCellValue);
                Assert.Equal(chipSignals[2][order[i]], cell(11 + i, 2).NumericCellValue);
                Assert.Null(cell(23 + i, 2));
            }
        }

        [Fact]
        public void CreateExcelWritesTheTableCellsFromTheFirstRowAndFitsTheColumns()
        {
            DataTable table = new DataTable();
            table.Columns.Add("run_number");
            table.Columns.Add("Signal", typeof(double));
            table.Rows.Add("a run number longer than a column", 9799.5);
            table.Rows.Add("12-02", DBNull.Value);
            // The path has no extension. CreateExcel adds .xls, so the file is opened and deleted
            // under that name.
            string file = Path.Combine(Path.GetTempPath(), "table-" + Guid.NewGuid());
            MainForm.CreateExcel(table, file);
            ISheet sheet;
            using (FileStream stream = File.OpenRead(file + ".xls"))
                sheet = new HSSFWorkbook(stream).GetSheetAt(0);
            File.Delete(file + ".xls");

            Assert.Equal("a run number longer than a column", sheet.GetRow(0).GetCell(0).StringCellValue);
            Assert.Equal(9799.5, sheet.GetRow(0).GetCell(1).NumericCellValue);
            Assert.Equal("12-02", sheet.GetRow(1).GetCell(0).StringCellValue);
            // A DBNull value becomes a blank cell, not a zero or text.
            Assert.Equal(CellType.Blank, sheet.GetRow(1).GetCell(1).CellType);
            // About 32 characters wide, times the 1.5 adjustment CreateExcel asks for.
            Assert.True(sheet.GetColumnWidth(0) > 1.5 * 30 * 256);
        }

        [Fact]
        public void AdapterFiltersSelectTheRunsAskedFor()
        {
            // runs builds a fresh adapter for each case, applies one filter, and returns sorted
            // run:sample pairs, so the query's row order does not matter.
            Func<Action<GEDatabaseAdapter>, string> runs = filter =>
            {
                GEDatabaseAdapter adapter = new GEDatabaseAdapter();
                adapter.AddColumn("assay_run.run_number");
                adapter.AddColumn("chip_data.sample_name");
                filter(adapter);
                return string.Join(",", adapter.GetTable(db.ConnectionString).Rows.Cast<DataRow>().Select(r => r["run_number"] + ":" + r["sample_name"]).OrderBy(s => s));
            };

            // Unfiltered, the result still includes S4, the five-row chip, but no chip from 12-03.
            Assert.Equal("12-01:S1,12-01:S2,12-02:S3,12-02:S4", runs(a => { }));
            Assert.Equal("12-02:S3,12-02:S4", runs(a => a.AddRunNumbers(new[] { "12-02" })));
            // The newest finished run, through the derived table that keeps the name assay_run.
            Assert.Equal("12-02:S3,12-02:S4", runs(a => { a.SetTopAssayCount(1); a.SetTopAssysWhere("run_finished = 1"); }));
            // Without the finished condition, the newest run is 12-03, whose chip never appears,
            // so the result is empty.
            Assert.Equal("", runs(a => a.SetTopAssayCount(1)));
            // The bounds of noon on the 10th and noon on the 11th leave only 12-02, which started
            // at 10:00 on the 11th.
            Assert.Equal("12-02:S3,12-02:S4", runs(a => { a.AddMinMaxRunDate(new DateTime(2012, 1, 10, 12, 0, 0), true); a.AddMinMaxRunDate(new DateTime(2012, 1, 11, 12, 0, 0), false); }));
            // Sample names match regardless of case: s4 finds S4.
            Assert.Equal("12-02:S4", runs(a => a.AddSampleNames(new[] { "s4" })));
            // This filter returns every chip of any run that contains the named sample.
            Assert.Equal("12-02:S3,12-02:S4", runs(a => a.AddFullRunSampleNames(new[] { "s4" })));
        }
    }
}
