/*
 * Records assay runs in the local SQL Server Compact database. Instance methods use a typed table
 * adapter with one shared table, while the static methods and add_run use a LINQ DatabaseContext.
 * A run is first stored as unfinished by AddNewRun or add_started_run. add_run later finds it by
 * run number, rebuilds dev.asp.chip_tab from the stored chip rows, marks the run finished and
 * hands the chips to chip_data.UpdateChipData. add_test_run stores a finished single-chip run with
 * its readings and results in one call, and the static queries return recent run numbers, the
 * duration of an assay's last run and counts of finished runs.
 */
using static measure.db;
using log4net;
using measure.Database;
using measure.Localisation;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Data.SqlServerCe;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;

namespace measure
{
	public class assay_run
	{
		/// <summary>
		/// Returned by the add_* methods in place of exceptions; record_not_found and
		/// wrong_device_serial_number come only from the checks in add_run.
		/// </summary>
		public enum assay_run_error
		{
			ok,
			record_not_found,
			db_exception,
			wrong_device_serial_number,
			bad_result_data
		}
        /// <summary>
        /// Assay ids that GetTestAssayCount leaves out; each is compared to the stored Assay_id as
        /// an exact string.
        /// </summary>
        public static readonly string[] specialAssays = { "01", "02", "07", "88", "98", "99" };
		/// <summary>
		/// The adapter and table are shared by the instance methods: find_assay_run clears the
		/// table before each fill, and adapter.Update(table) writes every pending row it holds.
		/// </summary>
		private dbTableAdapters.assay_runTableAdapter adapter;
		private assay_runDataTable table;

		/// <summary>
		/// Counts runs of the given instrument that are marked finished and whose assay id is not
		/// in specialAssays; the filter is translated to a query on a fresh context.
		/// </summary>
		public static int GetTestAssayCount(string instrumentSerial)
		{
			var ctx = new DatabaseContext(DatabaseConfig.db_connection_string);
			return ctx.Assay_runs.Count((a) => a.Run_finished.Value && a.Instrument_serial_number == instrumentSerial && !specialAssays.Contains(a.Assay_id));
		}

		public assay_run()
		{
			adapter = new dbTableAdapters.assay_runTableAdapter();
			// The connection string must be set here, before any fill or update uses the adapter.
			adapter.Connection.ConnectionString = DatabaseConfig.db_connection_string;
			table = new assay_runDataTable();
		}
		
		/// <summary>
		/// Scans from index 0 and returns the assay id of the first chip marked as existing, so if
		/// chips 0 and 1 are absent and chip 2 exists, chip 2's id is used; an empty array or one
		/// with no existing chip gives "".
		/// </summary>
		public static string FindAssayId(chip_params[] chip_tab)
		{
			for (int chip = 0; chip < chip_tab.Length; chip++)
				if (chip_tab[chip].exists)
					return chip_tab[chip].assay_id;
			return "";
		}

		private assay_runRow find_assay_run(string assay_run_number)
		{
			// Null becomes "" and each single quote is doubled to keep the value inside the quoted
			// literal, so ab'c becomes 'ab''c'.
			string where = "run_number = '" + (assay_run_number ?? "").Replace("'", "''") + "';";
			table.Clear();
			int r = adapter.FillWhere(table, where);
			// No match gives null; with several matches only the first filled row is returned.
			if (r < 1)
				return null;
			return (assay_runRow)table.Rows[0];
		}

