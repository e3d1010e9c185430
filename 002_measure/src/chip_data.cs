/*
 * Reads and updates per-chip rows of the chip_data table, each tied to a run by assay_run_id and
 * to a rack slot by its 1-based chip_position. The static UpdateChipData works through LINQ
 * entities: for every chip row of a run it stamps the user and time, copies chip parameters unless
 * the data were recovered, copies the positivity item, and submits everything at once. The
 * instance methods share a typed adapter and one table: find_chip_data refills it with all rows of
 * a run and picks one position, update_chip_data writes result codes back through that table, and
 * chips_exist loads the whole table to match serial numbers.
 */
using System;
using System.Collections.Generic;
using static measure.db;
using log4net;
using System.Linq;
using Assay_run = measure.Database.Assay_run;

namespace measure
{
    public class chip_data
    {
        private dbTableAdapters.chip_dataTableAdapter adapter;
        public chip_dataDataTable table;

		public chip_data(string db_connection_string)
		{
			adapter = new dbTableAdapters.chip_dataTableAdapter();
			adapter.Connection.ConnectionString = db_connection_string;
			table = new chip_dataDataTable();
		}
		
		private void trim(chip_dataRow row, ref string s, string column_name)
		{
			// Cuts s to the column's MaxLength, so with a limit of 10 a 12-character string keeps
			// its first 10 characters.
			int l = row.Table.Columns[column_name].MaxLength;
			if (s.Length > l)
				s = s.Substring(0, l);
		}

        public static void UpdateChipData(measure.Database.Assay_run assayRun, List<conclusions.pos_item> posList, List<chip_params> chipParams, bool recovered)
        {
            var ctx = new Database.DatabaseContext(DatabaseConfig.db_connection_string);
            // Position 1 maps to index 0 of both lists; a position beyond either list throws
            // before SubmitChanges, so none of the run's rows are saved.
            ctx.Chip_datas.Where(d => d.Assay_run == assayRun).ToList().ForEach(d => UpdateChipData(d, posList[d.Chip_position - 1], chipParams[d.Chip_position - 1], recovered));
            ctx.SubmitChanges();
        }

        private static void UpdateChipData(measure.Database.Chip_data chipData, conclusions.pos_item posItem, chip_params chipParams, bool recovered)
        {
            chipData.Updated_by = UserCredentials.userName;
            chipData.Updated_date = DateTime.Now;
            // For recovered data the stored chip parameters are kept and only the positivity
            // values are overwritten.
            if (!recovered) chipParams.Export(chipData);
            posItem.Export(chipData);
        }

        /// <summary>
        /// Reloads every chip row of the run on each call and returns the one at the given 1-based
        /// position, or null; rows from earlier calls are cleared away.
        /// </summary>
        public chip_dataRow find_chip_data(assay_runRow run_row, int chip)
		{
			string where = "assay_run_id = '" + run_row.assay_run_id.ToString() + "';";
			table.Clear();
			adapter.FillWhere(table, where);
			foreach (chip_dataRow R in table.Rows)
			{
				if (R.chip_position == chip)
					return R;
			}
			return null;

		}

        public enum error { ok, record_not_found, db_exception };
        public error update_chip_data(assay_runRow run_row, List<conclusions.pos_item> positivity_list,  device dev, 
            chip_barcodes chip_bcs, int n_chips, chip_params[] chip_tab, out List<Guid>chip_result_id_list, assay_params.assay_type assay_type)
		{
			chip_result_id_list = new List<Guid>();
			try
			{
				table.Rows.Clear();
				// Stops at the smaller of n_chips and the positivity count: n_chips 4 with two
				// items updates positions 1 and 2.
				for (int chip = 0; chip < n_chips && chip < positivity_list.Count; chip++)
				{
					chip_dataRow R = find_chip_data(run_row, chip + 1);
					if (R != null)
					{
						// The id is collected for every stored row, including rows of chips that
						// are not marked as existing.
						chip_result_id_list.Add(R.chip_result_id);
						if (chip_tab[chip].exists)
						{
							R.qc_result = (short)positivity_list[chip].qc_result1;
							R.qc_result2 = (short)positivity_list[chip].qc_result2;
							R.result = (short)positivity_list[chip].conclusion;
							R.result2 = (short)positivity_list[chip].conclusion2;
							R.updated_by = UserCredentials.userName;
							R.updated_date = DateTime.Now;
							// The save must happen here, because the next find_chip_data clears
							// the table and would drop unsaved changes.
							adapter.Update(table);
						}
					}
				}
			}

			catch (Exception e)
			{
				// On failure the ids collected so far stay in the out list.
				return error.db_exception;
			}
			return error.ok;

        }

        // needed in order to look up old xml files where chips was empty
        public bool chips_exist(List<string> chip_list) 
        {
            // Fill runs without clearing first, so this loads every chip row into the shared
            // table.
            adapter.Fill(table);

            foreach (chip_dataRow R in table)
            {
                foreach (string s in chip_list)
                {
                    // Returns true at the first stored serial number found in chip_list; an empty
                    // list or table gives false.
                    if (R.chip_serial_number == s) return true;
                }
            }
            return false;

        }

    }
}
