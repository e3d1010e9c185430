/*
 * Exports chip run records from the database as separator-joined text lines, appending each chip's
 * per-channel signal readings. ParseIntoFields walks the base query's rows one at a time and keeps
 * the current one in nonSignalRow, so IsRealTime, GetSignalsString and AddCts all read the same
 * record. For real-time assays, GetSignalsString first calls AddCorrectedSignalsAndPcrCycles,
 * which fills analyteMap and oLists and may rewrite the signal table; AddCts relies on both, so it
 * must run afterwards. Parse adds three header lines whose column order matches the fields built
 * here.
 */
using System;
using System.Data;
using System.Linq;
using System.Data.Common;
using measure.conclusions;
using System.Data.Linq.SqlClient;
using System.Collections.Generic;
using System.Globalization;

namespace measure.Database {
  public class ChipDataParserV2 : ChipDataParserV1 {
    /// <summary>
    /// Real-time readings are placed by PCR cycle 9 through 45, which gives 37 slots per channel;
    /// these bounds size every real-time signal array and header block.
    /// </summary>
    public static readonly int pcrCycleFirst;
    public static readonly int pcrCycleLast;
    public static readonly int pcrCycleCount;
    public static readonly int channelCount;

    /// <summary>
    /// Cycle numbers 9, 10, ..., 45 in order, used both for header names and for the numbered
    /// header row.
    /// </summary>
    protected static readonly List<int> pcrCycles;

    protected DataTable nonSignalTable;
    protected DataTable signalTable;
    /// <summary>
    /// Row currently being parsed; AddCts writes computed Ct values into it before ParseIntoFields
    /// copies its ItemArray to the output.
    /// </summary>
    protected DataRow nonSignalRow;
    protected RealTimeAssayResultParser.AnalyteMap analyteMap;

    public static string[] headerRealTime;
    public static string[] headerEndPoint;

    public override string Version {
      get {
        return "v2";
      }
    }

    static ChipDataParserV2() {
      pcrCycleFirst = 9;
      pcrCycleLast = 45;
      pcrCycleCount = pcrCycleLast - pcrCycleFirst + 1;

      channelCount = DatabaseConfig.channelCount;

      // Takes the element index of a 37-element array and offsets it by pcrCycleFirst to yield 9
      // through 45.
      pcrCycles = Enumerable.ToList(Enumerable.Select(Enumerable.ToList(new int[pcrCycleCount])
                                    , (x, i) => i + pcrCycleFirst));

      headerRealTime = new string[] { "Run id", "Date", "Instrument sn", "Assay id",
        "Assay type", "Lot id", "Chip sn", "Sample info", "Chip pos", "Result 1", "Result 2",
        "Result 3", "Result 4", "Result 5", "Result 6", "Qc result 1", "Qc result 2",
        "Qc result 3", "Qc result 4", "Qc result 5", "Qc result 6", "Label 1 rv",
        "Label 1 con", "Label 2 rv", "Label 2 con", "Label 3 rv", "Label 3 con",
        "Label 4 rv", "Label 4 con", "Label 5 rv", "Label 5 con", "Label 6 rv", "Label 6 con",
        "Ct1", "Ct2", "Ct3", "Ct4", "Ct5", "Ct6", "Chip id"};
      // The six Ct columns stay unnamed, and the layout ends with two reading columns per label,
      // matching the two slots per channel filled by the end-point branch of GetSignalsString.
      headerEndPoint = new string[] { "Run id", "Date", "Instrument sn", "Assay id",
        "Assay type", "Lot id", "Chip sn", "Sample info", "Chip pos", "Result 1", "Result 2",
        "Result 3", "Result 4", "Result 5", "Result 6", "Qc result 1", "Qc result 2",
        "Qc result 3", "Qc result 4", "Qc result 5", "Qc result 6", "Label 1 rv",
        "Label 1 con", "Label 2 rv", "Label 2 con", "Label 3 rv", "Label 3 con",
        "Label 4 rv", "Label 4 con", "Label 5 rv", "Label 5 con", "Label 6 rv", "Label 6 con",
        "", "", "", "", "", "", "Chip id", "L1_1", "L1_2", "L2_1", "L2_2", "L3_1", "L3_2",
        "L4_1", "L4_2", "L5_1", "L5_2", "L6_1", "L6_2"};

      // Appends one block of 37 names per channel for each prefix, in the order raw, corrected,
      // normalised; for example, label 2 at cycle 9 gives L2_RS_9. Replace only swaps the
      // lowercase n, so Ln_NS_ becomes L2_NS_. This block order matches the order in which
      // GetSignalsString joins its three arrays.
      Enumerable.ToList(new string[] { "Ln_RS_", "Ln_CS_", "Ln_NS_" })
        .ForEach(pt => {
          int labelIndex = 1;
          while (labelIndex < channelCount+1) {
            var headerRealTime_list = new List<string>();
            headerRealTime_list.AddRange(headerRealTime);
            headerRealTime_list.AddRange(pcrCycles.ConvertAll<string>(c => {
              return pt.Replace("n", "" + labelIndex) + c;
            }));
            headerRealTime = headerRealTime_list.ToArray();
            labelIndex++;
          }
        });
    }