        /// <summary>
        /// Inserts an unfinished run through LINQ and commits it at once; a failure in
        /// SubmitChanges is thrown to the caller, not turned into an error code.
        /// </summary>
        public static void AddNewRun(device dev, assay_params assayParams, chip_barcodes chipBarcodes, chip_params[] chipParams, chip chip)
        {
			Database.Assay_run runRow = new Database.Assay_run();
			runRow.Created_date = DateTime.Now;
			runRow.Updated_date = runRow.Created_date;
			runRow.Instrument_name = dev.p.name;
			runRow.Instrument_serial_number = dev.p.instrument_serial_number;
			runRow.Notes = "???";
			runRow.Operator_name = dev.operator_name;
			runRow.Run_started = dev.run_started;
			// The end time starts equal to the start time so the row already has one; add_run
			// later overwrites it, and GetLatestNRunNumbers already lists the run because
			// run_ended is not null.
			runRow.Run_ended = dev.run_started;
			runRow.Assay_id = FindAssayId(assayParams.chip_tab);
			runRow.Updated_by = UserCredentials.userName;
			runRow.Run_finished = false;
			// The quick check results are narrowed to short to fit the columns.
			runRow.Quick_ec_result = (short)assayParams.qec_result;
			runRow.Quick_oc_result = (short)assayParams.qoc_result;
            runRow.Oc_parameters = dev.asp.oc_params.get_string();

			DatabaseContext context = new DatabaseContext(DatabaseConfig.db_connection_string);

			context.Assay_runs.InsertOnSubmit(runRow);
			context.SubmitChanges();
		}

        /// <summary>
        /// Stores the same unfinished run as AddNewRun, but through the typed adapter, with a new
        /// Guid as id and dev.run_number, which is the key add_run later uses to find the row.
        /// </summary>
        public assay_run_error add_started_run(device dev)
		{
			try
			{
				assay_runRow runRow = (assay_runRow)table.NewRow();
				runRow.assay_run_id = Guid.NewGuid();
				runRow.created_date = DateTime.Now;
				runRow.updated_date = runRow.created_date;
				runRow.instrument_name = dev.p.name;
				runRow.notes = "???";
				runRow.operator_name = dev.operator_name;
				runRow.run_ended = dev.run_started;
				runRow.run_number = dev.run_number;
				runRow.run_started = dev.run_started;
				runRow.assay_id = FindAssayId(dev.asp.chip_tab);
				runRow.updated_by = UserCredentials.userName;
				runRow.run_finished = false;
				runRow.quick_ec_result = (short)dev.asp.qec_result;
				runRow.quick_oc_result = (short)dev.asp.qoc_result;
				runRow.oc_parameters = dev.asp.oc_params.get_string();
				runRow.instrument_serial_number = dev.p.instrument_serial_number;
				table.Rows.Add(runRow);

				adapter.Update(table);
						
			}
			catch (Exception e)
			{
				string err = LanguageResource.GetString("exception");
				string msg = "PC: Exception: " + e.Message + " " + e.StackTrace;
				dev.RunLog(msg);
				// Failures are written to the device's run log and reported as db_exception;
				// nothing is shown to the user.
				return assay_run_error.db_exception;
			}
			return assay_run_error.ok;
		}

