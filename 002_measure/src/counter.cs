/*
 * Hands out run numbers from the first row of the counter table, a date plus a number that
 * restarts at 1 on a new day and otherwise rises by one per call. The row is saved before the
 * number is returned, and locking on tlo1 lets only one caller sharing that object take a number
 * at a time.
 */
using System;
using static measure.db;
using log4net;


namespace measure
{
	public class counter
	{
		private top_level_object tlo1;
		private dbTableAdapters.counterTableAdapter adapter;
		private counterDataTable table;
		private counterRow row;

		public counter(top_level_object p_god)
		{
			tlo1 = p_god;
			adapter = new dbTableAdapters.counterTableAdapter();
			string key1 = encryption.strKey;
			adapter.Connection.ConnectionString = DatabaseConfig.db_connection_string; 
			table = adapter.GetData();
		}

		public enum error { ok, record_not_found, db_exception };

		private string make_run_number()
		{
			int number = row.counter_number;
			DateTime dt = row.counter_date;
			// The year keeps all its digits and month, day and number are padded to two, so day 7
			// of March with number 5 gives the year followed by 0307-05; number 100 is written as
			// 100.
			return dt.Year.ToString("00") + dt.Month.ToString("00") + dt.Day.ToString("00") + "-" + number.ToString("00");
		}

		public error get_run_number(out string run_number)
		{
			lock (tlo1) 
			{
			if (table.Rows.Count > 0)
				row = (counterRow)table.Rows[0];
			else
			{
				// An empty table gets a new row starting at 1, which is saved and used at once.
				row = table.NewcounterRow();

				row.counter_date = DateTime.Now;
				row.counter_id = System.Guid.NewGuid();
				row.counter_number = 1;
				row.counter_type = "assay_run";

				table.Rows.Add(row);
				adapter.Update(table);
				run_number = make_run_number();
				return error.ok;
			}
			// Only the date parts are compared, so the first call on a new day resets the number
			// to 1.
			if (row.counter_date.Date != DateTime.Now.Date)
			{
				row.counter_date = DateTime.Now;
				row.counter_number = 1;
				run_number = make_run_number();
				adapter.Update(table);
				return error.ok;
			}

			row.counter_number++;
			adapter.Update(table);
			run_number = make_run_number();
			return error.ok;
			}
		}
	}
}