    protected DatabaseContext dbContext;
    /// <summary>
    /// Ordered reading lists for the current chip's mapped labels; AddCorrectedSignalsAndPcrCycles
    /// clears and rebuilds them for each row, and AddCts reads them.
    /// </summary>
    protected List<RealTimeAssayResultParser.OrderedSingleLabelResultList> oLists =
      new List<RealTimeAssayResultParser.OrderedSingleLabelResultList>();

    /// <summary>
    /// Besides the base connection string, creates a data context that this class uses for the lot
    /// lookup.
    /// </summary>
    public ChipDataParserV2(string connectionString) {
      this.connectionString = connectionString;
      dbContext = new DatabaseContext(connectionString);
    }

    public ChipDataParserV2() : this(DatabaseConfig.db_connection_string) {
    }

    /// <summary>
    /// Dates print as day.month.year with a 24-hour time, floats and doubles with two decimals
    /// (3.14159 gives 3.14), and everything else with invariant culture, so output does not vary
    /// with the machine locale.
    /// </summary>
    protected override string FormatString(object o) {
      if (o is DateTime) {
        return ((DateTime)o).ToString("dd.MM.yyyy HH:mm:ss");
      } else if (o is float || o is double) {
        return Convert.ToDouble(o).ToString("f2", System.Globalization.CultureInfo.InvariantCulture);
      } else {
        return Convert.ToString(o, System.Globalization.CultureInfo.InvariantCulture);
      }
    }

    /// <summary>
    /// Written as the third header line; the two numbered header arrays label the same leading
    /// positions.
    /// </summary>
    public override string[] RawDataCols {
      get {
        return new string[] { "assay_run.run_number", "assay_run.run_ended",
          "assay_run.instrument_serial_number", "assay_run.assay_id", "chip_data.assay_type",
          "chip_data.lot_id", "chip_data.chip_serial_number", "chip_data.sample_name",
          "chip_data.chip_position", "chip_data.result", "chip_data.result2", "chip_data.result3",
          "chip_data.result4", "chip_data.result5", "chip_data.result6", "chip_data.qc_result", 
          "chip_data.qc_result2", "chip_data.qc_result3", "chip_data.qc_result4",
          "chip_data.qc_result5", "chip_data.qc_result6", "assay_run_result.label1_value", 
          "assay_run_result.label1_conclusion", "assay_run_result.label2_value",
          "assay_run_result.label2_conclusion", "assay_run_result.label3_value",
          "assay_run_result.label3_conclusion", "assay_run_result.label4_value",
          "assay_run_result.label4_conclusion", "assay_run_result.label5_value",
          "assay_run_result.label5_conclusion", "assay_run_result.label6_value",
          "assay_run_result.label6_conclusion", "assay_run_result.ct1",
          "assay_run_result.ct2", "assay_run_result.ct3", "assay_run_result.ct4",
          "assay_run_result.ct5", "assay_run_result.ct6", "chip_data.chip_result_id"
        };
      }
    }