		/// <summary>
		/// Finishes a run stored by add_started_run: the run must exist, belong to this device's
		/// serial number and have a known assay, otherwise a code is returned before anything
		/// changes.
		/// </summary>
		public assay_run_error add_run(string run_number, List<result> result_list, device dev, top_level_object tlo1, bool recovered_data, List<conclusions.pos_item> positivity_list)
		{
			try
			{
				var ctx = new DatabaseContext(DatabaseConfig.db_connection_string);
				var assayRun = ctx.Assay_runs.FirstOrDefault(a => a.Run_number == run_number);
				
				if (assayRun == null) return assay_run_error.record_not_found;
				if (assayRun.Instrument_serial_number != dev.p.instrument_serial_number) return assay_run_error.wrong_device_serial_number;
                if (ctx.Assays.FirstOrDefault(a => a.Assay_id == assayRun.Assay_id) == null) return assay_run_error.record_not_found;

				// The chip table is rebuilt with one entry per rack slot; slots without stored
				// chip data keep a default chip_params.
				int n_chips = tlo1.db1.conf.rack_size;

                // The previous array is kept so sample names entered for the run survive the
                // rebuild; it must have an entry for every stored position up to rack size, or the
                // index error is caught as db_exception.
                chip_params[] ba =  dev.asp.chip_tab;

                dev.asp.chip_tab = new chip_params[n_chips];

				for (int chip = 0; chip < n_chips; chip++)
				{
                    dev.asp.chip_tab[chip] = new chip_params();

					// Stored positions are 1-based while the array is 0-based, so index 0 matches
					// Chip_position 1.
					var chipData = ctx.Chip_datas.FirstOrDefault(d => d.Assay_run == assayRun && d.Chip_position == chip + 1);
                    if (chipData != null)
					{
						dev.asp.chip_tab[chip].Import(chipData);

						Database.Lot lot = ctx.Lots.FirstOrDefault(l => l.Lot_id == chipData.Lot_id);
						// A chip row without its lot aborts the whole call through the catch,
						// before the run is marked finished.
						if (lot == null) throw new Exception("Can not find lot for a chip_data object (lot_id): " + chipData.Lot_id);

						dev.asp.chip_tab[chip].ImportLot(lot.Lot_id);

                        dev.asp.chip_tab[chip].sample_name = ba[chip].sample_name; 
                        dev.asp.chip_tab[chip].automatically_named_sample = ba[chip].automatically_named_sample;
					}
				}
				
				
				assayRun.Run_ended = DateTime.Now;
				assayRun.Updated_by = UserCredentials.userName;
				assayRun.Updated_date = DateTime.Now;
				assayRun.Run_finished = true;
			
				// This commits the finished state before UpdateChipData runs, so a later failure
				// still leaves the run finished while db_exception is returned.
				ctx.SubmitChanges();

                // UpdateChipData indexes positivity_list and chip_tab by position minus one, so
                // both need an entry for every stored chip position.
                chip_data.UpdateChipData(assayRun, positivity_list, dev.asp.chip_tab.ToList(), recovered_data);

				// Neither object is kept; their constructors set up adapters, and
				// assay_run_result's constructor also loads its whole table.
				new assay_run_data(tlo1);
				new assay_run_result(tlo1);
			}
			catch (Exception e)
			{
				string err = LanguageResource.GetString("exception");
				string msg = "PC: Exception: " + e.Message + " " + e.StackTrace;
				dev.RunLog(msg);
				// Unlike the other add_* methods, this one also shows the localised exception text
				// to the operator.
				dev.message.ShowOk(err);
				return assay_run_error.db_exception;
			}
            return assay_run_error.ok;
        }

        /// <summary>
        /// Writes a run that is already finished, with the start time set to now, then stores its
        /// readings and results for chip 1 only, as n_chips is 1.
        /// </summary>
        public assay_run_error add_test_run(string assay_run_id, List<result> result_list, device dev, top_level_object tlo1, List<conclusions.pos_item> positivity_list, assay_params asp)
		{
			try
			{
				int n_chips = 1;
				assay_runRow runRow = (assay_runRow)table.NewRow();
				runRow.assay_run_id = Guid.NewGuid();
				runRow.created_date = DateTime.Now;
				runRow.instrument_name = dev.p.name;
				runRow.notes = "???";
				runRow.operator_name = dev.operator_name;
				runRow.run_ended = dev.run_started;
				runRow.run_number = dev.run_number;
				runRow.run_started = DateTime.Now;
				runRow.assay_id = FindAssayId(asp.chip_tab);
				runRow.updated_by = UserCredentials.userName;
				runRow.updated_date = DateTime.Now;
				runRow.run_finished = true;
				runRow.quick_ec_result = (short)asp.qec_result;
				runRow.quick_oc_result = (short)asp.qoc_result;
				runRow.oc_parameters = asp.oc_params.get_string();
				table.Rows.Add(runRow);

				adapter.Update(table);

				// One chip_data instance serves both writers, so the readings and the results find
				// chip rows through the same adapter.
				chip_data chip_data1 = new chip_data(DatabaseConfig.db_connection_string);
				assay_run_data dt1 = new assay_run_data(tlo1);
				dt1.add_run_data(runRow, result_list, positivity_list, dev, chip_data1);


				assay_run_result assay_run_result1 = new assay_run_result(tlo1);
				assay_run_result1.add_run_results(runRow, positivity_list, dev, asp.chip_tab, n_chips, chip_data1);

			}
			catch (Exception e)
			{
				dev.RunLog("PC: Exception: " + e.Message + " " + e.StackTrace);
				return assay_run_error.db_exception;
			}

			return assay_run_error.ok; 
		}

        /// <summary>
        /// Gives the newest run number, or "" when there is none or the query fails.
        /// </summary>
        public static string GetLatestRunNumber()
        {
            try
            {
                string[] run_numbers = GetLatestNRunNumbers(1);
                return run_numbers.Length == 0 ? "" : run_numbers[0];
            }
            catch (Exception e)
            {
                Program.LogError(e);
                return "";
            }
        }

