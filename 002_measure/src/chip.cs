/*
 * Keeps one row per chip barcode in the chip table, holding serial number, lot, sample type and a
 * run count. Every lookup clears the shared table and refills it by barcode, with single quotes
 * doubled. add_started_chip and add_chip insert a row for an unknown barcode with a count of 0 or
 * 1, and otherwise raise the stored count, which add_started_chip does only when asked.
 * oc_run_count reads the count only for optical check chips, run_count reads it for any chip, and
 * run_count_service lists every row whose sample_type is 7. After close the adapter is null, so no
 * other method can run.
 */
using System;
using System.Collections.Generic;
using static measure.db;

namespace measure
{
    public class chip
    {
		private dbTableAdapters.chipTableAdapter adapter;
		public chipDataTable table;

		public chip(top_level_object tlo1)
		{
			adapter = new dbTableAdapters.chipTableAdapter();
			adapter.Connection.ConnectionString = DatabaseConfig.db_connection_string;
			table = new chipDataTable();
		}
		
		public void close()
		{
			adapter.Dispose();
			adapter = null;
		}
		
		/// <summary>
		/// Raises the first matching row's count by one and saves only that row; an unknown barcode
		/// returns count_not_found and changes nothing.
		/// </summary>
		private error increase_run_count(string barcode)
		{
			string where = "barcode = '" + (barcode ?? "").Replace("'", "''") + "' ;";
			table.Clear();
			if (adapter.FillWhere(table, where) == 0)
				return error.count_not_found;
			chipRow R = table[0];
			R.run_count++;
			adapter.Update(R);
			return error.ok;
		}
			
		public error add_started_chip(chip_barcode bc, bool increase_count)
		{
			int run_count;
			error err = oc_run_count(bc.barcode, out run_count);
			// Both codes mean a row for the barcode exists, so the count is raised instead of
			// inserting a second row.
			if (err == error.ok || err == error.not_oc_type)
			{
				if (increase_count) increase_run_count(bc.barcode);
				return error.ok;
			}
			if (err == error.count_not_found)
			{
				try
				{
					run_count = 0;
					short lot_number = 0;
					// A lot number that does not parse or does not fit a short becomes 0: "12"
					// gives 12, "ABC" gives 0.
					short.TryParse(bc.lot_number, out lot_number);
					DateTime dt = DateTime.Now;
					table.AddchipRow(bc.chip_serial_number, lot_number, (short)bc.sample_type, bc.barcode, (short)run_count, dt);
					adapter.Update(table);
					table.Clear();
					return error.ok;

				}
				catch (Exception e)
				{

				}
			}
			// A failed insert falls through to here, so the caller still sees ok.
			return error.ok;
		}

		/// <summary>
		/// Same as add_started_chip, except an existing row's count is always raised and a new row
		/// starts at 1.
		/// </summary>
		public error add_chip(chip_barcode bc)
		{
			int run_count;
			error err = oc_run_count(bc.barcode, out run_count);
			if (err == error.ok || err == error.not_oc_type)
			{
				increase_run_count(bc.barcode);
				return error.ok;
			}
			if (err == error.count_not_found)
			{
				try
				{
					run_count = 1;
					short lot_number = 0;
					short.TryParse(bc.lot_number, out lot_number);
					DateTime dt = DateTime.Now;
					table.AddchipRow(bc.chip_serial_number, lot_number, (short)bc.sample_type, bc.barcode, (short)run_count, dt);
					adapter.Update(table);
					table.Clear();
					return error.ok;

				}
				catch (Exception e)
				{

				}
			}
			return error.ok;
		}

		public enum error { ok, count_not_found, not_oc_type, no_barcodes_found };
		/// <summary>
		/// Checks up to four bc_tab entries in order and returns the result for the first defined
		/// one; the rest are ignored, and none defined gives no_barcodes_found with a count of 0.
		/// </summary>
		public error oc_run_count_any_chip(chip_barcodes chip_bcs, out int run_count)
		{
			run_count = 0;
			for (int chip = 0; chip < 4; chip++)
			{
				if (chip_bcs.bc_tab[chip].defined)
					return oc_run_count(chip_bcs.bc_tab[chip].barcode, out run_count);
			}
			return error.no_barcodes_found;
		}


		public error oc_run_count(string barcode, out int run_count)
		{
			// An unknown barcode returns count_not_found with run_count left at 0.
			run_count = 0;
			string where = "barcode = '" + (barcode ?? "").Replace("'", "''") + "' ;";
			table.Clear();
			if (adapter.FillWhere(table, where) == 0)
				return error.count_not_found;
			chipRow R = table[0];

			// Only the optical check sample type carries an open-use count; other types return
			// not_oc_type with run_count 0.
			if (R.sample_type != (short)e_sample_type.optical_check)
				return error.not_oc_type;
			run_count = R.run_count;
			return error.ok;
		}

		public error run_count(string barcode, out int run_count)
		{
			run_count = 0;
			string where = "barcode = '" + (barcode ?? "").Replace("'", "''") + "' ;";
			table.Clear();
			if (adapter.FillWhere(table, where) == 0)
				return error.count_not_found;
			chipRow R = table[0];
			run_count = R.run_count;

			// A stored count of 0 is reported as 1 once the row's run_started is over five minutes
			// old: started at 10:00 and asked at 10:06 gives 1, asked at 10:03 gives 0.
			var countCutoffTime = DateTime.Now - new TimeSpan(0, 5, 0);
			if (run_count == 0 && R.run_started < countCutoffTime)
				run_count = 1;

			return error.ok;
			
		}

		/// <summary>
		/// Despite the list's name, each entry is the row's barcode, paired with its stored count
		/// plus one, so a count of 4 is listed as 5; no rows gives count_not_found and empty lists.
		/// </summary>
		public error run_count_service(out List<string> chip_serial_numbers, out List<int> run_counts)
		{
			chip_serial_numbers = new List<string>();
			run_counts = new List<int>();
			string where = "sample_type = '7' ;";
			table.Clear();
			int N_rows = adapter.FillWhere(table, where);
			if (N_rows == 0)
				return error.count_not_found;
			for (int i = 0; i < N_rows; i++)
			{
				chipRow R = table[i];
				chip_serial_numbers.Add(R.barcode);
				run_counts.Add(R.run_count + 1);
			}
			return error.ok;
		}
	}
}