    /// <summary>
    /// Ordering by Lab then Cycle is relied on: GetSignalsString takes the first row of each lab as
    /// the normalisation base, and the write-back in AddCorrectedSignalsAndPcrCycles pairs rows by
    /// position.
    /// </summary>
    protected override DataTable GetSignalData(string chipResultId) {
      var signalTable = new DataTable();
      var signalDataAdapter = new System.Data.SqlServerCe.SqlCeDataAdapter(
          @"SELECT 
          assay_run_data.Cycle,
          assay_run_data.Signal,
          assay_run_data.Pcr_cycle,
          assay_run_data.Corrected_signal,
          assay_run_data.Lab,
          assay_run_data.label_name,
          assay_run_data.Chi,
          assay_run_data.valid_result
          FROM assay_run_data 
          WHERE assay_run_data.data_id = @dataId ORDER BY assay_run_data.Lab, assay_run_data.Cycle",
          connection);
      // A null id is sent as an empty string rather than as no parameter value.
      signalDataAdapter.SelectCommand.Parameters.AddWithValue("@dataId", chipResultId ?? "");
      signalDataAdapter.Fill(signalTable);
      return signalTable;
    }

    /// <summary>
    /// Joins count copies of s with the separator and adds no trailing separator, so three copies
    /// give s, sep, s, sep, s, and zero copies give an empty string.
    /// </summary>
    protected string RepeatString(string s, int count) {
      string str = "";
      for (int i = 0; i < count; i++) {
        str += s;
        if (i < count - 1) {
          str += ChipDataParserV1.separator;
        }
      }
      return str;
    }

    /// <summary>
    /// Resets the progress counters and the stop flag, so a fresh run starts after any earlier
    /// stop.
    /// </summary>
    public override List<string> Parse() {
      parseTotalCount = 0;
      parseCurrentCount = 0;
      requestStop = false;

      var parsedList = ParseIntoFields();
      var resultLines = new List<string>();
      if (parsedList.Count > 0) {
        // Add header
        string numberString =
          string.Join(ChipDataParserV1.separator,
                      pcrCycles.ConvertAll<string>(c => { return c + ""; }));
        resultLines.Add(string.Join(ChipDataParserV1.separator, headerEndPoint));
        resultLines.Add(string.Join(ChipDataParserV1.separator, headerRealTime));
        // Database column names, followed by the cycle numbers repeated once per channel for each
        // of the three signal blocks.
        resultLines.Add(string.Join(ChipDataParserV1.separator, RawDataCols) +
                        ChipDataParserV1.separator +
                        RepeatString(numberString, DatabaseConfig.channelCount * 3));
        // Add every line
        parsedList.ForEach(line =>
          resultLines.Add(string.Join(ChipDataParserV1.separator, line.ToArray())));
      }

      return resultLines;
    }

    /// <summary>
    /// Returns one field list per run row: the formatted database values, then a single signals
    /// field.
    /// </summary>
    public override List<List<string>> ParseIntoFields() {
      try {
        List<List<string>> parsedValues = new List<List<string>>();
        OpenConnection();

        if (verbose) Log("Parsing run data table...");
        nonSignalTable = GetNonSignalData();
        parseTotalCount = nonSignalTable.Rows.Count;
        int parseCounter = 1;
        foreach (DataRow row in nonSignalTable.Rows) {
          // A stop request returns only the rows parsed so far.
          if (requestStop) {
            return parsedValues;
          }
          nonSignalRow = row;
          if (verbose) Log("Parsing "
            + parseCounter++
            + "/"
            + nonSignalTable.Rows.Count
            + ": "
            + row["run_number"]);
          string signalsString = GetSignalsString(row["chip_result_id"] + "");
          try {
            // Runs after GetSignalsString because it needs the analyteMap and oLists that call
            // built; if it fails, the signals are replaced by the ct_parse_failed marker.
            if (signalsString != "parse_failed")
              AddCts();
          } catch (Exception) {
            signalsString = "ct_parse_failed";
          }

          parsedValues.Add(new List<string>());
          // Reads ItemArray only now, so Ct values that AddCts just filled in reach the output.
          parsedValues.Last().AddRange(
            Enumerable.ToList(row.ItemArray)
            .ConvertAll<string>(o => FormatString(o)));
          parsedValues.Last().Add(signalsString);
          parseCurrentCount++;
        }
        return parsedValues;
      } finally {
        // The connection is closed even when parsing throws.
        connection.Close();
      }
    }