        public static string[] GetLatestNQCRunNumbers(int n)
        {
            try
            {
                // latest n runnumbers
                // orderby run ended is not necessary, since these are nodially assigned
                var run_numbers = measure.Database.ControlRunStatus.GetQCRunsForAllInstruments().Rows.Cast<System.Data.DataRow>().ToList().ConvertAll(new Converter<System.Data.DataRow, string>(r => r["run_number"].ToString())).Distinct().Take(n).ToArray();

                // return the list
                return run_numbers;
            }
            catch (Exception e)
            {
                Program.LogError(e);
                // Any failure is logged and gives an empty array, the same as no QC runs.
                return new string[0];
            }
        }


		/// <summary>
		/// Newest first by end time, counting only runs that have an end time; n is put into the
		/// text, so n = 3 gives SELECT TOP (3).
		/// </summary>
		public static string[] GetLatestNRunNumbers(int n)
		{
			try
			{
				string command = "SELECT TOP (" + n.ToString() + ") run_number FROM assay_run WHERE run_ended IS NOT NULL ORDER BY run_ended DESC";
				using (SqlCeConnection dbconn = new SqlCeConnection(DatabaseConfig.db_connection_string))
				{
					dbconn.Open();

					DataTable dataTable = new DataTable();
					SqlCeDataAdapter sqlCeDataAdapter = new SqlCeDataAdapter(command, dbconn);

					sqlCeDataAdapter.Fill(dataTable);

					if (dataTable.Rows.Count == 0)
						return new string[0];

					return dataTable.Rows.Cast<System.Data.DataRow>().ToList().ConvertAll(new Converter<System.Data.DataRow, string>(r => r["run_number"].ToString())).ToArray();
				}
			}
			catch (Exception e)
			{
				Program.LogError(e);
				return new string[0];
			}
		}

		/// <summary>
		/// first_run_number is the oldest and last_run_number the newest of the n returned, so they
		/// bound the range of those runs. An empty result makes Last() throw, and both outputs are
		/// then set to "".
		/// </summary>
		public static void GetLatestNRunNumbers(int n, out string first_run_number, out string last_run_number, bool qc)
		{
			try
			{
				string[] run_numbers = qc ? GetLatestNQCRunNumbers(n) : GetLatestNRunNumbers(n);

				// With run numbers R3, R2, R1 returned newest first, first_run_number is R1 and
				// last_run_number is R3.
				first_run_number = run_numbers.Last();
				last_run_number = run_numbers.First();
			}
			catch (Exception e)
			{
				first_run_number = last_run_number = "";
				Program.LogError(e);
			}
		}
        /// <summary>
        /// Takes the assay's run with the latest end time and returns its length in whole seconds,
        /// cut off by the int cast: a run from 10:00:00 to 10:02:30.7 gives 150.
        /// </summary>
        public static int LastAssayDurationInSeconds(string assayId)
        {
            try
            {
                var ctx = new DatabaseContext(DatabaseConfig.db_connection_string);
                var assayRun = ctx.Assay_runs.Where((a) => a.Assay_id == assayId && a.Run_started != null && a.Run_ended != null).OrderByDescending(a => a.Run_ended).FirstOrDefault();
                // A run stored as started but never finished has equal start and end times and
                // gives 0, as does no run or an error.
                return assayRun == null ? 0 : (int)((assayRun.Run_ended - assayRun.Run_started).TotalSeconds);
            }
            catch (Exception e)
            {
                Program.LogError(e);
                return 0;
            }
        }

		/// <summary>
		/// Unlike the static queries, any database exception here reaches the caller.
		/// </summary>
		public bool AssayRunExists(string runNumber)
		{
			var ctx = new DatabaseContext(DatabaseConfig.db_connection_string);
			return ctx.Assay_runs.Any(a => a.Run_number == runNumber);
		}
        
		// Test code
		public static void Main()
		{
			// Prints the finished-run count for one fixed serial number to the console.
			System.Console.WriteLine(GetTestAssayCount("20120059"));
		}
	}
}
