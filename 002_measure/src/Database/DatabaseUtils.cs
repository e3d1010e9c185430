/*
 * Static helpers for the local SQL Server Compact database, combining LINQ to SQL DatabaseContext
 * queries, plain SqlCe commands and adapters, and reflection. Lot analyte data is read channel by
 * channel for DatabaseConfig.channelCount channels through numbered properties (Analyte_id1,
 * Analyte_id2 and so on). GetColumn and SetColumn replace a '#' in a column name with the channel
 * number; Chip_data leaves channel 1 without a suffix. Other members rebuild per-cycle result
 * lists from assay_run_data, write them back through a typed table adapter, apply schema changes
 * guarded by INFORMATION_SCHEMA checks, and hand out daily run numbers under a lock. Most methods
 * open their own connection or context rather than sharing one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlServerCe;
using System.Data;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Reflection;
using measure.dbTableAdapters;
using System.Data.Common;

namespace measure.Database
{
    /// <summary>
    /// All members are static and keep no state, apart from the lock used for run numbers.
    /// </summary>
    public class DatabaseUtils
    {
        /// <summary>
        /// Serialises GetNextRunNumber between threads of this process only; the lock does not
        /// reach other processes that use the same database file.
        /// </summary>
        private static readonly object runNumberLock = new object();

        /// <summary>
        /// Goes through ChangeDataType, which always appends NULL, so the column also becomes
        /// nullable.
        /// </summary>
        public static void UpdateChipSerialLength()
        {
            ChangeDataType("chip", "serial_number", "nvarchar(5)");
        }

        /// <summary>
        /// Every null device name gets the same fixed placeholder, and the instrument serial is
        /// logged. All changes are submitted together, and any error is logged rather than thrown.
        /// </summary>
        public static void EmptyDeviceNameFix()
        {
            try
            {
                var c = DatabaseConfig.GetNewContext();
                var devices = c.Devices.ToList();
                devices.ForEach(d => {
                    if (d.Name == null)
                    {
                        d.Name = "EvteBex";
                        Program.LogError("Null device name was fixed for instrument " + d.Serial_number);
                    }
                });
                c.SubmitChanges();
            } catch (Exception e) {
                Program.LogError(e);
            }
        }

        /// <summary>
        /// Returns analyte names from chip_params.
        /// </summary>
        /// <returns></returns>
        public static List<string> GetAnalyteNames(chip_params c)
        {
            // Analyte names are in different parameters depending on chip type.
            // Analyte names are stored in AnalyteType parameter list.
            // Selecting AnalyteType parameters. 

            List<string> s = c.GetLabelParamList(chip_params.LabelParamType.AnalyteType).Cast<string>().ToList().Where<string>(a => a != "").ToList<string>().Distinct().ToList<string>();
            // Excluding empty strings.
            return s;
        }

        /// <summary>
        /// Nulls and empty names are dropped and duplicates removed. If the lookup fails, the
        /// NotFoundException from GetAnalytes propagates.
        /// </summary>
        public static List<string> GetAnalyteNames(Lot lot)
        {
            return GetAnalytes(lot).Where(a => a != null && a.Name != "").ToList().ConvertAll(a => a.Name).Distinct().ToList<string>();
        }

        /// <summary>
        /// Looks the lot up again in a fresh context. An unknown id throws with the id in the
        /// message, instead of returning an empty list.
        /// </summary>
        public static List<Database.Analyte> GetAnalytes(string lotId) {
            Database.DatabaseContext dc = new DatabaseContext(DatabaseConfig.db_connection_string);
            Database.Lot lot = dc.Lots.FirstOrDefault(l => l.Lot_id == lotId);
            if (lot == null) {
                throw new Exception("Lot not found in database: " + lotId);
            }
            return DatabaseUtils.GetAnalytes(lot);
        }

        /// <summary>
        /// Gets analyte id's from the Lots-table.
        /// </summary>
        /// <param name="lot"></param>
        /// <returns></returns>
        public static List<string> GetAnalyteIds(Lot lot)
        {
            // On any failure the lot is reloaded by Lot_id in a new context and read once more; an
            // exception on that second attempt reaches the caller.
            try
            {
                return GetAnalyteIdsInternal(lot);
            }
            catch (Exception ex)
            {
                Program.LogError("Lot search failed. Will retry with new Database context.");
                Program.LogError(ex);
                // There has been concurrency issues when getting lot and chip data.
                // Retry with new database context.
                return GetAnalyteIds(lot.Lot_id);
            }
        }

        public static List<string> GetAnalyteIdsSQL(string lotId) {
            string selectColumns = "SELECT " +
                string.Join(", ", 
                    (new string[DatabaseConfig.channelCount])
                        .ToList()
                        .Select((x, i) => "analyte_id" + (i + 1).ToString())
                        .ToArray()) + " FROM lot WHERE lot_id = @lotId";
            // Getting analyte id's from the database.
            using (SqlCeConnection c = new SqlCeConnection(DatabaseConfig.db_connection_string)) {
                c.Open();
                DataTable table = new DataTable();
                SqlCeDataAdapter sqlDA = new SqlCeDataAdapter(selectColumns, c);
                sqlDA.SelectCommand.Parameters.AddWithValue("@lotId", lotId ?? "");
                sqlDA.Fill(table);
                // Only the first row is read; an unknown lot id gives an empty list, and a DBNull
                // column gives an empty string.
                return table.Rows.Count == 0 ? new List<string>() : table.Rows[0].ItemArray.Select(o => o as string ?? "").ToList<string>();
            }
        }

        /// <summary>
        /// FirstOrDefault gives null for an unknown lot id, and GetAnalyteIdsInternal then throws
        /// on that null, so the caller's retry fails too.
        /// </summary>
        private static List<string> GetAnalyteIds(string lotId) {
            Database.DatabaseContext dc = new DatabaseContext(DatabaseConfig.db_connection_string);
            Database.Lot lot = dc.Lots.FirstOrDefault(l => l.Lot_id == lotId);
            return GetAnalyteIdsInternal(lot);
        }


        /// <summary>
        /// Reads Analyte_id1 to Analyte_idN by reflection and skips null or empty values. The list
        /// is therefore compacted: ids on channels 1 and 3 give two entries, and the second one
        /// belongs to channel 3.
        /// </summary>
        private static List<string> GetAnalyteIdsInternal(Lot lot) {
            List<string> analyteIds = new List<string>();
            for (int i = 0; i < DatabaseConfig.channelCount; i++)
            {
                // Getting analyte id from the database.
                string analyteId = lot.GetType().GetProperty("Analyte_id" + (i + 1)).GetValue(lot, null)?.ToString() ?? "";
                if (analyteId != "")
                {
                    analyteIds.Add(analyteId);
                }
            }
            return analyteIds;
        }

        /// <summary>
        /// Resolves each non-empty channel id to its Analyte row in one shared context, compacted
        /// in the same way as GetAnalyteIdsInternal. Any failure is logged and rethrown as
        /// NotFoundException naming the lot.
        /// </summary>
        public static List<Analyte> GetAnalytes(Lot lot)
        {
            try
            {
                DatabaseContext c = new DatabaseContext(DatabaseConfig.db_connection_string);
                List<Analyte> analytes = new List<Analyte>();
                for (int i = 0; i < DatabaseConfig.channelCount; i++)
                {
                    // Getting analyte id from the database.
                    object id = SixChannelUpdate.GetDbParameter(lot, "Analyte_id" + (i + 1));
                    if (id != null && id.ToString() != "")
                    {
                        // First throws when no Analyte has this id, which sends control to the
                        // catch below.
                        analytes.Add((from a in c.Analytes where a.Analyte_id == (id.ToString()) select a).First<Analyte>());
                    }
                }
                return analytes;
            }
            catch (Exception ex)
            {
                Program.LogError(ex);
                throw new NotFoundException(typeof(Analyte), "Analyte search failed for lot " + lot.Lot_id);
            }
        }

      /// <summary>
      /// Gets lot excitation and emission filter information from assay_in_xml data.
      /// </summary>
      /// <param name="assayInXml"></param>
      /// <returns></returns>
      public static List<Int32[]> GetFilters(string assayInXml) {
         // Reads all assay filter information (label within a label_constructor) to an int[][]
         // [0][x] are exitation filter id's.
         // [1][x] are emission filter id's.
         XDocument doc = System.Xml.Linq.XDocument.Parse(assayInXml);
         // Each list entry is one label element, in document order, as {exitation_filter,
         // emission_filter}. A missing attribute gives a null XAttribute and throws, and a value
         // that is not an integer throws FormatException.
         return doc.Descendants().Where(x => x.Name == "label").ToList().ConvertAll(l => new int[] 
         { 
             Int32.Parse(l.Attribute("exitation_filter").Value),
             Int32.Parse(l.Attribute("emission_filter").Value)
         });
      }


        /// <summary>
        /// Creates assay run result entity for a specific chip.
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static Assay_run_result CreateAssayRunResult(Chip_data c)
        {
            // Throws if the chip's lot is missing or any of its analytes cannot be found, so no
            // partial result is built.
            List<Database.Analyte> analytes = DatabaseUtils.GetAnalytes(c.Lot_id);
            // assay_run_result-rivin luonti
            Assay_run_result assayRunResult = new Assay_run_result();
            assayRunResult.Assay_run_id = c.Assay_run_id;
            assayRunResult.Result_id = c.Chip_result_id;
            assayRunResult.Created_date = DateTime.Now;
            assayRunResult.Updated_by = UserCredentials.userName;
            assayRunResult.Updated_date = assayRunResult.Created_date;

            // Analyte names are written to Analyte1_name, Analyte2_name and so on by channel
            // number, so an empty channel leaves its column unset.
            Database.DatabaseContext dc = new DatabaseContext(DatabaseConfig.db_connection_string);
            // Channel ids are read from the lot again so that the compacted analytes list can be
            // mapped back to channel numbers.
            Database.Lot lot = dc.Lots.FirstOrDefault(l => l.Lot_id == c.Lot_id);
            // n walks the compacted analytes list while i walks the channels. With ids on channels
            // 1 and 3, analytes[0] goes to Analyte1_name and analytes[1] to Analyte3_name.
            int n = 0;
            for (int i = 0; i < DatabaseConfig.channelCount; i++)
            {
                object id = SixChannelUpdate.GetDbParameter(lot, "Analyte_id" + (i + 1));
                if (id != null && id.ToString() != "" && n < analytes.Count) {
                    if (analytes[n] != null) {
                        // The index is used directly here, so channel 1 writes Analyte1_name; this
                        // differs from the Chip_data overload.
                        DatabaseUtils.SetColumn(assayRunResult, i + 1, "Analyte#_name", analytes[n].Name);
                    }
                    n++;
                }
            }
            return assayRunResult;
        }

        /// <summary>
        /// A null label list means every label of the chip is returned.
        /// </summary>
        public static List<result> ReconstructResultList(Chip_data chipData)
        {
            return ReconstructResultList(chipData, null);
        }

        /// <summary>
        /// Uses a new context for each call.
        /// </summary>
        public static List<result> ReconstructResultList(Chip_data chipData, Int32[] labelIndexList)
        {
            return ReconstructResultList(chipData, labelIndexList, DatabaseConfig.GetNewContext());
        }

        /// <summary>
        /// When labelIndexList is given, only rows whose Lab is in it are kept. Signal, Cycle, Lab
        /// and Chi must be non-null, or .Value throws; a null Valid_result counts as invalid.
        /// </summary>
        public static List<result> ReconstructResultList(Chip_data chipData, Int32[] labelIndexList, DatabaseContext c)
        {
            // Fetching data rows from the database.
            var assayRunData = labelIndexList == null ?
                c.Assay_run_datas.Where(a => a.Data_id == chipData.Chip_result_id) :
                c.Assay_run_datas.Where(a => a.Data_id == chipData.Chip_result_id && labelIndexList.Contains(a.Lab.Value));
            // Running the query here means the rows are loaded before they are converted.
            var assayRunDataList = assayRunData.ToList();

            // Constructing a list of results.
            return assayRunDataList.ConvertAll(a => new result()
            {
                signal = a.Signal.Value,
                cycle = a.Cycle.Value,
                label = a.Lab.Value,
                label_name = a.Label_name,
                chip = a.Chi.Value,
                valid_result = a.Valid_result.GetValueOrDefault() == 1
            });
        }

        /// <summary>
        /// Returns the raw rows, including Pcr_cycle and Corrected_signal, sorted by label and then
        /// by cycle. The caller supplies the connection; Fill opens it and then closes it again if
        /// it was closed.
        /// </summary>
        public static DataTable GetSignalTable(SqlCeConnection c, string chipResultId)
        {
            DataTable dt = new DataTable();
            SqlCeDataAdapter da = new SqlCeDataAdapter(@"SELECT 
          assay_run_data.Signal,
          assay_run_data.Cycle,
          assay_run_data.Lab,
          assay_run_data.Label_name,
          assay_run_data.Chi,
          assay_run_data.Valid_result,
          assay_run_data.Pcr_cycle,
          assay_run_data.Corrected_signal
          FROM assay_run_data 
          WHERE assay_run_data.data_id = @chipResultId ORDER BY assay_run_data.Lab, assay_run_data.Cycle", c);
            da.SelectCommand.Parameters.AddWithValue("@chipResultId", chipResultId ?? "");
            da.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Reads the same rows through plain SQL instead of the context, and in the same order as
        /// GetSignalTable.
        /// </summary>
        public static List<result> ReconstructResultList(SqlCeConnection c, string chipResultId)
        {
            DataTable dt = new DataTable();
            SqlCeDataAdapter da = new SqlCeDataAdapter(@"SELECT 
          assay_run_data.Signal,
          assay_run_data.Cycle,
          assay_run_data.Lab,
          assay_run_data.Label_name,
          assay_run_data.Chi,
          assay_run_data.Valid_result
          FROM assay_run_data 
          WHERE assay_run_data.data_id = @chipResultId ORDER BY assay_run_data.Lab, assay_run_data.Cycle", c);
            da.SelectCommand.Parameters.AddWithValue("@chipResultId", chipResultId ?? "");
            da.Fill(dt);
            // Columns are read by position in SELECT order. A DBNull in a numeric column makes its
            // cast throw, while a DBNull label name becomes an empty string.
            return dt.Rows.Cast<DataRow>().ToList().ConvertAll(a => new result()
            {
                signal = (double)a[0],
                cycle = (int)a[1],
                label = (int)a[2],
                label_name = a[3]?.ToString() ?? "",
                chip = (int)a[4],
                valid_result = (int)a[5] == 1
            });
        }

        /// <summary>
        /// Checks database for barcode existance.
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public static bool IsBarcodeInDatabase(string barcode)
        {

            // Any failure is rewrapped as ApplicationException with the barcode and the inner
            // message; the inner exception itself is not attached.
            try
            {

                Database.DatabaseContext dc = new DatabaseContext(DatabaseConfig.db_connection_string);

                var b = dc.Chips.FirstOrDefault(bb => bb.Barcode == barcode);
                return b != null;

            }
            catch (Exception e)
            {
                throw new System.ApplicationException("Exception occurred while searching a chip barcode from the database: " + barcode + ". " + e.Message);
            }
        }

        /// <summary>
        /// Only the value is passed as a parameter, so the table and column must be valid SQL
        /// names. COUNT(column) never counts nulls, and a null rowValue is compared as "".
        /// </summary>
        public static int Count(string table, string column, string rowValue) {
            string queryString = @"SELECT COUNT(" + column +
                ") FROM " + table +
                " WHERE " + column + " = @rowValue;";
            int count = 0;
            using (SqlCeConnection c = new SqlCeConnection(DatabaseConfig.db_connection_string)) {
                SqlCeCommand myCommand = new SqlCeCommand(queryString, c);
                myCommand.Parameters.AddWithValue("@rowValue", rowValue ?? "");
                c.Open();
                count = (int)myCommand.ExecuteScalar();
            }
            return count;
        }

        /// <summary>
        /// True when the table has a column with this name, as listed in
        /// INFORMATION_SCHEMA.COLUMNS.
        /// </summary>
        public static bool ColumnExists(string table, string column)
        {
            string queryString = "SELECT COUNT(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @table AND COLUMN_NAME = @column";
            using (SqlCeConnection c = new SqlCeConnection(DatabaseConfig.db_connection_string))
            {
                c.Open();
                SqlCeCommand command = new SqlCeCommand(queryString, c);
                command.Parameters.AddWithValue("@table", table ?? "");
                command.Parameters.AddWithValue("@column", column ?? "");
                return (int)command.ExecuteScalar() > 0;
            }
        }

        /// <summary>
        /// The adapter opens the connection itself. Each element is the first column of one row,
        /// and Field&lt;object&gt; turns DBNull into null.
        /// </summary>
        public static object[] GetColumnValues(string table, string column)
        {
            DataTable sqlDt = new DataTable();
            SqlCeDataAdapter sqlDA = new SqlCeDataAdapter(new SqlCeCommand("SELECT " + column + " FROM " + table, new SqlCeConnection(DatabaseConfig.db_connection_string)));
            sqlDA.Fill(sqlDt);
            return sqlDt.Rows.Cast<DataRow>().ToList<DataRow>().ConvertAll<object>(a => a.Field<Object>(0)).ToArray<Object>();
        }


        /// <summary>
        /// A nullable column gives ALTER TABLE t ADD c type NULL. Otherwise defaultValue is
        /// inserted as-is after DEFAULT, so a string default must bring its own quotes, as in "''".
        /// </summary>
        public static int AddColumn(string table, string column, string type, bool isNullable, string defaultValue)
        {
            string queryString = "ALTER TABLE " + table + " ADD " + column + " " + type + (isNullable ? " NULL" : " NOT NULL DEFAULT " + defaultValue);
            using (SqlCeConnection c = new SqlCeConnection(DatabaseConfig.db_connection_string))
            {
                c.Open();
                return new SqlCeCommand(queryString, c).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns 0 and changes nothing if the column exists. Otherwise it adds a GUID column
        /// filled by newid() and then makes it the primary key, as two separate statements.
        /// </summary>
        public static int AddKeyColumn(string table, string column)
        {
            if (ColumnExists(table, column)) return 0;
            string query1 = "ALTER TABLE " + table + " ADD " + column + " uniqueidentifier DEFAULT((newid())) NOT NULL";
            string query2 = "ALTER TABLE " + table + " ADD PRIMARY KEY (" + column + ")";
            using (SqlCeConnection c = new SqlCeConnection(DatabaseConfig.db_connection_string))
            {
                c.Open();
                new SqlCeCommand(query1, c).ExecuteNonQuery();
                return new SqlCeCommand(query2, c).ExecuteNonQuery();
            }
        }

        public static int AddForeignKeyConstraint(string table, string column, string parentTable, string parentColumn)
        {
            // The check counts every foreign key on the table, so if the table has any foreign key
            // at all, nothing is added and 0 is returned.
            string keyExistQuery = "SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS WHERE TABLE_NAME = @table AND CONSTRAINT_TYPE = 'FOREIGN KEY'";
            // The constraint is named FK_<parentTable>_<table>, and deletes and updates cascade
            // from the parent.
            string query = "ALTER TABLE " + table + " ADD CONSTRAINT FK_" + parentTable + "_" + table + " FOREIGN KEY (" + column + ") REFERENCES " + parentTable + "(" + parentColumn + ") ON DELETE CASCADE ON UPDATE CASCADE";
            using (SqlCeConnection c = new SqlCeConnection(DatabaseConfig.db_connection_string))
            {
                c.Open();
                SqlCeCommand keyExistCommand = new SqlCeCommand(keyExistQuery, c);
                keyExistCommand.Parameters.AddWithValue("@table", table ?? "");
                if ((int)keyExistCommand.ExecuteScalar() > 0) return 0;
                return new SqlCeCommand(query, c).ExecuteNonQuery();
            }
        }

        public static int ChangeDataType(string table, string column, string newType)
        {
            // Always appends NULL, so any column changed here becomes nullable.
            string query = "ALTER TABLE " + table + " ALTER COLUMN " + column + " " + newType + " NULL";
            using (SqlCeConnection c = new SqlCeConnection(DatabaseConfig.db_connection_string))
            {
                c.Open();
                return new SqlCeCommand(query, c).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// This method produced a number that is guaranteed to be unique. Not using database due to 
        /// client limitiation (No stored procedures, can't initialize and store doubles in sql ce db).
        /// </summary>
        /// <returns></returns>
        public static string GetNextRunNumber()
        {
            // Returns yyyyMMdd-NN. NN is one more than the larger of the stored counter and the
            // highest suffix among today's run numbers. With a counter of 3 and a run ending in
            // -05 already stored, the counter becomes 6 and the suffix is 06.
            lock (runNumberLock)
            {
                DatabaseContext c = new DatabaseContext(DatabaseConfig.db_connection_string);
                // Only the first counter row is used, whatever its Counter_type.
                var counter = c.Counters.FirstOrDefault();
                var now = DateTime.Now;

                // Inserting counter values if table is empty.
                if (counter == null)
                {
                    counter = new Counter();
                    counter.Counter_type = "assay_run";
                    c.Counters.InsertOnSubmit(counter);
                }

                // Year and day is changed.
                if (counter.Counter_date.Date != now.Date)
                {
                    // System clock is ahead of the database date. Updating the values.
                    counter.Counter_date = now;
                    counter.Counter_number = 0;
                }

                string counterDate = counter.Counter_date.ToString("yyyyMMdd");

                // Max counter number of the day from Assay_run.
                int maxCounterNumber = 0;
                // Matches any run number that contains today's date string. The part after the
                // first '-' must parse as an integer, or int.Parse throws and no number is issued.
                var r = c.Assay_runs.Where(a => a.Run_number.Contains(counterDate));
                if (r != null && r.Count() > 0)
                {
                    maxCounterNumber = r.ToList().ConvertAll(a => int.Parse(a.Run_number.Split('-')[1])).Max();
                }

                // Raising counter.
                counter.Counter_number = 1 + Math.Max(maxCounterNumber, counter.Counter_number.Value);
                // The counter is saved before the number is returned, so a later call always
                // starts from at least this value.
                c.SubmitChanges();
                // The format pads to two digits only as a minimum, so 100 prints as 100.
                return counterDate + "-" + counter.Counter_number.Value.ToString("00");
            }
        }

        /// <summary>
        /// '#' becomes the index for every value; for example, ("Ct#", 2) reads Ct2. A name that
        /// matches no property makes p null, and the call throws.
        /// </summary>
        public static object GetColumn(Assay_run_result assayRunResult, int index, string columnName)
        {
            var a = assayRunResult.GetType();
            var p = a.GetProperty(columnName.Replace("#", index.ToString() ?? ""));
            var y = p.GetValue(assayRunResult, null);
            return y;
        }

        /// <summary>
        /// Converts the value to the property's type, or to its underlying type when the property
        /// is nullable, so for example an int can be stored in a double? column.
        /// </summary>
        public static void SetColumn(Assay_run_result assayRunResult, int index, string columnName, Object value)
        {
            PropertyInfo p = assayRunResult.GetType().GetProperty(columnName.Replace("#", index.ToString() ?? ""));
            Type u = Nullable.GetUnderlyingType(p.PropertyType);
            object o = Convert.ChangeType(value, u != null ? u : p.PropertyType);
            p.SetValue(assayRunResult, o, null);
        }

        /// <summary>
        /// Gets chip's ct values from the database.
        /// </summary>
        /// <param name="chipData"></param>
        /// <returns></returns>
        public static double[] GetCtsFromDatabase(Chip_data chipData) {
            // First throws when the chip has no Assay_run_result. A null Ct stays NaN in the
            // returned array.
            Assay_run_result result = chipData.Assay_run_results.First();
            double[] cts = new double[DatabaseConfig.channelCount];
            for (int i = 0; i < cts.Length; i++) {
                // The cast needs the property to hold a boxed double or null.
                cts[i] = (double?)GetColumn(result, i + 1, "Ct#") ?? Double.NaN;
            }
            return cts;
        }

        /// <summary>
        /// Chip_data leaves channel 1 without a suffix: ("Result#", 1) reads Result, and
        /// ("Result#", 2) reads Result2.
        /// </summary>
        public static object GetColumn(Chip_data chipData, int index, string columnName)
        {
            var a = chipData.GetType();
            var p = a.GetProperty(columnName.Replace("#", index == 1 ? "" : index.ToString() ?? ""));
            var y = p.GetValue(chipData, null);
            return y;
        }

        public static void SetColumn(Chip_data chipData, int index, string columnName, Object value)
        {
            // Uses the same suffix rule as GetColumn for Chip_data, and the same nullable
            // conversion as the Assay_run_result overload.
            PropertyInfo p = chipData.GetType().GetProperty(columnName.Replace("#", index == 1 ? "" : index.ToString() ?? ""));
            Type u = Nullable.GetUnderlyingType(p.PropertyType) == null ? p.PropertyType : Nullable.GetUnderlyingType(p.PropertyType);
            object o = Convert.ChangeType(value, u);
            p.SetValue(chipData, o, null);
        }


        /// <summary>
        /// Lot columns use the index on every channel, as in Analyte_id1.
        /// </summary>
        public static object GetColumn(Lot lotRow, int index, string columnName)
        {
            var a = lotRow.GetType();
            var p = a.GetProperty(columnName.Replace("#", index.ToString() ?? ""));
            var y = p.GetValue(lotRow, null);
            return y;
        }


        /// <summary>
        /// Uses the Chip_data rule: only indexes of 2 or more get a suffix, so 0 and 1 both give
        /// the bare name.
        /// </summary>
        public static string Replace2(string s, int i)
        {
            return s.Replace("#", i >= 2 ? i.ToString() : "");
        }

        /// <summary>
        /// Only results whose chip matches this chip's position are stored, each with the same run
        /// and data ids. All new rows are inserted by one adapter Update.
        /// </summary>
        public static void AddAssayRunDataObjects(Chip_data chipData, List<result> resultList)
        {
            using (dbTableAdapters.assay_run_dataTableAdapter a = new dbTableAdapters.assay_run_dataTableAdapter())
            {
                db.assay_run_dataDataTable t = new db.assay_run_dataDataTable();
                resultList.FindAll(r => r.chip == chipData.Chip_position).ForEach(r => {
                    db.assay_run_dataRow t_row = t.Newassay_run_dataRow();
                    t_row.created_date = DateTime.Now;
                    t_row.updated_by = UserCredentials.userName;
                    t_row.updated_date = t_row.created_date;
                    t_row.assay_run_id = chipData.Assay_run_id;
                    t_row.data_id = chipData.Chip_result_id;
                    t_row.valid_result = r.valid_result ? 1 : 0;
                    t_row.Signal = r.signal;
                    t_row.Cycle = r.cycle;
                    t_row.Chi = r.chip;
                    t_row.label_name = r.label_name;
                    t_row.Lab = r.label;
                    t_row.Block1 = r.block1;
                    t_row.Block2 = r.block2;
                    t_row.Block3 = r.block3;
                    t_row.Cic = r.cir;
                    t_row.Conveyor = r.conveyor;
                    t_row.Effi = r.effi;
                    t_row.EmF = r.emf;
                    t_row.Etime = r.etime;
                    t_row.ExF = r.exf;
                    t_row.Light = r.light;
                    t_row.Measure = r.measure;
                    t_row.Peltier = r.peltier;
                    t_row.Sealer = r.sealer;
                    t.Addassay_run_dataRow(t_row);
                });
                a.Update(t);
            }
        }

        public static void Main()
        {
            // Collects the Lot property names; the loop below does nothing with them.
            string[] strs = typeof(Lot).GetProperties().ToList().ConvertAll(i => i.Name).ToArray();
            typeof(Lot).GetProperties().ToList().ForEach(i => {
            });
        }
    }
}