    protected bool IsRealTime() {
      // Assay type is read as a nullable short, so a null value counts as not real-time.
      return (short?)nonSignalRow["assay_type"] == (short)assay_params.assay_type.real_time;
    }

    /// <summary>
    /// In real-time mode, returns raw, corrected and normalised readings joined with "|". In
    /// end-point mode, returns two readings per channel. On any exception, returns parse_failed.
    /// </summary>
    public override string GetSignalsString(string chipResultId) {
      try {
        int lastLab = 0;
        int lab = 0;
        int currentCycle = 0;
        int row = 0;
        double firstCorrectedSignal = 0;
        string signalsString;
        string assayId = nonSignalRow["assay_id"] + "";
        signalTable = GetSignalData(chipResultId);

        if (IsRealTime()) {
          AddCorrectedSignalsAndPcrCycles();
          string[] signals =
            new string[DatabaseConfig.channelCount * pcrCycleCount];
          string[] correctedSignals =
            new string[DatabaseConfig.channelCount * pcrCycleCount];
          string[] normalisedSignals =
            new string[DatabaseConfig.channelCount * pcrCycleCount];

          foreach (DataRow r in signalTable.Rows) {
            // A new lab starts a new curve; its first row, which is the lowest cycle because of
            // the query order, supplies the normalisation base.
            if (lastLab != (int)r["Lab"]) {
              lastLab = (int)r["Lab"];
              int reactionCount =
                signalTable.Select("Lab = " + lastLab)
                .Count();
              firstCorrectedSignal = (double)r["Corrected_signal"];
            }
            currentCycle = (short)r["Pcr_cycle"];
            // Slot is channel block plus cycle offset; for example, lab 2 at PCR cycle 12 gives 37
            // + 3 = 40.
            row = (lastLab - 1) * pcrCycleCount
              + (currentCycle - pcrCycleFirst);
            signals[row] = r["Signal"] + "";
            correctedSignals[row] = r["Corrected_signal"] + "";
            // Each corrected value is divided by the curve's first corrected value, so 150 over a
            // base of 100 gives 1.500.
            normalisedSignals[row] = (((double)r["Corrected_signal"]) / firstCorrectedSignal)
              .ToString("f3", CultureInfo.InvariantCulture);
          }
          // Slots with no reading stay null and join as empty fields, which keeps every channel at
          // 37 positions.
          signalsString = string.Join("|", signals)
            + "|" + string.Join("|", correctedSignals)
            + "|" + string.Join("|", normalisedSignals);
        } else {
          string[] signals = new string[DatabaseConfig.channelCount * 2];
          string[] correctedSignals = null;

          int inc = 0;
          foreach (DataRow r in signalTable.Rows) {
            lab = (int)r["Lab"];
            var cycle = (int)r["Cycle"];
            // inc counts rows across all labels, so slots alternate as rows arrive; for example,
            // lab 3 with inc 5 goes to 4 + 1 = 5.
            signals[(lab - 1) * 2 + inc % 2] = r["Signal"] + "";
            inc++;
          }
          signalsString = string.Join("|", signals);
        }
        return signalsString;
      } catch (Exception) {
        return "parse_failed";
      }
    }

    /// <summary>
    /// Fills Ct only for mapped labels whose stored Ct is null; stored values are never
    /// overwritten.
    /// </summary>
    protected void AddCts() {
      if (!IsRealTime()) {
        return;
      }
      int labelIndex = 1;
      while (labelIndex < DatabaseConfig.channelCount + 1) {
        if (analyteMap.labelIndexList.Contains(labelIndex) &&
            (nonSignalRow["ct" + labelIndex] == DBNull.Value)) {
          // A positive conclusion gets a slope-based Ct from that label's ordered list; First
          // throws when no list exists, and the caller turns that into ct_parse_failed.
          if ((int)nonSignalRow["label" + labelIndex + "_conclusion"] == (int)conclusions.e_positivity.positive) {
            nonSignalRow["ct" + labelIndex] =
              CtCalculator.CalculateSlopeCt(
                oLists.First(a => a.LabelIndex == labelIndex), nonSignalRow["assay_id"] + "");
          } else {
            // Mapped labels that are not positive get a Ct of 0 instead of staying null.
            nonSignalRow["ct" + labelIndex] = 0;
          }
        }
        labelIndex++;
      }
    }

