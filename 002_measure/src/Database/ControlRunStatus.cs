/*
 * Works out an instrument's quality-control status from its stored runs. One query joins assay_run
 * with chip_data, keeps rows of the chosen sample types that have a QC result on at least one
 * channel, and orders them newest first. Update uses these rows to count the days since the newest
 * run in which no channel failed. It also checks whether the latest run of each QC type (unknown,
 * electronic control, optical check) passed. The results are cached in fields that the public
 * properties return, so they stay fixed until Update is called again. Errors go to an exception
 * handler, and each check then returns a fallback value.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace measure.Database
{
    public class ControlRunStatus
    {
        /// <summary>
        /// Sentinel day count used when no passing QC run is found or the query fails.
        /// </summary>
        public const int noPassedQCs = 9999999;
        private static readonly e_sample_type[] allQCSampleTypes = new e_sample_type[] { e_sample_type.electronic_control, e_sample_type.optical_check, e_sample_type.unknown };
        private Action<Exception> exceptionHandler;
        private string instrumentSerial;
        private string connectionString;
        private bool isOC;
        private bool isQC;
        private bool isEC;
        private int daysSinceQC;

        private device device;

        #region constructors
        /// <summary>
        /// Lets a serial, connection string and handler be given directly. Update is not called
        /// here and device stays null.
        /// </summary>
        private ControlRunStatus(string instrumentSerial, string connectionString, Action<Exception> exceptionHandler)
        {
            this.instrumentSerial = instrumentSerial;
            this.connectionString = connectionString;
            this.exceptionHandler = exceptionHandler;
        }

        /// <summary>
        /// Uses the instrument's serial number and the configured connection string. Errors are
        /// logged to the device run log and a localised message box is shown. A serial whose length
        /// is not 8 throws before Update runs. The handler catches it, so the status fields keep
        /// their defaults (0 days, all false).
        /// </summary>
        public ControlRunStatus(device device)
        {
            try
            {
                this.device = device;
                instrumentSerial = device.instrument1.SerialNumber.ToString() ?? "";
                connectionString = DatabaseConfig.db_connection_string;
                exceptionHandler = delegate(Exception e)
                {
                    device.RunLogError("Control run status exception:\r\n" +
                        e.Message + "\r\n" + e.StackTrace);
                    MessageBox.Show(Localisation.LanguageResource.GetString("exception"));
                };
                if (instrumentSerial.Length != 8)
                {
                    throw new ArgumentException("Warning: Serial number is not standard: " + instrumentSerial);
                }

                Update();
            }
            catch (Exception e)
            {
                exceptionHandler(e);
            }
        }
        #endregion
        #region public methods
        /// <summary>
        /// Channel result columns are named "qc_result" for channel 1, then "qc_result2",
        /// "qc_result3" and so on. With channelCount 3 the columns are qc_result, qc_result2 and
        /// qc_result3. An empty serial leaves out the instrument filter, so runs from every
        /// instrument are returned.
        /// </summary>
        public static DataTable GetQCRuns(e_sample_type[] sampleTypes, string instrumentSerial)
        {

            SQLParser p = new SQLParser(DatabaseConfig.db_connection_string);
            p.Tables.Add("assay_run");
            p.Tables.Add("chip_data");
            p.JoinConditions.Add("assay_run.assay_run_id = chip_data.assay_run_id");
            p.Columns.Add("assay_run.run_ended");
            p.Columns.Add("chip_data.assay_run_id");
            for (int i = 1; i < DatabaseConfig.channelCount + 1; i++)
            {
                p.Columns.Add("chip_data.qc_result" + (i == 1 ? "" : i.ToString()));
            }

            p.Columns.Add("chip_data.sample_type");
            p.Columns.Add("assay_run.run_number");
            if (instrumentSerial != "")
            {
                // Single quotes in the serial are doubled so that the value stays inside the SQL
                // string literal.
                p.WhereAndConditions.Add("assay_run.instrument_serial_number = '" + instrumentSerial.Replace("'", "''") + "'");
            }
            // OR list 0 matches any of the requested sample types, given as their integer values.
            sampleTypes.ToList().ForEach(s => p.AddToOrList(0, "chip_data.sample_type = " + ((int)s).ToString()));
            for (int i = 1; i < DatabaseConfig.channelCount + 1; i++)
            {
                // OR list 1 keeps rows in which at least one channel has a result other than
                // QC_no_result.
                p.AddToOrList(1, "chip_data.qc_result" + (i == 1 ? "" : i.ToString()) + " <> " + ((short)conclusions.e_qc_result.QC_no_result).ToString());
            }

            // Newest first, so row 0 is the latest QC run, and the callers below depend on this.
            p.OrderBy = "assay_run.run_ended DESC";
            return p.GetTable();
        }

        public static DataTable GetQCRunsForAllInstruments()
        {
            return GetQCRuns(allQCSampleTypes, "");
        }

        private DataTable GetQCRuns(e_sample_type[] sampleTypes)
        {
            return GetQCRuns(sampleTypes, this.instrumentSerial);
        }

        private DataTable GetQCRuns()
        {
            return GetQCRuns(allQCSampleTypes, this.instrumentSerial);
        }

        /// <summary>
        /// A row fails only when some channel equals QC_failed. Null results and every other value
        /// count as passing.
        /// </summary>
        private bool IsQCRowPassed(DataRow row)
        {
            for (int i = 1; i < DatabaseConfig.channelCount + 1; i++)
            {
                object quality = row["qc_result" + (i == 1 ? "" : i.ToString())];
                if (quality != DBNull.Value && (short)quality == (short)conclusions.e_qc_result.QC_failed)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The first passing row in newest-first order gives the result. The fraction of a day is
        /// cut off, so a run ended 2.9 days ago gives 2.
        /// </summary>
        private int DaysSincePassedQCSQL()
        {
            try
            {
                DataTable dt = this.GetQCRuns();

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (IsQCRowPassed(dt.Rows[i]))
                    {
                        TimeSpan span = DateTime.Now - (DateTime)dt.Rows[i]["run_ended"];
                        return (int)span.TotalDays;
                    }
                }
                return noPassedQCs;
            }
            catch (Exception e)
            {
                exceptionHandler(e);
                return noPassedQCs;
            }

        }

        /// <summary>
        /// Only the latest run of the given type counts. When there are no runs at all the type
        /// counts as passed, but a query error counts as failed.
        /// </summary>
        private bool IsQCPassedSQL(e_sample_type sampleType)
        {
            try
            {
                DataTable dt = this.GetQCRuns(new e_sample_type[]{sampleType});
                bool passed = false;
                string logText = "";
                if (dt.Rows.Count == 0)
                {
                    passed = true;
                    logText = "Last QC time stamp: [" + sampleType.ToString() + "]: No runs, PASSED: true";
                }
                else
                {
                    passed = IsQCRowPassed(dt.Rows[0]);
                    logText = "Last QC time stamp: [" + sampleType.ToString() + "] " +
                        ((DateTime)dt.Rows[0]["run_ended"]).ToString("dd.MM.yyyy HH:mm:ss") +
                        ", PASSED: " + passed.ToString();
                }
                if (device != null)
                {
                    device.RunLog(logText);
                }
                return passed;
            }
            catch (Exception e)
            {
                exceptionHandler(e);
                return false;
            }
        }

        /// <summary>
        /// Refreshes all four cached values from the database and writes one summary line to the
        /// device log.
        /// </summary>
        public void Update()
        {
            daysSinceQC = DaysSincePassedQCSQL();
            isQC = IsQCPassedSQL(e_sample_type.unknown);
            isEC = IsQCPassedSQL(e_sample_type.electronic_control);
            isOC = IsQCPassedSQL(e_sample_type.optical_check);
            device.RunLog("QC status: Days: " + 
                daysSinceQC.ToString() + ", QC:" + isQC.ToString() + ", EC:" + isEC.ToString() + 
                ", OC:" + isOC.ToString());
        }

        public int DaysSincePassedQC
        {
            get { return daysSinceQC; }
        }

        public bool IsQCPassed
        {
            get { return isQC; }
        }

        public bool IsOCPassed
        {
            get { return isOC; }
        }

        public bool IsECPassed
        {
            get { return isEC; }
        }

        /// <summary>
        /// Console harness that measures how long each status query and run-number query takes,
        /// using DateTime.Now differences in milliseconds.
        /// </summary>
        public static void Main()
        {
            DatabaseContext dbx = new DatabaseContext(DatabaseConfig.db_connection_string);
            IQueryable<Assay_run> test = dbx.Assay_runs.Where(a => a.Assay_id == "01" &&
                a.Instrument_serial_number == "20110016");

            ControlRunStatus crs = new ControlRunStatus("20180130",
                "Data Source = db.sdf ; Password = <password>",
                delegate(Exception e)
                {
                    Console.WriteLine(e.Message);
                });
            DateTime now = DateTime.Now;
            Console.WriteLine("IsECPassed: " + crs.IsQCPassedSQL(e_sample_type.electronic_control) );
            Console.WriteLine("time (ms): " + (DateTime.Now - now).TotalMilliseconds.ToString());
            now = DateTime.Now;
            Console.WriteLine("IsOCPassed: " + crs.IsQCPassedSQL(e_sample_type.optical_check));
            Console.WriteLine("time (ms): " + (DateTime.Now - now).TotalMilliseconds.ToString());
            now = DateTime.Now;
            Console.WriteLine("IsQCPassed: " + crs.IsQCPassedSQL(e_sample_type.unknown));
            Console.WriteLine("time (ms): " + (DateTime.Now - now).TotalMilliseconds.ToString());
            now = DateTime.Now;
            // Update has not run on this instance, so the property shows its field's default.
            Console.WriteLine("QC days: " + crs.DaysSincePassedQC);
            Console.WriteLine("time (ms): " + (DateTime.Now - now).TotalMilliseconds.ToString());
            now = DateTime.Now;
            string validFrom, validTo;
            assay_run.GetLatestNRunNumbers(100000, out validFrom, out validTo, true);
            Console.WriteLine("N QC run numbers (500): " + validFrom + ", " + validTo);
            Console.WriteLine("time (ms): " + (DateTime.Now - now).TotalMilliseconds.ToString());
            now = DateTime.Now;
            assay_run.GetLatestNRunNumbers(100000, out validFrom, out validTo, false);
            Console.WriteLine("N run numbers (500): " + validFrom + ", " + validTo);
            Console.WriteLine("time (ms): " + (DateTime.Now - now).TotalMilliseconds.ToString());
            now = DateTime.Now;
            Console.WriteLine("Latest run number: " + assay_run.GetLatestRunNumber());
            Console.WriteLine("time (ms): " + (DateTime.Now - now).TotalMilliseconds.ToString());
            now = DateTime.Now;
            Console.WriteLine("Last assay duration: " + assay_run.LastAssayDurationInSeconds("15"));
            Console.WriteLine("time (ms): " + (DateTime.Now - now).TotalMilliseconds.ToString());
        }
        #endregion
    }
}
