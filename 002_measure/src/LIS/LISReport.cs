/*
 * Builds a LIS export from database run results: the constructor adds filters and the column list
 * to a shared database adapter, and ConstructReport fetches one table and turns each row into a
 * list of quoted, separator-delimited text elements. For each row, the first adapter in
 * adapterList that accepts the row is bound to it. The Parse* methods then append elements to the
 * shared lineElements list in a fixed order. The finished line must contain exactly as many
 * elements as its LisFormat value, or LisLengthException is raised. The result is held in memory
 * and can be written to a file once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using measure.LIS.AnalyteAdaptors;
using measure.conclusions;
using measure.Localisation;
using Belnetor.DatabaseMiner;
using measure.Database;
using System.Text;
using System.Diagnostics;

namespace measure.LIS
{
    class OutputTester
    {

    }

	/// <summary>
	/// One instance produces one report: ConstructReport may run only once, and the per-row state
	/// in currentLISAdapter, currentLisFormat and lineElements is overwritten for every row.
	/// </summary>
	public class LISReport
	{
		private string connectionString;
		/// <summary>
		/// Stays null until ConstructReport finishes. A report that was stopped early becomes an
		/// empty array, not null.
		/// </summary>
		private string[] report;
        /// <summary>
        /// Chosen anew for each row by SelectLISAdapter. The adapter instances come from
        /// adapterList and are reused, so each holds only the row it was last bound to.
        /// </summary>
        private AnalyteLisAdapter currentLISAdapter;
        /// <summary>
        /// Elements of the line being built. Every Parse* method appends to this list, so the order
        /// of calls in ConstructReport fixes the column order.
        /// </summary>
        private List<string> lineElements;
        /// <summary>
        /// Called with the exception and the partly built elements when a row fails. Returning true
        /// drops that row and continues; false, or no handler, rethrows and aborts the whole
        /// report.
        /// </summary>
        public Func<Exception, List<string>, bool> lineExceptionHandler;
        private DataTable dataTable;
        /// <summary>
        /// Keeps the element list of each accepted row, in the same order as the formatted lines in
        /// report.
        /// </summary>
        private List<List<String>> reportStrings;
        public int totalRowCount;
        public int currentRowCount;
        /// <summary>
        /// Read once per row. When set during construction, the loop stops and the report is
        /// emptied instead of holding a partial result.
        /// </summary>
        public bool requestStop;

        public DataTable DataTable { get { return this.dataTable; } }
        public List<List<String>> ReportStrings { get { return this.reportStrings; } }

        GEDatabaseAdapter assayAdapter = new GEDatabaseAdapter();
        /// <summary>
        /// Order matters: SelectLISAdapter takes the first adapter whose IsApplicableTo accepts the
        /// row, so an earlier adapter wins over a later one that would also match.
        /// </summary>
        private List<AnalyteLisAdapter> adapterList = new List<AnalyteLisAdapter>( new AnalyteLisAdapter[] { new IndependentAnalyteLisAdapter(), new TriplexAnalyteLisAdapter(), new QualitativeAnalyteLisAdapter(), new EitherPositiveAnalyteLisAdapter(), new RealTimeAnalyteLisAdapter() });
        /// <summary>
        /// Copied verbatim as the first five elements of every line; a null value becomes an empty
        /// string.
        /// </summary>
        private string[] unparsedReportColumns = new string[] { "sample_name", "run_number", "instrument_serial_number", "lot_id", "chip_position" };

		/// <summary>
		/// Columns requested from the database adapter; the parsers read the rows by the part after
		/// the table prefix, such as "result2" or "analyte1_name".
		/// </summary>
		public static readonly string[] columnNames = new string[] {
            "chip_data.sample_name",            //0
            "assay_run.run_number",             //1
            "assay_run.instrument_serial_number",   //2
            "chip_data.lot_id",                     //3
            "chip_data.chip_position",              //4
            "assay_run_result.analyte1_name",       //5
            "assay_run_result.analyte2_name",       //6
            "assay_run_result.analyte3_name",       //7
            "assay_run_result.analyte4_name",       //8
            "assay_run_result.analyte5_name",       //9
            "assay_run_result.analyte6_name",       //10
            "chip_data.result"  ,		            //11
            "chip_data.result2"  ,                  //12
            "chip_data.result3"  ,                  //13
            "chip_data.result4"  ,                  //14
            "chip_data.result5"  ,                  //15
            "chip_data.result6"  ,                  //16
            "analyte1.param1"   ,                   //17
            "analyte1.param2"   ,                   //18
            "assay_run_result.label1_value"     ,   //19
            "assay_run_result.label2_value"     ,   //20
            "assay_run_result.label3_value"     ,   //21
            "assay_run_result.label4_value"     ,   //22
            "assay_run_result.label5_value"     ,   //23
            "assay_run_result.label6_value"     ,   //24
            "analyte1.assay_type",                  //25
            "analyte1.interpretation",              //26
            "chip_data.user_sample_type",           //27
            "chip_data.user_sample_type2",          //28
            "chip_data.user_sample_type3",          //29
            "chip_data.user_sample_type4",          //30
            "chip_data.user_sample_type5",          //31
            "chip_data.user_sample_type6",          //32
            "chip_data.qc_result",                  //33
            "chip_data.qc_result2",                 //34
            "chip_data.qc_result3",                 //35
            "chip_data.qc_result4",                 //36
            "chip_data.qc_result5",                 //37
            "chip_data.qc_result6",                  //38
            "assay_run_result.ct1", 
            "assay_run_result.ct2", 
            "assay_run_result.ct3", 
            "assay_run_result.ct4", 
            "assay_run_result.ct5", 
            "assay_run_result.ct6", 
			"chip_data.chip_result_id"  // 45
		};
        static readonly e_user_sample_type[] qcTypes = { e_user_sample_type.positive_ctrl, e_user_sample_type.negative_ctrl };
        /// <summary>
        /// Each value is the exact number of elements a line in that format must have (read through
        /// GetLISFormatLength): v1 is 18, v2 is 25, v3 is 10 and v4 is 20.
        /// </summary>
        public enum LisFormat
        {
            v1 = 8 * 2 + 2,
            v2 = 3 * 6 + 7,
            v3 = 10,
            v4 = 2 * 5 + 10
        }

        LisFormat currentLisFormat = LisFormat.v1;

        /// <summary>
        /// Filters are added to the caller's adapter instance, replacing the one made by the field
        /// initializer, so that adapter should not be shared with another report.
        /// </summary>
        public LISReport(GEDatabaseAdapter assayAdapter, string connectionString, bool onlyValidConclusions)
		{
			this.connectionString = connectionString;
			this.assayAdapter = assayAdapter;
			this.assayAdapter.AddAssayTypes( new short[] { 1, 4, 9, 10 } );

			// When true, only rows with the listed chip result values are fetched; when false, the
			// chip result is not filtered.
			if ( onlyValidConclusions )
			{
				this.assayAdapter.AddChipResult1Types( new short[] { 1, 2, 3 } );
			}

			// Add column names to fetch
			this.assayAdapter.AddColumns( columnNames );
		}

        public LISReport(GEDatabaseAdapter assayAdapter, string connectionString)
            : this(assayAdapter, connectionString, true)
        { }

        private static assay_params.assay_type GetAssayType(DataRow dataRow)
        {
            return (assay_params.assay_type)(short)dataRow["assay_type"];
        }

        private assay_params.assay_type GetAssayType()
        {
            return (assay_params.assay_type)(short)currentLISAdapter.dataRow["assay_type"];
        }

        /// <summary>
        /// Selects parser for a run inspecting its assay parameters.
        /// </summary>
        /// <param name="dataRow"></param>
        private void SelectLISAdapter(DataRow dataRow)
        {
            // List<T>.Find returns null when no adapter applies; ConstructReport then skips the
            // row.
            currentLISAdapter = adapterList.Find(adapter => adapter.IsApplicableTo(dataRow));
            if (currentLISAdapter == null)
            {
                return;
            }

            // The adapter keeps the row so that its ShortResults, ResultValues and ConclusionText
            // read this row's data.
            currentLISAdapter.dataRow = dataRow;
        }

        public static int GetLISFormatLength(LisFormat f)
        {
            return (int)f;
        }

        public static int GetLISFormatLength(DataRow d)
        {
            return GetLISFormatLength( GetLISFormat( d ) );
        }

        /// <summary>
        /// Any assay that is not real-time uses v1. For real-time assays the format follows the
        /// count of named analytes: 1 gives v3, 2 gives v1, 3 gives v4 and 4 gives v2; any other
        /// count throws.
        /// </summary>
        public static LisFormat GetLISFormat(DataRow d)
        {
            if (GetAssayType(d) != assay_params.assay_type.real_time) { return LisFormat.v1; }
            var analytes = new string[DatabaseConfig.channelCount];
            
            // The analytes array only sets how many channels are checked. A DBNull name renders as
            // an empty string, so unnamed channels are not counted; names "A", "B" and two empty
            // ones give 2, which means v1.
            var analytesWithName = analytes.Select((s, i) => d["analyte#_name".Replace("#", (i + 1).ToString())]).Count(o => o != null && o.ToString().Length > 0);
            if (analytesWithName == 1) { return LisFormat.v3; }
            if (analytesWithName == 2) { return LisFormat.v1; }
            if (analytesWithName == 3) { return LisFormat.v4; }
            if (analytesWithName == 4) { return LisFormat.v2; }
            throw new Exception("Unsupported number of analytes.");
        }
        
        /// <summary>
        /// analyteIndex is 1-based, and 0 is rejected. An empty or DBNull cell yields null instead
        /// of a conclusion.
        /// </summary>
        public static e_conclusion? GetAnalyteResult( DataRow dataRow, int analyteIndex)
        {
            if (analyteIndex == 0)
            {
                throw new Exception("Illegal analyte index.");
            }
            var raw = dataRow[DatabaseUtils.Replace2("result#", analyteIndex)];
            if (raw != null && raw.ToString() != "")
            {
                // The cell must hold a boxed short; unboxing directly to int would throw, hence
                // the two casts.
                return (e_conclusion)(int)(short)raw;
            }
            return null;
        }

        public static e_qc_result? GetAnalyteQCResult(DataRow dataRow, int analyteIndex)
        {
            if (analyteIndex == 0)
            {
                throw new Exception("Illegal analyte index.");
            }
            var raw = dataRow[DatabaseUtils.Replace2("qc_result#", analyteIndex)];
            if (raw != null && raw.ToString() != "")
            {
                return (e_qc_result)(int)(short)raw;
            }
            return null;
        }

        public static e_user_sample_type? GetAnalyteUserSampleType(DataRow dataRow, int analyteIndex)
        {
            if (analyteIndex == 0)
            {
                throw new Exception("Illegal analyte index.");
            }
            var raw = dataRow[DatabaseUtils.Replace2("user_sample_type#", analyteIndex)];
            if (raw != null && raw.ToString() != "")
            {
                return (e_user_sample_type)(int)(short)raw;
            }
            return null;
        }

        /// <summary>
        /// Real-time rows get one element per channel whose conclusion is positive, negative,
        /// borderline or failed. The conclusion is mapped to its symbol and then to the matching
        /// entry in IndependentAnalyteLisAdapter.sConclusions. Other assays always get exactly two
        /// conclusion texts from the adapter.
        /// </summary>
        private void ParseLongResults()
        {
            var isRealTime = GetAssayType() == assay_params.assay_type.real_time;
            if (isRealTime)
            {
                for (int i = 0; i < DatabaseConfig.channelCount; i++)
                {
                    var analyteConclusion = GetAnalyteResult(currentLISAdapter.dataRow, i + 1);
                    if (!analyteConclusion.HasValue)
                    {
                        continue;
                    }
                    if (RealTimeAssayResultParser.IsPositive(analyteConclusion) ||
                        RealTimeAssayResultParser.IsNegative(analyteConclusion) ||
                        analyteConclusion == e_conclusion.borderline ||
                        analyteConclusion == e_conclusion.failed)
                    {
                        var sc = AnalyteLisAdapter.ConclusionToSymbol(analyteConclusion.Value);
                        // First throws if no entry carries the symbol, and the row then goes to
                        // lineExceptionHandler.
                        var cc =  IndependentAnalyteLisAdapter.sConclusions.First(c=>c.symbolString== sc);
						// The element is the entry's result target followed by its localized
						// conclusion text.
						lineElements.Add(cc.resultTarget[0] +Localisation.LanguageResource.GetString(cc.conclusionRawText[0]));
                    }
                }
            }
            else
            {
                lineElements.Add(currentLISAdapter.ConclusionText.GetText(0));
                lineElements.Add(currentLISAdapter.ConclusionText.GetText(1));
            }
        }

        private void ParseShortResults()
        {
            currentLISAdapter.ShortResults.ToList().ForEach(s=> {
                lineElements.Add(s);
            });
        }

        private string GetQCString(e_user_sample_type userSampleType)
        {
            switch (userSampleType)
            {
                case e_user_sample_type.negative_ctrl:
                    return "-QC";
                case e_user_sample_type.positive_ctrl:
                    return "+QC";
                default:
                    return "";
            }
        }

        private string GetQCPass(e_qc_result qcResult)
        {
            switch (qcResult)
            {
                case e_qc_result.QC_passed:
                    return "PASS";
                case e_qc_result.QC_failed:
                    return "FAIL";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Walks every channel. Positive and negative controls with a QC result add "+QC" or "-QC"
        /// followed by "PASS" or "FAIL". An unknown qualitative sample adds an empty element. In
        /// v1, an undefined second channel adds one placeholder, so the line keeps its fixed width.
        /// </summary>
        private void ParseQCResults()
        {
            for (int i = 0; i < DatabaseConfig.channelCount; i++)
            {
                var userSampleType = GetAnalyteUserSampleType(currentLISAdapter.dataRow, i + 1);
                if (!userSampleType.HasValue)
                {
                    continue;
                }
                if ((userSampleType == e_user_sample_type.positive_ctrl || userSampleType == e_user_sample_type.negative_ctrl))
                {
                    var qcResult = GetAnalyteQCResult(currentLISAdapter.dataRow, i + 1);
                    if (!qcResult.HasValue)
                    {
                        // A control without a stored QC result adds nothing for this channel, and
                        // the v1 placeholder check below is also skipped.
                        continue;
                    }
                    lineElements.Add(GetQCString(userSampleType.Value) + GetQCPass(qcResult.Value));
                }
                if (userSampleType == e_user_sample_type.unknown_qualitative)
                {
                    lineElements.Add("");
                }
                if (currentLisFormat == LisFormat.v1)
                {
                    if (userSampleType == e_user_sample_type.not_defined && i == 1)
                    {
                        lineElements.Add("");
                    }
                }
            }
        }
     
        /// <summary>
        /// Appends each channel's analyte name unless it is empty or equals the previous element.
        /// Consecutive duplicates are therefore collapsed: names "MRSA", "MRSA" add one element.
        /// </summary>
        private void ParseAnalyteNames()
        {
            var assayType = (assay_params.assay_type)(short)currentLISAdapter.dataRow["assay_type"];

            for (int i = 0; i < DatabaseConfig.channelCount; i++)
            {
                var name = currentLISAdapter.dataRow["analyte#_name".Replace("#", (i + 1).ToString())];
                if (name != null && name.ToString() != "" && name.ToString() != lineElements.Last())
                {
                    lineElements.Add(name.ToString());
                }
                else if (name != null && (name.ToString() == "" || name.ToString() == lineElements.Last()))
                {
                    // For non-real-time assays, a missing or repeated second name still adds an
                    // empty element, so that these lines keep two name slots.
                    if (i == 1 && assayType != assay_params.assay_type.real_time )
                        lineElements.Add("");
                }
            }
            
        }

        /// <summary>
        /// Only v1 lines carry the two parameter columns; other formats add nothing here.
        /// </summary>
        private void ParseParamNames()
        {
            if (currentLisFormat != LisFormat.v1)
            {
                return;
            }
            for (int i = 0; i < 2; i++)
            {
                var param = currentLISAdapter.dataRow["param#".Replace("#", (i + 1).ToString())];

                if (param != null && param.ToString() != "")
                {
                    // Only the text before the first '/' is kept; an empty or DBNull parameter
                    // adds an empty element.
                    lineElements.Add(param.ToString().Split('/')[0]);
                }
                else
                {
                    lineElements.Add("");
                }
            }
        }

        private void ParseResultsValues()
        {
            currentLISAdapter.ResultValues.ToList().ForEach(s => 
            {
                lineElements.Add(s);
            });
        }

        public bool IsReportEmpty
        {
            get
            {
                return (report == null || report.Length == 0);
            }
        }

        /// <summary>
        /// Handles rows whose line is a single warning. This applies when the main conclusion is
        /// PCR inhibition, or when every column whose name starts with "result" is DBNull, failed
        /// or not defined. It appends "! " and the upper-cased localized text, pads with empty
        /// elements to the format length, and returns true so that ConstructReport skips the other
        /// parsers.
        /// </summary>
        private bool ParseInhAndFail()
        {
            var analytefailed = currentLISAdapter.dataRow.Table.Columns.Cast<DataColumn>()
                .Where(c => c.ColumnName.StartsWith("result"))
                .All(
                    c => 
                        currentLISAdapter.dataRow[c] == DBNull.Value 
                        || (short)currentLISAdapter.dataRow[c] == (short)e_conclusion.failed
                        || (short)currentLISAdapter.dataRow[c] == (short)e_conclusion.not_defined
                );



            var conclusion = (e_conclusion)(short)currentLISAdapter.dataRow["result"];
            if (conclusion == e_conclusion.pcr_inhibition || analytefailed)
            {
                var str = conclusion == e_conclusion.pcr_inhibition 
                    ? LanguageResource.GetString("pcr_inhibition_conclusion_report") 
                    : LanguageResource.GetString("failed_conclusion");
                str = "! " + str.ToUpper();
                lineElements.Add(str);

                // Example for v1 (18 elements): 5 fixed columns, 2 analyte names and the warning
                // make 8, so 10 empty elements are appended.
                var leftCount = GetLISFormatLength(currentLISAdapter.dataRow) - lineElements.Count;
                for (int i = 0; i < leftCount; i++)
                {
                    lineElements.Add("");
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fetches the filtered table with one database call, then builds one line per row.
        /// totalRowCount and currentRowCount track progress.
        /// </summary>
        public void ConstructReport()
		{
			// A second call throws, so the report can be built only once per instance.
			if (report != null)
			{
				throw new ApplicationException("Report already constructed.");
			}
			dataTable = assayAdapter.GetTable(connectionString);

			totalRowCount = dataTable.Rows.Count;
			currentRowCount = 0;
			// The stop flag is cleared here, so a stop request has effect only once construction
			// has started.
			requestStop = false;

			List<string> reportData = new List<string>();
            reportStrings = new List<List<string>>();

            var s = new Stopwatch();
		    {
			    for (int rowCounter = 0; rowCounter < dataTable.Rows.Count; rowCounter++)
                {
                    try
                    {
                        if (requestStop)
                        {
                            // A stop request discards the rows already built, and the report
                            // becomes empty.
                            reportData = new List<string>(); // return empty because we cannot return null..
                            break;
                        }
                        s.Restart();
                        lineElements = new List<string>();
                        SelectLISAdapter(dataTable.Rows[rowCounter]);
                        // Determined before the null check, so a real-time row with an unsupported
                        // analyte count throws here even when no adapter applies.
                        currentLisFormat = GetLISFormat(dataTable.Rows[rowCounter]);
                        if (currentLISAdapter == null)
                        {
                            continue;
                        }

                        for (int i = 0; i < unparsedReportColumns.Length; i++)
                        {
                            lineElements.Add(dataTable.Rows[rowCounter][unparsedReportColumns[i]]?.ToString() ?? "");
                        }

                        // Order is fixed: the fixed columns, then names, then either the warning
                        // line or conclusions, short results, parameters, values and QC. Changing
                        // it changes column positions.
                        ParseAnalyteNames();
                        if (!ParseInhAndFail())
                        {
                            ParseLongResults();
                            ParseShortResults();
                            ParseParamNames();
                            ParseResultsValues();
                            ParseQCResults();
                            // v1 lines end with one trailing empty element.
                            if (currentLisFormat == LisFormat.v1)
                            {
                                lineElements.Add("");
                            }
                        }
                        var separator = Properties.Settings.Default.LisSeparatorChar;
                        // Every element is quoted and the line starts and ends with the separator;
                        // with ';' and elements a, b the line is ;"a";"b";.
                        var outputString = separator + "\"" + string.Join("\"" + separator + "\"", lineElements) + "\"" + separator;
                        // A line of the wrong length is not stored; the exception goes to the
                        // handler below like any other row failure.
                        if (lineElements.Count != GetLISFormatLength(currentLisFormat))
                        {
                            throw new LisLengthException("LIS length exception:" + outputString);
                        }
                        reportStrings.Add(lineElements);
                        reportData.Add( outputString);
                        s.Stop();
                    }
                    catch (Exception e)
                    {
                        // When the handler accepts the failure, the row is left out of both report
                        // and reportStrings.
                        if (lineExceptionHandler != null && lineExceptionHandler(e, lineElements))
                        {
                            // ok
                        }
                        else
                        {
                            throw;
                        }
                    }
                    currentRowCount++;
                }
            }
			this.report = reportData.ToArray();
        }

        /// <summary>
        /// Writes nothing and only logs when ConstructReport has not run.
        /// </summary>
        public void WriteToFile(string path)
        {
            if (this.report == null)
            {
                Program.LogError("Write LIS to file failed: Report is null.");
                return;
            }
            // The lines go to a side file first, and the target is overwritten only after the
            // complete content has been written; the side file is removed afterwards.
            var tempPath = path + ".tmp";
            System.IO.File.WriteAllLines(tempPath, this.report);
            System.IO.File.Copy(tempPath, path, true);
            System.IO.File.Delete(tempPath);
        }

		public string[] Report { get { return report; } }

		public class LisLengthException : Exception
		{
			public LisLengthException( string message ) : base (message) { }
		}

		public static void Test1()
		{
			GEDatabaseAdapter testOperation = new GEDatabaseAdapter();
			testOperation.AddAnalyteNames( new string[] { "MRSA", "Mec" } );
			testOperation.AddLotIds( new string[] { "21332", "12211" } );
			testOperation.AddOperatorNames( new string[] { "operator_a", "operator_b", "operator_c" } );
			testOperation.AddSampleNames( new string[] { "PTC" } );
			testOperation.AddChipPositions( new short[] { 2, 3 } );
			testOperation.AddUserSampleTypes( new short[] { 5, 10 } );
			testOperation.AddMinMaxRunDate( new DateTime( 2011, 5, 12 ), true );
			testOperation.AddMinMaxRunDate( DateTime.Now, false );
			testOperation.AddColumn( "*" );
		}

        public static void TestSpeed()
        {
            Stopwatch stopWatch = new Stopwatch();

            LISReport report = new LISReport(
                new GEDatabaseAdapter(),
                DatabaseConfig.db_connection_string,
                false
                );
            stopWatch.Restart();
            report.ConstructReport();
            stopWatch.Stop();

        }
        public static void TestSomeRuns()
        {
            // Builds a report over the configured database, fetching only rows with valid
            // conclusions.
            LISReport report = new LISReport(
                new GEDatabaseAdapter(),
                DatabaseConfig.db_connection_string,
                true
                );
            report.ConstructReport();

        }

        /// <summary>
        /// Runs TestSomeRuns and nothing else.
        /// </summary>
        public static void Main()
        {
            TestSomeRuns();
            return;
        }
    }
}
