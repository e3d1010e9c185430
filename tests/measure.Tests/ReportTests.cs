/*
 * Stores analytes, assays, lots and finished runs the way the program's run path would, then
 * checks the program's reports by reading the files it writes. The report types checked are
 * automatic and simple PDFs, archive and QC PDFs, raw-data XLS parts, LIS text lines, the text
 * report and the technical-support zip. StoredRuns writes the rows: AddLots inserts the reference
 * data, and Store writes a run and its chips, then reads the run back and adds readings,
 * conclusions and result rows. Most tests go through Start, which logs in, empties the report
 * folders and adds the lots before any run is stored. Results are read back from disk: WaitFor
 * polls until an output opens or a message box appears, and PdfTexts walks PDF content streams for
 * their strings.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using measure.conclusions;
using measure.Database;
using measure.LIS;
using measure.Localisation;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using PdfSharp.Pdf.IO;
using Xunit;

namespace measure.Tests
{
    /// <summary>
    /// Analytes, assays and lots on the test's database, and runs stored as the run path stores
    /// them: the run and its chips as Device2.AddNewRunToDatabase writes them, then, when the assay
    /// ends, the signals, conclusions and result rows as Device2.AssayResultHandler writes them.
    /// The report tests take these runs where runs on the simulator cannot give theirs: sample
    /// types and names, real-time lots, more readings than the shipped assays take.
    /// </summary>
    public static class StoredRuns
    {
        /// <summary>
        /// Lot ids shared by AddLots, which inserts them, and by the chips, whose Lot each Store
        /// call imports.
        /// </summary>
        public const string QualitativeLot = "10001", OneAnalyteLot = "26001", ThreeAnalyteLot = "28001", FourAnalyteLot = "22001";
        // End-point signals of a label: the first reading over the last one, less the lot's 100.
        static readonly double[] Positive = { 3000, 1000 }, Negative = { 800, 1000 }, Control = { 2000, 1000 };
        // Real-time signals of a label: the last reading over the first one, against the lot's 1.5.
        static readonly double[] Rising = { 1000, 1000, 3000 }, Flat = { 1000, 1000, 1000 };

        /// <summary>
        /// One chip's lot, sample name, sample type and readings; Store copies these into a
        /// chip_params and into result rows.
        /// </summary>
        public class Chip
        {
            public string Lot, Sample;
            public e_user_sample_type Type;
            /// <summary>
            /// Indexed Signals[label - 1][cycle - 1]; the outer length sets how many labels Store
            /// writes, and each inner length sets that label's cycle count.
            /// </summary>
            public double[][] Signals; // per label, one reading a cycle
        }

        /// <summary>
        /// Label 1 carries the result (Positive or Negative) and label 2 the control, on the
        /// qualitative lot; the sample type can differ from the signals, which is how the QC test
        /// makes its false results.
        /// </summary>
        public static Chip Qualitative(string sample, e_user_sample_type type, bool positive)
        {
            return new Chip { Lot = QualitativeLot, Sample = sample, Type = type, Signals = new[] { positive ? Positive : Negative, Control } };
        }

        /// <summary>A real-time chip whose listed labels rise; its other labels up to 5 stay flat.</summary>
        public static Chip RealTime(string lot, string sample, params int[] risingLabels)
        {
            // Label numbers are 1-based, as in risingLabels: RealTime(lot, s, 2, 5) gives Flat,
            // Rising, Flat, Flat, Rising.
            return new Chip { Lot = lot, Sample = sample, Type = e_user_sample_type.unknown_qualitative,
                Signals = Enumerable.Range(1, 5).Select(l => risingLabels.Contains(l) ? Rising : Flat).ToArray() };
        }

        static void Exec(SqlCeConnection connection, string sql, params object[] values)
        {
            SqlCeCommand command = new SqlCeCommand(sql, connection);
            for (int i = 0; i < values.Length; i++)
            {
                command.Parameters.Add(new SqlCeParameter("@p" + i, values[i]));
            }
            command.ExecuteNonQuery();
        }

        /// <summary>A qualitative lot, and real-time lots of one, three and four analytes (maps of RealTimeAssayResultParser).</summary>
        public static void AddLots()
        {
            // Opens its own connection on the configured database, so the rows are committed
            // before any DatabaseContext reads them.
            using (SqlCeConnection c = new SqlCeConnection(DatabaseConfig.db_connection_string))
            {
                c.Open();
                DateTime now = DateTime.Now;
                // Each entry gives analyte id, name and assay type; "1" is the qualitative analyte
                // and "10" the real-time ones, and Store routes chips whose Assay_type is 10 to
                // the real-time parser.
                string[][] analytes = { new[] { "701", "Bacterium Q", "1" }, new[] { "045", "Virus A", "10" }, new[] { "058", "Virus B1", "10" },
                    new[] { "056", "Virus B2", "10" }, new[] { "057", "Virus B3", "10" }, new[] { "031", "Virus C1", "10" },
                    new[] { "032", "Virus C2", "10" }, new[] { "033", "Virus C3", "10" }, new[] { "034", "Virus C4", "10" } };
                foreach (string[] a in analytes)
                {
                    // Every analyte gets the same equation and empty parameters; @p3 fills both
                    // the created and updated dates.
                    Exec(c, "INSERT INTO analyte (analyte_id, name, calculation_equation, param1, param2, assay_type, interpretation, created_date, updated_date, updated_by) " +
                        "VALUES (@p0, @p1, 'HD > 10 * 1', '', '', @p2, 0, @p3, @p3, 'test')", a[0], a[1], short.Parse(a[2]), now);
                }
                // The assay ids '71' and '32' are the ones the lots below refer to.
                Exec(c, "INSERT INTO assay (assay_id, name, created_date, updated_date, updated_by) VALUES ('71', 'Qualitative', @p0, @p0, 'test')", now);
                Exec(c, "INSERT INTO assay (assay_id, name, created_date, updated_date, updated_by) VALUES ('32', 'Real time', @p0, @p0, 'test')", now);
                // Each entry gives lot id, assay id, lot type, the hl value for every label, then
                // four analyte ids; empty strings fill unused slots, so a one-analyte lot has
                // three blanks.
                string[][] lots = { new[] { QualitativeLot, "71", "1", "100", "701", "", "", "" }, new[] { OneAnalyteLot, "32", "5", "1.5", "045", "", "", "" },
                    new[] { ThreeAnalyteLot, "32", "5", "1.5", "058", "056", "057", "" }, new[] { FourAnalyteLot, "32", "5", "1.5", "031", "032", "033", "034" } };
                // Builds 24 column names, four for each of labels 1 to 6: for label 2, ",
                // label2_hl_value, label2_low_failure_limit, label2_high_failure_limit,
                // label2_failed_limit".
                string limits = string.Join("", Enumerable.Range(1, 6).Select(l => ", label#_hl_value, label#_low_failure_limit, label#_high_failure_limit, label#_failed_limit".Replace("#", l.ToString())));
                // Supplies 24 values in the same order: each label's hl value is @p3 (the lot's
                // 100 or 1.5), its low limit is 0 and its two other limits are 1000000.
                string limitValues = string.Concat(Enumerable.Repeat(", @p3, 0, 1000000, 1000000", 6));
                foreach (string[] l in lots)
                {
                    // The value indexes skip @p3 in the fixed columns: @p0 lot, @p1 assay, @p2
                    // type, @p4 to @p7 analytes, @p8 expiration, @p9 now. The invariant culture
                    // makes "1.5" parse as 1.5 under any locale.
                    Exec(c, "INSERT INTO lot (lot_id, assay_id, lot_type, analyte_id1, analyte_id2, analyte_id3, analyte_id4, expiration_date, created_date, updated_date, updated_by" + limits + ") " +
                        "VALUES (@p0, @p1, @p2, @p4, @p5, @p6, @p7, @p8, @p9, @p9, 'test'" + limitValues + ")",
                        l[0], l[1], short.Parse(l[2]), double.Parse(l[3], System.Globalization.CultureInfo.InvariantCulture), l[4], l[5], l[6], l[7], new DateTime(2099, 12, 1), now);
                }
            }
        }

        /// <summary>Stores a finished run of the chips and returns its run number.</summary>
        public static string Store(params Chip[] chips)
        {
            // Device2.AddNewRunToDatabase
            string runNumber = DatabaseUtils.GetNextRunNumber();
            // A single timestamp fills created, started and ended; the run is first stored
            // unfinished and is marked finished in the second half.
            DateTime started = DateTime.Now;
            DatabaseContext context = new DatabaseContext(DatabaseConfig.db_connection_string);
            // A default assay_params supplies the quick EC and OC results, the OC parameters and
            // the chip table; chip i uses chip_tab[i], so a run can hold no more chips than that
            // table.
            assay_params asp = new assay_params();
            Assay_run ar = new Assay_run { Assay_run_id = Guid.NewGuid(), Created_date = started, Run_started = started, Run_ended = started, Updated_date = started,
                Operator_name = "admin", Instrument_name = "Instrument 1", Instrument_serial_number = "20000001", Run_number = runNumber, Notes = "???",
                Updated_by = "admin", Run_finished = false, Quick_ec_result = (short?)asp.qec_result, Quick_oc_result = (short?)asp.qoc_result, Oc_parameters = asp.oc_params.get_string() };
            context.Assay_runs.InsertOnSubmit(ar);
            List<result> results = new List<result>();
            for (int i = 0; i < chips.Length; i++)
            {
                chip_params cp = asp.chip_tab[i];
                // The lot is imported by id, and Start adds the lots before any test stores a run.
                cp.ImportLot(chips[i].Lot);
                cp.chip_position = (short)(i + 1);
                // Positions start at 1 and serial numbers at 10001, so the third chip is position
                // 3 with serial 10003.
                cp.chip_serial_number = (10001 + i).ToString();
                cp.defined = true;
                cp.sample_name = chips[i].Sample;
                cp.user_sample_type = chips[i].Type;
                // Each chip overwrites the run's assay id, so the run keeps the last chip's; the
                // runs stored here mix lots of only one assay.
                ar.Assay_id = cp.assay_id;
                Chip_data d = new Chip_data { Chip_result_id = Guid.NewGuid(), Assay_run_id = ar.Assay_run_id, Created_date = started, Updated_date = started, Updated_by = "admin", Notes = "" };
                cp.Export(d);
                context.Chip_datas.InsertOnSubmit(d);
                // One result for each label and cycle: a qualitative chip has 2 labels of 2
                // readings, so 4 results, named L1 and L2.
                for (int label = 1; label <= chips[i].Signals.Length; label++)
                {
                    for (int cycle = 1; cycle <= chips[i].Signals[label - 1].Length; cycle++)
                    {
                        results.Add(new result { chip = i + 1, label = label, cycle = cycle, signal = chips[i].Signals[label - 1][cycle - 1], label_name = "L" + label, valid_result = true });
                    }
                }
            }
            // The run and chips are written here so that the fresh context below finds them by run
            // number.
            context.SubmitChanges();

            // Device2.AssayResultHandler
            context = new DatabaseContext(DatabaseConfig.db_connection_string);
            Assay_run assayRun = context.Assay_runs.First(a => a.Run_number == runNumber);
            assayRun.Run_ended = DateTime.Now;
            assayRun.Run_finished = true;
            context.SubmitChanges();
            // The readings collected above are stored against the run before conclusions are
            // worked out from the same list.
            Device2.SaveResultList(assayRun, results);
            conclusion conclusion1 = new conclusion(null);
            List<pos_item> posList = new List<pos_item>();
            foreach (Chip_data c in assayRun.Chip_datas.ToList())
            {
                // Real-time chips only construct the parser, with a status callback that does
                // nothing; the object is not kept.
                if (c.Assay_type == 10)
                {
                    new RealTimeAssayResultParser(results, c, s => { });
                    continue;
                }
                // For end-point chips the parameters are rebuilt from the lot and the stored chip
                // row, with the run's assay id.
                chip_params cpm = new chip_params();
                cpm.ImportLot(c.Lot_id);
                cpm.Import(c);
                cpm.assay_id = assayRun.Assay_id;
                conclusion1.CalculateChipPositivity(results, cpm, posList, true, asp);
                // The last entry of posList is taken as this chip's conclusion; it is written to
                // the chip row and to a new result row, and these are submitted once per chip.
                posList.Last().Export(c);
                Assay_run_result r = DatabaseUtils.CreateAssayRunResult(c);
                posList.Last().Export(r);
                context.Assay_run_results.InsertOnSubmit(r);
                context.SubmitChanges();
            }
            // Runs end one after another.
            Thread.Sleep(20);
            return runNumber;
        }
    }

    /// <summary>
    /// Each fact gets its own program on a fresh database, and reads the reports back from disk.
    /// </summary>
    public class ReportTests
    {
        /// <summary>The texts of the PDF's pages, one a cell, in the order they are drawn.</summary>
        public static List<string> PdfTexts(string path)
        {
            // Import mode opens the file for reading only; every page's content is parsed, and its
            // strings are collected in content-stream order.
            List<string> texts = new List<string>();
            using (PdfDocument document = PdfReader.Open(path, PdfDocumentOpenMode.Import))
            {
                foreach (PdfPage page in document.Pages)
                {
                    Collect(ContentReader.ReadContent(page), texts);
                }
            }
            return texts;
        }

        /// <summary>
        /// Strings are kept, operators are searched through their operands and sequences through
        /// their children; numbers, names and other objects add nothing.
        /// </summary>
        static void Collect(CObject o, List<string> texts)
        {
            if (o is CString)
            {
                texts.Add(((CString)o).Value);
            }
            else if (o is COperator)
            {
                Collect(((COperator)o).Operands, texts);
            }
            else if (o is CSequence)
            {
                foreach (CObject child in (CSequence)o)
                {
                    Collect(child, texts);
                }
            }
        }

        /// <summary>
        /// Waits until the condition holds. A message box the program shows instead (no rows, an
        /// error) is closed, and fails the test with its text.
        /// </summary>
        static void WaitFor(RunningProgram program, Func<bool> done, string what)
        {
            // The condition runs on the waiting thread, while the form search runs on the UI
            // thread through OnUi. Because || short-circuits, message is set only after done() has
            // returned false. After 60000 ms the assertion fails with what.
            Form message = null;
            Assert.True(SpinWait.SpinUntil(() => done() || (message = program.OnUi(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm"))) != null, 60000), what);
            if (message != null)
            {
                // The box's text is read from its private msgbox_text field by reflection, and the
                // box is closed on the UI thread before the test fails, so the program is not left
                // blocked by it.
                object text = message.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(message);
                program.OnUi(() => { message.Close(); return 0; });
                Assert.True(false, what + ": " + text);
            }
        }

        /// <summary>The texts of the PDF once the report thread has written it.</summary>
        static List<string> WaitForPdf(RunningProgram program, string path)
        {
            // PdfTexts throws while the file is missing or only partly written; that counts as not
            // done, and the first read that succeeds supplies the result.
            List<string> texts = null;
            WaitFor(program, () =>
            {
                try { texts = PdfTexts(path); return true; }
                catch (Exception) { return false; }
            }, path);
            return texts;
        }

        /// <summary>Queues a report to the report thread, as the archives screen does.</summary>
        static void Queue(RunningProgram program, report.report_type type, query_options opt)
        {
            // The item is built with the main form and the options, with every flag false.
            program.MainForm.report_thread_obj.queue_report(new report_item(program.MainForm, opt, false, type, false, false, false, false));
        }

        /// <summary>
        /// Starts the program on a fresh database with the lots, and no reports left from another
        /// test, and logs the built-in user in, as a user does before making reports.
        /// </summary>
        static RunningProgram Start()
        {
            // Logging in comes before the folders are cleared and the lots added, and the tests
            // store their runs after Start returns.
            RunningProgram program = new RunningProgram();
            program.LogIn("admin", "Admin123");
            PrepareFolders();
            StoredRuns.AddLots();
            return program;
        }

        static void PrepareFolders()
        {
            // Deletes every file under the report path, subfolders included, but keeps the
            // folders, so each expected file name starts from an empty folder.
            Directory.GetFiles(directories.report_path, "*", SearchOption.AllDirectories).ToList().ForEach(File.Delete);
        }

        [Fact]
        public void AnAutomaticReportOfAStoredRunIsAPdfOfItsSamplesAndResults()
        {
            using (SimulatedInstrument instrument = new SimulatedInstrument())
            {
                // Folders are cleared before the run, so only this run's report files exist.
                PrepareFolders();
                instrument.Program.LogIn("admin", "Admin123");
                // Lot 00001 of the shipped qualitative assay 01 (as in DeviceTests): chips 1 and 3 positive, 2 and 4 negative.
                SimulatedInstrument.SaveLot("100001010010000000999999500000000099999900099958");
                // RunToResults leaves the results panel open; it is closed with OK at the end, and
                // the test waits for standby before the instrument is disposed.
                user_controls.AssayResultPanel results = instrument.RunToResults(
                    new object[] { "0000100011", 800, 1000, 0, 1000, 1000, 1000 },
                    new object[] { "0000100021", 200, 1000, 0, 1000, 1000, 1000 },
                    new object[] { "0000100031", 800, 1000, 0, 1000, 1000, 1000 },
                    new object[] { "0000100041", 200, 1000, 0, 1000, 1000, 1000 });
                // Single throws unless the database holds exactly one run, the one just made.
                string run = new DatabaseContext(DatabaseConfig.db_connection_string).Assay_runs.Single().Run_number;

                Assert.Equal(report.error.ok, new report().automatic_report(run, Program.TLOInstance, false, false, false));

                // The run wrote its own Report-<run>.pdf: the automatic report takes the next free name.
                List<string> texts = WaitForPdf(instrument.Program, Path.Combine(directories.automatic_report_path, "Report-" + run + "-2.pdf"));
                Assert.Contains(run, texts);
                // The sample names the sample info gives: the chips' positions.
                int chip1 = texts.IndexOf("1"), chip2 = texts.IndexOf("2");
                Assert.True(chip1 >= 0 && chip2 > chip1);
                Assert.Equal("+ " + LanguageResource.GetString("positive_conclusion"), texts[chip1 + 7]);
                Assert.Equal("- " + LanguageResource.GetString("negative_conclusion"), texts[chip2 + 7]);

                // Closing the results and waiting for standby lets the instrument finish before it
                // is disposed.
                instrument.Program.Click(results, "buttonOk");
                instrument.WaitFor(DeviceStatus.STANDBY);
            }
        }

        [Fact]
        public void TheArchivesScreenMakesAnArchiveAndAQcReportOfTwoRunsWithTheQcSummaryCounted()
        {
            using (RunningProgram program = Start())
            {
                // Run 1 has a positive patient, a positive control read negative and a negative
                // control read positive; run 2 has a negative patient and two controls read
                // positive.
                string run1 = StoredRuns.Store(
                    StoredRuns.Qualitative("Patient A", e_user_sample_type.unknown_qualitative, true),
                    StoredRuns.Qualitative("Control A+", e_user_sample_type.positive_ctrl, false),
                    StoredRuns.Qualitative("Control A-", e_user_sample_type.negative_ctrl, true));
                string run2 = StoredRuns.Store(
                    StoredRuns.Qualitative("Patient B", e_user_sample_type.unknown_qualitative, false),
                    StoredRuns.Qualitative("Control B+", e_user_sample_type.positive_ctrl, true),
                    StoredRuns.Qualitative("Control B-", e_user_sample_type.negative_ctrl, true));

                main_form main = program.MainForm;
                // The button handler is called directly on the UI thread and should show the
                // archives screen, which the next line checks.
                program.OnUi(() => { main.bt_quality_control_Click(null, null); return 0; });
                Assert.True(program.OnUi(() => main.arc.Visible));
                // Both reports are queued in one UI call; the report thread writes them in turn.
                program.OnUi(() => { main.arc.QueueReport(report.report_type.archives); main.arc.QueueReport(report.report_type.qc); return 0; });

                // Named after the report, the day as yyyyMMdd and -01, the first file of that day
                // in the emptied folder.
                string archives = Path.Combine(directories.archives_report_path, directories.archives_report + "-" + DateTime.Now.ToString("yyyyMMdd") + "-01.pdf");
                List<string> texts = WaitForPdf(program, archives);
                Assert.Contains(run1, texts);
                Assert.Contains(run2, texts);
                Assert.Contains("Patient A", texts);
                Assert.Contains("Control B-", texts);

                string qc = Path.Combine(directories.qc_report_path, directories.qc_report + "-" + DateTime.Now.ToString("yyyyMMdd") + "-01.pdf");
                texts = WaitForPdf(program, qc);
                // The QC report lists controls only, so the patient is left out.
                Assert.DoesNotContain("Patient A", texts);
                Assert.Contains("Control A+", texts);
                // Four controls: B+ accurate; A- and B-, negative controls read positive, false
                // positives; A+, a positive control read negative, a false negative.
                Assert.Equal(new[] { "1 / 4; 25%", "2 / 4; 50%", "1 / 4; 25%", "0 / 4; 0%" }, texts.Where(t => t.Contains(" / 4; ")));
            }
        }

        [Fact]
        public void ARawDataExportOfARunIsXlsPartsHoldingAllItsSignalsAlsoWhenExportedBefore()
        {
            using (RunningProgram program = Start())
            {
                // A real-time run of four chips read 4 times on 5 labels: 80 readings, more than a part holds.
                double[][] signals = Enumerable.Range(1, 5).Select(l => Enumerable.Range(1, 4).Select(c => 1000.0 * l + c).ToArray()).ToArray();
                // OneAnalyteLot is a real-time lot, so Store hands these chips to the real-time
                // parser.
                string run = StoredRuns.Store(Enumerable.Range(1, 4).Select(i => new StoredRuns.Chip { Lot = StoredRuns.OneAnalyteLot, Sample = "Patient " + i, Type = e_user_sample_type.unknown_qualitative, Signals = signals }).ToArray());
                // A row a reading: run, chip, label, cycle, signal.
                string[] stored = Enumerable.Range(1, 4).SelectMany(chip => signals.SelectMany((s, l) => s.Select((v, c) => string.Join(" ", run, chip, l + 1, c + 1, v)))).OrderBy(r => r).ToArray();
                string xls = Path.Combine(directories.raw_data_report_path, directories.raw_data_report + "-" + run + ".xls");

                for (int export = 0; export < 2; export++)
                {
                    // Overwriting earlier parts with text keeps them from opening as workbooks, so
                    // the wait below ends only once this export has written the run's file again.
                    Directory.GetFiles(directories.raw_data_report_path, "*.xls").ToList().ForEach(f => File.WriteAllText(f, "an earlier export"));
                    Queue(program, report.report_type.raw, new query_options(Program.TLOInstance));

                    // The last part is saved last, named after the run.
                    WaitFor(program, () =>
                    {
                        try { new FlexCel.XlsAdapter.XlsFile(xls); return true; }
                        catch (Exception) { return false; }
                    }, xls);
                    // Each part: title, header, then a row a reading.
                    List<string> rows = new List<string>();
                    // Every .xls in the folder is read, including files left by the first pass, so
                    // each must have been rewritten by this export.
                    foreach (string part in Directory.GetFiles(directories.raw_data_report_path, "*.xls"))
                    {
                        FlexCel.XlsAdapter.XlsFile file = new FlexCel.XlsAdapter.XlsFile(part);
                        // Row 2 is the header, and its fifth column is the signal heading.
                        Assert.Equal(LanguageResource.GetString("report_signal"), file.GetCellValue(2, 5));
                        // Rows from 3 onward are read until column 1 is empty, 100 rows at most,
                        // joining five columns as the expected rows do.
                        rows.AddRange(Enumerable.Range(3, 100).TakeWhile(r => file.GetCellValue(r, 1) != null).Select(r => string.Join(" ", Enumerable.Range(1, 5).Select(c => file.GetCellValue(r, c)))));
                    }
                    Assert.Equal(stored, rows.OrderBy(r => r));
                }
            }
        }

        /// <summary>The fields of a LIS line: each quoted, between separators.</summary>
        public static string[] LisFields(string line, char separator)
        {
            // The line must start with separator then quote, and end with quote then separator;
            // with '|', |"a"|"b"| yields a and b.
            Assert.True(line.StartsWith(separator + "\"") && line.EndsWith("\"" + separator), line);
            return line.Substring(2, line.Length - 4).Split(new[] { "\"" + separator + "\"" }, StringSplitOptions.None);
        }

        [Fact]
        public void AFinishedRunsLisFileHasALineAChipInTheLineVersionOfItsAnalytesAndTheArchivesScreenExportsThem()
        {
            // The shared default settings are saved here and restored in finally, because the test
            // changes them.
            Properties.Settings settings = Properties.Settings.Default;
            char separator = settings.LisSeparatorChar;
            bool auto = settings.LisAutoEnabled;
            string folder = settings.LisExportFolder;
            // A fresh temporary folder keeps the export copies apart from any other files.
            string exportFolder = Path.Combine(Path.GetTempPath(), "lis-" + Guid.NewGuid());
            Directory.CreateDirectory(exportFolder);
            try
            {
                using (RunningProgram program = Start())
                {
                    settings.LisSeparatorChar = '|';
                    settings.LisAutoEnabled = true;
                    settings.LisExportFolder = exportFolder;
                    string endPoint = StoredRuns.Store(
                        StoredRuns.Qualitative("Patient Q1", e_user_sample_type.unknown_qualitative, true),
                        StoredRuns.Qualitative("Patient Q2", e_user_sample_type.unknown_qualitative, false));
                    string realTime = StoredRuns.Store(
                        StoredRuns.RealTime(StoredRuns.OneAnalyteLot, "Patient R1", 2, 5),
                        StoredRuns.RealTime(StoredRuns.ThreeAnalyteLot, "Patient R3", 1, 5),
                        StoredRuns.RealTime(StoredRuns.FourAnalyteLot, "Patient R4", 1, 2));

                    List<string> messages = new List<string>();
                    Dictionary<string, string[]> lines = new Dictionary<string, string[]>();
                    foreach (string run in new[] { endPoint, realTime })
                    {
                        // The instrument number 20000001 appears as the third field of each line;
                        // errors would be added to messages, which must stay empty. The file in
                        // the automatic LIS folder is checked against its copy in the export
                        // folder.
                        new LISRunningAssay(run, 20000001, messages.Add).HandleLisReporting();
                        string file = Path.Combine(directories.automatic_lis_report_path, "LIS-A-0001-" + run + ".txt");
                        lines[run] = File.ReadAllLines(file);
                        Assert.Equal(lines[run], File.ReadAllLines(Path.Combine(exportFolder, Path.GetFileName(file))));
                    }
                    Assert.Empty(messages);

                    // v1 (end-point, 18 fields), v3 (one analyte, 10), v4 (three, 20), v2 (four, 25).
                    string[][] fields = lines[endPoint].Concat(lines[realTime]).Select(l => LisFields(l, '|')).ToArray();
                    Assert.Equal(new[] { 18, 18, 10, 20, 25 }, fields.Select(f => f.Length));
                    // The fields start with sample, run, instrument, lot, a count and the analyte
                    // names.
                    Assert.Equal(new[] { "Patient Q1", endPoint, "20000001", StoredRuns.QualitativeLot, "1", "Bacterium Q" }, fields[0].Take(6));
                    Assert.Equal(new[] { "Patient R4", realTime, "20000001", StoredRuns.FourAnalyteLot, "3", "Virus C1", "Virus C2", "Virus C3", "Virus C4" }, fields[4].Take(9));

                    // The archives screen exports the lines of all runs to one file of the day.
                    main_form main = program.MainForm;
                    // The export ends with a message box; once it is closed, the test waits up to
                    // 30 s for the export thread to stop before reading the file.
                    program.OnUi(() => { main.arc.StartLisExport(false); return 0; });
                    Form done = program.WaitForForm(f => f.GetType().Name == "MessageBoxForm");
                    program.OnUi(() => { done.Close(); return 0; });
                    Assert.True(SpinWait.SpinUntil(() => !program.OnUi(() => main.arc.IsExportAlive()), 30000));
                    // The day's file holds both runs' lines, in run order, the same as their
                    // single files.
                    Assert.Equal(lines[endPoint].Concat(lines[realTime]),
                        File.ReadAllLines(Path.Combine(exportFolder, "LIS-D-" + DateTime.Now.ToString("yyyyMMdd") + "-01.txt")));
                }
            }
            finally
            {
                // Settings are restored and the temporary folder deleted, even when an assertion
                // failed.
                settings.LisSeparatorChar = separator;
                settings.LisAutoEnabled = auto;
                settings.LisExportFolder = folder;
                Directory.Delete(exportFolder, true);
            }
        }

        [Fact]
        public void TheTextReportOfARunListsItsChipsResultsAndIsSavedAsTheRunsSimplePdf()
        {
            using (RunningProgram program = Start())
            {
                string run = StoredRuns.Store(
                    StoredRuns.Qualitative("Patient 1", e_user_sample_type.unknown_qualitative, true),
                    StoredRuns.Qualitative("Patient 2", e_user_sample_type.unknown_qualitative, false));
                Assay_run assayRun = new DatabaseContext(DatabaseConfig.db_connection_string).Assay_runs.First(a => a.Run_number == run);

                // Each line is a list of cells; they are joined and end-trimmed to compare whole
                // lines.
                List<List<string>> lines = TextReportParser.GetResultsAsStringLists(assayRun);
                string[] text = lines.Select(l => string.Join("", l).TrimEnd()).ToArray();
                // Run labels are padded to 20 characters and chip labels to 22.
                Assert.Contains("Run number:".PadRight(20) + run, text);
                int chip1 = Array.IndexOf(text, "Sample name:".PadRight(22) + "Patient 1"), chip2 = Array.IndexOf(text, "Sample name:".PadRight(22) + "Patient 2");
                // A chip's result line is four lines below its sample name; blank cells are
                // dropped, leaving analyte, conclusion and value.
                Assert.Equal(new[] { "Bacterium Q", "+ POSITIVE", "100" }, lines[chip1 + 4].Select(f => f.Trim()).Where(f => f != ""));
                Assert.Equal(new[] { "Bacterium Q", "- NEGATIVE", "-15" }, lines[chip2 + 4].Select(f => f.Trim()).Where(f => f != ""));
                // The run holds two chips, and position 4 still gets a line, marked NO DATA.
                Assert.Contains("Chip position:".PadRight(22) + "4  (NO DATA)", text);

                // After a run the lines go to the run's simple PDF report: the table rows cell by
                // cell, the others whole.
                string pdf = Path.Combine(directories.automatic_report_path, "Report-" + run + ".pdf");
                // Lines of five cells are expected in the PDF cell by cell, and other lines as one
                // string; blanks are dropped from both sides.
                ucDevice2.SaveAutomaticReport(pdf, lines);
                Assert.Equal(lines.SelectMany(l => l.Count == 5 ? l : new List<string> { string.Join("", l) }).Select(t => t.Trim()).Where(t => t != ""),
                    PdfTexts(pdf).Select(t => t.Trim()).Where(t => t != ""));
            }
        }

        [Fact]
        public void TheTechnicalSupportZipHoldsTheDeviceNamesTheLogsAndTheRunLogs()
        {
            using (RunningProgram program = Start())
            {
                // A log file, and a run's log zipped into the run logs as the device panel zips it after a run.
                string log = Path.Combine(directories.log_path, "report-test.log");
                File.WriteAllText(log, "log");
                // The run log is written, and then zipped into the run logs folder; the old zip is
                // deleted first so the new one starts from no file.
                string runLog = Path.Combine(directories.log_path, "N--20261214-01--run.txt");
                File.WriteAllText(runLog, "run log");
                string runZip = Path.Combine(directories.assay_run_log_path, "0--20261214-01--run.zip");
                File.Delete(runZip);
                utils.ZipFileWriter.CreateZipFile(runZip, runLog, "ZIP_PASSWORD_PLACEHOLDER");
                try
                {
                    // The returned message names the zip it wrote.
                    string message = new report().SendLogsToTechnicalSupport(Program.TLOInstance);

                    string zip = Directory.GetFiles(directories.tech_support_report_path, "*.zip").Single();
                    Assert.Contains(Path.GetFileName(zip), message);
                    using (ICSharpCode.SharpZipLib.Zip.ZipFile file = new ICSharpCode.SharpZipLib.Zip.ZipFile(zip))
                    {
                        // Backslashes become slashes, so GetFileName yields the bare file name
                        // whatever separator the entry uses.
                        string[] names = file.Cast<ICSharpCode.SharpZipLib.Zip.ZipEntry>().Select(e => Path.GetFileName(e.Name.Replace('\\', '/'))).ToArray();
                        Assert.Contains(directories.device_name_map + "-01.txt", names);
                        Assert.Contains(Path.GetFileName(log), names);
                        Assert.Contains(Path.GetFileName(runZip), names);
                    }
                }
                finally
                {
                    // Only the files this test made are removed, even if the checks fail.
                    File.Delete(runZip);
                    File.Delete(log);
                }
            }
        }
    }
}