    /// <summary>
    /// Builds analyteMap from the row's lot and oLists from the chip's readings. When the stored
    /// data is incomplete, it recomputes corrected signals and PCR cycles and writes them into
    /// signalTable for GetSignalsString.
    /// </summary>
    protected void AddCorrectedSignalsAndPcrCycles() {
      oLists.Clear();
      analyteMap = RealTimeAssayResultParser.GetAnalyteMap(
        dbContext.Lots
        .Where(b => b.Lot_id == "" + nonSignalRow["lot_id"])
        .FirstOrDefault());

      var resultTable = signalTable.Select().ToList();

      // Positions follow the query: 1 is Signal, 2 is Pcr_cycle, 3 is Corrected_signal. Stored
      // data is used when every mapped-label row has either no signal at all or all three values.
      if (resultTable.Where(
          a => analyteMap.labelIndexList
          .Contains((int)a["Lab"]))
        .All(
        a => (a[1] == DBNull.Value && a[3] == DBNull.Value) ||
             (a[1] != DBNull.Value && a[3] != DBNull.Value && a[2] != DBNull.Value))) {
        // no correction or PCR cycles need to be added; curves are built from the stored values
        var storedList = resultTable
          .Where(a => a[3] != DBNull.Value)
          .ToList()
          .ConvertAll(a => new result {
            cycle = (int)a["Cycle"],
            signal = (double)a["Corrected_signal"],
            label = (int)a["Lab"],
            label_name = a["label_name"] + "",
            valid_result = (int)a["valid_result"] == 1
          });
        storedList
          .Select(r => r.label)
          .Distinct()
          .Where(l => analyteMap.labelIndexList.Contains(l))
          .ToList()
          .ForEach(l => oLists.Add(
            new RealTimeAssayResultParser.OrderedSingleLabelResultList(storedList, l)));
        return;
      }

      // Recomputation starts from the raw signals of all rows, mapped or not, in table order.
      var rList = resultTable.ConvertAll(a => new result {
        cycle = (int)a["Cycle"],
        signal = (double)a["Signal"],
        label = (int)a["Lab"],
        label_name = a["label_name"] + "",
        valid_result = (int)a["valid_result"] == 1
      });
      string assayId = nonSignalRow["assay_id"] + "";
      RealTimeAssayResultParser.CorrectPromptSaturation(rList);

      List<int> usedPcrCycles = new List<int>();

      // Every label gets PCR cycles, but only mapped labels get the linear-drop correction and
      // join oLists.
      resultTable
       .ConvertAll(a => (int)a["Lab"])
       .Distinct().ToList()
       .ForEach(labelIndex => {
         var oList = new RealTimeAssayResultParser.OrderedSingleLabelResultList(rList, labelIndex);
         if (analyteMap.labelIndexList.Contains(labelIndex)) {
           RealTimeAssayResultParser.CorrectPromptLinearDrop(oList,
             analyteMap, s => { }, assayId);
           oLists.Add(oList);
         }

         for (int reading = 0; reading < oList.List.Count; reading++) {
           usedPcrCycles.Add(PCRCycleTable.GetPCRCycle(oList, reading, assayId));
         }
       });

      // Write-back is positional: entry i of rList and of usedPcrCycles must correspond to table
      // row i, which depends on the Lab, Cycle ordering.
      int pcrIndex = 0;
      for (int i = 0; i < rList.Count; i++) {
        signalTable.Rows[i]["Pcr_cycle"] = (short)usedPcrCycles[pcrIndex++];
        signalTable.Rows[i]["Corrected_signal"] = rList[i].signal;
      }

      return;
    }

    /// <summary>
    /// Sample entry point that parses one run at one chip position using the default connection and
    /// logs progress.
    /// </summary>
    public static void Main() {
      var parser = new ChipDataParserV2();
      parser.AddWhereCondition("assay_run.run_number = '20200415-12'");
      parser.AddWhereCondition("chip_data.chip_position = 1");
      parser.verbose = true;
      parser.Parse();
    }
  }
}
