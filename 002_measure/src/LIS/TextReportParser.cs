/*
 * Builds the plain-text results report of one assay run. The constructor creates and builds an
 * LISReport for a run number. GetRows finds one chip position's field list in that report and
 * slices out a column using start-and-length pairs chosen by the row's field count. The static
 * formatters print a banner and the run details, then, for chip positions 1 to 4, the sample
 * details and the Analytes, Results, Values and QC-results columns side by side.
 * GetResultsAsStringLists keeps each output line as a list of fragments, and GetResultsAsString
 * joins them into text.
 */
using Belnetor.DatabaseMiner;
using measure.Database;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace measure.LIS
{

    public class TextReportParser
    {

        /// <summary>
        /// Ordinals are field positions within a chip's report row, so ChipPosition reads field 4.
        /// </summary>
        public enum LISHeaderTitle
        {
            SampleName,
            RunNumber,
            InstrmentSerial,
            LotId,
            ChipPosition
        }

        /// <summary>
        /// Ordinals index the column maps, so this order must match the order of the pairs in
        /// columnMap1 and GetV2ColumnMap.
        /// </summary>
        public enum LISColumnTitle
        {
            Header,
            Analytes,
            Results,
            ShortResults,
            Params,
            Values,
            QC_results
        }

        static readonly int chipPositionIndex = (int)LISHeaderTitle.ChipPosition;

        /// <summary>
        /// The four printed columns, in the same order as the maxWidths arrays that pad them.
        /// </summary>
        static readonly LISColumnTitle[] reportColumns = { LISColumnTitle.Analytes, LISColumnTitle.Results, LISColumnTitle.Values, LISColumnTitle.QC_results };
        /// <summary>
        /// Each pair is a start field and a field count, used for rows of exactly 18 fields. Header
        /// spans fields 0 to 4, and each later column spans two fields.
        /// </summary>
        static readonly int[][] columnMap1 = { new int[] { 0, 5 }, new int[] { 5, 2 }, new int[] { 7, 2 }, new int[] { 9, 2 }, new int[] { 11, 2 }, new int[] { 13, 2 }, new int[] { 15, 2 } };

        /// <summary>
        /// Header spans five fields, and each of the five following columns spans analyteCount
        /// fields, laid end to end; then an empty Params pair is inserted. For analyteCount 3 this
        /// gives Analytes {5,3}, Results {8,3}, ShortResults {11,3}, Params {0,0}, Values {14,3}
        /// and QC_results {17,3}.
        /// </summary>
        static int[][] GetV2ColumnMap(int analyteCount)
        {
            var map = new int[6][].ToList();
            map[0] = new int[] { 0, 5 }; // Analytes
            for (int i = 1; i < map.Count; i++) map[i] = new int[] { map[i - 1][0] + map[i - 1][1], analyteCount };
            // Insert shifts the last two pairs up one slot so the array lines up with the
            // LISColumnTitle ordinals. GetRange with length zero then gives Params no entries.
            map.Insert((int)LISColumnTitle.Params, new int[2]); // Zero length array for params
            return map.ToArray();
        }

        LISReport lis;

        /// <summary>
        /// The report is built at once for this single run number, so GetReport and GetRows only
        /// read the finished result.
        /// </summary>
        public TextReportParser(string runNumber)
        {
            var req = new GEDatabaseAdapter();
            req.AddRunNumbers(new string[] { runNumber });
            var report_time = DateTime.Now;
            lis = new LISReport(req, DatabaseConfig.db_connection_string, false);
            lis.ConstructReport();
        }

        public string[] GetReport()
        {
            return lis.Report;
        }

        public string[] GetRows(LISColumnTitle col, int chipPosition)
        {
            var fail = new string[0];
            // A missing report, or a chip position with no row, gives an empty array instead of an
            // error.
            if (lis == null || lis.IsReportEmpty) return fail;

            // The chip position field is compared as text, so it must hold the plain integer, such
            // as "2".
            var chipReport = lis.ReportStrings.FirstOrDefault(l => l[chipPositionIndex] == (chipPosition).ToString());
            if (chipReport == null) return fail;

            // The field count decides the layout. Exactly 18 fields use the fixed map; any other
            // count is read as five header fields plus five equal columns, so 25 fields give 4
            // analytes.
            var cm = chipReport.Count == 18 ? columnMap1 : GetV2ColumnMap((chipReport.Count - 5) / 5);
            var startIndex = cm[(int)col][0];
            var length = cm[(int)col][1];

            var rV = (chipReport.ToList().GetRange(startIndex, length)).ToArray();
            UpperCaseResults(col, rV);
            AddParams(col, rV, chipPosition);

            return rV;
        }

        /// <summary>
        /// Only the Values column changes. It fetches the same chip's Params slice; that call does
        /// not recurse further, because Params is ignored here. Each non-empty parameter is
        /// appended to the value at the same index after padding to four characters, so "12" with
        /// "x" becomes "12  [x]". Under the 18-field map Params has two entries; under the variable
        /// map it has none.
        /// </summary>
        private void AddParams(LISColumnTitle col, string[] values, int chipPosition) {
            if (col == LISColumnTitle.Values) {
                string[] rows = GetRows(LISColumnTitle.Params, chipPosition);
                for(int i = 0; i < rows.Length; i++) {
                    if(rows[i].Length > 0) {
                        values[i] = values[i].PadRight(4) + "[" + rows[i] + "]";
                    }
                }
            }
        }

        private void UpperCaseResults(LISColumnTitle col, string[] results) {
            if (col == LISColumnTitle.Results) {
                for(int i = 0; i < results.Length; i++) results[i] = results[i].ToUpper();
            }
        }

        public static string GetResultsAsString(Assay_run assayRun)
        {
            return GetResultsAsString(GetResultsAsStringLists(assayRun));
        }

        /// <summary>
        /// Writes one line per inner list and joins its fragments with no separator.
        /// </summary>
        public static string GetResultsAsString(List<List<string>> stringLists) {

            var results = new StringWriter();

            stringLists.ForEach(l => results.WriteLine(String.Join("", l.ToArray())));

            return results.ToString();
        }

        /// <summary>
        /// Gives the same layout as GetResultsAsStringLists but writes straight to a StringWriter.
        /// </summary>
        public static string GetResultsAsString2(Assay_run assayRun)
        {
            var maxWidths = new int[] {22, 20, 22, 0};
            var parser = new TextReportParser(assayRun.Run_number);
            
            var results = new StringWriter();

            var h = "=========================================================================";
            var w = 20;
            results.WriteLine(h);
            results.WriteLine("             *** ZALVIVO - GENOMERA CDX - PCR RESULTS *** ");
            results.WriteLine(h);

            results.WriteLine();
            results.WriteLine("Date:".PadRight(w) + assayRun.Run_ended.ToString("dd.MM.yyyy HH:mm"));
            results.WriteLine("Run number:".PadRight(w) + assayRun.Run_number);
            results.WriteLine("Operator:".PadRight(w) + assayRun.Operator_name);
            results.WriteLine("Instrument name:".PadRight(w) + assayRun.Instrument_name);
            results.WriteLine("Instrument serial:".PadRight(w) + assayRun.Instrument_serial_number);
            results.WriteLine();
            results.WriteLine(h);

            // Preferred solution, each chip area separately
            
            for (int index = 0; index < 4; index++) { 

                // Chip positions 1 to 4 are always printed. A position without chip data gets "(NO
                // DATA)" on the same line and then a separator.
                results.Write("Chip position:".PadRight(maxWidths[0]) + (index+1).ToString());
                var chipData = assayRun.Chip_datas.FirstOrDefault(d => d.Chip_position == index+1);
                if(chipData == null) {
                    results.WriteLine("  (NO DATA)");
                    results.WriteLine(h);
                    continue;
                }
                results.WriteLine("");

                results.WriteLine("Sample name:".PadRight(maxWidths[0]) + chipData.Sample_name);
                results.WriteLine("Chip serial:".PadRight(maxWidths[0]) + chipData.Chip_serial_number);
                results.WriteLine("Lot number:".PadRight(maxWidths[0]) + chipData.Lot_id);
                // With isV2Report set true, the Values header is always written, matching the four
                // columns printed below.
                bool isV2Report = true;
                for (int col_i = 0; col_i < reportColumns.Length; col_i++) {
                    if (reportColumns[col_i] == LISColumnTitle.Values && !isV2Report)
                        continue;
                    results.Write(reportColumns[col_i].ToString().Replace('_', '-').PadRight(maxWidths[col_i]));
                }
                results.WriteLine();
                            
                var cols = new List<string[]>();
                reportColumns.ToList().ForEach(col => cols.Add(parser.GetRows(col, index + 1)));
                
                // Rows run to the longest column. A column that has run out is filled with spaces
                // of its own width, and the last width of 0 adds none.
                var cntMax = cols.Max(c => c.Length);
                for (int row = 0; row < cntMax; row++)
                {
                    for (int col = 0; col < cols.Count; col++)
                    {
                        if (cols[col].Length > row)
                        {
                            results.Write(cols[col][row].PadRight(maxWidths[col]));
                        }
                        else
                        {
                            results.Write("".PadRight(maxWidths[col]));
                        }
                    }
                    results.WriteLine();
                }
                results.WriteLine(h);
            }

            return results.ToString();
        }

        /// <summary>
        /// Appends s to the current line and then starts a new one. A list built this way therefore
        /// ends in an empty line list, which GetResultsAsString prints as a trailing blank line.
        /// </summary>
        static void WriteLine(List<List<string>> sList, string s) {
            Write(sList, s);
            sList.Add(new List<string>());
        }

        static void Write(List<List<string>> sList, string s) {
            // The first fragment creates the first line, so Write also works on an empty list.
            if(sList.Count == 0) sList.Add(new List<string>());
            sList.Last().Add(s);
        }

        public static List<List<string>> GetResultsAsStringLists(Assay_run assayRun)
        {
            var maxWidths = new int[] {22, 20, 22, 0};
            var parser = new TextReportParser(assayRun.Run_number);
            
            var results = new List<List<string>>();

            var h = "==========================================================================";
            var w = 20;
            WriteLine(results, h);
            WriteLine(results, "             *** ZALVIVO - GENOMERA CDX - PCR RESULTS *** ");
            WriteLine(results, h);

            WriteLine(results, "");
            WriteLine(results, "Date:".PadRight(w) + assayRun.Run_ended.ToString("dd.MM.yyyy HH:mm"));
            WriteLine(results, "Run number:".PadRight(w) + assayRun.Run_number);
            WriteLine(results, "Operator:".PadRight(w) + assayRun.Operator_name);
            WriteLine(results, "Instrument name:".PadRight(w) + assayRun.Instrument_name);
            WriteLine(results, "Instrument serial:".PadRight(w) + assayRun.Instrument_serial_number);
            WriteLine(results, "");
            WriteLine(results, h);

            // Preferred solution, each chip area separately
            
            for (int index = 0; index < 4; index++) { 

                // The line is left open, so either "(NO DATA)" or the following empty WriteLine
                // finishes it.
                Write(results, "Chip position:".PadRight(maxWidths[0]) + (index+1).ToString());
                var chipData = assayRun.Chip_datas.FirstOrDefault(d => d.Chip_position == index+1);
                if(chipData == null) {
                    WriteLine(results, "  (NO DATA)");
                    WriteLine(results, h);
                    continue;
                }
                WriteLine(results, "");

                WriteLine(results, "Sample name:".PadRight(maxWidths[0]) + chipData.Sample_name);
                WriteLine(results, "Chip serial:".PadRight(maxWidths[0]) + chipData.Chip_serial_number);
                WriteLine(results, "Lot number:".PadRight(maxWidths[0]) + chipData.Lot_id);
                bool isV2Report = true;
                for (int col_i = 0; col_i < reportColumns.Length; col_i++) {
                    if (reportColumns[col_i] == LISColumnTitle.Values && !isV2Report)
                        continue;
                    Write(results, reportColumns[col_i].ToString().Replace('_', '-').PadRight(maxWidths[col_i]));
                }
                WriteLine(results, "");
                            
                var cols = new List<string[]>();
                reportColumns.ToList().ForEach(col => cols.Add(parser.GetRows(col, index + 1)));
                
                var cntMax = cols.Max(c => c.Length);
                for (int row = 0; row < cntMax; row++)
                {
                    for (int col = 0; col < cols.Count; col++)
                    {
                        if (cols[col].Length > row)
                        {
                            Write(results, cols[col][row].PadRight(maxWidths[col]));
                        }
                        else
                        {
                            Write(results, "".PadRight(maxWidths[col]));
                        }
                    }
                    WriteLine(results, "");
                }
                WriteLine(results, h);
            }

            return results;
        }
        
        /// <summary>
        /// Picks the first finished run created after a fixed cutoff that has a chip with result
        /// value 1 and the given first analyte name; First throws when no run matches. It prints
        /// the report rows to the debug output and passes the list form to
        /// ucDevice2.SaveAutomaticReport with a .pdf file name.
        /// </summary>
        public static void Main() {
            var db = new DatabaseContext(DatabaseConfig.db_connection_string);
            var r = db.Assay_runs;
            var run = (
                from _r in r
                where
                (_r.Run_finished == true
                && _r.Created_date > new DateTime(2015, 1, 1))
                && _r.Chip_datas.Any(cd => (int?)cd.Result == (int?)((short)1) && cd.Assay_run_results.First().Analyte1_name == "Norovirus GII")
                select _r
            ).First();
            
            var parser = new TextReportParser(run.Run_number);
            parser.lis.Report.ToList().ForEach(s => System.Diagnostics.Debug.WriteLine(s));

            ucDevice2.SaveAutomaticReport("test.pdf", GetResultsAsStringLists(run));
        }
    }
}
