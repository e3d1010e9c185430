using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Linq;

namespace measure.Database {
  /// <summary>
  /// The shared part of the chip data export parsers: the where conditions, the connection, the
  /// progress counters, and the query of one row per chip of the matching runs (the columns a
  /// version names in RawDataCols). A version gives the columns, the signals and the lines.
  /// </summary>
  public abstract class ChipDataParserV1 : IChipDataParser {
    public static string separator = ";";

    protected string connectionString;
    protected SqlCeConnection connection;
    protected int parseCurrentCount;
    protected int parseTotalCount;
    protected bool requestStop;
    public bool verbose;

    private List<string> whereConditions = new List<string>();

    public abstract string Version { get; }
    public abstract string[] RawDataCols { get; }
    protected abstract string FormatString(object o);
    protected abstract DataTable GetSignalData(string chipResultId);
    public abstract string GetSignalsString(string chipResultId);
    public abstract List<string> Parse();
    public abstract List<List<string>> ParseIntoFields();

    public int ParseCurrentCount { get { return parseCurrentCount; } set { parseCurrentCount = value; } }
    public int ParseTotalCount { get { return parseTotalCount; } set { parseTotalCount = value; } }
    public bool RequestStop { get { return requestStop; } set { requestStop = value; } }

    public void AddWhereCondition(string condition) {
      whereConditions.Add(condition);
    }

    protected void OpenConnection() {
      connection = new SqlCeConnection(connectionString);
      connection.Open();
    }

    protected void Log(string s) {
      Program.LogInfo(s);
    }

    /// <summary>
    /// One row per chip with a result, newest run first; each condition is bracketed and all are
    /// joined with AND.
    /// </summary>
    public DataTable GetNonSignalData() {
      if (connection == null) {
        OpenConnection();
      }
      string where = string.Join(" AND ", whereConditions.Select(c => "(" + c + ")"));
      DataTable table = new DataTable();
      SqlCeDataAdapter adapter = new SqlCeDataAdapter("SELECT " + string.Join(",", RawDataCols) + @" FROM assay_run
        INNER JOIN chip_data
        ON assay_run.assay_run_id = chip_data.assay_run_id
        INNER JOIN assay_run_result
        ON chip_data.chip_result_id = assay_run_result.result_id" + (where == "" ? "" : " WHERE " + where)
        + " ORDER BY assay_run.run_ended DESC, chip_data.chip_position", connection);
      adapter.Fill(table);
      return table;
    }
  }
}
